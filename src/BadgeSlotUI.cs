/*
 * Draws the badge slot button at the top-left corner of the UI camera and tests touches against
 * it. The constructor builds the sprite and records the corner used as the hit point. UpdateSlotUI
 * is polled and goes through IsCheckScope and IsCheckTouchPosition to pick the touched or normal
 * animation. The static IsBadgeSlotScope tests one touch against the battle manager's slot.
 * ReleaseTexture nulls the sprite, so no sprite-using member may run after it.
 */
using UnityEngine;

public class BadgeSlotUI
{
    enum eAnimID
    {
        NormalSub = 140,
		TouchSub = 141,
    }

    public BadgeSlotUI()
    {
        SpritePrefab prefab = BattleManager.GetBattleManager.BattlePrefab;
		SpritePrefab.PrefabInfo info = prefab.FindSpritePrefab( "Touch" );

        UICameraObject = UICamera.GetUICamera();
        Camera ui_camera_object = UICameraObject.GetComponent( "Camera" ) as Camera;

        SlotUISprite = new AnimSprite( info.CreateSprite( Vector3.zero ) );
        SlotUISprite.Sprite.SetCamera( ui_camera_object );
        SlotUISprite.Sprite.gameObject.layer = LayerMask.NameToLayer("UI");
        SlotUISprite.Priority = 40.0f;
		SlotUISprite.PlayAnimation((int)eAnimID.NormalSub);

        // 左上の算出
        Rect rect = UICameraObject.GetDrawScreenRect();
        Vector2 pos = Vector2.zero;
        // Adds 36 to xMin and -36 to yMax, so the sprite sits 36 units in from the corner on each
        // axis.
        pos.x = rect.xMin + cSlotXOffset;
        pos.y = rect.yMax + cSlotYOffset;
        SlotUISprite.Position = CalcCamera.ScreenToGlobal( pos , SlotUISprite.Priority );

		// The hit test is centred on the corner itself, not on the sprite, so only the part of a
		// 72-unit circle around the corner that lies on screen can be touched.
		CheckPosition = new Vector2(rect.xMin , rect.yMax);

    }

    private UICamera UICameraObject { get; set; }
    private AnimSprite SlotUISprite { get; set; }
	static float cSlotXOffset = 36.0f;
	static float cSlotYOffset = -36.0f;
	static float cSlotLength = 72.0f;
	private Vector2 CheckPosition { get; set; }
	

	/// <summary>
	/// スロットUIのスプライト解放
	/// </summary>
	public void ReleaseTexture()
	{
        SlotUISprite.DeleteSprite();
		SlotUISprite = null;
	}

	/// <summary>
	/// スペシャル設定
	/// </summary>
	/// <param name="inIsSpecial">特別な機能を持っているか</param>
	public void SetSpecial( bool inIsSpecial ) {

        bool is_show = !inIsSpecial;
		SlotUISprite.SetShow( is_show );

	}
	
	public bool IsCheckTouchPosition(Touch inTouch)
	{
		bool result = false;
		
		TouchPhase phase = inTouch.phase;
		
		// Only Began, Moved and Stationary touches can hit; Ended and Canceled give false.
		// Example: a touch 50 units off on both axes gives 2500 + 2500 = 5000 ≤ 72² = 5184, so it
		// counts.
		switch(phase)
		{
		case TouchPhase.Began:
		case TouchPhase.Moved:
		case TouchPhase.Stationary:
			Vector2 vec = UICameraObject.TouchToScreen(inTouch.position);
			
			Vector2 sub = (CheckPosition - vec);
			if(sub.sqrMagnitude <= cSlotLength * cSlotLength){
				result = true;
			}
			break;
			
		}
		return result;
	}

	public bool IsCheckScope()
	{
		bool result = false;
		if(Input.touchCount > 0)
		{
			for(int i =0; i < Input.touchCount; i++)
			{
				// Stops at the first touch inside; if none is inside, result stays false.
				result = IsCheckTouchPosition(Input.GetTouch(i));
				if(result == true)
				{
					// 一回でもバッジ範囲内にタッチしていればアニメトリガーを立てる。
					break;
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Returns true when no touch is on the slot, after switching the sprite to the touched or
	/// normal animation.
	/// </summary>
	public bool UpdateSlotUI()
	{
		bool result = IsCheckScope();
		
		if(result == true)
		{
			SlotUISprite.PlayAnimation((int)eAnimID.TouchSub);
		}
		else
		{
			SlotUISprite.PlayAnimation((int)eAnimID.NormalSub);
		}
		// 範囲外ならアニメ再生を許可する。
		return !result;
	}
	
	/// <summary>
	/// A touch began on the slot: the partner's special attack starts at level 3 (not without a
	/// partner, while cut-ins are forbidden, or while a special runs).
	/// </summary>
	public void TouchSlot()
	{
		PlayerParam.ePartnerType partner = PlayerParam.GetPlayerParam.Neku.Partner;
		if(partner != PlayerParam.ePartnerType.None && !BattleManager.GetBattleManager.IsFlag(BattleManager.eFlag.FORBID_CUTIN))
		{
			// Maps the partner by its enum name, ignoring case, onto SpecialBattleManager's type;
			// Enum.Parse throws if no name matches.
			SpecialBattleManager.EntrySpecial((SpecialBattleManager.ePartnerType)System.Enum.Parse(typeof(SpecialBattleManager.ePartnerType), partner.ToString(), true), 3);
		}
	}

	public static bool IsBadgeSlotScope(Touch inTouch)
	{
		BattleManager bm = BattleManager.GetBattleManager;
		BadgeSlotUI bs = bm.SlotUI;
		// No slot exists, so no touch can hit it.
		if(bs == null)
		{
			return false;
		}
		return bs.IsCheckTouchPosition(inTouch);
	}
}
