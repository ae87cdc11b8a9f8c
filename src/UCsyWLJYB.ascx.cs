/*
 * A user control that lists rows from the v_syWLJYB view (filtered to nCSLB = 4 and nCSZSZ = 1) in
 * a pageable grid and hands the picked row's key to the hosting page. The hosting page shows the
 * control and calls myDataGridBind with a mode number. That number is kept in txtResult so that
 * the OK, paging and selection postbacks can read it back. On selection, mode 1 calls
 * ItemStockPage.setJYM, while modes 2 and 3 only hide the control.
 */
namespace Web2004
{
    using DataAccess.DB;
    using DataAccess.Stru;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public abstract class WlJybPickerControl : UserControl
    {
        protected Button btnClose;
        protected Button btnOK;
        protected DataGrid ResultGrid;
        protected Panel Panel1;
        protected TextBox txtResult;

        protected WlJybPickerControl()
        {
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            base.Visible = false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Rebinds from the first page and first row, reusing the mode stored in txtResult;
            // int.Parse throws if that text is not numeric.
            this.myDataGridBind(0, 0, int.Parse(this.txtResult.Text));
        }

        private void dgd_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            this.myDataGridBind(e.NewPageIndex, 0, int.Parse(this.txtResult.Text));
        }

        private void dgd_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ResultGrid.SelectedItem != null)
            {
                // Cell 0 holds nWLJYBID, the first column of the query, so the value passed on is
                // the record id as text.
                string xx = this.ResultGrid.SelectedItem.Cells[0].Text.Trim();
                base.Visible = false;
                switch (int.Parse(this.txtResult.Text))
                {
                    // Casts the hosting page to ItemStockPage, so this mode works only when the
                    // control sits on that page; any other page makes the cast throw.
                    case 1:
                        ((ItemStockPage)this.Page).setJYM(xx);
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }
            }
        }

        private void InitializeComponent()
        {
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.ResultGrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.ResultGrid.SelectedIndexChanged += new EventHandler(this.dgd_SelectedIndexChanged);
            base.Load += new EventHandler(this.Page_Load);
        }

        public void myDataGridBind(int nPageIndex, int nRowIndex, int nResult) {
                
                // Stores the mode in a control that survives postbacks, because every later
                // handler re-parses it from there.
                txtResult.Text = nResult.ToString();
                
                string sb="SELECT nWLJYBID, sWLJYM, sWLJYSM, sLYHCBH, sMDHCBH " ;
				sb = sb + " FROM v_syWLJYB where nCSLB = 4 and nCSZSZ = 1 ";

				sb = sb + " order by sLYHCBH ";
				DataTable myDataFrame = new PublicAccess().PublicSearchDataTable(sb);
				this.ResultGrid.DataSource = myDataFrame;
				// Falls back to page 0 when the requested page is past PageCount, e.g. PageCount 2
				// and index 3 gives page 0.
				if (this.ResultGrid.PageCount > nPageIndex)
				{
					this.ResultGrid.CurrentPageIndex = nPageIndex;
				}
				else
				{
					this.ResultGrid.CurrentPageIndex = 0;
				}
				// DataGrid throws when CurrentPageIndex is outside the new data's pages, so on any
				// failure the bind is retried on page 0.
				try
				{
					this.ResultGrid.DataBind();
				}
				catch
				{
					this.ResultGrid.CurrentPageIndex = 0;
					this.ResultGrid.DataBind();
				}
		}

		private void Page_Load(object sender, EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			// Handlers are wired before base.OnInit so they exist before Load and the postback
			// events fire.
			this.InitializeComponent();
			base.OnInit(e);
		}
	}
}
