using System.Runtime.InteropServices;

/// <summary>
/// BattleResult's native string helper, on its own so that the friend list can call it before the
/// result screen joins the build.
/// </summary>
public partial class BattleResult
{
	[DllImport("__Internal", EntryPoint = "_SubstringString")]
	extern public static string _SubstringString(string text, int length);
}
