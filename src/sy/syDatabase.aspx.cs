/*
 * Lets an operator empty and shrink the current database's transaction log from a web page. On
 * first load, Page_Load sets a browser confirm prompt on both buttons in English or Chinese, then
 * applies the page language text. btnDeleteLog_Click truncates the log, looks up the log file's
 * logical name, shrinks that file and reports completion.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;
using DataAccess ;
using DataAccess.DB ;

namespace Web2004.sy {
    public class syDatabase : PageBase {
        protected System.Web.UI.WebControls.Button btnDeleteLog;
        protected System.Web.UI.WebControls.Button btrnDatabaseBackup;
        protected System.Web.UI.WebControls.TextBox txtPath;
        protected System.Web.UI.WebControls.Label Label1;

        private void Page_Load(object sender, System.EventArgs e) {
            if (!this.IsPostBack) {
                // A missing or non-numeric LangaueVer setting makes this line throw. A value of 2
                // selects the English prompts; any other number selects the Chinese ones.
                int LangaueVer = int.Parse(ConfigurationSettings.AppSettings["LangaueVer"].ToString());
                if (LangaueVer == 2) {
                    // The client handler returns the confirm result, so choosing Cancel stops the
                    // postback and the server click handler does not run.
                    btrnDatabaseBackup.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                    btnDeleteLog.Attributes["OnClick"] = "javascript:return confirm('Are you sure ？');";
                } else {
                    btrnDatabaseBackup.Attributes["OnClick"] = "javascript:return confirm('确认开始备份？');";
                    btnDeleteLog.Attributes["OnClick"] = "javascript:return confirm('确认清除日志？');";
                }

                LanguageChange objProcess = new LanguageChange();
                objProcess.WriteControlText(this);
                objProcess.ReadControlText(this);
            }
        }

        override protected void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }
        
        private void InitializeComponent() {    
            this.btnDeleteLog.Click += new System.EventHandler(this.btnDeleteLog_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        private void btnDeleteLog_Click(object sender, System.EventArgs e) {
            PublicAccess objPA = new PublicAccess() ;
            string ss = objPA.GetDatabaseName() ;
            // BACKUP LOG ... WITH NO_LOG discards the inactive log records without writing a
            // backup, which frees log space for the shrink that follows.
            string sqltext =  "Backup log " + ss + " with  no_log " ;
            objPA.SQLExecute(sqltext) ;

            // Only the first returned file whose physical name contains "ldf" is used, so with
            // several log files just one of them is shrunk.
            sqltext =  "  select name from sysfiles1 where filename like '%ldf%' " ;
            DataTable dt = objPA.PublicSearchDataTable(sqltext);
            if (dt.Rows.Count > 0 )
            {
                string sFilename = dt.Rows[0]["name"].ToString().Trim();
                // DBCC SHRINKFILE takes the logical name from the name column and a target size of
                // 1 MB.
                sqltext = " Dbcc shrinkfile (" + sFilename + ",1)  "; 
                objPA.SQLExecute(sqltext) ;
            }
            // The message is shown even when no log file row was found and nothing was shrunk.
            new MainProc().ShowMessage(this,"数据库日志已清空！");
        }
    }
}
