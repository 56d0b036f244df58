/*
 * Returns the text for a KEYWORD_L position from a per-language resource that GetMessage loads on
 * first use and caches. It rewrites escapes, and in English also dashes and dollar signs, before
 * returning. Destroy clears the cache so the next call reloads.
 */
using UnityEngine;

/// <summary>
/// The keywords of the event choices: the question (_00) and its two answers (_01, _02).
/// </summary>
public class KEYWORD_ {
	public enum KEYWORD_L
	{
		B1_C01_00 , B1_C01_01 , B1_C01_02 , B1_C02_00 , B1_C02_01 , B1_C02_02 , B7_C01_00 , B7_C01_01 , B7_C01_02 , B7_C02_00 , B7_C02_01 , B7_C02_02 , B7_C03_00 , B7_C03_01 , B7_C03_02 , 
		/// <summary>
		/// MAX equals 15, the count of the entries above, and is not a line to read.
		/// </summary>
		MAX , 
	};

	static TextAsset texts;

	/// <summary>
	/// num is a position in KEYWORD_L.
	/// </summary>
	public static string GetMessage( int num ) {
		if( texts == null ){
			texts = new TextAsset();
			if( Global.LanguageType == Global.eLanguageType.JA ){
				texts = Resources.Load( "Language/JA/message/keyword_J") as TextAsset;
			} else {
				texts = Resources.Load( "Language/EN/message/keyword_E") as TextAsset;
			}
		}
		
		//パースして返す
		string buf2 = texts.text;
		string[] texts_str = buf2.Split('\n');
		string str = texts_str[num].Replace("\\xff","ÿ");
		str = str.Replace("\\xd2", "Ò");
		str = str.Replace("\\xd1", "Ñ");
		str = str.Replace("\\xd0", "Ð");
		str = str.Replace("\\x22", "\"");
		if( Global.LanguageType == Global.eLanguageType.EN ){
			str = str.Replace("--","―");
			str = str.Replace("$","¥");
		}
		
		return ( str.Replace( "\\n" , "\n" ) );
	}

	/// <summary>
	/// Clearing the cache is how a changed Global.LanguageType reaches GetMessage, which otherwise
	/// keeps the file it picked first.
	/// </summary>
	public static void Destroy(){
		if( texts != null ){
			texts = null;
		}
	}
}
