using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>The supplier archive as WebTools keeps it (acGYSDAform01); look-ups by code are in SupplierArchiveDB.</summary>
	public class acGYSDADB : DbBase
	{
		public acGYSDADetail GetacGYSDAInfo(int nGYSDAID)
		{
			return Get<acGYSDADetail>("acGYSDA", "nGYSDAID", nGYSDAID);
		}

		public int InsertRecord(acGYSDADetail rDetail)
		{
			return Insert("acGYSDA", "nGYSDAID", rDetail);
		}

		public int UpdateRecord(acGYSDADetail rDetail)
		{
			return Update("acGYSDA", "nGYSDAID", rDetail);
		}

		public int DeleteRecord(int nGYSDAID)
		{
			return Delete("acGYSDA", "nGYSDAID", nGYSDAID);
		}
	}
}
