/*
 * Drives the player sprite and its shadow through named states registered in Awake: Setup, Ready,
 * Wait and Run. Start builds both sprites and enters Setup, which moves to Ready on its first
 * update. Callers poll IsSetupEnd, then call DoStart, which places the sprites at the shared field
 * parameter PlayerPos and enters Wait. While waiting or running, the class reads PlayerPos and
 * CharaVec from Global.GetFieldParam(), which are written elsewhere. From them it picks a run
 * animation by heading, flips, scales and tints the sprite, and writes the heading back as
 * PlayerDir. Wait also runs an idle timer and a talk icon, and footstep sounds follow the run
 * animation frames.
 */
using UnityEngine;

public class FieldPlayer : MonoBehaviour {
	public const float cShadowScale = 1.0f;
	const float NORMAL_SPEED	= 4.8299994f;
	/// <summary>
	/// Evaluates to 4.14, the speed used when FldMap is 1.
	/// </summary>
	const float CE002_SPEED		= 248.4f / 60.0f;
	const float PLAYER_HEIGHT	= 96.0f;
	/// <summary>
	/// Animation index played on the shadow sprite; it lies one past the last eAnim value,
	/// WAIT_SIDE = 11.
	/// </summary>
	const int	SHADOW_ANIM		= 12;
	
	/// <summary>
	/// Values are passed straight to PlayAnim as animation indices. The order matters because
	/// S_SeFoot and IsWaitAnim test ranges: RUN_* are 2 to 6 and WAIT_* are 7 to 11.
	/// </summary>
	enum eAnim{
		IDLE_1	= 0,
		IDLE_2,
		
		RUN_BACK,
		RUN_BACK_TILT,
		RUN_FRONT,
		RUN_FRONT_TILT,
		RUN_SIDE,
		
		WAIT_BACK,
		WAIT_BACK_TILT,
		WAIT_FRONT,
		WAIT_FRONT_TILT,
		WAIT_SIDE,
	};
	
	static FieldPlayer mFieldPlayer = null;
	
	StateFuncs	mStateFunc;
	
	PackedSprite mSprite;
	PackedSprite mShadowSprite;
	eAnim		mAnim;
	bool 		mIsLeft;
	/// <summary>
	/// Seconds spent in a wait pose; -1 means the timer has not started.
	/// </summary>
	float 		mWaitTime;
	bool 		mIsShadow;
	float 		mSpeed;
	/// <summary>
	/// Handle returned by FieldTalkIcon.Entry, or -1 when no talk icon is shown.
	/// </summary>
	int			mTalkIcon;
	
	/// <summary>
	/// Records which of the two footsteps in the current run cycle have sounded.
	/// </summary>
	bool[]		mIsFootPlay = new bool[2];
	
	/// <summary>
	/// When set, the Run state returns early and the sprite stays where it is; in this file only
	/// Start clears it.
	/// </summary>
	public bool isLock { get; set; }
	
	public static FieldPlayer instance {
		get {
			return mFieldPlayer;
		}
	}
	
	public float GetSpeed() {
		if( Global.GetFieldParam().isSpeedUp ) {
			return mSpeed * 2;
		}
		return mSpeed;
	}

	public void Term() {
		if(mSprite != null ) 
	    {
	        GameObject.Destroy( mSprite.gameObject );
	        mSprite = null;
	    }
	    if(mShadowSprite != null )
	    {
	        GameObject.Destroy( mShadowSprite.gameObject );
	        mShadowSprite = null;
	    }
	}
	
	void Awake() {
		mFieldPlayer = this;
		// States are registered here so that Start can already call SetState.
		mStateFunc = new StateFuncs();
		mStateFunc.Add( new StateFuncs.StateFuncBase( "Setup", Seq_Fld_Player_Setup, Seq_Fld_Player_Setup_Init ) );	
		mStateFunc.Add( new StateFuncs.StateFuncBase( "Ready", Seq_Fld_Player_Ready, null ) );	
		mStateFunc.Add( new StateFuncs.StateFuncBase( "Wait", Seq_Fld_Player_Wait, Seq_Fld_Player_Wait_Init ) );	
		mStateFunc.Add( new StateFuncs.StateFuncBase( "Run", Seq_Fld_Player_Run, Seq_Fld_Player_Run_Init ) );	
	}
	
	void Start() {
		mIsFootPlay[0] = false;
		mIsFootPlay[1] = false;
		isLock = false;
		mSpeed = NORMAL_SPEED;
		// Temporary placement only; DoStart later moves both sprites to PlayerPos.
		Vector3 pos = new Vector3(-100,-700,-50);
		pos.z = FieldPri.GetPriority(pos.y);
		
		mSprite = PackedSprite.Instantiate( PackedSprite.LoadFromResource("Prefabs/Player/NEKU_Field"), pos, Quaternion.identity );
		mSprite.CalcCamera = CalcCamera.GetCamera;
		mSprite.Hide( false );
		mSprite.PlayAnim((int)eAnim.WAIT_FRONT);
		mAnim = eAnim.WAIT_FRONT;
		Vector3 position = mSprite.transform.position;
		float scale = FieldManager.instance.GetScale( position.y );
		mSprite.transform.localScale = new Vector3( scale, scale, 1 );
		
		mIsShadow = false;
		// The shadow takes its depth from y+32, so its draw priority differs from the player at
		// the same y.
		pos.z = FieldPri.GetPriority(pos.y + 32.0f);
		mShadowSprite = PackedSprite.Instantiate( PackedSprite.LoadFromResource("Prefabs/Player/NEKU_Field"), pos, Quaternion.identity );
		mShadowSprite.CalcCamera = CalcCamera.GetCamera;
		mShadowSprite.Hide( false );
		mShadowSprite.PlayAnim(SHADOW_ANIM);
		mShadowSprite.transform.localScale = new Vector3( scale * cShadowScale, scale * cShadowScale, 1 );
		
		mIsLeft = true;
		mWaitTime = 0.0f;
		mStateFunc.SetState( "Setup" );
	}
	
	void Update() {
		mStateFunc.Update();
	}
	
	public bool IsSetupEnd() {
		return( mStateFunc.GetStateName() == "Ready" );
	}
	
	/// <summary>
	/// Repositions the sprites from field data and resets speed, tint and pose before entering
	/// Wait. It needs FieldPartner.instance to exist, because S_SetPlayerSpeed calls it.
	/// </summary>
	public void DoStart() {      
		Vector3 pos = FieldManager.FieldToWorldPos( Global.GetFieldParam().PlayerPos, FieldPri.GetPriority( Global.GetFieldParam().PlayerPos.y ) );
		mSprite.transform.position = pos;
		
		float scale = FieldManager.instance.GetScale( Global.GetFieldParam().PlayerPos.y );
		mSprite.transform.localScale = new Vector3( scale, scale, 1 );
		
		pos = FieldManager.FieldToWorldPos( Global.GetFieldParam().PlayerPos, FieldPri.GetPriority( Global.GetFieldParam().PlayerPos.y + 32.0f) );
		mShadowSprite.transform.position = pos;
		mShadowSprite.transform.localScale = new Vector3( scale * cShadowScale, scale * cShadowScale, 1 );
		
		mIsShadow = FieldShadow.IsShadow(Global.GetFieldParam().PlayerPos);
		if(mIsShadow) {
			mSprite.SetColor(FieldShadow.DarkColor[Global.GetFieldParam().FldMap]);
		}
		else {
			mSprite.SetColor( Color.white );
		}
		
		S_SetPlayerSpeed();
		
		// A run pose maps to the matching wait pose; any other pose, including the wait poses
		// themselves, becomes WAIT_FRONT.
		eAnim waitAnim = eAnim.WAIT_FRONT;
        switch( mAnim ) {
        	case eAnim.RUN_BACK:			waitAnim = eAnim.WAIT_BACK;			break;
        	case eAnim.RUN_BACK_TILT:		waitAnim = eAnim.WAIT_BACK_TILT;	break;
        	case eAnim.RUN_FRONT:			waitAnim = eAnim.WAIT_FRONT;		break;
        	case eAnim.RUN_FRONT_TILT:		waitAnim = eAnim.WAIT_FRONT_TILT;	break;    
        	case eAnim.RUN_SIDE:			waitAnim = eAnim.WAIT_SIDE;			break;    
        }
        mAnim = waitAnim;
        mSprite.PlayAnim((int)waitAnim);
		
		// The handle is dropped without calling Leave, so any icon still showing is no longer
		// tracked here.
		mTalkIcon = -1;
		mStateFunc.SetState( "Wait" );
	}
	
	void Seq_Fld_Player_Setup_Init() {}
	void Seq_Fld_Player_Setup() {
		mStateFunc.SetState( "Ready" );
	}
	void Seq_Fld_Player_Ready() {}
	
	void Seq_Fld_Player_Wait_Init() {   
		// Setting -1 makes the first Wait update switch to a wait pose and start the idle timer.
		mWaitTime = -1.0f;
	}
	
	void Seq_Fld_Player_Wait() {
		// Once IDLE_2 finishes, a talk icon may be shown and the pose changes to IDLE_1, which
		// then holds until the player moves.
		if( mAnim == eAnim.IDLE_2 ) {
			if( mSprite.IsAnimating() == false ) {
				if( mTalkIcon == -1 && FieldManager.Seq_Fld_GetPartnerTalk() != -1 ) {
					if( false == Global.GetFieldParam().GetGlobalFlg(FieldParam.FLD_GLOBAL_FLG.PARTNER_ON) || PlayerParam.eChapterType.Secret == PlayerParam.GetPlayerParam.ChapterID) {
						// At scale 1 the icon floats at 96 + 20 = 116 units above PlayerPos.
						float height = PLAYER_HEIGHT * FieldManager.instance.GetScale(Global.GetFieldParam().PlayerPos.y );
						height += 20f;
						
						mTalkIcon = FieldTalkIcon.instance.Entry( Global.GetFieldParam().PlayerPos,
						                                         height,
						                                         FieldTalkIcon.TALKICON_ANM.TALK );
					}
				}          
				mAnim = eAnim.IDLE_1;
				mSprite.PlayAnim((int)mAnim);
			}
		} else if( mAnim == eAnim.IDLE_1 ) { 
		} else {
			// The timer starts only when the cursor is not being touched; until then mWaitTime
			// stays -1 and no time accumulates.
			if( ! FieldCursor.instance.IsTouch() && mWaitTime < 0.0f ) {
				FieldCursor.instance.PlayerTouch();
				mWaitTime = 0.0f;
		        eAnim waitAnim = eAnim.WAIT_FRONT;
		        switch( mAnim ) {
		        	case eAnim.RUN_BACK:			waitAnim = eAnim.WAIT_BACK;			break;
		        	case eAnim.RUN_BACK_TILT:		waitAnim = eAnim.WAIT_BACK_TILT;	break;
		        	case eAnim.RUN_FRONT:			waitAnim = eAnim.WAIT_FRONT;		break;
		        	case eAnim.RUN_FRONT_TILT:		waitAnim = eAnim.WAIT_FRONT_TILT;	break;    
		        	case eAnim.RUN_SIDE:			waitAnim = eAnim.WAIT_SIDE;			break;    
		        }
		        mAnim = waitAnim;
		        mSprite.PlayAnim((int)waitAnim);
			}
			
			if( mWaitTime >= 0.0f ) {
				mWaitTime += Time.deltaTime;
			}

			// After 4 seconds the pose becomes IDLE_2, and the next update takes the branch above.
			if( mWaitTime >= 4.0f ) {
				mAnim = eAnim.IDLE_2;
				mSprite.PlayAnim((int)mAnim);
			}
		}

        
        // Movement from the wait state redoes the Run step but restarts the animation from its
        // beginning, then hands over to Run.
        if( FieldPlayerCol.instance.IsMove() ) {
        	mSprite.transform.position = FieldManager.FieldToWorldPos( Global.GetFieldParam().PlayerPos, FieldPri.GetPriority( Global.GetFieldParam().PlayerPos.y ) );
	        Vector2 vecDef = Vector2.up;
	        // The angle between up and CharaVec is in degrees, 0 to 180. For example (1,1) gives
	        // 45, which selects RUN_BACK_TILT facing right; (0,-1) gives 180, which selects
	        // RUN_FRONT.
	        float angle = 180.0f / UnityEngine.Mathf.PI * UnityEngine.Mathf.Acos(Vector2.Dot( vecDef, Global.GetFieldParam().CharaVec.normalized ) );
	        bool isLeft = Global.GetFieldParam().CharaVec.x < 0.0f;
	        angle = UnityEngine.Mathf.Round( angle );
        	eAnim anim = eAnim.RUN_FRONT;
        	if( angle < 40.0f ) {
        		anim = eAnim.RUN_BACK;
        	} else if( angle < 80.0f ) {
        		anim = eAnim.RUN_BACK_TILT;
        	} else if( angle < 100.0f ) {
        		anim = eAnim.RUN_SIDE;
        	} else if( angle < 140.0f ) {
        		anim = eAnim.RUN_FRONT_TILT;
        	} else {
        		anim = eAnim.RUN_FRONT;
        	}
        	if( mAnim != anim || isLeft != mIsLeft ) {
        		mAnim = anim;
        		mSprite.PlayAnim((int)mAnim);
        		mIsLeft = isLeft;
        	}
        	
        	CalcDir();
        	
        	// A rotation of 180 about y mirrors the sprite for right-facing movement; left-facing
        	// movement keeps 0.
        	mSprite.transform.eulerAngles = new Vector3( 0, mIsLeft ? 0.0f : 180.0f, 0 );
			float scale = FieldManager.instance.GetScale( Global.GetFieldParam().PlayerPos.y );
	        mSprite.transform.localScale = new Vector3( scale, scale, 1 ); 
	        mShadowSprite.transform.position = FieldManager.FieldToWorldPos( Global.GetFieldParam().PlayerPos, FieldPri.GetPriority( Global.GetFieldParam().PlayerPos.y + 32.0f) );
			mShadowSprite.transform.localScale = new Vector3( scale * cShadowScale, scale * cShadowScale, 1 );
            
        	bool bIsShadow = FieldShadow.IsShadow(Global.GetFieldParam().PlayerPos);
        	// The tint is reapplied only when the shadow state changes.
        	if(bIsShadow != mIsShadow){
        		mIsShadow = bIsShadow;
        		if(mIsShadow) {
        			mSprite.SetColor(FieldShadow.DarkColor[Global.GetFieldParam().FldMap]);
        		}
        		else {
        			mSprite.SetColor( Color.white );
        		}
        	}
        	
	        // Starting to move removes the talk icon.
	        if( mTalkIcon != -1 ) {
	        	FieldTalkIcon.instance.Leave( mTalkIcon );
	        	mTalkIcon = -1;
	        }
        	
	        mStateFunc.SetState( "Run" );
        }
        
        // This sound step returns early unless the pose is a run pose, which holds on the frame
        // movement starts.
        S_SeFoot();
	}

	void Seq_Fld_Player_Run_Init() {
		// Entry callback for Run; clears both footstep flags so the new cycle sounds from its
		// first step.
		mIsFootPlay[0] = false;
		mIsFootPlay[1] = false;		
	}

	public void ScanWait() {
		FieldCursor.instance.PlayerTouch();
		mStateFunc.SetState( "Wait" );
	}
	
	void Seq_Fld_Player_Run() {
		// While locked, even the stop check is skipped, so the state stays Run.
		if(isLock) {
			return;
		}
		S_SeFoot();
        if( ! FieldPlayerCol.instance.IsMove() ) {
            mStateFunc.SetState( "Wait" );
            return;
        }
        mSprite.transform.position = FieldManager.FieldToWorldPos( Global.GetFieldParam().PlayerPos, FieldPri.GetPriority( Global.GetFieldParam().PlayerPos.y ) );
        Vector2 vecDef = Vector2.up;
        float angle = 180.0f / UnityEngine.Mathf.PI * UnityEngine.Mathf.Acos(Vector2.Dot( vecDef, Global.GetFieldParam().CharaVec.normalized ) );
        bool isLeft = Global.GetFieldParam().CharaVec.x < 0.0f;
        angle = UnityEngine.Mathf.Round( angle );
        eAnim anim = eAnim.RUN_FRONT;
        if( angle < 40.0f ) {
        	anim = eAnim.RUN_BACK;
        } else if( angle < 80.0f ) {
        	anim = eAnim.RUN_BACK_TILT;
        } else if( angle < 100.0f ) {
        	anim = eAnim.RUN_SIDE;
        } else if( angle < 140.0f ) {
        	anim = eAnim.RUN_FRONT_TILT;
        } else {
        	anim = eAnim.RUN_FRONT;
        }
        if( mAnim != anim || isLeft != mIsLeft ) {
        	mAnim = anim;
        	// The new pose continues from the next frame of the old one, wrapping values above 7
        	// by subtracting 7. For example, frame 7 gives 8, which becomes 1.
        	AnimationInstance inst = mSprite.GetCurAnim();
        	int pos = inst.GetCurPosition()+1;
        	if(pos > 7)	pos -= 7;
        	mSprite.PlayAnim((int)mAnim, pos );
        	mIsLeft = isLeft;
        }
        
        CalcDir();
        mSprite.transform.eulerAngles = new Vector3( 0, mIsLeft ? 0.0f : 180.0f, 0 );
		float scale = FieldManager.instance.GetScale( Global.GetFieldParam().PlayerPos.y );
        mSprite.transform.localScale = new Vector3( scale, scale, 1 ); 
        mShadowSprite.transform.position = FieldManager.FieldToWorldPos( Global.GetFieldParam().PlayerPos, FieldPri.GetPriority( Global.GetFieldParam().PlayerPos.y + 32.0f) );
		mShadowSprite.transform.localScale = new Vector3( scale * cShadowScale, scale * cShadowScale, 1 );        
        
        
        bool bIsShadow = FieldShadow.IsShadow(Global.GetFieldParam().PlayerPos);
        if(bIsShadow != mIsShadow){
        	mIsShadow = bIsShadow;
        	if(mIsShadow) {
        		mSprite.SetColor(FieldShadow.DarkColor[Global.GetFieldParam().FldMap]);
        	}
        	else {
        		mSprite.SetColor( Color.white );
        	}
        }
	}
	
	/// <summary>
	/// Converts pose and facing into one of eight directions. Idle poses leave PlayerDir unchanged,
	/// and back and front poses give U and D whichever way the sprite faces.
	/// </summary>
	void CalcDir() {
        FieldMapJump.eDir dir = Global.GetFieldParam().PlayerDir;
        if( mIsLeft ) {
        	switch( mAnim ) {
        		case eAnim.RUN_BACK: case eAnim.WAIT_BACK: dir = FieldMapJump.eDir.U; break;
        		case eAnim.RUN_BACK_TILT: case eAnim.WAIT_BACK_TILT: dir = FieldMapJump.eDir.UL; break;
        		case eAnim.RUN_FRONT: case eAnim.WAIT_FRONT: dir = FieldMapJump.eDir.D; break;
        		case eAnim.RUN_FRONT_TILT: case eAnim.WAIT_FRONT_TILT: dir = FieldMapJump.eDir.DL; break;
        		case eAnim.RUN_SIDE: case eAnim.WAIT_SIDE: dir = FieldMapJump.eDir.L; break;
        	}
        } else {
        	switch( mAnim ) {
        		case eAnim.RUN_BACK: case eAnim.WAIT_BACK: dir = FieldMapJump.eDir.U; break;
        		case eAnim.RUN_BACK_TILT: case eAnim.WAIT_BACK_TILT: dir = FieldMapJump.eDir.UR; break;
        		case eAnim.RUN_FRONT: case eAnim.WAIT_FRONT: dir = FieldMapJump.eDir.D; break;
        		case eAnim.RUN_FRONT_TILT: case eAnim.WAIT_FRONT_TILT: dir = FieldMapJump.eDir.DR; break;
        		case eAnim.RUN_SIDE: case eAnim.WAIT_SIDE: dir = FieldMapJump.eDir.R; break;
        	}
        }
        Global.GetFieldParam().PlayerDir = dir;
	}
	
	/// <summary>
	/// The speed is also pushed to FieldPartner, so both move at the same rate.
	/// </summary>
	public void S_SetPlayerSpeed() {
		if( Global.GetFieldParam().FldMap == 1) {
			mSpeed = CE002_SPEED;
		} else {
			mSpeed = NORMAL_SPEED;
		}
		FieldPartner.instance.SetSpeed( mSpeed );
	}
	
	/// <summary>
	/// Splits the angle into sectors of about 45 degrees, with 0 as R and 90 as U. For example, 30
	/// gives UR, -90 gives D, and both 170 and -170 give L.
	/// </summary>
	public static FieldMapJump.eDir FLDPLAYER_getDir( float inAng ) {
        FieldMapJump.eDir dir;
        if( inAng < -158.0f ){
            dir = FieldMapJump.eDir.L;
		}else if( inAng < -113.0f ){
            dir = FieldMapJump.eDir.DL;
		}else if( inAng < -68.0f ){
            dir = FieldMapJump.eDir.D;
		}else if( inAng < -23.0f ){
            dir = FieldMapJump.eDir.DR;
		}else if( inAng < 22.0f )    {
            dir = FieldMapJump.eDir.R;
		}else if( inAng < 67.0f ){
            dir = FieldMapJump.eDir.UR;
		}else if( inAng < 112.0f ){
            dir = FieldMapJump.eDir.U;
		}else if( inAng < 157.0f ){
            dir = FieldMapJump.eDir.UL;
		}else{
            dir = FieldMapJump.eDir.L;
        }
        return( dir );
     }
	
	/// <summary>
	/// Returns a field position above PlayerPos; at scale 0.5 the head is 48 units up.
	/// </summary>
	public static Vector2 Seq_Fld_GetPlayerHeadScrPos() {
		return( new Vector2( Global.GetFieldParam().PlayerPos.x, Global.GetFieldParam().PlayerPos.y + Seq_Fld_GetPlayerHeadPos() ) );
	}
	
	public static float Seq_Fld_GetPlayerHeadPos() {
		float height = PLAYER_HEIGHT;
		float scale = FieldManager.instance.GetScale( Global.GetFieldParam().PlayerPos.y );
		height *= scale;
		return( height );
	}
	
	public void SetBattleIn() {
		mSprite.Hide( true );
		mShadowSprite.Hide( true );
	}
	
	public bool IsFlip() {
		return( mIsLeft );
	}
	
	public PackedSprite GetSprite() {
		return( mSprite );
	}

	/// <summary>
	/// Forces the matching wait pose and sets isLock, which freezes the Run state until a caller
	/// clears it.
	/// </summary>
	public void WaitElevator() {
        eAnim waitAnim = eAnim.WAIT_FRONT;
        switch( mAnim ) {
        	case eAnim.RUN_BACK:			waitAnim = eAnim.WAIT_BACK;			break;
        	case eAnim.RUN_BACK_TILT:		waitAnim = eAnim.WAIT_BACK_TILT;	break;
        	case eAnim.RUN_FRONT:			waitAnim = eAnim.WAIT_FRONT;		break;
        	case eAnim.RUN_FRONT_TILT:		waitAnim = eAnim.WAIT_FRONT_TILT;	break;    
        	case eAnim.RUN_SIDE:			waitAnim = eAnim.WAIT_SIDE;			break;    
        }
		mAnim = waitAnim;
		mSprite.PlayAnim((int)waitAnim);
		isLock = true;
	}
	
	/// <summary>
	/// Plays two steps per run cycle: foot01 once the frame reaches 2, then foot02 once it reaches
	/// 6. Both flags rearm when the frame drops back to 1 or below, which happens after the loop
	/// wraps.
	/// </summary>
	void S_SeFoot() {
		if(mAnim < eAnim.RUN_BACK || mAnim > eAnim.RUN_SIDE) return;
		
		AnimationInstance inst = mSprite.GetCurAnim();
		int pos = inst.GetCurPosition();
		if(!mIsFootPlay[0]) {
			if(pos >= 2) {
				SoundManager.PlaySE3D(SoundManager.eSELabel.SE_foot01 , mSprite.transform.position);
				mIsFootPlay[0] = true;
			}
		} else if(!mIsFootPlay[1]) {
			if(pos >= 6) {
				SoundManager.PlaySE3D(SoundManager.eSELabel.SE_foot02 , mSprite.transform.position);
				mIsFootPlay[1] = true;
			}
		} else {
			if(pos <= 1) {
				mIsFootPlay[0] = mIsFootPlay[1] = false;
			}
		}
	}
	
	/// <summary>
	/// True for IDLE_1, IDLE_2 and every WAIT_* pose; false only for RUN_* poses.
	/// </summary>
	public bool IsWaitAnim() {
		if(mAnim <= eAnim.IDLE_2 || mAnim >= eAnim.WAIT_BACK) {
			return true;
		}
		return false;
	}
	
	public bool IsTalkTouch() {
		if(mTalkIcon == -1) return false;
		return S_isTouch();
	}
	
	/// <summary>
	/// Hit box for a mouse press: x within 48 either side of PlayerPos, and y from PlayerPos.y up
	/// to 96*scale + 92. At scale 1 that is 188 units. All bounds are exclusive.
	/// </summary>
	bool S_isTouch() {
        if( ! Input.GetButtonDown("Fire1") ) {
            return false;
        }
        float width = 48;
        float height = PLAYER_HEIGHT * FieldManager.instance.GetScale( Global.GetFieldParam().PlayerPos.y ) + 72.0f;
        height += 20f;
        Vector3 pos = Input.mousePosition;
        pos = Camera.main.ScreenToWorldPoint(pos);
        Vector2 fld_pos = FieldManager.WorldToFieldPos( pos );
        Vector2 chara_pos = Global.GetFieldParam().PlayerPos;
        float width_min = chara_pos.x - width;
        float width_max = chara_pos.x + width;
        float height_max = chara_pos.y + height;
        float height_min = chara_pos.y;
        
        if( width_min < fld_pos.x && fld_pos.x < width_max ) {
        	if( height_max > fld_pos.y && fld_pos.y > height_min ) {
	            return true;
	        }
        }
        return false;
	}
}
