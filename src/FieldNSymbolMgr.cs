/// <summary>
/// The noise symbols of the field map.
/// </summary>
public class FieldNSymbolMgr
{
	/// <summary>
	/// True while the current map's pig noise is still about: each area map has one, and its bit
	/// of FieldParam.PigFlg (the map index) is set once it is defeated.
	/// </summary>
	public static bool NSymbol_isPig()
	{
		FieldParam param = Global.GetFieldParam();
		int map = param.FldMap;
		if (map < 0 || map >= param.PigFlg.Length * 32)
		{
			return false;
		}
		return (param.PigFlg[map / 32] & (1u << (map % 32))) == 0;
	}
}
