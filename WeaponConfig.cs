/// <summary>
/// Plain data holder pairing a weapon type with its bullet speed and explosion radius.
/// </summary>
public class WeaponConfig
{
        public WeaponType mWeaponType;
        public float mBulletSpeed;
        public float mExplodeRadius;
}
