/*
 * Maintains the records behind the view v_acDCPZ through the generic WebTools helper, which works
 * on the table named in txtTableName. myDataGridBind runs the search built from tbSearch, pages
 * the grid, selects a row, loads that row's detail into the form and then locks the form. The
 * toolbar buttons switch the form between read-only and editing. txtStatus marks Insert or Update,
 * so Save knows whether to call InsertRecord or UpdateRecord by name. The grid position is kept in
 * txtPageIndex and txtItemIndex, so each rebind after Save, Delete or Cancel returns to it. The
 * code boxes and pickers fill in names and lock the drop-downs that match the chosen code.
 */
namespace Web2004
{
    using DataAccess.DB;
    using DataAccess.Stru;
    using Microsoft.Web.UI.WebControls;
    using Microsoft.VisualBasic;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml.Serialization;
    public class acDCPZfrm01 : PageBase
	{
        public UCButtonList myUCButtonList;
        public System.Web.UI.WebControls.DataGrid dgd;
        protected System.Web.UI.WebControls.Label lblCaption;
        protected System.Web.UI.WebControls.Label lblDetailCaption;
        /// <summary>
        /// Table name handed to every WebTools instance; search, detail, save and delete all act on
        /// whatever it holds.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtTableName;
        protected System.Web.UI.WebControls.Table tbInVisable;
        /// <summary>
        /// Grid page index kept across postbacks. It is parsed with int.Parse on each rebind, so it
        /// must always hold an integer.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPageIndex;
        /// <summary>
        /// Row index on the current grid page, kept the same way as txtPageIndex and written
        /// together with it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtItemIndex;
        protected System.Web.UI.WebControls.Label lblDetail;
        protected System.Web.UI.WebControls.Button btnSearch;
        protected System.Web.UI.WebControls.Table tbSearch;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox sFKDXBH;
        protected System.Web.UI.WebControls.TextBox sFKDXMC;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox nYFZKZT;
        protected System.Web.UI.WebControls.TextBox dlYFJY;
        protected System.Web.UI.WebControls.TextBox sYHID;
        protected System.Web.UI.WebControls.TextBox dtXTSJ;
        protected System.Web.UI.WebControls.DropDownList sFKBZ;
        protected System.Web.UI.WebControls.LinkButton lbtnGYS;
        /// <summary>
        /// Edit mode marker. Save runs InsertRecord only when this reads exactly "Insert"; any
        /// other text, empty included, leads to an update.
        /// </summary>
        protected System.Web.UI.WebControls.Label txtStatus;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.TextBox sJSR;
        public CustomerArchiveControl UCacKHDA1;
        public SupplierArchiveControl UCacGYSDA1;
        protected System.Web.UI.WebControls.TextBox sDCPZH;
        protected System.Web.UI.WebControls.TextBox dtDCRQ;
        /// <summary>
        /// Id of the record shown in the form. btnYFZKCZ_Click treats 0 as no record and does
        /// nothing.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox nDCPZID;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.LinkButton lbtnKH;
        protected System.Web.UI.WebControls.TextBox dlDCJE;
        protected System.Web.UI.WebControls.TextBox sDCZY;
        protected System.Web.UI.WebControls.TextBox sSKDXBH;
        protected System.Web.UI.WebControls.TextBox sSKDXMC;
        protected System.Web.UI.WebControls.DropDownList sSKBZ;
        protected System.Web.UI.WebControls.TextBox sSHRQ;
        protected System.Web.UI.WebControls.TextBox sDCPZZ;
        protected System.Web.UI.WebControls.TextBox sSHRY;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label16;
        protected System.Web.UI.WebControls.Label lbl;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.TextBox nDCPZZT;
        protected System.Web.UI.WebControls.DropDownList sDCBZ;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Button btnYFZKCZ;
        public UCacYFZK_acYSZK UCacYFZK_acYSZK1;
        
		/// <summary>
		/// The search table is set up on every request, postbacks included, before any click
		/// handler reads tbSearch to build its SQL. Everything inside the IsPostBack check runs
		/// only on first load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
        {
           //模板使用方法
            //设置表名
            WebTools myWebTools=new WebTools(txtTableName.Text,this);
            //设置查询框架
            myWebTools.InitSearchTable(tbSearch);
                      
            //第一次加载页面////////////////////////////////////
            if(!Page.IsPostBack)
                  {
                  //往币种下拉框中装载数据(币种表名,币种名称,币种内容)
                  new MainProc().myBindDropDownList(sFKBZ,"acBZ","sBZMC","sBZDM","");
                  // The same source, text column and value column fill all three drop-downs.
                  new MainProc().myBindDropDownList(sSKBZ,"acBZ","sBZMC","sBZDM","");
                  new MainProc().myBindDropDownList(sDCBZ,"acBZ","sBZMC","sBZDM","");
   
                 //如果控件存在设置控件内容///////////////////////////////
                System.Web.UI.Control myTemControl=MyFindControl(this,"txtdtYFRQ");
                if (myTemControl!=null)
                {
                 // The check compares the full type name, so a class derived from TextBox falls to
                 // default and is left as it is.
                 switch (myTemControl.GetType().ToString())
                {
                    case "System.Web.UI.WebControls.TextBox":
                        try
                        {
                        ((TextBox)myTemControl).Text=DateTime.Today.ToString("d");
                        }catch{};
                        break;
                    default:
                        break;
                }
                }
            //end如果控件存在设置控件内容///////////////////////////////
                
			    LanguageChange myLanguageChange=new LanguageChange();
				myLanguageChange.WriteControlText(this);
				myLanguageChange.ReadControlText(this);								

              //绑定主数据
              myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));	
              
                SetEnabled(false);								
			}
        }


		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Toolbar handlers are attached here in OnInit, so they are in place before ASP.NET raises
		/// the postback click events.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			CALDETEC_PageInit(this);
			
			
			myUCButtonList.ibtInsert.Click += new System.EventHandler(ibtInsert_Click);
			myUCButtonList.ibtSave.Click += new System.EventHandler(ibtSave_Click);
			myUCButtonList.ibtDelete.Click += new System.EventHandler(ibtDelete_Click);
			myUCButtonList.ibtCancel.Click += new System.EventHandler(ibtCancel_Click);
			myUCButtonList.ibtUpdate.Click += new System.EventHandler(ibtUpdate_Click);
		    
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            this.dgd.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.dgd_PageIndexChanged);
            this.dgd.SelectedIndexChanged += new System.EventHandler(this.dgd_SelectedIndexChanged);
            
            this.btnYFZKCZ.Click += new System.EventHandler(this.btnYFZKCZ_Click);
            this.sSKDXBH.TextChanged += new System.EventHandler(this.sSKDXBH_TextChanged);
            this.lbtnKH.Click += new System.EventHandler(this.lbtnKH_Click);
            this.sFKDXBH.TextChanged += new System.EventHandler(this.sFKDXBH_TextChanged);
            this.lbtnGYS.Click += new System.EventHandler(this.lbtnGYS_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
        #endregion
        
        //myDataGridBind
        public void myDataGridBind(int nPageIndex,int nRowIndex)
        {                   
            WebTools myWebTools=new WebTools(txtTableName.Text,this);
            string sSQL=myWebTools.sGetSearchSQL(tbSearch);
            
			// Whatever sGetSearchSQL returns is placed straight after the FROM clause below, so it
			// has to be empty or a valid filter clause. Ordering by nDCPZID gives a fixed row
			// order, which the stored page and row indexes rely on.
			sSQL+=" order by nDCPZID ";
            
            //用前面的值填充datagrid
            string sSQL2="SELECT ZWSM, YWSM, nDCPZID, sDCPZH, dtDCRQ, sSKDXBH, sFKDXBH, sFKDXMC,       sSKDXMC, sSKBZ, sFKBZ, sDCZY, dlDCJE, sDCBZ, sYHID, dtXTSJ, sDCPZZ, sSHRY,        sSHRQ, sJSR, nDCPZZT, dlCYFJE, dlCYSJE FROM dbo.v_acDCPZ  "+sSQL;
	        DataTable myDataTable=new PublicAccess().PublicSearchDataTable(sSQL2);

			// Example: with 3 pages, a stored index of 3 falls back to page 0, while an index of 2
			// is kept.
			dgd.DataSource=myDataTable;
            //如果页码过大，当前页置零
            if (dgd.PageCount>nPageIndex)
                dgd.CurrentPageIndex=nPageIndex;
            else
                dgd.CurrentPageIndex =0;
            
            //页面超界
            try
            {
            // If binding fails, for instance on a page index out of range, it is retried once at
            // page 0. A second failure is not caught.
            dgd.DataBind(); 
            }catch
            {
                dgd.CurrentPageIndex =0;
                dgd.DataBind(); 
            }           
            // i stays 0 when the requested row is not on this page. Example: with 4 rows and
            // nRowIndex 4, no row is selected and the detail is loaded for id 0, the same id
            // ibtInsert_Click uses for a blank form. Otherwise the id comes from the first cell of
            // the selected row, which must hold an integer.
            int i=0;
            if (dgd.Items.Count>nRowIndex)
                {
                //取第一行
                dgd.SelectedIndex=nRowIndex;
                //取控制条件
                i=int.Parse(dgd.SelectedItem.Cells[0].Text);
                }
            else
                dgd.SelectedIndex=-1;
            //取详细信息
            rGetDetail(i);

            //按钮可见性
             SetEnabled(false);
        }

        //SetEnabled
        private void SetEnabled(bool b)
        {
            // A new WebTools is built on each call; state between calls lives only in the page's
            // controls.
            WebTools myWebTools=new WebTools(txtTableName.Text,this);
            myWebTools.SetPanelStatus(b);
        }

         //rGetDetail
        private void rGetDetail(int nID)
        {
            WebTools myWebTools=new WebTools(txtTableName.Text,this);
            myWebTools.InvokeDBGetDetail(nID);           
        }

         //新录
        private void ibtInsert_Click(object sender, System.EventArgs e)
        {
            // Loads the detail for id 0 before unlocking the form, then marks the mode so Save
            // will insert.
            rGetDetail(0);
            SetEnabled(true);
            txtStatus.Text="Insert";
            // Throws if the session has no sUserName entry.
            sJSR.Text=Session["sUserName"].ToString();
			
			//设置货币为不可用
			sFKBZ.Enabled=false;
            sSKBZ.Enabled=false;
			// This fixed text is shown until Save, which replaces sDCPZH with a serial from
			// CodingRuleDB before InsertRecord runs.
			sDCPZH.Text="冲销";
        }

       //删除
        private void ibtDelete_Click(object sender, System.EventArgs e)
        {
            // There is nothing to delete without a selected row. The id is read from the row's
            // first cell.
            if (dgd.Items.Count==0 || dgd.SelectedItem==null) return;
            int nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
            //写入日志
            new DataDictionaryDB().WriteLog(Session["nUserID"].ToString(),txtTableName.Text,nID.ToString(),"删除前的值");
            
            WebTools myWebTools=new WebTools(txtTableName.Text,this);
            myWebTools.InvokeDBDelete(nID);                     
            // If the deleted row was the last one on its page, the page and row clamping in
            // myDataGridBind takes over.
            myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));           
        }
        
        //修改
        private void ibtUpdate_Click(object sender, System.EventArgs e)
        {
            // Unlike Insert, no detail is reloaded; the record already shown becomes editable.
            SetEnabled(true);
            txtStatus.Text="Update";
			//设置货币为不可用
			sFKBZ.Enabled=false;
            sSKBZ.Enabled=false;
        }
                
        //保存
        private void ibtSave_Click(object sender, System.EventArgs e)
        {
            // A result of -1 from InvokeDBMethod calls ibtListSaveAndCancel on the toolbar and
            // skips the final rebind, so the form keeps what was entered. Any other result rebinds
            // and locks the form again.
            int bb=0;

            //如果当前的状态是修改时：执行更新操作
             if  (txtStatus.Text!="Insert")
                  {
                   //更新：Start
                   WebTools myWebTools=new WebTools(txtTableName.Text,this);          
                   bb=myWebTools.InvokeDBMethod("UpdateRecord");     
                   //更新：End
                   if (bb==-1) myUCButtonList.ibtListSaveAndCancel();

                  }
				  
				    else 
                   {
				    // The serial is written into sDCPZH before InsertRecord reads the form, so it
				    // is saved with the record.
				    sDCPZH.Text=new CodingRuleDB().sGetSerial("OFF","acDCPZ");
				   //如果控件存在设置控件内容///////////////////////////////
				    System.Web.UI.Control myTemControl=MyFindControl(this,"sYHID");
					
					if (myTemControl!=null)
					{
					 switch (myTemControl.GetType().ToString())
					{
						case "System.Web.UI.WebControls.TextBox":
							try
							{
							((TextBox)myTemControl).Text=Session["nUserID"].ToString();
							}catch{};
							break;
						default:
							break;
					}
					}
                   //end如果控件存在设置控件内容///////////////////////////////
				   
				   //新建：Start
                   WebTools myWebTools=new WebTools(txtTableName.Text,this);                  
                   bb=myWebTools.InvokeDBMethod("InsertRecord");             
                   //新建：End
                   if (bb==-1) myUCButtonList.ibtListSaveAndCancel();
                  }
              //最后的刷新页面
              if (bb!=-1)
                myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));             
              
        }

        //放弃
        private void ibtCancel_Click(object sender, System.EventArgs e)
        {
            // Locks the form and rebinds at the stored position, which reloads the selected
            // record's detail over any unsaved edits.
            SetEnabled(false);
            myDataGridBind(int.Parse(txtPageIndex.Text),int.Parse(txtItemIndex.Text));
        }

         /// <summary>
         /// Stores the grid position in the hidden boxes, so later rebinds from Save, Delete and
         /// Cancel return to this row.
         /// </summary>
         private void dgd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            //获取文件编号
            int nID=int.Parse(dgd.SelectedItem.Cells[0].Text);
            //取详细信息
            rGetDetail(nID);
            SetEnabled(false);
            //返回当前页码
            txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
            //返回当前位置
            txtItemIndex.Text=dgd.SelectedIndex.ToString();
        }        

        //页码更换时的激发动作
        private void dgd_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // myDataGridBind may reset the page to 0, so the hidden boxes are filled from the grid
            // afterwards rather than from e.NewPageIndex.
            myDataGridBind(e.NewPageIndex,0);            
            //返回当前页码
            txtPageIndex.Text=dgd.CurrentPageIndex.ToString();
            //返回当前位置
            txtItemIndex.Text=dgd.SelectedIndex.ToString();
        }
        
       
        //ucBM返回值
        private void lbtnGYS_Click(object sender, System.EventArgs e)
        {
            UCacGYSDA1.Visible=true;
            // The picker opens with the current code in sFKDXBH; the trailing 6 is passed through
            // as is.
            UCacGYSDA1.myDataGridBind(0,0,sFKDXBH.Text,6);
        }

        /// <summary>
        /// Fills sFKDXMC from the record found for the code. When that record's sSKBZ is non-blank,
        /// sFKBZ is set to that value and locked. If the value is not in the list, FindByValue
        /// returns null, the exception is swallowed and sFKBZ is left with no selection. A blank
        /// sSKBZ unlocks sFKBZ.
        /// </summary>
        public void setsGYSBH(string sResult)
        {
            sFKDXBH.Text=sResult;
            acGYSDADetail myDetail=new SupplierArchiveDB().GetacGYSDAInfoBysGYSBH(sResult);
            sFKDXMC.Text=myDetail.sGYSJC;
			 if(myDetail.sSKBZ.Trim().Length>0)
			 {
			 try 
               {
				 sFKBZ.SelectedIndex=-1;
				 sFKBZ.Items.FindByValue(myDetail.sSKBZ.Trim()).Selected=true;
                } catch {}
				sFKDXMC.Text=myDetail.sGYSJC;
				sFKBZ.Enabled=false;
			
			 }else 
			 sFKBZ.Enabled=true;				
        }


        //返回值//核算单位
        private void sFKDXBH_TextChanged(object sender, System.EventArgs e)
        {
           // Typing a code runs the same lookup as a picker result.
           setsGYSBH(sFKDXBH.Text);
        }

         private void btnSearch_Click(object sender, System.EventArgs e)
        {
            // A new search starts on the first page and row.
            myDataGridBind(0,0);        
        }
        

        //应收预付冲账
        private void btnYFZKCZ_Click(object sender, System.EventArgs e)
        {
            // 0 means no record is loaded; int.Parse throws if the box is empty.
            if (int.Parse(nDCPZID.Text)==0) return;
            UCacYFZK_acYSZK1.setDataInit(sFKDXBH.Text,sSKDXBH.Text,int.Parse(nDCPZID.Text));                
			UCacYFZK_acYSZK1.Visible=true;
            // Hides the drop-downs while the user control is open. setEnable(true) shows them
            // again and rebinds.
            setEnable(false);
        }

        /// <summary>
        /// Distinct from SetEnabled: this toggles the visibility of the three drop-downs. Only the
        /// true case rebinds, and it keeps the grid's current page and selection.
        /// </summary>
        public void  setEnable(bool b)
        {
            //设置货币为不可用
            sFKBZ.Visible=b;
            sSKBZ.Visible=b;
            sDCBZ.Visible=b;
            if (b)  
              {          
            myDataGridBind(dgd.CurrentPageIndex,dgd.SelectedIndex);            
            }
        }


        //返回值
        private void lbtnKH_Click(object sender, System.EventArgs e)
        {
            UCacKHDA1.Visible=true;
            // Same as lbtnGYS_Click but for the sSKDXBH code, passing 8.
            UCacKHDA1.myDataGridBind(0,0,sSKDXBH.Text,8);
        }

        /// <summary>
        /// Works like setsGYSBH for sSKDXBH and sSKBZ, and also selects the same value in sDCBZ,
        /// which stays enabled. A blank sSKBZ unlocks sSKBZ and leaves sDCBZ unchanged.
        /// </summary>
        public void setsKHBH(string sResult)
        {            
            sSKDXBH.Text=sResult;

            acKHDADetail myDetail=new CustomerDataAccess().GetacKHDAInfoBysKHBH(sResult);
            sSKDXMC.Text=myDetail.sKHJC;
            if(myDetail.sSKBZ.Trim().Length>0)
            {
            try 
            {
            sSKBZ.SelectedIndex=-1;
            sSKBZ.Items.FindByValue(myDetail.sSKBZ.Trim()).Selected=true;
            } catch {}
            sSKDXMC.Text=myDetail.sKHJC;
            sSKBZ.Enabled=false;	


			//设置冲账币种			
			try 
               {
                   sDCBZ.SelectedIndex=-1;
                   sDCBZ.Items.FindByValue(myDetail.sSKBZ.Trim()).Selected=true;
                  } catch {}
			
            }else 
            sSKBZ.Enabled=true;			
        }

        private void sSKDXBH_TextChanged(object sender, System.EventArgs e)
        {
           setsKHBH(sSKDXBH.Text);
        }
	}
}
