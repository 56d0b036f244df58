using System.Collections.Generic;
using UnityEngine;

namespace elledex
{
	/// <summary>
	/// The monster parameter table (Data/monster_param): one row per monster parameter id, the
	/// noise records 0..95 first, then the bosses (EnemyData.EnemyKind). Report is the noise
	/// report record its battle object takes its numbers and look from, Height its height in
	/// world units, Version its version number or "boss".
	/// </summary>
	public class Params
	{
		//-Enum-------------------------------------------------------------------------------------
		public enum Member
		{
			Report,
			Height,
			Version,
		}

		//-Class------------------------------------------------------------------------------------
		/// <summary>
		/// One row of the table, its columns as text.
		/// </summary>
		public class Param
		{
			private string[] mColumn;

			public Param(string[] inColumn)
			{
				mColumn = inColumn;
			}

			public string this[Member inMember]
			{
				get { return mColumn[(int)inMember]; }
			}
		}

		//-Method-----------------------------------------------------------------------------------
		/// <summary>
		/// The rows of the table (after its header line).
		/// </summary>
		public static Param[] Load(string inPath)
		{
			TextAsset text = Resources.Load(inPath) as TextAsset;
			List<Param> list = new List<Param>();
			string[] lines = text.text.Split('\n');
			for (int i = 1; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length > 0)
				{
					list.Add(new Param(line.Split(',')));
				}
			}
			return list.ToArray();
		}
	}
}
