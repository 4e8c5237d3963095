/*
 * Draws a straight GUI line by stretching a 1x1 white texture from pointA to pointB, tinted with
 * GUI.color, after rotating the GUI matrix about pointA. The overloads default the color to
 * GUI.contentColor and the width to 1, and the Rect forms draw the rect's diagonal.
 */
using UnityEngine;

[System.Serializable]
public class DrawLine : MonoBehaviour
{
	[System.NonSerialized]
	static public Texture2D lineTex;
	
	static public void Draw(Rect rect){DrawLine.Draw(rect, GUI.contentColor, 1.0f);}
	static public void Draw(Rect rect, Color color ){DrawLine.Draw(rect, color, 1.0f);}
	static public void Draw(Rect rect, float width ){DrawLine.Draw(rect, GUI.contentColor, width);}
	static public void Draw(Rect rect, Color color, float width ){DrawLine.Draw(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);}
	static public void Draw(Vector2 pointA, Vector2 pointB){DrawLine.Draw(pointA, pointB, GUI.contentColor, 1.0f);}
	static public void Draw(Vector2 pointA, Vector2 pointB, Color color ){DrawLine.Draw(pointA, pointB, color, 1.0f);}
	static public void Draw(Vector2 pointA, Vector2 pointB, float width ){DrawLine.Draw(pointA, pointB, GUI.contentColor, width);}
	static public void Draw(Vector2 pointA, Vector2 pointB, Color color, float width )
	{
		Matrix4x4 matrix = GUI.matrix;
		// Created lazily on the first draw and shared through the static field by every later
		// call.
		if(!lineTex)
		{
			lineTex = new Texture2D(1, 1);
			lineTex.SetPixel(0,0,Color.white);
			lineTex.Apply();
		}
		Color savedColor = GUI.color;
		GUI.color = color;
		float angle = Vector3.Angle(pointB-pointA, Vector2.right);
		// The angle is unsigned and GUI y grows downward, so when B lies above A (smaller y) the
		// rotation becomes negative.
		if(!(pointA.y <= pointB.y)) angle=-angle;
		GUIUtility.RotateAroundPivot(angle, pointA);
		GUI.DrawTexture(new Rect(pointA.x, pointA.y, (pointB-pointA).magnitude, width ), lineTex);
		// Restoring the matrix and color keeps this rotation and tint from leaking into later GUI
		// calls.
		GUI.matrix = matrix;
		GUI.color = savedColor;
	}
}
