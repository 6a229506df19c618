// Stand-in for UnityEngine.QualitySettings: shadow settings that are only kept.
namespace UnityEngine
{
    public enum ShadowProjection
    {
        CloseFit,
        StableFit
    }

    public static class QualitySettings
    {
        public static int shadowCascades { get; set; } = 2;
        public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;
    }
}
