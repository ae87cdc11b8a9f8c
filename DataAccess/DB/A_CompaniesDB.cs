/*
 * Reads, inserts, updates and deletes single A_Companies rows by the CompanyID key. Each method
 * passes the table name, the key name and the detail or key value to the DbBase helper for that
 * action and returns its result unchanged.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	public class A_CompaniesDB : DbBase
	{
		public A_CompaniesDetail GetA_CompaniesInfo(int CompanyID)
		{
			return Get<A_CompaniesDetail>("A_Companies", "CompanyID", CompanyID);
		}

		public int InsertRecord(A_CompaniesDetail rDetail)
		{
			return Insert("A_Companies", "CompanyID", rDetail);
		}

		public int UpdateRecord(A_CompaniesDetail rDetail)
		{
			return Update("A_Companies", "CompanyID", rDetail);
		}

		public int DeleteRecord(int CompanyID)
		{
			return Delete("A_Companies", "CompanyID", CompanyID);
		}
	}
}
