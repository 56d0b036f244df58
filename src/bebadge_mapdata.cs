using System.Collections.Generic;

/// <summary>
/// The maps of the badge mini-game (Bay), for its ten floors: 0..2 game board (GAMEBAN), 3..5
/// island (SIMA), 6..8 space (UCHU), 9 the sample. For each:
/// - PANELDATA: the 50x50 panels row by row, two values each: the floor type (0 no floor, 1
///   floor) and the panel picture (16 none);
/// - STAGEDATA: type, palette, width and height in panels, obstacle count, warp count, two pads,
///   then the four entry panels (x, y); every floor starts at panel (5, 5);
/// - the islands' OBSTACLEDATA (4 per obstacle: x and y in 1/32 panel from the floor's corner,
///   type 0..2 for the radius, a pad) and SIMA_1's WARPDATA (4 per warp: from x, from y, to x,
///   to y, in panels).
/// Read from Data/bebadge_stage (a row a floor), Data/bebadge_panel (rectangles of panels painted
/// in order onto a floor of no panels: floor, x0, y0, x1, y1 inclusive, type, picture),
/// Data/bebadge_obstacle and Data/bebadge_warp (a row each, with its floor first).
/// </summary>
public class bebadge_mapdata
{
	public const int MAP_NUM = 10;
	public const int PANEL_NUM = 50;
	/// <summary>
	/// The first panel of every floor (the obstacles' origin is one panel right of it in x, as
	/// BayBg's positions are).
	/// </summary>
	public const int ORIGIN_X = 5;
	public const int ORIGIN_Y = 5;

	public int[] GAMEBAN_0_PANELDATA, GAMEBAN_1_PANELDATA, GAMEBAN_2_PANELDATA;
	public int[] SIMA_0_PANELDATA, SIMA_1_PANELDATA, SIMA_2_PANELDATA;
	public int[] UCHU_0_PANELDATA, UCHU_1_PANELDATA, UCHU_2_PANELDATA;
	public int[] SAMPLE_PANELDATA;

	public int[] GAMEBAN_0_STAGEDATA, GAMEBAN_1_STAGEDATA, GAMEBAN_2_STAGEDATA;
	public int[] SIMA_0_STAGEDATA, SIMA_1_STAGEDATA, SIMA_2_STAGEDATA;
	public int[] UCHU_0_STAGEDATA, UCHU_1_STAGEDATA, UCHU_2_STAGEDATA;
	public int[] SAMPLE_STAGEDATA;

	public int[] SIMA_0_OBSTACLEDATA, SIMA_1_OBSTACLEDATA, SIMA_2_OBSTACLEDATA;
	public int[] SIMA_1_WARPDATA;

	public bebadge_mapdata()
	{
		int[][] panel = new int[MAP_NUM][];
		for (int map = 0; map < MAP_NUM; map++)
		{
			panel[map] = new int[PANEL_NUM * PANEL_NUM * 2];
			for (int i = 0; i < PANEL_NUM * PANEL_NUM; i++)
			{
				panel[map][i * 2 + 1] = 16;
			}
		}
		foreach (int[] r in Item.ItemParam.ReadTable("Data/bebadge_panel"))
		{
			for (int y = r[2]; y <= r[4]; y++)
			{
				for (int x = r[1]; x <= r[3]; x++)
				{
					panel[r[0]][(y * PANEL_NUM + x) * 2 + 0] = r[5];
					panel[r[0]][(y * PANEL_NUM + x) * 2 + 1] = r[6];
				}
			}
		}
		GAMEBAN_0_PANELDATA = panel[0]; GAMEBAN_1_PANELDATA = panel[1]; GAMEBAN_2_PANELDATA = panel[2];
		SIMA_0_PANELDATA = panel[3]; SIMA_1_PANELDATA = panel[4]; SIMA_2_PANELDATA = panel[5];
		UCHU_0_PANELDATA = panel[6]; UCHU_1_PANELDATA = panel[7]; UCHU_2_PANELDATA = panel[8];
		SAMPLE_PANELDATA = panel[9];

		List<int[]> stage = Item.ItemParam.ReadTable("Data/bebadge_stage");
		GAMEBAN_0_STAGEDATA = stage[0]; GAMEBAN_1_STAGEDATA = stage[1]; GAMEBAN_2_STAGEDATA = stage[2];
		SIMA_0_STAGEDATA = stage[3]; SIMA_1_STAGEDATA = stage[4]; SIMA_2_STAGEDATA = stage[5];
		UCHU_0_STAGEDATA = stage[6]; UCHU_1_STAGEDATA = stage[7]; UCHU_2_STAGEDATA = stage[8];
		SAMPLE_STAGEDATA = stage[9];

		List<int[]> obstacle = Item.ItemParam.ReadTable("Data/bebadge_obstacle");
		SIMA_0_OBSTACLEDATA = Records(obstacle, 3);
		SIMA_1_OBSTACLEDATA = Records(obstacle, 4);
		SIMA_2_OBSTACLEDATA = Records(obstacle, 5);
		SIMA_1_WARPDATA = Records(Item.ItemParam.ReadTable("Data/bebadge_warp"), 4);
	}

	// The records of one floor, laid end to end without the floor column.
	private static int[] Records(List<int[]> rows, int map)
	{
		List<int> values = new List<int>();
		foreach (int[] r in rows)
		{
			if (r[0] == map)
			{
				for (int i = 1; i < r.Length; i++)
				{
					values.Add(r[i]);
				}
			}
		}
		return values.ToArray();
	}
}
