/*
 * Plays a directional sprite animation and a guard sound beside the player for a FieldMapJump
 * direction, reached through a static instance set in Awake. A StateFuncs machine goes from Setup,
 * which creates the hidden sprite, to Ready after one update. Callers poll IsSetupEnd and then
 * call DoStart to enter Main. Action works only in Main: it places and plays the sprite, then
 * switches to Action, which waits for the animation to end, hides the sprite and returns to Main.
 * MapChange cuts this short.
 */
using UnityEngine;

public class FieldWall : MonoBehaviour
{
	public enum eType
	{
		NONE,
		UP,
		DOWN,
		LEFT,
		RIGHT,
	}

	private static FieldWall mFieldWall = null;
	public static FieldWall instance
	{
		get { return mFieldWall; }
	}

	private StateFuncs		mStateFunc;
	private PackedSprite	mSprite;
	private eType			mType;

	void Awake()
	{
		mFieldWall = this;
		
		mStateFunc = new StateFuncs();
		// The state names registered here must match the strings passed to SetState and compared
		// in IsSetupEnd and Action.
		mStateFunc.Add( new StateFuncs.StateFuncBase( "Setup"	, State_Setup	, State_Setup_Init ) );
		mStateFunc.Add( new StateFuncs.StateFuncBase( "Ready"	, State_Ready	, null ) );
		mStateFunc.Add( new StateFuncs.StateFuncBase( "Main"	, State_Main	, State_Main_Init ) );
		mStateFunc.Add( new StateFuncs.StateFuncBase( "Action"	, State_Action	, null ) );
	}

	public void Term()
	{
		if( mSprite != null )
		{
			Destroy( mSprite.gameObject );
			mSprite = null;
		}
	}

	void Start()
	{
		mType = eType.NONE;

		mStateFunc.SetState( "Setup" );
	}

	// Update is called once per frame
	void Update ()
	{
		mStateFunc.Update();
	}

	public bool IsSetupEnd()
	{
		return mStateFunc.GetStateName() == "Ready";
	}

	public void DoStart()
	{
		mStateFunc.SetState( "Main" );
	}

	private void State_Setup_Init()
	{
		mSprite = PackedSprite.Instantiate( PackedSprite.LoadFromResource( "Prefabs/UI/UI_Field/UI_Field" ), Vector2.zero, Quaternion.identity );
		mSprite.CalcCamera = CalcCamera.GetCamera;
		mSprite.Hide( true );
	}

	private void State_Setup()
	{
		mStateFunc.SetState( "Ready" );
	}

	private void State_Ready()
	{
	}

	private void State_Main_Init()
	{
	}

	private void State_Main()
	{
	}

	private void State_Action()
	{
		if( mSprite.IsAnimating() )
		{
			return;
		}
		mSprite.Hide( true );
		mStateFunc.SetState( "Main" );
	}

	public void MapChange()
	{
		mSprite.Hide( true );
		mStateFunc.SetState( "Main" );
	}

	public void Action( FieldMapJump.eDir inDir )
	{
		if( mStateFunc.GetStateName() != "Main" )
		{
			return;
		}

		Vector2 w = Global.GetFieldParam().PlayerPos;
		float scale = FieldManager.instance.GetScale( Global.GetFieldParam().PlayerPos.y );
		// Offsets grow with the scale at the player's Y; with scale 0.5, y grows by 32 and x moves
		// by 12.
		float h = 64 * scale;
		float ad = 24 * scale;
		switch( inDir )
		{
			// Diagonals fold into four sprite types: DR to RIGHT, DL to DOWN, UL to LEFT and UR to
			// UP.
			case FieldMapJump.eDir.DR:							w.y += h;	w.x += ad;	mType = eType.RIGHT;	break;
			case FieldMapJump.eDir.D:			w.x += 0;		w.y += h;				mType = eType.DOWN;		break;
			case FieldMapJump.eDir.DL:			w.x -= ad;		w.y += h;				mType = eType.DOWN;		break;

			case FieldMapJump.eDir.L:			w.x -= ad;		w.y += h;				mType = eType.LEFT;		break;
			case FieldMapJump.eDir.UL:			w.x -= ad;		w.y += h;				mType = eType.LEFT;		break;

			case FieldMapJump.eDir.U:			w.x += 0;		w.y += h;				mType = eType.UP;		break;
			case FieldMapJump.eDir.UR:							w.y += h;	w.x += ad;	mType = eType.UP;		break;

			case FieldMapJump.eDir.R:							w.y += h;	w.x += ad;	mType = eType.RIGHT;	break;
		}

		float pri = FieldPri.GetPriority( Global.GetFieldParam().PlayerPos.y );
		// DOWN lowers the priority by 0.1 and every other type raises it, shifting the sprite's
		// depth relative to the player.
		if( mType == eType.DOWN )
		{
			pri -= 0.1f;
		}
		else
		{
			pri += 0.1f;
		}
        mSprite.transform.position = FieldManager.FieldToWorldPos( w, pri );
        mSprite.transform.localScale = new Vector3( scale, scale, 1);
        mSprite.Hide( false );
        // The animation index equals the eType value, from UP 1 through RIGHT 4.
        mSprite.PlayAnim( (int)mType );
        SoundManager.PlaySE3D( SoundManager.eSELabel.SE_mapjump_guard, mSprite.transform.position );
		mStateFunc.SetState( "Action" );
	}
}
