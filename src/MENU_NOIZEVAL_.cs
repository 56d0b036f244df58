/*
 * Returns an indexed line from a language-specific text resource that is cached after the first
 * load, with escape text expanded. Destroy clears the cache.
 */
using UnityEngine;

public class MENU_NOIZEVAL_ {
	/// <summary>
	/// As ints: DROP_LABEL is 0, KILL_LABEL is 10, and MAX is 11.
	/// </summary>
	public enum MENU_NOIZEVAL_L
	{
		DROP_LABEL , DROP_PERIOD , DROP_PERC , DROP_QUESTION , TIME_LABEL , TIME_VAL , TIME_SINGLE , TIME_DOUBLE , NO_LABEL , LV_LABEL , 
		KILL_LABEL , 
		MAX , 
	};

	static TextAsset texts;

	public static string GetMessage( int num ) {
		if( texts == null ){
			texts = new TextAsset();
			if( Global.LanguageType == Global.eLanguageType.JA ){
				texts = Resources.Load( "Language/JA/message/menu_noizeVal_J") as TextAsset;
			} else {
				texts = Resources.Load( "Language/EN/message/menu_noizeVal_E") as TextAsset;
			}
		}
		
		//パースして返す
		string buf2 = texts.text;
		// num must index an existing line of the loaded text.
		string[] texts_str = buf2.Split('\n');
		string str = texts_str[num].Replace("\\xff","ÿ");
		str = str.Replace("\\xd2", "Ò");
		str = str.Replace("\\xd1", "Ñ");
		str = str.Replace("\\xd0", "Ð");
		str = str.Replace("\\x22", "\"");
		if( Global.LanguageType == Global.eLanguageType.EN ){
			str = str.Replace("--","―");
			// Only under EN is each "$" turned into "¥".
			str = str.Replace("$","¥");
		}
		
		return ( str.Replace( "\\n" , "\n" ) );
	}

	public static void Destroy(){
		if( texts != null ){
			texts = null;
		}
	}
}
