using UnityEngine;

/// <summary>
/// The event text table of the week; screens release it with Destroy before a scene change.
/// </summary>
public class E_TEXT_W
{
	private static TextAsset texts;

	public static void Destroy()
	{
		texts = null;
	}
}
