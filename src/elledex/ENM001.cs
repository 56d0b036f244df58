namespace elledex
{
	/// <summary>
	/// The frog: the count of frogs on the field, which the tadpoles (ENM000) follow: at 0 the
	/// last frog has died and they die with it. Below 0 no frog has come on (the frog's own code
	/// is not joined yet), and the tadpoles live on their own.
	/// </summary>
	public class ENM001
	{
		//-Member-----------------------------------------------------------------------------------
		public static int sFrogCounter = -1;
	}
}
