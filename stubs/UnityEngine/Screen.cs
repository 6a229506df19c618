// Stand-in for UnityEngine.Screen: size, dpi and orientation, set by the host; turning the screen swaps width and height.
namespace UnityEngine
{
    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        Landscape = 3,
        LandscapeRight = 4,
        AutoRotation = 5
    }

    public static class Screen
    {
        static ScreenOrientation current = ScreenOrientation.LandscapeLeft;

        /// <summary>
        /// Settable here so the host can set it; in Unity width, height and dpi are read-only.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 96f;

        public static ScreenOrientation orientation
        {
            get { return current; }
            set
            {
                current = value;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
                if ((portrait && width > height) || (landscape && height > width))
                {
                    int w = width;
                    width = height;
                    height = w;
                }
            }
        }
    }
}
