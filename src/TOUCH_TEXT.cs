using UnityEngine;

/// <summary>
/// The texts of the touch events: the instruction of Hachi's search and the Reapers' questions.
/// </summary>
public class TOUCH_TEXT {
	public enum TOUCH_TEXTL
	{
		h_b_search , d01_q01_question , d02_q01_question , d02_q02_question , d02_q03_question , d03_q01_question , 
		MAX , 
	};

	static TextAsset texts;

	/// <summary>
	/// num is a position in TOUCH_TEXTL.
	/// </summary>
	public static string GetMessage( int num ) {
		if( texts == null ){
			texts = new TextAsset();
			if( Global.LanguageType == Global.eLanguageType.JA ){
				texts = Resources.Load( "Language/JA/message/touch_text_J") as TextAsset;
			} else {
				texts = Resources.Load( "Language/EN/message/touch_text_E") as TextAsset;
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

	public static void Destroy(){
		if( texts != null ){
			texts = null;
		}
	}
}
