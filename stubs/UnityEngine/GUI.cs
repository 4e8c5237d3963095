// A plain stand-in of the Unity engine, not the engine itself: the immediate GUI. Nothing is drawn;
// each frame's labels and textures are recorded in GUI.drawn for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleCenter
	}

	public sealed class GUIStyleState
	{
		public Color textColor;
	}

	public sealed class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>
	/// One thing drawn: a label with its text and color, or a texture (text null) with its rotation.
	/// </summary>
	public sealed class Drawn
	{
		public string text;
		public Rect rect;
		public Color color;
		public float rotation;

		public override string ToString()
		{
			return text != null ? "label \"" + text.Replace("\n", "\\n") + "\" " + rect + " color " + color : "texture " + rect + " rotated " + rotation.ToString("F1") + " color " + color;
		}
	}

	public static class GUI
	{
		public static readonly List<Drawn> drawn = new List<Drawn>();
		public static Color color = Color.white;
		public static Color contentColor = Color.white;
		public static Matrix4x4 matrix;

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new Drawn { text = text, rect = position, color = style.normal.textColor });
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(new Drawn { rect = position, color = color, rotation = matrix.rotation });
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Turns the GUI matrix by the angle in degrees about the pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			GUI.matrix.rotation += angle;
			GUI.matrix.pivot = pivotPoint;
		}
	}
}
