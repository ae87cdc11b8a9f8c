using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Entered receivables (paYSZK) as WebTools edits them (ReceivablePage); the pickers use ReceivableDatabase.</summary>
	public class paYSZKDB : DbBase
	{
		public paYSZKDetail GetpaYSZKInfo(int nYSZKID)
		{
			return Get<paYSZKDetail>("paYSZK", "nYSZKID", nYSZKID);
		}

		public int InsertRecord(paYSZKDetail rDetail)
		{
			return Insert("paYSZK", "nYSZKID", rDetail);
		}

		public int UpdateRecord(paYSZKDetail rDetail)
		{
			return Update("paYSZK", "nYSZKID", rDetail);
		}

		public int DeleteRecord(int nYSZKID)
		{
			return Delete("paYSZK", "nYSZKID", nYSZKID);
		}
	}
}
