using System;
using System.Collections.Generic;

namespace SceneDriver
{
	/// <summary>
	/// A fiber: a job of the battle run a frame at a time by its FiberManager through its
	/// pipelines (numbered functions, run in the order of their numbers each frame; Next sets or
	/// replaces one). boot runs before its first frame; after Kill its settle runs once and it is
	/// gone.
	/// </summary>
	public class Fiber
	{
		//-Member-----------------------------------------------------------------------------------
		private SortedDictionary<int, Action> mPipeline = new SortedDictionary<int, Action>();
		private bool mIsBoot;
		private bool mIsKill;

		public bool IsKill
		{
			get { return mIsKill; }
		}

		//-Method-----------------------------------------------------------------------------------
		protected void Next(int inPipeline, Action inFunc)
		{
			mPipeline[inPipeline] = inFunc;
		}

		protected void Kill()
		{
			mIsKill = true;
		}

		protected virtual void boot()
		{
		}

		protected virtual void settle()
		{
		}

		/// <summary>
		/// One frame: boot the first time, then each pipeline in order while it is not killed.
		/// </summary>
		public void Run()
		{
			if (!mIsBoot)
			{
				mIsBoot = true;
				boot();
			}
			List<int> keys = new List<int>(mPipeline.Keys);
			foreach (int key in keys)
			{
				if (mIsKill)
				{
					break;
				}
				Action func;
				if (mPipeline.TryGetValue(key, out func) && func != null)
				{
					func();
				}
			}
		}

		/// <summary>
		/// Its cleanup after Kill.
		/// </summary>
		public void Settle()
		{
			settle();
		}
	}

	/// <summary>
	/// Runs the attached fibers each frame in the order they came, and settles and drops the
	/// killed ones. A fiber attached during a frame runs from the next.
	/// </summary>
	public class FiberManager
	{
		//-Member-----------------------------------------------------------------------------------
		private List<Fiber> mFiberList = new List<Fiber>();

		public int Count
		{
			get { return mFiberList.Count; }
		}

		//-Method-----------------------------------------------------------------------------------
		public void Attach(Fiber inFiber)
		{
			mFiberList.Add(inFiber);
		}

		public void Update()
		{
			List<Fiber> list = new List<Fiber>(mFiberList);
			foreach (Fiber fiber in list)
			{
				if (!fiber.IsKill)
				{
					fiber.Run();
				}
				if (fiber.IsKill)
				{
					mFiberList.Remove(fiber);
					fiber.Settle();
				}
			}
		}
	}
}

namespace elledex
{
	/// <summary>
	/// The fiber the enemy code derives from (SceneDriver's, seen from namespace elledex).
	/// </summary>
	public class Fiber : SceneDriver.Fiber
	{
	}
}

// Namespaces the enemy code names in its using directives but takes no type from.
namespace doubt { }
namespace doubt.textX { }
namespace doubt.align { }
namespace BattleColliders { }
namespace colliindex
{
	/// <summary>The object collision the enemy code aliases (cc) and never uses.</summary>
	public class CObjCollision { }
}
