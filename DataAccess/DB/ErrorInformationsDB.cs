/*
 * Reads one A_ErrorInformations row by its nErrorID key.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class ErrorInformationsDB : DbBase
	{
		public ErrorInformationsDetail GetErrorInformationsInfo(int nErrorID)
		{
			return Get<ErrorInformationsDetail>("A_ErrorInformations", "nErrorID", nErrorID);
		}
	}
}
