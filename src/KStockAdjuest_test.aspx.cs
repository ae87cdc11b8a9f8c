/*
 * Runs a quick-entry page for stock counts in one of two modes, chosen by the nID request value
 * kept in txtID: 1 for raw materials, anything else for finished products. Page_Load sets the mode
 * labels and the warehouse list on the first request only. The user then types an item code in
 * TextBox1 and a counted quantity in txtLast. The change event of txtLast checks the code, builds
 * an stWLPDBDetail row carrying the current book stock, and inserts it. After each insert the
 * date, txtAdjuestMan and warehouse are locked, and lbtn reopens only the date and warehouse.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Stru;
using DataAccess.DB;
using System.Data.SqlClient;
using System.Globalization;
using Licence;
using static Web2004.KStockAdjuest;
using Microsoft.Web.UI.WebControls;

namespace Web2004
{
	/// <summary>
	/// KStockAdjuest_test 的摘要说明。
	/// </summary>
    public partial class KStockAdjuest_test : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.TextBox txtLast;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox txtMasterID;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.LinkButton LinkButton1;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.DropDownList ddlWarehouse;
        protected System.Web.UI.WebControls.TextBox txtAdjuestDate;
        protected System.Web.UI.WebControls.TextBox txtAdjuestMan;
        protected System.Web.UI.WebControls.Label Label5;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.TextBox Textbox2;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.TextBox Textbox3;
        protected System.Web.UI.WebControls.TextBox Textbox4;
        protected System.Web.UI.WebControls.TextBox Textbox5;
        protected System.Web.UI.WebControls.Label lblPartName;
        protected System.Web.UI.WebControls.LinkButton lbtn;
        /// <summary>
        /// Item pickers for the two modes; LinkButton1_Click shows the one that matches txtID.
        /// </summary>
        public MaterialPickerControl UCteYCLDA1;
        public ProductSearchControl UCteCPDA1;
    
        protected System.Web.UI.WebControls.TextBox txtID;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.LinkButton LinkButton2;
        private short nIndex=1;


    

        /// <summary>
        /// On the first request only, copies nMasterID (default "0") and nID (default "1") into
        /// text boxes, so later postbacks read the mode from txtID instead of from the request.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            nIndex = 2;
            if(!IsPostBack)
            {
                if(Request.Params["nMasterID"]!=null)
                    txtMasterID.Text = Request.Params["nMasterID"].ToString();
                else
                    txtMasterID.Text ="0"; 
                if(Request.Params["nID"]!=null)
                    txtID.Text = Request.Params["nID"].ToString();
                else
                    txtID.Text ="1";
                string ssql="";
                MainProc mp = new MainProc();
                // Binds ddlWarehouse through MainProc with stHCDA, sHCMC and sHCBH, with an empty
                // ssql; later handlers read SelectedItem.Value as the sHCBH warehouse code.
                mp.myBindDropDownList(ddlWarehouse,"stHCDA","sHCMC","sHCBH",ssql);
           
                txtLast.Text="";

                SetTableIndex(this,"ddlWarehouse");
                // Defaults to today in the server culture's short date pattern ("d");
                // txtLast_TextChanged parses this text with DateTime.Parse and also compares it as
                // text in its duplicate query.
                txtAdjuestDate.Text = System.DateTime.Today.ToString("d");

                // int.Parse throws on a non-numeric nID. Mode 1 also shows Textbox2 and Textbox4,
                // and only in that mode is the Textbox2 value written back to stYLDA.
                if(int.Parse(txtID.Text) ==1)
                {
                    Label2.Text = "原料盘点快速输入";
                    Label9.Text = "物料编号";
                    Label7.Text = "（前次录入）物料编号";

                    Label6.Visible = true;
                    Label10.Visible = true;
                    Textbox2.Visible =true;
                    Textbox4.Visible = true;

                }
                else
                {
                    Label2.Text = "成品盘点快速输入";
                    Label9.Text = "成品编号";
                    Label7.Text = "（前次录入）成品编号";

                    Label6.Visible = false;
                    Label10.Visible = false;
                    Textbox2.Visible =false;
                    Textbox4.Visible = false;

                }
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.txtID.TextChanged += new System.EventHandler(this.txtID_TextChanged);
            this.lbtn.Click += new System.EventHandler(this.lbtn_Click);
            this.TextBox1.TextChanged += new System.EventHandler(this.TextBox1_TextChanged);
            this.LinkButton1.Click += new System.EventHandler(this.LinkButton1_Click);
            this.txtLast.TextChanged += new System.EventHandler(this.txtLast_TextChanged);
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.LinkButton2.Click += new System.EventHandler(this.LinkButton2_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

   
        /// <summary>
        /// Saves one count when the quantity box changes. It repeats the code check from
        /// TextBox1_TextChanged and, on success, shows the item's short name in lblPartName before
        /// building the row.
        /// </summary>
        private void txtLast_TextChanged(object sender, System.EventArgs e)//对于原料与成品
        {
            if(int.Parse(txtID.Text) ==1)
            {
                teYLDADB myDB = new teYLDADB();
                teYLDADetail myDetail = myDB.GetteYLDAInfoByYLBH(TextBox1.Text); 
                // A blank sYLBH in the returned detail marks an unknown code: the quantity is
                // cleared, focus handling is called for TextBox1, and nothing is written.
                if(myDetail.sYLBH.Trim().Length==0)
                {
                    txtLast.Text="";
                    SetTableIndex(this,"TextBox1");
                    string strjs ="<script language= javascript>alert('物料编号不存在！');</script>";
                    Response.Write(strjs);		
                    return;
                }
                else
                {
                    lblPartName.Text = myDetail.sYLJC;
                    
                }

            }
            else
            {
                // Product mode does the same check through ProductDatabase and the sCPBH field.
                ProductDatabase myDB = new ProductDatabase();
                teCPDADetail myDetail = myDB.GetteCPDAInfoBysCPBH(TextBox1.Text); 
                if(myDetail.sCPBH.Trim().Length==0)
                {
                    txtLast.Text="";
                    SetTableIndex(this,"TextBox1");
                    string strjs ="<script language= javascript>alert('成品编号不存在！');</script>";
                    Response.Write(strjs);		
                    return;
                }
                else
                {
                    lblPartName.Text = myDetail.sCPJC ;
                    
                }
            }
            
            //
            //正常输入，实现录入
            int issOK =-1;
			stWLPDBDB myDB2 = new stWLPDBDB();
            stWLPDBDetail myDetail2 = new stWLPDBDetail();
        
            // sSHRY and sSHRQ start empty, and sWLY is stored upper-cased, so "abc" is saved as
            // "ABC".
            myDetail2.sSHRY ="";
            myDetail2.sSHRQ ="";
            myDetail2.sWLY =txtAdjuestMan.Text.ToUpper() ;
            myDetail2.sHCBH =ddlWarehouse.SelectedItem.Value ;
            myDetail2.sWLBH =TextBox1.Text;
            try
            {
                // A non-numeric quantity alerts with the typed text and returns before any
                // database write; txtLast keeps its text so it can be corrected.
                myDetail2.dlPDSL =float.Parse(txtLast.Text); 
            }
            catch 
            {
                string strjs1 ="<script language= javascript>alert('请输入有效的盘点数量："+txtLast.Text+"');</script>";
                Response.Write(strjs1);
                return;		
            }
            // The quantity box is cleared here, before the date is checked, so a bad date returns
            // with the quantity already emptied.
            txtLast.Text ="";
            try
            {
                myDetail2.dtPDRQ = DateTime.Parse(txtAdjuestDate.Text);  
            }
            catch 
            {
                string strjs2 ="<script language= javascript>alert('Invalid DateTime Type："+txtAdjuestDate.Text+"');</script>";
                Response.Write(strjs2);
                return;		
            
            }

            // Rejects a second count of the same code in the same warehouse by the same sWLY on
            // the same date. Quotes are doubled so that a value like O'Neil stays inside the SQL
            // literal. The person is matched on the raw txtAdjuestMan text, and the date on the
            // text as typed.
            string ssql = " select * from v_stWLPDB  where sHCBH='"+ddlWarehouse.SelectedItem.Value.Replace("'","''")+ 
                        "' and sWLBH='" +TextBox1.Text.Replace("'","''")+ "'  and sWLY='" + txtAdjuestMan.Text.Replace("'","''") + "'  and dtPDRQ='"+txtAdjuestDate.Text.Replace("'","''")+"'" ;
            PublicAccess PA = new PublicAccess();
            System.Data.DataTable vDS = PA.PublicSearchDataTable(ssql) ;
            if(vDS.Rows.Count >0)
            {
                string strjs3 ="<script language= javascript>alert('盘点物料出现重复！');</script>";
                Response.Write(strjs3);
                
                return ;
            }
            //读取当前库存数量
            if(int.Parse(txtID.Text) ==1)
            {
                // Reads book stock for the code in the chosen warehouse, with NULL read as 0. With
                // no stock row, dlKCSL keeps whatever value the new detail object started with.
                ssql = " select isnull(dlKCSL,0) from stYCLKC where sYCLBH ='" + TextBox1.Text.Replace("'","''") + 
                    "' and sHCBH ='" +ddlWarehouse.SelectedItem.Value.Replace("'","''") + "' ";
                vDS = PA.PublicSearchDataTable(ssql) ;
                if(vDS.Rows.Count >0)
                    myDetail2.dlKCSL = float.Parse(vDS.Rows[0][0].ToString());
                
            }
            else
            {
                ssql = " select isnull(nKCSL,0) from stCPKC where sCPBH ='" + TextBox1.Text.Replace("'","''") + 
                    "' and sHCBH ='" +ddlWarehouse.SelectedItem.Value.Replace("'","''") + "' ";
                vDS = PA.PublicSearchDataTable(ssql) ;
                if(vDS.Rows.Count >0)
                    myDetail2.dlKCSL = float.Parse(vDS.Rows[0][0].ToString());
            
            }
            
            // Only a quantity of exactly -1 is stored as 0; any other value, including other
            // negatives, is kept.
            if(myDetail2.dlPDSL ==-1 )
                myDetail2.dlPDSL=0;
            // nWLLB records the mode value from txtID, so material rows carry 1.
            myDetail2.nWLLB =int.Parse(txtID.Text);
            myDetail2.dtXTSJ = DateTime.Now; 
            issOK = myDB2.InsertRecord(myDetail2);
            decimal dlKCDJ;
            // In material mode, a Textbox2 value that parses and is above 0 updates dlKCDJ in
            // stYLDA for the code. InvariantCulture writes 12.5 as "12.5" in the SQL on any server
            // culture. Zero, negative or non-numeric text leaves dlKCDJ unchanged.
            if(int.Parse(txtID.Text) ==1 && decimal.TryParse(Textbox2.Text, out dlKCDJ) && dlKCDJ>0)
            {
                ssql =" update stYLDA set dlKCDJ =" +dlKCDJ.ToString(CultureInfo.InvariantCulture) +" where sYLBH ='"+TextBox1.Text.Replace("'","''")+"' ";
                PA.SQLExecute(ssql); 
            }

            //显示上一次录入的信息
            Textbox3.Text = TextBox1.Text;
            // Textbox3 and Textbox4 keep the code and Textbox2 value just used. Textbox5 shows the
            // quantity as stored, so a typed -1 appears as 0.
            Textbox4.Text = Textbox2.Text;
            Textbox5.Text = myDetail2.dlPDSL.ToString(); 
            
            txtAdjuestMan.Text = myDetail2.sWLY ;
            txtLast.Text ="";
            TextBox1.Text ="";
            // Resetting to "0" fails the > 0 test, so the next entry leaves dlKCDJ alone unless a
            // new value is typed.
            Textbox2.Text ="0";
            
            
            //每次录入成功之后，让日期不再可填；提高效率
            txtAdjuestDate.Enabled = false;
            // txtAdjuestMan is locked here as well, but lbtn_Click reopens only the date and the
            // warehouse.
            txtAdjuestMan.Enabled = false;
            ddlWarehouse.Enabled = false;
            SetTableIndex(this,"TextBox1");
        }

        /// <summary>
        /// Checks a newly typed code without saving anything. It locks the date and warehouse as a
        /// saved entry does, but leaves txtAdjuestMan open.
        /// </summary>
        private void TextBox1_TextChanged(object sender, System.EventArgs e)//对于原料与成品
        {
            txtAdjuestDate.Enabled = false;
            ddlWarehouse.Enabled = false;
            SetTableIndex(this,"TextBox1");

            if(int.Parse(txtID.Text) ==1)
            {
                teYLDADB myDB = new teYLDADB();
                teYLDADetail myDetail = myDB.GetteYLDAInfoByYLBH(TextBox1.Text); 
                if(myDetail.sYLBH.Trim().Length==0)
                {
                    txtLast.Text="";
                    SetTableIndex(this,"TextBox1");
                    string strjs ="<script language= javascript>alert('物料编号不存在！');</script>";
                    Response.Write(strjs);		
                    return;
                }

            }
            else
            {
                ProductDatabase myDB = new ProductDatabase();
                teCPDADetail myDetail = myDB.GetteCPDAInfoBysCPBH(TextBox1.Text); 
                if(myDetail.sCPBH.Trim().Length==0)
                {
                    txtLast.Text="";
                    SetTableIndex(this,"TextBox1");
                    string strjs ="<script language= javascript>alert('成品编号不存在！');</script>";
                    Response.Write(strjs);		
                    return;
                }
            }
            
        }

        /// <summary>
        /// Reopens date and warehouse for a new batch; txtAdjuestMan stays disabled once any entry
        /// has been saved.
        /// </summary>
        private void lbtn_Click(object sender, System.EventArgs e)
        {
            txtAdjuestDate.Enabled = true;
            ddlWarehouse.Enabled = true;

        }

        /// <summary>
        /// Opens the picker for the current mode, seeded with the TextBox1 text, and hides the
        /// warehouse dropdown; setsYCLBH makes it visible again.
        /// </summary>
        private void LinkButton1_Click(object sender, System.EventArgs e)
        {
            if(int.Parse(txtID.Text) ==1)
            {
                UCteYCLDA1.Visible =true;
                UCteYCLDA1.myDataGridBind(0,0,TextBox1.Text,7);
            }
            else
            {
                UCteCPDA1.Visible =true;
                UCteCPDA1.myDataGridBind(0,0,TextBox1.Text,6);
            }
            
            ddlWarehouse.Visible =false;
        }

        
	/// <summary>
	/// Accepts sResult as either an item code or a short name and writes the matching code into
	/// TextBox1. With several matches the first row returned is used; with none, TextBox1 keeps its
	/// text. Like a typed code, it also locks the date and warehouse.
	/// </summary>
	public  void setsYCLBH(string sResult)
	{
        txtAdjuestDate.Enabled = false;
        ddlWarehouse.Enabled = false;
        SetTableIndex(this,"TextBox1");
        if(int.Parse(txtID.Text) ==1)
        {
            string ssql =" select * from teYLDA where sYLBH ='" + sResult.Replace("'","''") +
                "' or sYLJC ='" + sResult.Replace("'","''") + "' ";
            PublicAccess PA = new PublicAccess();
            System.Data.DataTable vDS = PA.PublicSearchDataTable(ssql) ;
            if(vDS.Rows.Count >0)
                TextBox1.Text =  vDS.Rows[0]["sYLBH"].ToString().Trim();
           
        }
        else
        {
            string ssql =" select * from teCPDA where sCPBH ='" + sResult.Replace("'","''") +
                "' or sCPJC ='" + sResult.Replace("'","''") + "' ";
            PublicAccess PA = new PublicAccess();
            System.Data.DataTable vDS = PA.PublicSearchDataTable(ssql) ;
            if(vDS.Rows.Count >0)
                TextBox1.Text =  vDS.Rows[0]["sCPBH"].ToString().Trim();
        }

        ddlWarehouse.Visible =true;


	}

        private void txtID_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            string strjs ="<script language= javascript>alert('AAA！');</script>";
            Response.Write(strjs);		
        }

        private void LinkButton2_Click(object sender, System.EventArgs e)
        {
            string strjs ="<script language= javascript>alert('bbb！');</script>";
            Response.Write(strjs);		
        }
       
    }
}
