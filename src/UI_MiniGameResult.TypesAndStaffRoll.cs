using UnityEngine;

public partial class UI_MiniGameResult : MonoBehaviour
{
	// PRC_ 処理プロセス関連.
	public delegate void	PRCINIT(params object[] args);
	public delegate void	PRCREGR();
	/// <summary>
	/// A step returns RETPRC to report whether it continues, ends or retries.
	/// </summary>
	public delegate RETPRC	PRCFUNC(PrcMgr imgr);
	public delegate void	PRCDRAW();
	public delegate void	PRCTERM();
	
    /// <summary>
    /// PRC_CONTINUE is 0, so a default RETPRC means continue.
    /// </summary>
    public enum RETPRC 
    {
        PRC_CONTINUE = 0,
        PRC_END,
        PRC_RETRY,
    };
	
	public enum OtosuRole
	{
		/// <summary>
		/// UNKNOWN is 0, so an unassigned role reads as UNKNOWN, not PARENT.
		/// </summary>
		UNKNOWN = 0,
		
		PARENT,
		CHILD,
	};
	
	public enum OTOSUMENU_REQ_
	{
		NONE = 0,
		
		BAYBADGE1P,
		BAYBADGE,
		RESULTMENU,
		FIELD,
		MAINMENU,
		TITLE_FILESEL,
		FIELD_FORCE,
	};
	
	public enum OM_MEMBER_CMD
	{
		DATA = 0,
		CANCEL,
		NEXT,
		DISCONNECT,
		
		STAGESEL_I,
		STAGESEL,
		STAGESEL_E,
		
		GAMEAGAIN,
		GAMEQUIT,
		
		/// <summary>
		/// MAX is the command count (9), usable for sizing tables; it is not a command.
		/// </summary>
		MAX,
	};
	
	public enum OTOSU_RESULT_
	{
		/// <summary>
		/// Ordered DRAW=0, LOSE=1, WIN=2; code comparing these numerically depends on this order.
		/// </summary>
		DRAW = 0,
		LOSE,
		WIN,
	};
	
	/// <summary>
	/// The step counter starts at 0 and can only increase. There is no reset or setter outside the
	/// class, so a new instance is needed to restart a sequence.
	/// </summary>
	public class SeqMain_
	{
	    public SeqMain_()
	    {
	        this.status = 0;
	    }
	    public void IncStat()
	    {
	        // Unchecked int addition wraps to a negative value past int.MaxValue.
	        ++this.status;
	    }
	    public int GetStat()
	    {
	        return this.status;
	    }
		int	status { get; set; }
	};
	
	partial class OtosuMenuObj
	{
		delegate void SeqMgrFunc();
		
		enum BTNKIND_		// = OtosuMenu.c の #define EXMN_BTN_CANCEL / #define EXMN_BTN_OK.
		{
			CANCEL = 0,
			RETRY,
			OK,
		};
		
		/// <summary>
		/// Values are screen indices, so the order must match the table they index.
		/// </summary>
		public enum MENUSCRKIND	// = OtosuMenu.c の ExmnSeqSetMenu_ のいんでっくす.
		{
			SelRole = 0,			// 親か子を選択.
			WaitStartP,				// 親の開始待ち.
			WaitStartC,				// 子の開始待ち.
			SelStageP,				// 親のステージ選択.
			WaitStartCS,			// 子のステージ選択中の開始待ち.
			SelStageC,				// 子のステージ選択.
		};
		
		public enum SCRKIND_
		{
			PARENT_RETRY = 0,
			CHILD_WAIT,
			MONOPLAY,
		};
		
		public enum DELWIN_
		{
			BROKEN = 0,
			FIRST,
			READERR,
			BROKENEND,
			FIRSTEND,
			WRITEERR,
			DELMAIN0,
			DELMAIN1,
			DELMAIN2,
			DELMAIN3,
			DELMAIN4,
			ERROR_2,
			/// <summary>
			/// MAX is 12, the number of window kinds.
			/// </summary>
			MAX
		};
		
		/// <summary>
		/// Values are indices into animation lists, so their order must not change. Digits map as
		/// NumY0 + d (8..17) and NumB0 + d (18..27); for example, big digit 7 is 25. Rank r is r -
		/// 1, and each Off entry is directly followed by its On entry.
		/// </summary>
		enum ANIMRK_				// = exmenu_score の各アニメーションidx.
		{
			Rank1 = 0					// 1等.
			,Rank2						// 2等.
			,Rank3						// 3等.
			,Rank4						// 4等.
			,Plate1						// big.pup要素1.
			,Plate2						// big.pup要素2.
			,Plate3						// big.pup要素3.
			,Plate4						// big.pup要素4.
			,NumY0						// all.pupナンバー0.
			,NumY1						// all.pupナンバー1.
			,NumY2						// all.pupナンバー2.
			,NumY3						// all.pupナンバー3.
			,NumY4						// all.pupナンバー4.
			,NumY5						// all.pupナンバー5.
			,NumY6						// all.pupナンバー6.
			,NumY7						// all.pupナンバー7.
			,NumY8						// all.pupナンバー8.
			,NumY9						// all.pupナンバー9.
			,NumB0						// big.pupナンバー0.
			,NumB1						// big.pupナンバー1.
			,NumB2						// big.pupナンバー2.
			,NumB3						// big.pupナンバー3.
			,NumB4						// big.pupナンバー4.
			,NumB5						// big.pupナンバー5.
			,NumB6						// big.pupナンバー6.
			,NumB7						// big.pupナンバー7.
			,NumB8						// big.pupナンバー8.
			,NumB9						// big.pupナンバー9.
			,CancelOff					// Off.
			,CancelOn					// On.
			,OkOff						// Off.
			,OkOn						// On.
			,bp_b						// Off.
			,bp_y						// On.
			,pp_b						// Off.
			,pp_y						// On.
			,RankBase					// 等なしパターン.
			,RetryOff					// あそんでくれた人 青.
			,RetryOn					// あそんでくれた人 黄.
			,CancelOffE					// テーブル開放タイプ・他プレイヤーメニュー(親・親含む(子では使わない))・When "Cancel" is pressed → Off(Blue).
			,CancelOnE					// テーブル開放タイプ・他プレイヤーメニュー(親・親含む(子では使わない))・When "Cancel" is pressed → On (Yellow).
			,OkOffE						// テーブル開放タイプ・他プレイヤーメニュー(親・親含む(子では使わない))・When "Next to Stage Select" is pressed → Off(Blue).
			,OkOnE						// テーブル開放タイプ・他プレイヤーメニュー(親・親含む(子では使わない))・When "Next to Stage Select" is pressed → On (Yellow).
			,RetryOffE					// テーブル専有型・他プレイヤーメニュー(親・親含む(子では使わない))            ・When "Cancel" is pressed (player_interval_row[2],[3]) → Off(Blue).
			,RetryOnE					// テーブル専有型・他プレイヤーメニュー(親・親含む(子では使わない))            ・When "Replay" ("Next", "Play Again") is pressed → On (Yellow).
			,DCancelOff					// 自分メニュー(親が開放タイプの時)・When "Cancel" is pressed          → Off(Blue).
			,DCancelOn					// 自分メニュー(親が開放タイプの時)・When "Cancel" is pressed          → On (Yellow).
			,DOkOff						// 自分メニュー(親が開放タイプの時)・When "Next to Stage Select" is pressed    → Off(Blue).
			,DOkOn						// 自分メニュー(親が開放タイプの時)・When "Next to Stage Select" is pressed    → On (Yellow).
			,DCancelOffE				// 自分メニュー(親が専有型の時)        ・When "End Game" is pressed      → Off(Red).
			,DCancelOnE					// 自分メニュー(親が専有型の時)        ・When "End Game" is pressed      → On (Yellow).
			,DOkOffE					// 自分メニュー(親が専有型の時)        ・When "Play Again" ("Next") is pressed → Off(Red).
			,DOkOnE						// 自分メニュー(親が専有型の時)        ・When "Play Again" ("Next") is pressed → On (Yellow).
		};
		
		/// <summary>
		/// Each E entry sits 11 past its plain entry: StageBtn3 is 10 and StageBtn3E is 21.
		/// StageBtn n is 7 + n.
		/// </summary>
		enum ANIMSS_				// = exmenu_select_stage の各アニメーションidx.
		{
			 CloseOff	= 0		// 選択モードのメニューのボタン.
			,CloseOn				// 選択モードのメニューのボタン.
			,Player1				// 選択モードのプレイヤーごとのボタン.
			,Player2				// 選択モードのプレイヤーごとのボタン.
			,Player3				// 選択モードのプレイヤーごとのボタン.
			,Player4				// 選択モードのプレイヤーごとのボタン.
			,Stage8					// ステージ8選択.
			,StageBtn0				// ステージ0選択.
			,StageBtn1				// ステージ1選択.
			,StageBtn2				// ステージ2選択.
			,StageBtn3				// ステージ3選択.
			,StageBtn4				// ステージ4選択.
			,StageBtn5				// ステージ5選択.
			,StageBtn6				// ステージ6選択.
			,StageBtn7				// ステージ7選択.
			,StageBtn8				// ステージ8選択.
			,StageSelCur			// ステージカーソル選択.
			,Stage8E				// 同上・橙.
			,StageBtn0E				// 同上・橙.
			,StageBtn1E				// 同上・橙.
			,StageBtn2E				// 同上・橙.
			,StageBtn3E				// 同上・橙.
			,StageBtn4E				// 同上・橙.
			,StageBtn5E				// 同上・橙.
			,StageBtn6E				// 同上・橙.
			,StageBtn7E				// 同上・橙.
			,StageBtn8E				// 同上・橙.
		};
		
		/// <summary>
		/// On is always Off + 1, and each E entry is 6 past its plain entry (InviteOff 2,
		/// InviteOffE 8).
		/// </summary>
		enum ANIMTM_				// = exmenu_timer の各アニメーションidx.
		{
			 CloseOff	= 0			// Close Button Off.
			,CloseOn				// Close Button On.
			,InviteOff				// Invite Off.
			,InviteOn				// Invite On.
			,JoinOff				// Join Off.
			,JoinOn					// Join On.
			,PracticeOff			// Practice Off.
			,PracticeOn				// Practice On.
			,InviteOffE				// Invite Off・橙.
			,InviteOnE				// Invite On・橙.
			,JoinOffE				// Join Off・橙.
			,JoinOnE				// Join On・橙.
			,PracticeOffE			// Practice Off・橙.
			,PracticeOnE			// Practice On・橙.
		};
		
		enum ANIMTT_				// = exmenu_tutorial_window の各アニメーションidx.
		{
			 Plate				// Wirelessタイマーの背景.
			,Start				// Wirelessタイマーのスタートボタン.
			,TLogo				// ラウンド表示.             ・橙.
			,TLogoE				// ラウンド表示.
			,StartE				// Wirelessタイマーのスタートボタン.
		};
		
		enum ANIMSS2_				// = exmenu_select_stage_result の各アニメーションidx.
		{
			 /// <summary>
			 /// Round n maps to index n, for 0 to 7.
			 /// </summary>
			 Stage0			// ラウンド0表示.
			,Stage1				// ラウンド1表示.
			,Stage2				// ラウンド2表示.
			,Stage3				// ラウンド3表示.
			,Stage4				// ラウンド4表示.
			,Stage5				// ラウンド5表示.
			,Stage6				// ラウンド6表示.
			,Stage7				// ラウンド7表示.
		};
		
		enum CNFBTN_				// = exmenu_confirm が持つボタンidx.
		{
			 CANCEL	= 0			// ボタン"Cancel".
			,OK					// ボタン"Next to Stage Select".
			,MAX
		};
		
		enum SELROLEBTNKIND		// = exmenu_select_parentchild が持つボタンidx.
		{
			Close		// ボタンClose.
			,Parent		// ボタンParent.
			,Child		// ボタンChild.
			,Practice	// ボタンPractice.
			,MAX
		};
		
		enum WSPBTNKIND			// = exmenu_wait_start_p が持つボタンidx.
		{
			Close		= 0	// ボタンClose.
			,Start		= 1	// ボタンStart.
			,MAX
		};
		
		enum WSCBTNKIND			// = exmenu_wait_start_c が持つボタンidx.
		{
			Close		= 0	// ボタンClose.
			,Group1		= 1
			,Group2		= 2
			,Group3		= 3
			,MAX
		};
		
		public enum SSPBTNKIND		// = exmenu_select_stage の各ボタン群のidx.
		{
			Stg0 = 0,		// ステージ0
			Stg1,			// ステージ1
			Stg2,			// ステージ2
			Stg3,			// ステージ3
			Stg4,			// ステージ4
			Stg5,			// ステージ5
			Stg6,			// ステージ6
			Stg7,			// ステージ7
			Stg8,			// ステージ8
			
			/// <summary>
			/// Stg n equals n; MAX is 9, the stage button count.
			/// </summary>
			MAX
		};
		
		public enum SSPBSKIND		// = exmenu_select_stage の各ボタン群の初期ボタンidx.
		{
			Player = 0,		// プレイヤーボタン
			Stage,			// ステージボタン
			Cursor,
			Stage8,			// ステージ8ボタン
			/// <summary>
			/// MAX is 4, the number of button groups.
			/// </summary>
			MAX
		};
	}
}

public class N_STAFFROLE_
{
	static TextAsset texts = null;
	
	/// <summary>
	/// Returns line num of the staff-roll text with escapes expanded. The file is loaded once and
	/// cached, so the language is fixed at first load until Destroy is called.
	/// </summary>
	public static string GetMessage(int num)
	{
		//文章ファイルの読み込み
		if (texts == null)
		{
			texts = new TextAsset();
			if (Global.LanguageType == Global.eLanguageType.JA)
			{
				// Resources.Load with "as" yields null for a missing asset. The text read below
				// then throws, and the cache stays null, so every later call retries the load.
				texts = Resources.Load("Language/JA/message/N_Staffroll_J") as TextAsset;
			}
			else
			{
				texts = Resources.Load("Language/EN/message/N_Staffroll_E") as TextAsset;
			}
		}
		
		string text = texts.text;
		
		//文章を行ごとに分割
		string[] txts = text.Split('\n');

		// Lines come from splitting on '\n' only, so a file saved with CRLF endings leaves a
		// trailing '\r' on each line. An index past the last line throws IndexOutOfRangeException.
		string res = txts[num].Replace("\\xff", "ÿ");
		// The literal escape texts in the file become the characters beside them. "\\n" is handled
		// last, after these replacements.
		res = res.Replace("\\xd2", "Ò");
        res = res.Replace("\\xd1", "Ñ");
        res = res.Replace("\\xd0", "Ð");
        res = res.Replace("\\x22", "\"");
		
		if (Global.LanguageType == Global.eLanguageType.EN)
		{
			res = res.Replace("--", "―");
			// In English text every "$" becomes "¥" and every "--" becomes "―", so neither
			// sequence can appear literally.
			res = res.Replace("$", "¥");
		}
		
        //文章中に \n がある場合は改行する
		return res.Replace("\\n", "\n");
	}
	/// <summary>
	/// Dropping the cache makes the next GetMessage reload the file and pick up the current
	/// language.
	/// </summary>
	public static void Destroy()
	{
		if(texts != null)
		{
			texts = null;
		}
	}
	
	//	==============================================================================
	//	enum
	//	==============================================================================
	public enum N_STAFFROLE_L
	{
STAFF0000,
STAFF0001,
STAFF0002,
STAFF0003,
STAFF0004,
STAFF0005,
STAFF0006,
STAFF0007,
STAFF0008,
STAFF0009,
STAFF0010,
STAFF0011,
STAFF0012,
STAFF0013,
STAFF0014,
STAFF0015,
STAFF0016,
STAFF0017,
STAFF0018,
STAFF0019,
STAFF0020,
STAFF0021,
STAFF0023,
STAFF0024,
STAFF0025,
STAFF0026,
STAFF0027,
STAFF0028,
STAFF0029,
STAFF0030,
STAFF0031,
STAFF0032,
STAFF0033,
STAFF0034,
STAFF0035,
STAFF0036,
STAFF0037,
STAFF0038,
STAFF0039,
STAFF0040,
STAFF0040a,
STAFF0041,
STAFF0042,
STAFF0043,
STAFF0044,
STAFF0046,
STAFF0047,
STAFF0048,
STAFF0049,
STAFF0050,
STAFF0051,
STAFF0052,
STAFF0053,
STAFF0054,
STAFF0055,
STAFF0056,
STAFF0057,
STAFF0058,
STAFF0059,
STAFF0060,
STAFF0060a,
STAFF0061,
STAFF0062,
STAFF0063,
STAFF0064,
STAFF0065,
STAFF0066,
STAFF0067,
STAFF0068,
STAFF0069,
STAFF0070,
STAFF0071,
STAFF0072,
STAFF0073,
STAFF0074,
STAFF0075,
STAFF0076,
STAFF0077,
STAFF0078,
STAFF0079,
STAFF0080,
STAFF0081,
STAFF0082,
STAFF0083,
STAFF0084,
STAFF0085,
STAFF0086,
STAFF0087,
STAFF0088,
STAFF0089,
STAFF0090,
STAFF0091,
STAFF0092,
STAFF0093,
STAFF0094,
STAFF0095,
STAFF0096,
STAFF0097,
STAFF0098,
STAFF0099,
STAFF0100,
STAFF0101,
STAFF0102,
STAFF0103,
STAFF0104,
STAFF0105,
STAFF1000,
STAFF1001,
STAFF1002,
STAFF1003,
STAFF1003a,
STAFF1004,
STAFF1005,
STAFF1006,
STAFF1008,
STAFF1010,
STAFF1012,
STAFF1014,
STAFF1014a,
STAFF1015,
STAFF1016,
STAFF1016a,
STAFF1017,
STAFF1019,
STAFF1020,
STAFF1021,
STAFF1022,
STAFF1023,
STAFF1024,
STAFF1025,
STAFF1026,
STAFF1027,
STAFF1028,
STAFF1029,
STAFF1030,
STAFF1031a,
STAFF1031b,
STAFF1031c,
STAFF1031d,
STAFF1032,
STAFF1033,
STAFF1034,
STAFF1035,
STAFF1036,
STAFF1037,
STAFF1037a,
STAFF1037b,
STAFF1037d,
STAFF1037e,
STAFF1037f,
STAFF1037g,
STAFF1037h,
STAFF1037i,
STAFF1037j,
STAFF1038,
STAFF1039,
STAFF1039a,
STAFF1040,
STAFF1040a,
STAFF1041,
STAFF1041a,
STAFF1041b,
STAFF1041c,
STAFF1041d,
STAFF1041e,
STAFF1041f,
STAFF1042,
STAFF1043,
STAFF1043a,
STAFF1044,
STAFF1044a,
STAFF1044b,
STAFF1045,
STAFF1045a,
STAFF1045b,
STAFF1045c,
STAFF1049,
STAFF1050,
STAFF1050a,
STAFF1051,
STAFF1052,
STAFF1052a,
STAFF1052b,
STAFF1053,
STAFF1054,
STAFF1054a,
STAFF1055,
STAFF1055a,
STAFF1055b,
STAFF1056,
STAFF1056a,
STAFF1056b,
STAFF1056c,
STAFF1056d,
STAFF1056e,
STAFF1058,
STAFF1059,
STAFF1059a,
STAFF1060,
STAFF1060a,
STAFF1061,
STAFF1061a,
STAFF1061b,
STAFF1061c,
STAFF1061d,
STAFF1061e,
STAFF1061f,
STAFF1061g,
STAFF1062,
STAFF1063,
STAFF1064,
STAFF1065,
STAFF1066,
STAFF1067,
STAFF1068,
STAFF1069,
STAFF1070,
STAFF1071,
STAFF1072,
STAFF1073,
STAFF1074,
STAFF1075,
STAFF1076,
STAFF1077,
STAFF1078,
STAFF1079,
STAFF1079a,
STAFF1080,
STAFF1081,
STAFF1082,
STAFF1083,
STAFF1084,
STAFF1085,
STAFF1086,
STAFF1087,
STAFF1088,
STAFF1089,
STAFF1090,
STAFF1091,
STAFF1092,
STAFF1093,
STAFF1094,
STAFF1095,
STAFF1096,
STAFF1096a,
STAFF1096b,
STAFF1096c,
STAFF1096d,
STAFF1096e,
STAFF1097,
STAFF1098,
STAFF1099,
STAFF1100,
STAFF1101,
STAFF1102,
STAFF1103,
STAFF1104,
STAFF1105,
STAFF1106,
STAFF1107,
STAFF1108,
STAFF1109,
STAFF1110,
STAFF1111,
STAFF1112,
STAFF1113,
STAFF1114,
STAFF1115,
STAFF1116,
STAFF1117,
STAFF1118,
STAFF1119,
STAFF1120,
STAFF1121,
STAFF1122,
STAFF1123,
STAFF1124,
STAFF1125,
STAFF1126,
STAFF1126a,
STAFF1126b,
STAFF1127,
STAFF1127a,
STAFF1128,
STAFF1129,
STAFF1130,
STAFF1131,
STAFF1132,
STAFF1133,
STAFF1134,
STAFF1134a,
STAFF1134b,
STAFF1134c,
STAFF1134d,
STAFF1134e,
STAFF1134f,
STAFF1134g,
STAFF1134h,
STAFF1135,
STAFF1136,
STAFF1137,
STAFF1138,
STAFF1139,
STAFF1140,
STAFF1140a,
STAFF1141,
STAFF1141a,
STAFF1142,
STAFF1143,
STAFF1144,
STAFF1145,
STAFF1146,
STAFF1147,
STAFF1148,
STAFF1149,
STAFF1150,
STAFF1151,
STAFF1152,
STAFF1153,
STAFF1154,
STAFF1155,
STAFF1156,
STAFF1157,
STAFF1157a,
STAFF1158,
STAFF1159,
STAFF1160,
STAFF1161,
STAFF1162,
STAFF1162a,
STAFF1163,
STAFF1164,
STAFF1165,
STAFF1166,
STAFF1167,
STAFF1168,
STAFF1169,
STAFF1170,
STAFF1171,
STAFF1172,
STAFF1173,
STAFF1174,
STAFF1175,
STAFF1176,
STAFF1177,
STAFF1178,
STAFF1179,
STAFF1180,
STAFF1181,
STAFF1182,
STAFF1183,
STAFF1184,
STAFF1185,
STAFF1186,
STAFF1187,
STAFF1188,
STAFF1188a,
STAFF1188b,
STAFF1189,
STAFF1190,
STAFF1191,
STAFF1192,
STAFF1193,
STAFF1193a,
STAFF1194,
STAFF1195,
STAFF1196,
STAFF1197,
STAFF1198,
STAFF1199,
STAFF1200,
STAFF1201,
STAFF1202,
STAFF1203,
STAFF1204,
STAFF1205,
STAFF1206,
STAFF1207,
STAFF1208,
STAFF1209,
STAFF1209a,
STAFF1209b,
STAFF1210,
STAFF1211,
STAFF1212,
STAFF1213,
STAFF1214,
STAFF1214a,
STAFF1215,
STAFF1216,
STAFF1216a,
STAFF1217,
STAFF1218,
STAFF1219,
STAFF1220,
STAFF1221,
STAFF1222,
STAFF1223,
STAFF1224,
STAFF1225,
STAFF1226,
STAFF1227,
STAFF1228,
STAFF1229,
STAFF1230,
STAFF1230a,
STAFF1231,
STAFF1232,
STAFF1233,
STAFF1234,
STAFF1235,
STAFF1236,
STAFF1237,
STAFF1238,
STAFF1239,
STAFF1239a,
STAFF1239b,
STAFF1239c,
STAFF1240,
STAFF1240a,
STAFF1241,
STAFF1242,
STAFF1243,
STAFF1243a,
STAFF1244,
STAFF1245,
STAFF1246,
STAFF1246a,
STAFF1246b,
STAFF1247,
STAFF1248,
STAFF1249,
STAFF1249a,
STAFF1249b,
STAFF1249ca,
STAFF1249cb,
STAFF1249cc,
STAFF1249cd,
STAFF1249ce,
STAFF1249cf,
STAFF1249cg,
STAFF1249ch,
STAFF1249ci,
STAFF1249cj,
STAFF1249da,
STAFF1249db,
STAFF1249dc,
STAFF1249dd,
STAFF1249de,
STAFF1249df,
STAFF1249ea,
STAFF1249eb,
STAFF1249ec,
STAFF1249ed,
STAFF1249ee,
STAFF1249ef,
STAFF1249eg,
STAFF1249eh,
STAFF1249ei,
STAFF1249ej,
STAFF1249f,
STAFF1249fa,
STAFF1249fb,
STAFF1249fc,
STAFF1249fd,
STAFF1249fe,
STAFF1249ff,
STAFF1249fg,
STAFF1249fh,
STAFF1249ga,
STAFF1249gb,
STAFF1249gc,
STAFF1249gd,
STAFF1249ge,
STAFF1249gf,
STAFF1249ha,
STAFF1249hb,
STAFF1249hc,
STAFF1249hd,
STAFF1249he,
STAFF1249hf,
STAFF1249ia,
STAFF1249ib,
STAFF1249ic,
STAFF1249id,
STAFF1249ie,
STAFF1249if,
STAFF1249ja,
STAFF1249jb,
STAFF1249jc,
STAFF1249jd,
STAFF1249je,
STAFF1249jf,
STAFF1249jg,
STAFF1249jh,
STAFF1249ka,
STAFF1249kb,
STAFF1249kc,
STAFF1249kd,
STAFF1249ke,
STAFF1249kf,
STAFF1249kg,
STAFF1249kh,
STAFF1249ki,
STAFF1249kj,
STAFF1250,
STAFF1251,
STAFF1251a,
STAFF1252,
STAFF1252a,
STAFF1255,
STAFF1255a,
STAFF1256,
STAFF1256a,
STAFF1257,
STAFF1257a,
STAFF1258,
STAFF1259,
STAFF1259a,
STAFF1259b,
STAFF1260,
STAFF1260a,
STAFF1261,
STAFF1261a,
STAFF1261b,
STAFF1262,
STAFF1263,
STAFF1264,
STAFF1265,
STAFF1266,
STAFF1266a,
STAFF1266b,
STAFF1267,
STAFF1268,
STAFF1269,
STAFF1270,
STAFF1271,
STAFF1272,
STAFF1273,
STAFF1274,
STAFF1275,
STAFF1276,
STAFF1277,
STAFF1278,
STAFF1278a,
STAFF1278b,
STAFF1279,
STAFF1280,
STAFF1281,
STAFF1282,
STAFF1283,
			/// <summary>
			/// MAX equals the number of entries, not a line index.
			/// </summary>
			MAX
	}
}
