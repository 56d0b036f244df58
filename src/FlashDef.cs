/// <summary>
/// The movies (comics and chapter openings) of the Movie scene. The movies themselves are art the
/// project does not hold: each is a blank picture that plays for its length (FlashPlayer).
/// </summary>
public class FlashDef
{
	/// <summary>
	/// The movies the chapters play, by their index in FlashTable.
	/// </summary>
	public enum IDX
	{
		CATCH_B1,
		CATCH_B2,
		CATCH_B7,
		COMIC_B1_01,
		COMIC_B1_END,
		COMIC_B2_01,
		COMIC_B2_END,
		COMIC_B7_01,
		COMIC_B7_02,
		COMIC_B7_03,
		COMIC_B7_04,
		COMIC_B7_08,
		COMIC_B7_09,
	}

	public class FlashData
	{
		public string name;
		/// <summary>
		/// Length in frames (1/60 s).
		/// </summary>
		public int frames;

		public FlashData(string inName, int inFrames)
		{
			name = inName;
			frames = inFrames;
		}
	}

	/// <summary>
	/// The 76 movies (0..75): the first ones are the IDX entries, the others are named by number.
	/// </summary>
	public static readonly FlashData[] FlashTable = new FlashData[]
	{
		new FlashData("CATCH_B1", 180),
		new FlashData("CATCH_B2", 180),
		new FlashData("CATCH_B7", 180),
		new FlashData("COMIC_B1_01", 180),
		new FlashData("COMIC_B1_END", 180),
		new FlashData("COMIC_B2_01", 180),
		new FlashData("COMIC_B2_END", 180),
		new FlashData("COMIC_B7_01", 180),
		new FlashData("COMIC_B7_02", 180),
		new FlashData("COMIC_B7_03", 180),
		new FlashData("COMIC_B7_04", 180),
		new FlashData("COMIC_B7_08", 180),
		new FlashData("COMIC_B7_09", 180),
		new FlashData("FLASH_13", 180),
		new FlashData("FLASH_14", 180),
		new FlashData("FLASH_15", 180),
		new FlashData("FLASH_16", 180),
		new FlashData("FLASH_17", 180),
		new FlashData("FLASH_18", 180),
		new FlashData("FLASH_19", 180),
		new FlashData("FLASH_20", 180),
		new FlashData("FLASH_21", 180),
		new FlashData("FLASH_22", 180),
		new FlashData("FLASH_23", 180),
		new FlashData("FLASH_24", 180),
		new FlashData("FLASH_25", 180),
		new FlashData("FLASH_26", 180),
		new FlashData("FLASH_27", 180),
		new FlashData("FLASH_28", 180),
		new FlashData("FLASH_29", 180),
		new FlashData("FLASH_30", 180),
		new FlashData("FLASH_31", 180),
		new FlashData("FLASH_32", 180),
		new FlashData("FLASH_33", 180),
		new FlashData("FLASH_34", 180),
		new FlashData("FLASH_35", 180),
		new FlashData("FLASH_36", 180),
		new FlashData("FLASH_37", 180),
		new FlashData("FLASH_38", 180),
		new FlashData("FLASH_39", 180),
		new FlashData("FLASH_40", 180),
		new FlashData("FLASH_41", 180),
		new FlashData("FLASH_42", 180),
		new FlashData("FLASH_43", 180),
		new FlashData("FLASH_44", 180),
		new FlashData("FLASH_45", 180),
		new FlashData("FLASH_46", 180),
		new FlashData("FLASH_47", 180),
		new FlashData("FLASH_48", 180),
		new FlashData("FLASH_49", 180),
		new FlashData("FLASH_50", 180),
		new FlashData("FLASH_51", 180),
		new FlashData("FLASH_52", 180),
		new FlashData("FLASH_53", 180),
		new FlashData("FLASH_54", 180),
		new FlashData("FLASH_55", 180),
		new FlashData("FLASH_56", 180),
		new FlashData("FLASH_57", 180),
		new FlashData("FLASH_58", 180),
		new FlashData("FLASH_59", 180),
		new FlashData("FLASH_60", 180),
		new FlashData("FLASH_61", 180),
		new FlashData("FLASH_62", 180),
		new FlashData("FLASH_63", 180),
		new FlashData("FLASH_64", 180),
		new FlashData("FLASH_65", 180),
		new FlashData("FLASH_66", 180),
		new FlashData("FLASH_67", 180),
		new FlashData("FLASH_68", 180),
		new FlashData("FLASH_69", 180),
		new FlashData("FLASH_70", 180),
		new FlashData("FLASH_71", 180),
		new FlashData("FLASH_72", 180),
		new FlashData("FLASH_73", 180),
		new FlashData("FLASH_74", 180),
		new FlashData("FLASH_75", 180),
	};
}
