/*
 * Debug screen that lets a tester step through flash movie numbers 0 to 75, toggle touch skipping,
 * and either play the chosen movie or go back to the debug menu. OnGUI only records a button press
 * by moving mState out of NORMAL, and Update acts on it on a later frame. Start fades to black
 * before loading the Movie scene, while Back loads the Debug scene at once. Both exits clear
 * mGUIFont, which makes OnGUI stop drawing and instead release the skin fonts and unused assets.
 */
using UnityEngine;

public class DebugFlashLayout : MonoBehaviour
{
	private enum eState
	{
		NORMAL,
		START,
		FADE_OUT,
		BACK,
	}

	public	Font		mGUIFont;
	private DebugTouch	DebugTouchInfo { get; set; }
	private eState		mState;

	void Awake()
	{
		DebugTouchInfo = new DebugTouch( 320, 1024 );
		DebugTouchInfo.GUIMatrixScale = 1.25f;
	}

	void Start()
	{
		// The chosen movie number is kept only when arriving in FLASHSEL mode, as set just before
		// the Movie scene loads; any other arrival starts the selection at 0.
		if( Global.GetFieldParam().FlashReturnMode != FieldParam.FLASH_RETURNMODE.FLASHSEL )
		{
			Global.GetFieldParam().FlashMovie = 0;
		}
		mState = eState.NORMAL;
	}

	void Update()
	{
		DebugTouchInfo.TouchUpdate();

		if( mState == eState.START )
		{
			// The state leaves START before the fade begins, so the fade is started once, and
			// later button presses are ignored because they require NORMAL.
			mState = eState.FADE_OUT;
			Global.CameraFade.StartFade(
				new Color( 0, 0, 0, 1 ),
				1f,
				FadeOutDelegate_Flash
			);
		}
		else if( mState == eState.BACK )
		{
			Global.GetFieldParam().FlashMovie = -1;
			Global.GetFieldParam().FlashReturnMode = FieldParam.FLASH_RETURNMODE.FLD;
			mGUIFont = null;
			Application.LoadLevel( "Debug" );
		}
	}

	private void FadeOutDelegate_Flash()
	{
		// Unregisters itself from the shared camera fade before changing scene.
		Global.CameraFade.RemoveFadeEndFunction( FadeOutDelegate_Flash );
		Global.GetFieldParam().FlashReturnMode = FieldParam.FLASH_RETURNMODE.FLASHSEL;
		mGUIFont = null;
		Application.LoadLevel( "Movie" );
	}

	void OnGUI()
	{
		if( mGUIFont == null )
		{
			GUI.skin.button.font = null;
			GUI.skin.label.font = null;
			GUI.skin.toggle.font = null;
			GUI.skin.textArea.font = null;
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
			return;
		}

		// Back sets FlashMovie to -1, so no selection UI is drawn while the Debug scene loads.
		if( Global.GetFieldParam().FlashMovie < 0 )
		{
			return;
		}
		float sw = Screen.width;
		float sh = Screen.height;
		// Layout coordinates assume a 960x640 screen; on a 1920x1280 screen the scale is 2 and
		// every rect doubles.
		Vector3 scale = new Vector3( sw / 960, sh / 640, 1f );
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );
		DebugTouchInfo.GUIMatrixUpdate();

		GUI.skin.button.font = mGUIFont;
		GUI.skin.label.font = mGUIFont;

		GUILayout.BeginArea( new Rect( 400, 380, 200, 100 ) );
		GUILayout.BeginHorizontal( "box" );
		if( GUILayout.Button( "Back" ) && mState == eState.NORMAL )
		{
			mState = eState.BACK;
		}
		GUILayout.Space( 20 );
		if( GUILayout.Button( "Start" ) && mState == eState.NORMAL )
		{
			mState = eState.START;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		GUILayout.BeginArea( new Rect( 10, 50, 300, 100 ) );
		GUILayout.BeginHorizontal( "box" );
		if( GUILayout.Button( "<" ) )
		{
			// Selection wraps around: stepping back from 0 gives 75, and stepping forward from 75
			// gives 0.
			Global.GetFieldParam().FlashMovie--;
			if( Global.GetFieldParam().FlashMovie < 0 )
			{
				Global.GetFieldParam().FlashMovie = 75;
			}
		}
		GUILayout.Space( 20 );
		GUILayout.Label( FlashDef.FlashTable[ Global.GetFieldParam().FlashMovie ].name );
		GUILayout.Space( 20 );
		if( GUILayout.Button( ">" ) )
		{
			Global.GetFieldParam().FlashMovie++;
			if( Global.GetFieldParam().FlashMovie >= 76 )
			{
				Global.GetFieldParam().FlashMovie = 0;
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();

		GUILayout.BeginArea( new Rect( 400, 80, 300, 380 ) );
		Global.GetFieldParam().isEnableTouchSkip = GUI.Toggle ( new Rect ( 0, 0, 250, 30), Global.GetFieldParam().isEnableTouchSkip, "Enable Touch Skip");
		GUILayout.EndArea();
	}
}
