/*
 * Edits rows of the DataDictionary table from one Web Forms page. DataGrid2 lists rows whose
 * objectType is 'table', and DataGrid1 lists the 'field' rows whose ParentName matches the table
 * picked in DataGrid2. The form controls hold one record, which is inserted, updated or deleted
 * through DataAccess.DB.DataDictionaryDB. Every change, filter or paging step ends in dgDataBind,
 * which rebinds the table grid first and then the field grid for the chosen table. The filter
 * fragment is kept in txtWhere, is set by the module dropdown or the search button, and is
 * re-checked by getWhereClause before it is joined into SQL.
 */
namespace Web2004
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Manage 的摘要说明。
	/// </summary>
	public class Manage : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.Label Label18;
		protected System.Web.UI.WebControls.Label Label19;
		protected System.Web.UI.WebControls.Label Label20;
		protected System.Web.UI.WebControls.Label Label21;
		protected System.Web.UI.WebControls.Label Label22;
		protected System.Web.UI.WebControls.TextBox txtParentName;
		protected System.Web.UI.WebControls.RadioButtonList rbtnlObjectType;
		protected System.Web.UI.WebControls.TextBox txtObjectName;
		protected System.Web.UI.WebControls.DropDownList drdlObjectDataType;
		protected System.Web.UI.WebControls.TextBox txtObjectCaptionCn;
		protected System.Web.UI.WebControls.TextBox txtObjectCaptionEn;
		protected System.Web.UI.WebControls.TextBox txtObjectLength;
		protected System.Web.UI.WebControls.TextBox txtObjectDotLength;
		protected System.Web.UI.WebControls.TextBox txtObjectDisplayWidth;
		protected System.Web.UI.WebControls.TextBox txtObjectIndex;
		protected System.Web.UI.WebControls.RadioButtonList rbtnlKeyField;
		protected System.Web.UI.WebControls.RadioButtonList rbtnlUniquely;
		protected System.Web.UI.WebControls.RadioButtonList rbtnlVisible;
		protected System.Web.UI.WebControls.RadioButtonList rbtnlEnable;
		protected System.Web.UI.WebControls.RadioButtonList rbtnlReadOnly;
		protected System.Web.UI.WebControls.RadioButtonList rbtnlCanNull;
		protected System.Web.UI.WebControls.TextBox txtDefaultValue;
		protected System.Web.UI.WebControls.TextBox txtLookupTable;
		protected System.Web.UI.WebControls.TextBox txtLookupViewField;
		protected System.Web.UI.WebControls.TextBox txtLookupReturnField;		
		protected System.Web.UI.WebControls.RadioButtonList rbtnLookupType;
		protected System.Web.UI.WebControls.Button btnInsert;
		protected System.Web.UI.WebControls.Label Label24;
		protected System.Web.UI.WebControls.TextBox txtModuleCode;
		protected System.Web.UI.WebControls.Button btnUpdate;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected System.Web.UI.WebControls.DataGrid DataGrid2;
		/// <summary>
		/// Holds the dictID of the record loaded into the form. getDataDictionaryDetail parses it
		/// for insert and update, and Button1_Click deletes by it, so it must hold an integer
		/// before either runs.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtDictID;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.Label Label14;
		protected System.Web.UI.WebControls.DropDownList ddlModule;
		protected System.Web.UI.WebControls.Label Label15;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.WebControls.TextBox txtSearchValue;
		/// <summary>
		/// Keeps the current filter fragment between postbacks. Its text comes back from the
		/// browser with each post, so dgDataBind sends it through getWhereClause and never appends
		/// it directly.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txtWhere;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox txtObjectDescription;
		protected System.Web.UI.WebControls.RadioButtonList rblIsSearchField;
		protected System.Web.UI.WebControls.RadioButtonList rblControlType;
		protected System.Web.UI.WebControls.Label Label16;
		protected System.Web.UI.WebControls.TextBox txtLookupCondition;
		protected System.Web.UI.WebControls.Label Label17;
		protected System.Web.UI.WebControls.Label Label23;
		protected System.Web.UI.WebControls.Button btnCancel;
		

		/// <summary>
		/// Only the first request binds here, at page 0. On postbacks the grids come from view
		/// state until an event handler rebinds them.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			if (!this.IsPostBack)
				this.dgDataBind(0);
		}
		
		#region 私有方法
		/// <summary>
		/// 获取数据字典描述信息
		/// </summary>
		private DataAccess.Stru.DataDictionaryDetail getDataDictionaryDetail()
		{
			// Builds a detail record from the current form values. btnInsert_Click and
			// btnUpdate_Click both use it, and the event handlers that load a record fill the same
			// controls in reverse.
			DataAccess.Stru.DataDictionaryDetail dataDictionaryDetail = new DataAccess.Stru.DataDictionaryDetail();

			// int.Parse throws if the text is empty or not a number. This applies to txtDictID
			// here and to the four numeric boxes below, and for an insert too, so none of them may
			// be left blank.
			dataDictionaryDetail.nDictID = int.Parse(this.txtDictID.Text);
			dataDictionaryDetail.sParentName = this.txtParentName.Text;
			// Index 0 maps to "table". Any other index, including -1 when nothing is selected,
			// maps to "field".
			if (this.rbtnlObjectType.SelectedIndex == 0)
				dataDictionaryDetail.sObjectType = "table";
			else
				dataDictionaryDetail.sObjectType = "field";
		
			dataDictionaryDetail.sObjectName = this.txtObjectName.Text;
			dataDictionaryDetail.sObjectDataType = this.drdlObjectDataType.SelectedValue ;
			dataDictionaryDetail.sObjectCaptionCn = this.txtObjectCaptionCn.Text;
			dataDictionaryDetail.sObjectCaptionEn = this.txtObjectCaptionEn.Text;
			
			dataDictionaryDetail.sObjectDescription = this.txtObjectDescription.Text;
			dataDictionaryDetail.nObjectLength = int.Parse(this.txtObjectLength.Text);
			dataDictionaryDetail.nObjectDotLength = int.Parse(this.txtObjectDotLength.Text);
			dataDictionaryDetail.nObjectDisplayWidth = int.Parse(this.txtObjectDisplayWidth.Text);
			dataDictionaryDetail.nObjectIndex = int.Parse(this.txtObjectIndex.Text);
			// The yes/no style flags are stored as the list positions themselves, so reordering
			// the items in the markup changes the stored values. A list with nothing selected
			// stores -1.
			dataDictionaryDetail.nIsKeyField = this.rbtnlKeyField.SelectedIndex;
			dataDictionaryDetail.nIsUniquely = this.rbtnlUniquely.SelectedIndex;
			dataDictionaryDetail.nIsVisible = this.rbtnlVisible.SelectedIndex;
			dataDictionaryDetail.nIsEnable = this.rbtnlEnable.SelectedIndex;
			dataDictionaryDetail.nIsReadOnly = this.rbtnlReadOnly.SelectedIndex;
			dataDictionaryDetail.nIsCanNull = this.rbtnlCanNull.SelectedIndex;
			dataDictionaryDetail.sDefaultValue = this.txtDefaultValue.Text;
			dataDictionaryDetail.sLookupTable = this.txtLookupTable.Text;
			dataDictionaryDetail.sLookupViewField = this.txtLookupViewField.Text;
			dataDictionaryDetail.sLookupReturnField = this.txtLookupReturnField.Text;
			dataDictionaryDetail.sLookupCondition = this.txtLookupCondition.Text;
			dataDictionaryDetail.nLookupType = this.rbtnLookupType.SelectedIndex;
			dataDictionaryDetail.sModuleCode = this.txtModuleCode.Text;
			// DateTime.Today gives the current date with the time part at midnight.
			dataDictionaryDetail.dtSystemdate = DateTime.Today;
			dataDictionaryDetail.nIsSearchField = this.rblIsSearchField.SelectedIndex;
			dataDictionaryDetail.nControlType = this.rblControlType.SelectedIndex;  
			return dataDictionaryDetail;
		}
		/// <summary>
		/// 数据绑定
		/// </summary>
		/// <param name="nPageIndex">页数</param>
		private void dgDataBind(int nPageIndex)
		{
			string sSql=	"";
			
			// The where fragment is appended after a fixed objectType condition. Because of this,
			// a filter is only accepted when it begins with " and", and anything else is dropped
			// by getWhereClause.
			sSql = "select * from DataDictionary where objectType='table' " + this.getWhereClause() + " order by dictID  desc ";
			
			
			DataAccess.DB.PublicAccess db = new DataAccess.DB.PublicAccess();
			DataTable dtr1 = db.PublicSearchDataTable(sSql);
			this.DataGrid2.DataSource = dtr1;
			// PageCount is read before this call's DataBind. When the requested index is above it,
			// the grid falls back to page 0.
			if (this.DataGrid2.PageCount >= nPageIndex)
				this.DataGrid2.CurrentPageIndex =nPageIndex ;
			else
				this.DataGrid2.CurrentPageIndex = 0;
			this.DataGrid2.DataBind();
		// When there are no table rows, the field grid is left as it was and is not cleared.
		if (this.DataGrid2.Items.Count == 0) return;
			string sTableName="";
			// Cell 2 of a table row holds the table name. The selected row is used when there is
			// one, and otherwise the first row on the page. Any exception while doing this is
			// swallowed.
			try{
				if (this.DataGrid2.SelectedItem != null)
					sTableName = this.DataGrid2.SelectedItem.Cells[2].Text ;
				else
					sTableName = this.DataGrid2.Items[0].Cells[2].Text ;
				dgDataBindField(sTableName);
			}catch{}
		}
		/// <summary>
		/// 返回由模块筛选或查询生成的条件，其它内容不作为条件使用
		/// </summary>
		private string getWhereClause()
		{
			// Returns the fragment unchanged only when it has one of two exact shapes. The first
			// is the module filter built in ddlModule_SelectedIndexChanged; the second is the
			// search filter built in btnSearch_Click. Null, empty or whitespace text is also
			// returned as is, and any other text gives "".
			string sWhere = this.txtWhere.Text;
			if (sWhere == null || sWhere.Trim().Length == 0)
				return sWhere;

			const string sModulePrefix = " and ModuleCode = '";
			// Example: " and ModuleCode = 'A01'" gives sValue "A01", which has no lone quote, so
			// the fragment is kept.
			if (sWhere.Length > sModulePrefix.Length && sWhere.StartsWith(sModulePrefix) && sWhere.EndsWith("'"))
			{
				string sValue = sWhere.Substring(sModulePrefix.Length, sWhere.Length - sModulePrefix.Length - 1);
				if (isQuotedValue(sValue))
					return sWhere;
			}

			const string sSearchPrefix = " and ( ObjectName like '%";
			const string sSearchMiddle = "%' or  ObjectCaptionCn like '%";
			const string sSearchSuffix = "%' ) ";
			if (sWhere.Length >= sSearchPrefix.Length + sSearchMiddle.Length + sSearchSuffix.Length
				&& sWhere.StartsWith(sSearchPrefix) && sWhere.EndsWith(sSearchSuffix))
			{
				// Example: for the search value ab, sInner is "ab" + sSearchMiddle + "ab". nRest
				// is 4, so sValue is "ab", and the rebuilt string matches sInner, so the fragment
				// is kept. Two different values fail the match.
				string sInner = sWhere.Substring(sSearchPrefix.Length, sWhere.Length - sSearchPrefix.Length - sSearchSuffix.Length);
				int nRest = sInner.Length - sSearchMiddle.Length;
				if (nRest >= 0 && nRest % 2 == 0)
				{
					// An odd nRest cannot be two equal halves around sSearchMiddle, and that case
					// is rejected above.
					string sValue = sInner.Substring(0, nRest / 2);
					if (sInner == sValue + sSearchMiddle + sValue && isQuotedValue(sValue))
						return sWhere;
				}
			}
			return "";
		}
		/// <summary>
		/// 判断字符串中的单引号是否都已成对转义
		/// </summary>
		private bool isQuotedValue(string sValue)
		{
			// Removes each doubled quote and then looks for any quote that is left. "a''b" becomes
			// "ab" and passes. "a'b" fails, and so does "a'''b", which becomes "a'b".
			return sValue.Replace("''", "").IndexOf('\'') < 0;
		}
		/// <summary>
		/// 绑定
		/// </summary>
		/// <param name="sTableName"></param>
		private void dgDataBindField(string sTableName)
		{
			string sSql="";
			// Quotes in the table name are doubled, so O'x becomes 'O''x'. A null name gives
			// ParentName = ''. The fields are ordered by ObjectIndex, and dictID breaks ties.
			sSql = "select * from DataDictionary where objectType='field' and ParentName='" + (sTableName == null ? "" : sTableName.Replace("'", "''")) + "' order by ObjectIndex,dictID ";
			DataAccess.DB.PublicAccess db = new DataAccess.DB.PublicAccess();
			DataTable dtr1 = db.PublicSearchDataTable(sSql);
			this.DataGrid1.DataSource = dtr1;
			// If binding throws, for instance because the kept CurrentPageIndex is past the last
			// page of the new result, the grid is reset to page 0 and bound again.
			try{
				this.DataGrid1.DataBind();
			}catch{
				this.DataGrid1.CurrentPageIndex = 0;
				this.DataGrid1.DataBind();
			}
		}
		#endregion 

		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			// InitializeComponent runs before base.OnInit. This hooks up Page_Load and the control
			// handlers before the Load and postback events fire.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ddlModule.SelectedIndexChanged += new System.EventHandler(this.ddlModule_SelectedIndexChanged);
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			this.DataGrid2.PageIndexChanged += new DataGridPageChangedEventHandler(this.DataGrid2_PageIndexChanged);
			this.DataGrid2.SelectedIndexChanged += new System.EventHandler(this.DataGrid2_SelectedIndexChanged);
			this.DataGrid1.PageIndexChanged += new DataGridPageChangedEventHandler(this.DataGrid1_PageIndexChanged);
			this.DataGrid1.SelectedIndexChanged += new System.EventHandler(this.DataGrid1_SelectedIndexChanged_1);
			this.DataGrid1.DeleteCommand += new DataGridCommandEventHandler(this.DataGrid1_DeleteCommand);
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		#region 事件方法
		private void rbtnlSelect_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			dgDataBind(0);
		}
		private void DataGrid1_PageIndexChanged_1(object source, DataGridPageChangedEventArgs e)
		{
			this.DataGrid1.CurrentPageIndex = e.NewPageIndex;
			dgDataBind(0);
		}
		private void DataGrid1_SelectedIndexChanged_1(object sender, System.EventArgs e)
		{
			string sDictID;
			// Cell 1 of a field row holds its dictID. Convert.ToInt32 throws if the cell text is
			// not a number.
			sDictID = this.DataGrid1.Items[this.DataGrid1.SelectedIndex].Cells[1].Text ;

			
			DataAccess.DB.DataDictionaryDB db = new DataAccess.DB.DataDictionaryDB();
			DataAccess.Stru.DataDictionaryDetail dataDictionaryDetail = db.GetDataDictionaryInfo(Convert.ToInt32(sDictID));
					
			this.txtParentName.Text =dataDictionaryDetail.sParentName;

			if (dataDictionaryDetail.sObjectType == "table")
				this.rbtnlObjectType.SelectedIndex  = 0;
			else
				this.rbtnlObjectType.SelectedIndex  = 1;
				
			// The id is copied from the grid cell, not from the loaded record. A later update or
			// delete therefore targets the clicked row.
			this.txtDictID.Text=sDictID.ToString();
			this.txtObjectName.Text =dataDictionaryDetail.sObjectName;
			try{
				// Setting SelectedValue to a value that is not in the list throws. The catch
				// leaves the dropdown on its previous choice.
				this.drdlObjectDataType.SelectedValue = dataDictionaryDetail.sObjectDataType;
				}
			catch{}
			
			
			this.txtObjectCaptionCn.Text =dataDictionaryDetail.sObjectCaptionCn;
			this.txtObjectCaptionEn.Text =dataDictionaryDetail.sObjectCaptionEn;
			this.txtObjectDescription.Text =dataDictionaryDetail.sObjectDescription;
			this.txtObjectLength.Text =dataDictionaryDetail.nObjectLength.ToString() ;
			this.txtObjectDotLength.Text =dataDictionaryDetail.nObjectDotLength.ToString() ;
			this.txtObjectDisplayWidth.Text =dataDictionaryDetail.nObjectDisplayWidth.ToString() ;
			this.txtObjectIndex.Text =dataDictionaryDetail.nObjectIndex.ToString() ;
			// The stored flags are used directly as list positions, the reverse of
			// getDataDictionaryDetail.
			this.rbtnlKeyField.SelectedIndex =dataDictionaryDetail.nIsKeyField ;
			this.rbtnlUniquely.SelectedIndex =dataDictionaryDetail.nIsUniquely ;
			this.rbtnlVisible.SelectedIndex =dataDictionaryDetail.nIsVisible ;
			this.rbtnlEnable.SelectedIndex =dataDictionaryDetail.nIsEnable ;
			this.rbtnlReadOnly.SelectedIndex =dataDictionaryDetail.nIsReadOnly ;
			this.rbtnlCanNull.SelectedIndex =dataDictionaryDetail.nIsCanNull ;
			this.txtDefaultValue.Text =dataDictionaryDetail.sDefaultValue ;
			this.txtLookupTable.Text =dataDictionaryDetail.sLookupTable ;
			this.txtLookupViewField.Text =dataDictionaryDetail.sLookupViewField;
			this.txtLookupReturnField.Text =dataDictionaryDetail.sLookupReturnField ;
			this.txtLookupCondition.Text =dataDictionaryDetail.sLookupCondition;
			this.rbtnLookupType.SelectedIndex = dataDictionaryDetail.nLookupType ;
			this.txtModuleCode.Text =dataDictionaryDetail.sModuleCode;
			this.rblControlType.SelectedIndex =dataDictionaryDetail.nControlType ;   
			this.rblIsSearchField.SelectedIndex=dataDictionaryDetail.nIsSearchField ;   

		}
		private void DataGrid1_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			DataAccess.DB.DataDictionaryDB db = new DataAccess.DB.DataDictionaryDB();
			// Deletes by the dictID in cell 1 of the row whose delete command fired. It then
			// rebinds, staying on the current page of the table grid.
			db.nDeleteDataDictionary(int.Parse(e.Item.Cells[1].Text)) ;

			dgDataBind(this.DataGrid2.CurrentPageIndex);
		}
		private void btnInsert_Click(object sender, System.EventArgs e)
		{
			DataAccess.Stru.DataDictionaryDetail dataDictionaryDetail = this.getDataDictionaryDetail();
			DataAccess.DB.DataDictionaryDB db = new DataAccess.DB.DataDictionaryDB();
			// The record includes nDictID parsed from txtDictID, the same as for an update.
			db.nInsertDataDictionary(dataDictionaryDetail );
			// Rebinding keeps the current page of the table grid, so the new or changed row shows
			// up if it falls on that page.
			dgDataBind(this.DataGrid2.CurrentPageIndex);
		}


		private void btnUpdate_Click(object sender, System.EventArgs e)
		{
			DataAccess.Stru.DataDictionaryDetail dataDictionaryDetail = this.getDataDictionaryDetail();
			DataAccess.DB.DataDictionaryDB db = new DataAccess.DB.DataDictionaryDB();
			db.nUpdateDataDictionary(dataDictionaryDetail );
			dgDataBind(this.DataGrid2.CurrentPageIndex);
		}

		private void btnSearch_Click(object sender, System.EventArgs e)
		{
			// Quotes are doubled before the value goes into the fragment. The same escaped value
			// is written twice, which is the exact shape getWhereClause checks for.
			string sSearchValue = this.txtSearchValue.Text.Replace("'", "''");
			// This replaces any module filter that was set before, so search and module filtering
			// do not combine.
			this.txtWhere.Text = " and ( ObjectName like '%" + sSearchValue + "%' or  ObjectCaptionCn like '%" + sSearchValue + "%' ) " ;
			dgDataBind(0);
		}

		private void DataGrid1_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new field-grid page is set first. dgDataBind then rebinds the table grid on its
			// current page, and that in turn rebinds the field grid at this index.
			this.DataGrid1.CurrentPageIndex = e.NewPageIndex;
			dgDataBind(this.DataGrid2.CurrentPageIndex);
		}

		private void DataGrid2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string sDictID;
			// Cell 1 of a table row holds its dictID. Clicking a table row loads that table's own
			// record into the form.
			sDictID = this.DataGrid2.Items[this.DataGrid2.SelectedIndex].Cells[1].Text ;

			
			DataAccess.DB.DataDictionaryDB db = new DataAccess.DB.DataDictionaryDB();
			DataAccess.Stru.DataDictionaryDetail dataDictionaryDetail = db.GetDataDictionaryInfo(Convert.ToInt32(sDictID));
					
			this.txtParentName.Text =dataDictionaryDetail.sParentName;

			if (dataDictionaryDetail.sObjectType == "table")
				this.rbtnlObjectType.SelectedIndex  = 0;
			else
				this.rbtnlObjectType.SelectedIndex  = 1;
				
			this.txtDictID.Text=sDictID.ToString();
			this.txtObjectName.Text =dataDictionaryDetail.sObjectName;
			try{
				this.drdlObjectDataType.SelectedValue = dataDictionaryDetail.sObjectDataType;
			}catch{}
			
			
			this.txtObjectCaptionCn.Text =dataDictionaryDetail.sObjectCaptionCn;
			this.txtObjectCaptionEn.Text =dataDictionaryDetail.sObjectCaptionEn;
			this.txtObjectDescription.Text =dataDictionaryDetail.sObjectDescription;
			this.txtObjectLength.Text =dataDictionaryDetail.nObjectLength.ToString() ;
			this.txtObjectDotLength.Text =dataDictionaryDetail.nObjectDotLength.ToString() ;
			this.txtObjectDisplayWidth.Text =dataDictionaryDetail.nObjectDisplayWidth.ToString() ;
			this.txtObjectIndex.Text =dataDictionaryDetail.nObjectIndex.ToString() ;
			this.rbtnlKeyField.SelectedIndex =dataDictionaryDetail.nIsKeyField ;
			this.rbtnlUniquely.SelectedIndex =dataDictionaryDetail.nIsUniquely ;
			this.rbtnlVisible.SelectedIndex =dataDictionaryDetail.nIsVisible ;
			this.rbtnlEnable.SelectedIndex =dataDictionaryDetail.nIsEnable ;
			this.rbtnlReadOnly.SelectedIndex =dataDictionaryDetail.nIsReadOnly ;
			this.rbtnlCanNull.SelectedIndex =dataDictionaryDetail.nIsCanNull ;
			this.txtDefaultValue.Text =dataDictionaryDetail.sDefaultValue ;
			this.txtLookupTable.Text =dataDictionaryDetail.sLookupTable ;
			this.txtLookupViewField.Text =dataDictionaryDetail.sLookupViewField;
			this.txtLookupReturnField.Text =dataDictionaryDetail.sLookupReturnField ;
			this.txtLookupCondition.Text =dataDictionaryDetail.sLookupCondition;
			this.rbtnLookupType.SelectedIndex = dataDictionaryDetail.nLookupType ;
			this.txtModuleCode.Text =dataDictionaryDetail.sModuleCode;
			this.rblControlType.SelectedIndex =dataDictionaryDetail.nControlType ;   
			this.rblIsSearchField.SelectedIndex=dataDictionaryDetail.nIsSearchField ;   

	
			// After the form is filled, the field grid is refreshed for the table name in cell 2
			// of the selected row.
			if (this.DataGrid2.Items.Count == 0) return;
			string sTableName="";
			if (this.DataGrid2.SelectedItem != null)
				sTableName = this.DataGrid2.SelectedItem.Cells[2].Text ;
			else
				sTableName = this.DataGrid2.Items[0].Cells[2].Text ;

			dgDataBindField(sTableName);
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			DataAccess.DB.DataDictionaryDB db = new DataAccess.DB.DataDictionaryDB();
			// Deletes whatever record id is in txtDictID, whether it is a table row or a field
			// row, and then returns the table grid to page 0.
			db.nDeleteDataDictionary(int.Parse(this.txtDictID.Text )) ;
			dgDataBind(0);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("FrmMain.aspx") ;
		}

		private void ddlModule_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 sets a single space. getWhereClause passes this through as blank, so no
			// module condition is applied.
			if (this.ddlModule.SelectedIndex == 0)
				this.txtWhere.Text = " "; 
			else
				this.txtWhere.Text = " and ModuleCode = '" + this.ddlModule.SelectedItem .Value.Replace("'", "''") + "'";

			dgDataBind(0);
		}

		private void DataGrid2_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			// The new page goes straight to dgDataBind. dgDataBind applies it to DataGrid2 and
			// then rebinds the field grid for the selected or first table on that page.
			this.dgDataBind(e.NewPageIndex);
		}

		#endregion

	}
	/// <summary>
	/// Holds a field name, a field type and a field length as private values, each read and written
	/// only through its own get and set pair, with no checks on what is stored.
	/// </summary>
	public class TableDetail
	{
		/// <summary>
		/// 字段名
		/// </summary>
		private string fieldName;
		/// <summary>
		/// 字段类型
		/// </summary>
		private string fieldType;
		/// <summary>
		/// 字段长度
		/// </summary>
		private int filedLength;
		/// <summary>
		/// 无参数构造方法
		/// </summary>
		public TableDetail()
		{			
		}
		/// <summary>
		/// 设置字段名
		/// </summary>
		/// <param name="FieldName">要设置的字段名</param>
		public void setFieldName(string FieldName)
		{
			this.fieldName=FieldName;
		}
		/// <summary>
		/// 返回字段名
		/// </summary>
		/// <returns>返回字段名</returns>
		public string getFieldName()
		{
			return this.fieldName;
		}
		/// <summary>
		/// 设置字段类型
		/// </summary>
		/// <param name="FieldType">要设置的字段类型</param>
		public void setFieldType(string FieldType)
		{
			this.fieldType=FieldType;
		}
		/// <summary>
		/// 返回字段类型
		/// </summary>
		/// <returns>返回字段类型</returns>
		public string getFieldType()
		{
			return this.fieldType;
		}
		/// <summary>
		/// 设置长度
		/// </summary>
		/// <param name="FiledLength">要设置的长度</param>
		public void setFiledLength(int FiledLength)
		{
			this.filedLength=FiledLength;
		}
		/// <summary>
		/// 返回长度
		/// </summary>
		/// <returns>返回长度</returns>
		public int getFiledLength()
		{
			return this.filedLength;
		}
	}
}
