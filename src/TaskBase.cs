/// <summary>
/// Base class for tasks run by TaskManager; each task has a name, a back-reference to its manager
/// and its own StateFuncs. AddTask assigns the manager and calls InitTask. Deletion calls
/// FinishTask, which marks the task finished, runs the DoFinishTask hook and then drops the manager
/// reference, so IsAddTaskManager is true only in between.
/// </summary>
public abstract class TaskBase
{
    private TaskManager mTaskManager;

    private string mName;

    private bool mIsFinish;

    protected StateFuncs mStateFunc = new StateFuncs();

    public string Name
    {
        get
        {
            return this.mName;
        }
    }

    public TaskManager TaskManager
    {
        get
        {
            return this.mTaskManager;
        }
        set
        {
            this.mTaskManager = value;
        }
    }

    protected StateFuncs State
    {
        get
        {
            return this.mStateFunc;
        }
        set
        {
            this.mStateFunc = value;
        }
    }

    public bool IsFinish
    {
        get
        {
            return this.mIsFinish;
        }
    }

    public bool IsAddTaskManager
    {
        get
        {
            return !(this.mTaskManager == null);
        }
    }

    public TaskBase(string inName)
    {
        this.mName = inName;
        this.mTaskManager = null;
        this.mStateFunc = new StateFuncs();
        this.mIsFinish = false;
    }

    /// <summary>
    /// Goes through the manager, so the task's removal is deferred to the end of the manager's
    /// current or next update pass.
    /// </summary>
    protected void RemoveTask()
    {
        if (this.mTaskManager != null)
        {
            this.TaskManager.DeleteTask(this);
        }
    }

    public virtual void UpdateTask()
    {
    }

    public virtual void InitTask()
    {
        this.mIsFinish = false;
        this.DoInitTask();
    }

    public virtual void DoInitTask()
    {
    }

    public virtual void FinishTask()
    {
        this.mIsFinish = true;
        this.DoFinishTask();
        this.mTaskManager = null;
    }

    public virtual void DoFinishTask()
    {
    }
}
