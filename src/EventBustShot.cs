/*
 * Shows character portraits during events, with one reusable handle per character group, built on
 * first request and updated every frame. GetHdl maps a face value to its group, creates or
 * reactivates that group's handle and gives it a draw-order offset. The caller then drives the
 * handle with Create, SetDst, Change or StartXFade and SetOut. Handles slide toward a target over
 * a frame count, can shake, and can cross-fade to another animation. After OutAll, IsOutAllEnd
 * reports whether every handle has gone invalid.
 */
using UnityEngine;

public class EventBustShot : MonoBehaviour {
	/// <summary>
	/// Runs the Setup, Ready and Main states; Setup moves to Ready on its first update, which is
	/// what IsSetupEnd waits for.
	/// </summary>
	StateFuncs mStateFunc;

	static EventBustShot mEventBustShot = null;
	public static EventBustShot instance {
		get { return mEventBustShot; }
	}
	void Awake() {
		mEventBustShot = this;
		mStateFunc = new StateFuncs();
		mStateFunc.Add(new StateFuncs.StateFuncBase("Setup", State_Setup, State_Setup_Init));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Ready", State_Ready, null));
		mStateFunc.Add(new StateFuncs.StateFuncBase("Main", State_Main, State_Main_Init));
	}
	/// <summary>
	/// Draw-order offset handed to the next handle that is created or reused; it grows by 0.01 each
	/// time, so later portraits get a larger offset subtracted from their priority.
	/// </summary>
	float mPriAdd;
	public enum TASK {
		HERO = 0,
		HEROIN,
		R,
		B,
		M01,
		RA,
		H01,
		H02,
		H03,
		H04,
		S,
		M02,
		H03A,
		nr,
		NPC001,
		NPC002,
		NPC003,
		NPC004,
		NPC005,
		NPC006,
		NPC007,
		NPC008,
		NPC009,
		NPC010,
		NPC011,
		NPC012,
		NPC013,
		NPC014,
		NPC015,
		MINI01,
		MINI02,
		MINI03,
		MINI04,
		MINI05,
		MINI06,
		END,
		MAX,
	}

	/// <summary>
	/// One slot per TASK, created lazily by GetHdl; null means that group has not been used yet.
	/// </summary>
	Hdl[] mHdl;
	void Start() {
		mPriAdd = 0;
		mHdl = new Hdl[(int)TASK.MAX];
		for(int i = 0;i < (int)TASK.MAX;i++) {
			mHdl[i] = null;
		}
		mStateFunc.SetState("Setup");
	}

	void Update() {
		mStateFunc.Update();

		for(int t = 0;t < (int)TASK.MAX;t++) {
			if(mHdl[t] != null) mHdl[t].Update();
		}
	}
	public bool IsSetupEnd() {
		return (mStateFunc.GetStateName() == "Ready");
	}
	void State_Setup_Init() {
	}
	void State_Setup() {
		mStateFunc.SetState("Ready");
	}
	void State_Ready() {
	}
	void State_Main_Init() {
	}
	void State_Main() {
	}
	/// <summary>
	/// Reuses an invalid handle instead of building a new one, but gives it a fresh offset so it
	/// draws above portraits shown earlier.
	/// </summary>
	public Hdl GetHdl(EventDef.BUSTSHOT inFace) {
		int t = (int)S_get_BUSTSHOT_TASK(inFace);
		if(mHdl[t] == null) {
			mHdl[t] = new Hdl((TASK)t, mPriAdd);
			mPriAdd += 0.01f;
		} else if(!mHdl[t].isValid) {
			mHdl[t].ResetPriAdd(mPriAdd);
			mPriAdd += 0.01f;
		}
		return mHdl[t];
	}
	public Hdl GetHdlWithTask(TASK inTask) {
		return mHdl[(int)inTask];
	}
	/// <summary>
	/// Each bound is the exclusive end of one group's face range, in TASK order, so the index of
	/// the first bound above inFace is the TASK. For example, a face at or above HERO_MAX and below
	/// PARTNER_MAX gives index 1, HEROIN. The last bound, shop_031_02, maps to END.
	/// </summary>
	public TASK S_get_BUSTSHOT_TASK(EventDef.BUSTSHOT inFace) {
		EventDef.BUSTSHOT[] sMax = {
			 EventDef.BUSTSHOT.HERO_MAX, EventDef.BUSTSHOT.PARTNER_MAX
			,EventDef.BUSTSHOT.r_MAX, EventDef.BUSTSHOT.b_MAX
			,EventDef.BUSTSHOT.m01_MAX, EventDef.BUSTSHOT.ra_MAX
			,EventDef.BUSTSHOT.h01_MAX, EventDef.BUSTSHOT.h02_MAX, EventDef.BUSTSHOT.h03_MAX, EventDef.BUSTSHOT.h04_MAX
			,EventDef.BUSTSHOT.s_MAX
			,EventDef.BUSTSHOT.m02_MAX
			,EventDef.BUSTSHOT.h03a_MAX
			,EventDef.BUSTSHOT.nr_MAX
			,EventDef.BUSTSHOT.npc_001_MAX,EventDef.BUSTSHOT.npc_002_MAX,EventDef.BUSTSHOT.npc_003_MAX,EventDef.BUSTSHOT.npc_004_MAX,EventDef.BUSTSHOT.npc_005_MAX
			,EventDef.BUSTSHOT.npc_006_MAX,EventDef.BUSTSHOT.npc_007_MAX,EventDef.BUSTSHOT.npc_008_MAX,EventDef.BUSTSHOT.npc_009_MAX,EventDef.BUSTSHOT.npc_010_MAX
			,EventDef.BUSTSHOT.npc_011_MAX,EventDef.BUSTSHOT.npc_012_MAX,EventDef.BUSTSHOT.npc_013_MAX,EventDef.BUSTSHOT.npc_014_MAX,EventDef.BUSTSHOT.npc_015_MAX
			,EventDef.BUSTSHOT.mini_001_MAX,EventDef.BUSTSHOT.mini_002_MAX,EventDef.BUSTSHOT.mini_003_MAX,EventDef.BUSTSHOT.mini_004_MAX,EventDef.BUSTSHOT.mini_005_MAX
			,EventDef.BUSTSHOT.mini_006_MAX,EventDef.BUSTSHOT.shop_031_02
		};
		
		int i = 0;
		for(i=0; i<sMax.Length; i++) {
			if((int)inFace < (int)sMax[i]) return (TASK)i;
		}
		return (TASK)i;
	}

	/// <summary>
	/// SetOut ignores a handle that is already leaving, and IsOut hides a handle once it has
	/// arrived and marks it invalid, so this can be called every frame until IsOutAllEnd is true.
	/// </summary>
	public void OutAll() {
		for(int t = 0;t < (int)TASK.MAX;t++) {
			if((mHdl[t] != null) && (!mHdl[t].IsOut())) {
				mHdl[t].SetOut(true, true);
			}	
		}
	}
	/// <summary>
	/// isValid is cleared only inside IsOut, so this stays false until IsOut has been called for
	/// every handle after its exit move ends.
	/// </summary>
	public bool IsOutAllEnd() {
		bool lResult = true;
		for(int t = 0;t < (int)TASK.MAX;t++) {
			if((mHdl[t] != null) && mHdl[t].isValid) {
				lResult = false;
			}
		}
		return lResult;
	}
	public void Term() {
		for(int t = 0;t < (int)TASK.MAX;t++) {
			if(mHdl[t] != null) mHdl[t].Term();
		}
	}
	/// <summary>
	/// Holds one character's sprite and its movement, shake and cross-fade state; positions are
	/// field coordinates that FieldToWorldPos converts every frame.
	/// </summary>
	public class Hdl {
		TASK mTask;
		PackedSprite mSprite;
		EventDef.BUSTSHOT mBustShot;
		public bool isValid { get; private set; }
		/// <summary>
		/// mDispX and mDispY are the current position, and mDstX and mDstY are where Update eases
		/// them to over mCnt frames.
		/// </summary>
		float mDispX;
		float mDstX;
		/// <summary>
		/// mStartX is overwritten by SetOut with the exit target, so that IsOut can detect arrival
		/// by comparing it with mDstX.
		/// </summary>
		float mStartX;
		float mGoalX;

		float mDispY;
		float mDstY;

		int mCnt;
		bool mIsFlip;
		
		const int cXFadeOutCnt = 20;
		const int cXFadeWaitCnt = 3;
		const int cXFadeInCnt = 12;
		/// <summary>
		/// Cross-fade phase: 0 idle, 1 fading out, 2 waiting, 3 fading in, 4 done until isXFadeEnd
		/// reads it.
		/// </summary>
		int mXFadeState;
		int mXFadeCnt;
		int mXFadeNewAnm;
		Color mXFadeColor = new Color(1,1,1,1);
		public float GetDispX() { return mDispX; }

		bool mIsOutSuicide;

		EventDef.SORT mWgt;

		bool mIsShake;
		int mShakeCnt;
		float mShakeX;
		float mShakeY;
		bool mIsToOut;
		float mPriAdd;

		readonly string[] prefName = new string[]{ "EVE_PC0", "EVE_PC1", "EVE_PC2", "EVE_PC3"	// 主人公女、ヒロイン、R、B
		, "EVE_EVC06", "EVE_EVC00", "EVE_EVC01", "EVE_EVC02", "EVE_EVC03", "EVE_EVC04", "EVE_EVC05"// Mo1、Ran、H01、H02、H03、H04、Syu 
		, "EVE_EVC07", "EVE_EVC08", "EVE_EVC09"		// Mo02、H03A、ナレーション
		, "EVE_NPC01", "EVE_NPC02", "EVE_NPC03", "EVE_NPC04", "EVE_NPC05"
		, "EVE_NPC06", "EVE_NPC07", "EVE_NPC08", "EVE_NPC09", "EVE_NPC10"
		, "EVE_NPC11", "EVE_NPC12", "EVE_NPC13", "EVE_NPC14", "EVE_NPC15"
		, "EVE_GPC01", "EVE_GPC02", "EVE_GPC03", "EVE_GPC04", "EVE_GPC05"
		, "EVE_GPC06"
		};
		/// <summary>
		/// Loads the group's prefab by index into prefName; the sprite starts at the world origin
		/// until Create positions it.
		/// </summary>
		public Hdl(TASK inTask, float inPriAdd) {
			mTask = inTask;
			isValid = false;
			mDispX = 0;
			mDstY = 0;
			mStartX = 0;
			mGoalX = 0;
			mDispY = 0;
			mDstY = 0;
			mCnt = 0;
			mIsFlip = false;
			mXFadeState = 0;
			mIsOutSuicide = false;
			mIsShake = false;
			mShakeCnt = 0;
			mShakeX = 0;
			mShakeY = 0;
			mIsToOut = false;
			mPriAdd = inPriAdd;
			mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/Event/" + TASKToObjName(inTask)), Vector3.zero, Quaternion.identity);
			mSprite.CalcCamera = CalcCamera.GetCamera;
		}
		string TASKToObjName(TASK inTask) {
			return prefName[(int)inTask];
		}
		public void Term() {
			if(mSprite != null) {
				Object.Destroy(mSprite.gameObject);
				mSprite = null;
			}
		}
		/// <summary>
		/// Portraits starting in the left half of the camera's pixel width are mirrored by a 180° Y
		/// rotation.
		/// </summary>
		public void Create(int inFace, int inSpeed, int inSrcX, int inSrcY, int inDstX, int inDstY) {
			isValid = true;
			mIsToOut = false;
			mCnt = inSpeed;
			Vector2 lPos = new Vector2();
			lPos.x = PosX2X(inSrcX);
			Rect r = EventCamera.instance.cameraObject.pixelRect;
			if(lPos.x < r.width / 2) {
				mIsFlip = true;
			} else {
				mIsFlip = false;
			}

			lPos.y = PosY2Y(inSrcY) + 192;	// 小さいのアニメはカットイン系の絵を、演出と同じ拡大率で表示させており、座標を調整しています。

			mStartX = lPos.x;
			mGoalX = PosX2X(inDstX);

			mDispX = mStartX;
			mDstX = mGoalX;
			mDispY = lPos.y;
			mDstY = mDispY;

			mXFadeState = 0;
			mIsOutSuicide = false;
			mWgt = EventDef.SORT.FLD_BUSTSHOT_NORMAL;
			mIsShake = false;
			mShakeCnt = 0;
			mShakeX = 0;
			mShakeY = 0;
			int lAnm = BustShotToAnim(inFace);
			mSprite.PlayAnim(lAnm);
			mSprite.Hide(false);
			mSprite.transform.position = EventUtility.FieldToWorldPos(lPos, EventUtility.WgtToPri(mWgt) - mPriAdd);
			if(mIsFlip) {
				mSprite.transform.eulerAngles = new Vector3(0, 180, 0);
			} else {
				mSprite.transform.eulerAngles = new Vector3(0, 0, 0);
			}
		}
		/// <summary>
		/// lTbl[task] is the lower bound of that group's face range: g_001a for HERO, then the
		/// previous group's _MAX. Subtracting it gives the animation index within the group, so a
		/// face of PARTNER_MAX + 2 on an HEROIN handle plays animation 2.
		/// </summary>
		int BustShotToAnim(int inFace) {
			EventDef.BUSTSHOT[] lTbl = {
				EventDef.BUSTSHOT.g_001a
				, EventDef.BUSTSHOT.HERO_MAX,	EventDef.BUSTSHOT.PARTNER_MAX
				, EventDef.BUSTSHOT.r_MAX, 		EventDef.BUSTSHOT.b_MAX
				, EventDef.BUSTSHOT.m01_MAX,	EventDef.BUSTSHOT.ra_MAX
				, EventDef.BUSTSHOT.h01_MAX,	EventDef.BUSTSHOT.h02_MAX
				, EventDef.BUSTSHOT.h03_MAX, 	EventDef.BUSTSHOT.h04_MAX
				, EventDef.BUSTSHOT.s_MAX
				, EventDef.BUSTSHOT.m02_MAX
				, EventDef.BUSTSHOT.h03a_MAX
				, EventDef.BUSTSHOT.nr_MAX

				, EventDef.BUSTSHOT.npc_001_MAX, EventDef.BUSTSHOT.npc_002_MAX	// NPC
				, EventDef.BUSTSHOT.npc_003_MAX, EventDef.BUSTSHOT.npc_004_MAX
				, EventDef.BUSTSHOT.npc_005_MAX, EventDef.BUSTSHOT.npc_006_MAX
				, EventDef.BUSTSHOT.npc_007_MAX, EventDef.BUSTSHOT.npc_008_MAX
				, EventDef.BUSTSHOT.npc_009_MAX, EventDef.BUSTSHOT.npc_010_MAX
				, EventDef.BUSTSHOT.npc_011_MAX, EventDef.BUSTSHOT.npc_012_MAX
				, EventDef.BUSTSHOT.npc_013_MAX,	EventDef.BUSTSHOT.npc_014_MAX
				, EventDef.BUSTSHOT.npc_015_MAX

				, EventDef.BUSTSHOT.mini_001_MAX, EventDef.BUSTSHOT.mini_002_MAX// モブ
				, EventDef.BUSTSHOT.mini_003_MAX, EventDef.BUSTSHOT.mini_004_MAX
				, EventDef.BUSTSHOT.mini_005_MAX, EventDef.BUSTSHOT.mini_006_MAX
			};
			return inFace - (int)lTbl[(int)mTask];
		}
		public void Change(EventDef.BUSTSHOT inFace, int inBGPri) {
			int lAnm = BustShotToAnim((int)inFace);
			mSprite.PlayAnim(lAnm);
		}
		public void SetXFadeEnd() {
		}
		public void SetDst(int inDstX, int inDstY, int inSpeed) {
			mDstX = PosX2X(inDstX);
			mDstY = PosY2Y(inDstY) + 192;	// 小さいのアニメはカットイン系の絵を、演出と同じ拡大率で表示させており、座標を調整しています。
			mCnt = inSpeed;
		}
		/// <summary>
		/// Values -1021 to -1011 are slot codes for the 11 table entries, and any other value
		/// passes through as a raw x. For example, -1021 gives -360, -1016 gives 480 and -1011
		/// gives 1320.
		/// </summary>
		public static float PosX2X(int inPosX) {
			float[] lTbl = new float[]{
			   -360,  0, 90,170,330
			  ,480,630,790,870,960,1320
			};
			if((inPosX < -1021) || (inPosX >= -1021 + lTbl.Length)) return inPosX;
			return lTbl[inPosX + 1021];
		}
		/// <summary>
		/// Codes -1010 to -1008 select 80, 170 or 300, and other values are raw. Both then get 22
		/// plus half of the screen height beyond 720 in world units. With orthographicSize 480 and
		/// a 960×1280 pixelRect, the scale is 1 and the adjustment is 280, so -1010 gives 382.
		/// </summary>
		float PosY2Y(int inPosY) {
			// 縦１２８０横７２０で設計されている絵を、演出と同じ拡大率で表示させた場合、
			// 縦の長さに差が出るので、縦の真中を削って調整しています。
			float lCamaraSize = EventCamera.instance.cameraObject.orthographicSize;
			Rect r = EventCamera.instance.cameraObject.pixelRect;
			float lPix1Size = lCamaraSize * 2 / r.width;
			float lAdjustY = r.height * lPix1Size - 720;
			lAdjustY /= 2;

			float[] lTbl = new float[]{
			     80,170,300
			};

			if((inPosY < -1010) || (inPosY >= -1010 + lTbl.Length)) return inPosY + lAdjustY + 22;
			return lTbl[inPosY + 1010] + lAdjustY + 22;
		
		}
		public void Flip() {
			mIsFlip = !mIsFlip;
			mSprite.transform.eulerAngles = new Vector3((float)0, mIsFlip ? 180f : (float)0, (float)0);
		}
		public void Update() {
			if(mSprite == null) return;
			if (mCnt > 0) {
				// Cutting the remaining count to one makes the ease finish in a single step while
				// skipping.
				if(EventManager.instance.isEventSkip()) mCnt = 1; // スキップ対応

				mDispX = EventUtility.SMOOTH_cnt2(mDispX, mDstX, mCnt);
				mDispY = EventUtility.SMOOTH_cnt2(mDispY, mDstY, mCnt);
				mCnt--;
			}
			Vector2 lPos = new Vector2(mDispX, mDispY);
			mSprite.transform.position = EventUtility.FieldToWorldPos(lPos, EventUtility.WgtToPri(mWgt) - mPriAdd);
			// 画面振動
			if((mCnt != 0) && mIsShake) {
				mShakeCnt++;
				if(mShakeCnt % 2 == 0) {
					mShakeX = Random.Range(-4, 4);
					mShakeY = Random.Range(-4, 4);
				}
				Vector3 lPos1 = mSprite.transform.position;
				Vector3 lPos2 = EventUtility.FieldToWorldPos(new Vector2((float)mShakeX * 3.75f, (float)mShakeY * 3.75f), 0);
				mSprite.transform.position = lPos1 + lPos2;
			} else {
				mIsShake = false;
			}
			if(mXFadeState != 0) {
				// Each phase counts down to zero, then loads the next phase's count; the new
				// animation starts between fade-out and fade-in, while the sprite is transparent.
				mXFadeCnt--;
				if(mXFadeCnt < 0) mXFadeCnt = 0;
				switch(mXFadeState) {
				case 1:
					mXFadeColor.a = mXFadeCnt / 20f;
					mSprite.SetColor(mXFadeColor);
					if(mXFadeCnt == 0) {
						mXFadeCnt = cXFadeWaitCnt;
						mXFadeState++;
					}
					break;
				case 2:
					if(mXFadeCnt == 0) {
						mSprite.PlayAnim(mXFadeNewAnm);
						mXFadeCnt = cXFadeInCnt;
						mXFadeState++;
					}
					break;
				case 3:
					mXFadeColor.a = 1f - (mXFadeCnt / 20f);
					mSprite.SetColor(mXFadeColor);
					if(mXFadeCnt == 0) {
						mXFadeState++;
					}
					break;
				case 4:
					break;
				}
			}
		}
		/// <summary>
		/// With inIsNotFlip true, the portrait leaves by the nearer edge: below 480 it goes to
		/// -360, otherwise to 1320. With false it takes the far edge. The exit uses the 20 frames
		/// minus any move frames still left, but at least one.
		/// </summary>
		public void SetOut(bool inIsNotFlip, bool inIsOutSuicide) {
			if(mIsToOut) return;
			mIsToOut = true;
			float lDstX;
			if(inIsNotFlip) {
				if(mDispX < 480) {
					lDstX = PosX2X(-1021);
				} else {
					lDstX = PosX2X(-1011);
				}
			} else {
				if(mDispX >= 480) {
					lDstX = PosX2X(-1021);
				} else {
					lDstX = PosX2X(-1011);
				}
			}
			mDstX = lDstX;
			mStartX = lDstX;
			mCnt = cXFadeOutCnt - mCnt;
			if(mCnt < 1) mCnt = 1;
		}
		/// <summary>
		/// Has side effects: once the exit move ends it clears isValid and hides the sprite, so the
		/// handle can be reused by GetHdl and Create.
		/// </summary>
		public bool IsOut() {
			// ローカル座標で出過ぎた位置かどうかを判断した。
			if( (mCnt == 0) && (((int)mDstX) == ((int)mStartX)) ) {
				mIsToOut = false;
				isValid = false;
				mSprite.Hide(true);
				return true;
			}
			return false;
		}
		public bool isStop() { // 演出再生中にキャラを移動を待つために用意。
			if(mCnt == 0) {
				return true;
			} else {
				return false;
			}
		}
		/// <summary>
		/// Shaking lasts only while mCnt is above zero, so a stationary portrait is given 20
		/// frames.
		/// </summary>
		public void SetVib() {
			mIsShake = true;
			mShakeCnt = 0;
			if(mCnt == 0) mCnt = cXFadeOutCnt;
		}
		public void SetSort(EventDef.SORT inWgt) {
			mWgt = inWgt;
		}
		/// <summary>
		/// Mirrors start and goal around x = 480, so 330 becomes 630, and moves there over inTime
		/// frames.
		/// </summary>
		public void DispOpposite(int inTime) {
			mStartX = 960 - mStartX;
			mGoalX = 960 - mGoalX;
			mDstX = mGoalX;
			mCnt = inTime;
		}
		public float GetX() {
			return mDispX;
		}
		public void FlipCheck() {
			Rect r = EventCamera.instance.cameraObject.pixelRect;
			if(mDispX < r.width / 2) {
				mIsFlip = true;
			} else {
				mIsFlip = false;
			}
			mSprite.transform.eulerAngles = new Vector3((float)0, mIsFlip ? 180f : (float)0, (float)0);
		}
		/// <summary>
		/// Resets the phase to idle when it reports completion, so it returns true only once per
		/// cross-fade.
		/// </summary>
		public bool isXFadeEnd() {
			if(mXFadeState == 4) {
				mXFadeState = 0;
				return true;
			} else {
				return false;
			}
		}
		/// <summary>
		/// Ignored while a cross-fade is running.
		/// </summary>
		public void StartXFade(EventDef.BUSTSHOT inBustShot, int inPri, int inSpeed) {
			if(mXFadeState != 0) return;
			mXFadeState = 1;
			mXFadeNewAnm = BustShotToAnim((int)inBustShot);
			mXFadeCnt = cXFadeOutCnt;	// この時点でのスピードを設定。
		}
		public void ResetPriAdd(float inPriAdd) {
			mPriAdd = inPriAdd;
		}
	}
}
