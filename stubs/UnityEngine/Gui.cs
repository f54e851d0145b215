// Stand-in for the Unity engine: the immediate-mode GUI, kept per frame so the host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
	}

	/// <summary>One GUI call of the frame: a label's text or a texture's name, where, and the GUI rotation then.</summary>
	public struct GUIDrawn
	{
		public Rect position;
		public string text;
		public Texture2D texture;
		public float rotation;
	}

	public static class GUI
	{
		/// <summary>What OnGUI drew in the last frame; the host clears it before each frame's OnGUI.</summary>
		public static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();
		internal static float rotation;

		public static Color color { get; set; } = new Color(1, 1, 1, 1);

		public static void Label(Rect position, string text)
		{
			drawn.Add(new GUIDrawn { position = position, text = text, rotation = rotation });
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Label(position, text);
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			drawn.Add(new GUIDrawn { position = position, texture = image, rotation = rotation });
		}

		/// <summary>Starts a frame's GUI pass: nothing drawn, no rotation.</summary>
		public static void beginFrame()
		{
			drawn.Clear();
			rotation = 0;
		}
	}

	public static class GUIUtility
	{
		/// <summary>Only the angle is kept: each drawn item records the rotation it was drawn under.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.rotation += angle;
		}
	}
}
