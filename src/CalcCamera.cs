/*
 * Keeps one camera object alive across scene loads and converts between touch positions, world
 * positions and a screen space whose y axis is flipped around 640 so it grows downward. Awake
 * stores the instance and its camera in static fields, sizes the orthographic view, and measures
 * how many world units one screen pixel covers. TouchToScreen converts through the target touch
 * camera if one was set by the instance methods, otherwise through the main camera, and then
 * passes the world point to GlobalToScreen. Every static helper reads the statics that Awake fills
 * in, so they all need it to have run first.
 */
using UnityEngine;

public class CalcCamera : MonoBehaviour
{
	private		static Camera		mCamera;							// カメラ

	private		static CalcCamera	mCalcCamera;
	private		float				mCalcUnitPerScreenPixel;

	private		static Camera		TargetTouchCamera { get; set; }



	public	static	Camera	GetCamera
	{
		get{ return mCamera; }
	}

	public	static	CalcCamera	GetCalcCamera
	{
		get{ return mCalcCamera; }
	}



	//--------------------------------------------------------------------------------------
	// Name:		ターゲットのタッチカメラを設定 
	// Dsec:		ターゲットのタッチカメラを設定 
	// Arguments:	inTargetTouchCamera

	public	void	SetTargetTouchCamera(	Camera	inTargetTouchCamera	)
	{
		TargetTouchCamera	=	inTargetTouchCamera;
	}


	//--------------------------------------------------------------------------------------
	// Name:		ターゲットのタッチカメラをクリア 
	// Dsec:		ターゲットのタッチカメラをクリア 
	// Arguments:	

	public	void	ClearTargetCamera()
	{
		TargetTouchCamera	=	null;
	}
	
	// アワーク時
	void Awake()
	{
		DontDestroyOnLoad( gameObject );

		mCalcCamera	=	this;

		mCamera = gameObject.GetComponent<Camera>();
		// 座標変換用のカメラ
		TargetTouchCamera	=	null;

		// The orthographic size is half the view height in world units, so the view becomes
		// pixelWidth units tall over pixelHeight pixels; a 960x640 camera gives a 960-unit-tall
		// view, or 1.5 units per pixel.
		mCamera.orthographicSize	=	mCamera.pixelWidth / 2f;

		// The per-pixel scale is measured, not computed: the distance between the world points of
		// two screen points one pixel apart vertically is the world size of one pixel.
		Vector3	tmpVector1	=	mCamera.ScreenToWorldPoint( new Vector3( 0f, 1f, 0f ) );
		Vector3	tmpVector2	=	mCamera.ScreenToWorldPoint( new Vector3( 0f, 0f, 0f ) );

		mCalcUnitPerScreenPixel	=	Vector3.Distance( tmpVector1, tmpVector2 );
	}

	//--------------------------------------------------------------------------------------
	// Name:		TouchToScreen
	// Dsec:		タッチした座標をスクリーン座標系に変換する
	// Arguments:	inTouchPos

	public	static	Vector2	TouchToScreen( Vector2 inTouchPos )
	{
		Vector2	tmpWorldPosition;

		if( TargetTouchCamera == null )
		{
			// With no target touch camera set, the scene's main camera does the conversion instead
			// of the stored camera.
			tmpWorldPosition	=	Camera.main.ScreenToWorldPoint( inTouchPos );
		}
		else
		{
			tmpWorldPosition	=	TargetTouchCamera.ScreenToWorldPoint( inTouchPos );
		}

		return GlobalToScreen( tmpWorldPosition );
	}

	//--------------------------------------------------------------------------------------
	// Name:		ScreenToGlobal
	// Dsec:		ワールド座標に変換する
	// Arguments:	inScreenPos

	public static Vector3	ScreenToGlobal( Vector2 inScreenPos )
	{
		return ScreenToGlobal( inScreenPos, 0.0f );
	}
	//--------------------------------------------------------------------------------------
	// Name:		ScreenToGlobal
	// Dsec:		ワールド座標に変換する
	// Arguments:	inScreenPos

	public static Vector3	ScreenToGlobal( Vector2 inScreenPos, float  inZsort )
	{
		// Flips y around 640 so a top-down y becomes Unity's bottom-up y; for example (100, 40) is
		// sent as (100, 600). The z result is then replaced by the caller's sort value.
		Vector3	tmpPoint		=	new Vector3( inScreenPos.x, 640f - inScreenPos.y, 0.0f );
		Vector3	tmpWorldPos		=	mCamera.ScreenToWorldPoint( tmpPoint );
		tmpWorldPos.z				=	inZsort;

		return tmpWorldPos;
	}

	//--------------------------------------------------------------------------------------
	// Name:		GlobalToScreen
	// Dsec:		ワールド座標からスクリーン座標に変換する
	// Arguments:	inPosition

	public	static	Vector2	GlobalToScreen( Vector2 inPosition )
	{
		Vector2	tmpPosition	= mCamera.WorldToScreenPoint( inPosition );

		// This is the same flip as in ScreenToGlobal, so a point sent through ScreenToGlobal and
		// then GlobalToScreen gets back its x and y.
		tmpPosition.y	=	640f - tmpPosition.y;

		return tmpPosition;
	}

	//--------------------------------------------------------------------------------------
	// Name:		WorldToScreenPoint
	// Dsec:		ワールド座標からスクリーン座標に変換する
	// Arguments:	inPosition
	
	public	static	Vector3	WorldToScreenPoint( Vector2 inPosition )
	{
		return	mCamera.WorldToScreenPoint( inPosition );
	}

	//--------------------------------------------------------------------------------------
	// Name:		WorldToScreenLength
	// Dsec:		ワールド座標の長さをスクリーン座標の長さに変換する
	// Arguments:	inLength

	public	static	float	WorldToScreenLength( float	inLength )
	{
		// The length is read as the screen x of the world point (inLength, 0).
		Vector3	tmpPosition	=	mCamera.WorldToScreenPoint(  new Vector2( inLength, 0.0f) );

		return	tmpPosition.x;
	}				

	//--------------------------------------------------------------------------------------
	// Name:		ピクセルサイズ変換
	// Dsec:		ピクセルサイズからワールド座標の大きさに変換
	// Arguments:	inPixelSize
	
	public	static	float	PixelSizeToWorldSize( float	inPixelSize )
	{
		// This reads the scale measured in Awake; at 1.5 units per pixel, 20 pixels become 30
		// world units.
		return	inPixelSize * mCalcCamera.mCalcUnitPerScreenPixel;
	}				
}
