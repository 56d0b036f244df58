using UnityEngine;

/// <summary>
/// A passer-by of the field.
/// </summary>
public class FieldHuman
{
	/// <summary>
	/// The tint of what the scan shows.
	/// </summary>
	public static Color cScanColor = new Color(0.5f, 0.8f, 1f, 1f);
}
