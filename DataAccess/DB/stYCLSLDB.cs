/*
 * Reads and writes stYCLSL rows by nYCLSLID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class stYCLSLDB : DbBase
	{
		public stYCLSLDetail GetstYCLSLInfo(int nYCLSLID)
		{
			return Get<stYCLSLDetail>("stYCLSL", "nYCLSLID", nYCLSLID);
		}

		public int InsertRecord(stYCLSLDetail rDetail)
		{
			return Insert("stYCLSL", "nYCLSLID", rDetail);
		}

		public int UpdateRecord(stYCLSLDetail rDetail)
		{
			// Changes every non-key column of the matching row; -10004 instead of 0 means no
			// single row was updated.
			return Update("stYCLSL", "nYCLSLID", rDetail);
		}

		public int DeleteRecord(int nYCLSLID)
		{
			return Delete("stYCLSL", "nYCLSLID", nYCLSLID);
		}
	}
}
