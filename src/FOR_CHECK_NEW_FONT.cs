/*
 * Loads one per-language text file on first use, caches it in a static field, and returns one line
 * with escape sequences turned into characters. GetMessage fills and reads the cache; Destroy
 * clears it, so the next GetMessage call loads the file again for the current Global.LanguageType.
 */
using UnityEngine;

public class FOR_CHECK_NEW_FONT  
{
	static TextAsset texts = null;
	public static string GetMessage(int num)
	{
		//文章ファイルの読み込み
		if (texts == null)
		{
			texts = new TextAsset();
			// Only JA picks the Japanese file; every other language falls through to the English
			// file.
			if (Global.LanguageType == Global.eLanguageType.JA)
			{
				texts = Resources.Load("Language/JA/message/TEST_message_scan_w_J") as TextAsset;
			}
			else
			{
				texts = Resources.Load("Language/EN/message/TEST_message_scan_w_E") as TextAsset;
			}
		}
		
		string text = texts.text;
		
		//文章を行ごとに分割
		string[] txts = text.Split('\n');

        // The num argument is a zero-based line index, so a value at or past the line count
        // throws.
        string res = txts[num].Replace("\\xff", "ÿ");
        res = res.Replace("\\xd2", "Ò");
        res = res.Replace("\\xd1", "Ñ");
        res = res.Replace("\\xd0", "Ð");
        res = res.Replace("\\x22", "\"");
        
		// These replacements run only for English text, after the escape replacements.
		if (Global.LanguageType == Global.eLanguageType.EN)
		{
			res = res.Replace("--", "―");
			res = res.Replace("$", "¥");
		}
		
        //文章中に \n がある場合は改行する
		return res.Replace("\\n", "\n");
	}
	public static void Destroy()
	{
		if(texts != null)
		{
			// Clearing the cache makes the next GetMessage call reload the file.
			texts = null;
		}
	}
	
	//	==============================================================================
	//	enum
	//	==============================================================================
	public enum FOR_CHECK_NEW_FONTL
	{
		/// <summary>
		/// Values count from 0, so check_replace1 is 16 and MAX is 17.
		/// </summary>
		check_new_font_1	,
		check_all_font_E	,
		check_all_font_E1	,
		check_all_font_E2	,
		check_all_font_E3	,
		check_all_font_0	,
		check_all_font_1	,
		check_all_font_2	,
		check_all_font_3	,
		check_all_font_4	,
		check_all_font_5	,
		check_all_font_6	,
		check_all_font_7	,
		check_all_font_8	,
		check_all_font_9	,
		check_all_font_10	,
		check_replace1		,
		MAX					
	}
};
