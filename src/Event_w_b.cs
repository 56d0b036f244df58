/// <summary>
/// Codes for notes, memos and folders, in the same band scheme as Event_w_ItemGet. Every entry
/// starts with 0 and holds 86 from the one-time band. As there, readonly does not stop writes to
/// the elements.
/// </summary>
public class Event_w_b
{
	/// <summary>
	/// 88 is added before 86, both from the one-time band, in the same way as the first prison
	/// pickups in Event_w_ItemGet.
	/// </summary>
	public static readonly int[] b_07_003_w01 = {0, 88, 86}; // 日記帳（右）
	/// <summary>
	/// The folder entries use odd s-numbers only, and s25 is skipped between s23 and s26. Each one
	/// is a plain {0, 86} list.
	/// </summary>
	public static readonly int[] m_02_s01_i02 = {0, 86}; // アイテム　フォルダ（ミエスク・決意表明）
	public static readonly int[] m_02_s03_i02 = {0, 86}; // アイテム　フォルダ（牢屋・失敗の告白）
	public static readonly int[] m_02_s05_i02 = {0, 86}; // アイテム　フォルダ（骨董・レシピ入手方法）
	public static readonly int[] m_02_s07_i02 = {0, 86}; // アイテム　フォルダ（バルト・婚約パーティ）
	public static readonly int[] m_02_s09_i02 = {0, 86}; // アイテム　フォルダ（アリアル・夏の品評会）
	public static readonly int[] m_02_s11_i02 = {0, 86}; // アイテム　フォルダ（教授・歴史書）
	public static readonly int[] m_02_s13_i02 = {0, 86}; // アイテム　フォルダ（アルター・個人情報）
	public static readonly int[] m_02_s15_i02 = {0, 86}; // アイテム　フォルダ（５周目・本を借りる）
	public static readonly int[] m_02_s17_i02 = {0, 86}; // アイテム　フォルダ（６周目・バール盗み話）
	public static readonly int[] m_02_s19_i02 = {0, 86}; // アイテム　フォルダ（７周目・カーター話）
	public static readonly int[] m_02_s21_i02 = {0, 86}; // アイテム　フォルダ（虹貝呪文書11P）
	public static readonly int[] m_02_s23_i02 = {0, 86}; // アイテム　フォルダ（１周目・最初の家）
	public static readonly int[] m_02_s26_i02 = {0, 86}; // アイテム　フォルダ（最後の周）
	public static readonly int[] m_02_s28_i02 = {0, 86}; // アイテム　フォルダ（以前夏瓜と秋五が見た引き出しのの手紙）

	/// <summary>
	/// Memo names end in _i03, except m_01_024, which uses _i04. All of them carry the same {0, 86}
	/// codes.
	/// </summary>
	public static readonly int[] m_01_011_i03 = {0, 86}; // 　メモ　再会の約束（上）
	public static readonly int[] m_01_015_i03 = {0, 86}; // 　メモ　劇団巡業６周目（上）
	public static readonly int[] m_01_017_i03 = {0, 86}; // 　メモ　バティスト向かう４周目（上）
	public static readonly int[] m_01_019_i03 = {0, 86}; // 　メモ　最初の家（上）
	public static readonly int[] m_01_021_i03 = {0, 86}; // 　メモ　劇団モヴェの出自（上）
	public static readonly int[] m_01_023_i03 = {0, 86}; // 　メモ　円盤と歯車（上）
	public static readonly int[] m_01_024_i04 = {0, 86}; // 　メモ　くそったれ
	public static readonly int[] m_01_029_i03 = {0, 86}; // 　メモ　呪文（上）
	/// <summary>
	/// These ten names and values match the m_01_itm fields in Event_w_ItemGet. They are still
	/// separate fields, so an edit here does not reach that class.
	/// </summary>
	public static readonly int[] m_01_itm01 = {0, 86}; // アイテム　地下通路１枚目のはり紙
	public static readonly int[] m_01_itm02 = {0, 86}; // アイテム　紙切れ（ポットの畑・黒い山城）（１周目）
	public static readonly int[] m_01_itm03 = {0, 86}; // アイテム　新聞の切り抜き（モーベ記念館前）（２週目）
	public static readonly int[] m_01_itm04 = {0, 86}; // アイテム　デルヒの写真（海の家前）（３周目）
	public static readonly int[] m_01_itm05 = {0, 86}; // アイテム　キースの手紙（キースの机）（４周目）
	public static readonly int[] m_01_itm06 = {0, 86}; // アイテム　ルイの遺書（ルイ＝モヴェの机）（５周目）
	public static readonly int[] m_01_itm07 = {0, 86}; // アイテム　ナイフ（６周目）
	public static readonly int[] m_01_itm08 = {0, 86}; // アイテム　捜査中ファイル（城前広場）（７周目）
	public static readonly int[] m_01_itm09 = {0, 86}; // アイテム　石版（カルター祠）
	public static readonly int[] m_01_itm10 = {0, 86}; // アイテム石版（魔王の間）
}
