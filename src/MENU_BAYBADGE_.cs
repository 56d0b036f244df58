/*
 * Supplies the texts for the badge screens: buttons, errors, role and stage choices, and results.
 * Each text is one line of a per-language resource, picked by index. GetMessage caches the
 * resource on first use and returns the chosen line with its escapes expanded; Destroy drops the
 * cache so the next call reloads it.
 */
using UnityEngine;

/// <summary>
///     メッセージ：バイベースバッジ
///     個数：33個
/// </summary>
public class MENU_BAYBADGE_
{
    /// <summary>
    /// Each member's value is the line it reads, starting from GOBACK at 0.
    /// </summary>
    public enum MENU_BAYBADGE_L
    {
        GOBACK = 0,			//もどるボタン
        ERROR_0,			//エラー:親/接続数が足りません
        ERROR_1,			//エラー:バッジの情報を更新してください
        ERROR_2,			//エラー:バッジの情報を更新できませんでした
        ERROR_3,			//エラー:バッジが集められませんでした
        CAPTION,			//キャプション
        SELROLE_SELPARENT,	//ロール選択/親
        SELROLE_SELCHILD,	//ロール選択/子
        SELROLE_PRACTICE,	//ロール選択/練習
        WAITSTART_CHILD_SELGAME_0,		//マネージャーゲーム開始待ち/子:初めて
        WAITSTART_CHILD_SELGAME_1,		//マネージャーゲーム開始待ち/子:次をせんたくしてください
        WAITSTART_PARENT_SELGAME_0,		//マネージャーゲーム開始待ち/親:初めて
        WAITSTART_PARENT_SELGAME_1,		//マネージャーゲーム開始待ち/親:次をせんたくしてください
        WAITSTART_COMMON_WAIT,			//マネージャーゲーム開始待ち/共通:親の操作を待ってる
        SELSTAGE_PARENT_0,				//ステ−ジ選択/親:選択して下さい
        SELSTAGE_CHILD_0,				//ステージ選択/子:親の選択を待ってる
        STAGENAME_GROUP1,				//ステージ選択/ステージ名:ともだちのかず
        STAGENAME_GROUP2,				//ステージ選択/ステージ名:どうぐとスポーツ
        STAGENAME_GROUP3,				//ステージ選択/ステージ名:かたちあつめ
        STAGENAME_1,					//ステージ選択/ステージ名:第1ステージ
        STAGENAME_2,					//ステージ選択/ステージ名:第2ステージ
        STAGENAME_3,					//ステージ選択/ステージ名:第3ステージ
        STAGENAME_4,					//ステージ選択/ステージ名:第4ステージ
        STAGENAME_5,					//ステージ選択/ステージ名:第5ステージ
        STAGENAME_6,					//ステージ選択/ステージ名:第6ステージ
        STAGENAME_7,					//ステージ選択/ステージ名:第7ステージ
        STAGENAME_8,					//ステージ選択/ステージ名:第8ステージ
        STAGENAME_9,					//ステージ選択/ステージ名:第9ステージ
        RESULT_PARENT_0,				//リザルト画面/親:お疲れ様でした
        RESULT_PARENT_1,				//リザルト画面/親:次に遊ぶ時は他の組み合わせでもご遊んでください
        RESULT_CHILD_0,					//リザルト画面/子:お疲れ様でした
        RESULT_1P,						//リザルト画面/1P:子がおわったとき
        RESULT_QUIT,					//リザルト画面/1P:親がおわったとき
        /// <summary>
        /// The member count, 33, so the last valid line index is 32.
        /// </summary>
        MAX
    }

    /// <summary>
    /// Error messages by their line.
    /// </summary>
    public enum ERRINFO_
    {
        /// <summary>
        /// Takes the value of ERROR_2, which is 3 (GOBACK 0, ERROR_0 1, ERROR_1 2), so it reads the
        /// same line.
        /// </summary>
        ERR2 = MENU_BAYBADGE_L.ERROR_2,
    }

    /// <summary>
    /// Null until the first GetMessage and again after Destroy.
    /// </summary>
    private static TextAsset texts;

    /// <summary>
    ///     文字列を取得する
    /// </summary>
    public static string GetMessage(int num)
    {
        // Loads once; the language chosen here holds until Destroy.
        if (texts == null)
        {
            // Overwritten below. A failed load leaves null, so texts.text throws.
            texts = new TextAsset();

            if (Global.LanguageType == Global.eLanguageType.JA)
            {
                texts = Resources.Load("Language/JA/message/menu_baybadge_J") as TextAsset;
            }
            else
            {
                texts = Resources.Load("Language/EN/message/menu_baybadge_E") as TextAsset;
            }
        }

        string hstr = texts.text;
        string[] str = hstr.Split('\n');

        // An index outside the split lines throws.
        string dst = str[num].Replace("\\xff", "ÿ");
        dst = dst.Replace("\\xd2", "Ò");
        dst = dst.Replace("\\xd1", "Ñ");
        dst = dst.Replace("\\xd0", "Ð");
        dst = dst.Replace("\\x22", "\"");

        // Checks the language at call time.
        if (Global.LanguageType == Global.eLanguageType.EN)
        {
            dst = dst.Replace("--", "―");
            dst = dst.Replace("$", "¥");
        }

        // Turns written "\n" pairs into line breaks last.
        return dst.Replace("\\n", "\n");
    }

    /// <summary>
    /// Drops the cache without unloading the asset.
    /// </summary>
    public static void Destroy()
    {
        if (texts != null)
            texts = null;
    }
}
