/*
 * Shows the ending picture, waits for the player, fades out to white and then black, runs an
 * automatic backup save while a save icon is shown, and loads the title scene. A StateFuncs
 * machine ticked from Update drives the flow Setup, Fade, Main, Fade, Save and End. Each Fade
 * state does nothing itself: camera fade end callbacks (GoMain, EndDeligate, SaveDeligate) move
 * the machine on. The static mIsTrueEnd flag is set before this scene loads, chooses the picture
 * and its layout in setup, and is cleared just before leaving.
 */
using UnityEngine;

public class EndPictureMain : MonoBehaviour
{
	private const int cAnmIdx = 52;
	private const float cShowTime = 1.5f;
	private const float cYOffset = 48.0f;
	private const float cXOffset = 86.0f;

	private PackedSprite SaveIcon
	{
		get;
		set;
	}

	//次シーンで利用するトゥルーエンドフラグ
	public static bool mIsTrueEnd = false;
	private StateFuncs mState;

	private Color mPreviouseColor;
	private TutorialCamera mCamera;

	private SPBTexture mMainTexture;
	
	private void Start()
	{
		// Each state gets an update function and an optional init. SetState("Setup") runs the
		// Setup init at once.
		mState = new StateFuncs();
		mState.Add(new StateFuncs.StateFuncBase("Setup", State_SetUp, State_SetUp_Init));
		mState.Add(new StateFuncs.StateFuncBase("Main", State_Main, State_Main_Init));
		mState.Add(new StateFuncs.StateFuncBase("Fade", State_Fade, null));
		mState.Add(new StateFuncs.StateFuncBase("Save", State_Save, State_Save_Init));
		mState.Add(new StateFuncs.StateFuncBase("End", State_End, State_End_Init));
		
		mState.SetState("Setup");
	}

	//フェードシーン
	private void State_Fade()
	{
	}

	//設置シーン初期化
	private void State_SetUp_Init()
	{
		// Takes the current fade colour at full alpha so the screen stays covered while the camera
		// and picture are set up.
		mPreviouseColor = (Global.CameraFade.CurrentColor);
		mPreviouseColor.a = 1.0f;
		Global.CameraFade.SetScreenOverlayColor(mPreviouseColor);
		mCamera = (TutorialCamera.instance);
		mCamera.transform.position = Vector3.zero;
	}

	//設置画面
	private void State_SetUp()
	{
		// Polled every frame until the camera reports its setup is done; nothing else happens
		// before that.
		if (mCamera.IsSetupEnd())
		{
			mCamera.DoStart();
			string TexturePath = "Textures/BG/N_Ending";

			//トゥルーエンドなら配置を変更
			if (mIsTrueEnd)
			{
				// A true end loads "Textures/BG/N_Ending_S" instead of "Textures/BG/N_Ending".
				TexturePath += "_S";
			}
			
			mMainTexture = new SPBTexture("EndPicture", TexturePath, 1024.0f, 768.0f , Vector2.zero, -170.0f, SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER);
			mMainTexture.Hide(false);

			mState.SetState("Fade");

			// The fade-in target is the same colour at alpha 0, so the overlay clears to show the
			// picture.
			mPreviouseColor.a = 0.0f;

			CreateSaveIcon();

			//トゥルーエンドなら場所を変更
			if (mIsTrueEnd)
			{
				mMainTexture.getSprite().SetAnchor(SpriteRoot.ANCHOR_METHOD.BOTTOM_LEFT);
				// For a true end the picture is re-anchored bottom-left and placed at the screen's
				// bottom-left corner, 50 units deep.
				mMainTexture.getSprite().transform.position = mCamera.cameraObject.ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 50.0f));

				//トゥルーエンドかつ特設カメラ情報なら
				if (Global.GetVariable.CameraSize == 420.0f)
				{
					//スケールを調整
					float scaleur = 0.9375f;
					mMainTexture.getSprite().transform.localScale = new Vector3(scaleur, scaleur, 1.0f);
				}

			}
			else
			{
				mMainTexture.getSprite().transform.position = new Vector3(0.0f, 0.0f, 50.0f);
			}

			// A 4-second fade-in; GoMain switches to Main only when it finishes.
			Global.CameraFade.StartFade(mPreviouseColor, 4.0f ,GoMain);
		}

	}

	private void GoMain()
	{
		Global.CameraFade.RemoveFadeEndFunction(GoMain);
		mState.SetState("Main");
	}

	//表示画面
	private void State_Main_Init()
	{
	}

	private void State_Main()
	{
		// Input is ignored for the first 5 seconds of Main, so the picture stays up at least that
		// long.
		if (mState.Timer > 5.0f)
		{
			if (Input.touchCount > 0 || Input.GetButton("Fire1"))
			{
				mState.SetState("Fade");
				// The overlay is reset to transparent white, then faded to opaque white over 4
				// seconds.
				Global.CameraFade.SetScreenOverlayColor(new Color(1.0f, 1.0f, 1.0f, 0.0f));
				Global.CameraFade.StartFade(new Color(1.0f, 1.0f, 1.0f, 1.0f), 4.0f,EndDeligate);
			}
		}
	}

	private void EndDeligate()
	{
		Global.CameraFade.RemoveFadeEndFunction(EndDeligate);
		// With the screen white, the picture is hidden and the background turned black. A 3-second
		// fade to transparent black then uncovers the black screen.
		mMainTexture.Hide(true);
		mCamera.camera.backgroundColor = Color.black;
		Global.CameraFade.StartFade(new Color(0.0f, 0.0f, 0.0f, 0.0f), 3.0f, SaveDeligate);
	}

	private void SaveDeligate()
	{
		Global.CameraFade.RemoveFadeEndFunction(SaveDeligate);
		mState.SetState("Save");
	}

	//セーブ読み込み
	private void State_Save_Init()
	{
		// The chapter and the BackupSave flag are set before the autosave starts, so the save
		// carries them.
		PlayerParam.GetPlayerParam.ChapterID = PlayerParam.eChapterType.Secret;
		ChapterInit.Init();
		PlayerParam.GetPlayerParam.GameFlag |= PlayerParam.eGameFlag.BackupSave;
		//セーブを開始
		SaveLoad.BackUpProcess.AutoSaveProcess();

		SaveIcon.Hide( false );
		// The icon stays visible for at least cShowTime seconds; State_Save hides it.
		SaveIcon.PlayAnim( cAnmIdx );
	}

	//セーブ読み込みシーン
	private void State_Save()
	{
		//アイコンのアニメーションが終了した場合」
		if (false == SaveIcon.IsHidden() && mState.Timer >= cShowTime )
		{
			SaveIcon.Hide(true);
			mState.SetState("End");
		}
	}

	//終了シーン初期化
	private void State_End_Init()
	{
		// The picture and icon are released before UnloadUnusedAssets so their assets can be freed
		// before the title scene loads.
		mMainTexture.Destroy();
		Destroy( SaveIcon.gameObject );
		SaveIcon = null;
		Resources.UnloadUnusedAssets();

		//グローバル変数として値が保持されるので、初期化
		mIsTrueEnd = false;

		Application.LoadLevel("UI_Title");
	}

	//終了シーン
	private void State_End()
	{
	}

	//セーブアイコン生成
	private void CreateSaveIcon()
	{
		SaveIcon = PackedSprite.Instantiate( PackedSprite.LoadFromResource( "Prefabs/UI/UI_Field/UI_Field" ) ,Vector3.zero, Quaternion.identity );
		SaveIcon.CalcCamera = CalcCamera.GetCamera;
		SaveIcon.Hide( true );

		// Pixel offset (-394, 272), with y negated for world space and z at -1, puts the icon in
		// front.
		Vector2 pos = new Vector2( -480.0f + cXOffset, 224.0f + cYOffset );
		SaveIcon.transform.position = new Vector3( CalcCamera.PixelSizeToWorldSize( pos.x ), CalcCamera.PixelSizeToWorldSize( -pos.y ), -1.0f );
	}
	
	//更新
	private void Update()
	{
		mState.Update();
	}

}
