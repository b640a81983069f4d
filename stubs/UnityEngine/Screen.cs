// A plain stand-in for the Unity engine: Screen (a 1024 x 768 landscape screen).
namespace UnityEngine
{
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, Landscape = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;
		public static float dpi { get { return 132f; } }
		public static bool fullScreen { get; set; } = true;
		public static bool showCursor { get; set; }
		public static bool lockCursor { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				r.height = height;
				r.refreshRate = 60;
				return r;
			}
		}

		public static void SetResolution(int aWidth, int aHeight, bool aFullscreen)
		{
			width = aWidth;
			height = aHeight;
			fullScreen = aFullscreen;
		}
	}
}
