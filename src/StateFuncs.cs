/*
 * Runs a small named-state machine. Callers register StateFuncBase entries, each holding an
 * optional start delegate and an optional update delegate, then pick one by name with SetState and
 * call Update once per frame. SetState runs the chosen entry's start delegate and resets the
 * elapsed Timer and the Count of completed updates. Update adds the frame time to Timer, then
 * calls the active update delegate.
 */
using System.Collections;
using UnityEngine;

public class StateFuncs
{
    public delegate void dStateFunc();

    public class StateFuncBase
    {
        public readonly string mName;

        private StateFuncs.dStateFunc mUpdateFunc;

        private StateFuncs.dStateFunc mStartFunc;

        public string Name
        {
            get
            {
                return this.mName;
            }
        }

        public StateFuncBase(string inName, StateFuncs.dStateFunc inUpdateFunc, StateFuncs.dStateFunc inStartFunc)
        {
            this.mName = inName;
            this.mUpdateFunc = inUpdateFunc;
            this.mStartFunc = inStartFunc;
        }

        public StateFuncBase(string inName, StateFuncs.dStateFunc inUpdateFunc) : this(inName, inUpdateFunc, null)
        {
        }

        public void Start()
        {
            if (this.mStartFunc != null)
            {
                this.mStartFunc();
            }
        }

        public void Update()
        {
            if (this.mUpdateFunc != null)
            {
                this.mUpdateFunc();
            }
        }
    }

    /// <summary>
    /// Entries are searched in insertion order, so when two share a name the first one added wins.
    /// </summary>
    private ArrayList mFuncList = new ArrayList();

    private StateFuncs.StateFuncBase mActiveFunc;

    private float mTimer;

    private int mCount;

    /// <summary>
    /// Set by a successful SetState and cleared at the end of every Update, so the first Update
    /// after a state change does not add to Count. For example, SetState called between frames
    /// followed by three Update calls leaves Count at 2.
    /// </summary>
    private bool mIsChangeState;

    public float Timer
    {
        get
        {
            return this.mTimer;
        }
    }

    public int Count
    {
        get
        {
            return this.mCount;
        }
    }

    public void Add(StateFuncs.StateFuncBase inBase)
    {
        this.mFuncList.Add(inBase);
    }

    public StateFuncs.StateFuncBase FindFunc(string inFuncName)
    {
        if (inFuncName == null)
        {
            return null;
        }
        foreach (StateFuncs.StateFuncBase stateFuncBase in this.mFuncList)
        {
            if (stateFuncBase.Name == inFuncName)
            {
                return stateFuncBase;
            }
        }
        return null;
    }

    public void SetState(string inStateName)
    {
        if (null == inStateName)
        {
            this.mActiveFunc = null;
            this.mTimer = 0f;
            this.mCount = 0;
            return;
        }
        // An unknown name leaves no active state, while Timer and Count keep their old values.
        // Start runs before the reset, so a start delegate still sees the previous state's Timer.
        this.mActiveFunc = this.FindFunc(inStateName);
        if (this.mActiveFunc != null)
        {
            this.mActiveFunc.Start();
            this.mTimer = 0f;
            this.mCount = 0;
            this.mIsChangeState = true;
        }
    }

    public string GetStateName()
    {
        if (this.mActiveFunc == null)
        {
            return null;
        }
        return this.mActiveFunc.Name;
    }

    public void Update()
    {
        if (this.mActiveFunc == null)
        {
            return;
        }
        this.mTimer += Time.deltaTime;
        this.mActiveFunc.Update();
        if (!this.mIsChangeState)
        {
            this.mCount++;
        }
        this.mIsChangeState = false;
    }
}
