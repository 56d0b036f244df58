using UnityEngine;

/// <summary>
/// An obstacle on the battle field: an object that stands where it is put (a touch or a psychic
/// can take it) in the battle's ObstacleList.
/// </summary>
public class BattleObs : BattleObject
{
	//-Const------------------------------------------------------------------------------------
	private const float cThick = 48.0f;
	private const float cHeight = 96.0f;

	public BattleObs(ObstacleData.eObstacleType inType, Vector3 inPosition) : base(eBattleObjectType.OBSTACLE)
	{
		ObstacleType = inType;
		Thick = cThick;
		Height = cHeight;
		ScreenPosition = new Vector2(inPosition.x, inPosition.y);
		ZOffset = inPosition.z;
	}

	public ObstacleData.eObstacleType ObstacleType { get; private set; }

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// An obstacle at a point of the field (x, y) and a height (z), put on the battle's list.
	/// </summary>
	public static BattleObs EntryBattleObs(ObstacleData.eObstacleType inType, Vector3 inPosition)
	{
		BattleObs obs = new BattleObs(inType, inPosition);
		BattleManager.GetBattleManager.ObstacleList.Add(obs);
		return obs;
	}
}
