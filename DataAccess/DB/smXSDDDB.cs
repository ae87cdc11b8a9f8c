using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>
	/// Sales order lines (smXSDD) as the order entry page keeps them: a line saved without an internal order
	/// number opens a new order numbered by the coding rule "smXSDD"; the amount is quantity times price.
	/// </summary>
	public class smXSDDDB : DbBase
	{
		public smXSDDDetail GetsmXSDDInfo(int nXSDDID)
		{
			return Get<smXSDDDetail>("smXSDD", "nXSDDID", nXSDDID);
		}

		public int InsertRecord(smXSDDDetail rDetail)
		{
			if (rDetail.sNBDDBH.Trim().Length == 0)
				rDetail.sNBDDBH = new CodingRuleDB().sGetSerial(5, "smXSDD");
			rDetail.dlDDJE = rDetail.nDGSL * rDetail.dlDGDJ;
			return Insert("smXSDD", "nXSDDID", rDetail);
		}

		public int UpdateRecord(smXSDDDetail rDetail)
		{
			rDetail.dlDDJE = rDetail.nDGSL * rDetail.dlDGDJ;
			return Update("smXSDD", "nXSDDID", rDetail);
		}

		public int DeleteRecord(int nXSDDID)
		{
			return Delete("smXSDD", "nXSDDID", nXSDDID);
		}
	}
}
