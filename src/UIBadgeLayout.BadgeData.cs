/*
 * Holds the working data behind the badge menu: MenuBadgeData is a per-badge record, and MBWORK
 * owns the equipped grid setLst (first index chosen by deck), the stock and master lists with
 * their org copies, and the helpers that fill, sort, count and check them. MB_StkBdg_SetAll fills
 * stkLst from BadgeParam and BeBadge_Parm and mirrors each entry into orgStkLst. MB_BadgeDataSort
 * then packs the org list and reorders the displayed list, and its None order restores entries
 * from the org copy. Empty records carry id 65535, and psyID or ability 9999 mean none; the
 * comparers and class checks rely on both. Terminate calls Destroy on the menu objects.
 */
using UnityEngine;

public partial class UIBadgeLayout : MonoBehaviour {
	
//--------------------変数--------------------
	class MenuBadgeData
	{
		/// <summary>
		/// Every field is a small integer copied from parameter tables or derived from them; id
		/// 65535 marks an empty record, as set by SetNullData and by the MBWORK constructor.
		/// </summary>
		public ushort id { get; set; }
		public ushort bpBtl { get; set; }
		public ushort bpAcc { get; set; }
		public ushort bpSlp { get; set; }
		public ushort bpMin { get; set; }
		public ushort bpNow { get; set; }
		public ushort bpMax { get; set; }
		public uint bpConst { get; set; }
		public ushort nowLv { get; set; }
		public ushort pri { get; set; }
		public PlayerParam.eBadgeSlotType sc { get; set; }
		public ushort num { get; set; }
		public ushort howGet { get; set; }
		public uint btlNum { get; set; }
		public ushort grpID { get; set; }
		public ushort psyID { get; set; }
		public ushort psyRank { get; set; }
		public ushort brand { get; set; }
		public ushort lvupType { get; set; }
		public ushort bdgclass { get; set; }
		public uint yenBase { get; set; }
		public short yenAdd { get; set; }
		public ushort atkBase { get; set; }
		public short atkAdd { get; set; }
		public ushort gaugeType { get; set; }
		public ushort gaugeBase { get; set; }
		public short gaugeAdd { get; set; }
		public ushort bootType { get; set; }
		public ushort bootBase { get; set; }
		public short bootAdd { get; set; }
		public ushort rebootType { get; set; }
		public ushort rebootBase { get; set; }
		public short rebootAdd { get; set; }
		public ushort ability { get; set; }
		public ushort maxLV { get; set; }
		public ushort trgType { get; set; }
		public ushort[] mbsPrm { get; set; }
		// ｶﾝｽﾄﾗｸﾀ
		public MenuBadgeData(){
			// Seven entries, matching the fixed 0 to 6 indices that SetNullData, Copy and
			// MB_StkBdg_SetAll use.
			mbsPrm = new ushort[7];
		}
		// バッジのﾃﾞｰﾀをﾇﾙﾃﾞｰﾀにします 
		public void SetNullData(){
			// 65535 is the empty marker that every list scan and comparer tests; psyID and ability
			// 9999 below mean none, which sends CompareFunc_Psy_Ascend and MB_BadgeClassLimitCheck
			// down their other branches.
			id 			= 65535; 
			bpBtl 		= 0; 
			bpAcc 		= 0;
			bpSlp 		= 0; 
			bpMin 		= 0;
			bpNow 		= 0;
			bpMax 		= 0;
			bpConst 	= 0;
			nowLv 		= 0; 
			pri 		= 0; 
			sc 			= PlayerParam.eBadgeSlotType.Main; 
			num 		= 0; 
			howGet      = 0; 
			btlNum      = 0; 
			grpID      	= 0; 
			psyID      	= 9999; 
			psyRank     = 0;
			brand      	= 0; 
			lvupType    = 0; 
			bdgclass 	= 5; 
			
			yenBase	   	= 0; 
			yenAdd 		= 0;
			atkBase 	= 0; 
			atkAdd 		= 0; 
			gaugeType   = 0;
			gaugeBase 	= 0;
			gaugeAdd 	= 0; 
			bootType 	= 0; 
			bootBase 	= 0;
			bootAdd 	= 0;
			rebootType 	= 0;
			rebootBase 	= 0;
			rebootAdd 	= 0; 
			ability 	= 9999; 
			maxLV 		= lnofsy; 
			trgType 	= 0; 
			
			mbsPrm[0] = 0;
			mbsPrm[1] = 0;
			mbsPrm[2] = 0;
			mbsPrm[3] = 0;
			mbsPrm[4] = 0;
			mbsPrm[5] = 0;
			mbsPrm[6] = 0;
		}
		// バッジのﾃﾞｰﾀをコピーします
		public void Copy(MenuBadgeData iFrom){		
			// Copies value by value; the loop at the end writes into this record's own mbsPrm
			// array rather than taking iFrom's, so the two records stay independent, which the
			// in-place packing in MB_BadgeDataSort depends on.
			id 			= iFrom.id;
			bpBtl 		= iFrom.bpBtl;
			bpAcc 		= iFrom.bpAcc;
			bpSlp		= iFrom.bpSlp;
			bpMin		= iFrom.bpMin;
			bpNow		= iFrom.bpNow;
			bpMax		= iFrom.bpMax;
			bpConst	    = iFrom.bpConst;
			nowLv 		= iFrom.nowLv; 
			pri 		= iFrom.pri; 
			sc 			= iFrom.sc; 
			num 		= iFrom.num; 
			howGet      = iFrom.howGet; 
			btlNum      = iFrom.btlNum; 
			grpID      	= iFrom.grpID; 
			psyID      	= iFrom.psyID; 
			psyRank     = iFrom.psyRank; 
			brand      	= iFrom.brand; 
			lvupType    = iFrom.lvupType; 
			bdgclass 	= iFrom.bdgclass;
			yenBase	   	= iFrom.yenBase; 
			yenAdd 		= iFrom.yenAdd;
			atkBase 	= iFrom.atkBase; 
			atkAdd 		= iFrom.atkAdd; 
			gaugeType   = iFrom.gaugeType;
			gaugeBase 	= iFrom.gaugeBase;
			gaugeAdd 	= iFrom.gaugeAdd; 
			bootType 	= iFrom.bootType; 
			bootBase 	= iFrom.bootBase;
			bootAdd 	= iFrom.bootAdd;
			rebootType 	= iFrom.rebootType;
			rebootBase 	= iFrom.rebootBase;
			rebootAdd 	= iFrom.rebootAdd; 
			ability 	= iFrom.ability; 
			maxLV 		= iFrom.maxLV; 
			trgType 	= iFrom.trgType; 
			
			for (int ii=0; ii<7;ii++)
			{
				mbsPrm[ii] = iFrom.mbsPrm[ii];
			}
		}
		// バッジのﾃﾞｰﾀが同じかどうかをﾁｪｯｸします
		public bool isSame(MenuBadgeData iFrom)
		{
			// Returns false at the first differing field; only the fields from id through btlNum
			// take part, so records that differ only in later fields compare as the same.
			if(id			!= iFrom.id)			{return false;}
			if(bpBtl		!= iFrom.bpBtl)			{return false;}
			if(bpAcc		!= iFrom.bpAcc)			{return false;}
			if(bpSlp		!= iFrom.bpSlp)			{return false;}
			if(bpMin		!= iFrom.bpMin)			{return false;}
			if(bpNow		!= iFrom.bpNow)			{return false;}
			if(bpMax		!= iFrom.bpMax)			{return false;}
			if(bpConst		!= iFrom.bpConst)		{return false;}
			if(nowLv		!= iFrom.nowLv)			{return false;}
			if(pri			!= iFrom.pri)			{return false;}
			if(sc			!= iFrom.sc)			{return false;}
			if(num			!= iFrom.num)			{return false;}
			if(howGet		!= iFrom.howGet)		{return false;}
			if(btlNum		!= iFrom.btlNum)		{return false;}
	
			return true;
	
		}
		
    }
	
	private partial class MBWORK
	{		
		/// <summary>
		/// Read for stock item counts by the wallet, item and slot helpers.
		/// </summary>
		PlayerParam param;
		
		// ｺﾝｽﾄﾗｸﾀ 
		public MBWORK(){
			param = PlayerParam.GetPlayerParam;
			
			// First index is the deck selected by the deck property, second the slot; records are
			// allocated once here and later overwritten in place.
			setLst = new MenuBadgeData[4,(int)ControlBadge.eBadgeMax];
			for (int ii=0; ii<4; ii++) {
				for (int jj=0; jj<(int)ControlBadge.eBadgeMax; jj++) {
					setLst[ii,jj]  = new MenuBadgeData();
				}
			}
			
			// 256 stock and MSTBDG_MAX master entries, each paired with an org list of the same
			// size; all start with id 65535 so counts and sorts see no badges until the lists are
			// filled.
			stkLst    	= new MenuBadgeData[256];
			mstLst    	= new MenuBadgeData[MSTBDG_MAX];
			pst   		= new MenuBadgeData[32];
			orgStkLst 	= new MenuBadgeData[256];
			orgMstLst 	= new MenuBadgeData[MSTBDG_MAX];
			
			for (int ii=0; ii<256; ii++) {
				stkLst[ii] = new MenuBadgeData();
				orgStkLst[ii] = new MenuBadgeData();
				stkLst[ii].id = 65535;
				orgStkLst[ii].id = 65535;
			}
			for (int ii=0; ii<MSTBDG_MAX; ii++) {
				mstLst[ii] = new MenuBadgeData();
				orgMstLst[ii] = new MenuBadgeData();
				mstLst[ii].id = 65535;
				orgMstLst[ii].id = 65535;
			}
			for (int ii=0; ii<32; ii++) {
				pst[ii] = new MenuBadgeData();
			}
			selBdg  = new MenuBadgeData();
			movBdg 	= new MenuBadgeData();
			bdgDraw = new bool[32];
			icon 	= new ushort[3];
			btn1    = new ushort[2];
			btn2 	= new ushort[4];
			btn3 	= new ushort[4];
			helpBtn	= new ushort[3];
			sortBtn 	= new ushort[4];
			sortBtnCnd 	= new ushort[4];
			mstBdgNum   = new short[MSTBDG_MAX];
		}
		
		//--------------------定数--------------------
		// 心理ソート用テーブル(登録順→ソート名順)
		static private ushort[] psySortTbl={
			26, 24, 25, 14, 13, 16, 15, 17, 2, 3,
			53, 45, 30, 31, 44, 46, 42, 41, 43, 0,
			1, 32, 33, 34, 35, 36, 27, 48, 37, 38,
			63, 49, 40, 50, 56, 57, 4, 8, 7, 9,
			10, 12, 11, 5, 6, 20, 18, 19, 28, 29,
			21, 22, 23, 47, 39, 58, 59, 55, 51, 52,
			54, 60, 61, 62, 64
		};
		// 特性ソート用テーブル(登録順→ソート名順)
		static private ushort[] ablSortTbl={
			14, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26, 27, 15,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			41, 42, 43, 44, 45, 46, 36, 37, 38, 39, 64768, 28, 29, 30, 31, 32, 33, 34, 35,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			49, 50, 51, 52, 53, 54, 55, 56, 40, 57, 58,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			47, 48,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768, 64768,
			64768, 64768, 64768, 64768, 64768, 64768,
			0, 60, 59, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13
		};
		
		//--------------------プロパティ--------------------
		public MenuBadgeData[,] setLst {get;set;}			// バッジセットリスト（画面に表示されるデータ）
		public MenuBadgeData[]  stkLst {get;set;}			// バッジストックリスト（画面に表示されるデータ）
		public MenuBadgeData[]  mstLst {get;set;}			// バッジマスタリスト（画面に表示されるデータ）
		public MenuBadgeData[]  pst {get;set;}				// 所持してないバッジのリスト（画面に表示されるデータ）
		public MenuBadgeData[]  orgStkLst {get;set;}		// バッジストックリストオリジナル（端末に登録されているテーブルをそのまま登録したもの）
		public MenuBadgeData[]  orgMstLst {get;set;}		// バッジマスタリストオリジナル（端末に登録されているテーブルをそのまま登録したもの）
		public MenuBadgeData    selBdg {get;set;}				// 選択中のバッジ情報
		public MenuBadgeData    movBdg {get;set;}				// 選択中のバッジ情報
		public bool[] 			 bdgDraw {get;set;}				// バッジがDrawされているかどうかのフラグ
		public ushort	     	 flg {get;set;}					// 汎用フラグ  
		public ushort	     	 expMax {get;set;}              // 解放されているバッジ枠数      
		public ushort		     mode {get;set;}                // モード（現在はバッジは１種類を想定）
		public ushort		     textTab {get;set;}             // ヘルプ時に表示するテキストのID
		public ushort[]	     icon {get;set;}                // 画面上のアイコンを格納します
		public ushort		     iconCnt {get;set;}             // アイコンをカウントします
		public ushort		     exit_mode {get;set;}           // 終了モード
		public ushort		     wallet {get;set;}              // 持ち金
		public bool		     clsLmtCut {get;set;}           // クラスの制限が解除されているか
		public uint		     money {get;set;}               // 支払われた額の保存用
		public ushort		     sellNum {get;set;}             // バッジが何枚売られたか       
		public ushort[]		 btn1 {get;set;}                // ボタンID(小)
		public ushort[]		 btn2 {get;set;}                // ボタンID(中)
		public ushort[]		 btn3 {get;set;}                // ボタンID(大)
		public ushort[]		 helpBtn {get;set;}             // ヘルプボタンID
		public ushort		     helpPage {get;set;}            // ヘルプ時のページ
		public TEXT_ 			 textMode {get;set;}			// テキストモード

		// ALLGO用
		public short			 cnt {get;set;}					// ｶｳﾝﾀ
		public short			 wait {get;set;}					// ｶｳﾝﾀ
		public ushort			 deck {get;set;}					// デッキ番号
		public ushort[]		 sortBtn {get;set;}					// ｵｰﾄｺﾞｰ用
		public ushort[]		 sortBtnCnd {get;set;}				// ｵｰﾄｺﾞｰ用

		public ushort	     	 overBdgNum {get;set;}   	// オーバー数        
		/// <summary>
		/// Indexed by badge id; filled by MB_Cal_MstBdgNum and lowered by MB_Dec_MstBdgNum.
		/// </summary>
		public short[]  		 mstBdgNum {get;set;}		// 総数
		public ushort           stkBdgAve {get;set;}       // 各バッジ枚数総数
		
		//--------------------メソッド--------------------
		
		// 次のレベルに必要な装着ﾎﾟｲﾝﾄを計算する
		public uint Global_CalBdgNextBp(ushort ilvNow, ushort itype){
			// Delegates to ParameterUtility.CalcBadgeNextBP; the BP minimum, maximum and bpConst
			// all go through here.
			return(ParameterUtility.CalcBadgeNextBP(ilvNow, itype));
		}
		
		// バッジがレベルMAXかどうか確認する
		public bool MB_ChkMstBdg(ushort iposID){
			// Positions below eBadgeMax address the current deck's equipped slots; higher
			// positions address pst, offset by eBadgeMax, so position eBadgeMax is the first pst
			// entry.
			if( iposID < (ushort)ControlBadge.eBadgeMax )
			{
				if ( setLst[deck,iposID].nowLv == setLst[deck,iposID].maxLV ) {
					return(true);
				} else {
					return(false);
				}
			}
			else
			{
				if( pst[iposID-(ushort)ControlBadge.eBadgeMax].nowLv == pst[iposID-(ushort)ControlBadge.eBadgeMax].maxLV )
				{
					return(true);
				} else {
					return(false);
				}
			}
			
		}
		// 現在のバッジ装着ﾎﾟｲﾝﾄを計算する
		public  ushort MB_GetBadgeBpNow(ushort ibpBtl, ushort ibpAcc, ushort ibpSlp){
			// Plain sum truncated to ushort, so a total of 70000 would come back as 4464.
			return((ushort)(ibpBtl + ibpAcc + ibpSlp));
		}
		
		// 最小装着ﾎﾟｲﾝﾄを計算する
		public ushort MB_GetBadgeBpMin( ushort ilvNow, ushort itype ){
			// The minimum is the threshold of the current level itself.
			return((ushort)Global_CalBdgNextBp( ilvNow, itype ));
		}
		// 最大装着ﾎﾟｲﾝﾄを計算する
		public ushort MB_GetBadgeBpMax(ushort ilvNow, ushort ilvMax, ushort itype ){
			ushort rtn;
			// At the top level there is no next threshold, so ushort.MaxValue serves as a bound no
			// ushort total can exceed; otherwise the bound is the threshold of level ilvNow+1,
			// cast down to ushort.
			if (ilvNow == ilvMax) {
				rtn = ushort.MaxValue;
			} else {
				rtn = (ushort)Global_CalBdgNextBp( (ushort)(ilvNow+1), itype );
			}
			return(rtn);
		}
		// 番号順ソート用のコンパレート関数
		// 戻り値 true: 入れ替えを行う  false: 入れ替えを行わない
		private bool CompareFunc_Num_Ascend( MenuBadgeData ielem1, MenuBadgeData ielem2 )
		{
			// Returning true swaps the pair, moving ielem1 later, so the order is ascending id
			// and, within one id, higher level first and then higher bpNow first; empty records
			// with id 65535 end up last.
			if( ielem1.id == ielem2.id )  {
			
				if( ielem1.nowLv == ielem2.nowLv )
				{
					return (ielem2.bpNow > ielem1.bpNow);
				}
				else 
				{ 
					return (ielem2.nowLv > ielem1.nowLv);
				}
			}
			else  
			{
				return (ielem1.id > ielem2.id);
			}

		}
		// バトル回数ｿｰﾄ用のｺﾝﾊﾟﾚｰﾄ関数
		private bool CompareFunc_Cnt_Ascend( MenuBadgeData ielem1, MenuBadgeData ielem2 )
		{
			// An empty ielem1 always swaps, so empties drift toward the end; otherwise the pair
			// swaps when ielem1 has fewer battles, which puts larger btlNum first despite the
			// Ascend name.
			if(ielem1.id == 65535)
			{
				return(true);
			}
			else
			{
				return (ielem1.btlNum < ielem2.btlNum);
			}
		}
		//心理順ソート用のコンパレート関数
		private bool CompareFunc_Psy_Ascend( MenuBadgeData ielem1, MenuBadgeData ielem2 )
		{
			// Builds one key per record: ids 245 to 260 use the id itself, psychic badges their
			// psySortTbl entry plus 511, ability badges their ablSortTbl entry plus 767, and empty
			// or neither 65535. Example: psyID 0 maps to 26, key 537, after any id-keyed badge and
			// before any ability key of 767 or more; an ablSortTbl entry of 64768 gives 65535, the
			// same key as an empty slot.
			int []ibt = new int[2];
			
			if(ielem1.id == 65535){
				ibt[0]= 65535;
			}else if ( ielem1.id >= 245 && ielem1.id <= 260 ) {
				ibt[0]= ielem1.id;
			}else if( ielem1.psyID != 9999 ) {
				ibt[0] = psySortTbl[ielem1.psyID]+511;
			}else if( ielem1.ability != 9999 ) {
				ibt[0] = ablSortTbl[ielem1.ability]+767;
			}else {
				ibt[0]= 65535;
			}
			
			if(ielem2.id == 65535){
				ibt[1]= 65535;
			}else if(ielem2.id >= 245 && ielem2.id <= 260 ){
				ibt[1]= ielem2.id;
			}else if(ielem2.psyID != 9999 ) {
				ibt[1] = psySortTbl[ielem2.psyID] + 511;
			}else if( ielem2.ability != 9999 ) {
				ibt[1] = ablSortTbl[ielem2.ability] + 767;
			}else {
				ibt[1]= 65535;
			}
			
			// Equal keys fall back to the number order: ascending id, then higher level, then
			// higher bpNow.
			if( ibt[0] == ibt[1]  ) {
			
				if( ielem1.id == ielem2.id )  {
				
					if( ielem1.nowLv == ielem2.nowLv )
					{
						return (ielem2.bpNow > ielem1.bpNow);
					}
					else 
					{ 
						return (ielem2.nowLv > ielem1.nowLv);
					}
				}
				else  
				{
					return (ielem1.id > ielem2.id);
				}
			}
			
			// Swap when ielem1's key is larger, so keys ascend.
			return (ibt[0] > ibt[1]);
		}

		// バッジデータをソートする
		// imode: 0: 登録バッジ   1: マスタバッジ
		// isort: 0: None   1: Number   2:Psychic  3:BattleCount
		public  void MB_BadgeDataSort( ushort imode, PlayerParam.eBadgeSortType isort ){
			// imode 0 works on the stock lists, any other value on the master lists.
			if ( imode == 0 ) {
				int ii = 0;
				while ( ii < 256 ) {
					// This first pass packs orgStkLst in place so every non-empty entry moves to
					// the front in its existing order. Example: A, empty, B, C, empty, D becomes
					// A, B, C, D, empty, empty: B and C shift into slots 1 and 2, the empty at
					// slot 4 ends that run, and the outer loop resumes at slot 3 to pull D down.
					if ( orgStkLst[ii].id == 65535 ) {
						//自身が空(65535)のときは...
						//↓部分でID!=65535 のバッジ(先頭データ)を見つける
						int jj = ii+1;
						bool flag = false;
						while ( ( jj < 256 ) && ( flag == false ) ) {
							if( orgStkLst[jj].id != 65535 ) {
								flag = true;
							} else {
								jj++;
							}
						}
						//ID!=65535 のバッジがあるとき
						if ( flag == true ) {
							flag = false;
							while ( ( jj < 256 ) && ( flag == false ) ) {
								if(orgStkLst[jj].id != 65535){
									// Each moved entry is copied down and its source reset, so a
									// badge is never held twice.
									orgStkLst[ii++].Copy( orgStkLst[jj] );
									orgStkLst[jj++].SetNullData();
								}else{
									// An empty entry ends this run; ii stays on an empty slot, so
									// the outer loop searches again from there.
									orgStkLst[ii].Copy( orgStkLst[jj] );
									flag = true;
								}
							}
							if(flag == false){
								// The run reached the end of the list, so the last slot is cleared
								// too.
								orgStkLst[255].SetNullData();
							}
						}else{
							//もうない場合はおしまい
							ii = 256;
						}
					}else{
						ii++;
					}
				}
				// Second pass: an insertion sort over the displayed stkLst that swaps references;
				// the entry at kk sinks left while the comparer asks for a swap, and the jj check
				// stops it at the front. The None case instead copies orgStkLst over stkLst one
				// slot per step, restoring the packed original order, and copies the last slot
				// when kk reaches 255.
				for (int kk=1; kk<256; kk++) {
					int jj = kk-1;
					switch ( isort ) {
					case PlayerParam.eBadgeSortType.Number:
						while ( CompareFunc_Num_Ascend( stkLst[jj], stkLst[jj+1] ) ) {
							MenuBadgeData a = stkLst[jj+1];
							stkLst[jj+1] = stkLst[jj];
							stkLst[jj] = a;
							jj--;
							if ( jj < 0 ) break;
						}
						break;
					case PlayerParam.eBadgeSortType.Psychic:
						while ( CompareFunc_Psy_Ascend( stkLst[jj], stkLst[jj+1] ) ) {
							MenuBadgeData a = stkLst[jj+1];
							stkLst[jj+1] = stkLst[jj];
							stkLst[jj] = a;
							jj--;
							if ( jj < 0 ) break;
						}
						break;
					case PlayerParam.eBadgeSortType.None:
						stkLst[jj].Copy(orgStkLst[jj]);
						if(kk==255){
							stkLst[kk].Copy(orgStkLst[kk]);
						}
						break;
					case PlayerParam.eBadgeSortType.BattleCount:
						while ( CompareFunc_Cnt_Ascend( stkLst[jj], stkLst[jj+1] ) ) {
							MenuBadgeData a = stkLst[jj+1];
							stkLst[jj+1] = stkLst[jj];
							stkLst[jj] = a;
							jj--;
							if ( jj < 0 ) break;
						}
						break;
					}
				}
			} else {
				// The master branch repeats the same packing and sort on orgMstLst and mstLst,
				// bounded by MSTBDG_MAX.
				int ii = 0;
				while ( ii < MSTBDG_MAX ) {
					if ( orgMstLst[ii].id == 65535 ) {
						//自身が空(65535)のときは...
						//↓部分でID!=65535 のバッジ(先頭データ)を見つける
						int jj = ii+1;
						bool flag = false;
						while ( ( jj < MSTBDG_MAX ) && ( flag == false ) ) {
							if( orgMstLst[jj].id != 65535 ) {
								flag = true;
							} else {
								jj++;
							}
						}
						//ID!=65535 のバッジがあるとき
						if ( flag == true ) {
							flag = false;
							while ( ( jj < MSTBDG_MAX ) && ( flag == false ) ) {
								if(orgMstLst[jj].id != 65535){
									orgMstLst[ii++].Copy( orgMstLst[jj] );
									orgMstLst[jj++].SetNullData();
								}else{
									orgMstLst[ii].Copy( orgMstLst[jj] );
									flag = true;
								}
							}
							if(flag == false){
								orgMstLst[303].SetNullData();
							}
						}else{
							//もうない場合はおしまい
							ii = MSTBDG_MAX;
						}
					}else{
						ii++;
					}
				}
				for (int kk=1; kk<MSTBDG_MAX; kk++) {
					int jj = kk-1;
					switch ( isort ) {
					case PlayerParam.eBadgeSortType.Number:
						while ( CompareFunc_Num_Ascend( mstLst[jj], mstLst[jj+1] ) ) {
							MenuBadgeData a = mstLst[jj+1];
							mstLst[jj+1] = mstLst[jj];
							mstLst[jj] = a;
							jj--;
							if ( jj < 0 ) break;
						}
						break;
					case PlayerParam.eBadgeSortType.Psychic:
						while ( CompareFunc_Psy_Ascend( mstLst[jj], mstLst[jj+1] ) ) {
							MenuBadgeData a = mstLst[jj+1];
							mstLst[jj+1] = mstLst[jj];
							mstLst[jj] = a;
							jj--;
							if ( jj < 0 ) break;
						}
						break;
					case PlayerParam.eBadgeSortType.None:
						mstLst[jj].Copy(orgMstLst[jj]);
						if(kk==303){
							mstLst[kk].Copy(orgMstLst[kk]);
						}
						break;
					case PlayerParam.eBadgeSortType.BattleCount:
						while ( CompareFunc_Cnt_Ascend( mstLst[jj], mstLst[jj+1] ) ) {
							MenuBadgeData a = mstLst[jj+1];
							mstLst[jj+1] = mstLst[jj];
							mstLst[jj] = a;
							jj--;
							if ( jj < 0 ) break;
						}
						break;
					}
				}
			}
		}
		
		/// バッジの改造値を計算する
		public uint MB_GetBadgePrice( uint ibase, short iadd, ushort ilvNow ){
			uint rtn;
			// An ibase of 10000000 gives a price of 0; otherwise the value is half of ibase plus
			// iadd per level above 1, worked in long so a negative iadd or level 0 stays signed
			// until the final cast. Example: ibase 1000, iadd 200, level 3 gives (1000 + 400) / 2
			// = 700.
			if ( ibase == 10000000 ) {
				rtn = 0;
			} else {
				rtn =(uint)(((long)ibase + (long)iadd * ((long)ilvNow - 1))/2);
			}
			return(rtn);
		}
		
		/// ネクさんが9,999,999 Yenをﾁｪｯｸします
		public bool MB_NekuMoneyMaxCheck( ushort iwallet ){
			// Clamps money to the cap for the tier from MB_GetNekuWalletNum and returns true when
			// it clamped: tier 3 caps at 9,999,999, tier 2 at 999,999, tiers 1 and 0 at 99,999.
			// Example: tier 2 with money 1,200,000 sets money to 999,999 and returns true.
			if ( iwallet == 3 ) {
				//ここで9,999,999 Yenになる可能性もある
				if ( money >= 9999999 ) {
					money = 9999999;
					return ( true );
				}
			} else if ( iwallet == 2 ) {
				//ここで999,999 Yenになる可能性もある
				if ( money >= 999999 ) {
					money = 999999;
					return ( true );
				}
			} else if ( iwallet == 1 ) {
				//ここで99,999 Yenになる可能性もある
				if ( money >= 99999 ) {
					money = 99999;
					return ( true );
				}
			} else {
				//ここで99,999 Yenになる可能性もある
				if ( money >= 99999 ) {
					money = 99999;
					return ( true );
				}
			}
			return (false);
		}
		
		/// ネクさんを何枚持ってるかを取得する
		public ushort MB_GetNekuWalletNum(){
			ushort rtn;
			// Checks the three stock items from tier 3 down, so holding several reports the
			// highest tier, as MB_NekuMoneyMaxCheck expects.
			if( param.StockItem.StockItemArray[340].Num > 0 ){
				rtn = 3;
			} else if ( param.StockItem.StockItemArray[339].Num > 0 ){
				rtn = 2;
			} else if ( param.StockItem.StockItemArray[338].Num > 0 ){
				rtn = 1;
			} else {
				rtn = 0;
			}
			return(rtn);
		}
		
		/// 限定獲得バッジ購入券を持ってるかを取得する
		public bool MB_GetClassLimitCutItemHave(){
			// True when stock item 437 has a count above zero.
			if( param.StockItem.StockItemArray[437].Num > 0 ){
				return (true);
			}
			return (false);
		}
		
		/// バッジのクラス制限をﾁｪｯｸします
		public bool MB_BadgeClassLimitCheck( ushort idrop ){
			// Checks whether selBdg may go into the current deck: slots 0 to expMax-1 are scanned,
			// skipping idrop, the slot being replaced. Human and InnerSpirit allow no other badge
			// of their class; Ability allows no other badge with the same psyID, or the same
			// ability when selBdg has no psyID; TwoCount and ThreeCount allow one and two matches;
			// other classes pass.
			int cnt = 0;
			switch ( selBdg.bdgclass ) {
			case (ushort)PlayerParam.eBadgeClass.Human:
				for( int ii = 0; ii < expMax; ii++ ) {
					if( ii != idrop ) {
						if(setLst[deck,ii].bdgclass == (ushort)PlayerParam.eBadgeClass.Human){
							return ( false );
						}
					}
				}
				break;
			case (ushort)PlayerParam.eBadgeClass.InnerSpirit:
				for( int ii = 0; ii < expMax; ii++ ) {
					if( ii != idrop ) {
						if(setLst[deck,ii].bdgclass == (ushort)PlayerParam.eBadgeClass.InnerSpirit){
							return ( false );
						}
					}
				}
				break;
			case (ushort)PlayerParam.eBadgeClass.Ability:
				for( int ii = 0; ii < expMax; ii++ ) {
					// Human and InnerSpirit slots are skipped before any match test, so they never
					// count against an Ability badge.
					if(	setLst[deck,ii].bdgclass == (ushort)PlayerParam.eBadgeClass.Human ||
						setLst[deck,ii].bdgclass == (ushort)PlayerParam.eBadgeClass.InnerSpirit ){
							continue;
					}
					if( ii != idrop ) {
						// The else pairs with the psyID test, so ability is compared only when
						// selBdg has no psychic.
						if( selBdg.psyID != 9999 ) {
						if( selBdg.psyID == setLst[deck,ii].psyID ) {
							return ( false );
						}
						} else if( selBdg.ability == setLst[deck,ii].ability ) {
							return ( false );
						}
					}
				}
				break;
			case (ushort)PlayerParam.eBadgeClass.TwoCount:
				for( int ii = 0; ii < expMax; ii++ ) {
					if(	setLst[deck,ii].bdgclass == (ushort)PlayerParam.eBadgeClass.Human ||
						setLst[deck,ii].bdgclass == (ushort)PlayerParam.eBadgeClass.InnerSpirit ){
							continue;
					}
					if( ii != idrop ) {
						if( selBdg.psyID != 9999 ) {
						if( selBdg.psyID == setLst[deck,ii].psyID ) {
							cnt++;
						}
						} else if( selBdg.ability == setLst[deck,ii].ability ) {
							cnt++;
						}
					}
				}
				// Example: two other slots sharing selBdg's psyID give cnt 2 and reject a TwoCount
				// badge, while one match allows it.
				if( cnt >= 2 ) {
					return ( false );
				} else {
					break;
				}
			case (ushort)PlayerParam.eBadgeClass.ThreeCount:
				for( int ii = 0; ii < expMax; ii++ ) {
					if(	setLst[deck,ii].bdgclass == (ushort)PlayerParam.eBadgeClass.Human ||
						setLst[deck,ii].bdgclass == (ushort)PlayerParam.eBadgeClass.InnerSpirit ){
							continue;
					}
					if( ii != idrop ) {
						if( selBdg.psyID != 9999 ) {
						if( selBdg.psyID == setLst[deck,ii].psyID ) {
							cnt++;
						}
						} else if( selBdg.ability == setLst[deck,ii].ability ) {
							cnt++;
						}
					}
				}
				if( cnt >= 3 ) {
					return ( false );
				} else {
					break;
				}
			}
		return ( true );
		}
		
		/// バッジのスロット数を取得する
		public ushort MB_GetBadgeSlotNum(){
			// Two base slots plus one per held stock item 402, capped at eBadgeMax; holding 3 of
			// the item gives 5 unless eBadgeMax is smaller.
			ushort rtn = (ushort)(2+param.StockItem.StockItemArray[402].Num);
			if(rtn > (ushort)ControlBadge.eBadgeMax){
				rtn = (ushort)ControlBadge.eBadgeMax;
			}
			return (rtn);
		}
		
		/// 常時装備バッジかどうかをﾁｪｯｸする
		public bool MB_CheckBadgeSlotAlways(ushort ipsyID, ushort iabirity, ushort itrgType){
			// The trigger types Always and None count as always-on; MB_StkBdg_SetAll turns this
			// into the Always slot type.
			if( itrgType == (ushort)PlayerParam.eButtleTrgType.Always
			 || itrgType == (ushort)PlayerParam.eButtleTrgType.None ){
				return ( true );
			}
			return(false);
		}
		
		// 持っているバッジの総数を取得する
		public ushort MB_GetStkBdgNum(){
			// Counts equipped badges in all four decks that are not at max level, plus every
			// non-empty stock entry; equipped max-level badges are counted by MB_GetMstBdgNum
			// instead.
			ushort rtn = 0;
			for( int i = 0; i < 4; i++ ) {
				for( int ii = 0; ii < (int)ControlBadge.eBadgeMax; ii++ ) {
					if ( setLst[i,ii].id != 65535 && setLst[i,ii].nowLv != setLst[i,ii].maxLV )
						rtn++;
				}
			}
			for( int i = 0; i < 256; i++ ) {
				if ( stkLst[i].id != 65535 )
					rtn++;
			}
			return(rtn);
		}
		
		// マスターバッジの総数を取得する
		public short MB_GetMstBdgNum(ushort iid){
			// Counts equipped max-level badges with id iid across all decks, then adds num from
			// the first master entry with that id and stops; with no matching master entry only
			// the equipped count is returned.
			short rtn = 0;
			for( int i = 0; i < 4; i++ ) {
				for( int ii = 0; ii < (int)ControlBadge.eBadgeMax; ii++ ) {
					if ( setLst[i,ii].id == iid && setLst[i,ii].nowLv == setLst[i,ii].maxLV )
						rtn++;
				}
			}
			for( int i = 0; i < MSTBDG_MAX; i++ ) {
				if ( mstLst[i].id == iid ){
					rtn += (short)mstLst[i].num;
					return (rtn);
				}
			}
			return(rtn);
		}

		/// マスターバッジの総数を計算する
		public void MB_Cal_MstBdgNum(){
			// Fills mstBdgNum so index i holds the count for badge id i.
			for( ushort i= 0; i < MSTBDG_MAX; i++) {
				mstBdgNum[i] = MB_GetMstBdgNum(i);
			}
		}
		// 持ってるバッジの総数を取得する
		public short MB_GetLstMax(){
			short rtn = 0;
			// eHave counts the stock list, any other mode the master list.
			if ( mode == (ushort)ModeBadge.eHave ) {
				for (int ii=0; ii<256; ii++) {
					if ( stkLst[ii].id != 65535 )
						rtn++;
				}
			} else {
				for (int ii=0; ii<MSTBDG_MAX; ii++) {
					if ( mstLst[ii].id != 65535 )
						rtn++;
				}
			}
			// The result is padded to whole rows of four with at least 12: a count of 5 gives 12,
			// 13 gives 16, 16 stays 16.
			if ( rtn < 12 ) {
				//１行4ｺﾏ表示なので最低12ｺﾏ分ある必要がある
				return(12);
			} else {
				if ( rtn%4 == 0 ){
					return(rtn);
				} else {
					rtn = (short)((int)((rtn/4)+1)*4);
					return (rtn);
				}
			}
		}
		
		/// <summary>
		/// Subtracts inum from the count for iid and clamps at 0; iid must be below MSTBDG_MAX.
		/// </summary>
		public void MB_Dec_MstBdgNum(ushort iid, ushort inum){
			mstBdgNum[(int)iid] -= (short)inum;
			if ( mstBdgNum[(int)iid] < 0 ) {
				mstBdgNum[(int)iid] = 0;
			}
		}
		
		// 該当するバッジのグループIDを取得する。本来はﾃｰﾌﾞﾙ参照だが今回はなし
		private ushort badgeGrp(ushort inGrp){
			// Returns its argument, so grpID equals the badge id.
			return(inGrp);
		}
		
		// ﾊﾞｯｼﾞﾃﾞｰﾀをストックリストにセット
		// iflg: 0: 通常モード  1: 図鑑モード  2: マスターリスト
		public  void MB_StkBdg_SetAll( ushort iflg ){
			ushort id,div;
			// div is the id offset: 0 for eDisp, lnofsy for eZukan, STKBDG_HAVE_MAX for any other
			// mode; slot ii then gets id ii+div.
			if ( iflg == (ushort)ModeSetListAll.eDisp ) {
				div = 0;
			} else if ( iflg == (ushort) ModeSetListAll.eZukan ) {
				div = (ushort)lnofsy;
			} else {
				div = (ushort)STKBDG_HAVE_MAX;
			}
			// xbaundary entries are filled and the rest of the 256 cleared, so xbaundary must not
			// exceed 256.
			for ( int ii = 0; ii < xbaundary; ii++ ) {
				id = (ushort)(ii+div);
				
				BadgeParam.BadgeData prm=BadgeParam.GetBadgeData(id);
				stkLst[ii].id        = id;
				stkLst[ii].bpBtl     = 0;
				stkLst[ii].bpAcc     = 0;
				stkLst[ii].bpSlp     = 0;
				// Each badge starts at level 1 and count 1 with no earned points.
				stkLst[ii].nowLv     = 1;
				stkLst[ii].pri       = 0;
				stkLst[ii].num       = 1;
				stkLst[ii].howGet    = 1;
				// Example: id 23 gives btlNum 3.
				stkLst[ii].btlNum    = (uint)id % 10;
				stkLst[ii].grpID     = badgeGrp(id);
				stkLst[ii].psyID     = (ushort)prm.PsychicsID;
				stkLst[ii].psyRank   = (ushort)prm.PsychicsRank;
				stkLst[ii].brand     = (ushort)prm.Brand;
				stkLst[ii].lvupType  = (ushort)prm.LevelUpType;
				// The table class minus one.
				stkLst[ii].bdgclass  = (ushort)((int)prm.Class - 1);
				stkLst[ii].yenBase   = (uint)prm.YenBase;
				stkLst[ii].yenAdd    = (short)prm.YenAdd;
				stkLst[ii].atkBase   = (ushort)prm.AttackBase;
				stkLst[ii].atkAdd    = (short)prm.AttackAdd;
				stkLst[ii].gaugeType = (ushort)prm.GaugeType;
				stkLst[ii].gaugeBase = (ushort)prm.GaugeBase;
				stkLst[ii].gaugeAdd  = (short)prm.GaugeAdd;
				stkLst[ii].bootType  = (ushort)prm.BootType;
				stkLst[ii].bootBase  = (ushort)prm.BootBase;
				stkLst[ii].bootAdd   = (short)prm.BootAdd;
				stkLst[ii].rebootType= (ushort)prm.ReBootType;
				stkLst[ii].rebootBase= (ushort)prm.ReBootBase;
				stkLst[ii].rebootAdd = (short)prm.ReBootAdd;
				stkLst[ii].ability   = (ushort)prm.AbilityID;
				stkLst[ii].maxLV     = (ushort)prm.MaxLevel;
				stkLst[ii].trgType   = (ushort)prm.PsychicsTrigger;
				// The BP bounds read nowLv, maxLV and lvupType, so they must follow those
				// assignments.
				stkLst[ii].bpMin     = MB_GetBadgeBpMin( stkLst[ii].nowLv, stkLst[ii].lvupType );
				stkLst[ii].bpNow     = MB_GetBadgeBpNow( stkLst[ii].bpBtl, stkLst[ii].bpAcc, stkLst[ii].bpSlp );
				stkLst[ii].bpMax     = MB_GetBadgeBpMax( stkLst[ii].nowLv, stkLst[ii].maxLV, stkLst[ii].lvupType );
				
				// BeBadge_Parm values are scaled and truncated by the cast; a value of 180 in
				// column 14 gives mbsPrm[2] = 3.
				stkLst[ii].mbsPrm[0] = (ushort)(BeBadge_Parm.badgeparam[id,4]+1f);
				stkLst[ii].mbsPrm[1] = (ushort)(BeBadge_Parm.badgeparam[id,5]/409f);
				stkLst[ii].mbsPrm[2] = (ushort)(BeBadge_Parm.badgeparam[id,14]/60f);
				stkLst[ii].mbsPrm[3] = (ushort)BeBadge_Parm.badgeparam[id,0];
				stkLst[ii].mbsPrm[4] = (ushort)BeBadge_Parm.badgeparam[id,1];
				stkLst[ii].mbsPrm[5] = (ushort)BeBadge_Parm.badgeparam[id,2];
				stkLst[ii].mbsPrm[6] = (ushort)BeBadge_Parm.badgeparam[id,3];
				
				// bpConst is the threshold at the maximum level.
				stkLst[ii].bpConst   = Global_CalBdgNextBp(stkLst[ii].maxLV, stkLst[ii].lvupType );
				
				if ( MB_CheckBadgeSlotAlways( stkLst[ii].psyID, stkLst[ii].ability, stkLst[ii].trgType ) == true ) {
					stkLst[ii].sc = PlayerParam.eBadgeSlotType.Always;
				} else {
					stkLst[ii].sc = PlayerParam.eBadgeSlotType.Main;
				}
				// This copy in orgStkLst is what the None sort restores.
				orgStkLst[ii].Copy( stkLst[ii] );
			}
			for ( int ii = xbaundary; ii < 256; ii++ ) {
				stkLst[ii].SetNullData();
				orgStkLst[ii].SetNullData();
			}
		}
	}
	
	//--------------------関数-----------
	private void Terminate(){
		// Calls Destroy on each MENU_ object listed here.
		MENU_BDGHELP1_.Destroy();
		MENU_BDGNAME_.Destroy();
		MENU_SYSTEM_.Destroy();
		MENU_BRAND_.Destroy();
		MENU_BDGPSY_.Destroy();
		MENU_ABILITYNAME_.Destroy();
		MENU_MAP_.Destroy();
		MENU_BDGHELP2_.Destroy();
		MENU_HELPMESS_.Destroy();
		MENU_BDGHELPM_.Destroy();
	}
}
