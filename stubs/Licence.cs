// Stand-in for the outside Licence library, the licence check of the login button. The library cannot
// be had, and a licence check stays in force: this one always refuses, so no user passes it.
namespace Licence
{
	public class Licences
	{
		/// <summary>0 would let the user in; the stand-in always answers 1 (refused).</summary>
		public int nCheckLoginUser(string sUserCode, string sPassword, string sKey)
		{
			return 1;
		}
	}
}
