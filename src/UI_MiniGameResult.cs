/*
 * Sets screen-layout scale values from the camera width and the language in Start, then on each
 * Update runs one OtosuMenuObj sequence chosen by MiscParam's menu kind. It also defines a
 * step-driven process framework. PrcMgr keeps a stack of PrcLayer slots, each holding a PRCSEQ
 * table of step functions. Its Main repeatedly calls the current layer's step function while that
 * returns PRC_RETRY, and NextStep advances the step index. PrcMaster holds a fixed number of
 * PrcMgr registrations and drops any whose Main reports false. The static prc_ helpers have the
 * step-function signature and give the tables ready-made wait, advance, end and loop steps.
 */
using UnityEngine;
using System;

public partial class UI_MiniGameResult : MonoBehaviour {
	/// <summary>
	/// Start sets this to true when the camera is at least 1024 pixels wide; Start never sets it
	/// back to false.
	/// </summary>
	private static bool isiPad = false;
	/*  Touch    */
	private static UITouchControl mUITouch = new UITouchControl();

	/// <summary>
	/// Awake fills all four slots through TestFontSprite.iOSFontInit(32).
	/// </summary>
	private static GameObject[] playername_text = new GameObject[4];
	/// <summary>
	/// Start overwrites this for every case except a narrow Japanese screen: 42.5 for wide
	/// Japanese, 33.75 for wide non-Japanese, 38 for narrow non-Japanese. A narrow Japanese screen
	/// keeps 48, or whatever an earlier Start left, because the field is static.
	/// </summary>
	private static float textsize = 48.0f;

	/*  Const Value  */
	private const float enofsy = 2.0f;
	private const float jpofsy = 0.0f;
	//
	public const int PROC_MAXDPTH = 15;         /* PRCMGR Max Depth                 */
	/// <summary>
	/// Length of the Main table made by the default PRCSEQ constructor, and the inner loop count in
	/// PrcMgr.SwitchObj.
	/// </summary>
	public const int PROC_MAXBOOT = 10;         /* PRCMGR JUMP Max Depth            */
    public const int PRCMASTER_MAX = 50;		/* PRCMASTER Max Num                */

	/* Match data. */
	public const int PARENT_LIFE_TIME  = 180;		/* Life Timer Parent.                 */
	/// <summary>
	/// Sizes the parent_list and show_parent_list arrays built in the OtosuMenuObj constructor.
	/// </summary>
	public const int OTOSU_PARENT_MAX = 6;	/* Max Num Parent.                  */
    /// <summary>
    /// Sizes the per-member arrays in OtosuMenuObj and the nick_name and mac_address arrays of
    /// OM_MemberDataPacketParent.
    /// </summary>
    public const int OTOSU_MEMBER_MAX  = 4;		/* Max Num Member.                  */

    /* Message Const. */
    public const int BP_MAX = 9999;				/* Max BulletPoint.                 */
	public const int OTOSUMENU_STARTWAIT_TIMEOUT = 10;

	public const ushort GSD_PEN_TOUCH  = 0x0001;		/* Pen Touch                        */

	/* User env */
	private static float mBasewidth;
	/// <summary>
	/// These layout values are written only by Start and read by calcoffset and calctouchoffset, so
	/// both give meaningful results only after Start has run.
	/// </summary>
	private static float mBaseheight;
	private static float mBaseScaleW;
	private static float mBaseScaleH;
	private static float mBaseOffsetY;
	public static float mYtouchscale;
	private static bool isJP;
	private static float langtextofsy;

	/*  Sprite Warm0  */
	public SpriteText textbase;
	public SpriteText textbaseE;
    public static SpriteText tbase;
	public static SpriteText tbaseE;

	/// <summary>
	/// Both packet holders are created fresh in Start.
	/// </summary>
	private static UI_MiniGameResult.OM_MemberDataPacketParent  member_data_packet_parent;
    private static UI_MiniGameResult.OM_MemberDataPacketChild   member_data_packet_child;
    /// <summary>
    /// Created in Start and returned by GetOtosuMemData, which gives null before Start has run.
    /// </summary>
    private static UI_MiniGameResult.OtosuMemData               g_OtosuMemData;

	/// <summary>
	/// Created in Start; Update calls one of its Seq_ methods each frame.
	/// </summary>
	private OtosuMenuObj RM_WORK;

	/*                                Method.                                */

	/****************************************/
	/* @brief       prc_NRM_Wait10frame_i   */
	/* @attention   Waiting. 10frame        */
	/* @param       imgr                    */
	/* @return      none                    */
	/****************************************/
	public static RETPRC prc_NRM_Wait10frame_i(PrcMgr imgr)
	{
		// Sets the countdown that prc_NRM_Wait consumes when it is the next entry in the table.
		// Ten decrements there give ten PRC_CONTINUE frames before the wait step advances.
		imgr.lmgr_wkU16a = 10;
		imgr.NextStep();
		
		// PRC_RETRY makes PrcMgr.Main run the new step in the same call instead of waiting for the
		// next Main call.
		return(RETPRC.PRC_RETRY);
	}


	/****************************************/
	/* @brief       prc_NRM_Wait            */
	/* @attention   Normal Wait             */
	/* @param       imgr                    */
	/* @return      none                    */
	/****************************************/
	public static RETPRC prc_NRM_Wait(PrcMgr imgr)
	{
		// Counter trace starting at 10: calls one to ten each decrement and return PRC_CONTINUE,
		// leaving 0. The eleventh call advances. A counter already at 0 advances on the first
		// call.
		if (imgr.lmgr_wkU16a > 0) {
			imgr.lmgr_wkU16a--;
			return(RETPRC.PRC_CONTINUE);
		}

		imgr.NextStep();

		// Retrying runs the following step at once, in the same PrcMgr.Main call.
		return(RETPRC.PRC_RETRY);
	}


	/****************************************/
	/* @brief       prc_BREAK               */
	/* @attention   Next Step               */
	/* @param       imgr                    */
	/* @return      none                    */
	/****************************************/
	public static RETPRC prc_BREAK(PrcMgr imgr)
	{
		// Unlike the wait steps, this returns PRC_CONTINUE after advancing, so the next step first
		// runs on the following Main call.
		imgr.NextStep();
		
		return(RETPRC.PRC_CONTINUE);
	}


	/****************************************/
	/* @brief       prc_END                 */
	/* @attention   End Step                */
	/* @param       imgr                    */
	/* @return      none                    */
	/****************************************/
	public static RETPRC prc_END(PrcMgr imgr)
	{
		// PrcMgr.Main treats PRC_END as the end of the current layer. It runs the layer's Term and
		// drops to the layer below, or reports false at depth 0.
		return(RETPRC.PRC_END);
	}


	/****************************************/
	/* @brief       prc_LOOP                */
	/* @attention   Loop                    */
	/* @param       imgr                    */
	/* @return      none                    */
	/****************************************/
	public static RETPRC prc_LOOP(PrcMgr imgr)
	{
		// Stays on the same step and returns PRC_CONTINUE on every call. The sequence only leaves
		// it when other code changes the layer, the table or the step.
		return(RETPRC.PRC_CONTINUE);
	}

	
	/****************************************/
	/* @brief       GetOtosuMemData         */
	/* @attention   Get MemData             */
	/* @param       none                    */
	/* @return      g_OtosuMemData          */
	/****************************************/
	public OtosuMemData GetOtosuMemData()
	{
		// The field is static, so every instance returns the same object.
		return(g_OtosuMemData);
	}
	


	/****************************************/
	/* @brief       calcoffset              */
	/* @attention   Calculate offset.       */
	/* @param       inpos                   */
	/* @return      Vector3.                */
	/****************************************/
	static Vector3 calcoffset(Vector3 inpos)
	{
		// Maps a position on a 960x640 layout to centred coordinates with Y flipped; z passes
		// through unchanged. On a narrow screen the scales are 1.5, so x 0 gives -720, x 960 gives
		// 720, y 0 gives 480 and y 640 gives -480. On a wide screen mBasewidth is 1280, both
		// scales are about 1.333 and mBaseOffsetY is about 53.33. Then x 960 gives 640, y 0 gives
		// about 426.67 and y 640 gives about -426.67.
		float dstoffsetx = (inpos.x * mBaseScaleW) - (mBasewidth / 2);
		float dstoffsety = (mBaseheight / 2) - mBaseOffsetY - (inpos.y * mBaseScaleH);
		float dstoffsetz = inpos.z;

		Vector3 offset = new Vector3(
			dstoffsetx,
			dstoffsety,
			dstoffsetz);
		
		return(offset);
	}

	/// <summary>
	/// With mYtouchscale exactly 1 (the narrow case from Start) the rectangle is returned
	/// unchanged. Otherwise it is shrunk around the point (480, 320). Example: x 0 gives 30, x 960
	/// gives 930, y 0 gives about 53.33, y 640 gives about 586.67, and a width of 960 becomes 900.
	/// </summary>
	static Rect calctouchoffset(Rect inRect)
	{
		Rect outRect = new Rect();
		if (mYtouchscale == 1.0f) {
			outRect.x = inRect.x;
			outRect.y = inRect.y;
			outRect.width = inRect.width;
			outRect.height = inRect.height;
		} else {
			float scaleW = 0.9375f;
			float scaleH = 0.8333333f;
			outRect.x = ((inRect.x - 480.0f) * scaleW) + 480.0f;
			outRect.y = ((inRect.y - 320.0f) * scaleH) + 320.0f;
			outRect.width = inRect.width * scaleW;
			outRect.height = inRect.height * scaleH;
		}
		return(outRect);
	}

	/// <summary>
	/// Clones tbase for Japanese and tbaseE for every other language. Both statics are set in
	/// Awake, so this needs Awake to have run first.
	/// </summary>
	private static SpriteText getInstantiate()
	{
		SpriteText _text = null;
		if(Global.LanguageType == Global.eLanguageType.JA)
		{
			_text = Instantiate(tbase) as SpriteText;
		}
		else
		{
			_text = Instantiate(tbaseE) as SpriteText;
		}
		return _text;
	}

	/****************************************/
	/* @brief       Start                   */
	/* @attention   Start.                  */
	/* @param       none                    */
	/* @return      none                    */
	/****************************************/
	void Start()
	{	
		mUITouch.Start();
		// The camera's pixel width alone decides between the wide and narrow layouts below.
		Camera cameraPtr = CalcCamera.GetCamera;
		float pixs = cameraPtr.pixelWidth;
		// どっちつかずだと、iOSと見分けがつかなかったため。
		if (pixs >= 1024.0f) {
			// Wide-screen values: mBasewidth = 1440 / 1.125 = 1280, mBaseScaleW = 1280 / 960 ≈
			// 1.333, mBaseScaleH = 960 / 640 / 1.125 ≈ 1.333, mBaseOffsetY = (960 - 853.33) / 2 ≈
			// 53.33.
			mYtouchscale = 1.125f;
			mBasewidth  = (1440.0f / mYtouchscale);
			mBaseheight = (960.0f);
			mBaseScaleW = (mBasewidth / 960.0f);
			mBaseScaleH = (mBaseheight / 640.0f / mYtouchscale);
			mBaseOffsetY = (960.0f - (960.0f / mYtouchscale)) / 2.0f;
			textsize = 42.5f;
			isiPad = true;
		} else {
			// Narrow-screen values: both scales are 1440 / 960 = 960 / 640 = 1.5, with no vertical
			// offset, so calctouchoffset passes rectangles through unchanged.
			mYtouchscale = 1.0f;
			mBasewidth  = (1440.0f);
			mBaseheight = (960.0f);
			mBaseScaleW = (mBasewidth / 960.0f);
			mBaseScaleH = (mBaseheight / 640.0f);
			mBaseOffsetY = 0.0f;
		}
		isJP = Global.LanguageType == Global.eLanguageType.JA;
		// Non-Japanese text sizes replace whatever the screen branch set; the wide case drops from
		// 42.5 to 33.75.
		if (!isJP) {
			if (pixs >= 1024.0f) {
				textsize = 33.75f;
			} else {
				textsize = 38.0f;
			}
		}
		// Only the wide layout reaches here. If no object named DebugCamera exists,
		// GameObject.Find returns null and the next line throws.
		if (mYtouchscale != 1.0f) {
			GameObject dgCam = GameObject.Find("DebugCamera");
			Camera cam = dgCam.GetComponent("Camera") as Camera;
			cam.orthographicSize = 512.0f;
		}

		// seqMain is static, so every Start replaces the SeqMain_ that all OtosuMenuObj code
		// shares.
		RM_WORK = new OtosuMenuObj();
		OtosuMenuObj.seqMain = new SeqMain_();

        /* Create Otosu Mem Data */
        g_OtosuMemData = new OtosuMemData();

		/* Member Data recv packet. */
		member_data_packet_parent = new OM_MemberDataPacketParent();
		// Start must run before Update uses RM_WORK; Unity calls Start before the first Update.
		member_data_packet_child = new OM_MemberDataPacketChild();
	}


	/****************************************/
	/* @brief       Update                  */
	/* @attention   Update.                 */
	/* @param       none                    */
	/* @return      none                    */
	/****************************************/
	void Update()
	{
		// Touch state is updated before the menu sequence runs, so the sequence sees this frame's
		// input.
		mUITouch.Update();
		// Exactly one sequence method runs per frame. A menu kind not listed here runs nothing.
		switch(MiscParam.GetMiscParam.mbsMenuKind)
		{
			case MiscParam.MBSMENU_.RESULT1P: RM_WORK.Seq_OtosuMenu2_1p();		break;
			case MiscParam.MBSMENU_.MULTIENTER: RM_WORK.Seq_OtosuMenuMulti1(); break;
			case MiscParam.MBSMENU_.SELROLE: RM_WORK.Seq_OtosuMenuSelRole(); break;
			case MiscParam.MBSMENU_.FIRSTINIT: RM_WORK.Seq_FirstDataInitMenu(); break;
			case MiscParam.MBSMENU_.READFAIL: RM_WORK.Seq_ReadFailMenu(); break;
			case MiscParam.MBSMENU_.BROKENDATA: RM_WORK.Seq_BrokenDatMenu(); break;
			case MiscParam.MBSMENU_.DELMENU: RM_WORK.Seq_DelMenu(); break;
			case MiscParam.MBSMENU_.RESULTMLT: RM_WORK.Seq_OtosuMenu2();		break;
			case MiscParam.MBSMENU_.ERROR2: RM_WORK.Seq_OtosuMenuErr(); break;
		}
	}

	/****************************************/
	/* @brief       Awake                   */
	/* @attention   Awake.                  */
	/* @param       none                    */
	/* @return      none                    */
	/****************************************/
	void Awake()
	{
		// Awake runs before Start. Because these fields are static, a second instance's Awake
		// replaces the font objects and the tbase/tbaseE templates of the first.
		for(int i = 0; i < 4; i++)
		{
			playername_text[i] = TestFontSprite.iOSFontInit(32);
		}
        tbase = textbase;
		tbaseE = textbaseE;
	}

	/****************************************/
	/* @brief       TextTerminate           */
	/* @attention   Text data free.         */
	/* @param       none                    */
	/* @return      none                    */
	/****************************************/
	static void TextTerminate()
	{
		// Destroys the text held by four menu groups, each through its static Destroy method.
		MENU_BAYBADGE_.Destroy();
		MENU_BAYBADGE_NAME_.Destroy();
		MENU_DELDATA_.Destroy();
		MENU_SYSTEM_.Destroy();
	}


	/*  PrcSeq class.   */
	public class PRCSEQ	{

		/* property.   */

		public PRCINIT Init { get; set; }			/*　Initial function.  */
		/// <summary>
		/// Indexed by PrcLayer.crtStep in PrcMgr.Main, with no bounds check. Every step a sequence
		/// can reach must have an entry, and a step index past the end throws
		/// IndexOutOfRangeException.
		/// </summary>
		public PRCFUNC[] Main { get; set; }			/*　Main function.     */
		/// <summary>
		/// PrcMgr calls Regr, Draw and Term only for the current layer, and skips each one that is
		/// null.
		/// </summary>
		public PRCREGR Regr { get; set; }			/*　Regr function.     */
		public PRCDRAW Draw { get; set;}			/*　Draw function.     */
		public PRCTERM Term { get; set;	}			/*　Term function.     */

		/* Constructor.   */
		public PRCSEQ()	{
			// The default constructor gives a Main table of PROC_MAXBOOT entries, which Copy
			// replaces with a copy of the source's. The second constructor keeps the given array,
			// which can be any length.
			Main = new PRCFUNC[PROC_MAXBOOT];
		}

		/* Constructor2.   */
		public PRCSEQ(
			PRCINIT iinit,
			PRCFUNC[] imain,
			PRCREGR iregr,
			PRCDRAW idraw,
			PRCTERM iterm)
		{
			Init = iinit;
			Main = imain;
			Regr = iregr;
			Draw = idraw;
			Term = iterm;
		}


		/****************************************/
		/* @brief       Copy                    */
		/* @attention   Copy function.          */
		/* @param       iSeq                    */
		/* @return      none                    */
		/****************************************/
		public void Copy(PRCSEQ iSeq)
		{
			// The Init, Regr, Draw and Term delegates are shared with the source, not duplicated.
			Init = iSeq.Init;
			// Copies the source Main table into a new array of the same length.
			Main = (iSeq.Main == null) ? null : (PRCFUNC[])iSeq.Main.Clone();
			Regr = iSeq.Regr;
			Draw = iSeq.Draw;
			Term = iSeq.Term;
		}
	}



	/*  PrcLayer class.   */
	public class PrcLayer {

		/* property.  */

		public PRCSEQ SeqTbl { get; set; }
		/// <summary>
		/// Index into SeqTbl.Main. NextStep increments it, and it returns to 0 whenever a new table
		/// is installed.
		/// </summary>
		public ushort crtStep { get; set; }
		/// <summary>
		/// Set by S_InvokeInit only when an Init delegate exists, and cleared after Term runs. So a
		/// layer installed without Init never becomes alive, and its Term never runs.
		/// </summary>
		public bool isAlive { get; set; }


		/* Constructor.   */
		public PrcLayer() {
			// Each layer owns its PRCSEQ, so PrcLayer.Copy writes into it instead of sharing the
			// source's.
			SeqTbl = new PRCSEQ();
		}


		/****************************************/
		/* @brief       Copy                    */
		/* @attention   Copy function.          */
		/* @param       iLayer                  */
		/* @return      none                    */
		/****************************************/
		public void Copy(PrcLayer iLayer)
		{
			// Function tables are copied into a new array of this layer's own, so later
			// changes to the source array do not reach this layer.
			SeqTbl.Copy(iLayer.SeqTbl);
			// The copy resumes at the same step index as the source.
			crtStep = iLayer.crtStep;
			isAlive = iLayer.isAlive;
		}
	}



	/*  PrcMgr class.   */
	public class PrcMgr {

		/* property.   */
		public PrcLayer[] prc_layer { get; set; }
		/// <summary>
		/// Index of the active layer; 65535 means none. Main, Regr and Draw then return early, and
		/// the Set methods start at layer 0.
		/// </summary>
		public ushort crt_dpth { get; set; }
		/// <summary>
		/// pre_layer and pre_step hold the layer and step that Main last ran, and are used only to
		/// detect and report transitions. 65535 means nothing has run yet.
		/// </summary>
		public ushort pre_layer { get; set; }
		public ushort  pre_step { get; set; }
		public ushort _pad { get; set; }
		/// <summary>
		/// While true, NextStep refuses to advance and prints a message. SetProcset and PushLayer
		/// set it, so a step that installs a new table cannot also move that table off step 0. Main
		/// clears it before each step call.
		/// </summary>
		public bool bStepLocked { get; set; }
		/// <summary>
		/// Init sets this to true; InitBuf and SetBuf set it to false.
		/// </summary>
		public bool bSelfBuf { get; set; }

		public PrcLayer pBack { get; set; }
		public PrcLayer pNext { get; set; }

		/// <summary>
		/// InitBuf zeroes the mgr_ work values and sets mgr_wkFX32d to 65535. It leaves the lmgr_
		/// values alone, including lmgr_wkU16a, the prc_NRM_Wait counter.
		/// </summary>
		public ushort mgr_wkU16a { get; set; }	/*　ワーク.  */
		public ushort mgr_wkU16b { get; set; }	/*　ワーク.  */
		public ushort mgr_wkU16c { get; set; }	/*　ワーク.  */
		public ushort mgr_wkU16d { get; set; }	/*　ワーク.  */
		public float mgr_wkFX32a { get; set; }	/*　ワーク.  */
		public float mgr_wkFX32b { get; set; }	/*　ワーク.  */
		public float mgr_wkFX32c { get; set; }	/*　ワーク.  */
		public float mgr_wkFX32d { get; set; }	/*　ワーク.  */
		
		public ushort lmgr_wkU16a { get; set; }	/*　ワーク.  */
		public ushort lmgr_wkU16b { get; set; }	/*　ワーク.  */
		public ushort lmgr_wkU16c { get; set; }	/*　ワーク.  */

		public PrcMgr mgr_p_dst_info;	/*  Anoter PrcMgr. */


		/* Constructor.   */
		public PrcMgr() {
			// The array holds PROC_MAXDPTH layers. InitBuf fills every slot with a new layer whose
			// Main is null.
			prc_layer = new PrcLayer[PROC_MAXDPTH];
			InitBuf();
		}


		/****************************************/
		/* @brief       PrcMgr Sub              */
		/* @attention   Mgr Sub function.       */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void InitBuf() {
			// 65535 is the "none" sentinel checked by Main, Regr, Draw and the Set methods.
			crt_dpth = 65535;
			pre_layer = 65535;
			pre_step = 65535;
			bStepLocked = false;
			mgr_p_dst_info = null;
			mgr_wkU16a = 0;
			mgr_wkU16b = 0;
			mgr_wkU16c = 0;
			mgr_wkU16d = 0;
			mgr_wkFX32a = 0;
			mgr_wkFX32b = 0;
			mgr_wkFX32c = 0;
			mgr_wkFX32d = 65535.0f;

			for(int i = 0; i < PROC_MAXDPTH; i++) {
				// Earlier layer objects are replaced without their Term delegates being called.
				prc_layer[i] = new PrcLayer();
				prc_layer[i].SeqTbl.Init = null;
				prc_layer[i].SeqTbl.Main = null;
				prc_layer[i].SeqTbl.Regr = null;
				prc_layer[i].SeqTbl.Draw = null;
				prc_layer[i].SeqTbl.Term = null;
				prc_layer[i].crtStep = 0;
				prc_layer[i].isAlive = false;
			}

			bSelfBuf = false;
		}


		/****************************************/
		/* @brief       PrcMgr Sub              */
		/* @attention   Mgr Sub function.       */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void Init() {
			// Same reset as InitBuf; Init then marks bSelfBuf true.
			InitBuf();
			bSelfBuf = true;
		}


		/****************************************/
		/* @brief       PrcMgr Sub              */
		/* @attention   Mgr Sub function.       */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void SetBuf() {
			bSelfBuf = false;
		}


		/****************************************/
		/* @brief       PrcMgr Sub              */
		/* @attention   Mgr Sub function.       */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void SwitchObj() {
			// Like InitBuf, but it keeps the work values, bSelfBuf and mgr_p_dst_info. It also
			// leaves each new layer's Main as a PROC_MAXBOOT-length array of nulls instead of
			// null. Old layers are dropped without their Term delegates running.
			crt_dpth = 65535;
			pre_layer = 65535;
			pre_step = 65535;
			bStepLocked = false;

			for(int i = 0; i < PROC_MAXDPTH; i++) {
				prc_layer[i] = new PrcLayer();
				prc_layer[i].SeqTbl.Init = null;
				for(int j = 0; j < PROC_MAXBOOT; j++) {
					prc_layer[i].SeqTbl.Main[j] = null;
				}
				prc_layer[i].SeqTbl.Regr = null;
				prc_layer[i].SeqTbl.Draw = null;
				prc_layer[i].SeqTbl.Term = null;
				prc_layer[i].crtStep = 0;
				prc_layer[i].isAlive = false;
			}
		}


		/****************************************/
		/* @brief       PrcMgr Sub              */
		/* @attention   Mgr Sub function.       */
		/* @param       ipLayer, args           */
		/* @return      none                    */
		/****************************************/
		public void S_InvokeInit(PrcLayer ipLayer,params object[] args) {
			// A null layer or a missing Init does nothing and leaves isAlive unchanged. Otherwise
			// isAlive is set before Init runs, and args is passed as the object array.
			if(ipLayer == null) {
				return;
			}
			if(ipLayer.SeqTbl.Init == null) {
				return;
			}
			ipLayer.isAlive = true;
			ipLayer.SeqTbl.Init(args);
		}


		/****************************************/
		/* @brief       PrcMgr Sub              */
		/* @attention   Mgr Sub function.       */
		/* @param       ipLayer                 */
		/* @return      none                    */
		/****************************************/
		public void S_InvokeTerm(PrcLayer ipLayer) {
			// Term runs only on an alive layer that has a Term delegate. isAlive is cleared after
			// Term returns. If the layer is alive but Term is null, it stays alive.
			if(ipLayer == null) {
				return;
			}
			if(ipLayer.isAlive == false) {
				return;
			}
			if(ipLayer.SeqTbl.Term == null) {
				return;
			}
			ipLayer.SeqTbl.Term();
			ipLayer.isAlive = false;
		}


		/****************************************/
		/* @brief       PrcMgr Sub              */
		/* @attention   Mgr Sub function.       */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void Term() {

			// Only the current layer is terminated; layers below keep their state.
			PrcLayer pLayer = prc_layer[crt_dpth];
			S_InvokeTerm(pLayer);		/*  MemFree. */
			if(bSelfBuf)
			{
			}
		}


		/****************************************/
		/* @brief       Main                    */
		/* @attention   Main Function.          */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public bool Main() {

			// Returns true while work remains. It returns false only when no layer is set, or when
			// the depth-0 layer returns PRC_END.
			bool isNext = true;

			if(crt_dpth == 65535) {
				return false;
			}

			RETPRC r;
			do {
				// The layer is read again on every pass because a step may push, pop or replace
				// layers before returning PRC_RETRY.
				PrcLayer pLayer = prc_layer[crt_dpth];
				if(pre_layer != crt_dpth || pre_step != pLayer.crtStep) {		/*  TRANSITION.    */
					// The ushort operands are promoted to int, so the difference can be -1.
					// Example: a move from layer 3 to 4 gives -1 and stays silent, while a move
					// from 3 to 1 gives 2 and prints. These checks only log and do not change
					// control flow.
					if(pre_layer - crt_dpth == 1 || pre_layer - crt_dpth == -1) {
					} else if(pre_layer == crt_dpth) {
					} else {
						// The first transition, from the 65535 sentinel, is not reported.
						if(pre_layer != 65535) {
							MonoBehaviour.print("PRCMGR::Jump layer over 2! now=" + crt_dpth + " past=" + pre_layer);
						}
					}

					if(pre_step - pLayer.crtStep == 1 || pre_step - pLayer.crtStep == -1) {
					} else if(pre_step == pLayer.crtStep) {
					} else {
						if(pre_step != 65535) {
							MonoBehaviour.print("PRCMGR::Jump steps over 2! now=" + pLayer.crtStep + " past=" + pre_step);
						}
					}

					pre_layer = crt_dpth;
					pre_step = pLayer.crtStep;
				}
				// Steps may call NextStep unless they lock it again by calling SetProcset or
				// PushLayer.
				bStepLocked = false;
				r = pLayer.SeqTbl.Main[pLayer.crtStep](this);		/*  invoke.  */
			} while(r == RETPRC.PRC_RETRY);

			// The lower layer's crtStep is left as it was, so after the drop it continues at the
			// step it was on. At depth 0 the depth stays 0 and Main reports false.
			if(r == RETPRC.PRC_END) {
				PrcLayer pLayer_ = prc_layer[crt_dpth];
				S_InvokeTerm(pLayer_);		/*  MemFree. */
				if(crt_dpth > 0) {
					crt_dpth--;
				} else {
					isNext = false;
				}
			}

			return isNext;
		}


		/****************************************/
		/* @brief       Regr                    */
		/* @attention   Regr Function.          */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void Regr() {

			// Only the top layer's Regr runs; layers below get no Regr call.
			if(crt_dpth == 65535) {
				return;
			}
			PrcLayer pLayer = prc_layer[crt_dpth];

			if(pLayer.SeqTbl.Regr == null) {
				return;
			}
			pLayer.SeqTbl.Regr();
			
		}


		/****************************************/
		/* @brief       Draw                    */
		/* @attention   Draw Function.          */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void Draw() {
			if(crt_dpth == 65535) {
				return;
			}
			PrcLayer pLayer = prc_layer[crt_dpth];
			
			if(pLayer.SeqTbl.Draw == null) {
				return;
			}
			pLayer.SeqTbl.Draw();
		}


		/****************************************/
		/* @brief       SetProcset              */
		/* @attention   Func Mgr.               */
		/* @param       ifuncset                */
		/* @return      none                    */
		/****************************************/
		public void SetProcset(PRCFUNC[] ifuncset) {
			// Replaces the current layer's table in place after ending its old sequence. It clears
			// all delegates, resets the step to 0 and stores the given array itself.
			if(crt_dpth == 65535) {
				crt_dpth = 0;
			}
			bStepLocked = true;
			PrcLayer pLayer = prc_layer[crt_dpth];
			S_InvokeTerm(pLayer);		/*  MemFree. */

			pLayer.SeqTbl.Init = null;
			pLayer.SeqTbl.Main = ifuncset;
			pLayer.SeqTbl.Regr = null;
			pLayer.SeqTbl.Draw = null;
			pLayer.SeqTbl.Term = null;
			pLayer.crtStep = 0;
		}


		/****************************************/
		/* @brief       SetProcsetCls           */
		/* @attention   Func Mgr Cls.           */
		/* @param       iseq, args              */
		/* @return      none                    */
		/****************************************/
		public void SetProcsetCls(PRCSEQ iseq,params object[] args) {
			// S_InvokeTerm runs here and again inside SetProcset. The second call finds isAlive
			// false, so Term runs at most once. The delegates must be set after SetProcset,
			// because it nulls them.
			if(crt_dpth == 65535) {
				crt_dpth = 0;
			}
			PrcLayer pLayer = prc_layer[crt_dpth];
			S_InvokeTerm(pLayer);		/*  MemFree. */

			SetProcset(iseq.Main);
			pLayer.SeqTbl.Init = iseq.Init;
			pLayer.SeqTbl.Regr = iseq.Regr;
			pLayer.SeqTbl.Draw = iseq.Draw;
			pLayer.SeqTbl.Term = iseq.Term;
			S_InvokeInit(pLayer, args);
		}


		/****************************************/
		/* @brief       SetProcRegr             */
		/* @attention   Regr Func Mgr.          */
		/* @param       ipRegr                  */
		/* @return      none                    */
		/****************************************/
		public void SetProcRegr(PRCREGR ipRegr) {
			// Affects only the current layer, starting at layer 0 if none is set. SetProcDraw
			// below works the same way.
			if(crt_dpth == 65535) {
				crt_dpth = 0;
			}
			PrcLayer pLayer = prc_layer[crt_dpth];
			pLayer.SeqTbl.Regr = ipRegr;
		}


		/****************************************/
		/* @brief       SetProcDraw             */
		/* @attention   Draw Func Mgr.          */
		/* @param       ipDraw                  */
		/* @return      none                    */
		/****************************************/
		public void SetProcDraw(PRCDRAW ipDraw) {
			if(crt_dpth == 65535) {
				crt_dpth = 0;
			}
			PrcLayer pLayer = prc_layer[crt_dpth];
			pLayer.SeqTbl.Draw = ipDraw;
		}


		/****************************************/
		/* @brief       QueNextProcset          */
		/* @attention   QueProc Function.       */
		/* @param       ifuncset                */
		/* @return      none                    */
		/****************************************/
		public void QueNextProcset(PRCFUNC[] ifuncset) {
			if(crt_dpth == 65535) {
				crt_dpth = 0;
			}
			// Queues ifuncset beneath the running sequence. Example: at depth 0 running table A at
			// step 2, afterwards layer 1 holds A at step 2 and is current, while layer 0 holds
			// ifuncset at step 0. When A ends with PRC_END, Main drops to layer 0 and runs
			// ifuncset.
			PrcLayer pCurLayer = prc_layer[(int)crt_dpth];
			PrcLayer pNewLayer = prc_layer[(int)crt_dpth + 1];

			if(crt_dpth + 1 >= PROC_MAXDPTH) {	/*  OverFlow.      */
				MonoBehaviour.print("PRCMGR::OVER Depth! depth=" + crt_dpth);
			}

			// The copy gets a cloned Main table and the shared delegates. isAlive carries over, so
			// the running sequence's Term runs when the copy ends.
			pNewLayer.Copy(pCurLayer);
			crt_dpth++;

			// The old layer loses Init and Term, so that sequence's Term belongs only to the copy.
			// Regr and Draw stay as they were.
			pCurLayer.SeqTbl.Init = null;
			pCurLayer.SeqTbl.Main = ifuncset;
			pCurLayer.SeqTbl.Term = null;
			pCurLayer.crtStep = 0;
		}


		/****************************************/
		/* @brief       QueNextProcsetCls       */
		/* @attention   QueProc Function.       */
		/* @param       iseq, args              */
		/* @return      none                    */
		/****************************************/
		public void QueNextProcsetCls(PRCSEQ iseq,params object[] args) {
			// After QueNextProcset, crt_dpth points at the copied layer, so Term and Init here
			// apply to the layer below it, which holds iseq.Main.
			QueNextProcset(iseq.Main);
			// The lower layer keeps the Regr and Draw of the sequence that was running, not those
			// of iseq.
			PrcLayer pLayer = prc_layer[crt_dpth - 1];
			pLayer.SeqTbl.Init = iseq.Init;
			pLayer.SeqTbl.Term = iseq.Term;
			S_InvokeInit(pLayer, args);
		}


		/****************************************/
		/* @brief       PushLayer               */
		/* @attention   PushMgr                 */
		/* @param       ifuncset                */
		/* @return      none                    */
		/****************************************/
		public void PushLayer(PRCFUNC[] ifuncset) {

			// With no layer set, 65535 wraps to 0 on increment, so the first push lands on layer
			// 0. The slot's Regr and Draw are not cleared and keep whatever an earlier use of that
			// slot left.
			crt_dpth++;
			if(crt_dpth >= PROC_MAXDPTH) {
				MonoBehaviour.print("PRCMGR::Over Depth! depth=" + crt_dpth);
			}

			bStepLocked = true;
			PrcLayer pLayer = prc_layer[crt_dpth];
			pLayer.SeqTbl.Init = null;
			pLayer.SeqTbl.Main = ifuncset;
			pLayer.SeqTbl.Term = null;
			pLayer.crtStep = 0;
		}


		/****************************************/
		/* @brief       KillLayer               */
		/* @attention   KillMgr.                */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void KillLayer() {

			// Term runs even at depth 0, but there the depth stays 0.
			PrcLayer pLayer = prc_layer[crt_dpth];
			S_InvokeTerm(pLayer);		/*  MemFree. */
			if(crt_dpth > 0) {
				crt_dpth--;
				MonoBehaviour.print("Kill now Layer." + crt_dpth);
			} else {
				MonoBehaviour.print("Cannot Kill now Layer." + crt_dpth);
			}
		}


		/****************************************/
		/* @brief       ChgLayer                */
		/* @attention   ChgMgr.                 */
		/* @param       inLayer                 */
		/* @return      none                    */
		/****************************************/
		public void ChgLayer(ushort inLayer) {

			// Terminates each layer above inLayer from the top down, then makes inLayer current at
			// its stored step. Example: at depth 4, ChgLayer(1) terminates layers 4, 3 and 2. If
			// inLayer is above crt_dpth, nothing is terminated and the depth still moves up after
			// the message.
			if(inLayer > crt_dpth) {
				MonoBehaviour.print("Fatal. Unused layer.");
			}

			for(int i = crt_dpth; i > inLayer; i--) {
				PrcLayer pLayer = prc_layer[i];
				S_InvokeTerm(pLayer);		/*  MemFree. */
			}

			crt_dpth = inLayer;
		}


		/****************************************/
		/* @brief       NextStep                */
		/* @attention   NextStep.               */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void NextStep() {

			// There is no upper bound here; a step past the table's end fails later, in Main.
			PrcLayer pLayer = prc_layer[crt_dpth];
			if(bStepLocked == true) {
				MonoBehaviour.print("Step but Locking!");
				return;
			}
			pLayer.crtStep++;
		}


		/****************************************/
		/* @brief       Dump                    */
		/* @attention   Dump to console.        */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void Dump() {

			MonoBehaviour.print("PRCMGR::DUMP");
			// Prints only the layers below the current one. Each line shows the array's default
			// string, not its entries.
			for(int i = 0; i < crt_dpth; i++) {
				MonoBehaviour.print("[" + i + "] = " + prc_layer[i].SeqTbl.Main);
			}
		}


		/****************************************/
		/* @brief       GetProcMain             */
		/* @attention   GetMain.                */
		/* @param       none                    */
		/* @return      prc_layer[crt_dpth]     */
		/****************************************/
		public PRCFUNC[] GetProcMain() {
			// Returns the current layer's table itself, so changes to the returned array affect
			// the running sequence.
			PrcLayer pLayer = prc_layer[crt_dpth];
			return pLayer.SeqTbl.Main;
		}
	}



	/*  class PrcMaster.   */
	class PrcMaster	{

		/* property.  */
		public ushort NumRegMax { get; set; }
		/// <summary>
		/// Stays null until Init runs. Until then NumRegMax is 0, so the loop methods do nothing.
		/// </summary>
		public PrcMgr[] ppPrcMgr { get; set; }


		/* Constructor.   */
		public PrcMaster() {
			NumRegMax = 0;
		}


		/****************************************/
		/* @brief       Init                    */
		/* @attention   Initialize.             */
		/* @param       inRegMax                */
		/* @return      none                    */
		/****************************************/
		public void Init(ushort inRegMax) {

			// A repeated Init discards all registrations without calling their Term.
			NumRegMax = inRegMax;
			ppPrcMgr = new PrcMgr[NumRegMax];
			for(ushort i = 0; i < NumRegMax; i++) {
				ppPrcMgr[i] = null;
			}
		}


		/****************************************/
		/* @brief       EntryMgr                */
		/* @attention   Entry PrcMgr.           */
		/* @param       PrcMgr                  */
		/* @return      none                    */
		/****************************************/
		public ushort EntryMgr(PrcMgr iMgr) {

			// Takes the first free slot and returns its index, or 65535 when every slot is taken.
			// The same manager can be registered in more than one slot.
			ushort pos = 65535;
			for(ushort i = 0; i < NumRegMax; i++) {
				if(ppPrcMgr[i] == null) {
					ppPrcMgr[i] = iMgr;
					pos = i;
					return pos;
				}
			}

			return pos;
		}


		/****************************************/
		/* @brief       Main                    */
		/* @attention   Main.                   */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public bool Main() {

			// A manager whose Main returns false is unregistered without a Term call here; its
			// depth-0 layer was already terminated inside PrcMgr.Main. The method returns true if
			// any manager is still running.
			bool isAlive = false;

			for(int i = 0; i < NumRegMax; i++) {
				if(ppPrcMgr[i] != null) {
					if(ppPrcMgr[i].Main() == false) {
						ppPrcMgr[i] = null;
					} else {
						isAlive = true;
					}
				}
			}

			return isAlive;
		}


		/****************************************/
		/* @brief       Regr                    */
		/* @attention   Regr.                   */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void Regr() {
			// Managers run in slot order, so a lower slot's Regr runs before a higher one's. Draw
			// below uses the same order.
			for(int i = 0; i < NumRegMax; i++) {
				if(ppPrcMgr[i] != null) {
					ppPrcMgr[i].Regr();
				}
			}
		}


		/****************************************/
		/* @brief       Draw                    */
		/* @attention   Draw.                   */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void Draw() {
			for(int i = 0; i < NumRegMax; i++) {
				if(ppPrcMgr[i] != null) {
					ppPrcMgr[i].Draw();
				}
			}
		}


		/****************************************/
		/* @brief       Kill_Id                 */
		/* @attention   Kill by ID.             */
		/* @param       iid                     */
		/* @return      none                    */
		/****************************************/
		public void Kill_Id(ushort iid) {
			// Term ends only the manager's current layer; the slot is then free for EntryMgr.
			ppPrcMgr[iid].Term();
			ppPrcMgr[iid] = null;
		}


		/****************************************/
		/* @brief       Kill_Hdl                */
		/* @attention   Kill by Hdl.            */
		/* @param       PrcMgr                  */
		/* @return      none                    */
		/****************************************/
		public void Kill_Hdl(PrcMgr imgr) {
			// Only the first slot holding imgr is cleared. A manager registered twice stays in its
			// later slot.
			for(int i = 0; i < NumRegMax; i++) {
				if(ppPrcMgr[i] == imgr) {
					ppPrcMgr[i].Term();
					ppPrcMgr[i] = null;
					return;
				}
			}
			MonoBehaviour.print("Cannnot KILL PrcMgr!" + imgr);
		}


		/****************************************/
		/* @brief       KillIfExist_Hdl         */
		/* @attention   Kill by Hdl if Exist.   */
		/* @param       PrcMgr                  */
		/* @return      none                    */
		/****************************************/
		public void KillIfExist_Hdl(PrcMgr imgr) {
			// Behaves like Kill_Hdl; only the message printed when imgr is not found differs.
			for(int i = 0; i < NumRegMax; i++) {
				if(ppPrcMgr[i] == imgr) {
					ppPrcMgr[i].Term();
					ppPrcMgr[i] = null;
					return;
				}
			}
			MonoBehaviour.print("PrcMgr " + imgr + " not found.");
		}


		/****************************************/
		/* @brief       Term                    */
		/* @attention   local Terminator.       */
		/* @param       none                    */
		/* @return      none                    */
		/****************************************/
		public void Term() {

			// Every registered manager gets Term, which ends its current layer, and its slot is
			// freed.
			for(ushort i = 0; i < NumRegMax; i++) {
				if(ppPrcMgr[i] != null) {
					ppPrcMgr[i].Term();
					ppPrcMgr[i] = null;
				}
			}
		}
	}


	partial class OtosuMenuObj
	{
        //	{ Const.
        private const float base_distance				= 20.0f;		/*　Base.  */
		private const float maskeditem_distance			= 19.0f;		/*　MaskItem.  */
		private const float frame_distance				= 18.0f;		/*　Frame.  */
		private const float item_distance				= 17.0f;		/*　Item.  */
		private const float mainframe_distance			= 16.0f;		/*　MainFrame.  */
		private const float onframe_distance			= 15.0f;		/*　OnFrame.  */
		private const float floating_distance			= 14.0f;		/*　Floating.  */
		private const string prefabbase = "prefabs/UI/UI_Mbs/";
		private const ushort NONE_EXIST = 65535;

		private const float FRAME_UNTIL_UP				= (155.0f);
		private const float FRAME_UNTIL_SHUJINKO		= (25.0f);
		private const float FRAME_ENEMY_STOP			= (65.0f);
		private const int titlestartposx = 346;
        private const int titlestartposy = 522;
        private const int startbaseposx = 126;
        private const int startbaseposy = 506;
        private const int titlelogoposx = 206;
        private const int titlelogoposy = 42;
		private const int ID_PRACTICE = 31;
		private const float retrytime = 2.0f;
		private const float TIMEOUTTIME = 20.0f;
		private const int confbtny = 462;
		private const int confbtnwidth = 260;
		private const int confbtnheight = 68;
		private const int btnposy = 528;
		private const int btnbasey = 518;
		private const int btnbasepat = 36;
		private const int plateposx = 310;
		private const int numposx = 582;
		private const int numspan = -18;
		private const int playernumposx = 424;
		private const int bpposx = 606;
		private const int nameposx = 318;

        // }

		static PackedSprite bg_spr;
		static PackedSprite[] rankicon_spr;
		static PackedSprite[] rankplate_spr;
		static PackedSprite[] player1bp_spr;
		static PackedSprite[] player2bp_spr;
		static PackedSprite[] player3bp_spr;
		static PackedSprite[] player4bp_spr;
		static PackedSprite[] button_spr;
		static PackedSprite[] buttonbase_spr;
		static PackedSprite[] playernum_spr;
		static SpriteText[]	mestext;
		
	//	{ var.
		public static SeqMain_ seqMain;
		private static int resendcounter;
		public static float timeoutframe;
		private static float timeoutpickercount;
	// }

	/*                                Constructor.                                */
		public OtosuMenuObj() {

			// Object arrays are filled with new instances. The string and ushort arrays start with
			// null and 0 entries. Member arrays use OTOSU_MEMBER_MAX (4) slots and parent arrays
			// use OTOSU_PARENT_MAX (6).
			prcmgr = new PrcMgr();
			prcmaster = new PrcMaster();
			member_list = new OM_MemberData[OTOSU_MEMBER_MAX];
			for(int i = 0; i < OTOSU_MEMBER_MAX; i++) {
				member_list[i] = new OM_MemberData();
			}
			draw_nick_name = new string[OTOSU_MEMBER_MAX];
			member_bitmap_recv = new ushort[OTOSU_MEMBER_MAX];
			member_data_packet_cnt_recv = new ushort[OTOSU_MEMBER_MAX];

			parent_list = new OM_ParentData[OTOSU_PARENT_MAX];
			for(int i = 0; i < OTOSU_PARENT_MAX; i++) {
				parent_list[i] = new OM_ParentData();
			}
			show_parent_list = new OM_MemberInfo[OTOSU_PARENT_MAX];
			for(int i = 0; i < OTOSU_PARENT_MAX; i++) {
				show_parent_list[i] = new OM_MemberInfo();
			}

			child_mac_address_tmp = new string[OTOSU_MEMBER_MAX];
			result_pos2ply_tbl = new ushort[OTOSU_MEMBER_MAX];
			result_pos2rank_tbl = new ushort[OTOSU_MEMBER_MAX];
			result_ply2rank_tbl = new ushort[OTOSU_MEMBER_MAX];

			memberinfo = new OM_MemberInfo();
			ssid = new OM_MySsid();

			// Each of these managers is separate and has its own PROC_MAXDPTH layers, all starting
			// with crt_dpth at 65535.
			prcmgr_linklevel = new PrcMgr();

			wkPrcMgrA = new PrcMgr();
			wkPrcMgrB = new PrcMgr();
			wkPrcMgrC = new PrcMgr();
			wkPrcMgrD = new PrcMgr();
			wkPrcMgrE = new PrcMgr();
			wkPrcMgrSftRst = new PrcMgr();

			// No request is pending when the object is built.
			req_next = OTOSUMENU_REQ_.NONE;
		}
    }

	/*  member_data_packet_parent.   */
	public class OM_MemberDataPacketParent {
		public ushort    command { get; set; }
		public ushort     bitmap { get; set; }
		public string[] nick_name { get; set; }
		public string[] mac_address { get; set; }
		public ushort packet_cnt { get; set; }
		public ushort   sel_parent { get; set; }

		public OM_MemberDataPacketParent() {
			// Both arrays hold OTOSU_MEMBER_MAX null strings until filled.
			nick_name = new string[OTOSU_MEMBER_MAX];
			mac_address = new string[OTOSU_MEMBER_MAX];
		}
	}

	/*  member_data_packet_child.   */
	class OM_MemberDataPacketChild {

		/* property.   */
		public ushort             bitmap { get; set; }
		public ushort         packet_cnt { get; set; }
		public string        mac_address { get; set; }

		/* Constructor.   */
		public OM_MemberDataPacketChild() {
		}
	}

	/*  member_data.   */
	public class OM_MemberData {

		/* property.   */
		public string    nick_name { get; set; }
		public string  mac_address { get; set; }

		/* Constructor.   */
		public OM_MemberData() {
		}
	}

	/*  ParentData.   */
	class OM_ParentData {

		/* property.   */
		public int  life_time { get; set; }

		/* Constructor.   */
		public	OM_ParentData() {
		}
	}

	/*  member_info.   */
	class OM_MemberInfo {

		/* property.   */
		public	string  nick_name { get; set; }				/* NickName         */
		public	string  mac_address { get; set; }			/* MAC Address      */
        public	ushort  member_count { get; set; }			/* Member Count       */

		/* Constructor.   */
		public OM_MemberInfo() {
		}
	}

	/*  my_ssid.   */
	class OM_MySsid {

		/* property.   */
		public	string  nick_name { get; set; }				/* NickName         */
        public	ushort  self_num { get; set; }				/* Me               */

		/* Constructor.   */
		public	OM_MySsid() {
		}
	}

	/*  Data for GameShare.  */
	class OM_GameShareData {

		/* property.  */
		public	ushort  flag { get; set; }					/*  0 free area.    */
		public	ushort  command { get; set; }				/*  GameShare command.   */
		public	ushort  pen_x { get; set; }					/*  Pen X.          */
		public	ushort  pen_y { get; set; }					/*  Pen Y.          */
		public	ushort  pad { get; set; }					/*  make 8 Byte.    */

		/* Constructor.   */
		public OM_GameShareData() {
		}
	}

	/*  OtosuMemData.   */
	public class OtosuMemData {

		/* property.  */
		public ushort       member_bitmap{ get; set; }
		public OM_MemberData[] member_list{ get; set; }


		/* Constructor.   */
		public OtosuMemData() {
			// The four entries start as null, unlike OtosuMenuObj.member_list, whose entries are
			// created in its constructor.
			member_list = new OM_MemberData[4];
		}
	}
}
