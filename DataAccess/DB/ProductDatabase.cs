using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>The finished-product archive (teCPDA) as the BOM, stock and production pages look it up.</summary>
	public class ProductDatabase : DbBase
	{
		public teCPDADetail GetteCPDAInfoBysCPBH(string sCPBH)
		{
			return Find<teCPDADetail>("teCPDA", "sCPBH", sCPBH);
		}
	}
}
