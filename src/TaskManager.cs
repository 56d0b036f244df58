/*
 * Owns a set of TaskBase objects and updates each of them once per UpdateTask call, with additions
 * and deletions queued in side lists. New tasks wait in the add list and join the update list at
 * the start of the next pass. Deleted tasks are finished at once, skipped for the rest of the pass
 * and removed at its end. These queues keep the update list unchanged while it is being
 * enumerated, so tasks can add or delete tasks from inside their own update.
 */
using System.Collections;

public class TaskManager
{
    protected ArrayList mUpdateTaskList;

    protected ArrayList mAddTaskList;

    protected ArrayList mDeleteTaskList;

    public int TaskCount
    {
        get
        {
            // Counts pending deletions as already gone; for example, 3 running tasks, 1 pending
            // add and 1 pending delete give 3.
            return this.mUpdateTaskList.Count + this.mAddTaskList.Count - this.mDeleteTaskList.Count;
        }
    }

    public TaskManager()
    {
        this.mUpdateTaskList = new ArrayList();
        this.mAddTaskList = new ArrayList();
        this.mDeleteTaskList = new ArrayList();
    }

    public void UpdateTask()
    {
        // Tasks added since the last pass get their first update in this pass; InitTask has
        // already run inside AddTask.
        if (this.mAddTaskList.Count > 0)
        {
            foreach (TaskBase taskBase in this.mAddTaskList)
            {
                this.mUpdateTaskList.Add(taskBase);
            }
            this.mAddTaskList.Clear();
        }
        foreach (TaskBase taskBase2 in this.mUpdateTaskList)
        {
            if (this.mDeleteTaskList.Contains(taskBase2))
            {
                continue;
            }
            taskBase2.UpdateTask();
        }
        if (this.mDeleteTaskList.Count > 0)
        {
            foreach (TaskBase item in this.mDeleteTaskList)
            {
                this.mUpdateTaskList.Remove(item);
            }
            this.mDeleteTaskList.Clear();
        }
    }

    /// <summary>
    /// Searches running tasks before pending ones and ignores pending deletion, so a task already
    /// deleted in this pass can still be returned.
    /// </summary>
    public TaskBase FindTask(string inTaskName)
    {
        if (inTaskName == null)
        {
            return null;
        }
        foreach (TaskBase taskBase in this.mUpdateTaskList)
        {
            if (taskBase.Name == inTaskName)
            {
                return taskBase;
            }
        }
        foreach (TaskBase taskBase2 in this.mAddTaskList)
        {
            if (taskBase2.Name == inTaskName)
            {
                return taskBase2;
            }
        }
        return null;
    }

    public bool IsEnableTask(TaskBase inTask)
    {
        return !this.mDeleteTaskList.Contains(inTask) && (this.mUpdateTaskList.Contains(inTask) || this.mAddTaskList.Contains(inTask));
    }

    public TaskBase AddTask(TaskBase inTask)
    {
        if (inTask == null)
        {
            return inTask;
        }
        this.mAddTaskList.Add(inTask);
        inTask.TaskManager = this;
        inTask.InitTask();
        return inTask;
    }

    /// <summary>
    /// Returns false for a task that is unknown or already pending deletion, so this path runs
    /// FinishTask only once per task.
    /// </summary>
    public bool DeleteTask(TaskBase inTask)
    {
        if (this.IsEnableTask(inTask))
        {
            inTask.FinishTask();
            this.mDeleteTaskList.Add(inTask);
            return true;
        }
        return false;
    }

    public void DeleteAllTask()
    {
        foreach (TaskBase taskBase in this.mAddTaskList)
        {
            taskBase.FinishTask();
            this.mDeleteTaskList.Add(taskBase);
        }
        foreach (TaskBase taskBase2 in this.mUpdateTaskList)
        {
            taskBase2.FinishTask();
            this.mDeleteTaskList.Add(taskBase2);
        }
    }

    public void DeleteFindNameTask(string inTaskName)
    {
        foreach (TaskBase taskBase in this.mUpdateTaskList)
        {
            if (taskBase.Name == inTaskName)
            {
                taskBase.FinishTask();
                this.mDeleteTaskList.Add(taskBase);
            }
        }
        foreach (TaskBase taskBase2 in this.mAddTaskList)
        {
            if (taskBase2.Name == inTaskName)
            {
                taskBase2.FinishTask();
                this.mDeleteTaskList.Add(taskBase2);
            }
        }
    }

    /// <summary>
    /// Indexes only running tasks, so pending additions cannot be reached, and an index out of
    /// range yields an empty string.
    /// </summary>
    public string GetTaskName(int inIndex)
    {
        string result = string.Empty;
        int num = 0;
        foreach (TaskBase taskBase in this.mUpdateTaskList)
        {
            if (num == inIndex)
            {
                result = taskBase.Name;
                break;
            }
            num++;
        }
        return result;
    }
}
