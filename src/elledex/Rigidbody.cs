namespace elledex
{
	/// <summary>
	/// The body under an enemy: a fiber of the battle that faces left or right.
	/// </summary>
	public class Rigidbody : Fiber
	{
		//-Enum-------------------------------------------------------------------------------------
		public enum ORIENT
		{
			L,
			R,
		}

		//-Member-----------------------------------------------------------------------------------
		public ORIENT Orient { get; set; }
	}
}
