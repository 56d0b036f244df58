/// <summary>
/// The field's maps.
/// </summary>
public class FieldMap
{
	/// <summary>
	/// Map index, as FieldParam.FldMap holds it.
	/// </summary>
	public enum eIdx
	{
		ce001,
		ce002,
		ce004,
		ex002,
		ex003,
		ex004,
		ex005,
		ex006,
		ex007,
		mk014,
		so001,
		so002,
		ShopWe001L,
	}
}
