/*
 * Runs a touch event screen. Entry fades to black, and when the fade ends FadeOutEvent builds the
 * background, balloon, coin, command text, cursor and three touch seals, then starts a named-state
 * machine. Update feeds input first, then the balloon, the current state, the coin and the cursor.
 * Touching the exit or search seal records a result, fades out, tears the UI down, waits for the
 * event manager outside debug mode, fades back in and reports the result. DirtyHati separately
 * hit-tests touches against a fixed table of circles and shows a sprite with a shine effect.
 */
using System;
using UnityEngine;

public class EventShinigami : MonoBehaviour
{
	public enum SEARCH_
	{
		NOTOUCH = -1,
		START = WHITE,
		WHITE = 0,
		BLACK,
		SHRINE,
		MAX,
		COIN
	}

	/// <summary>
	/// The seal values double as indexes into mSeals: TOUCH_EXIT 0, TOUCH_SEARCH 1, TOUCH_STROKE 2.
	/// TOUCH_SEAL_MAX 3 bounds the seal loops, TOUCH_COMMAND shares the value 3, and TOUCH_NOTOUCH
	/// -1 is what S_isSealTouch returns when no seal is hit.
	/// </summary>
	public enum TOUCHTASK{
		TOUCH_NOTOUCH = -1,
		TOUCH_SEAL_START = TOUCH_EXIT,
		TOUCH_EXIT = 0,
		TOUCH_SEARCH,
		TOUCH_STROKE,
		TOUCH_SEAL_MAX,

		TOUCH_COMMAND = TOUCH_SEAL_MAX,
		TOUCH_CURSOR,
		TOUCH_COIN,
		TOUCH_ON,
		TOUCH_MAX
	};


	public enum eSearchType
	{
		SEARCH_WHITE_EVENT = 0,
		SEARCH_BLACK_EVENT,
		SEARCH_SHIRINE_EVENT,
		SEARCH_COIN_EVENT
	};




	const float cOffsetZExitSeal = 25;
	
	/// <summary>
	/// Each priority is subtracted from worldMaxZ (-40) to give a layer's z, so a larger constant
	/// gives a smaller z. The background sits at -41, the coin at -41.2, the seals at -41.55 and
	/// the cursor at -41.6.
	/// </summary>
	const float cBGPriority = 1;
	const float cFukidashiPriorty = 1.5f;
	const float cCoinPriority = 1.2f;
	const float cCommandPriority = 1.4f;
	const float cShinigamiOnPriority = 1.1f;
	const float cCursorPriority = 1.6f;
	const float cTouchSealPriority = 1.55f;
	
	/// <summary>
	/// Stays false until FadeOutEvent has built the UI. Entry returns it, so a caller polling Entry
	/// sees true only once construction is done; both ExitProc overloads set it back to false.
	/// </summary>
	bool isCompEntry = false;
	bool isStarted = false;
	public float mCalcOffset = 0;
	
	StateFuncs mStateFunc = null;
	
	private SPUIBackGround mBGSprite;
	private float worldMaxZ;
	
	public TOUCH_TEXT.TOUCH_TEXTL mTextType;
	

	private float mShineWait;
	/// <summary>
	/// When this is 1, S_SelectSeal switches the cursor to the stroke animation and moves it to 2,
	/// so the switch happens once.
	/// </summary>
	int nowSeal = -1;
	int searchFlg;
	int effectFlg;
	/// <summary>
	/// Set when the exit seal is touched and again when the exit fades finish. S_Func_Main does
	/// nothing while it is set, and Entry clears it.
	/// </summary>
	bool isExit = false;
	
	
	private SPUITouchCursor mCursor;
	public SPUITouchCheck mMouse;
	private SPUISeal[] mSeals;
	public ShinigamiEventGet	mEventGet;
    public SPUIFukidashi        mFukidashi;
	private ShinigamiCoin mCoin;
	private SPUICommand mCommand;
	private ShinigamiOn mShinigamiOn;
	
	
	
	float mFadeTime = 0.5f;
	
	UnityEngine.Object[] TaskHdl;

    private static EventShinigami mEventShinigami = null;
	
	
	/// <summary>
	/// endStatus and endCheck hold the result from ExitProc until ExitFadeOut reports it; hasStatus
	/// and hasCheck say which of the two gets reported.
	/// </summary>
	EventManager.TOUCHSTATUS endStatus;
	EventManager.TOUCHCHECK endCheck;
	
	bool hasStatus;
	bool hasCheck;

	public static EventShinigami instance{
		get{
			return mEventShinigami;
		}
	}




	public bool IsDebugMode {
		get;
		set;
	}

	/// <summary>
	/// Runs on each Main frame while the coin is not halted. On a click it finds the touched seal:
	/// the exit seal highlights, starts a CANCEL status exit and marks isExit, while the search
	/// seal highlights and starts a CHECK exit. A click on the stroke seal or on empty space
	/// changes nothing. The sound plays after ExitProc has started the fade; the seals still exist
	/// then, because they are destroyed only when the fade ends.
	/// </summary>
	private bool S_SelectSeal(){

		if( nowSeal == 1 )
		{
			mCursor.TaskFldTouchCursor_SetAnime(SPUITouchCursor.TOUCHCURSOR.STROKE);
			nowSeal = 2;
		}
	
		if( mMouse.IsClick ){
			int result;
			
			result = S_isSealTouch();
			if( result == (int)TOUCHTASK.TOUCH_EXIT ){		//×
				
				S_isSealChange(result);
				ExitProc( EventManager.TOUCHSTATUS.CANCEL );
				SoundManager.PlaySE3D(SoundManager.eSELabel.SE_keyword_switch,mSeals[0].getGlobalPosition() );  
				isExit = true;
			}else if( result == (int)TOUCHTASK.TOUCH_SEARCH ){
				S_isSealChange(result);
				ExitProc( EventManager.TOUCHCHECK.CHECK );
				SoundManager.PlaySE3D(SoundManager.eSELabel.SE_keyword_switch,mSeals[1].getGlobalPosition() );
			}
		}
		return true;
	}
	
	
	
	/// <summary>
	/// Turns the highlight on for the seal whose index equals touch and off for the others; with
	/// touch -1, all non-null seals are turned off.
	/// </summary>
	private void S_isSealChange(int touch)
	{
		for( int i=0; i<(int)TOUCHTASK.TOUCH_SEAL_MAX; i++ ){
			if( mSeals[i] == null )
				continue;
			if( i == touch ){
				mSeals[i].TaskFldTouchSeal_SetAnime( true );
			}else{
				mSeals[i].TaskFldTouchSeal_SetAnime( false );
			}
		}
	}
	
	/// <summary>
	/// Returns the lowest seal index whose rectangle contains the current event touch, or -1 when
	/// none does, so overlapping seals resolve to the earlier index.
	/// </summary>
	private int S_isSealTouch(){
		for( int i=0; i<(int)TOUCHTASK.TOUCH_SEAL_MAX; i++ ){
			
			if( mSeals[i] == null )
				continue;

			if( isTouched(mSeals[i], mMouse.getEventTouch()) ){
				return i;
			}
		}
		
		return (int)TOUCHTASK.TOUCH_NOTOUCH;
	}


	private bool S_SelectEvent(){
		if( nowSeal == 1 )
		{
		}
		return true;
	}
	
	
	private bool S_SearchSelect()
	{
		return true;
	}
	
	private bool S_SearchEvents( int search )
	{
		switch( search ){
		case (int)eSearchType.SEARCH_WHITE_EVENT:
			break;
		
		case (int)eSearchType.SEARCH_BLACK_EVENT:
			break;
		
		case (int)eSearchType.SEARCH_SHIRINE_EVENT:
			break;
			
		case (int)SEARCH_.COIN:
			break;
		}
		
		
		return true;
	}
	
	
	private bool S_SaerchEvent()
	{		
		return true;
	}
	
	/// <summary>
	/// Passes the coin's current value (0 when there is no coin) to the ShinigamiOn animation. The
	/// decision sound plays only on the frame the value turns non-zero. With values 0, 2, 2, 0, 1
	/// it plays on the second and fifth frames, because effectFlg stays 1 until a zero resets it.
	/// </summary>
	private bool S_OnSetAnime()
	{
		int onCoin = 0;
		if( mCoin != null )
		{
			onCoin = mCoin.TaskFldShinigami_OnCoin();
		}
	
		mShinigamiOn.TaskFldShinigamiON_SetAnime(onCoin);
		if( onCoin != 0 )
		{
			if( effectFlg == 0 )
			{
				effectFlg = 1;
				SoundManager.PlaySE(SoundManager.eSELabel.SG_shinigamisan_kettei);
			}
		}
		else
		{		
			effectFlg = 0;
		}
		
		return true;
	}
	
	
	
	
	void Awake(){

		mStateFunc = null;

        mFadeTime = 0.5f;

        mMouse = null;
        
        mFukidashi  = null;

		mEventShinigami = this;
		IsDebugMode = false;
	}
	
	void Start(){



	}
	
	/// <summary>
	/// The touch check updates first, so the balloon and the state function read this frame's
	/// input. Each step is skipped while its object is null, so after DestroyAnything only the
	/// touch check and the state machine keep running.
	/// </summary>
	void Update(){


		if (mMouse != null) {
			mMouse.Update ();		
		}

		if( mFukidashi != null ) {
           mFukidashi.Update( mMouse );
		}

		if (mStateFunc != null) {
			mStateFunc.Update ();
		}
		
		if (mCoin != null) {
			mCoin.Update ();
		}
		
		if (mCursor != null) {
			mCursor.update ();
		}


	}
	
	
	/// <summary>
	/// Re-enables talk skipping outside debug mode, then destroys and nulls each UI object built by
	/// FadeOutEvent. The touch check and the state machine are kept because ExitFadeIn switches
	/// state right after this call. The event getter is only dropped.
	/// </summary>
	void DestroyAnything() {
		if( !IsDebugMode ){
			EventManager.instance.mIsTalkCanSkip = true;
		}

        // Fukidashi
        if( mFukidashi != null )
        {
            mFukidashi.Destroy();
            mFukidashi = null;
        }

		for( int i=0; i<(int)TOUCHTASK.TOUCH_SEAL_MAX; i++ ){
			if( mSeals[i] != null ){
				mSeals[i].Destroy();
				mSeals[i] = null;
			}
		}
		
		
		
		if( mBGSprite != null )
		{
			mBGSprite.Destroy();
            mBGSprite = null;
        }
		
		
		if( mCoin != null ){
			mCoin.Destroy();
			mCoin = null;
		}
		
		if( mCursor != null ){
			mCursor.Destroy();
			mCursor = null;
		}


		if( mEventGet != null ){
			mEventGet = null;
		}
		
		if( mShinigamiOn != null ){
			mShinigamiOn.Destroy( ); 
			mShinigamiOn = null;
		}
		
		if( mCommand != null ){
			mCommand.Destroy();
			mCommand = null;
		}
		
		
	}
	
	/// <summary>
	/// Meant to be polled. The first call while not started copies the offset, stores the text type
	/// and starts a fade to opaque black that ends in FadeOutEvent; later calls only return
	/// isCompEntry, which stays false until that fade has finished.
	/// </summary>
	public bool Entry(EventManager.TOUCHKIND inKind, TOUCH_TEXT.TOUCH_TEXTL inText) {
		
		if( !isStarted ){
		
			mCalcOffset = EventHati.instance.mCalcOfset;
			
			mTextType = inText;
			
			isExit = false;
			isStarted = true;
			
			Global.CameraFade.SetScreenOverlayColor( new Color( 0, 0,0,0 ));
			Global.CameraFade.StartFade (new Color (0, 0, 0, 1), mFadeTime, FadeOutEvent);
		}
        return isCompEntry;
    }


      
	
	/// <summary>
	/// Runs while the screen is black. It builds each UI object at its z layer, registers the five
	/// states and the three seals, marks entry complete and enters Reject. The balloon takes the
	/// getter's initial state, so the getter has to be built first.
	/// </summary>
	private void FadeOutEvent() {
		
		if( !IsDebugMode ){
			EventManager.instance.mIsTalkCanSkip = false;
		}
		
		mMouse = new SPUITouchCheck();
		
		worldMaxZ = -40.0f;
		
		
		mBGSprite		     = new SPUIBackGround( worldMaxZ - cBGPriority, SPUIBackGround.eBGType.Shinigami  );
		mEventGet		    = new ShinigamiEventGet( mTextType );
        mFukidashi          = new SPUIFukidashi( worldMaxZ - cFukidashiPriorty );
        mFukidashi.ChangeEventState( mEventGet.getEventInit() );
        mCoin			 	 = new ShinigamiCoin(worldMaxZ - cCoinPriority );
        mCommand				 = new SPUICommand(worldMaxZ - cCommandPriority, SPUICommand.TOUCHCOMMAND_ANM.TEN_YEN , mTextType);

		mShinigamiOn			= new ShinigamiOn( worldMaxZ - cShinigamiOnPriority );
		
		mCursor = new SPUITouchCursor(worldMaxZ - cCursorPriority, SPUITouchCursor.TOUCHCURSOR.STROKE, false);
		
		
		mStateFunc = new StateFuncs ();
		mStateFunc.Add (new StateFuncs.StateFuncBase ("Reject", State_RejectWait, State_RejectWait_Init));
		mStateFunc.Add (new StateFuncs.StateFuncBase ("Main", S_Func_Main, S_Func_Main_Init));
		mStateFunc.Add (new StateFuncs.StateFuncBase ("NowFade", State_NowFade, null	));
		mStateFunc.Add (new StateFuncs.StateFuncBase ("ExitReject", State_ExitReject, null));
		mStateFunc.Add (new StateFuncs.StateFuncBase ("Idle", State_Idle, State_Idle_Init ));

        // SPUISealの配列
        mSeals = new SPUISeal[3];
		for( int i=0; i < 3; i++ )
		{
            mSeals[i] = null;
        }
        mSeals[0] = new SPUISeal( worldMaxZ - cTouchSealPriority, SPUISeal.eSealType.EXIT, mCalcOffset);
        mSeals[1] = new SPUISeal( worldMaxZ - cTouchSealPriority, SPUISeal.eSealType.SEARCH, mCalcOffset);
        mSeals[2] = new SPUISeal( worldMaxZ - cTouchSealPriority, SPUISeal.eSealType.STROKE, mCalcOffset);

		isCompEntry = true;
		mStateFunc.SetState( "Reject" );
		
	}
	

	private void State_RejectWait_Init()
	{
		if( IsDebugMode ){
		}
	}

	/// <summary>
	/// Drops the FadeOutEvent callback so it cannot fire again, sets the overlay to opaque black,
	/// fades it to clear and moves to Main. Debug and normal mode take the same steps.
	/// </summary>
	private void State_RejectWait()
	{
		if( IsDebugMode )
		{
			Global.CameraFade.RemoveFadeEndFunction(FadeOutEvent);
			Global.CameraFade.SetScreenOverlayColor( new Color( 0, 0,0,1 ));
			Global.CameraFade.StartFade (new Color (0, 0, 0, 0), mFadeTime, FadeInTouchEvent);
			mStateFunc.SetState( "Main" );
		}else{
			Global.CameraFade.RemoveFadeEndFunction(FadeOutEvent);
			Global.CameraFade.SetScreenOverlayColor( new Color( 0, 0,0,1 ));
			Global.CameraFade.StartFade (new Color (0, 0, 0, 0), mFadeTime, FadeInTouchEvent);
			mStateFunc.SetState( "Main" );
		}
	}

	private void FadeInTouchEvent()
	{
		Global.CameraFade.RemoveFadeEndFunction(FadeInTouchEvent);
	}

	private void State_Idle_Init()
	{
		
	}
	
	private void State_Idle()
	{
	}

	private void S_Func_Main_Init()
	{
		mCoin.TaskFldShinigami_SetCoin(true);
	}

	private void S_Func_Main()
	{
		if( isExit ){
			return;
		}
		
		if( mCoin.TaskFldShinigami_CoinIsHalt() ){
			return;
		}

		S_SelectSeal();
		S_OnSetAnime();
	}

	/// <summary>
	/// Updates the cursor while a fade runs; Update also updates it, so in this state the cursor is
	/// updated twice per frame.
	/// </summary>
	private void State_NowFade()
	{
		if( mCursor != null ){
			mCursor.update( );
		}
	}
	
	/// <summary>
	/// Records a search result: both flags are set and the status becomes CHECK. The entry flags
	/// are cleared so a new Entry can begin, then the screen fades to black with ExitFadeIn at the
	/// end. Switching to NowFade stops Main from reading more clicks.
	/// </summary>
	public void ExitProc( EventManager.TOUCHCHECK check ){
		hasStatus = true;
		hasCheck = true;
		endCheck = check;
		endStatus = EventManager.TOUCHSTATUS.CHECK;
		isCompEntry = false;
		isStarted = false;
		
		
		Global.CameraFade.SetScreenOverlayColor( new Color( 0, 0,0,0 ));
		Global.CameraFade.StartFade (new Color(0, 0, 0, 1), mFadeTime, ExitFadeIn);
		
		mStateFunc.SetState( "NowFade" );
	}
	
	/// <summary>
	/// A status-only exit (the cross) reports the status alone; like the CHECK exit it clears
	/// isStarted, so a later Entry can start again.
	/// </summary>
	public void ExitProc( EventManager.TOUCHSTATUS status )
	{
		hasStatus = true;
		// Cleared so ExitFadeOut does not report an endCheck left over from an earlier exit.
		hasCheck = false;
		endStatus = status;
		isCompEntry = false;
		isStarted = false;
		
		
		Global.CameraFade.SetScreenOverlayColor( new Color( 0, 0,0,0 ));
		Global.CameraFade.StartFade (new Color(0, 0, 0, 1), mFadeTime, ExitFadeIn);
		
		mStateFunc.SetState( "NowFade" );
	}

	private void ExitFadeIn()
	{
		Global.CameraFade.RemoveFadeEndFunction(ExitFadeIn);
		DestroyAnything();
		mStateFunc.SetState( "ExitReject" );
				
	}
	
	/// <summary>
	/// Polled each frame. In debug mode it fades in at once; otherwise it waits until
	/// S_EventObjectsLeaveWait returns false. Each path fades from black to clear, calls
	/// ExitFadeOut at the end and parks in NowFade so the fade starts once.
	/// </summary>
	private void State_ExitReject()
	{
		if( IsDebugMode ){

			Global.CameraFade.SetScreenOverlayColor( new Color( 0, 0,0,1 ));
			Global.CameraFade.StartFade (new Color(0, 0, 0, 0), mFadeTime, ExitFadeOut);
			mStateFunc.SetState( "NowFade" );
		}else if( !EventManager.instance.S_EventObjectsLeaveWait()){
			Global.CameraFade.SetScreenOverlayColor( new Color( 0, 0,0,1 ));
			Global.CameraFade.StartFade (new Color(0, 0, 0, 0), mFadeTime, ExitFadeOut);
			mStateFunc.SetState( "NowFade" );
		}
	}

	/// <summary>
	/// Outside debug mode it reports the next field event when a check was recorded, then the
	/// status; in debug mode it returns control to the debug manager. endStatus resets to WAIT and
	/// the machine idles.
	/// </summary>
	private void ExitFadeOut()
	{
		Global.CameraFade.RemoveFadeEndFunction(ExitFadeOut);
		
		if( !IsDebugMode )
		{
			if( hasCheck ){
				EventManager.instance.Seq_Fld_SetTouchNextEVent( (EventList.FLD_EVENT)endCheck );
			}
			
			if( hasStatus ){
				EventManager.instance.Seq_Fld_SetTouchStatus( endStatus );
			}
			
		}else{
			SPUIDebugManager.instance.ReturnDebugMode();
		}
		
		endStatus = EventManager.TOUCHSTATUS.WAIT;
		isExit = true;
		mStateFunc.SetState( "Idle" );
	}
	
	
	public EventManager.TOUCHCHECK getTouchCheckFromSearch( eSearchType sType ){
		EventManager.TOUCHCHECK	result;
		switch( sType ){
		case eSearchType.SEARCH_WHITE_EVENT:
			result = EventManager.TOUCHCHECK.CHECK_WHITE;
			break;
		case eSearchType.SEARCH_BLACK_EVENT:
			result = EventManager.TOUCHCHECK.CHECK_BLACK;
			break;
		case eSearchType.SEARCH_SHIRINE_EVENT:
			result = EventManager.TOUCHCHECK.CHECK_SHRINE;
			break;
		case eSearchType.SEARCH_COIN_EVENT:
			result = EventManager.TOUCHCHECK.CHECK_10YEN;
			break;
		default:
			result = EventManager.TOUCHCHECK.CHECK;
			break;			
		}
		
		return result;
	}
	
	
	/// <summary>
	/// Tests the point against a rectangle centred on the seal's screen position. For centre (100,
	/// 200), width 40 and height 20, the point must lie strictly inside x 80..120 and y 190..210,
	/// so a point on an edge does not count.
	/// </summary>
	private bool isTouched( TouchSeal seal, Vector2 inVec)
	{
		bool result = false;
		float minX,maxX,minY,maxY;
		
		float cX = seal.ScreenPosition.x;
		float cY = seal.ScreenPosition.y;
		float height;
		float width;
		
		
		width = seal.TouchWidth;
		height = seal.TouchHeight;
		
		minX = cX - width*0.5f;
		maxX = cX + width*0.5f;
		
		minY = cY - height*0.5f;
		maxY = cY + height*0.5f;
		
		if( inVec.x > minX && inVec.x < maxX && inVec.y > minY && inVec.y < maxY ){
			result = true;
		}else{result = false;}
		
		
		return result;
	}
}






public class DirtyHati
{

    const string cAdress = "Prefabs/UI/SpecialUI/Hachi";
    const float xPoint = 636;
    const float yPoint = 372;

    public class SetHit
    {
        public float cx;
        public float cy;
        public float r;

        public SetHit( float inLx, float inUy, float inR )
        {
            cx = inLx;
            cy = inUy;
            r = inR;
        }
    };

    /// <summary>
    /// HachiMax adds one to this, giving 14, which is the number of entries in mPastHitTable.
    /// </summary>
    static int sHachiMax = 13;

    static float cSmallRange = 35.0f;
    static float cWideRange = 50.0f;

    public static SetHit[] mPastHitTable = new SetHit[]
    {
        new SetHit(541, 229, cSmallRange), new SetHit(600, 210, cSmallRange),
        new SetHit(555, 275, cSmallRange), new SetHit(624, 295, cSmallRange),
        new SetHit(633, 330, cWideRange),
        new SetHit(560, 375, cWideRange),
        new SetHit(664, 378, cSmallRange),
        new SetHit(555, 419, cSmallRange),
        new SetHit(616, 460, cSmallRange),
        new SetHit(678, 438, cSmallRange),
        new SetHit(523, 509, cSmallRange),
        new SetHit(620, 506, cWideRange),
        new SetHit(695, 509, cWideRange),
        new SetHit(720, 506, cSmallRange),
    };


    private SPUITouchCheck touch;
    private int mDirtyNum;
    float priority;


    public bool IsInvalid{
        get;set;
    }
     
    public static int HachiMax
    {
        get{
            return sHachiMax + 1;
        }
    }
    
    /// <summary>
    /// Returns the index of the first circle the current EventHati touch lies strictly inside, or
    /// the table length 14 when there is no touch or no hit. For a touch at (600, 215), entry 0 at
    /// (541, 229) is about 60.6 away, beyond 35, and entry 1 at (600, 210) is 5 away, so the result
    /// is 1. A touch at (710, 506) lies in both entry 12 and entry 13, and the result is 12.
    /// </summary>
    public static int getTouchKind()
    {
        SPUITouchCheck inTouch = EventHati.touch;
        Vector2 touch = inTouch.getEventTouch();
        if (inTouch.IsTouch)
        {
            for (int kind = 0; kind < mPastHitTable.Length; kind++)
            {
                SetHit hit = mPastHitTable[kind];
                float r = Mathf.Sqrt((hit.cx - touch.x) * (hit.cx - touch.x) + (hit.cy - touch.y) * (hit.cy - touch.y));
                if (r < hit.r)
                {
                    return kind;
                }
            }
        }
        return mPastHitTable.Length;
    }
    /// <summary>
    /// Returns a new copy of entry i, so the shared table cannot be changed through it, or null
    /// when i is past the end; a negative i throws from the array access.
    /// </summary>
    private static SetHit getLocalHit( int i )
    {
        if( i < mPastHitTable.Length )
        {
            float xx = mPastHitTable[ i ].cx;
            float yy = mPastHitTable[ i ].cy;
            float rr = mPastHitTable[ i ].r;

            return new SetHit( xx,yy,rr );

        }

        return null;
        

    }

    private PackedSprite mShineSprite;
    private PackedSprite mSprite;

    /// <summary>
    /// Places the main sprite at (xPoint, yPoint) plus EventHati's offset and plays animation
    /// number dirtyNum; the shine sprite stays hidden until Leave.
    /// </summary>
    public DirtyHati( int dirtyNum,float zPriority )
    {
        priority = zPriority;
        mDirtyNum = dirtyNum;

        mSprite = null;
        mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource(cAdress), Vector3.zero, Quaternion.identity);
        mSprite.CalcCamera = CalcCamera.GetCamera;
        mSprite.Hide( true );
        mSprite.transform.position = EventUtility.FieldToWorldPos( new Vector2( xPoint,yPoint + EventHati.instance.mCalcOfset ),zPriority );
        mSprite.transform.localScale = new Vector3( 1.0f,1.0f,1.0f );
        mSprite.Hide( false );

        mSprite.PlayAnim( dirtyNum );

        mShineSprite = null;
        mShineSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/SpecialUI/SPUIIcon"), Vector3.zero, Quaternion.identity);
        mShineSprite.CalcCamera = CalcCamera.GetCamera;
        mShineSprite.Hide(true);
        mShineSprite.transform.localScale = new Vector3( 1.0f,1.0f,1.0f );


    }
    /// <summary>
    /// Swaps the sprite for the shine at hit circle mDirtyNum, 3 below the sprite's z; mDirtyNum
    /// must be under the table length, or the lookup throws.
    /// </summary>
    public void Leave()
    {
        mSprite.Hide( true );

        SetHit hachiH = mPastHitTable[ mDirtyNum ];
        mShineSprite.transform.position = EventUtility.FieldToWorldPos(new Vector2(hachiH.cx, hachiH.cy), priority - 3.0f);
        mShineSprite.PlayAnim( "flush" );
        SoundManager.PlaySE3D(SoundManager.eSELabel.SE_hachikou_touch, mSprite.transform.position );
        mShineSprite.Hide( false );
    }
    /// <summary>
    /// Each sprite is released only if it is still present and is then nulled, so a second call
    /// does nothing.
    /// </summary>
    public void Destroy()
    {
        if( mSprite != null )
        {

            mSprite.Hide( true );
            mSprite.Delete();
            UnityEngine.Object.Destroy( mSprite.gameObject );
            mSprite = null;

        }

        if( mShineSprite != null )
        {
            mShineSprite.Hide( true );
            mShineSprite.Delete();
            UnityEngine.Object.Destroy( mShineSprite.gameObject );
            mShineSprite = null;
        }
        
    }
    
}
