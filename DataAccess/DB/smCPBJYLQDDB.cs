/*
 * Reads and writes smCPBJYLQD rows by nYLQDID via DbBase.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class smCPBJYLQDDB : DbBase
	{
		public smCPBJYLQDDetail GetsmCPBJYLQDInfo(int nYLQDID)
		{
			// A missing key gives an empty Detail rather than null, so callers must test one of
			// its fields to tell it apart.
			return Get<smCPBJYLQDDetail>("smCPBJYLQD", "nYLQDID", nYLQDID);
		}

		public int InsertRecord(smCPBJYLQDDetail rDetail)
		{
			return Insert("smCPBJYLQD", "nYLQDID", rDetail);
		}

		public int UpdateRecord(smCPBJYLQDDetail rDetail)
		{
			return Update("smCPBJYLQD", "nYLQDID", rDetail);
		}

		public int DeleteRecord(int nYLQDID)
		{
			return Delete("smCPBJYLQD", "nYLQDID", nYLQDID);
		}
	}
}
