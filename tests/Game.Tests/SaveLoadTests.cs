/*
 * Checks the save file round trip and its failure results. Values set in all three param objects
 * and a chapter flag must read back after the params are replaced. A missing file and a file with
 * a changed byte each give their own load result, and auto-save reports achievements only when
 * signed in. Each test points Application.Home at a new temporary directory, so game.dat starts
 * out absent.
 */
using System.IO;
using SaveLoad;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	/// <summary>
	/// Returns the path where the save file is expected under the new home.
	/// </summary>
	private static string NewHome()
	{
		string home = Path.Combine(Path.GetTempPath(), "game-tests-" + Path.GetRandomFileName());
		Directory.CreateDirectory(Path.Combine(home, "Documents"));
		Application.Home = home;
		return Path.Combine(home, "Documents", "game.dat");
	}

	[Fact]
	public void SaveThenLoadRestoresPlayerFieldAndMiscParam()
	{
		NewHome();
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		ParameterUtility.ItemGet(709, ParameterUtility.eItemGetFlag.Default);
		PlayerParam.GetPlayerParam.ChapterID = PlayerParam.eChapterType.Joshua_Day1;
		Global.GetFieldParam().FldMap = 7;
		// A value with the top bit set checks that the whole flag word survives the round trip.
		Global.GetFieldParam().PigFlg[1] = 0x80000001;
		MiscParam.GetMiscParam.friendData[3].uniqueID = "friend";
		MiscParam.GetMiscParam.AchieveBackup = MiscParam.eAchievement.ClearBeat;
		ChapterStub.SetFlag(5);
		Assert.Equal(eSaveResult.Success, BackUpProcess.SaveProcess());

		// Fresh params before loading mean each later assertion can only pass with the value read
		// from the file.
		Global.SetPlayerParam(new PlayerParam());
		Global.SetFieldParam(new FieldParam());
		Global.SetMiscParam(new MiscParam());
		Assert.Equal(eLoadResult.Success, BackUpProcess.LoadProcess());
		Assert.Equal(1, ParameterUtility.GetItemNum(709));
		Assert.Equal(PlayerParam.eChapterType.Joshua_Day1, PlayerParam.GetPlayerParam.ChapterID);
		Assert.Equal(7, Global.GetFieldParam().FldMap);
		Assert.Equal(0x80000001, Global.GetFieldParam().PigFlg[1]);
		Assert.Equal("friend", MiscParam.GetMiscParam.friendData[3].uniqueID);
		Assert.Equal(MiscParam.eAchievement.ClearBeat, MiscParam.GetMiscParam.AchieveBackup);
		Assert.True(ChapterStub.isFlagON(5));
	}

	[Fact]
	public void AChangedByteLoadsAsBrokenAndNoFileAsNotExisting()
	{
		string path = NewHome();
		Assert.Equal(eLoadResult.NotFileExists, BackUpProcess.LoadProcess());
		Assert.False(BackUpProcess.IsSaveFileExists());

		Global.SetPlayerParam(new PlayerParam());
		BackUpProcess.SaveProcess();
		byte[] data = File.ReadAllBytes(path);
		// Flipping one bit near the end of the file is enough for the load to report it broken.
		data[data.Length - 10] ^= 1;
		File.WriteAllBytes(path, data);
		Assert.Equal(eLoadResult.FileBroken, BackUpProcess.LoadProcess());

		// A wrong magic number is broken too.
		data[1] ^= 1;
		// The data still carries the earlier flipped bit, so this file differs from the saved one
		// in two bytes.
		File.WriteAllBytes(path, data);
		Assert.Equal(eLoadResult.FileBroken, BackUpProcess.LoadProcess());
	}

	[Fact]
	public void AutoSaveReportsNewAndUntoldAchievementsOnlyWhenSignedIn()
	{
		NewHome();
		Run.Boot(null);
		Global.SetPlayerParam(new PlayerParam());
		Global.SetMiscParam(new MiscParam());
		MiscParam misc = MiscParam.GetMiscParam;
		misc.makeGameCenterText();
		ParameterUtility.ItemGet(265, ParameterUtility.eItemGetFlag.MasterBadge);
		// While not signed in, the save succeeds and nothing is sent to Game Center.
		Assert.Equal(eSaveResult.Success, BackUpProcess.AutoSaveProcess());
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("Game Center"));

		// Once signed in, both achievements are reported and the score is sent. AchieveBackup then
		// holds FirstWin as well, so the next auto-save has nothing new to report.
		misc.IsSocialAuthed = true;
		misc.AchieveBackup = MiscParam.eAchievement.ClearSiki;
		BackUpProcess.AutoSaveProcess();
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("achievement " + misc.achievestr[0] + " 100"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("achievement " + misc.achievestr[1] + " 100"));
		Assert.Contains(EngineLoop.Log, l => l.EndsWith("score 0 to " + MiscParam.LeaderBoardID));
		Assert.Equal(MiscParam.eAchievement.FirstWin | MiscParam.eAchievement.ClearSiki, misc.AchieveBackup);

		// Once told, an achievement is not reported again.
		EngineLoop.Log.Clear();
		BackUpProcess.AutoSaveProcess();
		Assert.DoesNotContain(EngineLoop.Log, l => l.Contains("achievement_"));
	}
}
