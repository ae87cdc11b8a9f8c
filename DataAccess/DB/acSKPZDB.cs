/*
 * Reads, inserts, updates and deletes acSKPZ rows through DbBase, whose helpers return -10005,
 * -10004 or -10003 when a row is refused or not found.
 */
using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>Receipt vouchers (acSKPZ); a deleted voucher takes its lines (acSKPZMX) with it.</summary>
	public class acSKPZDB : DbBase
	{
		public acSKPZDetail GetacSKPZInfo(int nSKPZID)
		{
			return Get<acSKPZDetail>("acSKPZ", "nSKPZID", nSKPZID);
		}

		public int InsertRecord(acSKPZDetail rDetail)
		{
			return Insert("acSKPZ", "nSKPZID", rDetail);
		}

		public int UpdateRecord(acSKPZDetail rDetail)
		{
			return Update("acSKPZ", "nSKPZID", rDetail);
		}

		public int DeleteRecord(int nSKPZID)
		{
			// Lines are removed first, even when no voucher has the key; Delete then still returns
			// -10003.
			ExecSql("delete from acSKPZMX where nSKPZID=@p0", nSKPZID);
			return Delete("acSKPZ", "nSKPZID", nSKPZID);
		}
	}
}
