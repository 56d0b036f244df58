/// <summary>
/// The passers-by of the field map.
/// </summary>
public class FieldHumanGrpMgr
{
	/// <summary>
	/// Percentage (0..100) of the map's passers-by that are left out; every one is shown.
	/// </summary>
	private static int sNotScanRatio = 0;

	public static int Fld_InitNpc_GetNotScanRatio()
	{
		return sNotScanRatio;
	}
}
