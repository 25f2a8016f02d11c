/// <summary>
/// Holds stand and run offsets plus horizontal and vertical angle settings for a weapon; the
/// two-argument constructor leaves the angles at 0 and the vertical scale at its default of 1.
/// </summary>
public class WeaponAdjuster
{
        public float mOffsetStand;
        public float mOffsetRun;
        public float mAngleHStand;
		public float mAngleHRun;
		public float mAngleVOffset;
		public float mAngleVSclae = 1;
    public WeaponAdjuster(float offsetStand, float offsetRun)
    {
        mOffsetStand = offsetStand;
        mOffsetRun = offsetRun;
    }
    public WeaponAdjuster(float offsetStand, float offsetRun, float angleHStand,float angleHRun,float angleVOffset,float angleVScale)
    {
        mOffsetStand = offsetStand;
        mOffsetRun = offsetRun;
        mAngleHStand = angleHStand;
		mAngleHRun = angleHRun;
		mAngleVOffset = angleVOffset;
		mAngleVSclae = angleVScale;

    }
}
