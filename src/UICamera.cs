/*
 * Registers itself in a static field on Awake and fixes its orthographic size at 480. It maps
 * touch positions into a top-down screen rectangle centred on its own position as converted by
 * CalcCamera.GlobalToScreen. GetDrawScreenRect takes its size from GetCameraWidthHeightHalf, and
 * TouchToScreen spreads viewport coordinates across that rectangle. It therefore depends on
 * CalcCamera's camera already being set.
 */
using UnityEngine;

public class UICamera : MonoBehaviour {
	private		Camera		mCamera;

	
	private		static		UICamera	sUICamera;
	// Use this for initialization
	void Awake()
	{
		sUICamera = this;
		mCamera	=	gameObject.GetComponent( "Camera" ) as Camera;

		mCamera.orthographicSize	=	480f;
	}

	//--------------------------------------------------------------------------------------
	// Name:			GetDrawScreenRect
	// Dsec:			描画領域を取得する
	// Arguments:		なし
	// return:			Rect	描画領域

	public	Rect	GetDrawScreenRect()
	{
		Vector2	tmpWH		=	GetCameraWidthHeightHalf();
		// The camera's own position, converted to top-down screen space, is the centre of the
		// rectangle.
		Vector2	tmpTPosition	=	CalcCamera.GlobalToScreen( transform.position );
		
		return new Rect( tmpTPosition.x - tmpWH.x , tmpTPosition.y - tmpWH.y, tmpWH.x * 2, tmpWH.y * 2  );
	}
	//--------------------------------------------------------------------------------------
	// Name:			GetCameraWidthHeightHalf
	// Dsec:			カメラの幅と高さの半分を取得
	// Arguments:		なし
	// return:			Vector2			幅、高さの半分

	public	Vector2		GetCameraWidthHeightHalf()
	{
		Vector2	tmpWidthHeight	= 	Vector2.zero;

		Rect	tmpRect			=	mCamera.pixelRect;

		tmpWidthHeight.x		=	mCamera.orthographicSize;
		// The height half is the width half scaled by the pixel aspect ratio; a 960x640 pixel rect
		// with size 480 gives (480, 320).
		tmpWidthHeight.y		=	tmpRect.height * mCamera.orthographicSize / tmpRect.width;

		return tmpWidthHeight;
	}

	//--------------------------------------------------------------------------------------
	// Name:			TouchToScreen
	// Dsec:			座標をカメラ座標から、画面座標に変更する
	// Arguments:		inTouchPos			タッチ座標
	// 

	public	Vector2		TouchToScreen( Vector2 inTouchPos )
	{
		Vector2	tmpViewportPoint	=	 mCamera.ScreenToViewportPoint( inTouchPos );
		Vector2	tmpScreenPoint		=	Vector2.zero;
		Rect	tmpDrawScreenRect	=	GetDrawScreenRect();

		tmpScreenPoint.x			=	tmpDrawScreenRect.xMin	+	tmpDrawScreenRect.width		*	tmpViewportPoint.x;
		// Viewport y grows upward, so it is inverted. With a rect at (0, 0) of size 960x640,
		// viewport (0.25, 0.75) maps to (240, 160).
		tmpScreenPoint.y			=	tmpDrawScreenRect.yMin	+	tmpDrawScreenRect.height	*	(1.0f-	tmpViewportPoint.y);		// 座標なので逆になる

		return tmpScreenPoint;
	}

	public	static	UICamera	GetUICamera()
	{
		return	sUICamera;
	}

	public	Camera		GetCamera()
	{
		return	mCamera;
	}
}
