using UnityEngine;

/// <summary>
/// Full-screen colour overlay drawn in OnGUI. Awake starts it opaque black and sets the target to
/// clear, so IsFade is true until a fade reaches clear.
/// </summary>
public class CameraFade : MonoBehaviour
{
	// 描画順
	public	const	int			FadeGUIDepth		=	-1000;
	public delegate void		FadeEndDelegate();
	public static CameraFade	Instance			{ get; private set; }

	private GUIStyle			BackgroundStyle		{ get; set; }			// Style for background tiling
	private Texture2D			FadeTexture			{ get; set; }					// 1x1 pixel texture used for fading
	private Color				CurrentScreenOverlayColor			{ get; set; }	// default starting color
	private Color				TargetScreenOverlayColor			{ get; set; }	// default target color
	private Color				StartScreenOverlayColor				{ get; set; }	// default start color
	/// <summary>
	/// Time left, in seconds capped per frame. It counts down from LimitFrame to zero.
	/// </summary>
	private float				FadeFrame			{ get; set; }					// the speed to transition
	private	float				LimitFrame			{ get; set; }
	private	FadeEndDelegate		FadeEndDelegateFunction	{ get; set; }			// 終了時の呼出し関数

	public	Color				CurrentColor	{ get{ return CurrentScreenOverlayColor; } }

	//-------------------------------------------------------------------------------
	// Name		: Awake
	// Desc		: 
	// Agument	: なし
	// Return	: なし

	void	Awake()
	{
		Instance				=	this;

		FadeEndDelegateFunction	=	null;
		// LimitFrame 0 means no fade is running; OnGUI only interpolates while it is positive.
		LimitFrame =	FadeFrame	=	0;
		BackgroundStyle				=	new GUIStyle();
		FadeTexture					=	new Texture2D( 1, 1 );
		BackgroundStyle.normal.background	=	FadeTexture;
		CurrentScreenOverlayColor			=	Color.black;
		TargetScreenOverlayColor			=	Color.clear;
		StartScreenOverlayColor				=	Color.clear;
		SetScreenOverlayColor( CurrentScreenOverlayColor );
	}


	//-------------------------------------------------------------------------------
	// Name		: OnGUI
	// Desc		: 
	// Agument	: なし
	// Return	: なし

	void	OnGUI()
	{
		if( LimitFrame > 0.0f )
		{
			// Progress goes from 0 to 1 as FadeFrame drops; with LimitFrame 1 and FadeFrame 0.25
			// the colour is 75% of the way to the target.
			Color	color	=	Color.Lerp( StartScreenOverlayColor, TargetScreenOverlayColor, ( LimitFrame - FadeFrame ) / LimitFrame );

			SetScreenOverlayColor( color );
			// The callback fires only on the frame after FadeFrame reaches zero, which is also the
			// frame the exact target colour is drawn.
			if( FadeFrame <= 0.0f )
			{
				LimitFrame = 0;
				if( FadeEndDelegateFunction != null )
				{
					// The delegate list is never cleared here, so it runs again at the end of
					// every later fade until RemoveFadeEndFunction detaches it.
					FadeEndDelegateFunction();
				}
			}
			else
			{
				float	tmpDeltaTime	=	Time.deltaTime;

				// 60FPS以上になったら、一定にする
				if( tmpDeltaTime >= 1.0f / 60.0f )
				{
					// Each frame advances by at most 1/60 s, so a fade slows down in real time on
					// hitches or below 60 FPS rather than skipping.
					tmpDeltaTime	=	1.0f / 60.0f;
				}

				FadeFrame -= tmpDeltaTime;
			}
		}

		if( CurrentScreenOverlayColor.a > 0f )
		{
			GUI.depth	=	FadeGUIDepth;
			// The rect starts at -10 so that the overlay covers the screen edges.
			GUI.Label( new Rect( -10, -10, Screen.width + 10, Screen.height + 10 ), FadeTexture, BackgroundStyle );
		}
	}

	//-------------------------------------------------------------------------------
	// Name		: SetScreenOverlayColor
	// Desc		: スクリーン表示の色変更
	// Agument	: Color		newScreenOverlayColor
	// Return	: なし

	public void SetScreenOverlayColor( Color newScreenOverlayColor )
	{
		CurrentScreenOverlayColor	=	newScreenOverlayColor;
		FadeTexture.SetPixel( 0, 0, CurrentScreenOverlayColor );
		// Apply uploads the texture to the GPU on every colour change, which happens every frame
		// during a fade.
		FadeTexture.Apply();
	}

	//-------------------------------------------------------------------------------
	// Name		: StartFade
	// Desc		: フェード処理スタート
	// Agument	: Color		newScreenOverlayColor		スクリーンカラー
	//			  float		fadeDuration				フェードするフレーム数
	//			  EndFunction	
	// Return	: なし

	public void StartFade( Color newScreenOverlayColor, float fadeDuration, FadeEndDelegate inFadeEndDelegate)
	{
		// When the duration is zero or the colour already matches, the colour is applied at once
		// and the end callbacks fire right away in this call.
		if( fadeDuration <= 0.0f || CurrentScreenOverlayColor == newScreenOverlayColor )
		{
			FadeFrame = 0;
			LimitFrame = 0;
			TargetScreenOverlayColor		=	newScreenOverlayColor;
			SetScreenOverlayColor( newScreenOverlayColor );
			if( inFadeEndDelegate != null )
			{
				// Callbacks are added with +=, so calling again with the same delegate makes it
				// run twice.
				FadeEndDelegateFunction	+=	inFadeEndDelegate;
			}
			if( FadeEndDelegateFunction != null )
			{
				FadeEndDelegateFunction();
			}
		}
		else
		{
			FadeFrame	= 
			LimitFrame						=	fadeDuration;
			TargetScreenOverlayColor		=	newScreenOverlayColor;
			StartScreenOverlayColor			=	CurrentScreenOverlayColor;		// 現在の色を入れておく
			if( inFadeEndDelegate != null )
			{
				FadeEndDelegateFunction	+=	inFadeEndDelegate;
			}
		}
	}

	//-------------------------------------------------------------------------------
	// Name		: StartFade
	// Desc		: フェード処理スタート
	// Agument	: Color		newScreenOverlayColor		スクリーンカラー
	//			  float		fadeDuration				フェードするフレーム数
	// Return	: なし

	public void StartFade( Color newScreenOverlayColor, float fadeDuration )
	{
		StartFade( newScreenOverlayColor, fadeDuration, null );
	}

	//-------------------------------------------------------------------------------
	// Name		: RemoveFadeEndFunction
	// Desc		: フェード処理終了後のデリゲートを消去する
	// Agument	: EndFunction	inFadeEndDelegate
	// Return	: なし

	public void RemoveFadeEndFunction( FadeEndDelegate inFadeEndDelegate )
	{
		if( inFadeEndDelegate != null)
		{
			FadeEndDelegateFunction -=	inFadeEndDelegate;
		}
	}

	//-------------------------------------------------------------------------------
	// Name		: IsFade
	// Desc		: フェード途中かどうか
	// Agument	: なし
	// Return	: false:フェード終了

	public bool IsFade()
	{
		// True until the current colour equals the last target exactly; an instant fade also sets
		// the target.
		return CurrentScreenOverlayColor != TargetScreenOverlayColor;
	}
}
