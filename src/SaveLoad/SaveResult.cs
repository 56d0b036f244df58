namespace SaveLoad
{
	/// <summary>
	/// Result of BackUpProcess.LoadProcess.
	/// </summary>
	public enum eLoadResult
	{
		Success			= 0,
		Failure			= 1,
		NotFileExists	= 2,
		FileBroken		= 3,
	}

	/// <summary>
	/// Result of BackUpProcess.SaveProcess.
	/// </summary>
	public enum eSaveResult
	{
		Success,
		Failure,
	}
}
