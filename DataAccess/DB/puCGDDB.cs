using DataAccess.Stru;

namespace DataAccess.DB
{
	public class puCGDDB : DbBase
	{
		public puCGDDetail GetpuCGDInfo(int nCGDID)
		{
			return Get<puCGDDetail>("puCGD", "nCGDID", nCGDID);
		}

		public int InsertRecord(puCGDDetail rDetail)
		{
			return Insert("puCGD", "nCGDID", rDetail);
		}

		public int UpdateRecord(puCGDDetail rDetail)
		{
			return Update("puCGD", "nCGDID", rDetail);
		}

		public int DeleteRecord(int nCGDID)
		{
			return Delete("puCGD", "nCGDID", nCGDID);
		}
	}
}
