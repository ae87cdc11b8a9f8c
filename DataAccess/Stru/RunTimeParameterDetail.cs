namespace DataAccess.Stru
{
	/// <summary>A row of A_RunTimeParameter: a value of a kind of setting (ParameterName), such as the default page of a system role.</summary>
	public class RunTimeParameterDetail
	{
		public string sParameterName = "";
		public string sParameterNameCHN = "";
		public string sParameterCaption = "";
		public string sParameterValue1 = "";
		public int nID;
	}
}
