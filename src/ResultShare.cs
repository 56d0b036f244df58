/// <summary>
/// What the BattleResult scene shows, shared between the scenes.
/// </summary>
public class ResultShare
{
	public enum eResultType
	{
		Battle,
		Sleep,
		FriendExchange,
		MarbleSlash,
	}
}
