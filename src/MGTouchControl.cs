using UnityEngine;

/// <summary>
/// Touch of the badge mini-game (Bay): whether a finger is down and where, in the 960x640 layout
/// (origin top left, y down; within the 10 bits a linked key packs). Update reads the first
/// touch of Input once a frame; the position stays where the finger lifted.
/// </summary>
public class MGTouchControl
{
	public enum eState
	{
		IDLE,
		TOUCH,
	}

	private	const	float		LayoutWidth			=	960.0f;
	private	const	float		LayoutHeight		=	640.0f;

	public	eState				State				{ get; private set; }
	public	Vector2				Position			{ get; private set; }

	public MGTouchControl()
	{
		Start();
	}

	public void Start()
	{
		State		=	eState.IDLE;
		Position	=	Vector2.zero;
	}

	public void Update()
	{
		if( Input.touchCount <= 0 )
		{
			State	=	eState.IDLE;
			return;
		}
		Touch	touch	=	Input.GetTouch( 0 );
		Position	=	new Vector2(
			Mathf.Clamp( touch.position.x * LayoutWidth / Screen.width, 0.0f, LayoutWidth ),
			Mathf.Clamp( LayoutHeight - touch.position.y * LayoutHeight / Screen.height, 0.0f, LayoutHeight ) );
		State	=	( touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled ) ? eState.IDLE : eState.TOUCH;
	}
}
