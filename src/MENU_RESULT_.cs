/*
 * Looks up result-screen messages by line index from a language-specific text resource, which is
 * cached statically on first use. Each call picks one line and converts its escape codes. Destroy
 * clears the cache.
 */
using UnityEngine;
using System;

public class MENU_RESULT_  {

	/// <summary>
	/// Line indices: get_item_01 is 0, get_special_01 is 4, get_special_48 is 51, suretigai_01 is
	/// 52, sleep_01 is 54 and sleep_time_02a is 60. MAX is 61, the count of members before it.
	/// </summary>
	public enum MENU_RESULT_L
	{
		get_item_01,	// アイテム取得
		digest_01,
		digest_02,
		digest_02a,

		get_special_01,
		get_special_02,
		get_special_03,
		get_special_04,
		get_special_05,
		get_special_06,
		get_special_07,
		get_special_08,
		get_special_09,
		get_special_10,
		get_special_11,
		get_special_12,
		get_special_13,
		get_special_14,
		get_special_15,
		get_special_16,
		get_special_17,
		get_special_18,
		get_special_19,
		get_special_20,
		get_special_21,
		get_special_22,
		get_special_23,
		get_special_24,
		get_special_25,
		get_special_26,
		get_special_27,
		get_special_28,
		get_special_29,
		get_special_30,
		get_special_31,
		get_special_32,
		get_special_33,
		get_special_34,
		get_special_35,
		get_special_36,
		get_special_37,
		get_special_38,
		get_special_39,
		get_special_40,
		get_special_41,
		get_special_42,
		get_special_43,
		get_special_44,
		get_special_45,
		get_special_46,
		get_special_47,
		get_special_48,

		suretigai_01,
		suretigai_01_1,

		sleep_01,	// 初日で回避
		sleep_02,	// 2日目で回避
		sleep_03,	// 3日目で回避
		sleep_time_01,	// すれちがいで回避
		sleep_time_02,	// 通常で回避
		sleep_time_01a,	// 初日で回避
		sleep_time_02a,	// 通常で回避
		MAX
	}

	private static TextAsset texts = null;

	public MENU_RESULT_() {
	}

	public static string GetMessage(int num) {
		// If Resources.Load finds no asset, the as cast yields null, texts.text throws, and the
		// cache stays null, so the next call tries to load again.
		if(texts == null){
			texts = new TextAsset();
			if(Global.LanguageType == Global.eLanguageType.JA)
				texts = Resources.Load("Language/JA/message/menu_result_J") as TextAsset;
			else
				texts = Resources.Load("Language/EN/message/menu_result_E") as TextAsset;
		}
		string items = texts.text;
		string[] lines = items.Split('\n');
		// Escape codes are replaced one after another, each with the character shown beside it.
		string line = lines[num].Replace("\\xff","ÿ");
		line = line.Replace("\\xd2","Ò");
		line = line.Replace("\\xd1","Ñ");
		line = line.Replace("\\xd0","Ð");
		line = line.Replace("\\x22","\"");
		if(Global.LanguageType == Global.eLanguageType.EN){
			line = line.Replace("--","―");
			line = line.Replace("$","¥");
		}
		
		return line.Replace("\\n","\n");
	}

	public static void Destroy() {
		if(texts != null){
			texts = null;
		}
	}
}
