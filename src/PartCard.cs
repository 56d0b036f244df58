/// <summary>
/// The kinds of slot a character's set on the item screen holds: the food ("POW") slot is the
/// fifth, after the four gear slots.
/// </summary>
public class PartCard
{
	public enum ePartType
	{
		POW	= 4,
	}
}
