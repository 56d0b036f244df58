/// <summary>
/// The partner's special attack in battle: here only its partners (SPBattleFeatSub's voice lines
/// are by partner).
/// </summary>
public class SpecialBattleManager
{
	//-Enum-------------------------------------------------------------------------------------
	public enum ePartnerType
	{
		SHIKI,
		JOSHUA,
		BEAT,
		YASHIRO,
	}
}
