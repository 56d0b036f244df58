/*
 * Shows a device icon at a fixed offset from the field camera and turns a press and release on it
 * into a tap that lasts one frame. Each Update recomputes the icon position from FieldCamera and
 * stores it in mPos for hit testing. It then runs isTouch to advance the press state in mState and
 * picks the animation from the item check and mState. IsTouch reports the result of the latest
 * Update. No press registers until Lock(false) is called, because mIsLock starts true.
 */
using UnityEngine;

public class FieldPhone : MonoBehaviour {
	private static FieldPhone mFieldPhone = null;
	private PackedSprite mSprite = null;
	private Vector2 mPos;
	private int mTouchState = 0;
	private bool mIsTouch = false;
	/// <summary>
	/// 0 while waiting for a press; 1 after a press landed inside the icon and before it is
	/// released.
	/// </summary>
	private int mState = 0;
	private bool mIsLock = true;
	
	public static FieldPhone instance {
		get {
			return mFieldPhone;
		}
	}
	
	public bool IsTouch() {
		return( mIsTouch );
	}
	
	public bool IsCheck() {
		return (mState == 1);
	}
	
	void Awake() {
		mFieldPhone = this;      
	}
	
	public void Term() {
		if( mSprite != null ) {
			GameObject.Destroy( mSprite.gameObject );
			mSprite = null;
		}
	}
	
	void Start() {	
		mSprite = PackedSprite.Instantiate( PackedSprite.LoadFromResource("Prefabs/UI/UI_Field/UI_Field"), Vector3.zero, Quaternion.identity );
		mSprite.CalcCamera = CalcCamera.GetCamera;
		mSprite.Hide( false );
		mSprite.SetAnchor( SpriteRoot.ANCHOR_METHOD.MIDDLE_CENTER );
		mSprite.PlayAnim((int)ANM_ID.Anm_Icon_Device_disable );
	
		mPos = Vector2.zero;
		
		mState = 0;
		mIsLock   = true;
		mIsTouch  = false;
	}

	public void Leave() {
		mSprite.Hide(true);
	}

	void Update() {
		// While the icon is hidden no input is read, so mIsTouch keeps its last value and mState
		// does not advance.
		if( mSprite == null ) { return; } 
		if( mSprite.IsHidden() ) { return; }        
		
		if( isTouch() ) {
			mIsTouch = true;
		} else {
			mIsTouch = false;
		}
		
		float size = FieldCamera.instance.cameraObject.orthographicSize;
		Rect rect = FieldCamera.instance.cameraObject.pixelRect;
		// With orthographicSize 480 and a 1280x720 pixel rect, scale is 720*480/1280 = 270, so the
		// icon sits at camera x+425, y+225.
		float scale = rect.height * size / rect.width;	
		
		Vector2 pos = FieldCamera.instance.GetPos();
		
		pos.x += size - 55;
		pos.y += scale - 45;
		
		mPos = pos;
		
		mSprite.transform.position = FieldManager.FieldToWorldPos( pos, - 90f );
		
		if( isEnable() ){
		    if (IsCheck()) {
		    	mSprite.PlayAnim((int)ANM_ID.Anm_Icon_Device_Push );
		    } else {
		    	mSprite.PlayAnim((int)ANM_ID.Anm_Icon_Device_enable );
		    }
		}
		else{
			mSprite.PlayAnim((int)ANM_ID.Anm_Icon_Device_disable );
		}
	}
	
	bool isEnable() {
		if( ParameterUtility.CheckItemHave( 705 , 1 , 0 ) ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Calling this outside Update also consumes the press or release, so the next Update would
	/// miss it.
	/// </summary>
	public bool isTouch() {
		Vector3 touchPos = Vector3.zero;
		
		switch( mState ) {
		case 0:
			if( isEnable() == false ) {
				return false;
			}
			if(mIsLock == true) {
				return false;
			}
			if( Input.GetButtonDown("Fire1") ) {
				touchPos = Input.mousePosition;
			} else {
				if(Input.touchCount > 0){
					// Only the newest touch is checked, and only on the frame it begins; a mouse
					// click takes priority over touches.
					if(Input.GetTouch(Input.touchCount-1).phase == TouchPhase.Began){
						touchPos.x = Input.GetTouch(Input.touchCount-1).position.x;
						touchPos.y = Input.GetTouch(Input.touchCount-1).position.y;
					}else{
						return false;
					}	
				}else {
					return false;
				}	
			}
			
			if( posInPhone( touchPos ) ) {
				mState = 1;
			}
			break;
		case 1:
			if( Input.GetButtonUp("Fire1") ) {
				touchPos = Input.mousePosition;
			} else {
				if(Input.touchCount > 0){
					if(Input.GetTouch(Input.touchCount-1).phase == TouchPhase.Ended){
						touchPos.x = Input.GetTouch(Input.touchCount-1).position.x;
						touchPos.y = Input.GetTouch(Input.touchCount-1).position.y;
					}else{
						return false;
					}	
				}else {
					return false;
				}	
			}
			
			// Any release ends the press, and a release outside the hit box cancels it without a
			// tap.
			mState = 0;
			if( posInPhone( touchPos ) ) {
				return true;
			}
			break;
		}        
		
		return false;
	}
	
	/// <summary>
	/// The box around mPos is lopsided: x runs from -28 to +56 and y from -56 to +112, all bounds
	/// exclusive.
	/// </summary>
	public bool posInPhone( Vector3 inPos ) {
		inPos = Camera.main.ScreenToWorldPoint(inPos);
		Vector2 pos = FieldManager.WorldToFieldPos( inPos );
		float size = 56;
		if( mPos.x - (size / 2) < pos.x && mPos.x + size > pos.x && mPos.y - size < pos.y && mPos.y + (size*2) > pos.y ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only the start of a press checks the lock, so a press already in progress still completes.
	/// </summary>
	public void Lock( bool inIsLock ) {
		mIsLock = inIsLock;
	}
	
	public void ScanMode( bool inIsScanMode ) {
		mSprite.Hide( inIsScanMode );
	}
}
