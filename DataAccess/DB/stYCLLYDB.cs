using DataAccess.Stru;

namespace DataAccess.DB
{
	public class stYCLLYDB : DbBase
	{
		public stYCLLYDetail GetstYCLLYInfo(int nYCLLYID)
		{
			return Get<stYCLLYDetail>("stYCLLY", "nYCLLYID", nYCLLYID);
		}

		public int InsertRecord(stYCLLYDetail rDetail)
		{
			return Insert("stYCLLY", "nYCLLYID", rDetail);
		}

		public int UpdateRecord(stYCLLYDetail rDetail)
		{
			return Update("stYCLLY", "nYCLLYID", rDetail);
		}

		public int DeleteRecord(int nYCLLYID)
		{
			return Delete("stYCLLY", "nYCLLYID", nYCLLYID);
		}

		/// <summary>Posts a quantity of an issue line out of stock (procedure sp_stYCLLY_GZ): 0, -101 when the store holds too little, another negative code on failure.</summary>
		public int nstYCLLY_GZ(int nYCLLYID, decimal dlGZSL)
		{
			return System.Convert.ToInt32(RunSql("select sp_stYCLLY_GZ(@p0, @p1)", nYCLLYID, dlGZSL).Rows[0][0]);
		}
	}
}
