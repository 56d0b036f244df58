/// <summary>
/// The kinds of obstacle on the battle field.
/// </summary>
public class ObstacleData
{
	//-Enum-------------------------------------------------------------------------------------
	public enum eObstacleType
	{
		Obstacle10,
		Obstacle11,
		Obstacle12,
		Obstacle13,
		Obstacle14,
		Obstacle15,
		Obstacle16,
		Obstacle17,
		Obstacle24,
		None,
		OBSTACLE_Max,
	}
}
