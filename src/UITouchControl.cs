using UnityEngine;

/// <summary>
/// Touch helper of the menu screens: each screen makes one with new, calls Start once and Update
/// once a frame, then asks it about rects, flicks and positions. It reads the first touch of
/// Input (screen pixels, origin bottom left) and works in the 960x640 layout, origin top left,
/// y down, as the screens' Rects are.
/// </summary>
public class UITouchControl
{
	/// <summary>
	/// The finger's state. NONE (DEFAULT is the same value) is no finger down, from the release
	/// frame on; the FLIC_ values are a finger down that has slid past the flick limit from where
	/// it pressed (or from the last ResetState); TOUCH is a finger down short of that.
	/// </summary>
	public enum eTouchState
	{
		NONE,
		DEFAULT		=	NONE,
		TOUCH,
		FLIC_UP,
		FLIC_DOWN,
		FLIC_LEFT,
		FLIC_RIGHT,
	}

	// 画面レイアウトの大きさ
	private	const	float		LayoutWidth			=	960.0f;
	private	const	float		LayoutHeight		=	640.0f;
	// フリック速度の減衰(1フレーム毎)と、フリック終了とみなす速度
	private	const	float		FlickDecay			=	0.95f;
	private	const	float		FlickStopMag		=	0.5f;
	// 振ったとみなす加速度(g)
	private	const	float		ShakeAcceleration	=	2.0f;

	/// <summary>The finger's state (see eTouchState).</summary>
	public	eTouchState			State				{ get; private set; }
	/// <summary>Where the finger is, or was when it lifted (layout pixels, y down).</summary>
	public	Vector2				Position			{ get; private set; }
	/// <summary>The same point as Position; the screens that read OPosition use this name.</summary>
	public	Vector2				OPosition			{ get { return Position; } }
	/// <summary>Where the current or last press began.</summary>
	public	Vector2				StartPosition		{ get; private set; }
	/// <summary>
	/// Pixels the finger moved this frame along the axis it has slid most on since the press;
	/// it keeps the last value after the release until the next press or ResetState.
	/// </summary>
	public	float				SlideMag			{ get; private set; }

	private	bool				mEnable;
	private	bool				mDown;				// 指が触れている(離した瞬間のフレームは含まない)
	private	bool				mReleased;			// このフレームで指を離した
	private	bool				mPressed;			// このフレームで指が触れた
	private	bool				mClick;				// 押下中か離した瞬間で、ResetState されていない
	private	int					mPressFrames;		// 押してからのフレーム数
	private	Vector2				mSlideOrigin;		// State の判定の起点

	private	float				mFlickLimitX;
	private	float				mFlickLimitY;
	private	eTouchState			mFlick;				// 指を離した時のフリック方向(NONE:なし)
	private	float				mFlickMagX;
	private	float				mFlickMagY;

	//-------------------------------------------------------------------------------
	// Name		: UITouchControl
	// Desc		: Some screens set the limits or call Update without calling Start, so the
	//			  defaults are set here: 48 px both ways, enabled, no touch.
	// Agument	: なし
	// Return	: なし

	public UITouchControl()
	{
		mFlickLimitX	=	48.0f;
		mFlickLimitY	=	48.0f;
		Start();
	}

	//-------------------------------------------------------------------------------
	// Name		: Start
	// Desc		: 初期化. Clears the touch and the flick; the flick limits are kept.
	// Agument	: なし
	// Return	: なし

	public void Start()
	{
		mEnable			=	true;
		mDown			=	false;
		mReleased		=	false;
		mPressed		=	false;
		mClick			=	false;
		mPressFrames	=	0;
		State			=	eTouchState.NONE;
		Position		=	Vector2.zero;
		StartPosition	=	Vector2.zero;
		mSlideOrigin	=	Vector2.zero;
		SlideMag		=	0.0f;
		ResetFlick();
	}

	//-------------------------------------------------------------------------------
	// Name		: Update
	// Desc		: 毎フレーム更新. Reads the first touch: a press begins on TouchPhase.Began, a
	//			  release on Ended or Canceled. A flick is judged on the release: the travel
	//			  from StartPosition along its longer axis must reach that axis' limit; its
	//			  speed is the travel over the frames held, and it slows each later frame
	//			  until it stops.
	// Agument	: なし
	// Return	: なし

	public void Update()
	{
		mPressed	=	false;
		if( mReleased )
		{
			mReleased	=	false;
			mClick		=	false;
		}
		DecayFlick();

		if( !mEnable )
		{
			return;
		}
		if( Input.touchCount <= 0 )
		{
			if( mDown )
			{
				Release();
			}
			return;
		}

		Touch	touch	=	Input.GetTouch( 0 );
		Vector2	pos		=	new Vector2( touch.position.x * LayoutWidth / Screen.width, LayoutHeight - touch.position.y * LayoutHeight / Screen.height );
		if( touch.phase == TouchPhase.Began )
		{
			mDown			=	true;
			mPressed		=	true;
			mClick			=	true;
			mPressFrames	=	0;
			Position		=	pos;
			StartPosition	=	pos;
			mSlideOrigin	=	pos;
			SlideMag		=	0.0f;
			State			=	eTouchState.TOUCH;
			return;
		}
		if( !mDown )
		{
			// A finger that was down before the press could be seen (or while disabled)
			return;
		}

		Vector2	move	=	pos - Position;
		Position		=	pos;
		mPressFrames++;
		Vector2	slide	=	pos - mSlideOrigin;
		bool	vertical	=	Mathf.Abs( slide.y ) >= Mathf.Abs( slide.x );
		SlideMag		=	Mathf.Abs( vertical ? move.y : move.x );
		if( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled )
		{
			Release();
			return;
		}
		State			=	FlickDir( slide, mFlickLimitX, mFlickLimitY );
	}

	//-------------------------------------------------------------------------------
	// Name		: ResetState
	// Desc		: Consumes the press: isClickRect and isTouchOnRect stay false until the next
	//			  press, and State slides again from the finger's current point.
	// Agument	: なし
	// Return	: なし

	public void ResetState()
	{
		mClick		=	false;
		mPressed	=	false;
		ResetState2();
	}

	//-------------------------------------------------------------------------------
	// Name		: ResetState2
	// Desc		: The lighter reset: State slides again from the finger's current point and
	//			  SlideMag is zero, but the press still counts for isClickRect.
	// Agument	: なし
	// Return	: なし

	public void ResetState2()
	{
		mSlideOrigin	=	Position;
		SlideMag		=	0.0f;
		State			=	mDown ? eTouchState.TOUCH : eTouchState.NONE;
	}

	//-------------------------------------------------------------------------------
	// Name		: ResetFlick
	// Desc		: Ends the flick: every isFlick is false and the speeds are zero.
	// Agument	: なし
	// Return	: なし

	public void ResetFlick()
	{
		mFlick		=	eTouchState.NONE;
		mFlickMagX	=	0.0f;
		mFlickMagY	=	0.0f;
	}

	//-------------------------------------------------------------------------------
	// Name		: enable
	// Desc		: false drops the touch and ignores the finger until enable(true); a finger
	//			  already down then counts from its next press.
	// Agument	: bool		flag
	// Return	: なし

	public void enable( bool flag )
	{
		mEnable		=	flag;
		if( !flag )
		{
			mDown		=	false;
			mReleased	=	false;
			ResetState();
		}
	}

	//-------------------------------------------------------------------------------
	// Name		: SetFlicLimitX / SetFlicLimitY
	// Desc		: Pixels the finger must travel for a flick or a FLIC_ state (default 48).
	// Agument	: float		limit
	// Return	: なし

	public void SetFlicLimitX( float limit )
	{
		mFlickLimitX	=	limit;
	}

	public void SetFlicLimitY( float limit )
	{
		mFlickLimitY	=	limit;
	}

	/// <summary>The finger pressed in the rect, and the press is down, or lifted this frame, and not consumed by ResetState.</summary>
	public bool isClickRect( Rect rect )
	{
		return mClick && rect.Contains( StartPosition );
	}

	/// <summary>A finger is down inside the rect now (false from the release frame on).</summary>
	public bool isActiveRect( Rect rect )
	{
		return mDown && rect.Contains( Position );
	}

	/// <summary>The finger is inside the rect now, counting the frame it lifts.</summary>
	public bool isInSideRect( Rect rect )
	{
		return ( mDown || mReleased ) && rect.Contains( Position );
	}

	/// <summary>The finger pressed inside the rect this frame (starts a hold or a drag).</summary>
	public bool isTouchOnRect( Rect rect )
	{
		return mPressed && rect.Contains( StartPosition );
	}

	/// <summary>The last release was a flick with the finger going up the screen (layout y falling).</summary>
	public bool isFlickUp()
	{
		return mFlick == eTouchState.FLIC_UP;
	}

	/// <summary>The last release was a flick down the screen.</summary>
	public bool isFlickDown()
	{
		return mFlick == eTouchState.FLIC_DOWN;
	}

	/// <summary>The last release was a flick to the left.</summary>
	public bool isFlickLeft()
	{
		return mFlick == eTouchState.FLIC_LEFT;
	}

	/// <summary>The last release was a flick to the right.</summary>
	public bool isFlickRight()
	{
		return mFlick == eTouchState.FLIC_RIGHT;
	}

	/// <summary>Speed of a horizontal flick in pixels per 1/60 s (0 without one); it slows each frame.</summary>
	public float GetFlickMagX()
	{
		return mFlickMagX;
	}

	/// <summary>Speed of a vertical flick in pixels per 1/60 s (0 without one); it slows each frame.</summary>
	public float GetFlickMagY()
	{
		return mFlickMagY;
	}

	/// <summary>Whether the device is being shaken: its acceleration reaches 2 g this frame.</summary>
	public bool GetShakeState()
	{
		return Input.acceleration.magnitude >= ShakeAcceleration;
	}

	//-------------------------------------------------------------------------------
	// Name		: Release
	// Desc		: 指を離した. The flick is judged here (see Update).
	// Agument	: なし
	// Return	: なし

	private void Release()
	{
		mDown		=	false;
		mReleased	=	true;
		State		=	eTouchState.NONE;

		Vector2	travel	=	Position - StartPosition;
		float	frames	=	mPressFrames > 0 ? mPressFrames : 1;
		eTouchState	flick	=	FlickDir( travel, mFlickLimitX, mFlickLimitY );
		if( flick == eTouchState.FLIC_UP || flick == eTouchState.FLIC_DOWN )
		{
			mFlick		=	flick;
			mFlickMagX	=	0.0f;
			mFlickMagY	=	Mathf.Abs( travel.y ) / frames;
		}
		else if( flick != eTouchState.TOUCH )
		{
			mFlick		=	flick;
			mFlickMagX	=	Mathf.Abs( travel.x ) / frames;
			mFlickMagY	=	0.0f;
		}
	}

	// Direction of a travel along its longer axis, if it reaches that axis' limit; TOUCH if not.
	private static eTouchState FlickDir( Vector2 travel, float limitX, float limitY )
	{
		if( Mathf.Abs( travel.y ) >= Mathf.Abs( travel.x ) )
		{
			if( Mathf.Abs( travel.y ) < limitY || travel.y == 0.0f )
			{
				return eTouchState.TOUCH;
			}
			return travel.y < 0.0f ? eTouchState.FLIC_UP : eTouchState.FLIC_DOWN;
		}
		if( Mathf.Abs( travel.x ) < limitX )
		{
			return eTouchState.TOUCH;
		}
		return travel.x < 0.0f ? eTouchState.FLIC_LEFT : eTouchState.FLIC_RIGHT;
	}

	// A flick slows each frame after its release and ends once it is slower than FlickStopMag.
	private void DecayFlick()
	{
		if( mFlick == eTouchState.NONE )
		{
			return;
		}
		mFlickMagX	*=	FlickDecay;
		mFlickMagY	*=	FlickDecay;
		if( mFlickMagX < FlickStopMag && mFlickMagY < FlickStopMag )
		{
			ResetFlick();
		}
	}
}
