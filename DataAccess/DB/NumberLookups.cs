using DataAccess.Stru;

namespace DataAccess.DB
{
	/// <summary>
	/// Look-ups by archive or document number that pages call on per-table classes. They stand outside those
	/// classes because WebTools picks a class's methods by name: Get&lt;T&gt;Info must be the only public member
	/// of &lt;T&gt;DB whose name holds it.
	/// </summary>
	public static class NumberLookups
	{
		public static teYLDADetail GetteYLDAInfoByYLBH(this teYLDADB db, string sYLBH)
		{
			return db.Find<teYLDADetail>("teYLDA", "sYLBH", sYLBH);
		}

		public static prBLDDetail GetprBLDInfoBysBLDBH(this prBLDDB db, string sBLDBH)
		{
			return db.Find<prBLDDetail>("prBLD", "sBLDBH", sBLDBH);
		}

		public static prWFGZDDetail GetprWFGZDInfoBysWFGZDBH(this prWFGZDDB db, string sWFGZDBH)
		{
			return db.Find<prWFGZDDetail>("prWFGZD", "sWFGZDBH", sWFGZDBH);
		}
	}
}
