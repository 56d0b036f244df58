using UnityEngine;

/// <summary>
/// An obstacle on the battle field (a bomb an enemy puts down, a block): an object of the
/// obstacle side in the battle's obstacle list, drawn with its kind's prefab.
/// </summary>
public class BattleObs : BattleObject
{
	//-Const------------------------------------------------------------------------------------
	private const string cPrefabPath = "Prefabs/Battle/Obstacle/";
	private const float cThick = 32.0f;
	private const float cHeight = 64.0f;

	//-Member-----------------------------------------------------------------------------------
	public BattleObs(ObstacleData.eObstacleType inType, Vector3 inPos) : base(eBattleObjectType.OBSTACLE)
	{
		ObstacleType = inType;
		ScreenPosition = new Vector2(inPos.x, inPos.y);
		ZOffset = inPos.z;
		Thick = cThick;
		Height = cHeight;
		SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.AddSpritePrefab(inType.ToString(), cPrefabPath + inType);
		ObjectSprite = new AnimSprite(info.CreateSprite(Vector3.zero));
		ObjectSprite.PlayAnimation(0);
		UpdateSprite();
	}

	public ObstacleData.eObstacleType ObstacleType { get; private set; }

	//-Method-----------------------------------------------------------------------------------
	/// <summary>
	/// Puts an obstacle of a kind on the field at a point (x, y on the ground, z above it).
	/// </summary>
	public static BattleObs EntryBattleObs(ObstacleData.eObstacleType inType, Vector3 inPos)
	{
		BattleObs obs = new BattleObs(inType, inPos);
		BattleManager.GetBattleManager.ObstacleList.Add(obs);
		return obs;
	}
}
