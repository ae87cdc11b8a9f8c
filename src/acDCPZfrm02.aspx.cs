/*
 * Lists records from v_acDCPZ or v_acDCPZ01, chosen by rblStatus and filtered by the checked
 * search boxes, and lets the user approve, unapprove or delete linked rows. myDataGridBind builds
 * the query and pages the main grid. It then picks a row, stores that row's id in txtMasterCode
 * and binds both detail grids for that id. Every handler reads the selected id back from
 * txtMasterCode, so it must be refreshed whenever the selection changes. Approve and unapprove run
 * stored procedures through PublicAccess, while deletion goes row by row through acDCPZMXDB.
 */
namespace Web2004
{
    using DataAccess.DB;
    using DataAccess.Stru;
    using Microsoft.Web.UI.WebControls;
    using Microsoft.VisualBasic;
    using System;
    using System.Configuration;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml.Serialization;
    public class acDCPZfrm02 : PageBase
	{
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.CheckBox ckb1;
        protected System.Web.UI.WebControls.TextBox txt1;
        protected System.Web.UI.WebControls.CheckBox ckb2;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
        protected System.Web.UI.WebControls.CheckBox ckb4;
        protected System.Web.UI.WebControls.TextBox TextBox3;
        /// <summary>
        /// Index 0 lists v_acDCPZ and enables approve and delete. Any other index lists v_acDCPZ01,
        /// and index 1 also enables cancel.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButtonList rblStatus;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Button btnCancel;
        protected System.Web.UI.WebControls.Button btnCheck;
        protected System.Web.UI.WebControls.Button Button1;
        /// <summary>
        /// Id of the selected main row as text, or "0" when the grid is empty. The detail binds
        /// parse it with int.Parse.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtMasterCode;
        protected System.Web.UI.WebControls.TextBox txt2;
        protected System.Web.UI.WebControls.CheckBox ckb5;
        protected System.Web.UI.WebControls.TextBox txt5;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        protected System.Web.UI.WebControls.Button btnQCYCXM;
        protected System.Web.UI.WebControls.DataGrid dgdDetail;
        protected System.Web.UI.WebControls.DataGrid Datagrid1;
        
		
		protected System.Web.UI.WebControls.TextBox txt4;
		
		
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置初始化页面的用户代码
			
			 if(!Page.IsPostBack)
                  {
                    // Each confirm prompt is attached only on first load, and only if the button
                    // has no OnClick yet; returning false from confirm stops the postback. The
                    // LangaueVer setting must be present and numeric, and 2 picks the English
                    // text.
                    if (btnCheck.Attributes["OnClick"]==null) 

                        if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
                            btnCheck.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
                        else                            
                            btnCheck.Attributes["OnClick"]="javascript:return confirm('确认核准？');";
                        
                    if (btnCancel.Attributes["OnClick"]==null) 

                        if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
                            btnCancel.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
                        else                              
                    btnCancel.Attributes["OnClick"]="javascript:return confirm('确认取消核准？');";
                    
                    if (btnQCYCXM.Attributes["OnClick"]==null) 

                        if (int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString())==2)
                            btnQCYCXM.Attributes["OnClick"]="javascript:return confirm('Are you sure ？');";
                        else                             
                    btnQCYCXM.Attributes["OnClick"]="javascript:return confirm('删除已冲帐项目？');";

                    LanguageChange myLanguageChange=new LanguageChange();
				    myLanguageChange.WriteControlText(this);
				    myLanguageChange.ReadControlText(this);

                    
                    
                    
                    
                    // The first list is limited to today's date. txt2 holds it in the current
                    // culture's short date format, and the filter compares dtDCRQ to that text
                    // exactly.
                    ckb2.Checked=true;
                    txt2.Text=DateTime.Today.ToString("d");
                    myDataGridBind(0,0);

                  }
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			
			
		}
		private void InitializeComponent()
		{
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.rblStatus.SelectedIndexChanged += new System.EventHandler(this.rblStatus_SelectedIndexChanged);
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnQCYCXM.Click += new System.EventHandler(this.btnQCYCXM_Click);
            this.dgdDetail.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgdTLD_PageIndexChanged);
            this.Datagrid1.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.Datagrid1_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
		
        //myDataGridBind
        private void myDataGridBind(int nPageIndex,int nRowIndex)
        {                   
			// Any index other than 0, including -1 when nothing is selected, picks v_acDCPZ01.
			string sTable="v_acDCPZ";
            
            if (rblStatus.SelectedIndex==0)
                sTable="v_acDCPZ";
            else
                sTable="v_acDCPZ01";

		// where 1=1 lets each checked filter simply append an "and" clause. In those clauses
		// single quotes are doubled, and the text filters add '%' so they match by prefix: "AB" in
		// txt1 gives sDCPZH like 'AB%'.
		string sSQL="SELECT   ZWSM, YWSM, nDCPZID, sDCPZH, dtDCRQ, sSKDXBH, sFKDXBH, sFKDXMC,       sSKDXMC, sSKBZ, sFKBZ, sDCZY, dlDCJE, sDCBZ, sYHID, dtXTSJ, sDCPZZ, sSHRY,        sSHRQ, sJSR, nDCPZZT, dlCYFJE, dlCYSJE FROM   "+sTable+"  where 1=1 ";
            

			//判断查询条件是否有效选中
            if (ckb1.Checked)
               sSQL=sSQL+" and sDCPZH  like  '"+txt1.Text.Replace("'","''")+"%' ";
            // The date filter is an exact match on the text, with no '%'.
            if (ckb2.Checked)
               sSQL=sSQL+" and dtDCRQ = '"+txt2.Text.Replace("'","''")+"' ";
            // ckb4 filters sSKDXBH from txt4, and ckb5 filters sFKDXBH from txt5, both by prefix.
            if (ckb4.Checked)
               sSQL=sSQL+" and ( sSKDXBH like  '"+txt4.Text.Replace("'","''")+"%'   ) ";
             if (ckb5.Checked)
               sSQL=sSQL+" and sFKDXBH  like  '"+txt5.Text.Replace("'","''")+"%' ";
           //调整语句
            sSQL=sSQL+"  order by sDCPZH ";
            
            PublicAccess myPublicAccess=new PublicAccess();
            DataTable myDataTable=myPublicAccess.PublicSearchDataTable(sSQL);

			
			//用前面的值填充datagrid
			dgd.DataSource=myDataTable;
			

            //如果页码过大，当前页置零
            if (dgd.PageCount>nPageIndex)
            dgd.CurrentPageIndex=nPageIndex;
            else
            dgd.CurrentPageIndex =0;
			
			//页面超界
			try
			{
            // An index at or past PageCount becomes 0, and a failing DataBind is retried once at
            // page 0; a second failure is not caught.
            dgd.DataBind(); 
			}catch
			{
				dgd.CurrentPageIndex =0;
                dgd.DataBind(); 
			}            
			
            //置当前行
            if (dgd.Items.Count>nRowIndex)
            dgd.SelectedIndex=nRowIndex;
            else if (dgd.Items.Count>0) 
            dgd.SelectedIndex=0;
			
			//获取第一行的题头编号内容txtMasterCode
			txtMasterCode.Text="0";
            // A requested row beyond the page falls back to the first row: with 3 rows and
            // nRowIndex 5, row 0 is selected. With an empty grid, txtMasterCode stays "0" and both
            // detail grids are queried for id 0.
            if (dgd.Items.Count>0)
            {
			if (dgd.SelectedItem==null) 
				txtMasterCode.Text="0";
            else
                txtMasterCode.Text=dgd.SelectedItem.Cells[0].Text;
            }
			
			// Both detail grids restart at their first page for the new id.
			myDataGridBindDetail(0,0,int.Parse(txtMasterCode.Text));
			myDatagrid1(0,0,int.Parse(txtMasterCode.Text));
			
            // Set after every bind, so a search or a status change always leaves the buttons
            // matching the list shown.
            if (rblStatus.SelectedIndex==0)
                btnCheck.Enabled=true;
            else
                btnCheck.Enabled=false;
         if (rblStatus.SelectedIndex==1)
                btnCancel.Enabled=true;
            else
                btnCancel.Enabled=false;
        if (rblStatus.SelectedIndex==0)
                btnQCYCXM.Enabled=true;
            else
                btnQCYCXM.Enabled=false;    
        }
        
        //myDataGridBindDetail
        public void myDataGridBindDetail(int nPageIndex,int nRowIndex,int nDCPZID)
        {                   
			
			

		// nDCPZID is an int, so the id enters the query as digits only.
		string sSQL="SELECT nDCPZMXID, nDCPZID, dlDCJE, sFKDXBH, sFKDXMC, dtYFRQ,     sFKBZ,sFPBH,  dlYFJE FROM v_acDCPZMX_YFZK where nDCPZID ="+nDCPZID.ToString();
            
			
            PublicAccess myPublicAccess=new PublicAccess();
            DataTable myDataTable=myPublicAccess.PublicSearchDataTable(sSQL);
		
			
			
			
			dgdDetail.DataSource=myDataTable;
			

            //如果页码过大，当前页置零
            if (dgdDetail.PageCount>nPageIndex)
            dgdDetail.CurrentPageIndex=nPageIndex;
            else
            dgdDetail.CurrentPageIndex =0;
			
			//页面超界
			try
			{
            // Same clamp and single retry at page 0 as the main grid.
            dgdDetail.DataBind(); 

			}catch
			{
				dgdDetail.CurrentPageIndex =0;
                dgdDetail.DataBind(); 
			}  
        }

        //myDatagrid1
        public void myDatagrid1(int nPageIndex,int nRowIndex,int nDCPZID)
        {                   
			
			

		// Second detail grid, filtered by the same id as dgdDetail.
		string sSQL="SELECT nDCPZMXID, nDCPZID, dlDCJE, sSKDXBH, sSKDXMC, dtYSRQ,     sSKBZ,sFPBH,  dlYSJE FROM v_acDCPZMX_YSZK where nDCPZID ="+nDCPZID.ToString();
             
			
            PublicAccess myPublicAccess=new PublicAccess();
            DataTable myDataTable=myPublicAccess.PublicSearchDataTable(sSQL);
		
			
			
			
			Datagrid1.DataSource=myDataTable;
			

            //如果页码过大，当前页置零
            if (Datagrid1.PageCount>nPageIndex)
            Datagrid1.CurrentPageIndex=nPageIndex;
            else
            Datagrid1.CurrentPageIndex =0;
			
			//页面超界
			try
			{
            Datagrid1.DataBind(); 
			}catch
			{
				Datagrid1.CurrentPageIndex =0;
                Datagrid1.DataBind(); 
			}                       
        }        

        //dbg选中行
        private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The first cell of the selected row supplies the id. Both detail grids reload at page
            // 0 while the main grid keeps its page.
            txtMasterCode.Text=dgd.SelectedItem.Cells[0].Text;
            myDataGridBindDetail(0,0,int.Parse(txtMasterCode.Text));
			myDatagrid1(0,0,int.Parse(txtMasterCode.Text));        
        }

        //页码更换时的激发动作
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // Row 0 is requested, so the first row of the new page becomes selected.
            myDataGridBind(e.NewPageIndex,0);
            
        }
		
		//FKPZAudit
        private void FKPZAudit(int nDDZT)
        {
            string sSQL="";
            int nID;
            int.TryParse(txtMasterCode.Text, out nID);
            if (nDDZT==0)
            sSQL=" exec sp_acDCPZ_UnAudit "+nID.ToString()+"  ";
            if (nDDZT==1)
                sSQL=" exec sp_acDCPZ_Audit  "+nID.ToString()+"  ";
            new PublicAccess().SQLExecute(sSQL);
            
            myDataGridBind(dgd.CurrentPageIndex,0);
        }


        //btnCheck核准
        private void btnCheck_Click(object sender, System.EventArgs e)
        {
            // Approval is refused while dgdDetail has no rows on its current page; Datagrid1 is
            // not checked.
            if (dgdDetail.Items.Count==0 )
                new MainProc().ShowMessage(this,"无冲帐项目，不可做核准操作！");
            else
               FKPZAudit(1);
        }
       
		//btnCancel取消核准
		private void btnCancel_Click(object sender, System.EventArgs e)
        {
              // No check runs before unapproving; the button is enabled only when rblStatus is at
              // index 1.
              FKPZAudit(0);
        }

        //查询btnSearch
       private void btnSearch_Click(object sender, System.EventArgs e)
        {
            myDataGridBind(0,0);
        }

        //核准状态 
        private void rblStatus_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Changing the status switches the view and restarts at the first page and row.
            myDataGridBind(0,0);
        }

        private void dgdTLD_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
             // Pages dgdDetail only; the main grid and txtMasterCode are unchanged.
             myDataGridBindDetail(e.NewPageIndex,0,int.Parse(txtMasterCode.Text));
            
        }

        //btnQCYCXM
        private void btnQCYCXM_Click(object sender, System.EventArgs e)
        {
            
            // Deletes only rows on the current page of each detail grid whose checkbox is ticked:
            // chkSelect in dgdDetail and Checkbox1 in Datagrid1. Each checkbox is found in the
            // row's second cell, and the id is read from its first cell. An exception on one row
            // is swallowed and the loop moves on to the next row.
            int nkey=0;
            if (dgd.Items.Count==0) return;
            if (dgd.SelectedItem==null) return;            
   
         CheckBox mychk=null;

			//删除明细中单据的冲账        
			 for (int i=0;i<dgdDetail.Items.Count;i++)
            {
                try{
                 mychk= (CheckBox)dgdDetail.Items[i].Cells[1].FindControl("chkSelect");
                 if (mychk!=null && mychk.Checked)
                 {
				            nkey=int.Parse(dgdDetail.Items[i].Cells[0].Text);
                            new acDCPZMXDB().DeleteRecord(nkey);
                 }
                }catch{}
            
            }

			
			//删除押金冲账  
			for (int i=0;i<Datagrid1.Items.Count;i++)
            {
                try{
                 mychk= (CheckBox)Datagrid1.Items[i].Cells[1].FindControl("Checkbox1");
                 if (mychk!=null && mychk.Checked)
                 {
				         	 
				              nkey=int.Parse(Datagrid1.Items[i].Cells[0].Text);
                              new acDCPZMXDB().DeleteRecord(nkey);
                     
                  }
                }catch{}
            
            }	
			
			    // Rebinding keeps the main grid's page and selection, then both detail grids are
			    // shown from their first page.
			    myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);
                myDataGridBindDetail(0,0,int.Parse(txtMasterCode.Text));
                myDatagrid1(0,0,int.Parse(txtMasterCode.Text));
			
   
		
        }

        private void Datagrid1_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
             // Pages Datagrid1 only, for the id in txtMasterCode.
             myDatagrid1(e.NewPageIndex,0,int.Parse(txtMasterCode.Text));
            
        }
	}
}
