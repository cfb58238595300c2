// Stand-in for the immediate-mode debug GUI: records each pass's labels, buttons and sliders for the driver.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class GUILayout
	{
		internal static List<string> lines = new List<string>();
		internal static string press;
		internal static Dictionary<int, float> sliders = new Dictionary<int, float>();
		static int sliderCount;

		internal static void BeginPass()
		{
			lines.Clear();
			sliderCount = 0;
		}

		internal static void EndPass()
		{
			press = null;
			sliders.Clear();
		}

		/// <summary>
		/// The layout groups do nothing here, and controls only append lines. Unity places them on
		/// screen.
		/// </summary>
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void BeginHorizontal(string style) { }
		public static void EndHorizontal() { }

		public static void Label(string text) { lines.Add(text); }

		public static bool Button(string text)
		{
			lines.Add("[" + text + "]");
			if (press != text)
				return false;
			press = null;
			return true;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue)
		{
			float v;
			if (sliders.TryGetValue(sliderCount++, out v))
				value = v < leftValue ? leftValue : v > rightValue ? rightValue : v;
			lines.Add("<" + value.ToString(CultureInfo.InvariantCulture) + ">");
			return value;
		}
	}
}
