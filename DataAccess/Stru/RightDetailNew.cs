namespace DataAccess.Stru
{
	/// <summary>A function of a page with the user's right to it (1) or not (0).</summary>
	public class RightDetailNew
	{
		public string sFunctionCode = "";
		public int nRight;
	}
}
