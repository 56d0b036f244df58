/*
 * Returns the character names shown in the badge speech bubbles, one per line of a per-language
 * text resource. GetMessage loads and caches the resource on first use, then returns the indexed
 * line with its escapes expanded. Destroy drops the cache so the next call reloads it.
 */
using UnityEngine;

/// <summary>
///     メッセージ：バイベースバッジ
///     個数：36個
/// </summary>
public class MENU_BAYBADGE_NAME_
{
    /// <summary>
    /// CHARANAME_n has the value n, which is also its line index.
    /// </summary>
    public enum MENU_BAYBADGE_NAME_L
    {
        CHARANAME_0 = 0,		//吹き出し：アオムシ
        CHARANAME_1,			//吹き出し：カエル
        CHARANAME_2,			//吹き出し：サイ
        CHARANAME_3,			//吹き出し：ゾウ
        CHARANAME_4,			//吹き出し：ヘビ
        CHARANAME_5,			//吹き出し：パンダ
        CHARANAME_6,			//吹き出し：ペンギン
        CHARANAME_7,			//吹き出し：ライオン
        CHARANAME_8,			//吹き出し：リス
        CHARANAME_9,			//吹き出し：カバ
        CHARANAME_10,			//吹き出し：クマ
        CHARANAME_11,			//吹き出し：コアラ
        CHARANAME_12,			//吹き出し：シマウマ
        CHARANAME_13,			//吹き出し：タヌキ
        CHARANAME_14,			//吹き出し：トラ
        CHARANAME_15,			//吹き出し：ブタ
        CHARANAME_16,			//吹き出し：ペガサス
        CHARANAME_17,			//吹き出し：ヤチャ
        CHARANAME_18,			//吹き出し：レッサーパンダ
        CHARANAME_19,			//吹き出し：アリクイ
        CHARANAME_20,			//吹き出し：インコ
        CHARANAME_21,			//吹き出し：ウサギ
        CHARANAME_22,			//吹き出し：オウム
        CHARANAME_23,			//吹き出し：カブトムシ
        CHARANAME_24,			//吹き出し：カンガルー
        CHARANAME_25,			//吹き出し：キツネ
        CHARANAME_26,			//吹き出し：ゴリラ
        CHARANAME_27,			//吹き出し：サル
        CHARANAME_28,			//吹き出し：トナカイ
        CHARANAME_29,			//吹き出し：ハムスター
        CHARANAME_30,			//吹き出し：ハリネズミ
        CHARANAME_31,			//吹き出し：ヒツジ
        CHARANAME_32,			//吹き出し：フクロウ
        CHARANAME_33,			//吹き出し：ヤギ
        CHARANAME_34,			//吹き出し：キリン
        CHARANAME_35,			//吹き出し：ニワトリ
        /// <summary>
        /// Equals 36, the member count; valid indexes are 0 to 35.
        /// </summary>
        MAX
    }

    /// <summary>
    /// A shared cache; null forces a load.
    /// </summary>
    private static TextAsset texts;

    /// <summary>
    ///     文字列を取得する
    /// </summary>
    public static string GetMessage(int num)
    {
        // Loads only once, so call Destroy after a language change.
        if (texts == null)
        {
            // Both branches replace this; a missing asset leaves null and texts.text throws.
            texts = new TextAsset();

            if (Global.LanguageType == Global.eLanguageType.JA)
            {
                texts = Resources.Load("Language/JA/message/menu_baybadge_name_J") as TextAsset;
            }
            else
            {
                texts = Resources.Load("Language/EN/message/menu_baybadge_name_E") as TextAsset;
            }
        }

        string hstr = texts.text;
        string[] str = hstr.Split('\n');

        // num must index an existing line, or the access throws.
        string dst = str[num].Replace("\\xff", "ÿ");
        dst = dst.Replace("\\xd2", "Ò");
        dst = dst.Replace("\\xd1", "Ñ");
        dst = dst.Replace("\\xd0", "Ð");
        dst = dst.Replace("\\x22", "\"");

        // Reads the current language, not the one used to load.
        if (Global.LanguageType == Global.eLanguageType.EN)
        {
            dst = dst.Replace("--", "―");
            dst = dst.Replace("$", "¥");
        }

        // Written "\n" becomes a newline last.
        return dst.Replace("\\n", "\n");
    }

    /// <summary>
    /// Clears the reference only; the next GetMessage reloads.
    /// </summary>
    public static void Destroy()
    {
        if (texts != null)
            texts = null;
    }
}
