// Stand-in for ASP.NET's own DataGrid behaviour on Mono, mapped over System.Web's DataGrid by Web.config
// (pages/tagMapping). ASP.NET builds a grid's rows from the view state when they are first asked for, after
// the page has set up its columns; Mono builds them as soon as the view state is loaded. A page that adds
// its columns in Page_Load (WebTools.InitDataGrid) and binds only on its first load then loses its rows on
// a postback. This grid waits for its columns on a postback, as ASP.NET's does.
using System.Web.UI.WebControls;

namespace Web2004.Host
{
	public class DataGrid : System.Web.UI.WebControls.DataGrid
	{
		protected override void EnsureChildControls()
		{
			if (Columns.Count == 0 && !AutoGenerateColumns && Page != null && Page.IsPostBack) return;
			base.EnsureChildControls();
		}
	}
}
