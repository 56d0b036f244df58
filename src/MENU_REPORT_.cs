/*
 * Returns one report-menu string by line index. A static TextAsset is loaded once from Resources,
 * picking the Japanese or English file by Global.LanguageType, and reused on later calls. Each
 * lookup splits the whole text on newlines, takes line num, replaces escape codes and English-only
 * symbols, and expands literal \n sequences into line breaks. Destroy clears the cache so that a
 * later call reloads it, for example after a language change.
 */
using UnityEngine;
using System;

public class MENU_REPORT_  {

	/// <summary>
	/// Values are line numbers in the resource: siki_01_01 is 0, joshua_01_01 is 56, beat_01_01 is
	/// 112, special_01 is 168, S1_TITLE is 176 and C1_TITLE is 197. Inserting a member shifts every
	/// later index, so the resource lines must move with it.
	/// </summary>
	public enum MENU_REPORT_L
	{
		// アイコンから

		siki_01_01,
		siki_01_02,
		siki_01_03,
		siki_01_04,
		siki_01_05,
		siki_01_06,
		siki_01_07,
		siki_01_08,
		siki_02_01,
		siki_02_02,
		siki_02_03,
		siki_02_04,
		siki_02_05,
		siki_02_06,
		siki_02_07,
		siki_02_08,
		siki_03_01,
		siki_03_02,
		siki_03_03,
		siki_03_04,
		siki_03_05,
		siki_03_06,
		siki_03_07,
		siki_03_08,
		siki_04_01,
		siki_04_02,
		siki_04_03,
		siki_04_04,
		siki_04_05,
		siki_04_06,
		siki_04_07,
		siki_04_08,
		siki_05_01,
		siki_05_02,
		siki_05_03,
		siki_05_04,
		siki_05_05,
		siki_05_06,
		siki_05_07,
		siki_05_08,
		siki_06_01,
		siki_06_02,
		siki_06_03,
		siki_06_04,
		siki_06_05,
		siki_06_06,
		siki_06_07,
		siki_06_08,
		siki_07_01,
		siki_07_02,
		siki_07_03,
		siki_07_04,
		siki_07_05,
		siki_07_06,
		siki_07_07,
		siki_07_08,

		joshua_01_01,
		joshua_01_02,
		joshua_01_03,
		joshua_01_04,
		joshua_01_05,
		joshua_01_06,
		joshua_01_07,
		joshua_01_08,
		joshua_02_01,
		joshua_02_02,
		joshua_02_03,
		joshua_02_04,
		joshua_02_05,
		joshua_02_06,
		joshua_02_07,
		joshua_02_08,
		joshua_03_01,
		joshua_03_02,
		joshua_03_03,
		joshua_03_04,
		joshua_03_05,
		joshua_03_06,
		joshua_03_07,
		joshua_03_08,
		joshua_04_01,
		joshua_04_02,
		joshua_04_03,
		joshua_04_04,
		joshua_04_05,
		joshua_04_06,
		joshua_04_07,
		joshua_04_08,
		joshua_05_01,
		joshua_05_02,
		joshua_05_03,
		joshua_05_04,
		joshua_05_05,
		joshua_05_06,
		joshua_05_07,
		joshua_05_08,
		joshua_06_01,
		joshua_06_02,
		joshua_06_03,
		joshua_06_04,
		joshua_06_05,
		joshua_06_06,
		joshua_06_07,
		joshua_06_08,
		joshua_07_01,
		joshua_07_02,
		joshua_07_03,
		joshua_07_04,
		joshua_07_05,
		joshua_07_06,
		joshua_07_07,
		joshua_07_08,

		beat_01_01,
		beat_01_02,
		beat_01_03,
		beat_01_04,
		beat_01_05,
		beat_01_06,
		beat_01_07,
		beat_01_08,
		beat_02_01,
		beat_02_02,
		beat_02_03,
		beat_02_04,
		beat_02_05,
		beat_02_06,
		beat_02_07,
		beat_02_08,
		beat_03_01,
		beat_03_02,
		beat_03_03,
		beat_03_04,
		beat_03_05,
		beat_03_06,
		beat_03_07,
		beat_03_08,
		beat_04_01,
		beat_04_02,
		beat_04_03,
		beat_04_04,
		beat_04_05,
		beat_04_06,
		beat_04_07,
		beat_04_08,
		beat_05_01,
		beat_05_02,
		beat_05_03,
		beat_05_04,
		beat_05_05,
		beat_05_06,
		beat_05_07,
		beat_05_08,
		beat_06_01,
		beat_06_02,
		beat_06_03,
		beat_06_04,
		beat_06_05,
		beat_06_06,
		beat_06_07,
		beat_06_08,
		beat_07_01,
		beat_07_02,
		beat_07_03,
		beat_07_04,
		beat_07_05,
		beat_07_06,
		beat_07_07,
		beat_07_08,

		special_01,
		special_02,
		special_03,
		special_04,
		special_05,
		special_06,
		special_07,
		special_08,

		// ここからタイトル

		S1_TITLE,
		S2_TITLE,
		S3_TITLE,
		S4_TITLE,
		S5_TITLE,
		S6_TITLE,
		S7_TITLE,
		J1_TITLE,
		J2_TITLE,
		J3_TITLE,
		J4_TITLE,
		J5_TITLE,
		J6_TITLE,
		J7_TITLE,
		B1_TITLE,
		B2_TITLE,
		B3_TITLE,
		B4_TITLE,
		B5_TITLE,
		B6_TITLE,
		B7_TITLE,
		C1_TITLE,

		MAX
	}

	/// <summary>
	/// Holds the loaded resource between calls; the language is read only when this is null.
	/// </summary>
	private static TextAsset texts = null;

	public MENU_REPORT_() {
	}

	public static string GetMessage(int num) {
		// The language check runs only when the cache is empty, so a language switch takes effect
		// only after Destroy.
		if(texts == null){
			texts = new TextAsset();
			if(Global.LanguageType == Global.eLanguageType.JA)
				texts = Resources.Load("Language/JA/message/menu_report_J") as TextAsset;
			else
				texts = Resources.Load("Language/EN/message/menu_report_E") as TextAsset;
		}
		string items = texts.text;
		// The full text is split again on every call. A num at or beyond the line count throws
		// IndexOutOfRangeException.
		string[] lines = items.Split('\n');
		string line = lines[num].Replace("\\xff","ÿ");
		line = line.Replace("\\xd2","Ò");
		line = line.Replace("\\xd1","Ñ");
		line = line.Replace("\\xd0","Ð");
		line = line.Replace("\\x22","\"");
		// These two substitutions apply to the English text only; Japanese lines keep -- and $
		// unchanged.
		if(Global.LanguageType == Global.eLanguageType.EN){
			line = line.Replace("--","―");
			line = line.Replace("$","¥");
		}
		
		// Literal backslash-n pairs are expanded only after the split, so one resource line can
		// hold a multi-line message without being broken into separate entries.
		return line.Replace("\\n","\n");
	}

	/// <summary>
	/// This only clears the reference; the next GetMessage loads the asset again for the current
	/// language.
	/// </summary>
	public static void Destroy() {
		if(texts != null){
			texts = null;
		}
	}
}
