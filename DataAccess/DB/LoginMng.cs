namespace DataAccess.DB
{
	/// <summary>Sign-on business rules; the main frame and the menu editor create one.</summary>
	public class LoginMng
	{
	}
}
