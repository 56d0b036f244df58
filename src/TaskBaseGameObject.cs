/*
 * Forwards Unity's per-frame Update to an assigned TaskBase's UpdateTask, doing nothing until
 * SetTaskBase supplies one.
 */
using UnityEngine;

public class TaskBaseGameObject : MonoBehaviour
{
    private TaskBase mParentBase;

    public void SetTaskBase(TaskBase inParentTaskBase)
    {
        this.mParentBase = inParentTaskBase;
    }

    public void Update()
    {
        if (this.mParentBase != null)
        {
            this.mParentBase.UpdateTask();
        }
    }
}
