using UnityEngine;

/// <summary>
/// Game-wide settings and state shared by every screen.
/// </summary>
public class Global
{
	/// <summary>
	/// Text language; each text table picks its JA or EN file by it, and EN for any other.
	/// </summary>
	public enum eLanguageType
	{
		JA,
		EN,
		FRANCE,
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
	/// Values that depend on the device's screen.
	/// </summary>
	public class Variable
	{
		/// <summary>
		/// The device's camera size as its readers tell the layouts apart: 480 is the 1024x768
		/// layout, 420 the 1280x720 camera, any other the 960x640 phone. The screen is the phone:
		/// half its 640-pixel height (the boot camera's own orthographic size, CalcCamera's, is half
		/// the screen's width, 480, and tells no device).
		/// </summary>
		public float CameraSize
		{
			get { return 320f; }
		}
	}

	public static Variable GetVariable { get; } = new Variable();

	/// <summary>
	/// When true, the GUI moves sideways instead of locking the screen while the keyboard shows.
	/// </summary>
	public static bool GUIMoveH { get; set; }

	private static FieldParam sFieldParam = new FieldParam();

	public static FieldParam GetFieldParam()
	{
		return sFieldParam;
	}

	public static void SetFieldParam(FieldParam inParam)
	{
		sFieldParam = inParam;
	}

	public static MiscParam GetMiscParam()
	{
		return MiscParam.GetMiscParam;
	}

	public static void SetMiscParam(MiscParam inParam)
	{
		MiscParam.Set(inParam);
	}

	public static void SetPlayerParam(PlayerParam inParam)
	{
		PlayerParam.Set(inParam);
	}

	/// <summary>
	/// Screens with smooth scrolling run at 60 frames a second; the rest at 30.
	/// </summary>
	public static void SetTargetFPS()
	{
		Application.targetFrameRate = 60;
	}

	public static void ClearTargetFPS()
	{
		Application.targetFrameRate = 30;
	}

	public static bool IsGetLowFPSTarget()
	{
		return Application.targetFrameRate < 60;
	}

	/// <summary>
	/// Where downloaded data (BGM) is read from: the app's raw data folder.
	/// </summary>
	public static string GetAssetBundleBasePath()
	{
		return "file://" + Application.dataPath + "/Raw/";
	}
}
