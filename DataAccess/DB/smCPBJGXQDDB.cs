/*
 * Reads and writes smCPBJGXQD rows by nGXQDID.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class smCPBJGXQDDB : DbBase
	{
		public smCPBJGXQDDetail GetsmCPBJGXQDInfo(int nGXQDID)
		{
			return Get<smCPBJGXQDDetail>("smCPBJGXQD", "nGXQDID", nGXQDID);
		}

		public int InsertRecord(smCPBJGXQDDetail rDetail)
		{
			return Insert("smCPBJGXQD", "nGXQDID", rDetail);
		}

		public int UpdateRecord(smCPBJGXQDDetail rDetail)
		{
			return Update("smCPBJGXQD", "nGXQDID", rDetail);
		}

		public int DeleteRecord(int nGXQDID)
		{
			// Returns 0 only if exactly one row goes; otherwise -10003, as when the key is already
			// gone.
			return Delete("smCPBJGXQD", "nGXQDID", nGXQDID);
		}
	}
}
