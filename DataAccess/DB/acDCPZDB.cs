/*
 * Reads, inserts, updates and deletes single acDCPZ rows by the nDCPZID key. Each method returns
 * the result of the matching DbBase helper unchanged.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class acDCPZDB : DbBase
	{
		public acDCPZDetail GetacDCPZInfo(int nDCPZID)
		{
			return Get<acDCPZDetail>("acDCPZ", "nDCPZID", nDCPZID);
		}

		public int InsertRecord(acDCPZDetail rDetail)
		{
			return Insert("acDCPZ", "nDCPZID", rDetail);
		}

		public int UpdateRecord(acDCPZDetail rDetail)
		{
			return Update("acDCPZ", "nDCPZID", rDetail);
		}

		public int DeleteRecord(int nDCPZID)
		{
			return Delete("acDCPZ", "nDCPZID", nDCPZID);
		}
	}
}
