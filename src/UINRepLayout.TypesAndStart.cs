/*
 * Declares the nested data types used by this layout and sets up every sprite and text object it
 * draws. Param and NREPGBLPRM hold per-entry numbers, NRWORK holds the screen's work state, and
 * the private enums give names to sprite animations, help objects, help texts and parameter kinds.
 * animTask moves one sprite's offset each frame in one of two loops. Start picks scale values from
 * the camera width and text settings from the language, builds all objects from loaded prefabs,
 * runs S_Init, chooses the first displayable index and starts a fade-in whose end calls
 * FadeinDelegate.
 */
using System;
using UnityEngine;
public partial class UINRepLayout : MonoBehaviour
{
	public class Param
	{
		public int bp
		{
			get;
			set;
		}

		public int exp
		{
			get;
			set;
		}

		public int hitpnt
		{
			get;
			set;
		}

		public int atk
		{
			get;
			set;
		}

		public int regSla
		{
			get;
			set;
		}

		public int regPsy
		{
			get;
			set;
		}

		public int[] item
		{
			get;
			set;
		}

		public int[] drop
		{
			get;
			set;
		}

		/// <summary>
		/// Fills the stored properties from their matching arguments. item and drop each get a new
		/// four-slot array, filled in order from iitem0–iitem3 and idrop0–idrop3.
		/// </summary>
		public Param(string ilabel, string iversion, string iname, int isizw, int isizh, int icolw, int icolh, int imarkx, int imarky, int ibp, int iexp, int ihitpnt, int iatk, int adef, int iregsla, int iregpsy, int ithrow, int icatch, int iblow, int islip, int istun, int iatkdown, int idefdown, int iforward, int iback, int iboss, int itaboo, int ioneside, int ibothside, int iweight, int iheight, int ibound, int idmgcnt, int frq, int ifrqrnd, int ifrqatk, int iagi, int iagirnd, int iagiatk, int itime, int iscore, int iitem0, int iitem1, int iitem2, int iitem3, int idrop0, int idrop1, int idrop2, int idrop3)
		{
			this.item = new int[4];
			this.drop = new int[4];
			this.bp = ibp;
			this.exp = iexp;
			this.hitpnt = ihitpnt;
			this.atk = iatk;
			this.regSla = iregsla;
			this.regPsy = iregpsy;
			this.item[0] = iitem0;
			this.item[1] = iitem1;
			this.item[2] = iitem2;
			this.item[3] = iitem3;
			this.drop[0] = idrop0;
			this.drop[1] = idrop1;
			this.drop[2] = idrop2;
			this.drop[3] = idrop3;
		}
	}

	/// <summary>
	/// Work state for the screen. Start sets nrID to the first index from 0 to 95 that can be
	/// shown, or to -1 when none can.
	/// </summary>
	private class NRWORK
	{
		public bool isEnd
		{
			get;
			set;
		}

		public bool isHelp
		{
			get;
			set;
		}

		public short helpPage
		{
			get;
			set;
		}

		public short curLuck
		{
			get;
			set;
		}

		public short sealIdx
		{
			get;
			set;
		}

		public short nrID
		{
			get;
			set;
		}

		public short wait
		{
			get;
			set;
		}
	}

	public enum NREPLUCKCUR_ : int
	{
		LUCK,
		DEF
	}

	private class NREPGBLPRM
	{
		public short lv
		{
			get;
			set;
		}

		public short drp
		{
			get;
			set;
		}

		public short num
		{
			get;
			set;
		}

		public float besttime
		{
			get;
			set;
		}

		/// <summary>
		/// Resets all four values to zero, so lv, drp, num and besttime read as empty.
		/// </summary>
		public void SetNulldata()
		{
			this.lv = 0;
			this.drp = 0;
			this.num = 0;
			this.besttime = 0f;
		}
	}

	public enum SEQCHANGE_ : int
	{
		NULL,
		MENUTOP,
		FIELD
	}

	private enum ANIM_
	{
		ComBackOff,
		ComBackOn,
		ComHelpOff,
		ComHelpOn,
		ComLeftTouch,
		ComRightTouch,
		ComScrollbar0,
		ComScrollbar1,
		ComScrollbar2,
		ComStar,
		ItmRightOff,
		ItmRightOn,
		NoiBaseB,
		NoiBaseB2,
		NoiBasePara,
		NoiDefOff,
		NoiDefOn,
		NoiDroOff,
		NoiDroOn,
		NoiIndicatorP00,
		NoiIndicatorP01,
		NoiLeftOff,
		NoiLeftOn,
		NoiWinDetail00,
		NoiWinDetail01,
		BlackMask,
		NoiBaseB3,
		SealBase,
		ComCursor00,
		ComCursor01,
		ComCursor02,
		ComCursor03,
		ComHelpOffE,
		ComHelpOnE,
		NoiBaseParaE,
		NoiDefOffE,
		NoiDefOnE,
		NoiDroOffE,
		NoiDroOnE,
		NoiWinDetail00E,
		NoiWinDetail01E
	}

	private enum ANIMB_
	{
		NoiBaseF
	}

	private enum HELPOBJ_
	{
		WINDOW,
		CLOSEBTN,
		LEFTBTN,
		RIGHTBTN,
		PAGEBTN2,
		FRAMETOP,
		FRAMEMID,
		FRAMEBTM,
		TOPBTN,
		MAX
	}

	private enum HELPTEXT_
	{
		TITLE,
		PAGE,
		COMMNENT,
		BTN2TITLE,
		MAX
	}

	private enum PKIND_
	{
		HP,
		ATK,
		GSLH,
		GPSY,
		BP,
		EXP,
		LV,
		NUM
	}

	private enum ANIMHLP_
	{
		HelpBase,
		HelpLeftLck,
		HelpLeftOff,
		HelpLeftOn,
		HelpRightLck,
		HelpRightOff,
		HelpRightOn,
		HelpTopLck,
		HelpTopOff,
		HelpTopOn,
		HelpPlateOff,
		HelpPlateOn,
		HelpCloseOff,
		HelpCloseOn,
		HelpWinBtm,
		HelpWinMid,
		HelpWinTop,
		HelpTopLckE,
		HelpTopOffE,
		HelpTopOnE
	}

	/// <summary>
	/// Moves one sprite's offset around a base position saved at Entry. Mode 0 is a repeating arc
	/// hop and mode 1 is a side-to-side shake. Any other mode, including the -1 set by the
	/// constructor and Term, leaves the sprite alone.
	/// </summary>
	private class animTask
	{
		private const float movew = 32f;

		/// <summary>
		/// The screen's main frame distance, which the hop's x subtracts.
		/// </summary>
		private const float mainframe_distance = 16f;

		/// <summary>
		/// The sprite this task moves; set by Entry and tested for liveness in Term.
		/// </summary>
		private PackedSprite spr;

		/// <summary>
		/// Progress of the current phase. Mode 0 runs it from 0 to 32; mode 1 runs it from 0 to
		/// about 2.
		/// </summary>
		private float animcount;

		private int animnumber;

		private int animstate;

		/// <summary>
		/// In mode 0 this is 0 only until the first update, then 1. In mode 1 it is the shake side,
		/// -1 or +1, and it flips after each swing.
		/// </summary>
		private int animdir;

		/// <summary>
		/// Base offset read from the sprite at Entry; each update builds on it and Term restores
		/// it.
		/// </summary>
		private Vector3 offset;

		public animTask()
		{
			this.animnumber = -1;
		}

		/// <summary>
		/// Starting the task resets the phase and count. For ids 0 and 1 it also saves the sprite's
		/// current offset as the base. Mode 1 picks its first shake side at random: Range(0, 2)
		/// gives 0 or 1, and 0 becomes -1.
		/// </summary>
		public void Entry(PackedSprite inspr, int iid)
		{
			this.spr = inspr;
			this.animnumber = iid;
			this.animstate = 0;
			this.animcount = 0f;
			switch (iid)
			{
			case 0:
				this.animdir = 0;
				this.offset = this.spr.offset;
				break;
			case 1:
				this.animdir = UnityEngine.Random.Range(0, 2);
				if (this.animdir == 0)
				{
					this.animdir = -1;
				}
				this.offset = this.spr.offset;
				break;
			}
		}

		/// <summary>
		/// Clearing animnumber makes update idle. Putting the saved offset back undoes any hop or
		/// shake, but only while the sprite object still exists.
		/// </summary>
		public void Term()
		{
			this.animnumber = -1;
			if (this.spr)
			{
				this.spr.SetOffset(this.offset);
			}
		}

		public void update()
		{
			switch (this.animnumber)
			{
			// Mode 0: the first update after Entry only sets animdir to 1, so movement starts one
			// frame later.
			case 0:
				switch (this.animstate)
				{
				case 0:
					if (this.animdir == 0)
					{
						this.animdir = 1;
					}
					else
					{
						// Rising phase at 160 units per second reaches 32 in 0.2 s. x runs from
						// base-16 to base+16, and y follows a sine arc with an 8-unit peak at
						// count 16.
						this.animcount += Time.deltaTime * 160f;
						if (this.animcount >= 32f)
						{
							this.animstate = 1;
							this.animcount = 32f;
						}
						this.spr.SetOffset(new Vector3(this.offset.x + this.animcount - mainframe_distance, this.offset.y + Mathf.Sin(3.14159274f * (this.animcount / 32f)) * 8f, this.offset.z));
					}
					break;
				case 1:
					// Falling phase at 40 units per second takes 0.8 s with a 60-unit arc. At
					// count 16, for example, y is base+60 and x is base. Both phases give y = base
					// at counts 0 and 32, so the switch between them does not jump. The loop then
					// goes back to the rising phase.
					this.animcount -= Time.deltaTime * 40f;
					if (this.animcount <= 0f)
					{
						this.animcount = 0f;
						this.animstate = 0;
					}
					this.spr.SetOffset(new Vector3(this.offset.x + this.animcount - mainframe_distance, this.offset.y + Mathf.Sin(3.14159274f * (this.animcount / 32f)) * 60f, this.offset.z));
					break;
				}
				break;
			case 1:
				switch (this.animstate)
				{
				case 0:
					// Mode 1: the count rises at 20 per second for about 0.1 s, then falls back to
					// 0, and the shake side flips. x ends up moving about 2 units to one side,
					// then the other. The rise is not clamped, so it can pass 2 by one frame's
					// step.
					this.animcount += Time.deltaTime * 20f;
					if (this.animcount >= 2f)
					{
						this.animstate = 1;
					}
					break;
				case 1:
					this.animcount -= Time.deltaTime * 20f;
					if (this.animcount <= 0f)
					{
						this.animcount = 0f;
						this.animdir = -this.animdir;
						this.animstate = 0;
					}
					break;
				}
				this.spr.SetOffset(new Vector3(this.offset.x + this.animcount * (float)this.animdir, this.offset.y, this.offset.z));
				break;
			case -1:
				break;
			default:
				break;
			}
		}
	}

	private void Start()
	{
		this.mUITouch.Start();
		this.mUITouch.SetFlicLimitX(45f);
		this.mUITouch.SetFlicLimitY(65f);
		// A camera at least 1024 pixels wide uses a 1.125 touch scale. That gives base width 1280,
		// scale W and H of 1.333 each, a Y offset of (960-853.33)/2 = 53.33 and text size 42.5.
		// Narrower cameras use 1440 with a scale of 1.5 and no offset; for Japanese, textsize
		// keeps the value it already had.
		Camera getCamera = CalcCamera.GetCamera;
		if (getCamera.pixelWidth >= 1024f)
		{
			this.mYtouchscale = 1.125f;
			this.mBasewidth = 1440f / this.mYtouchscale;
			this.mBaseheight = 960f;
			this.mBaseScaleW = this.mBasewidth / 960f;
			this.mBaseScaleH = this.mBaseheight / 640f / this.mYtouchscale;
			this.mItemBaseScaleW = 1f;
			this.mItemBaseScaleH = 1f;
			this.mBaseOffsetY = (960f - 960f / this.mYtouchscale) / 2f;
			this.textsize = 42.5f;
		}
		else
		{
			this.mYtouchscale = 1f;
			this.mBasewidth = 1440f;
			this.mBaseheight = 960f;
			this.mBaseScaleW = this.mBasewidth / 960f;
			this.mBaseScaleH = this.mBaseheight / 640f;
			this.mItemBaseScaleW = 1f;
			this.mItemBaseScaleH = 1f;
			this.mBaseOffsetY = 0f;
		}
		this.isJP = (Global.LanguageType == Global.eLanguageType.JA);
		// It is reset here on every Start. Otherwise a previous
		// non-Japanese run would leave a 4-unit text shift in place.
		this.langtextofsy = 0f;
		// Other languages get a smaller text size and a 4-unit text shift. Their text area width
		// is multiplied by mBaseScaleW, for example ×1.5 on the narrower camera.
		if (!this.isJP)
		{
			if (getCamera.pixelWidth >= 1024f)
			{
				this.textsize = 33.75f;
			}
			else
			{
				this.textsize = 38f;
			}
			this.langtextofsy = 4f;
			this.mTextAreaWidth *= this.mBaseScaleW;
		}
		PackedSprite packedSprite = PackedSprite.LoadFromResource("Prefabs/UI/UI_NRep/NRep");
		PackedSprite packedSprite2 = PackedSprite.LoadFromResource("Prefabs/UI/UI_NRep/NIcon");
		// The orthographic size of the DebugCamera object is changed only when the wider-camera
		// scale is in use.
		if (this.mYtouchscale != 1f)
		{
			GameObject gameObject = GameObject.Find("DebugCamera");
			Camera camera = gameObject.GetComponent("Camera") as Camera;
			camera.orthographicSize = 512f;
		}
		// The base frame uses a separate prefab for Japanese and for other languages. Its fixed
		// position does not go through calcoffset.
		this.basef_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource(this.isJP ? "Prefabs/UI/UI_NRep/NRepBase" : "Prefabs/UI/UI_NRep/NRepBaseE"));
		this.basef_spr.CalcCamera = CalcCamera.GetCamera;
		this.basef_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		this.basef_spr.transform.position = new Vector3(0f, 0f, 18f);
		this.basef_spr.PlayAnim(0);
		this.basef_spr.Hide(false);
		this.backbtn_spr = PackedSprite.Instantiate(packedSprite);
		this.backbtn_spr.CalcCamera = CalcCamera.GetCamera;
		// Positions are given in layout units and converted by calcoffset. Buttons sit at z 15,
		// while plates and backgrounds use 18.99 to 20.
		this.backbtn_spr.transform.position = this.calcoffset(new Vector3(838f, 4f, 15f));
		this.backbtn_spr.PlayAnim(0);
		this.backbtn_spr.Hide(false);
		// Creates 28 item icons from the NIcon prefab, each with a base sprite that plays
		// animation 27 (the position of SealBase in ANIM_). All of them start hidden.
		for (int i = 0; i < 28; i++)
		{
			this.item_spr[i] = PackedSprite.Instantiate(packedSprite2);
			this.item_spr[i].CalcCamera = CalcCamera.GetCamera;
			this.item_spr[i].Hide(true);
			this.itembase_spr[i] = PackedSprite.Instantiate(packedSprite);
			this.itembase_spr[i].CalcCamera = CalcCamera.GetCamera;
			this.itembase_spr[i].PlayAnim(27);
			this.itembase_spr[i].Hide(true);
		}
		// Creates 112 star sprites with animation 9 (ComStar in ANIM_), all hidden until used.
		for (int j = 0; j < 112; j++)
		{
			this.star_spr[j] = PackedSprite.Instantiate(packedSprite);
			this.star_spr[j].CalcCamera = CalcCamera.GetCamera;
			this.star_spr[j].PlayAnim(9);
			this.star_spr[j].Hide(true);
		}
		this.dropratebtn_spr = PackedSprite.Instantiate(packedSprite);
		this.dropratebtn_spr.CalcCamera = CalcCamera.GetCamera;
		// The non-Japanese animation is always the Japanese one plus 20, matching the E-suffixed
		// members of ANIM_. For example, 17 is NoiDroOff and 37 is NoiDroOffE.
		this.dropratebtn_spr.PlayAnim(this.isJP ? 17 : 37);
		this.dropratebtn_spr.transform.position = this.calcoffset(new Vector3(242f, 406f, 15f));
		this.dropratebtn_spr.Hide(true);
		this.defaultbtn_spr = PackedSprite.Instantiate(packedSprite);
		this.defaultbtn_spr.CalcCamera = CalcCamera.GetCamera;
		this.defaultbtn_spr.PlayAnim(this.isJP ? 15 : 35);
		this.defaultbtn_spr.transform.position = this.calcoffset(new Vector3(394f, 406f, 15f));
		this.defaultbtn_spr.Hide(true);
		this.arrow_l_spr = PackedSprite.Instantiate(packedSprite);
		this.arrow_l_spr.CalcCamera = CalcCamera.GetCamera;
		this.arrow_l_spr.transform.position = this.calcoffset(new Vector3(0f, 592f, 15f));
		this.arrow_l_spr.PlayAnim(21);
		this.arrow_l_spr.Hide(false);
		this.arrow_r_spr = PackedSprite.Instantiate(packedSprite);
		this.arrow_r_spr.CalcCamera = CalcCamera.GetCamera;
		this.arrow_r_spr.PlayAnim(10);
		this.arrow_r_spr.transform.position = this.calcoffset(new Vector3(456f, 592f, 15f));
		this.arrow_r_spr.Hide(false);
		this.detail_ind_spr = PackedSprite.Instantiate(packedSprite);
		this.detail_ind_spr.CalcCamera = CalcCamera.GetCamera;
		this.detail_ind_spr.PlayAnim(19);
		this.detail_ind_spr.transform.position = this.calcoffset(new Vector3(232f, 600f, 15f));
		this.detail_ind_spr.Hide(false);
		// Creates the two detail page sprites hidden and with no animation chosen.
		for (int k = 0; k < 2; k++)
		{
			this.detailpage_spr[k] = PackedSprite.Instantiate(packedSprite);
			this.detailpage_spr[k].CalcCamera = CalcCamera.GetCamera;
			this.detailpage_spr[k].Hide(true);
		}
		this.itemplate_spr = PackedSprite.Instantiate(packedSprite);
		this.itemplate_spr.CalcCamera = CalcCamera.GetCamera;
		this.itemplate_spr.PlayAnim(12);
		this.itemplate_spr.transform.position = this.calcoffset(new Vector3(548f, 80f, 18.99f));
		this.itemplate_spr.Hide(false);
		this.detailplate_spr = PackedSprite.Instantiate(packedSprite);
		this.detailplate_spr.CalcCamera = CalcCamera.GetCamera;
		this.detailplate_spr.PlayAnim(13);
		this.detailplate_spr.transform.position = this.calcoffset(new Vector3(0f, 398f, 20f));
		this.detailplate_spr.Hide(false);
		this.paraplate_spr = PackedSprite.Instantiate(packedSprite);
		this.paraplate_spr.CalcCamera = CalcCamera.GetCamera;
		this.paraplate_spr.PlayAnim(this.isJP ? 14 : 34);
		this.paraplate_spr.transform.position = this.calcoffset(new Vector3(338f, 116f, 15f));
		this.paraplate_spr.Hide(false);
		this.ltouch_spr = PackedSprite.Instantiate(packedSprite);
		this.ltouch_spr.CalcCamera = CalcCamera.GetCamera;
		this.ltouch_spr.PlayAnim(4);
		this.ltouch_spr.transform.position = this.calcoffset(new Vector3(64f, 492f, 14f));
		this.ltouch_spr.Hide(true);
		this.rtouch_spr = PackedSprite.Instantiate(packedSprite);
		this.rtouch_spr.CalcCamera = CalcCamera.GetCamera;
		this.rtouch_spr.PlayAnim(5);
		this.rtouch_spr.transform.position = this.calcoffset(new Vector3(438f, 492f, 14f));
		this.rtouch_spr.Hide(true);
		this.noizebase_spr = PackedSprite.Instantiate(packedSprite);
		this.noizebase_spr.CalcCamera = CalcCamera.GetCamera;
		this.noizebase_spr.PlayAnim(26);
		this.noizebase_spr.transform.position = this.calcoffset(new Vector3(2f, 112f, 20f));
		this.noizebase_spr.transform.localScale = new Vector3(this.mItemBaseScaleW, this.mItemBaseScaleH, 1f);
		this.noizebase_spr.Hide(false);
		this.scrbar_spr = PackedSprite.Instantiate(packedSprite);
		this.scrbar_spr.CalcCamera = CalcCamera.GetCamera;
		this.scrbar_spr.PlayAnim(7);
		this.scrbar_spr.Hide(true);
		this.scrtop_spr = PackedSprite.Instantiate(packedSprite);
		this.scrtop_spr.CalcCamera = CalcCamera.GetCamera;
		this.scrtop_spr.PlayAnim(6);
		this.scrtop_spr.Hide(true);
		this.scrbtm_spr = PackedSprite.Instantiate(packedSprite);
		this.scrbtm_spr.CalcCamera = CalcCamera.GetCamera;
		this.scrbtm_spr.PlayAnim(8);
		this.scrbtm_spr.Hide(true);
		this.helpbtn_spr = PackedSprite.Instantiate(packedSprite);
		this.helpbtn_spr.CalcCamera = CalcCamera.GetCamera;
		this.helpbtn_spr.PlayAnim(this.isJP ? 2 : 32);
		this.helpbtn_spr.transform.position = this.calcoffset(new Vector3(728f, 4f, 15f));
		this.helpbtn_spr.transform.localScale = new Vector3(this.mItemBaseScaleW, this.mItemBaseScaleH, 1f);
		this.helpbtn_spr.Hide(false);
		// Animations 28 to 31 are ComCursor00 to ComCursor03, one for each of the four cursor
		// sprites.
		int[] array = new int[]
		{
			28,
			29,
			30,
			31
		};
		for (int l = 0; l < 4; l++)
		{
			this.CursorSpr[l] = PackedSprite.Instantiate(packedSprite);
			this.CursorSpr[l].CalcCamera = CalcCamera.GetCamera;
			this.CursorSpr[l].PlayAnim(array[l]);
			this.CursorSpr[l].Hide(true);
		}
		// Every text object is created through getInstantiate and given the text size chosen
		// above.
		this.numbertext = this.getInstantiate();
		this.numbertext.CalcCamera = CalcCamera.GetCamera;
		this.numbertext.SetCharacterSize(this.textsize);
		this.numbertext.Hide(true);
		this.nametext = this.getInstantiate();
		this.nametext.CalcCamera = CalcCamera.GetCamera;
		this.nametext.SetCharacterSize(this.textsize);
		this.nametext.SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
		this.nametext.SetAlignment(SpriteText.Alignment_Type.Center);
		this.nametext.Hide(true);
		this.infotext = this.getInstantiate();
		this.infotext.CalcCamera = CalcCamera.GetCamera;
		this.infotext.SetCharacterSize(this.textsize);
		this.infotext.Hide(true);
		// Only non-Japanese text wraps, at the scaled text area width.
		if (!this.isJP)
		{
			this.infotext.maxWidth = this.mTextAreaWidth;
		}
		// Eight parameter texts, one for each PKIND_ value before NUM.
		for (int m = 0; m < 8; m++)
		{
			this.paramtext[m] = this.getInstantiate();
			this.paramtext[m].CalcCamera = CalcCamera.GetCamera;
			this.paramtext[m].SetCharacterSize(this.textsize);
			this.paramtext[m].Hide(true);
		}
		// Four rows, each with an item text and a right-aligned percentage text.
		for (int n = 0; n < 4; n++)
		{
			this.getitemtext[n] = this.getInstantiate();
			this.getitemtext[n].CalcCamera = CalcCamera.GetCamera;
			this.getitemtext[n].SetCharacterSize(this.textsize);
			this.getitemtext[n].Hide(true);
			this.persenttext[n] = this.getInstantiate();
			this.persenttext[n].CalcCamera = CalcCamera.GetCamera;
			this.persenttext[n].SetCharacterSize(this.textsize);
			this.persenttext[n].SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
			this.persenttext[n].SetAlignment(SpriteText.Alignment_Type.Right);
			this.persenttext[n].Hide(true);
		}
		this.dropratetext = this.getInstantiate();
		this.dropratetext.CalcCamera = CalcCamera.GetCamera;
		this.dropratetext.SetCharacterSize(this.textsize);
		this.dropratetext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
		this.dropratetext.SetAlignment(SpriteText.Alignment_Type.Right);
		this.dropratetext.Hide(true);
		// Full-screen grey plate at z 14.99, just past the buttons' 15. The TEXTURE_OFFSET anchor
		// and the large scale stretch it over the view.
		this.hide_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Item/UI_Plate"));
		this.hide_spr.CalcCamera = CalcCamera.GetCamera;
		this.hide_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
		this.hide_spr.transform.localScale = new Vector3(85.375f, 96.0625f, 1f);
		this.hide_spr.transform.position = new Vector3(0f, 0f, 14.99f);
		this.hide_spr.PlayAnim(20);
		this.hide_spr.SetColor(new Color(0.5f, 0.5f, 0.5f, 1f));
		this.hide_spr.Hide(true);
		// Nine help window parts (HELPOBJ_.MAX) and four help texts (HELPTEXT_.MAX). These are
		// switched off by deactivating their GameObjects, not by calling Hide.
		for (int num = 0; num < 9; num++)
		{
			this.helpwin_spr[num] = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Mingle/UI_MingleHelp"));
			this.helpwin_spr[num].CalcCamera = CalcCamera.GetCamera;
			this.helpwin_spr[num].gameObject.active = false;
		}
		for (int num2 = 0; num2 < 4; num2++)
		{
			this.helpwintext[num2] = this.getInstantiate();
			this.helpwintext[num2].CalcCamera = CalcCamera.GetCamera;
			this.helpwintext[num2].SetCharacterSize(this.textsize);
			this.helpwintext[num2].gameObject.active = false;
		}
		this.besttimetext = this.getInstantiate();
		this.besttimetext.CalcCamera = CalcCamera.GetCamera;
		this.besttimetext.SetCharacterSize(this.textsize);
		this.besttimetext.SetAnchor(SpriteText.Anchor_Pos.Upper_Right);
		this.besttimetext.SetAlignment(SpriteText.Alignment_Type.Right);
		this.besttimetext.Hide(true);
		this.S_Init();
		// Runs after S_Init and scans indices 0 to 95 for the first one that NRShare_IsDisableDisp
		// does not reject.
		int num3;
		for (num3 = 0; num3 < 96; num3++)
		{
			if (!this.NRShare_IsDisableDisp(num3))
			{
				break;
			}
		}
		if (num3 < 96)
		{
			this.Nr_Work.nrID = (short)num3;
		}
		else
		{
			this.Nr_Work.nrID = -1;
		}
		// A new task starts with animnumber -1, so its update does nothing until Entry is called.
		this.AnimTask = new UINRepLayout.animTask();
		// Starts a 0.2 s fade to white at zero alpha; FadeinDelegate is called when it ends.
		Global.CameraFade.StartFade(new Color(1f, 1f, 1f, 0f), 0.2f, new CameraFade.FadeEndDelegate(this.FadeinDelegate));
		// Clearing the prefab references lets UnloadUnusedAssets release the loaded NRep and NIcon
		// prefabs. The instantiated copies stay in the scene.
		packedSprite = null;
		packedSprite2 = null;
		Resources.UnloadUnusedAssets();
	}

	private void Terminate()
	{
	}

	/// <summary>
	/// Releases the five MENU_ text tables by calling Destroy on each.
	/// </summary>
	private void TextTerminate()
	{
		MENU_BDGNAME_.Destroy();
		MENU_NOIZEVAL_.Destroy();
		MENU_NOIZENAME_.Destroy();
		MENU_NOIZEHELP_.Destroy();
		MENU_HELPMESS_.Destroy();
	}
}
