using System.IO;

/// <summary>
/// The field's state kept in the save: the current map, how the field is entered, and the
/// field-noise and boss defeat flags.
/// </summary>
public class FieldParam
{
	/// <summary>
	/// How the next FieldManager.Enter starts the field.
	/// </summary>
	public enum FLD_ENTERMODE
	{
		NORMAL,
		CONTINUE,
		MENU,
		MARBLESLASH_WIN,
		MARBLESLASH_LOSE,
	}

	public int				FldMap;
	public FLD_ENTERMODE	EnterMode;
	public bool				FromDebug;
	public bool				isFromField;
	public bool				isEnableMapChange;
	/// <summary>
	/// Field-noise ("pig") and boss defeat bits, two words each.
	/// </summary>
	public uint[]			PigFlg		= new uint[2];
	public uint[]			BossFlg		= new uint[2];

	public void Serialize(BinaryWriter w)
	{
		w.Write(FldMap);
		foreach (uint flag in PigFlg)
		{
			w.Write(flag);
		}
		foreach (uint flag in BossFlg)
		{
			w.Write(flag);
		}
	}

	public void Deserialize(BinaryReader r)
	{
		FldMap = r.ReadInt32();
		for (int i = 0; i < PigFlg.Length; i++)
		{
			PigFlg[i] = r.ReadUInt32();
		}
		for (int i = 0; i < BossFlg.Length; i++)
		{
			BossFlg[i] = r.ReadUInt32();
		}
	}
}
