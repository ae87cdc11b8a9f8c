namespace DataAccess.Stru
{
	/// <summary>A row of A_ErrorInformations: the message of a code that DataAccess returns.</summary>
	public class ErrorInformationsDetail
	{
		public int nErrorID;
		public string sErrorDescription = "";
	}
}
