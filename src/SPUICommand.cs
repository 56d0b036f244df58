/*
 * Shows a command panel with a line of text. The constructor places the panel sprite at (8, 8)
 * plus EventHati's offset, loads the English or the default text prefab by language, fills it with
 * the message for the command type and plays the panel animation. TaskFldTouchCommand_SetAnime
 * records a new message number and a hide target, and Destroy releases both sprites.
 */
using System;
using UnityEngine;

public class SPUICommand
{
	public enum TOUCHCOMMAND_ANM
	{
		STROKE = 0,
		SEARCH,
		TEN_YEN,
		BRUSH
	};




    const string cAdress = "Prefabs/UI/SpecialUI/SPUI_Command";
	
	const float HIDE_X	 =				-80;			//HIDEぬときのx座標
	const float MOVE_TIME = 				20;				//モジを動かすspeed
	
	private PackedSprite mSprite;
	
	private TOUCHCOMMAND_ANM mType;
	private int mesNum;
	private int nextMesNum;

	private float dstX;
	
	private SpriteText mTextSprite;

	private GameObject	mTextObject;
	
	
	private TOUCH_TEXT.TOUCH_TEXTL mTextType;



    private Vector2 mPosition = new Vector2( 8,8 );

    public SPUICommand( float zPriority,TOUCHCOMMAND_ANM type, TOUCH_TEXT.TOUCH_TEXTL textType )
    {
        mSprite = null;
		
		mTextType = textType;
		
		// スプライト作成
		mSprite = PackedSprite.Instantiate(PackedSprite.LoadFromResource(cAdress), Vector3.zero, Quaternion.identity);
        mSprite.CalcCamera = CalcCamera.GetCamera;
		mSprite.anchor = Sprite.ANCHOR_METHOD.UPPER_LEFT;	// アンカー設定
		mSprite.transform.localScale = new Vector3( 1,1,1 );
		
		mSprite.Hide( true );

		mType = type;
		
		
		// mPosition is an instance field, so the offset is added once per panel rather than
		// building up.
		mPosition.y += EventHati.instance.mCalcOfset;
        mSprite.transform.position = EventUtility.FieldToWorldPos(mPosition, zPriority);
		mSprite.Hide( false );

		
		mesNum = S_anmNum2mesNum( (int)type );
		nextMesNum = mesNum;
		dstX = 0.0f;
		
		//テキストデフォルトを決める
		mTextObject = UnityEngine.Object.Instantiate(Resources.Load(Global.LanguageType == Global.eLanguageType.EN ? "Prefabs/Event/Mess_E" :"Prefabs/Event/Mess"), Vector3.zero, Quaternion.identity) as GameObject;

		mTextSprite = mTextObject.GetComponent( "SpriteText" ) as SpriteText;
		mTextSprite.CalcCamera = CalcCamera.GetCamera;

		mTextSprite.Hide( true );
		
		mTextSprite.SetAnchor( SpriteText.Anchor_Pos.Lower_Left  );
	
		mTextSprite.Text = "[#ffffff]" + getMassage();
	
		mTextSprite.transform.position = EventUtility.FieldToWorldPos(new Vector2(46, 33 + EventHati.instance.mCalcOfset), zPriority - 0.01f );
		mTextSprite.Hide( false );
		
		mSprite.PlayAnim( "touch_the_world" );
		
	}
	
	/// <summary>
	/// The ten-yen command takes its text from TOUCH_TEXT by the stored text type; every other type
	/// maps through S_anmNum2mesNum into SYSTEXT_.
	/// </summary>
	private string getMassage(){
		if( mType == TOUCHCOMMAND_ANM.TEN_YEN ){
			return (TOUCH_TEXT.GetMessage( (int)mTextType ));
		}
		
		return SYSTEXT_.GetMessage( S_anmNum2mesNum( (int)mType ) );
	}
	
	
	/// <summary>
	/// STROKE, BRUSH and TEN_YEN map to their own entries; any other number, SEARCH included, falls
	/// to TOUCH_SERCH.
	/// </summary>
	private int S_anmNum2mesNum( int anmNum ){
		if( anmNum == (int)TOUCHCOMMAND_ANM.STROKE ){
			return (int)SYSTEXT_.SYSTEXT_L.TOUCH_STROKE;
		}else if( anmNum == (int)TOUCHCOMMAND_ANM.BRUSH ){
			return (int)SYSTEXT_.SYSTEXT_L.TOUCH_BRUSH;
		}else if( anmNum == (int)TOUCHCOMMAND_ANM.TEN_YEN ){
			return (int)SYSTEXT_.SYSTEXT_L.TOUCH_TENYEN;
		}else{
			return (int)SYSTEXT_.SYSTEXT_L.TOUCH_SERCH;
		}
	}
	
	private SYSTEXT_.SYSTEXT_L S_anmNum2mesType( TOUCHCOMMAND_ANM anmNum ){
		if( anmNum == TOUCHCOMMAND_ANM.STROKE ){
			return SYSTEXT_.SYSTEXT_L.TOUCH_STROKE;
		}else if( anmNum == TOUCHCOMMAND_ANM.BRUSH ){
			return SYSTEXT_.SYSTEXT_L.TOUCH_BRUSH;
		}else if( anmNum == TOUCHCOMMAND_ANM.TEN_YEN ){
			return SYSTEXT_.SYSTEXT_L.TOUCH_TENYEN;
		}else{
			return SYSTEXT_.SYSTEXT_L.TOUCH_SERCH;
		}
	}
	
	/// <summary>
	/// Asking for the current message again does nothing. A new one is stored in nextMesNum, and if
	/// dstX is still 0 it becomes HIDE_X (-80). A further change while dstX is -80 only updates the
	/// number.
	/// </summary>
	public void TaskFldTouchCommand_SetAnime( int anmNum ){
		mesNum =  S_anmNum2mesNum( anmNum );
		if( nextMesNum == mesNum ){
			return;
		}
		nextMesNum = mesNum;
		
		if( dstX == 0.0f ){
			dstX = HIDE_X;
		}
		
	}
	
	public void Destroy(){
        if( mSprite != null )
        {
            mSprite.Hide( true );
			mSprite.Delete();
			UnityEngine.Object.Destroy( mSprite.gameObject );
			mSprite = null;
		}
		
		
		if( mTextSprite != null ){
			mTextSprite.Hide( true );
			mTextSprite.Delete();
			UnityEngine.Object.Destroy( mTextSprite.gameObject );
			mTextSprite = null;
		}


	}
}
