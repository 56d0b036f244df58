using UnityEngine;

/// <summary>
/// Touch input for the debug screens' immediate-mode GUI, laid out for 960x640. On a screen of
/// inHDWidth pixels or wider (the HD layout) the GUI is drawn GUIMatrixScale times larger.
/// </summary>
public class DebugTouch
{
	private float mMinWidth;
	private float mHDWidth;

	public float GUIMatrixScale { get; set; }

	public DebugTouch(float inMinWidth, float inHDWidth)
	{
		mMinWidth = inMinWidth;
		mHDWidth = inHDWidth;
		GUIMatrixScale = 1f;
	}

	/// <summary>
	/// The GUI takes a touch as its pointer: the engine's GUI reads the touch of the frame itself
	/// (Input.mousePosition, a tap as a release), so there is nothing to pass on.
	/// </summary>
	public void TouchUpdate()
	{
	}

	/// <summary>
	/// Scales the GUI matrix up on an HD screen (never below the smallest width, inMinWidth).
	/// </summary>
	public void GUIMatrixUpdate()
	{
		if (Screen.width >= mHDWidth && Screen.width >= mMinWidth)
		{
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(GUI.matrix.m00 * GUIMatrixScale, GUI.matrix.m11 * GUIMatrixScale, 1f));
		}
	}
}
