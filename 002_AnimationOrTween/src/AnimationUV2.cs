public partial class AnimationUV2
{
    public float speed;
}
