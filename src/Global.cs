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
}
