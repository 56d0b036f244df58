/*
 * Declares a private record of per-map sizes, scales, camera limits and an NPC count, with every
 * value passed through one constructor.
 */
using UnityEngine;

public class FieldSizeData
{
	/// <summary>
	/// Properties have private setters and are assigned only in the constructor, so a MapData does
	/// not change after creation.
	/// </summary>
	private class MapData
	{
		public MapData( short inMapWidth, short inMapHeight, short inMapHorizon, float inTopScale, float inBottomScale, short inCameraYMin, float inCenterCameraAdd, short inDefW, short inDefBottom, short inNpcNum )
		{
			mapWidth = inMapWidth;
			mapHeight = inMapHeight;
			mapHorizon = inMapHorizon;
			topScale = inTopScale;
			bottomScale = inBottomScale;
			cameraYMin = inCameraYMin;
			centerCameraAdd = inCenterCameraAdd;
			defW = inDefW;
			defBottom = inDefBottom;
			npcNum = inNpcNum;
		}

		public short	mapWidth		{ get; private set; }
		public short	mapHeight		{ get; private set; }
		public short	mapHorizon		{ get; private set; }
		public float	topScale		{ get; private set; }
		public float	bottomScale		{ get; private set; }
		public short	cameraYMin		{ get; private set; }
		public float	centerCameraAdd	{ get; private set; }
		public short	defW			{ get; private set; }
		public short	defBottom		{ get; private set; }
		public short	npcNum			{ get; private set; }
	}
}
