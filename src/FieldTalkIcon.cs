/*
 * Manages a pool of ten talk-indicator sprites placed over field positions, reached through a
 * static instance set in Awake. Entry claims the first free slot, shows and positions its sprite,
 * and returns the slot index, which the caller later passes to Leave or SetNormalAnm; -1 means
 * every slot is taken. Scan mode hides all active icons and replays their animation when it ends,
 * and icons entered during scan mode start hidden.
 */
using UnityEngine;

public class FieldTalkIcon : MonoBehaviour
{
	private static FieldTalkIcon mFieldTalkIcon = null;
	public static FieldTalkIcon instance
	{
		get { return mFieldTalkIcon; }
	}

	public void Term()
	{
		// Destroys each slot's sprite object; the TalkIcon objects stay in the list with a null
		// sprite.
		for( int i = 0; i < cTalkIconMax; i++ )
		{
			if( mTalkIconList[ i ] != null )
			{
				mTalkIconList[ i ].Term();
			}
		}
	}

	public enum TALKICON_ANM
	{
		TALK = 0,
		TALK_SCAN,
		KEYWORD,
		KEYWORD_SCAN,
		ICON,
		THIS,
	}

	public class TalkIcon
	{
		public PackedSprite	mSprite;
		public Vector2		mPos;
		public float		mAddY;
		public TALKICON_ANM	mAnm;
		/// <summary>
		/// 0 means the slot is free and its sprite hidden; 1 means the slot was claimed through
		/// Entry.
		/// </summary>
		public int			mState;

		public TalkIcon()
		{
			mSprite = PackedSprite.Instantiate( PackedSprite.LoadFromResource( "Prefabs/UI/UI_Field/UI_Field" ), Vector3.zero, Quaternion.identity );
			mSprite.CalcCamera = CalcCamera.GetCamera;
			mSprite.Hide( true );
			mPos = Vector2.zero;
			mState = 0;
		}

		public void Term()
		{
			if( mSprite != null )
			{
				Destroy( mSprite.gameObject );
				mSprite = null;
			}
		}

		public void Entry( Vector2 inPos, float inAddY, TALKICON_ANM inAnm )
		{
			mSprite.Hide( FieldTalkIcon.instance.IsScanMode() );
			mAnm = inAnm;
			// The animation index is cStartIdx plus the enum value, so KEYWORD (2) plays animation
			// 17.
			mSprite.PlayAnim( cStartIdx + (int)mAnm );

			inPos.y += inAddY;
			// The Y offset is added before the draw priority is taken, so the priority follows the
			// raised position.
			Vector3 w = FieldManager.FieldToWorldPos( inPos, FieldPri.GetPriority( inPos.y ) );
			if( Global.GetFieldParam().FldMap == 23 )
				w.z += -45f;
			else
				w.z += -20f;

			mSprite.transform.position = w;

			if( FieldScan.instance.IsReady() )
			{
				SoundManager.PlaySE( SoundManager.eSELabel.SE_dialog_sign );
			}

			mState = 1;
		}

		public void Leave()
		{
			if( mSprite != null )
			{
				mSprite.Hide( true );
				mState = 0;
			}
		}

		public void SetScanAnm()
		{
			if( mAnm == TALKICON_ANM.TALK )
			{
				mAnm = TALKICON_ANM.TALK_SCAN;
				mSprite.PlayAnim( cStartIdx + (int)mAnm );
			}
			else if( mAnm == TALKICON_ANM.KEYWORD )
			{
				mAnm = TALKICON_ANM.KEYWORD_SCAN;
				mSprite.PlayAnim( cStartIdx + (int)mAnm );
			}
		}

		public void SetNormalAnm()
		{
			if( mAnm == TALKICON_ANM.TALK_SCAN )
			{
				mAnm = TALKICON_ANM.TALK;
				mSprite.PlayAnim( cStartIdx + (int)mAnm );
			}
			else if( mAnm == TALKICON_ANM.KEYWORD_SCAN )
			{
				mAnm = TALKICON_ANM.KEYWORD;
				mSprite.PlayAnim( cStartIdx + (int)mAnm );
			}
		}

		public void SetScanColor( bool inScan )
		{
			if( inScan )
			{
				mSprite.SetColor( FieldHuman.cScanColor );
			}
			else
			{
				mSprite.SetColor( Color.white );
			}
		}

		public void ScanMode( bool inScanMode )
		{
			// Free slots are skipped so that leaving scan mode cannot reveal an icon that was
			// never entered.
			if( mState == 0 )
			{
				return;
			}

			mSprite.Hide( inScanMode );
			if( !inScanMode )
			{
				mSprite.PlayAnim( cStartIdx + (int)mAnm );
			}
		}
	}

	private const int		cTalkIconMax			= 10;
	private const int		cStartIdx				= 15;
	public	TalkIcon[]		mTalkIconList			= new TalkIcon[ cTalkIconMax ];
	private bool			mIsScanMode;

	void Awake()
	{
		mFieldTalkIcon = this;
	}

	// Use this for initialization
	void Start ()
	{
		mIsScanMode = false;

		for( int i = 0; i < cTalkIconMax; i++ )
		{
			mTalkIconList[ i ] = new TalkIcon();
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// First-fit search over the pool; Start must have run first, since the slots are created
	/// there.
	/// </summary>
	public int Entry( Vector2 inPos, float inAdd, TALKICON_ANM inAnm )
	{
		for( int i = 0; i < cTalkIconMax; i++ )
		{
			if( mTalkIconList[ i ].mState == 0 )
			{
				mTalkIconList[ i ].Entry( inPos, inAdd, inAnm );
				return i;
			}
		}
		return -1;
	}

	public void Leave( int inID )
	{
		mTalkIconList[ inID ].Leave();
	}

	public void SetScanAnm( int inID )
	{
	}

	public void SetNormalAnm( int inID )
	{
		mTalkIconList[ inID ].SetNormalAnm();
	}

	public void SetScanColor( int inID, bool inIsScan )
	{
	}

	public void LeaveAll()
	{
		for( int i = 0; i < cTalkIconMax; i++ )
		{
			Leave( i );
		}
	}

	public void ScanMode( bool inScanMode )
	{
		for( int i = 0; i < cTalkIconMax; i++ )
		{
			mTalkIconList[ i ].ScanMode( inScanMode );
		}
		mIsScanMode = inScanMode;
	}

	public bool IsScanMode()
	{
		return mIsScanMode;
	}
}
