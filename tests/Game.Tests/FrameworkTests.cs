/*
 * Unit tests for the framework the game runs on. They cover TaskManager adding, running and
 * removing tasks, StateFuncs selecting and timing a state, the per-language text tables and their
 * cache, and CameraFade driven through the frame loop.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	/// <summary>
	/// Records its name on every update and exposes the protected RemoveTask to the test.
	/// </summary>
	private class CountTask : TaskBase
	{
		public readonly List<string> Calls;

		public CountTask(string name, List<string> calls) : base(name) { Calls = calls; }

		public override void UpdateTask() { Calls.Add(Name); }

		public void Remove() { RemoveTask(); }
	}

	[Fact]
	public void TaskManagerRunsAddedTasksFromTheNextUpdateAndRemovesAfterThePass()
	{
		List<string> calls = new List<string>();
		TaskManager manager = new TaskManager();
		CountTask a = (CountTask)manager.AddTask(new CountTask("a", calls));
		manager.AddTask(new CountTask("b", calls));
		Assert.Same(a, manager.FindTask("a"));
		Assert.Equal(2, manager.TaskCount);
		// Before the first UpdateTask the added tasks are not yet listed by name, so index 0 reads
		// empty. After that pass, index 1 is b.
		Assert.Equal("", manager.GetTaskName(0));

		manager.UpdateTask();
		Assert.Equal(new[] { "a", "b" }, calls);
		Assert.Equal("b", manager.GetTaskName(1));

		a.Remove();
		// RemoveTask marks the task finished and detached at once. DeleteTask therefore finds
		// nothing to delete, and the next pass no longer runs the task.
		Assert.True(a.IsFinish);
		Assert.False(a.IsAddTaskManager);
		Assert.False(manager.DeleteTask(a));
		calls.Clear();
		manager.UpdateTask();
		Assert.Equal(new[] { "b" }, calls);
		Assert.Null(manager.FindTask("a"));
		Assert.Equal(1, manager.TaskCount);

		manager.DeleteFindNameTask("b");
		manager.UpdateTask();
		Assert.Equal(0, manager.TaskCount);
	}

	[Fact]
	public void StateFuncsStartsTheStateAndCountsFramesAfterTheFirst()
	{
		List<string> calls = new List<string>();
		StateFuncs state = new StateFuncs();
		state.Add(new StateFuncs.StateFuncBase("Run", () => calls.Add("update")));
		// Both entries use the name Run, and only the first entry's update runs. After two Updates
		// the count is 1, because frames are counted after the first, and Timer is 2/60.
		state.Add(new StateFuncs.StateFuncBase("Run", null, () => calls.Add("second")));
		state.SetState("Run");
		state.Update();
		state.Update();
		Assert.Equal(new[] { "update", "update" }, calls);
		Assert.Equal(1, state.Count);
		Assert.Equal(2f / 60f, state.Timer, 5);
		state.SetState("Missing");
		Assert.Null(state.GetStateName());
	}

	[Fact]
	public void TextTableReadsLineNOfTheLanguageFileAndReloadsAfterDestroy()
	{
		Global.LanguageType = Global.eLanguageType.EN;
		MENU_DELDATA_.Destroy();
		// With no text file present, a lookup returns the file name and key, which shows which
		// language file and line were read.
		Assert.Equal("menu_deldata_E READ_FAIL", MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.MENU_DELDATA_L.READ_FAIL));

		Global.LanguageType = Global.eLanguageType.JA;
		// The English table loaded earlier stays cached after the language changes, until Destroy
		// is called.
		Assert.Equal("menu_deldata_E RG_0", MENU_DELDATA_.GetMessage((int)MENU_DELDATA_.SVFLD_DELMSG_.MSG_MAIN0));
		MENU_DELDATA_.Destroy();
		Assert.Equal("menu_deldata_J RG_0", MENU_DELDATA_.GetMessage(0));
		Assert.Equal("menu_bdgSys_J BACKUP_INIT01", MENU_SYSTEM_.GetMessage((int)MENU_SYSTEM_.SYSTEMMSG_.SAVEDATA_INIT_123));
		MENU_DELDATA_.Destroy();
		MENU_SYSTEM_.Destroy();
	}

	[Fact]
	public void CameraFadeRunByTheFrameLoopReachesItsColourAndCallsItsEndDelegateOnce()
	{
		Run.Boot(null);
		int ended = 0;
		CameraFade.Instance.StartFade(Color.clear, 0.1f, () => ended++);
		// The 0.1 second fade is still running after 3 frames, has ended by frame 8, and calls its
		// end delegate exactly once.
		Run.Frames(3);
		Assert.True(CameraFade.Instance.IsFade());
		Assert.Equal(0, ended);
		Run.Frames(5);
		Assert.Equal(Color.clear, CameraFade.Instance.CurrentColor);
		Assert.False(CameraFade.Instance.IsFade());
		Assert.Equal(1, ended);
		Run.Frames(5);
		Assert.Equal(1, ended);

		// A fade of no length in the middle of another ends it at the new colour.
		CameraFade.Instance.StartFade(Color.black, 0.1f);
		Run.Frames(2);
		CameraFade.Instance.StartFade(Color.white, 0f);
		Assert.False(CameraFade.Instance.IsFade());
	}
}
