/*
 * Fills a DropDownList from stWLY, sorted by sWLYBH. It uses the trimmed sWLYBH as each item's
 * value and the trimmed sWLYMC as its text.
 */
using System.Web.UI.WebControls;
using System.Data;
using DataAccess.DB;

namespace Web2004
{
	/// <summary>
	/// DataTools 的摘要说明。
	/// </summary>
	public class DataTools
	{
		public DataTools()
		{
		}
		public void myBindWLY(DropDownList ddl)
		{
			string sql="select  rtrim(sWLYBH) as sWLYBH  , rtrim(sWLYMC) as sWLYMC   from stWLY  order by  sWLYBH ";
			DataTable dtTable=new PublicAccess().PublicSearchDataTable(sql);
			ddl.DataSource=dtTable;

			ddl.DataValueField="sWLYBH";
			ddl.DataTextField="sWLYMC";
			ddl.DataBind();
		}
	}
}
