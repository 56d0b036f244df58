/// <summary>
/// Item ids by category.
/// </summary>
public class ItemCategory
{
	/// <summary>
	/// Information items. 712 (stock index 408) is held once the game is cleared.
	/// </summary>
	public static class InfomationItemId
	{
		public const int I712 = 712;
	}
}
