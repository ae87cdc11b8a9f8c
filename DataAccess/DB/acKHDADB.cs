/*
 * Single-row access to the customer archive acKHDA by its nKHDAID key. Look-ups by customer number
 * (sKHBH) go through CustomerDataAccess instead, and each method here forwards to a DbBase helper.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>The customer archive (acKHDA) as WebTools edits it (acKHDAfrm01).</summary>
	public class acKHDADB : DbBase
	{
		public acKHDADetail GetacKHDAInfo(int nKHDAID)
		{
			return Get<acKHDADetail>("acKHDA", "nKHDAID", nKHDAID);
		}

		public int InsertRecord(acKHDADetail rDetail)
		{
			return Insert("acKHDA", "nKHDAID", rDetail);
		}

		public int UpdateRecord(acKHDADetail rDetail)
		{
			return Update("acKHDA", "nKHDAID", rDetail);
		}

		public int DeleteRecord(int nKHDAID)
		{
			return Delete("acKHDA", "nKHDAID", nKHDAID);
		}
	}
}
