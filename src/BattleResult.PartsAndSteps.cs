/*
 * Builds and runs the result screen shown after a battle, a sleep, a mini-game or a friend
 * exchange, then steps it frame by frame. The Init methods create each part object. S_InitTask
 * starts those parts from the result data. S_ProcMain then runs the steps in order: frame-in,
 * counts, the belt (battle only), badge BP counting, and the OK or close button. The End methods
 * destroy what the parts created. The nested parts own their sprites from Start to End and read
 * the screen's shared state (_rep_flg, _scrollY, _rep_flashAlpha). One skip flag, set by a tap,
 * finishes only the step that is running, because each step change clears it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// BattleResult.cs names these namespaces; nothing of them is used.
namespace CameraUtility { }
namespace CommonDialog { }

/// <summary>
/// The result screen's parts and its steps: the frame-in, the counts, the belt of what was won
/// with its touch scroll and scroll bar, the six deck badges gaining BP (gauge, level, stars,
/// flash, level-up, evolution), and the OK or close button.
/// </summary>
public partial class BattleResult
{
	/// <summary>
	/// Animations of the result's sprite sheet (PrefabName). The rank, the deck button, the
	/// badge class, the slot type and the star take their base plus a number.
	/// </summary>
	private const int ANM_BACKBG = 0;
	private const int ANM_TITLE = 1;
	private const int ANM_CLOSE = 2;
	private const int ANM_OK = 3;
	private const int ANM_RANK = 4;			// + time rank 0..3
	private const int ANM_RANKEFF = 8;
	private const int ANM_DECKPLATE_F = 9;
	private const int ANM_DECKPLATE_B = 10;
	private const int ANM_DECKBUTTON = 11;	// + deck 0..3
	private const int ANM_SLOTCOVER = 15;
	private const int ANM_BAR_TOP = 16;
	private const int ANM_BAR_BODY = 17;
	private const int ANM_BAR_BTM = 18;
	private const int ANM_BELT = 19;
	private const int ANM_SPECIAL = 20;
	private const int ANM_BDGBP = 21;
	private const int ANM_BDGBPWAKU = 22;
	private const int ANM_BDGPRI = 23;		// + badge class 0..3
	private const int ANM_BDGSC = 27;		// + slot type 0..2
	private const int ANM_FLASH = 30;
	private const int ANM_LVUP = 31;
	private const int ANM_STAR = 32;		// + RESULT_STAR_Y / RESULT_STAR_G
	private const int ANM_EVO = 34;

	/// <summary>Steps of S_ProcMain (_main_mode).</summary>
	private const int MAIN_FRAMEIN = 0;
	private const int MAIN_COUNT = 1;
	private const int MAIN_BELT = 2;
	private const int MAIN_BADGE = 3;
	private const int MAIN_OKIN = 4;
	private const int MAIN_WAIT = 5;

	private const int COUNT_STEP_WAIT = 10;		// frames between the lines of the counts
	private const int COUNT_BP_FRAMES = 60;		// frames a BP count runs
	private const int BELT_ENTRY_WAIT = 12;		// frames between belt entries
	/// <summary>
	/// Left edge of the belt entries; each entry takes one BeltRowH-tall row, and the icon and text
	/// sit 44 and 96 to the right of it.
	/// </summary>
	private const float BeltPosX = 60.0f;
	private const float BeltRowH = 84.0f;
	/// <summary>
	/// Slot i lies SlotOfsX + i * SlotPitch to the right of the deck button, so slot 2 lies 150 +
	/// 208 = 358 to its right.
	/// </summary>
	private const float SlotPitch = 104.0f;
	private const float SlotOfsX = 150.0f;
	private const float SlotOfsY = 60.0f;
	/// <summary>
	/// Each frame a sliding offset is multiplied by this rate, so -480 becomes -360, -270 and so
	/// on. It drops below 1 and snaps to 0 after 22 frames; a 200 offset does so after 19.
	/// </summary>
	private const float FRAMEIN_RATE = 0.75f;

	/// <summary>
	/// Index of the next count line to show, and the frames waited since the last one; both are
	/// reset when the frame-in ends.
	/// </summary>
	private int _countStep;
	private int _countWait;

	//-------------------------------------------------------------------------------
	// Parts
	//-------------------------------------------------------------------------------

	/// <summary>The time rank beside the counts, drawn once RESULT_FLG_RANK_DRAW is set.</summary>
	public class BattleResultRank
	{
		public int rank;
		public PackedSprite spr;
		public PackedSprite eff;

		/// <summary>
		/// Both sprites start hidden and are shown together by Update once the time-rank line has
		/// been counted.
		/// </summary>
		public void Start(BattleResult parent, int inRank)
		{
			rank = inRank;
			spr = parent.CreateSprite(PrefabName, ANM_RANK + rank, RankBasePosX, RankBasePosY, Rank0Prio);
			eff = parent.CreateSprite(PrefabName, ANM_RANKEFF, RankBasePosX, RankBasePosY, Rank0EffPrio);
			spr.Hide(true);
			eff.Hide(true);
		}

		public void Update()
		{
			// The IsHidden test makes this run once only, so the effect animation is not restarted
			// every frame.
			if ((_rep_flg & RESULT_FLG_RANK_DRAW) != 0 && spr.IsHidden()) {
				spr.Hide(false);
				eff.Hide(false);
				eff.PlayAnim(ANM_RANKEFF);
			}
		}

		public void End()
		{
			DestroySprite(spr);
			DestroySprite(eff);
		}
	}

	/// <summary>One entry of the belt: a badge, an item (food and the rest) or a special.</summary>
	public class BattleResultBelt
	{
		/// <summary>
		/// kind is RESULT_BELT_BADGE, RESULT_BELT_FOOD or anything else for a special. id is an
		/// item ID for the first two and an offset from get_special_01 for specials. row is the
		/// entry's place in the list.
		/// </summary>
		public int kind;
		public int id;
		public int row;
		public PackedSprite plate;
		public PackedSprite icon;
		public SpriteText text;

		/// <summary>
		/// MakeBelt fills in only kind; this runs later from UpdateBeltEntry with the stored ID and
		/// the row, which creates the sprites.
		/// </summary>
		public void Start(BattleResult parent, int inKind, int inID, int inRow)
		{
			kind = inKind;
			id = inID;
			row = inRow;
			plate = parent.CreateSprite(PrefabName, ANM_BELT, BeltPosX, 0.0f, BeltPrio);
			string name;
			if (kind == RESULT_BELT_BADGE) {
				// A badge's icon animation is its NameID minus one; the same rule picks the art of
				// the deck badges.
				icon = parent.CreateSprite(BadgePrefabName, BadgeParam.GetBadgeData(id).NameID - 1, BeltPosX + 44.0f, 0.0f, BeltObjPrio);
				name = MENU_BDGNAME_.GetMessage(id);
			} else if (kind == RESULT_BELT_FOOD) {
				icon = parent.CreateSprite(FoodPrefabName, ItemTexture(id), BeltPosX + 44.0f, 0.0f, BeltObjPrio);
				name = ItemName(id);
			} else {
				icon = parent.CreateSprite(PrefabName, ANM_SPECIAL, BeltPosX + 44.0f, 0.0f, BeltObjPrio);
				name = MENU_RESULT_.GetMessage((int)MENU_RESULT_.MENU_RESULT_L.get_special_01 + id);
			}
			text = parent.CreateText(BeltPosX + 96.0f, 0.0f, BeltTextPrio, SpriteText.Anchor_Pos.UpLeft, SpriteText.Alignment_Type.Left);
			text.Text = name;
			// Places the new entry at its row for the current scroll straight away.
			Update();
		}

		/// <summary>Rows follow the scroll; only the BELT_DRAW_MAX rows of the area are drawn.</summary>
		public void Update()
		{
			// y is the row's top in screen units. For row 5 with _scrollY at two rows (168), y =
			// ybaundary + 420 - 168 = ybaundary + 252, the fourth visible row.
			float y = ybaundary + row * BeltRowH - _scrollY;
			// Rows scrolled above the area, or past its last visible row, are hidden but keep
			// their sprites.
			bool hide = (y < ybaundary) || (y >= ybaundary + BELT_DRAW_MAX * BeltRowH);
			SetPos(plate, BeltPosX, y + BeltRowH / 2.0f, BeltPrio, hide);
			SetPos(icon, BeltPosX + 44.0f, y + BeltRowH / 2.0f, BeltObjPrio, hide);
			SetPos(text, BeltPosX + 96.0f, y + 24.0f, BeltTextPrio, hide);
		}

		public void End()
		{
			DestroySprite(plate);
			DestroySprite(icon);
			DestroySprite(text);
		}
	}

	/// <summary>A deck badge: its art, and the BP it counts from its old to its new value.</summary>
	public class BattleResultBdg
	{
		/// <summary>
		/// bpNow and lvNow are the values on show while counting; gain holds the old and new
		/// values.
		/// </summary>
		public int slot;
		public ResultShare.BadgeGain gain;
		public int bpNow;
		public ushort lvNow;
		public float x;
		public float y;
		public PackedSprite spr;

		/// <summary>
		/// A slot without a badge counts as already counted, so it never holds up the badge step.
		/// </summary>
		public bool IsEmpty { get { return gain.ID == BADGE_SET_NONE; } }
		public bool IsCounted { get { return IsEmpty || bpNow >= gain.BPNew; } }

		public void Start(BattleResult parent, int inSlot, ResultShare.BadgeGain inGain)
		{
			slot = inSlot;
			gain = inGain;
			bpNow = gain.BPOld;
			lvNow = gain.LevelOld;
			x = parent.SlotX(slot);
			y = parent.SlotY();
			if (!IsEmpty) {
				// An empty slot gets no sprite, and every part of it keeps null sprites; the
				// helpers skip nulls.
				spr = parent.CreateSprite(BadgePrefabName, BadgeParam.GetBadgeData(gain.ID).NameID - 1, x, y, BadgePrio);
			}
		}

		/// <summary>
		/// One frame of the count: a step of 1/COUNT_BP_FRAMES of the gain (at least 1). Returns
		/// true when the level rose with it.
		/// </summary>
		public bool Count(bool inSkip)
		{
			if (IsCounted) {
				return false;
			}
			// The integer step is the gain over COUNT_BP_FRAMES. A gain of 300 goes 5 per frame
			// for 60 frames, a gain of 30 gives 0 and so 1 per frame for 30 frames, and a gain of
			// 6000 goes 100 per frame.
			int step = Mathf.Max(1, (gain.BPNew - gain.BPOld) / COUNT_BP_FRAMES);
			bpNow = inSkip ? gain.BPNew : Mathf.Min(bpNow + step, gain.BPNew);
			// The level only rises, never falls. up is true on the frame it rises, even when
			// several levels are gained at once, so one level-up plays per frame.
			ushort lv = (ushort)Mathf.Max(lvNow, ResultShare.GetBadgeLevel(gain.ID, bpNow));
			bool up = lv > lvNow;
			lvNow = lv;
			return up;
		}

		/// <summary>The badge becomes the one it evolved into.</summary>
		public void Evolve()
		{
			// Resets the badge to level 1 with 0 BP. With BPNew 0 it stays counted, and the stars
			// show only the first one, in yellow, because LevelOld is 1.
			BadgeParam.BadgeData data = BadgeParam.GetBadgeData(gain.EvoID);
			gain.ID = (ushort)gain.EvoID;
			gain.LevelOld = gain.LevelNew = lvNow = 1;
			gain.BPOld = gain.BPNew = bpNow = 0;
			// BPMax becomes the next-BP value at the new badge's maximum level, capped at 65535 to
			// fit the ushort.
			gain.BPMax = Mathf.Min((int)ParameterUtility.CalcBadgeNextBP((ushort)data.MaxLevel, (ushort)data.LevelUpType), ushort.MaxValue);
			// spr is non-null here because evolutions start only for non-empty slots.
			spr.PlayAnim(BadgeParam.GetBadgeData(gain.ID).NameID - 1);
		}

		public void End()
		{
			DestroySprite(spr);
		}
	}

	/// <summary>A badge's BP gauge: the frame and the bar, as long as its BP of the maximum.</summary>
	public class BattleResultBdgBp
	{
		public PackedSprite waku;
		public PackedSprite bar;
		public SpriteText text;

		/// <summary>
		/// For an empty slot nothing is created, and Update then returns at once because bar is
		/// null.
		/// </summary>
		public void Start(BattleResult parent, BattleResultBdg bdg)
		{
			if (bdg.IsEmpty) {
				return;
			}
			waku = parent.CreateSprite(PrefabName, ANM_BDGBPWAKU, bdg.x, bdg.y + 40.0f, BdgBpWakuPrio);
			bar = parent.CreateSprite(PrefabName, ANM_BDGBP, bdg.x, bdg.y + 40.0f, BdgBpPrio);
			text = parent.CreateText(bdg.x, bdg.y + 48.0f, BdgLvTextPrio, SpriteText.Anchor_Pos.MiddleCenter, SpriteText.Alignment_Type.Center);
			Update(bdg);
		}

		public void Update(BattleResultBdg bdg)
		{
			if (bar == null) {
				return;
			}
			// The bar scales along x by BP over the maximum. For 150 of 600 it is 0.25. A maximum
			// of 0 draws it full, and Clamp01 caps BP over the maximum at 1.
			float rate = (bdg.gain.BPMax > 0) ? Mathf.Clamp01((float)bdg.bpNow / bdg.gain.BPMax) : 1.0f;
			bar.transform.localScale = new Vector3(rate, 1.0f, 1.0f);
			text.Text = bdg.bpNow.ToString();
		}

		public void End()
		{
			DestroySprite(waku);
			DestroySprite(bar);
			DestroySprite(text);
		}
	}

	/// <summary>A badge's level.</summary>
	public class BattleResultBdgLv
	{
		public SpriteText text;

		public void Start(BattleResult parent, BattleResultBdg bdg)
		{
			if (bdg.IsEmpty) {
				return;
			}
			// The level sits 52 above the badge, while the BP text sits 48 below it.
			text = parent.CreateText(bdg.x, bdg.y - 52.0f, BdgLvTextPrio, SpriteText.Anchor_Pos.MiddleCenter, SpriteText.Alignment_Type.Center);
			Update(bdg);
		}

		public void Update(BattleResultBdg bdg)
		{
			if (text != null) {
				text.Text = "Lv" + bdg.lvNow;
			}
		}

		public void End()
		{
			DestroySprite(text);
		}
	}

	/// <summary>A badge's class mark.</summary>
	public class BattleResultBdgPri
	{
		public PackedSprite spr;

		public void Start(BattleResult parent, BattleResultBdg bdg)
		{
			if (!bdg.IsEmpty) {
				// Class values start at 1: class 1 takes animation 23, and class 4 takes 26.
				spr = parent.CreateSprite(PrefabName, ANM_BDGPRI + (int)BadgeParam.GetBadgeData(bdg.gain.ID).Class - 1, bdg.x - 30.0f, bdg.y - 30.0f, BdgPriPrio);
			}
		}

		public void End()
		{
			DestroySprite(spr);
		}
	}

	/// <summary>A badge's slot type (main, sub, always).</summary>
	public class BattleResultBdgSc
	{
		public PackedSprite spr;

		public void Start(BattleResult parent, BattleResultBdg bdg)
		{
			if (!bdg.IsEmpty) {
				// The slot type comes from the player's set-badge array at this slot's index, not
				// from the gain.
				PlayerParam.eBadgeSlotType sc = PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[bdg.slot].Slot;
				spr = parent.CreateSprite(PrefabName, ANM_BDGSC + (int)sc, bdg.x + 30.0f, bdg.y - 30.0f, BdgScPrio);
			}
		}

		public void End()
		{
			DestroySprite(spr);
		}
	}

	/// <summary>The flash over a badge while its BP counts, at the shared _rep_flashAlpha.</summary>
	public class BattleResultFlash
	{
		public PackedSprite spr;

		public void Start(BattleResult parent, BattleResultBdg bdg)
		{
			if (!bdg.IsEmpty) {
				spr = parent.CreateSprite(PrefabName, ANM_FLASH, bdg.x, bdg.y, FlashPrio);
				spr.Hide(true);
			}
		}

		public void Update(bool inOn)
		{
			if (spr == null) {
				return;
			}
			// The shared alpha of 0..255 is scaled to 0..1 for the color; at 0, or when the flash
			// is off, it is hidden.
			spr.Hide(!inOn || _rep_flashAlpha == 0);
			spr.Color = new Color(1.0f, 1.0f, 1.0f, _rep_flashAlpha / 255.0f);
		}

		public void End()
		{
			DestroySprite(spr);
		}
	}

	/// <summary>"Level up" rising over a badge for 30 frames.</summary>
	public class BattleResultLvup
	{
		public const int TIME = 30;
		public PackedSprite spr;
		public int cnt;
		public float x;
		public float y;

		public void Start(BattleResult parent, BattleResultBdg bdg)
		{
			if (!bdg.IsEmpty) {
				x = bdg.x;
				y = bdg.y - 40.0f;
				spr = parent.CreateSprite(PrefabName, ANM_LVUP, x, y, LvupPrio);
				spr.Hide(true);
			}
		}

		/// <summary>
		/// Restarts at 30 frames, even if it is already running. Count only reports a rise for a
		/// counted, non-empty slot, so spr exists.
		/// </summary>
		public void Play()
		{
			cnt = TIME;
			spr.Hide(false);
			spr.PlayAnim(ANM_LVUP);
			SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_iconfit);
		}

		public bool IsPlaying { get { return cnt > 0; } }

		public void Update()
		{
			if (cnt <= 0) {
				return;
			}
			cnt--;
			// Each frame the sprite moves one more unit from its start, 30 in all, and it hides on
			// the last frame.
			SetPos(spr, x, y - (TIME - cnt), LvupPrio, cnt == 0);
		}

		public void End()
		{
			DestroySprite(spr);
		}
	}

	/// <summary>One level star of a badge: yellow for the levels it had, green for new ones.</summary>
	public class BattleResultStar
	{
		public PackedSprite spr;
		/// <summary>
		/// -1 matches no color, so the first Update always plays the star's animation.
		/// </summary>
		public int color = -1;

		public void Start(BattleResult parent, BattleResultBdg bdg, int inNo)
		{
			// Only the stars up to the badge's maximum level are created; the rest keep null
			// sprites.
			if (bdg.IsEmpty || inNo >= BadgeParam.GetBadgeData(bdg.gain.ID).MaxLevel) {
				return;
			}
			spr = parent.CreateSprite(PrefabName, ANM_STAR + RESULT_STAR_Y, bdg.x - 42.0f + inNo * 12.0f, bdg.y - 36.0f, StarPrio);
			Update(bdg, inNo);
		}

		public void Update(BattleResultBdg bdg, int inNo)
		{
			if (spr == null) {
				return;
			}
			// With LevelOld 2 and lvNow 4, stars 0 and 1 are yellow, stars 2 and 3 are green, and
			// stars 4 and up are hidden.
			int c = (inNo < bdg.gain.LevelOld) ? RESULT_STAR_Y : RESULT_STAR_G;
			spr.Hide(inNo >= bdg.lvNow);
			if (c != color) {
				color = c;
				spr.PlayAnim(ANM_STAR + c);
			}
		}

		public void End()
		{
			DestroySprite(spr);
		}
	}

	/// <summary>
	/// The evolution of a badge that reached its maximum level: the effect plays EVO_WAIT_TIME
	/// frames, then the badge becomes the new one.
	/// </summary>
	public class BattleResultEvo
	{
		/// <summary>
		/// EVO_NONE means there is nothing to play, or the evolution is done; Update sets it back
		/// once the badge has evolved.
		/// </summary>
		public int evoID = EVO_NONE;
		public int cnt;
		public PackedSprite spr;

		public void Start(BattleResult parent, BattleResultBdg bdg)
		{
			// The evolution is armed for any non-empty badge whose gain carries an EvoID.
			if (!bdg.IsEmpty && bdg.gain.EvoID != EVO_NONE) {
				evoID = bdg.gain.EvoID;
				spr = parent.CreateSprite(PrefabName, ANM_EVO, bdg.x, bdg.y, EvoPrio);
				spr.Hide(true);
			}
		}

		/// <summary>Returns true while the evolution plays.</summary>
		public bool Update(BattleResultBdg bdg, bool inSkip)
		{
			if (evoID == EVO_NONE) {
				return false;
			}
			// On the first frame the effect is shown with its sound; cnt then counts the frames it
			// has played.
			if (cnt == 0) {
				spr.Hide(false);
				spr.PlayAnim(ANM_EVO);
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_iconset);
			}
			cnt++;
			// A skip ends the wait at once. The call still returns true on this last frame, so
			// UpdateBadge moves on only on the next frame.
			if (cnt >= EVO_WAIT_TIME || inSkip) {
				bdg.Evolve();
				spr.Hide(true);
				evoID = EVO_NONE;
			}
			return true;
		}

		public void End()
		{
			DestroySprite(spr);
		}
	}

	//-------------------------------------------------------------------------------
	// Helpers of the parts
	//-------------------------------------------------------------------------------

	private PackedSprite CreateSprite(string path, int anim, float x, float y, float prio)
	{
		// Each call loads the prefab by resource path, instantiates it, and places it through
		// calcoffset with the priority as z. Each sprite made here is later passed to
		// DestroySprite by an End method or by EndSprite.
		PackedSprite spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(path));
		spr.CalcCamera = CalcCamera.GetCamera;
		spr.transform.position = calcoffset(new Vector3(x, y, prio));
		spr.PlayAnim(anim);
		return spr;
	}

	private SpriteText CreateText(float x, float y, float prio, SpriteText.Anchor_Pos anchor, SpriteText.Alignment_Type align)
	{
		// Every text is moved by langtextofsy on y and starts empty; callers fill in Text.
		SpriteText text = getInstantiate();
		text.CalcCamera = CalcCamera.GetCamera;
		text.SetCharacterSize(_textsize);
		text.SetAnchor(anchor);
		text.SetAlignment(align);
		text.transform.position = calcoffset(new Vector3(x, y + langtextofsy, prio));
		text.Text = "";
		return text;
	}

	/// <summary>
	/// Skipping nulls lets the callers pass the parts of empty slots and the parts a result type
	/// never creates.
	/// </summary>
	private static void SetPos(SpriteRoot spr, float x, float y, float prio, bool hide)
	{
		if (spr == null) {
			return;
		}
		spr.transform.position = calcoffset(new Vector3(x, y, prio));
		spr.Hide(hide);
	}

	private static void DestroySprite(Component spr)
	{
		if (spr != null) {
			// Destroys the whole GameObject, not only the component.
			Destroy(spr.gameObject);
		}
	}

	/// <summary>
	/// The per-type index from GetTypeItemIndex selects the row of that type's table. Any type
	/// other than Equip or Food reads the treasure table. ItemName below makes the same three-way
	/// choice for the message table.
	/// </summary>
	private static int ItemTexture(int id)
	{
		int idx = Item.ItemParam.GetTypeItemIndex(id);
		switch (Item.ItemParam.GetItemType(id)) {
		case Item.eItemType.Equip:
			return Item.ItemParam.GetEquipData(idx).TextureID;
		case Item.eItemType.Food:
			return Item.ItemParam.GetFoodData(idx).TextureID;
		default:
			return Item.ItemParam.GetTreasureData(idx).TextureID;
		}
	}

	private static string ItemName(int id)
	{
		int idx = Item.ItemParam.GetTypeItemIndex(id);
		switch (Item.ItemParam.GetItemType(id)) {
		case Item.eItemType.Equip:
			return MENU_ITEMNAME_.GetMessage(idx);
		case Item.eItemType.Food:
			return MENU_FOODNAME_.GetMessage(idx);
		default:
			return MENU_TREASURENAME_.GetMessage(idx);
		}
	}

	private float SlotX(int slot)
	{
		// The battle layout places the deck button elsewhere, so the slot X follows the result
		// type; SlotY is the same for all types.
		float x = (_resultType == ResultShare.eResultType.Battle) ? Battle_DeckButtonPosX : DeckButtonPosX;
		return x + SlotOfsX + slot * SlotPitch;
	}

	private float SlotY()
	{
		return DeckButtonPosY + SlotOfsY;
	}

	//-------------------------------------------------------------------------------
	// Frame-in
	//-------------------------------------------------------------------------------

	/// <summary>Battle: the title from the left, the counts from the right, the deck plate from below.</summary>
	private void InitFrameIn_Battle()
	{
		// Each flag is 0 while waiting, 1 while sliding and 2 once in place. The offsets are where
		// the title, the counts' background and the plate start, away from their positions.
		_deltaCntFrameIn = 0.0f;
		_allInFlag = false;
		_titleInFlag = 0;
		_bgInFlag = 0;
		_plateInFlag = 0;
		_titleOfsX = -480.0f;
		_titleSpd = FRAMEIN_RATE;
		_bgOfsX = 480.0f;
		_bgSpd = FRAMEIN_RATE;
		_plateOfsY = 200.0f;
		_plateSpd = FRAMEIN_RATE;
	}

	/// <summary>The OK button waits below the screen until the badges are done.</summary>
	private void InitFrameInOk_Battle()
	{
		// The OK button starts 200 below its place and slides in during MAIN_OKIN at the same
		// rate.
		_okInFlag = 0;
		_okOfsY = 200.0f;
		_okSpd = FRAMEIN_RATE;
	}

	/// <summary>The other results: the window stands at once, the deck plate comes from below.</summary>
	private void InitFrameIn_Sleep()
	{
		InitFrameIn_Battle();
		// The title and the background are marked as already in place with no offset, so only the
		// plate slides.
		_titleInFlag = 2;
		_bgInFlag = 2;
		_titleOfsX = 0.0f;
		_bgOfsX = 0.0f;
	}

	private void InitFrameIn_MarbleSlash()
	{
		InitFrameIn_Sleep();
		// Back to the top menu when the mini-game was entered from there, else to the field.
		_rep_exit_mode = (Global.GetFieldParam().EnterMode == FieldParam.FLD_ENTERMODE.MENU) ? EXIT_MENUTOP : EXIT_FIELD;
	}

	private void InitFrameIn_FriendExchange()
	{
		// A friend exchange uses the same frame-in as a sleep.
		InitFrameIn_Sleep();
	}

	/// <summary>
	/// One frame of the frame-in: each part starts at its frame count and closes its offset by
	/// its rate. Returns true once all stand.
	/// </summary>
	private bool UpdateFrameIn()
	{
		// The start times are checked against this counter, which follows real time through
		// deltaTime. The offsets, though, shrink by the same rate on every frame.
		_deltaCntFrameIn += Time.deltaTime * DELTA_SEC;
		FrameInStep(ref _titleInFlag, ref _titleOfsX, _titleSpd, CNT_TITLE_START);
		FrameInStep(ref _bgInFlag, ref _bgOfsX, _bgSpd, CNT_BG_START);
		FrameInStep(ref _plateInFlag, ref _plateOfsY, _plateSpd, CNT_PLATE_START);
		_allInFlag = (_titleInFlag == 2 && _bgInFlag == 2 && _plateInFlag == 2);
		PlaceFrame();
		return _allInFlag;
	}

	private void FrameInStep(ref int flag, ref float ofs, float spd, int start)
	{
		// A part starts sliding on the frame the counter reaches its start value, and it shrinks
		// in that same frame.
		if (flag == 0 && _deltaCntFrameIn >= start) {
			flag = 1;
		}
		if (flag == 1) {
			ofs *= spd;
			// Multiplying alone never reaches 0, so an offset under 1 snaps to 0 and the part is
			// marked done.
			if (Mathf.Abs(ofs) < 1.0f) {
				ofs = 0.0f;
				flag = 2;
			}
		}
	}

	//-------------------------------------------------------------------------------
	// Init and End of the parts
	//-------------------------------------------------------------------------------

	private void InitRank() { _rank = new BattleResultRank(); }
	/// <summary>
	/// Clears the belt slots and counters so UpdateBeltEntry begins with no entries brought in.
	/// </summary>
	private void InitBelt()
	{
		for (int i = 0; i < RESULT_BELT_MAX; i++) {
			_belt[i] = null;
			_beltEntryIndex[i] = 0;
		}
		_beltEntryCounter = 0;
		_beltUpCounter = 0;
		_beltEntryEndFlag = false;
		_beltStartFlag = false;
	}
	private void InitBeltTouchScroll()
	{
		_beltTouchScrollOkFlag = false;
		_scrollY = 0.0f;
		_mItemListTop = 0.0f;
		_mItemListTopBack = 0.0f;
		_mItemListDrugOfs = 0.0f;
		_mItemListDrugF = false;
		_mItemslideover = false;
		_mScrollDir = 0;
		_mItemListYofs = 0.0f;
		itemlistbackpos = 0.0f;
	}
	private void InitDrawBar()
	{
		_barY = 0.0f;
		_barBeltMoveFlag = false;
		scrollbar_alpha = 0.0f;
		scrollbar_dest = 0.0f;
		_drawEntryEndFlag = false;
	}
	/// <summary>
	/// Every slot needs its part object before S_InitTask starts it and before the End methods walk
	/// the array.
	/// </summary>
	private void InitBdg() { for (int i = 0; i < SETPOS_MAX; i++) _bdg[i] = new BattleResultBdg(); }
	private void InitBdgBp() { for (int i = 0; i < SETPOS_MAX; i++) _bdgBp[i] = new BattleResultBdgBp(); }
	private void InitBdgLv() { for (int i = 0; i < SETPOS_MAX; i++) _bdgLv[i] = new BattleResultBdgLv(); }
	private void InitBdgPri() { for (int i = 0; i < SETPOS_MAX; i++) _bdgPri[i] = new BattleResultBdgPri(); }
	private void InitBdgSc() { for (int i = 0; i < SETPOS_MAX; i++) _bdgSc[i] = new BattleResultBdgSc(); }
	private void InitFlash() { for (int i = 0; i < SETPOS_MAX; i++) _flash[i] = new BattleResultFlash(); }
	private void InitLvup() { for (int i = 0; i < SETPOS_MAX; i++) _lvup[i] = new BattleResultLvup(); }
	private void InitStar()
	{
		for (int i = 0; i < SETPOS_MAX; i++) {
			for (int j = 0; j < BDGSTAR_MAX; j++) {
				_star[i, j] = new BattleResultStar();
			}
		}
	}
	private void InitEvo() { for (int i = 0; i < SETPOS_MAX; i++) _evo[i] = new BattleResultEvo(); }

	private void EndRank() { _rank.End(); }
	private void EndBelt()
	{
		// Only the entries up to _beltEntryCounter are ended. That counter never passes
		// _beltUpCounter, and all of those slots were filled by MakeBelt.
		for (int i = 0; i < _beltEntryCounter; i++) {
			_belt[i].End();
		}
	}
	private void EndBdg() { foreach (BattleResultBdg p in _bdg) p.End(); }
	private void EndBdgBp() { foreach (BattleResultBdgBp p in _bdgBp) p.End(); }
	private void EndBdgLv() { foreach (BattleResultBdgLv p in _bdgLv) p.End(); }
	private void EndBdgPri() { foreach (BattleResultBdgPri p in _bdgPri) p.End(); }
	private void EndBdgSc() { foreach (BattleResultBdgSc p in _bdgSc) p.End(); }
	private void EndFlash() { foreach (BattleResultFlash p in _flash) p.End(); }
	private void EndLvup() { foreach (BattleResultLvup p in _lvup) p.End(); }
	private void EndStar() { foreach (BattleResultStar p in _star) p.End(); }
	private void EndEvo() { foreach (BattleResultEvo p in _evo) p.End(); }

	/// <summary>The screen's own sprites and texts, and the text table.</summary>
	private void EndSprite()
	{
		// Fields that the current result type never created are null; DestroySprite skips them.
		Component[] parts = {
			_sprBackBg, _sprCharaBg, _sprBg, _sprTitle, _sprDeckPlateF, _sprDeckPlateB, _sprDeckButton,
			_sprCloseButton, _sprOkButton, _sprBarTop, _sprBarBody, _sprBarBtm, _sprFriendEx,
			_textHit, _textTime, _textGetBp, _textRound, _textRoundMag, _textTimeRank, _textTimeRankMag,
			_textDamage, _textDamageMag, _textSpecial, _textSpecialMag, _textTotalBp, _textSleepMes,
			_textSleepTimeMes, _textSleepTotalBp,
		};
		foreach (Component c in parts) DestroySprite(c);
		foreach (Component c in _sprSlotCover) DestroySprite(c);
		foreach (Component c in _textSleepBp) DestroySprite(c);
		foreach (Component c in _textMbs) DestroySprite(c);
		// This text is destroyed directly and cleared so it is not used again.
		if (_textFrex != null) {
			Destroy(_textFrex);
			_textFrex = null;
		}
		MENU_RESULT_.Destroy();
	}

	//-------------------------------------------------------------------------------
	// The screen
	//-------------------------------------------------------------------------------

	/// <summary>
	/// The screen of the result type: backgrounds, title, the counts' texts (battle), the window
	/// and its texts (sleep, mini-game, friend exchange), the deck plate with its button and the
	/// covers of empty slots, the OK or close button and the belt's scroll bar.
	/// </summary>
	private void Result_BG_Init()
	{
		// The base 480 and 320 are half of the 960 by 640 area that S_ProcMain tests for taps.
		_sprBackBg = CreateSprite(PrefabName, ANM_BACKBG, 480.0f + BackBgPosX, 320.0f + BackBgPosY, BackBgPrio);

		if (_resultType == ResultShare.eResultType.Battle) {
			// The partner stands behind the counts; Neku when there is none.
			string[] chara = { PrefabNameCharaNeku, PrefabNameCharaShiki, PrefabNameCharaJoshua, PrefabNameCharaBeat };
			// The partner's index picks the prefab behind the counts. An index past the array
			// falls back to the first entry, and isNeku is set only for partner 0.
			int partner = (int)PlayerParam.GetPlayerParam.Neku.Partner;
			isNeku = (partner == 0);
			_sprCharaBg = CreateSprite(chara[partner < chara.Length ? partner : 0], 0, 480.0f + CharaBgPosX, 320.0f + CharaBgPosY, CharaBgPrio);
			_sprBg = CreateSprite(PrefabNameBaseB, 0, Battle_BgPosX, Battle_BgPosY, Battle_BgPrio);
			_sprTitle = CreateSprite(PrefabName, ANM_TITLE, TitlePosX, -TitlePosY, TitlePrio);

			SpriteText.Anchor_Pos r = SpriteText.Anchor_Pos.Upper_Right;
			SpriteText.Alignment_Type ra = SpriteText.Alignment_Type.Right;
			_textHit = CreateText(TextHitPosX, TextHitPosY, HitTextPrio, r, ra);
			_textTime = CreateText(TextTimePosX, TextTimePosY, TimeTextPrio, r, ra);
			_textGetBp = CreateText(TextGetBpPosX, TextGetBpPosY, ParamTextPrio, r, ra);
			_textRound = CreateText(TextRoundPosX, TextRoundPosY, ParamTextPrio, r, ra);
			_textRoundMag = CreateText(TextRoundMagPosX, TextRoundMagPosY, ParamTextPrio, r, ra);
			_textTimeRank = CreateText(TextTimeRankPosX, TextTimeRankPosY, ParamTextPrio, r, ra);
			_textTimeRankMag = CreateText(TextTimeRankMagPosX, TextTimeRankMagPosY, ParamTextPrio, r, ra);
			_textDamage = CreateText(TextDamagePosX, TextDamagePosY, ParamTextPrio, r, ra);
			_textDamageMag = CreateText(TextDamageMagPosX, TextDamageMagPosY, ParamTextPrio, r, ra);
			_textSpecial = CreateText(TextSpecialPosX, TextSpecialPosY, ParamTextPrio, r, ra);
			_textSpecialMag = CreateText(TextSpecialMagPosX, TextSpecialMagPosY, ParamTextPrio, r, ra);
			_textTotalBp = CreateText(TextTotalBpPosX, TextTotalBpPosY, ParamTextPrio, r, ra);

			_sprDeckPlateB = CreateSprite(PrefabAlphaDeckName, 0, Battle_DeckPlatePosX, Battle_DeckPlatePosY, Battle_DeckPlateBackPrio);
			_sprDeckPlateF = CreateSprite(PrefabName, ANM_DECKPLATE_F, Battle_DeckPlatePosX, Battle_DeckPlatePosY, Battle_DeckPlateFrontPrio);
			_sprDeckButton = CreateSprite(PrefabName, ANM_DECKBUTTON + PlayerParam.GetPlayerParam.Neku.Deck, Battle_DeckButtonPosX, Battle_DeckButtonPosY, DeckButtonPrio);
			// The OK button is created at its current slide offset and hidden until MAIN_OKIN.
			_sprOkButton = CreateSprite(PrefabName, ANM_OK, OkPosX, OkPosY + _okOfsY, OkPrio);
			_sprOkButton.Hide(true);

			// The scroll bar stays hidden here; UpdateBeltTouchScroll shows it while the belt has
			// more entries than BELT_DRAW_MAX.
			_sprBarTop = CreateSprite(PrefabName, ANM_BAR_TOP, BarBasePosX, BarBasePosY, BarPrio);
			_sprBarBody = CreateSprite(PrefabName, ANM_BAR_BODY, BAR_DRAW_X, BAR_DRAW_Y, BarPrio);
			_sprBarBtm = CreateSprite(PrefabName, ANM_BAR_BTM, BarBasePosX, BAR_DRAW_Y + BAR_RANGE_H, BarPrio);
			_sprBarTop.Hide(true);
			_sprBarBody.Hide(true);
			_sprBarBtm.Hide(true);
		} else {
			if (_resultType == ResultShare.eResultType.Sleep) {
				_sprBg = CreateSprite(isJP ? PrefabSlpName : PrefabSlpNameE, 0, 480.0f + sleepofsx, 240.0f + sleepofsy, BgPrio);
				int days = TempSleep.ResultDays;
				// Zero or fewer days picks sleep_time_02. Otherwise the message is sleep_01 plus
				// the days, capped at 3, minus one, so 1 day gives sleep_01 and 5 days give the
				// third message.
				MENU_RESULT_.MENU_RESULT_L mes = (days <= 0) ? MENU_RESULT_.MENU_RESULT_L.sleep_time_02 : MENU_RESULT_.MENU_RESULT_L.sleep_01 + (Mathf.Min(days, 3) - 1);
				_textSleepMes = CreateText(TextSleepMesPosX, TextSleepMesPosY, SleepTextMesPrio, SpriteText.Anchor_Pos.UpLeft, SpriteText.Alignment_Type.Left);
				_textSleepMes.Text = MENU_RESULT_.GetMessage((int)mes);
				_textSleepTimeMes = CreateText(TextSleepTimeMesPosX, TextSleepTimeMesPosY, SleepTextTimeMesPrio, SpriteText.Anchor_Pos.UpLeft, SpriteText.Alignment_Type.Left);
				_textSleepTimeMes.Text = MENU_RESULT_.GetMessage((int)((days <= 1) ? MENU_RESULT_.MENU_RESULT_L.sleep_time_01a : MENU_RESULT_.MENU_RESULT_L.sleep_time_02a));
				// One BP line is made per day, in rows 32 apart; ShowCountLine fills them one at a
				// time.
				for (int i = 0; i < days; i++) {
					_textSleepBp[i] = CreateText(TextSleepMesPosX, TextSleepTimeMesPosY + 40.0f + i * 32.0f, SleepTextBpPrio, SpriteText.Anchor_Pos.UpLeft, SpriteText.Alignment_Type.Left);
				}
				// The total is placed below SLEEP_DAYS_MAX rows, whatever the actual number of
				// days.
				_textSleepTotalBp = CreateText(TextSleepMesPosX + 300.0f, TextSleepTimeMesPosY + 40.0f + SLEEP_DAYS_MAX * 32.0f, SleepTextTotalBpPrio, SpriteText.Anchor_Pos.Upper_Right, SpriteText.Alignment_Type.Right);
			} else if (_resultType == ResultShare.eResultType.MarbleSlash) {
				_sprBg = CreateSprite(isJP ? PrefabMbsName : PrefabMbsNameE, 0, 480.0f + mbsofsx, 260.0f + mbsofsy, BgPrio);
				for (int i = 0; i < _textMbs.Length; i++) {
					_textMbs[i] = CreateText(mbsposx[i], mbsposy[i], ParamTextPrio, mbsanchor[i], mbsalign[i]);
				}
			} else {
				_sprFriendEx = CreateSprite(isJP ? PrefabFriendName : PrefabFriendNameE, 0, 480.0f + friendexofsx, 260.0f + friendexofsy, BgPrio);
				// The friend's name is printed into _textFrex. _textTotalBp, the battle's total
				// field, carries this result's total.
				TestFontSprite.iOSFontPrintForUI(_textFrex, TempFriendExchange.ResultFriendName, new Vector3(fexposx[0], fexposy[0], ParamTextPrio), Color.black);
				_textTotalBp = CreateText(fexbadgeposx, fexbadgeposy, ParamTextPrio, fexanchor[0], fexalign[0]);
			}
			_sprDeckPlateB = CreateSprite(PrefabAlphaDeckName, 0, DeckPlatePosX, DeckPlatePosY, DeckPlateBackPrio);
			_sprDeckPlateF = CreateSprite(PrefabName, ANM_DECKPLATE_F, DeckPlatePosX, DeckPlatePosY, DeckPlateFrontPrio);
			_sprDeckButton = CreateSprite(PrefabName, ANM_DECKBUTTON + PlayerParam.GetPlayerParam.Neku.Deck, DeckButtonPosX, DeckButtonPosY, DeckButtonPrio);
			// The close button stays hidden until MAIN_OKIN.
			_sprCloseButton = CreateSprite(PrefabName, ANM_CLOSE, ClosePosX, ClosePosY, ClosePrio);
			_sprCloseButton.Hide(true);
		}

		// A cover is placed over each slot whose set badge is BADGE_SET_NONE. Its X is stored so
		// PlaceFrame can position it again each frame.
		for (int i = 0; i < SETPOS_MAX; i++) {
			_slotCoverX[i] = SlotX(i);
			if (PlayerParam.GetPlayerParam.SetBadge.SetBadgeArray[i].ID == BADGE_SET_NONE) {
				_sprSlotCover[i] = CreateSprite(PrefabName, ANM_SLOTCOVER, _slotCoverX[i], SlotY(), DeckCoverPrio);
			}
		}
		// Placing the parts now means the first frame already shows them at their starting
		// offsets.
		PlaceFrame();
	}

	/// <summary>The sprites that slide in, at their offsets.</summary>
	private void PlaceFrame()
	{
		if (_sprTitle != null) SetPos(_sprTitle, TitlePosX + _titleOfsX, -TitlePosY, TitlePrio, false);
		if (_sprBg != null && _resultType == ResultShare.eResultType.Battle) SetPos(_sprBg, Battle_BgPosX + _bgOfsX, Battle_BgPosY, Battle_BgPrio, false);
		bool battle = (_resultType == ResultShare.eResultType.Battle);
		if (_sprDeckPlateB != null) {
			// The plate's two layers and the deck button move together by the plate offset; the
			// slot covers stay at SlotY.
			SetPos(_sprDeckPlateB, battle ? Battle_DeckPlatePosX : DeckPlatePosX, (battle ? Battle_DeckPlatePosY : DeckPlatePosY) + _plateOfsY, battle ? Battle_DeckPlateBackPrio : DeckPlateBackPrio, false);
			SetPos(_sprDeckPlateF, battle ? Battle_DeckPlatePosX : DeckPlatePosX, (battle ? Battle_DeckPlatePosY : DeckPlatePosY) + _plateOfsY, battle ? Battle_DeckPlateFrontPrio : DeckPlateFrontPrio, false);
			SetPos(_sprDeckButton, battle ? Battle_DeckButtonPosX : DeckButtonPosX, (battle ? Battle_DeckButtonPosY : DeckButtonPosY) + _plateOfsY, DeckButtonPrio, false);
		}
		for (int i = 0; i < SETPOS_MAX; i++) {
			if (_sprSlotCover[i] != null) SetPos(_sprSlotCover[i], _slotCoverX[i], SlotY(), DeckCoverPrio, false);
		}
	}

	/// <summary>
	/// The parts with their data: the rank, the belt's entries (badges, then food and the other
	/// items, then the specials; RESULT_GETBDG_MAX, RESULT_FOOD_MAX and RESULT_GETSP_MAX at the
	/// most), and each deck badge with its gauge, level, marks, flash, level-up, stars and
	/// evolution, from the gains ResultShare works out.
	/// </summary>
	private void S_InitTask()
	{
		if (_resultType == ResultShare.eResultType.Battle) {
			_rank.Start(this, TempBattle.ResultTimeRank);
			List<int> badges = new List<int>();
			List<int> items = new List<int>();
			// Won items split into badges and other items, each list capped at its maximum; any
			// extra items are dropped.
			foreach (int id in TempBattle.ResultItem) {
				if (Item.ItemParam.GetItemType(id) == Item.eItemType.Badge) {
					if (badges.Count < RESULT_GETBDG_MAX) badges.Add(id);
				} else if (items.Count < RESULT_FOOD_MAX) {
					items.Add(id);
				}
			}
			// n runs over badges, then items, then specials. It can reach RESULT_GETBDG_MAX +
			// RESULT_FOOD_MAX + RESULT_GETSP_MAX, and that many must fit in RESULT_BELT_MAX. Only
			// the IDs are stored now, and the sprites come during MAIN_BELT.
			int n = 0;
			foreach (int id in badges) { _beltEntryIndex[n] = id; _belt[n++] = MakeBelt(RESULT_BELT_BADGE); }
			foreach (int id in items) { _beltEntryIndex[n] = id; _belt[n++] = MakeBelt(RESULT_BELT_FOOD); }
			for (int i = 0; i < TempBattle.ResultSpecial.Count && i < RESULT_GETSP_MAX; i++) {
				_beltEntryIndex[n] = TempBattle.ResultSpecial[i];
				_belt[n++] = MakeBelt(RESULT_BELT_SPECIAL);
			}
			// The number of entries that UpdateBeltEntry will bring in.
			_beltUpCounter = n;
		}

		for (int i = 0; i < SETPOS_MAX; i++) {
			// The badge must start first, because every other part reads its position, its gain
			// and its empty state.
			_bdg[i].Start(this, i, ResultShareObject.GetBadgeGain(i));
			_bdgBp[i].Start(this, _bdg[i]);
			_bdgLv[i].Start(this, _bdg[i]);
			_bdgPri[i].Start(this, _bdg[i]);
			_bdgSc[i].Start(this, _bdg[i]);
			_flash[i].Start(this, _bdg[i]);
			_lvup[i].Start(this, _bdg[i]);
			for (int j = 0; j < BDGSTAR_MAX; j++) {
				_star[i, j].Start(this, _bdg[i], j);
			}
			_evo[i].Start(this, _bdg[i]);
		}
	}

	private BattleResultBelt MakeBelt(int kind)
	{
		BattleResultBelt belt = new BattleResultBelt();
		belt.kind = kind;
		return belt;
	}

	/// <summary>
	/// OK (battle, once it stands) or the close button (the other results) leaves the result;
	/// Update then fades out.
	/// </summary>
	private void CloseButtonControl()
	{
		Rect rect;
		if (_resultType == ResultShare.eResultType.Battle) {
			// In a battle, taps do nothing until the OK button has finished sliding in.
			if (_okInFlag != 2) {
				return;
			}
			rect = new Rect(OkPosX, OkPosY, OkW, OkH);
		} else {
			rect = new Rect(ClosePosX, ClosePosY, CloseW, CloseH);
		}
		// The press counts only once the touch is back to NONE inside the button. Resetting the
		// state keeps the same touch from acting anywhere else.
		if (mUITouch.isClickRect(calctouchoffset(rect)) && mUITouch.State == UITouchControl.eTouchState.NONE) {
			SoundManager.PlaySE(SoundManager.eSELabel.Menu_Msystem_execute);
			mUITouch.ResetState();
			_ExitFlag = true;
		}
	}

	/// <summary>
	/// A frame of the result: the frame-in, the counts, the belt, the badges, then the OK button;
	/// a tap outside the belt skips the step that runs. mOnAnimation clears when all is shown.
	/// </summary>
	private void S_ProcMain()
	{
		// While _pobj_wait is above 0, whole frames pass with nothing updated.
		if (_pobj_wait > 0) {
			_pobj_wait--;
			return;
		}

		bool battle = (_resultType == ResultShare.eResultType.Battle);
		// The same area that UpdateBeltTouchScroll uses for drags.
		Rect beltArea = calctouchoffset(new Rect(BeltPosX, ybaundary, BAR_DRAW_X + BAR_RANGE_W - BeltPosX, BELT_DRAW_MAX * BeltRowH));
		// A tap during the counts, the belt or the badges sets skip, except on the belt in a
		// battle, so that scrolling the belt does not skip.
		if (_main_mode >= MAIN_COUNT && _main_mode <= MAIN_BADGE && mUITouch.State == UITouchControl.eTouchState.NONE
			&& mUITouch.isClickRect(new Rect(0.0f, 0.0f, 960.0f, 640.0f)) && !(battle && mUITouch.isClickRect(beltArea))) {
			_rep_flg |= RESULT_FLG_SKIP;
			mUITouch.ResetState();
		}
		// Skip stays set until the running step ends; each step change clears it, so one tap
		// finishes only the step that is running.
		bool skip = (_rep_flg & RESULT_FLG_SKIP) != 0;

		switch (_main_mode) {
		case MAIN_FRAMEIN:
			if (UpdateFrameIn()) {
				_main_mode = MAIN_COUNT;
				_countStep = 0;
				_countWait = 0;
			}
			break;
		case MAIN_COUNT:
			if (UpdateCount(skip)) {
				_rep_flg &= ~RESULT_FLG_SKIP;
				// Only a battle has a belt; the other results go straight to the badges.
				_main_mode = battle ? MAIN_BELT : MAIN_BADGE;
			}
			break;
		case MAIN_BELT:
			if (UpdateBeltEntry(skip)) {
				_rep_flg &= ~RESULT_FLG_SKIP;
				_main_mode = MAIN_BADGE;
			}
			break;
		case MAIN_BADGE:
			if (UpdateBadge(skip)) {
				_rep_flg &= ~RESULT_FLG_SKIP;
				_main_mode = MAIN_OKIN;
			}
			break;
		case MAIN_OKIN:
			if (battle) {
				// The button is shown when it starts sliding and is placed each frame until its
				// offset snaps to 0.
				if (_okInFlag == 0) {
					_okInFlag = 1;
					_sprOkButton.Hide(false);
				}
				_okOfsY *= _okSpd;
				if (Mathf.Abs(_okOfsY) < 1.0f) {
					_okOfsY = 0.0f;
					_okInFlag = 2;
				}
				SetPos(_sprOkButton, OkPosX, OkPosY + _okOfsY, OkPrio, false);
			} else {
				_sprCloseButton.Hide(false);
			}
			// Without an OK button the screen waits from this frame on; a battle waits only once
			// the button stands.
			if (!battle || _okInFlag == 2) {
				_main_mode = MAIN_WAIT;
				mOnAnimation = false;
				mUITouch.ResetState();
			}
			break;
		}

		if (battle) {
			_rank.Update();
		}
		// From the belt step on, the rows and the scroll bar are updated every frame, also while
		// waiting for OK.
		if (battle && _main_mode >= MAIN_BELT) {
			UpdateBeltTouchScroll();
		}
		// Runs every frame from the frame-in on, so the badges show their old BP and level before
		// counting.
		UpdateBadgeParts();
	}

	/// <summary>
	/// The counts. Battle: hit, time, BP gained, then each multiplier line (the time rank draws
	/// with its line), one every COUNT_STEP_WAIT frames, then the total BP counts up. The other
	/// results: the sleep's days one by one, the mini-game's wins and points, then the total.
	/// </summary>
	private bool UpdateCount(bool skip)
	{
		bool battle = (_resultType == ResultShare.eResultType.Battle);
		// A battle has seven lines, matching the cases of ShowCountLine, and a sleep has one per
		// day. The other results have none and go straight to the total.
		int lines = battle ? 7 : (_resultType == ResultShare.eResultType.Sleep) ? TempSleep.ResultDays : 0;
		if (_countStep < lines) {
			if (++_countWait >= COUNT_STEP_WAIT || skip) {
				_countWait = 0;
				do {
					ShowCountLine(_countStep++);
				} while (skip && _countStep < lines);
			}
			// The total starts only on the frame after the last line.
			return false;
		}

		if (_rep_totalBpNow < _rep_totalBpTrg) {
			if (_bpCountSE == null) {
				_bpCountSE = SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_gageslide);
			}
			// The step is the target over COUNT_BP_FRAMES, at least 1, so a total of 1234 rises 20
			// per frame and reaches it in 62 frames.
			int step = Mathf.Max(1, _rep_totalBpTrg / COUNT_BP_FRAMES);
			_rep_totalBpNow = skip ? _rep_totalBpTrg : Mathf.Min(_rep_totalBpNow + step, _rep_totalBpTrg);
		}
		ShowTotal();
		// If the total is already at its target, this returns true at once and no sound is
		// started.
		if (_rep_totalBpNow >= _rep_totalBpTrg) {
			if (_bpCountSE != null) {
				_bpCountSE.Stop();
				_bpCountSE = null;
			}
			return true;
		}
		return false;
	}

	private void ShowCountLine(int step)
	{
		if (_resultType == ResultShare.eResultType.Sleep) {
			// Each day's line shows the day number from 1 and that day's BP.
			_textSleepBp[step].Text = (step + 1) + "  +" + TempSleep.ResultDayBP[step];
			return;
		}
		ResultShare.ResultTemporaryBattle t = TempBattle;
		switch (step) {
		case 0: _textHit.Text = t.ResultHit.ToString(); break;
		// Seconds become minutes and two-digit seconds, so 125 shows "2:05".
		case 1: _textTime.Text = string.Format("{0}:{1:00}", (int)t.ResultTime / 60, (int)t.ResultTime % 60); break;
		case 2: _textGetBp.Text = t.ResultGetBP.ToString(); break;
		case 3: _textRound.Text = t.ResultRound.ToString(); _textRoundMag.Text = Mag(t.ResultRoundMag); break;
		case 4:
			// The rank is stored from 0 and shown from 1. The flag below lets the rank sprite
			// appear on its next Update.
			_textTimeRank.Text = (t.ResultTimeRank + 1).ToString();
			_textTimeRankMag.Text = Mag(t.ResultTimeRankMag);
			_rep_flg |= RESULT_FLG_RANK_DRAW;
			break;
		case 5: _textDamage.Text = t.ResultDamage.ToString(); _textDamageMag.Text = Mag(t.ResultDamageMag); break;
		case 6: _textSpecial.Text = t.ResultSpecial.Count.ToString(); _textSpecialMag.Text = Mag(t.ResultSpecialMag); break;
		}
	}

	private static string Mag(float mag)
	{
		// One decimal place, so 1.5 shows "x1.5" and 2 shows "x2.0".
		return "x" + mag.ToString("0.0");
	}

	private void ShowTotal()
	{
		string total = _rep_totalBpNow.ToString();
		if (_resultType == ResultShare.eResultType.Sleep) {
			_textSleepTotalBp.Text = total;
		} else if (_resultType == ResultShare.eResultType.MarbleSlash) {
			// For the mini-game, the wins, the game's BP and the item label are rewritten every
			// frame along with the counting total.
			_textMbs[0].Text = TempMarbleSlash.ResultWinCount.ToString();
			_textMbs[1].Text = TempMarbleSlash.ResultTotalBP.ToString();
			_textMbs[2].Text = MENU_RESULT_.GetMessage((int)MENU_RESULT_.MENU_RESULT_L.get_item_01);
			_textMbs[3].Text = total;
		} else {
			_textTotalBp.Text = total;
		}
	}

	/// <summary>The belt's entries come in one every BELT_ENTRY_WAIT frames, the list following the newest.</summary>
	private bool UpdateBeltEntry(bool skip)
	{
		if (!_beltStartFlag) {
			// Starting the wait at BELT_ENTRY_WAIT makes the first entry drop on the first frame.
			_beltStartFlag = true;
			_rep_flg |= RESULT_FLG_BELT_ENTRY;
			_pobj_cnt = BELT_ENTRY_WAIT;
		}
		// Without skip, at most one entry comes in per frame, because the counter goes back to 0.
		// With skip, all the remaining entries come in within one frame.
		while (_beltEntryCounter < _beltUpCounter && (skip || ++_pobj_cnt >= BELT_ENTRY_WAIT)) {
			_pobj_cnt = 0;
			int n = _beltEntryCounter++;
			// The scroll keeps the newest entry on the last visible row; entry number
			// BELT_DRAW_MAX sets the scroll to one row, 84.
			_scrollY = Mathf.Max(0, n + 1 - BELT_DRAW_MAX) * BeltRowH;
			_belt[n].Start(this, _belt[n].kind, _beltEntryIndex[n], n);
			SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_icondrop);
			_rep_flg |= RESULT_FLG_BELT_UP;
		}
		if (_beltEntryCounter < _beltUpCounter) {
			return false;
		}
		_rep_flg &= ~(RESULT_FLG_BELT_ENTRY | RESULT_FLG_BELT_UP);
		_rep_flg |= RESULT_FLG_BELT_STOP;
		_beltEntryEndFlag = true;
		// Touch scrolling is enabled only once every entry is in.
		_beltTouchScrollOkFlag = true;
		return true;
	}

	/// <summary>
	/// A drag on the belt scrolls it within its rows; the scroll bar shows where the rows stand
	/// while there are more than BELT_DRAW_MAX.
	/// </summary>
	private void UpdateBeltTouchScroll()
	{
		// The scroll can move until the last entry sits on the last visible row; it is 0 while
		// every entry fits.
		float scrollMax = Mathf.Max(0, _beltEntryCounter - BELT_DRAW_MAX) * BeltRowH;
		if (_beltTouchScrollOkFlag) {
			Rect area = calctouchoffset(new Rect(BeltPosX, ybaundary, BAR_DRAW_X + BAR_RANGE_W - BeltPosX, BELT_DRAW_MAX * BeltRowH));
			// A touch in the belt area starts a drag; the scroll and the touch Y at that moment
			// are kept as its reference.
			if (!_mItemListDrugF && mUITouch.isTouchOnRect(area)) {
				_mItemListDrugF = true;
				_mItemListTop = _scrollY;
				_mItemListTopBack = mUITouch.Position.y;
			}
			if (_mItemListDrugF) {
				if (mUITouch.State == UITouchControl.eTouchState.NONE) {
					_mItemListDrugF = false;
				} else {
					// The scroll follows the finger. Starting at 84 and dragging from y 300 to 250
					// gives an offset of 50 and a scroll of 134, which is then clamped to the
					// range.
					_mItemListDrugOfs = _mItemListTopBack - mUITouch.Position.y;
					float y = _mItemListTop + _mItemListDrugOfs;
					// Records whether the drag went past either end before the clamp.
					_mItemslideover = (y < 0.0f || y > scrollMax);
					y = Mathf.Clamp(y, 0.0f, scrollMax);
					if (y != _scrollY) {
						_mScrollDir = (y > _scrollY) ? 1 : -1;
						// The flick sound plays once per drag and is re-armed on a frame with no
						// drag.
						if (_flicksoundenable) {
							SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
							_flicksoundenable = false;
						}
					}
					_scrollY = y;
				}
			} else {
				_flicksoundenable = true;
			}
		}
		for (int i = 0; i < _beltEntryCounter; i++) {
			_belt[i].Update();
		}

		// The scroll bar: a body of the visible share of BAR_RANGE_H, at the scroll's share.
		bool bar = (_beltEntryCounter > BELT_DRAW_MAX);
		scrollbar_dest = bar ? 1.0f : 0.0f;
		// The bar's alpha moves toward its target at up to 1/scrollbar_time per second.
		float fade = Time.deltaTime / scrollbar_time;
		scrollbar_alpha += Mathf.Clamp(scrollbar_dest - scrollbar_alpha, -fade, fade);
		_barBeltMoveFlag = bar;
		_sprBarTop.Hide(!bar);
		_sprBarBtm.Hide(!bar);
		if (bar) {
			// The body takes the visible share of the track: with twice BELT_DRAW_MAX entries it
			// is half of BAR_RANGE_H.
			float body = BAR_RANGE_H * BELT_DRAW_MAX / _beltEntryCounter;
			// The body moves down the rest of the track in proportion to the scroll. scrollMax is
			// above 0 here, because the bar is shown only when there are more entries than fit.
			_barY = BAR_DRAW_Y + (BAR_RANGE_H - body) * (_scrollY / scrollMax);
			// The body's sprite is scaled from its BarPartsH height to the computed length.
			_sprBarBody.transform.localScale = new Vector3(1.0f, body / BarPartsH, 1.0f);
			SetPos(_sprBarBody, BAR_DRAW_X, _barY, BarPrio, false);
			_sprBarBody.Color = new Color(1.0f, 1.0f, 1.0f, scrollbar_alpha);
		} else {
			_sprBarBody.Hide(true);
		}
		// The drawing counts as done once the belt's entries are.
		_drawEntryEndFlag = _beltEntryEndFlag;
	}

	/// <summary>
	/// The badges count their BP together, with the flash; a level gained pops "level up" and
	/// its star; when all are counted, the badges that reached their maximum evolve one by one.
	/// </summary>
	private bool UpdateBadge(bool skip)
	{
		bool counting = false;
		// All slots count in the same frame, and each one that gains a level starts its level-up.
		for (int i = 0; i < SETPOS_MAX; i++) {
			if (_bdg[i].Count(skip)) {
				_lvup[i].Play();
			}
			counting |= !_bdg[i].IsCounted;
		}
		if (counting) {
			if (_bpCountSE == null) {
				_bpCountSE = SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_gageslide);
			}
			// The flash begins after _rep_flashWait frames. Its counter then steps 16 in a 512
			// cycle, and the alpha rises and falls: 240 gives 240, 256 gives 255, and 496 gives
			// 15.
			if (_rep_flashWait > 0) {
				_rep_flashWait--;
			} else {
				_rep_flashMode = 1;
				_rep_flashCnt = (_rep_flashCnt + 16) % 512;
				_rep_flashAlpha = (_rep_flashCnt < 256) ? _rep_flashCnt : 511 - _rep_flashCnt;
			}
			return false;
		}
		if (_bpCountSE != null) {
			_bpCountSE.Stop();
			_bpCountSE = null;
		}
		// Turning the flash off and zeroing the alpha hides every badge's flash in
		// UpdateBadgeParts.
		_rep_flashMode = 0;
		_rep_flashAlpha = 0;
		for (int i = 0; i < SETPOS_MAX; i++) {
			// The step waits for every level-up to finish rising, unless skip is set.
			if (_lvup[i].IsPlaying && !skip) {
				return false;
			}
		}
		// Evolutions play one slot at a time. A slot that returns true holds the later slots until
		// its evolution has ended.
		for (int i = 0; i < SETPOS_MAX; i++) {
			if (_evo[i].Update(_bdg[i], skip)) {
				return false;
			}
		}
		return true;
	}

	private void UpdateBadgeParts()
	{
		for (int i = 0; i < SETPOS_MAX; i++) {
			_bdgBp[i].Update(_bdg[i]);
			_bdgLv[i].Update(_bdg[i]);
			// A badge flashes only while the flash runs and its own BP is still counting.
			_flash[i].Update(_rep_flashMode != 0 && !_bdg[i].IsCounted);
			_lvup[i].Update();
			for (int j = 0; j < BDGSTAR_MAX; j++) {
				_star[i, j].Update(_bdg[i], j);
			}
		}
	}
}
