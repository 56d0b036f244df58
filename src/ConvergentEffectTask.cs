using UnityEngine;

/// <summary>
/// A pool of rays (sprites of one prefab) that fly from a point of the screen: outward along a
/// random direction at a speed that grows by an acceleration each frame, for a length (0: until
/// their animation ends), or converging onto the point. The owner's delegates see each ray as it
/// starts and each frame. A task of the battle's PsychicsTaskManager from EntryRequestTask until,
/// after RemoveRequestTask, its last ray is gone.
/// </summary>
public class ConvergentEffectTask : TaskBase
{
	//-Const------------------------------------------------------------------------------------
	/// <summary>A converging ray comes in from this far, at this speed and acceleration.</summary>
	private const float cConvergentRange = 96.0f;
	private const float cConvergentSpeed = 4.0f;
	private const float cConvergentAccel = 0.5f;
	/// <summary>The rays' draw priority; their z is added to it.</summary>
	private const float cBasePriority = 46.9f;

	//-Class------------------------------------------------------------------------------------
	public delegate void dRayFunc(ConvergentRay inRay);

	/// <summary>
	/// One ray: its sprite at the point plus its offset.
	/// </summary>
	public class ConvergentRay
	{
		private Vector2 mPosition;
		private float mAccel;
		private float mMoved;
		private float mPriority;

		public ConvergentRay(SpritePrefab.PrefabInfo inPrefabInfo)
		{
			EffectSprite = new AnimSprite(inPrefabInfo.CreateSprite(Vector2.zero));
			EffectSprite.Hide(true);
			EffectSprite.SetActive(false);
			BattleUtility.AddTimeStopSprite(EffectSprite.Sprite);
		}

		public AnimSprite EffectSprite { get; private set; }
		public bool IsIdle { get; private set; }
		public float Speed { get; set; }
		/// <summary>Its direction, a unit vector.</summary>
		public Vector2 Vector { get; set; }
		public float LimitLength { get; private set; }
		public Vector2 OffsetPosition { get; set; }

		public void EntryRay(int inAnimID, Vector2 inPosition, Vector2 inVector, float inSpeed, float inAccel, float inRange, float inZ)
		{
			IsIdle = false;
			mPosition = inPosition;
			Vector = inVector;
			Speed = inSpeed;
			mAccel = inAccel;
			LimitLength = inRange;
			mMoved = 0.0f;
			OffsetPosition = Vector2.zero;
			mPriority = cBasePriority + inZ;
			EffectSprite.SetActive(true);
			EffectSprite.SetShow(true);
			EffectSprite.PlayAnimation(inAnimID, true);
			float angle = Mathf.Atan2(-Vector.y, Vector.x) * Mathf.Rad2Deg;
			EffectSprite.transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
			UpdatePosition();
		}

		/// <summary>
		/// One frame's flight; at its length or the end of its animation it goes.
		/// </summary>
		public void UpdateRay()
		{
			float step = Speed * 60.0f * Time.deltaTime;
			OffsetPosition += Vector * step;
			mMoved += step;
			Speed += mAccel;
			UpdatePosition();
			if ((LimitLength > 0.0f && mMoved >= LimitLength) || !EffectSprite.IsAnimating())
			{
				RemoveRay();
			}
		}

		public void RemoveRay()
		{
			IsIdle = true;
			EffectSprite.Hide(true);
			EffectSprite.SetActive(false);
		}

		private void UpdatePosition()
		{
			EffectSprite.transform.position = CalcCamera.ScreenToGlobal(mPosition + OffsetPosition, mPriority);
		}

		public void ReleaseTexture()
		{
			BattleUtility.RemoveTimeStopSprite(EffectSprite.Sprite);
			EffectSprite.DeleteSprite();
			EffectSprite = null;
		}
	}

	//-Member-----------------------------------------------------------------------------------
	private ConvergentRay[] mRayList;
	private int mEffectNum;

	/// <summary>
	/// inEffectNum rays fly at once at most, out of a pool of inPoolNum sprites.
	/// </summary>
	public ConvergentEffectTask(object inOwner, SpritePrefab.PrefabInfo inPrefabInfo, int inEffectNum, int inPoolNum)
		: base("ConvergentEffectTask")
	{
		mEffectNum = inEffectNum;
		mRayList = new ConvergentRay[Mathf.Max(inEffectNum, inPoolNum)];
		for (int i = 0; i < mRayList.Length; i++)
		{
			mRayList[i] = new ConvergentRay(inPrefabInfo);
			mRayList[i].RemoveRay();
		}
	}

	public dRayFunc EntryDelegate { get; set; }
	public dRayFunc UpdateDelegate { get; set; }
	/// <summary>Its removal is asked for and not done yet.</summary>
	public bool IsRemoveReserve { get; private set; }

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// A ray converging onto the point.
	/// </summary>
	public bool EntryConvergentEffect(int inAnimID, Vector2 inPosition, float inZ)
	{
		ConvergentRay ray = Entry(inAnimID, inPosition, cConvergentSpeed, cConvergentAccel, cConvergentRange, inZ, true);
		return ray != null;
	}

	/// <summary>
	/// A ray flying out of the point (a delegate may turn it round).
	/// </summary>
	public bool EntryConvergentEffect(int inAnimID, Vector2 inPosition, float inSpeed, float inAccel, float inRange, float inZ)
	{
		return Entry(inAnimID, inPosition, inSpeed, inAccel, inRange, inZ, false) != null;
	}

	private ConvergentRay Entry(int inAnimID, Vector2 inPosition, float inSpeed, float inAccel, float inRange, float inZ, bool inIsConverge)
	{
		int count = 0;
		ConvergentRay idle = null;
		foreach (ConvergentRay ray in mRayList)
		{
			if (!ray.IsIdle)
			{
				count++;
			}
			else if (idle == null)
			{
				idle = ray;
			}
		}
		if (idle == null || count >= mEffectNum)
		{
			return null;
		}
		float angle = Random.Range(0.0f, 360.0f) * Mathf.Deg2Rad;
		idle.EntryRay(inAnimID, inPosition, new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)), inSpeed, inAccel, inRange, inZ);
		if (inIsConverge)
		{
			idle.OffsetPosition = idle.Vector * inRange;
			idle.Vector = -idle.Vector;
		}
		if (EntryDelegate != null)
		{
			EntryDelegate(idle);
		}
		return idle;
	}

	public void EntryRequestTask()
	{
		IsRemoveReserve = false;
		if (!IsAddTaskManager)
		{
			BattleManager.GetBattleManager.PsychicsTaskManager.AddTask(this);
		}
	}

	public void RemoveRequestTask()
	{
		if (IsAddTaskManager)
		{
			IsRemoveReserve = true;
		}
	}

	public override void UpdateTask()
	{
		bool isEmpty = true;
		foreach (ConvergentRay ray in mRayList)
		{
			if (ray.IsIdle)
			{
				continue;
			}
			if (UpdateDelegate != null)
			{
				UpdateDelegate(ray);
			}
			if (!ray.IsIdle)
			{
				ray.UpdateRay();
			}
			isEmpty = isEmpty && ray.IsIdle;
		}
		if (isEmpty && IsRemoveReserve)
		{
			RemoveTask();
		}
	}

	public override void DoFinishTask()
	{
		IsRemoveReserve = false;
		foreach (ConvergentRay ray in mRayList)
		{
			if (!ray.IsIdle)
			{
				ray.RemoveRay();
			}
		}
	}

	public void ReleaseTexture()
	{
		foreach (ConvergentRay ray in mRayList)
		{
			ray.ReleaseTexture();
		}
		mRayList = null;
	}
}
