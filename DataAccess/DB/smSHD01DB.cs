using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Approved delivery notes (smSHD01), as the edit page after approval keeps them.</summary>
	public class smSHD01DB : DbBase
	{
		public smSHD01Detail GetsmSHD01Info(int nSHDID)
		{
			return Get<smSHD01Detail>("smSHD01", "nSHDID", nSHDID);
		}

		public int InsertRecord(smSHD01Detail rDetail)
		{
			return Insert("smSHD01", "nSHDID", rDetail);
		}

		public int UpdateRecord(smSHD01Detail rDetail)
		{
			return Update("smSHD01", "nSHDID", rDetail);
		}

		public int DeleteRecord(int nSHDID)
		{
			return Delete("smSHD01", "nSHDID", nSHDID);
		}
	}
}
