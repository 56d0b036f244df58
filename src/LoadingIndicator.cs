/*
 * Singleton that draws a 64×64 icon at the top-left while the loading flag is set and the camera
 * fade alpha is at least 0.75, then clears the flag itself once the fade drops below that.
 */
using UnityEngine;

public class LoadingIndicator : MonoBehaviour
{
	const int LoadingGUIDepth = -1001;
	public static LoadingIndicator Instance { get; private set; }
	CameraFade CameraFadeObject { get; set; }
	bool IsSet { get; set; }
	bool IsDraw { get; set; }
	Texture2D IconTexture { get; set; }

	void Awake()
	{
		Instance = this;
		IconTexture = Resources.Load("Textures/Test/001") as Texture2D;
		IsSet = false;
	}

	void Start()
	{
		CameraFadeObject = Global.CameraFade;
	}

	void OnGUI()
	{
		if (IsSet == false)
		{
			return;
		}

		if (CameraFadeObject.CurrentColor.a >= 0.75f)
		{
			// A lower GUI.depth draws over other OnGUI output.
			GUI.depth = LoadingGUIDepth;
			GUI.Label(new Rect(0, 0, 64, 64), IconTexture);
			IsDraw = true;
		}
		else if (IsDraw == true)
		{
			IsSet = false;
			IsDraw = false;
		}
	}

	public static void SetLoadingIndicator(bool inIsSet)
	{
		Instance.IsSet = inIsSet;
	}
}
