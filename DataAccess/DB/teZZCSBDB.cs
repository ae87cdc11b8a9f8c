/*
 * Keeps teZZCSB rows keyed by nZZCSBID, reaching columns by field name with or without the
 * lower-case prefix.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class teZZCSBDB : DbBase
	{
		public teZZCSBDetail GetteZZCSBInfo(int nZZCSBID)
		{
			// Gives a new Detail when the key is absent.
			return Get<teZZCSBDetail>("teZZCSB", "nZZCSBID", nZZCSBID);
		}

		public int InsertRecord(teZZCSBDetail rDetail)
		{
			return Insert("teZZCSB", "nZZCSBID", rDetail);
		}

		public int UpdateRecord(teZZCSBDetail rDetail)
		{
			return Update("teZZCSB", "nZZCSBID", rDetail);
		}

		public int DeleteRecord(int nZZCSBID)
		{
			return Delete("teZZCSB", "nZZCSBID", nZZCSBID);
		}
	}
}
