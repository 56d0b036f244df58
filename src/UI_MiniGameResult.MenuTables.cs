/*
 * Holds the static data behind OtosuMenuObj's screens. Ordered lists of PRCFUNC steps are each
 * wrapped, together with init, regr, draw and term callbacks, into a PRCSEQ, and screen-coordinate
 * and sprite-pattern tables cover title characters, buttons, messages and ranking rows. A list
 * gives its steps in run order, so each screen's flow (read data, fade in, wait on input or the
 * link, fade out, save, disconnect, change scene) can be read straight from its array. In every
 * list here, a fade initializer sits directly before its running step. The black and title
 * variants replace only the initializer, while the running step stays prc_OtosuMenu_FadeIn or
 * prc_OtosuMenu_FadeOut. Parallel tables share an index, so the Nth entry of matching X, Y and
 * pattern arrays describes the same button or row, and every field is static and shared by all
 * uses of the class.
 */
using UnityEngine;

//--------------------------------------------------------------------------
//--------------------------------------------------------------------------
//--------------------------------------------------------------------------
public partial class UI_MiniGameResult : MonoBehaviour {

	//---------------------------------------------------------------------
	//---------------------------------------------------------------------
	//---------------------------------------------------------------------
	private partial class OtosuMenuObj {
		//---------------------------------------------
		private static bool	isFadeing = false;

		//---------------------------------------------
		// 1pモードのメインメニュー
		//---------------------------------------------
		// タイトル表示キャラパレット
		private static readonly string[] TitleCharapb = new string[] {
			"MbsChara00",
			"MbsChara01_02",
			"MbsChara01_02",
			"MbsChara03_05",
			"MbsChara04_06",
			"MbsChara03_05",
			"MbsChara04_06"
		};

		// 表示キャラのCPNo
		private static readonly int[] TitleCharaAn = new int[] {
			 0, 0, 1, 0, 0, 1, 1
		};

		// タイトル表示キャラの名前の基本座標
		private static ushort[,] OtosuMenu1pNameTbl = new ushort[,] {
			{  0, 21, 65535, 65535 },	// 00	ひさし
			{  0, 23, 65535, 65535 },	// 01	あおい
			{  0,  1, 65535, 65535 },	// 02	ヒデオ
			{  0,  2, 65535, 65535 },	// 03	ダダ
			{  0, 19, 65535, 65535 },	// 04	ダンテ
			{  0, 15, 65535, 65535 },	// 05	クー
			{  0, 28, 29, 30 },			// 06	カジカレ
			{  0, 31, 32, 33 },			// 07	ハケン
			{  0, 12, 65535, 65535 },	// 08	GH
			{  2, 13, 65535, 65535 },	// 09	WIL
			{  0, 20, 65535, 65535 },	// 10	どべ2
			{  0, 14, 65535, 65535 },	// 11	でん
			{  0, 15, 65535, 65535 },	// 12	クー
			{  0, 18, 18, 65535 },		// 13	?
			{ 23, 22, 34, 35 },			// 14	ヒカリアイ
			{ 23, 17, 65535, 65535 },	// 15	シー
			{ 23, 11, 11, 65535 },		// 16	?
			{  0, 10, 10, 10 },			// 17	スターク
			{  0, 19, 65535, 65535 },	// 18	ダンテ
			{ 23, 21, 65535, 65535 },	// 19	ひさし
			{  0, 16, 65535, 65535 },	// 20	テラー
			{ 23, 25, 25, 25 },			// 21	ヘドニク
			{  0,  5, 65535, 65535 },	// 22	シロ
			{ 26,  6, 65535, 65535 },	// 23	アイ
			{  2,  7, 65535, 65535 },	// 24	KHR
			{  1,  8, 65535, 65535 },	// 25	VOX
			{  0,  9, 65535, 65535 },	// 26	ARG
			{ 23,  5, 65535, 65535 },	// 27	シロ
			{ 23,  5, 65535, 65535 },	// 28	シロ
			{  0, 23, 65535, 65535 },	// 29	あおい
			{  0, 24, 65535, 65535 },	// 30	あおい
			{  0, 21, 65535, 65535 },	// 31	ひさし
			{  0, 21, 65535, 65535 },	// 32	ひさし
			{  0, 23, 65535, 65535 },	// 33	あおい
			{  0, 21, 65535, 65535 },	// 34	ひさし
			{  0, 23, 65535, 65535 },	// 35	あおい
			{  0, 23, 21, 65535 },		// 36	あおいとひさし
			{  0, 27, 25, 16 },			// 37	ベアトリーチェ
			{  0, 12, 65535, 65535 },	// 38	GH
			{  0, 13, 65535, 65535 },	// 39	WIL
			{  0, 20, 65535, 65535 },	// 40	テラー
			{  0, 14, 65535, 65535 },	// 41
			{  0, 18, 65535, 65535 },	// 42	?
			{  0, 34, 65535, 65535 }	// 43	それいゆ
		};

		// 各キャラ先頭表示位置テーブル
		private static int[] tcharasposx = new int[] {
			-606,	// 00
			 996,	// 01
			 -68,	// 02
			 588,	// 03
			  66,	// 04
			 602,	// 05
			 174	// 06
		};

		// 各キャラ先頭表示位置テーブル
		private static int[] tcharasposy = new int[] {
			 186,	// 00
			 354,	// 01
			 712,	// 02
			 710,	// 03
			 710,	// 04
			 702,	// 05
			 706	// 06
		};
		// 各キャラフェードイン距離テーブル
		private static int[] tcharadistx = new int[] {
			1166,	// 00
			-1010,	// 01
			   0,	// 02
			   0,	// 03
			   0,	// 04
			   0,	// 05
			   0	// 06
		};

		// 各キャラフェードイン距離テーブル
		private static int[] tcharadisty = new int[] {
			   0,	// 00
			   0,	// 01
			-554,	// 02
			-560,	// 03
			-658,	// 04
			-686,	// 05
			-754	// 06
		};

		// Ｚ座標テーブル
		private static float[] tcharaposz = new float[] {
			0.17f,	// 00
			0.17f,	// 01
			0.13f,	// 02
			0.13f,	// 03
			0.12f,	// 04
			0.12f,	// 05
			0.10f	// 06
		};

	//---------------------------------------------

		//---------------------------------------------
		// 1ｐモード結果発表
		//---------------------------------------------
		private static float	retrycount = 0.0f;
		/// <summary>
		/// Static flag that starts false and is grouped with retrycount under the 1p result
		/// heading. Because it is static, a value set during one run stays in place for later runs
		/// until some code assigns it again.
		/// </summary>
		private static bool		isStateGet = false;

		//---------------------------------------------
		// 親子モード結果発表
		//---------------------------------------------
		// ペアボタンリード順(左が下面、右が上面)
		private static readonly int[] confbtnx = new int[] {
			190,
			510
		};

		// 認定ボタンＰａｔ(下面オフ時)
		private static readonly int[] confbtnp = new int[] {
			45,
			47
		};

		// 認定ボタンＰａｔ(下面オン時)
		private static readonly int[] confbtnpo = new int[] {
			46,
			48
		};

		// 認定ボタンＰａｔ(下面オフ時)
		private static readonly int[] confbtnpE = new int[] {
			49,
			51
		};

		// 認定ボタンＰａｔ(下面オン時)
		private static readonly int[] confbtnpoE = new int[] {
			50,
			52
		};

		// 結果情報
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Parent_Result = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SetReg),					// レジスタエリア設定
			new UI_MiniGameResult.PRCFUNC(prc_NRM_LoadGlobalDat),			// グローバル情報リード
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Parent_Sel_i),			// 親セレクト
			new UI_MiniGameResult.PRCFUNC(prc_NRM_CalcGlobalResult),		// グローバル情報リード
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Parent_Sel),				// 親セレクト
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),			// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SaveGlobalDat),			// グローバル情報セーブ
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_EndTusin_i),		// 終了通信初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_EndTusin),			// 終了通信
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Parent_Disconnect),		// 切断
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_ReqMenuResult),		// リザルトへ戻る
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		/// <summary>
		/// Child side of the result flow. Where the parent list runs prc_NRM_Parent_Sel, this one
		/// waits with prc_NRM_Child_Wait_i and prc_NRM_Child_Wait. After fading out it runs
		/// prc_NRM_Child_Disconnect_NoEnd before saving, then prc_CHG_EntryAgain, the
		/// end-communication initializer, a second disconnect and the end-communication step. The
		/// parent list saves right after its fade-out and has a single disconnect, placed after end
		/// communication. Both lists close with prc_OtosuMenu_ReqMenuResult.
		/// </summary>
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Child_Result = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SetReg),					// レジスタエリア設定
			new UI_MiniGameResult.PRCFUNC(prc_NRM_LoadGlobalDat),			// グローバル情報リード
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Child_Wait_i),			// チャイルド待ち
			new UI_MiniGameResult.PRCFUNC(prc_NRM_CalcGlobalResult),		// グローバル情報リード
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Child_Wait),				// チャイルド待ち
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),			// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Child_Disconnect_NoEnd),	// 切断
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SaveGlobalDat),			// グローバル情報セーブ
			new UI_MiniGameResult.PRCFUNC(prc_CHG_EntryAgain),				// 入りなおし
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_EndTusin_i),		// 終了通信初期化
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Child_Disconnect),		// 切断
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_EndTusin),			// 終了通信
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_ReqMenuResult),		// リザルトへ戻る
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		/// <summary>
		/// 1p result flow, with no connect, wait or disconnect steps. prc_NGM_Set1pmodeDat runs
		/// before the ranking initializer. prc_NRM_CalcGlobalResult runs here only after the
		/// fade-out, whereas the parent and child lists run it before fading in. The list ends with
		/// prc_OtosuMenu_ReqField rather than the result-menu request.
		/// </summary>
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_1p_Result = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SetReg),					// レジスタエリア設定
			new UI_MiniGameResult.PRCFUNC(prc_NRM_LoadGlobalDat),			// グローバル情報リード
			new UI_MiniGameResult.PRCFUNC(prc_NGM_Set1pmodeDat),			// 1pモードのデータ設定
			new UI_MiniGameResult.PRCFUNC(prc_NGM_ShowRanking1p_i),			// ランキング表示
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NGM_ShowRanking1p),			// ランキング表示
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),			// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_CalcGlobalResult),		// グローバル情報リード
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SaveGlobalDat),			// グローバル情報セーブ
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_ReqField),			// フィールドへ戻る
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      図鑑モード表示
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Tutorial_multi = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main_i),					// 情報をリード
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main_multi),
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),			// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      メインメニュー
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Title = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main1_i),					// メイン１
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main1_Wait_i),			// ウェイト
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main1_Wait),				// ウェイト
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main1),					// メイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main2_i),					// メイン2初期化
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main2),					// メイン２
			new UI_MiniGameResult.PRCFUNC(prc_CHG_Title2),					// タイトル２
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      メインメニュー
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Title2 = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_MainTitle_i),
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeInTitle_i),		// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeInTitle),		// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_MainTitle),
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),			// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_CHG_SelRole),					// 役割セレクト
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      役割セレクト
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_SelRole = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Sel_i),					// 役割セレクト
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Sel),						// 役割セレクト
			new UI_MiniGameResult.PRCFUNC(prc_CHG_Sel),						// シーン変更
			new UI_MiniGameResult.PRCFUNC(prc_CHG_Sel_Wait),				// シーン変更待ち
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      スタートウェイト
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Parent_WaitStart = {
			// 親処理フロー
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SetReg),					// レジスタエリア設定
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),			// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_GetSelfNum),				// 自分の番号取得
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SaveGlobalDat),			// グローバル情報セーブ
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Parent_Disconnect_NoEnd_WaitStart),		// 切断
			new UI_MiniGameResult.PRCFUNC(prc_CHG_Parent_StageSel),			// ステージセレクトへ
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      スタートウェイト
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Child_Disconnect = {
			// 子処理フロー
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Child_Disconnect),		// 切断
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      スタートウェイト
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Parent_Disconnect = {
			// 親処理フロー
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Parent_DisconnectChild),	// 切断
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Parent_Disconnect),		// 切断
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      スタートウェイト
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Child_WaitStart = {
			// 子処理フロー
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SetReg),					// レジスタエリア設定
			new UI_MiniGameResult.PRCFUNC(prc_NRM_GetSelfNum),				// 自分の番号取得
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SaveGlobalDat),			// グローバル情報セーブ
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Child_Disconnect_NoEnd),	// 切断
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),			// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_CHG_Child_StageSel),			// ステージセレクトへ
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      ステージセレクト
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Parent_SelStage = {
			// 親処理フロー
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SetReg),									// レジスタエリア設定
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Parent_WaitChildConnect_i_SelStage),		// ステージセレクト
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),							// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),							// フェードイン
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Parent_Sel_i_SelStage),					// ステージセレクト
			new UI_MiniGameResult.PRCFUNC(prc_CHG_Parent_Sel_SelStage),						// シーン変更
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),							// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),							// フェードアウト
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SaveGlobalDat),							// グローバル情報セーブ
			new UI_MiniGameResult.PRCFUNC(prc_LOOP_EntryBaybadge),							// バベルバッジを登録する
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      ステージセレクト
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Child_SelStage = {
			// 子処理フロー
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SetReg),				// レジスタエリア設定
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Child_Wait_i_SelStage),	// ステージセレクト
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),		// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),		// フェードイン
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Child_Wait_SelStage),	// ステージセレクト
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SaveGlobalDat),		// グローバル情報セーブ
			new UI_MiniGameResult.PRCFUNC(prc_LOOP_EntryBaybadge),		// バベルバッジを登録する
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//-----------------------------　データ削除メニュー

		//------------------------------      メインメニュー
		private static UI_MiniGameResult.PRCFUNC[] prcset_DataDelMenu = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main0_i),				// メイン１
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),		// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),		// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_ETC_MainConfirm),			// 本気？
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_BREAK),
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main1_i_DelMenu),		// メイン２
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeIn_i),	// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),		// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_ETC_MainConfirm),			// 本気？
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_BREAK),
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト処理
	
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main2_i_DelMenu),		// メイン３
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeIn_i),	// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),		// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_ETC_MainConfirm),			// 本気？
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BackupInit),			// バックアップを初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BackUpDel_i),			// バックアップを破棄
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main3_i),				// メイン４
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeIn_i),	// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),		// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BackUpDel),			// バックアップを破棄
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main4_i),				// メイン４
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeIn_i),	// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),		// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main4),
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_ReqField2),		// フィールドへ
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		/// <summary>
		/// Corrupt-save flow in two screens. The first screen shows its message, fades in, runs
		/// prc_NRM_BackupInit, and then splits the backup deletion into prc_NRM_BackUpDel_i, a
		/// prc_NRM_TimerWait step and prc_NRM_BackUpDel, so the wait falls between the two halves.
		/// After a black fade-out and black fade-in, the second screen runs
		/// prc_NRM_BrokenDataMain1_i and prc_NRM_BrokenDataMain1. The list closes on
		/// prc_LOOP_ReqTitleFileSel.
		/// </summary>
		private static UI_MiniGameResult.PRCFUNC[] prcset_BrokenDataMenu = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BrokenDataMain0_i),		// データが壊れてます
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
	
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BackupInit),				// バックアップを初期化
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BackUpDel_i),				// バックアップを破棄
			new UI_MiniGameResult.PRCFUNC(prc_NRM_TimerWait),				// ウェイト
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BackUpDel),				// バックアップを破棄

			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),	// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BrokenDataMain1_i),		// データが壊れてます
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeIn_i),		// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BrokenDataMain1),			// データが壊れてます
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),	// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_LOOP_ReqTitleFileSel),		// データ読み込みへ
		};

		/// <summary>
		/// First-time initialisation flow, laid out like prcset_BrokenDataMenu but with neither
		/// prc_NRM_BackupInit nor the timer wait, so prc_NRM_BackUpDel follows its initializer
		/// directly. Its second screen is opened by prc_NRM_FirstDataInitMain1_i but handled by
		/// prc_NRM_BrokenDataMain1, the same step the corrupt-save flow uses, so a change to that
		/// step affects both menus.
		/// </summary>
		private static UI_MiniGameResult.PRCFUNC[] prcset_FirstDataInitMenu = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_FirstDataInitMain0_i),	// 初期化しますか？
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理

			new UI_MiniGameResult.PRCFUNC(prc_NRM_BackUpDel_i),				// バックアップを破棄
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BackUpDel),				// バックアップを破棄

			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),	// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_FirstDataInitMain1_i),	// データが壊れてます
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeIn_i),		// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_BrokenDataMain1),			// データが壊れてます
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),	// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_LOOP_ReqTitleFileSel),		// データ読み込みへ
		};

		/// <summary>
		/// Read-failure flow: a single message screen entered with a normal fade-in and left with a
		/// black fade-out, followed by prc_LOOP_ReqTitleFileSel. Only the first and fourth steps
		/// differ from prcset_WriteFailMenu.
		/// </summary>
		private static UI_MiniGameResult.PRCFUNC[] prcset_ReadFailMenu = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_ReadFail_i),				// データの読み込みに失敗しました
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_END_ReadFail),				// タッチして終了
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),	// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_LOOP_ReqTitleFileSel),		// データ読み込みへ
		};

		/// <summary>
		/// Write-failure flow, with the same shape as prcset_ReadFailMenu step for step. It has
		/// prc_NRM_WriteFail_i and prc_END_WriteFail in place of the read-failure steps, and both
		/// lists lead to prc_LOOP_ReqTitleFileSel.
		/// </summary>
		private static UI_MiniGameResult.PRCFUNC[] prcset_WriteFailMenu = {
			new UI_MiniGameResult.PRCFUNC(prc_NRM_WriteFail_i),				// データの書き込みに失敗しました
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_END_WriteFail),				// タッチして終了
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),	// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),			// フェードアウト処理
			new UI_MiniGameResult.PRCFUNC(prc_LOOP_ReqTitleFileSel),		// データ読み込みへ
		};
		/// <summary>
		/// Shortest list here. It runs prc_LOOP_ReqTitleFileSel and then prc_END, with no fade
		/// steps of its own.
		/// </summary>
		private static UI_MiniGameResult.PRCFUNC[] prcset_ReqTitleFileSel = {
			new UI_MiniGameResult.PRCFUNC(prc_LOOP_ReqTitleFileSel),		// データ読み込みへ
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};
		//--------------------------------------------------------------
		//--------------------------------------------------------------
		//--------------------------------------------------------------

		//------------------------------      Ｅｒｒｏｒ
		private static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_Error2 = {
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト
			new UI_MiniGameResult.PRCFUNC(prc_NRM_SetReg),				// レジスタエリア設定
			// マルチスタチューで通信切断
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Disconnect),				// 切断
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main2_i_Error1),			// 正常に通信できませんでした
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn_i),			// フェードイン初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeIn),			// フェードイン処理
			new UI_MiniGameResult.PRCFUNC(prc_NRM_Main_BlackScr),			// 通信エラー
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_ReqMenuResult),		// リザルトへ戻る
		};

		//---------------------------
		//   リザルトモード
		//---------------------------
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Parent_Result = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_Result),
			prcset_OtosuMenu_Parent_Result,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_Result)
		);

		/// <summary>
		/// Child result sequence. It shares S_ClsInit_Result and S_ClsTerm_Result with the parent
		/// and 1p result sequences, so the three differ only in their step lists. S_ClsRegr and
		/// S_ClsDraw are the regr and draw callbacks of every PRCSEQ in this file.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Child_Result = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_Result),
			prcset_OtosuMenu_Child_Result,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_Result)
		);

		/// <summary>
		/// 1p result sequence, built over prcset_OtosuMenu_1p_Result with the same result init and
		/// term callbacks as the parent and child versions.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_1p_Result = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_Result),
			prcset_OtosuMenu_1p_Result,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_Result)
		);

		/// <summary>
		/// Sequence for prcset_OtosuMenu_Tutorial_multi. Its init is the plain S_ClsInit while its
		/// term is S_ClsTerm_Result, so the two are not a matched pair by name. The two wait-start
		/// sequences and the error sequence use the same mix.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Tutorial_multi = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit),
			prcset_OtosuMenu_Tutorial_multi,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_Result)
		);

		//---------------------------
		//   通信一人でボタンだけ出す
		//---------------------------
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Title = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_Title),
			prcset_OtosuMenu_Title,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_Title)
		);
		/// <summary>
		/// Second title sequence, with its own S_ClsInitMainTitle and S_ClsTermMainTitle pair. The
		/// last step of prcset_OtosuMenu_Title before prc_END is prc_CHG_Title2, and this
		/// sequence's list in turn closes with prc_CHG_SelRole before prc_END. It is the only list
		/// here that fades in with the title fade steps.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Title2 = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInitMainTitle),
			prcset_OtosuMenu_Title2,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTermMainTitle)
		);
		/// <summary>
		/// Role-select sequence. Its list fades in but has no fade-out steps: after prc_NRM_Sel it
		/// goes straight to prc_CHG_Sel and then prc_CHG_Sel_Wait, which sits between the change
		/// step and prc_END.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_SelRole = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_SelRole),
			prcset_OtosuMenu_SelRole,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_SelRole)
		);
		/// <summary>
		/// Parent wait-start sequence. Its list fades out first, and only afterwards runs
		/// prc_NRM_GetSelfNum, the save, prc_NRM_Parent_Disconnect_NoEnd_WaitStart and
		/// prc_CHG_Parent_StageSel.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Parent_WaitStart = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit),
			prcset_OtosuMenu_Parent_WaitStart,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_Result)
		);
		/// <summary>
		/// Child wait-start sequence. Unlike the parent version, its list runs prc_NRM_GetSelfNum,
		/// the save and prc_NRM_Child_Disconnect_NoEnd while the screen is still shown. It fades
		/// out only afterwards, just before prc_CHG_Child_StageSel.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Child_WaitStart = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit),
			prcset_OtosuMenu_Child_WaitStart,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_Result)
		);
		/// <summary>
		/// Parent stage-select sequence, sharing S_ClsInit_SelStage and S_ClsTerm_SelStage with the
		/// child version. Its list runs prc_NRM_Parent_WaitChildConnect_i_SelStage before fading in
		/// and runs prc_CHG_Parent_Sel_SelStage before fading out. Both stage-select lists then
		/// save and run prc_LOOP_EntryBaybadge.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Parent_SelStage = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_SelStage),
			prcset_OtosuMenu_Parent_SelStage,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_SelStage)
		);
		/// <summary>
		/// Child stage-select sequence. Its list uses prc_NRM_Child_Wait_i_SelStage and
		/// prc_NRM_Child_Wait_SelStage in the places of the parent's steps and has no separate
		/// scene-change step before its fade-out.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Child_SelStage = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_SelStage),
			prcset_OtosuMenu_Child_SelStage,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_SelStage)
		);

		//-------------------------------
		//   データ削除メニュー
		//-------------------------------
		private static UI_MiniGameResult.PRCSEQ cls_DataDelMenu = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_DataDel),
			prcset_DataDelMenu,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_DataDel)
		);

		/// <summary>
		/// Corrupt-save sequence. It reuses S_ClsInit_DataDel and S_ClsTerm_DataDel, the pair
		/// shared by the data-delete, first-initialisation, read-failure and write-failure
		/// sequences, so a change to either callback reaches all five menus.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_BrokenDataMenu = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_DataDel),
			prcset_BrokenDataMenu,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_DataDel)
		);

		/// <summary>
		/// First-initialisation sequence over prcset_FirstDataInitMenu, using the data-delete init
		/// and term pair.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_FirstDataInitMenu = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_DataDel),
			prcset_FirstDataInitMenu,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_DataDel)
		);

		/// <summary>
		/// Read-failure sequence over prcset_ReadFailMenu, using the data-delete init and term
		/// pair.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_ReadFailMenu = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_DataDel),
			prcset_ReadFailMenu,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_DataDel)
		);

		/// <summary>
		/// Write-failure sequence over prcset_WriteFailMenu, using the data-delete init and term
		/// pair.
		/// </summary>
		private static UI_MiniGameResult.PRCSEQ cls_WriteFailMenu = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit_DataDel),
			prcset_WriteFailMenu,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_DataDel)
		);

		//---------------------------
		//   エラー
		//---------------------------
		private static UI_MiniGameResult.PRCSEQ cls_OtosuMenu_Error2 = new UI_MiniGameResult.PRCSEQ(
			new UI_MiniGameResult.PRCINIT	(S_ClsInit),
			prcset_OtosuMenu_Error2,
			new UI_MiniGameResult.PRCREGR	(S_ClsRegr),
			new UI_MiniGameResult.PRCDRAW	(S_ClsDraw),
			new UI_MiniGameResult.PRCTERM	(S_ClsTerm_Result)
		);

		//------------------------------      ノーマルフェードアウト
		public static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_FadeOutNormal = {
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//------------------------------      ノーマルフェードアウト　黒
		public static UI_MiniGameResult.PRCFUNC[] prcset_OtosuMenu_FadeOutBlack = {
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_BlackFadeOut_i),		// フェードアウト初期化
			new UI_MiniGameResult.PRCFUNC(prc_OtosuMenu_FadeOut),		// フェードアウト
			new UI_MiniGameResult.PRCFUNC(UI_MiniGameResult.prc_END)
		};

		//---------------------------------------------
		// 親子モード結果発表
		//---------------------------------------------
		//------------------------------      役割ボタンリード
		private static readonly int[] SelRoleBtnX = new int[] {
			838,
			174,
			174,
			174
		};
		/// <summary>
		/// Y positions for the four role buttons, indexed like SelRoleBtnX. Button 0 sits at (838,
		/// 14). Buttons 1 to 3 share x 174 and step down 140 apart, so button 2 is drawn at (174,
		/// 322).
		/// </summary>
		private static readonly int[] SelRoleBtnY = new int[] {
			 14,
			182,
			322,
			462
		};
		/// <summary>
		/// Base patterns for the four role buttons. Each button's alternate pattern in SelRoleBtnPO
		/// is this value plus one, e.g. button 3 uses 6 and 7.
		/// </summary>
		private static readonly int[] SelRoleBtnP = new int[] {
			0,
			2,
			4,
			6
		};
		/// <summary>
		/// Alternate role-button patterns, each exactly one above SelRoleBtnP at the same index: 1,
		/// 3, 5, 7.
		/// </summary>
		private static readonly int[] SelRoleBtnPO = new int[] {
			1,
			3,
			5,
			7
		};
		/// <summary>
		/// Pattern set parallel to SelRoleBtnP. Entry 0 keeps the same pattern 0, while buttons 1
		/// to 3 use 8, 10 and 12, which are six above their SelRoleBtnP values.
		/// </summary>
		private static readonly int[] SelRoleBtnPE = new int[] {
			0,
			8,
			10,
			12
		};
		/// <summary>
		/// Alternate patterns for SelRoleBtnPE, each one above its entry, so button 0 uses pattern
		/// 1 in both sets.
		/// </summary>
		private static readonly int[] SelRoleBtnPOE = new int[] {
			1,
			9,
			11,
			13
		};

		//------------------------------      再戦・変更ボタンリード
		private static readonly int[] WSPBtnX = new int[] {
			838,
			350
		};
		/// <summary>
		/// Y positions for the two WSP buttons. With WSPBtnX, button 0 is at (838, 14), the same
		/// spot as role button 0, and button 1 is at (350, 502).
		/// </summary>
		private static readonly int[] WSPBtnY = new int[] {
			14,
			 502
		};
		/// <summary>
		/// Base patterns for the two WSP buttons: 0 and 3.
		/// </summary>
		private static readonly int[] WSPBtnP = new int[] {
			0,
			3
		};
		/// <summary>
		/// Alternate WSP patterns, each one above WSPBtnP at the same index: 1 and 4.
		/// </summary>
		private static readonly int[] WSPBtnPO = new int[] {
			1,
			4
		};
		/// <summary>
		/// WSP pattern set parallel to WSPBtnP: button 0 keeps pattern 0, and button 1 moves from 3
		/// to 8.
		/// </summary>
		private static readonly int[] WSPBtnPE = new int[] {
			0,
			8
		};
		/// <summary>
		/// Alternate patterns for WSPBtnPE, each one above its entry: 1 and 9.
		/// </summary>
		private static readonly int[] WSPBtnPOE = new int[] {
			1,
			9
		};

		//------------------------------      再戦・変更ボタンリード
		private static readonly int[] WSCBtnX = new int[] {
			838,
			178,
			178,
			178
		};
		/// <summary>
		/// Y positions for the four WSC buttons. Buttons 1 to 3 are spaced 140 apart like the role
		/// buttons, but sit 10 lower and, with WSCBtnX, 4 further right. For example, WSC button 1
		/// is at (178, 192) against role button 1 at (174, 182).
		/// </summary>
		private static readonly int[] WSCBtnY = new int[] {
			14,
			192,
			332,
			472
		};
		/// <summary>
		/// Base WSC patterns. Button 0 uses 0 and buttons 1 to 3 all share pattern 5, so those
		/// three differ only in position.
		/// </summary>
		private static readonly int[] WSCBtnP = new int[] {
			0,
			5,
			5,
			5
		};
		/// <summary>
		/// Alternate WSC patterns, each one above WSCBtnP: 1 for button 0 and 6 for buttons 1 to 3.
		/// </summary>
		private static readonly int[] WSCBtnPO = new int[] {
			1,
			6,
			6,
			6
		};

		//------------------------------      ステージセレクトボタンX
		public static readonly int[] SSPBtnX = new int[] {
			502,
			502,
			502,
			644,
			644,
			644,
			786,
			786,
			786
		};

		//------------------------------      ステージセレクトボタンY
		public static readonly int[] SSPBtnY = new int[] {
			208,
			338,
			468,
			208,
			338,
			468,
			208,
			338,
			468
		};

		//------------------------------      ステージセレクトＰａｔ
		public static readonly int[] SSPBtnP = new int[] {
			7,
			8,
			9,
			10,
			11,
			12,
			13,
			14,
			15
		};

		//------------------------------      ステージセレクトＰａｔ
		public static readonly int[] SSPBtnPE = new int[] {
			18,
			19,
			20,
			21,
			22,
			23,
			24,
			25,
			26
		};

		//------------------------------      ステージセレクトキャラX
		public static readonly int[] SSPSprX = new int[] {
			56,
			48,
			502,
			48
		};

		//------------------------------      ステージセレクトキャラY
		public static readonly int[] SSPSprY = new int[] {
			146,
			176,
			208,
			176
		};

		//------------------------------      ステージセレクトキャラP
		public static readonly int[] SSPSprP = new int[] {
			2,
			0,
			16,
			6
		};

		//------------------------------      ステージセレクトステージP
		public static readonly int[] SSStgP = new int[] {
			0,
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			6
		};

		//------------------------------      ステージセレクトキャラP
		public static readonly int[] SSPSprPE = new int[] {
			2,
			0,
			16,
			17
		};

		//------------------------------      ステージセレクトステージP
		public static readonly int[] SSStgPE = new int[] {
			0,
			1,
			2,
			3,
			4,
			5,
			6,
			7,
			6
		};
		//---------------------------------------------
		//   メッセージ
		//---------------------------------------------
		//------------------------------      通常メッセージPat
		private static readonly int[] btnposx = {
			110,
			590,
			350
		};
		/// <summary>
		/// Message-button patterns indexed like btnposx (110, 590, 350), and btnpato holds each
		/// entry plus one. btnbasex lies 14 to the left of btnposx at every index, e.g. 110 − 14 =
		/// 96 and 590 − 14 = 576.
		/// </summary>
		private static readonly int[] btnpat = {
			28,
			37,
			30
		};
		/// <summary>
		/// Alternate message-button patterns, each a btnpat entry plus one: 29, 38, 31.
		/// </summary>
		private static readonly int[] btnpato = {
			29,
			38,
			31
		};

		//------------------------------      通常メッセージPat
		private static readonly int[] btnpatE = {
			39,
			43,
			41
		};
		/// <summary>
		/// Alternate patterns for btnpatE, each its entry plus one: 40, 44, 42. Index order matches
		/// the plain set, so index 1 uses 43 and 44 here against 37 and 38 there.
		/// </summary>
		private static readonly int[] btnpatoE = {
			40,
			44,
			42
		};

		//------------------------------      通常メッセージPat
		private static readonly int[] btnbasex = {
			96,
			576,
			336
		};
		//---------------------------------------------
		//   ランキング
		//---------------------------------------------
		private static readonly int[] rankposx = {
			142,
			686
		};
		/// <summary>
		/// Top y of the four ranking rows, spaced 108 apart. With rankposx, a row can sit in column
		/// x 142 or x 686.
		/// </summary>
		private static readonly int[] rankposy = {
			80,
			188,
			296,
			404
		};
		/// <summary>
		/// One pattern per ranking row, 0 to 3, indexed like rankposy.
		/// </summary>
		private static readonly int[] rankpat = {
			0,
			1,
			2,
			3
		};
		/// <summary>
		/// Plate y for each row, 10 below rankposy at the same index (80 becomes 90). playernumposy
		/// refers to this same array.
		/// </summary>
		private static readonly int[] plateposy = {
			90,
			198,
			306,
			414
		};
		/// <summary>
		/// Plate patterns 4 to 7, continuing directly after rankpat's 0 to 3.
		/// </summary>
		private static readonly int[] platepat = {
			4,
			5,
			6,
			7
		};
		/// <summary>
		/// Number y for each row, 72 below plateposy and 82 below rankposy, e.g. row 0 at 162 and
		/// row 3 at 486.
		/// </summary>
		private static readonly int[] numposy = {
			162,
			270,
			378,
			486
		};
		/// <summary>
		/// Ten consecutive patterns 8 to 17, so index i gives 8 + i (index 3 gives 11). They follow
		/// directly after platepat's last value of 7.
		/// </summary>
		private static readonly int[] numpatY = {
			8,
			9,
			10,
			11,
			12,
			13,
			14,
			15,
			16,
			17
		};
		/// <summary>
		/// Second set of ten patterns, 18 to 27, each 10 above numpatY at the same index; for
		/// example, index 3 gives 21 here against 11 there.
		/// </summary>
		private static readonly int[] numpatB = {
			18,
			19,
			20,
			21,
			22,
			23,
			24,
			25,
			26,
			27
		};
		/// <summary>
		/// Holds the plateposy array itself rather than a copy, because assigning an array copies
		/// only the reference. readonly stops the field from being reassigned but not its elements
		/// from being written, so a write through either name shows through both. plateposy appears
		/// earlier in this file, so its initializer runs first; moving this line above it would
		/// leave playernumposy null.
		/// </summary>
		private static readonly int[] playernumposy = plateposy;

		//------------------------------      名前位置Ｙ
		private static readonly int[] nameposy = {
			126,
			234,
			342,
			450
		};
	}
}
