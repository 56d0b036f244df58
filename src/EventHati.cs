/*
 * Runs a touch event as a sequence of fades and named states. Entry fades the screen to black, and
 * EnteryFadeOutEnd builds the background, seals, speech bubble, cursor, command and DirtyHati
 * objects, then fades back in and switches the StateFuncs machine to "Main". In Main, clicks on
 * seals switch tools or cancel, and brush touches mark DirtyHati objects invalid one at a time;
 * once all are invalid the event ends with SUCCESS. Every exit goes through ExitProc, a fade to
 * black, DestroyAnything, a wait in "ExitReject", a fade back, and a status report to
 * EventManager, or to SPUIDebugManager in debug mode.
 */
using UnityEngine;

//*****************************************************
//落し物イベント
//*****************************************************
public class EventHati : MonoBehaviour {
	//*******************************************************
	// UI生成クラス　SPUIHatiTouch
	//*******************************************************
	const float cFadeInFrame = 30;					//フェードインアウトにかかる時間    
	/// <summary>
	/// Each depth offset is subtracted from worldMaxZ, which Entry sets to -40. That puts the
	/// background at -60, DirtyHati objects at -61, the bubble at -62 and the seals at -65.
	/// </summary>
	const float cBGOffsetZ = 20.0f;					//発信器の位置

	const float cOffsetZExitSeal = 25.0f;			//×シールの位置
	const float cOffsetDirtyHachiZ = 21.0f;			//黒犬の位置
	const float cOffsetFukidashiZ = 22.0f;			//話者ふきだしの位置

	/// <summary>
	/// Number of frames for which further brush hits are ignored after one DirtyHati is cleared;
	/// the countdown is traced in State_Main.
	/// </summary>
	const int SHINE_WAIT = 4;


	/// <summary>
	/// Set in Start and passed to each SPUISeal constructor: 0 when the camera size is 420,
	/// otherwise 40.
	/// </summary>
	public float mCalcOfset;	//4対3と16対9での場所調整用変数
	private float mFadeTime;	//フェードインにかける時間計算用


	//*******************************************
	//ステート/状態管理
	//******************************************
	private StateFuncs mStateFunc;
	//******************************************
	//ブリの手配
	//*****************************************
	private EventManager.TOUCHKIND mTouchKind;  //呼ばれた際のイベント指定
  

	/// <summary>
	/// Computed in Awake as cFadeInFrame / cRate, that is 30 / 60 = 0.5, and used for both entry
	/// fades and the first exit fade.
	/// </summary>
	private float mFadeInTime;				//フェードインにかける時間をフレーム数から算出

	//*****************************
	// UI 管理
	//*****************************
	private SPUIBackGround mBrushHatiGrp;			//ジジ機の生成
	private DirtyHati[] mHachis;					//黒犬の生成

	private SPUIFukidashi mFukidashi;				//話者ふきだしの生成

	private TouchSeal[] SealArray;					//シールの配列
	private SPUISeal mExitSeal;						//×シール
	private SPUISeal mMotionSeal;					//動くシール
	private SPUISeal[] mSeals;						//画像と×
	private SPUICommand mCommand;					//◯の指示文
	private SPUITouchCursor mCursor;				//カーソル
	private SPUITouchShine mShine;					//黒犬浄化光
	private float worldMaxZ;

	//******************************
	// Touch管理
	//******************************
	public static  SPUITouchCheck touch;				//タッチ管理クラス

	/// <summary>
	/// Tool chosen in EnteryFadeOutEnd; only TOUCH_BRUSH makes State_Main act on plain touches.
	/// </summary>
	private TOUCHTASK nowSeal;						// 現在触れているシール
	private int shineWait;							//●を押してから浄化後、シール変化までのディレイ
	/// <summary>
	/// Set true by ExitFadeOut at the very end of the exit sequence, and reset to false by Entry.
	/// </summary>
	private bool isExit;							//終わりましたか？


	/// <summary>
	/// Stored by ExitProc and reported in ExitFadeOut, then reset to WAIT.
	/// </summary>
	EventManager.TOUCHSTATUS endStatus;								//現在タスクの終了ステータス

	private static EventHati mEventHati = null;
	/// <summary>
	/// Becomes true once the UI is built and false again in ExitProc; Entry returns it so callers
	/// can poll for readiness.
	/// </summary>
	private bool isCompEntry;						//Entryが終わりましたか？
	//SPUIを呼び出すものが受け取る列挙型
	public enum TOUCHTASK {
		TOUCH_NOTOUCH = -1,
		TOUCH_SEAL_START,
		TOUCH_EXIT = TOUCH_SEAL_START,
		TOUCH_SEACH,
		TOUCH_BRUSH,
		TOUCH_SEAL_MAX,
		TOUCH_COMMAND=TOUCH_SEAL_MAX,
		TOUCH_CURSOR,
		TOUCH_CHIP,
		TOUCH_MAX = 19,
	};
	public bool IsDebugMode { get; set; }
	public static EventHati instance { get { return mEventHati; } }
	private bool isStarted;
	

	/// <summary>
	/// Maps a seal type to its task: EXIT to 0, SEARCH to TOUCH_SEACH, STROKE to TOUCH_BRUSH; any
	/// other type falls through and returns TOUCH_MAX.
	/// </summary>
	public TOUCHTASK exchangeSeal(SPUISeal.eSealType type) {
		TOUCHTASK returnTask = TOUCHTASK.TOUCH_MAX;

		switch(type) {
		case SPUISeal.eSealType.EXIT:
			returnTask = TOUCHTASK.TOUCH_SEAL_START;
			break;
		case SPUISeal.eSealType.SEARCH:
			returnTask = TOUCHTASK.TOUCH_SEACH;
			break;
		case SPUISeal.eSealType.STROKE:
			returnTask = TOUCHTASK.TOUCH_BRUSH;
			break;
		}
		return returnTask;
	}
	//Awake
	void Awake(){
		mEventHati = this;
		IsDebugMode = false;
		// The cRate field initializer runs before Awake, so this divides by 60.
		mFadeInTime = cFadeInFrame/ cRate;
		touch = null;

		mFukidashi = null;

		// States are registered by name, and every SetState call elsewhere must use exactly these
		// strings.
		mStateFunc = new StateFuncs();
		mStateFunc.Add(new StateFuncs.StateFuncBase("NowFade",State_NowFade));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Idle",State_Idle));
		mStateFunc.Add(new StateFuncs.StateFuncBase("ExitReject",State_ExitReject));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Main",State_Main));

	}
	//Start
	void Start(){
		if((Global.GetVariable.CameraSize == 420)) { mCalcOfset = 0; }
		else{ mCalcOfset = 40; }       
	}

	private float cRate = 60.0f;		// フレームレート.

	//Update
	void Update () {

		// The touch is polled before the state function, so State_Main sees this frame's input.
		if(touch != null) { touch.Update(); }
		if(mCursor != null) { mCursor.update(); }
		if(mFukidashi != null) { mFukidashi.Update(touch); }
		mStateFunc.Update();
	}

	public bool Entry(EventManager.TOUCHKIND inKind) {

		// Only the first call starts the event; repeat calls skip setup until ExitProc clears
		// isStarted, and just report whether the UI is ready.
		if(!isStarted) { 

			isStarted = true;
			worldMaxZ = -40f;
			mTouchKind = inKind;
			mShine = null;
        
			Global.CameraFade.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 0));
			// Fades from clear to black, then EnteryFadeOutEnd builds the UI behind the black
			// screen.
			Global.CameraFade.StartFade(new Color(0.0f,0.0f,0.0f,1.0f),mFadeInTime,EnteryFadeOutEnd);
			mStateFunc.SetState("NowFade");
        
			touch = new SPUITouchCheck();
			isExit = false;

		}
		return isCompEntry;
    

	}
	private void State_NowFade(){
	}

	
	//Entryのフェードアウト完了時のコールバック
	private void EnteryFadeOutEnd() {

		if(!IsDebugMode)
		{
			EventManager.instance.mIsTalkCanSkip = false;
		}    

		float z = worldMaxZ - cOffsetFukidashiZ;

		// Uses the same depth as z, worldMaxZ - 22 = -62, which the cursor and the search command
		// also use.
		mFukidashi = new SPUIFukidashi(worldMaxZ - cOffsetFukidashiZ);
       

		// Slots are indexed by eSealType, so seal lookups and highlighting loop over this array by
		// type value.
		mSeals = new SPUISeal[(int)SPUISeal.eSealType.NUM];
		for(int i = 0; i < (int)SPUISeal.eSealType.NUM; i++) mSeals[i] = null;
		
		mBrushHatiGrp = new SPUIBackGround(worldMaxZ - cBGOffsetZ, SPUIBackGround.eBGType.Hati);

		mHachis = new DirtyHati[DirtyHati.HachiMax];
		

		/// ×シール生成
		mSeals[(int)SPUISeal.eSealType.EXIT] = new SPUISeal(worldMaxZ - cOffsetZExitSeal, SPUISeal.eSealType.EXIT, mCalcOfset);
		
		// ステートにあわせてコマンドを生成
		
		if(Global.GetFieldParam().GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_SEARCH)) {
			// 簡易チェック用のシールを生成
			mSeals[(int)SPUISeal.eSealType.SEARCH] = new SPUISeal(worldMaxZ - cOffsetZExitSeal, SPUISeal.eSealType.SEARCH, mCalcOfset);
		} else { }

		
		/// ●シール生成
		if(Global.GetFieldParam().GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_STROKE)) {
			SoundManager.PlayBGM(SoundManager.eBGMLabel.S02);
			mSeals[(int)SPUISeal.eSealType.LICH] = new SPUISeal(worldMaxZ - cOffsetZExitSeal, SPUISeal.eSealType.LICH, mCalcOfset);

			mCommand = new SPUICommand(worldMaxZ - cOffsetZExitSeal, 
			                           SPUICommand.TOUCHCOMMAND_ANM.BRUSH, 
			                           TOUCH_TEXT.TOUCH_TEXTL.h_b_search);

			

            mFukidashi.ChangeEventState(EventList.cEventList[(int)EventManager.EVENTNO.EV_036]);

			nowSeal = TOUCHTASK.TOUCH_BRUSH;
			mCursor = new SPUITouchCursor(z, SPUITouchCursor.TOUCHCURSOR.STROKE, true);
        
		} else if(Global.GetFieldParam().GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATITOUCH_TOOL_SEARCH)) {
			mCommand = new SPUICommand(z, 
			                           SPUICommand.TOUCHCOMMAND_ANM.SEARCH,
   			                           TOUCH_TEXT.TOUCH_TEXTL.h_b_search);
			nowSeal = TOUCHTASK.TOUCH_SEACH;
			mCursor = new SPUITouchCursor(z, SPUITouchCursor.TOUCHCURSOR.ARROW, true);
        
		} else {
			// With neither tool flag set, no command or cursor exists and touches only reach the
			// seals.
			nowSeal = TOUCHTASK.TOUCH_NOTOUCH;
			mCommand = null;
          
            mFukidashi.ChangeEventState(EventList.cEventList[(int)EventManager.EVENTNO.EV_035]);
		}

		/// 黒犬のセットアップ
		for(int i = 0; i < mHachis.Length; i++) {
			mHachis[i] = new DirtyHati(i, worldMaxZ - cOffsetDirtyHachiZ);
		}

		// The overlay is forced to opaque black and this callback is removed before fading back
		// in, so it cannot fire again when the next fade ends.
		Global.CameraFade.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 1));
		Global.CameraFade.RemoveFadeEndFunction(EnteryFadeOutEnd);
		Global.CameraFade.StartFade(new Color(0.0f, 0.0f, 0.0f, 0.0f), mFadeInTime,EntryFadeInEnd);
		shineWait = 0;
		isExit = false;
		isCompEntry = true;
	}
	/// Entryのフェードイン完了時のコールバック
	private void EntryFadeInEnd() {
		// Input is handled only after the fade-in finishes, because Main is entered only here.
		Global.CameraFade.RemoveFadeEndFunction(EntryFadeInEnd);
		mStateFunc.SetState("Main");    //メイン状態へ
	}
	//終了処理
	public void Leave() {
	}
	private void State_Idle() {
	}

	//タッチ時のメイン処理
	//指定タッチ処理がここで行われる
	private void State_Main() {
		// Switching to Idle does not return, so the rest of this frame's Main logic still runs.
		if(isExit) {
			mStateFunc.SetState("Idle");
		}
		if(touch.IsClick) {			//lthからはこれに変更したので調整が入ります。ボタンから指を離したときにIsClick=trueが動くようになった。
			SPUISeal.eSealType getState = S_isSealTouch(touch);
			if(getState != SPUISeal.eSealType.NO_SEAL) {

				// Highlights the touched seal and un-highlights every other seal before acting on
				// it.
				S_isSealChange(getState);
				if(getState == SPUISeal.eSealType.EXIT) {
					ExitProc(EventManager.TOUCHSTATUS.CANCEL);
						SoundManager.PlaySE3D(SoundManager.eSELabel.SE_keyword_switch, mSeals[0].getGlobalPosition());
				} else if(getState == SPUISeal.eSealType.SEARCH) {
					//チェンジポイント
					mCommand.TaskFldTouchCommand_SetAnime(1);
					mCursor.TaskFldTouchCursor_SetAnime(SPUITouchCursor.TOUCHCURSOR.ARROW);
					// The status change is sent only when the tool actually differs from the
					// current one.
					if(nowSeal != TOUCHTASK.TOUCH_SEACH) {
						if(!IsDebugMode) {
							EventManager.instance.Seq_Fld_SetTouchStatus(EventManager.TOUCHSTATUS.CHANGE);
						}
						SoundManager.PlaySE3D(SoundManager.eSELabel.SE_keyword_switch, mSeals[2].getGlobalPosition());
					}
				} else if(getState == SPUISeal.eSealType.STROKE) {
                    
				}
            }
        } else if(touch.IsTouch) {
			if(nowSeal == TOUCHTASK.TOUCH_BRUSH) {
				// A return value equal to mPastHitTable.Length means no DirtyHati was hit;
				// otherwise it is the index of the one touched.
				int touchKind = DirtyHati.getTouchKind();

				if(touchKind != DirtyHati.mPastHitTable.Length	//ヒットしている
					&& shineWait == 0					//　待ち中ではない
					&& mHachis[touchKind] != null		//　nullではない
					&& !(mHachis[touchKind].IsInvalid)	//　無効ではない
				  ) {
					mHachis[touchKind].Leave();
					mHachis[touchKind].IsInvalid = true;
					//　待ち時間を５に変更
					shineWait = SHINE_WAIT + 1;
                
				}

				// Checked every frame while touching, but ExitProc switches the state to NowFade,
				// so this success path runs only once.
				if(S_isComp()) {
					Global.GetFieldParam().SetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.HATI_NOISE);

					//浄化が終わったらBGを白壁に切り替える
					EventBG.instance.Entry(3, -1);

					ExitProc(EventManager.TOUCHSTATUS.SUCCESS);
				}
			}
		}/*TouchNull*/else { }
        //　ウェイト処理
		if(shineWait>0) { shineWait--; }
		
	}

	/// タッチ判定前の終了処理
	/// - 
	/// - ゲーム内のオブジェクトのタップ制限解除
	/// - ＳＰＵＩオブジェクトの復帰
	/// - 
	/// .
	//ここで全消しをする。
	private void DestroyAnything() {
		// Clearing touch first stops Update from polling it, and the talk-skip setting turned off
		// in EnteryFadeOutEnd is restored.
		touch = null;
		//タップ制限解除
		if(!IsDebugMode) {
			EventManager.instance.mIsTalkCanSkip = true;
		}

		for(int i = 0; i < (int)SPUISeal.eSealType.NUM - 1; i++) {
			if(mSeals[i] != null) {
				mSeals[i].Destroy();
				mSeals[i] = null;
			}
		}

		if(mBrushHatiGrp != null) {
			mBrushHatiGrp.Destroy();
			mBrushHatiGrp = null;
		}
		for(int i = 0; i < mHachis.Length; i++) {
			if(mHachis[i] != null) {
				mHachis[i].Destroy();
				mHachis[i] = null;
			}
		}

		if(mFukidashi != null) {
			mFukidashi.Destroy();
			mFukidashi = null;
		}
		if(mCursor != null) {
			mCursor.Destroy();
			mCursor = null;
		}
		if(mCommand != null) {
			mCommand.Destroy();
			mCommand = null;
		}

		if(mShine != null) {
			mShine.Destroy();
			mShine = null;
		}
		
	}

	private void ExitProc(EventManager.TOUCHSTATUS status) {
		// Clearing isStarted lets a later Entry call start the event again.
		isStarted = false;
		isCompEntry = false;

		endStatus = status;     //次の状態を格納
		Global.CameraFade.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 0));
		// Objects are destroyed only in ExitFadeIn, once the screen is fully black.
		Global.CameraFade.StartFade(new Color(0.0f,0.0f,0.0f,1.0f),mFadeInTime,ExitFadeIn);
		mStateFunc.SetState("NowFade");
	}
	/// フェードイン完了のコールバック
	/// .
	//全消しの後にSPUIを呼び出している処理を停止(今まで表示されていたオブジェクトをリターンさせる。)
	private void ExitFadeIn() {
		Global.CameraFade.RemoveFadeEndFunction(ExitFadeIn);
		DestroyAnything();
		mStateFunc.SetState("ExitReject");


	}
	//イベント中のオブジェクトがいなくなるまでフェードアウトを待機(引数：なし・戻り値：なし)
	private void State_ExitReject(){
		// Waits while EventManager reports objects still leaving; debug mode skips the wait.
		if(IsDebugMode || !EventManager.instance.S_EventObjectsLeaveWait()) {

			//ゲーム画面にもどってきてフェードアウトする
			Global.CameraFade.SetScreenOverlayColor(new Color(0.0f, 0.0f, 0.0f, 1));
			Global.CameraFade.StartFade(new Color(0.0f, 0.0f, 0.0f, 0.0f), mFadeTime,ExitFadeOut);
			mStateFunc.SetState("NowFade");
		}
	}

	/// フェードアウト完了時にコールバック
	private void ExitFadeOut() {
		Global.CameraFade.RemoveFadeEndFunction(ExitFadeOut);
		if(!IsDebugMode) {
			// In debug mode the status goes nowhere; SPUIDebugManager restores its flag and menu
			// instead.
			EventManager.instance.Seq_Fld_SetTouchStatus(endStatus);
		} else {
			SPUIDebugManager.instance.ReturnDebugMode();
		}
		endStatus = EventManager.TOUCHSTATUS.WAIT;
		
		isExit = true;
		mStateFunc.SetState("Idle");

	}
	//　タッチされたシール種別を返す
	private SPUISeal.eSealType S_isSealTouch(SPUITouchCheck touch) {
		// Returns the first non-null seal, in index order, whose rectangle contains the touch, so
		// where seals overlap the lower type value wins.
		for(int i = 0; i < (int)SPUISeal.eSealType.NUM; i++) {

			if(mSeals[i] == null) { continue; }

			if(isTouched(mSeals[i], touch.getEventTouch())) { return mSeals[i].GetSealType; }
		}
		return SPUISeal.eSealType.NO_SEAL;
	}

	/// 指定座標がシールの実際のタッチ矩形範囲に入っているか
	/// 引数	：Vector2	：触れています。
	///　戻り値：
	private bool isTouched(TouchSeal seal,Vector2 inVec) {
		bool isTouched = false;
		float x = seal.ScreenPosition.x;
		float y = seal.ScreenPosition.y;
		// The rectangle is centred on ScreenPosition with exclusive edges: for x = 100 and
		// TouchWidth = 40, only x values strictly between 80 and 120 count.
		float sx1 = x - seal.TouchWidth * 0.5f;
		float sx2 = x + seal.TouchWidth * 0.5f;

		float sy1 = y - seal.TouchHeight * 0.5f;
		float sy2 = y + seal.TouchHeight * 0.5f;

		if(inVec.x > sx1 && inVec.x < sx2 && inVec.y > sy1 && inVec.y < sy2){
			isTouched = true;
		}
		return isTouched;
	}

	/// ステートを変更する(スイッチ状態はサーファースレートのやり方)
	private void S_isSealChange(SPUISeal.eSealType type) {
		for(int i = 0; i < (int)SPUISeal.eSealType.NUM; i++) {
			if(mSeals[i] != null) {
				if(i == (int)type) {
					mSeals[i].TaskFldTouchSeal_SetAnime(true);
				} else {
					mSeals[i].TaskFldTouchSeal_SetAnime(false);
				}
			}
		}
	}
	/// 黒犬が全て浄化済みか
	private bool S_isComp() {
		/// すでに処理されたものにスキップする
		for(int i=0;i<mHachis.Length;i++) {
			// Every slot is read without a null check, so this relies on the DirtyHati objects
			// created in EnteryFadeOutEnd still being present.
			if(!(mHachis[i].IsInvalid)) { return false;}
		}
		return true;
	}

}
//EOF
