/*
 * Maps paYFZK rows to paYFZKDetail and back by the nYFZKID key; reading a missing key gives a
 * fresh Detail, never null.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class paYFZKDB : DbBase
	{
		public paYFZKDetail GetpaYFZKInfo(int nYFZKID)
		{
			return Get<paYFZKDetail>("paYFZK", "nYFZKID", nYFZKID);
		}

		public int InsertRecord(paYFZKDetail rDetail)
		{
			return Insert("paYFZK", "nYFZKID", rDetail);
		}

		public int UpdateRecord(paYFZKDetail rDetail)
		{
			return Update("paYFZK", "nYFZKID", rDetail);
		}

		public int DeleteRecord(int nYFZKID)
		{
			return Delete("paYFZK", "nYFZKID", nYFZKID);
		}
	}
}
