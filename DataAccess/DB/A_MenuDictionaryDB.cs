/*
 * Single-row access to A_MenuDictionary by MenuID. Each method hands the table name, the key
 * column and the detail or key value to the matching DbBase helper and returns its result as is.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class A_MenuDictionaryDB : DbBase
	{
		public A_MenuDictionaryDetail GetA_MenuDictionaryInfo(int MenuID)
		{
			return Get<A_MenuDictionaryDetail>("A_MenuDictionary", "MenuID", MenuID);
		}

		public int InsertRecord(A_MenuDictionaryDetail rDetail)
		{
			return Insert("A_MenuDictionary", "MenuID", rDetail);
		}

		public int UpdateRecord(A_MenuDictionaryDetail rDetail)
		{
			return Update("A_MenuDictionary", "MenuID", rDetail);
		}

		public int DeleteRecord(int MenuID)
		{
			return Delete("A_MenuDictionary", "MenuID", MenuID);
		}
	}
}
