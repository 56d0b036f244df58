/*
 * Fetches one line, by index, from a language-specific text resource that is loaded once and kept
 * in a static field, then expands escape text before returning it. Destroy releases the field so
 * the next call loads again.
 */
using UnityEngine;

public class MENU_NOIZENAME_ {
	/// <summary>
	/// Values come from position, not from the digits in the names: L5000 is 0, L5010 is 1, L6110
	/// is 95, and MAX is 96.
	/// </summary>
	public enum MENU_NOIZENAME_L
	{
		L5000 , L5010 , L5020 , L5030 , L5040 , L50L50 , L5060 , L5070 , L5080 , L5091 , 
		L5092 , L5100 , L5110 , L5120 , L5140 , L5150 , L5160 , L5180 , L5190 , L5210 , 
		L5220 , L5230 , L5240 , L5260 , L5270 , L5290 , L5300 , L5310 , L5330 , L5340 , 
		L5350 , L5360 , L5390 , L5400 , L5410 , L5420 , L5430 , L5440 , L5460 , L5470 , 
		L5480 , L5500 , L5510 , L5520 , L5540 , L5550 , L5560 , L5570 , L5590 , L5600 , 
		L5610 , L5620 , L5640 , L5650 , L5660 , L5670 , L5680 , L5700 , L5710 , L5720 , 
		L5740 , L5750 , L5760 , L5780 , L5790 , L5800 , L5820 , L5830 , L5850 , L5860 , 
		L5880 , L5890 , L5900 , L5910 , L5911 , L5920 , L5930 , L5940 , L5941 , L5950 , 
		L5960 , L5970 , L5980 , L5990 , L6000 , L6001 , L6010 , L6020 , L6030 , L6040 , 
		L6050 , L6060 , L6070 , L6080 , L6090 , L6110 , 
		MAX , 
	};

	/// <summary>
	/// Shared cache; null before the first call and after Destroy.
	/// </summary>
	static TextAsset texts;

	public static string GetMessage( int num ) {
		if( texts == null ){
			texts = new TextAsset();
			// The language is checked only when loading, so a later change has no effect until
			// Destroy.
			if( Global.LanguageType == Global.eLanguageType.JA ){
				texts = Resources.Load( "Language/JA/message/menu_noizeName_J") as TextAsset;
			} else {
				texts = Resources.Load( "Language/EN/message/menu_noizeName_E") as TextAsset;
			}
		}
		
		//パースして返す
		string buf2 = texts.text;
		// Each call splits the full text again, and num must be a valid line index.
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
