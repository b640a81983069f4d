// A plain stand-in for the Unity engine: Screen (a 1024 x 768 landscape screen).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}
}
