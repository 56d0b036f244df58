using UnityEngine;

/// <summary>
/// Manager of the field scene. Its static part starts the field from the other screens.
/// </summary>
public class FieldManager : MonoBehaviour
{
	/// <summary>
	/// Name of the field scene.
	/// </summary>
	public const string cSceneName = "Field";

	private static FieldMap.eIdx sStartMap;

	/// <summary>
	/// Resets the field's static state so that the next Enter starts on the map.
	/// </summary>
	public static void StaticInit(FieldMap.eIdx inIdx)
	{
		sStartMap = inIdx;
	}

	/// <summary>
	/// Loads the field scene on the map of StaticInit, as FieldParam.EnterMode says.
	/// </summary>
	public static void Enter()
	{
		Global.GetFieldParam().FldMap = (int)sStartMap;
		Application.LoadLevel(cSceneName);
	}
}
