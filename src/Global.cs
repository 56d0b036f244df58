using UnityEngine;

/// <summary>
/// Game-wide settings and state shared by every screen.
/// </summary>
public class Global
{
	/// <summary>
	/// Text language; each text table picks its JA or EN file by it.
	/// </summary>
	public enum eLanguageType
	{
		JA,
		EN,
	}

	public static eLanguageType LanguageType { get; set; }

	/// <summary>
	/// The screen fade of the boot scene.
	/// </summary>
	public static CameraFade CameraFade
	{
		get { return CameraFade.Instance; }
	}

	/// <summary>
	/// Where downloaded data (BGM) is read from: the app's raw data folder.
	/// </summary>
	public static string GetAssetBundleBasePath()
	{
		return "file://" + Application.dataPath + "/Raw/";
	}
}
