/*
 * Gathers helpers that ASP.NET Web Forms pages call for browser-side window actions,
 * configuration, display formatting and lookup lists. Window and message helpers either write
 * inline script straight into the response or register a startup script under a key the caller
 * gives, and the record-opening helpers build a query-string URL and pass it to the centered
 * five-argument OpenNewForm. Configuration reads and writes go through GetConfigSet,
 * ModifyConfigSet and InsertConfigSet, which each load the XML file fresh from a path mapped
 * against the current request, so they need a live HttpContext. Lookup helpers build SQL text, run
 * it through PublicAccess, and then either bind the resulting DataTable to a DropDownList or
 * return the first row's trimmed code.
 */
using System;
using System.Collections.Generic;

using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataAccess.Stru;
using System.Security.Cryptography;
using Microsoft.Web.UI.WebControls;
using DataAccess.DB;
namespace Web2004
{
    /// <summary>
    /// Holds no state used by the shown methods, so a new instance can be made wherever one is
    /// needed; GetMember is the one static member.
    /// </summary>
    public class MainProc
    {
        protected Microsoft.Web.UI.WebControls.TreeNode CurNode = null;   // 建立结点集合

        //..........................构造
        public MainProc()
        {
        }

        // 更换窗口标题
        public void ReSetFormCaption(Page page, string NewCaption)
        {
            // 更换窗口标题
            page.Response.Write("<script language=javascript>" +
                                "top.document.title='" + NewCaption + "';" +
                            "</script>");
        }

        // 检查系统Session
        public void CheckSystemSession(Page page)
        {
            // A missing user id and a stored id of "0" both count as no login.
            if (page.Session["CurUserID"] == null || page.Session["CurUserID"].ToString() == "0")
            {// 检查是否有失效的Session，
                // 如果有
                // 清空目前所有的Session，
                // 到登录界面重新登录
                page.Session.Clear();
                // Response.Redirect ends the current response by default, so page code after this
                // call does not run when the session check fails.
                this.OpenForm(page, "Admin\\SystemLogin.aspx");
            }
        }

        // 获取调试信息
        public bool IsDebug()
        {
            // GetConfigSet returns null for a missing key, so debugging is off unless DebugLevel
            // is present and exactly "1".
            return GetApplicationConfigSet("DebugLevel") == "1";
        }

        // URL编码
        public string EncodeUnicode(string OldValue)
        {// URL编码
            return System.Web.HttpUtility.UrlEncodeUnicode(OldValue);
        }

        // 打开一个窗口
        public void OpenForm(Page page, string FromName)
        {// 打开一个窗口
            // Redirect without a second argument ends the response, so any caller code after
            // OpenForm, Refresh or ShowWorking is skipped.
            page.Response.Redirect(FromName);
        }

        // 打开一个新窗口
        public void OpenNewForm(Page page, string Code, string Url, int Width, int Height)
        {// 打开一个新窗口
            // 保持窗口居中
            string sScript = "<script>window.open('" + Url + "','" + Code + "', 'width=" + Width.ToString() + ",height=" +
                            Height.ToString() + ",left='+(Math.ceil((window.screen.width- " + Width.ToString() + ")/2)-2)+',top='+(Math.ceil((window.screen.height-" + Height.ToString() + ")/2)-50)+',fullscreen=0, toolbar=0, location=0, directories=0, status=0, menubar=0, scrollbars=0, resizable=0')</script>";
            // The script computes a centered position in the browser: for a 700 by 500 window on a
            // 1920 by 1080 screen, left = ceil((1920-700)/2)-2 = 608 and top =
            // ceil((1080-500)/2)-50 = 240. Code is both the window name and the startup-script
            // key, and within one request a second registration under the same key is ignored.
            page.RegisterStartupScript(Code, sScript);
        }

        // 打开一个新窗口(是否带滚动条)
        public void OpenNewForm(Page page, string Code, string Url, bool scrollbars,int Width, int Height)
        {// 打开一个新窗口
            // 保持窗口居中
            string sScript = "<script>window.open('" + Url + "','" + Code + "', 'width=" + Width.ToString() + ",height=" +
                            Height.ToString() + ",left='+(Math.ceil((window.screen.width- " + Width.ToString() + ")/2)-2)+',top='+(Math.ceil((window.screen.height-" + Height.ToString() + ")/2)-50)+',fullscreen=0, toolbar=0, location=0, directories=0, status=0, menubar=0, scrollbars="
                            ;
            // The flag only chooses whether the appended setting is 1 or 0; the rest of the
            // feature string matches the other centered overload.
            if (scrollbars)
                sScript += "scrollbars=1,";
            else
                sScript += "scrollbars=0,";
            sScript += " resizable=0')</script>";

            page.RegisterStartupScript(Code, sScript);
        }

        // 打开一个新窗口
        public void OpenNewForm(Page page, string Code, string Url, int Width, int Height, int Top, int Left)
        {// 打开一个新窗口
            // The window name passed to window.open is empty, so every call opens a separate
            // window; Code serves only as the script key. Top and Left are absolute, not centered.
            page.RegisterStartupScript(Code, "<script>if(window.open('" + Url + "','','toolbar=no,menubar=no,top=" + Top.ToString() + ",left=" + Left.ToString() + ",width=" + Width
                + ",height=" + Height.ToString() + "')){}</script>");

        }

        // 打开一个最大尺寸的新窗口
        public void OpenNewMaxForm(Page page, string Code, string Url)
        {// 打开一个最大尺寸的新窗口
            // Size comes from the client screen: on 1920 by 1080 the window is 1910 by 1024 at the
            // top-left corner, with scrollbars on.
            string sScript = "<script>window.open('" + Url + "','" + Code + "', 'width='+(Math.ceil(window.screen.width-10))+',height='+(Math.ceil(window.screen.height- 56))+',left=0,top=0,fullscreen=0, toolbar=0, location=0, directories=0, status=0, menubar=0, scrollbars=1, resizable=0')</script>";
            page.RegisterStartupScript(Code, sScript);
        }

        // 打开一个全屏窗口
        public void OpenNewFullForm(Page page, string Code, string Url)
        {// 打开一个全屏窗口
            // Like the positioned overload, this passes an empty window name, so repeated calls do
            // not reuse one window.
            page.RegisterStartupScript(Code, "<script>if(window.open('" + Url + "','','fullscreen=yes,scroll=yes,toolbar=no,menubar=no')){}</script>");
        }

        // 打开一个新窗口
        public void OpenNewFormByLoading(Page page, string Code, string Url, int Width, int Height)
        {//
            // The target URL is appended raw as the Url query value of the loading page, which
            // then receives it in the centered window of the given size.
            OpenNewForm(page, Code, "/Admin/Loading.aspx?Url=" + Url, Width, Height);
        }

        // 关闭窗口
        public void Close(Page page)
        {// 关闭窗口
            // Clears opener before close() so the script does not depend on which window opened
            // this one.
            page.Response.Write("<script>window.opener=null;window.close()</script>");
        }

        // 关闭窗口并且刷新父窗口
        public void CloseAndRefreshParentFrom(Page page)
        {// 
            // Assigning the opener's current href back to itself reloads the opener before this
            // window closes.
            page.Response.Write("<script>opener.location.href=opener.location.href;opener=null;window.close()</script>");
        }

        // 刷新窗口
        public void Refresh(Page page)
        {// 刷新窗口
            // Redirects to the full current URL, query string included, so the page comes back as
            // a fresh GET rather than a repost.
            page.Response.Redirect(page.Request.Url.ToString());
        }

        // 显示消息提示
        public void ShowMessage(Page page, string MessageString)
        {// 显示消息提示
            // The message is placed as written inside a single-quoted script string.
            page.Response.Write("<script language='javascript'>alert('" + MessageString + "');</script>");
        }

        // 获取Web.config中配置节的值
        public string GetWebConfigString(string StringKey)
        {
            // AppSettings returns null for an absent key, so ToString throws
            // NullReferenceException here instead of returning null.
            return System.Configuration.ConfigurationSettings.AppSettings[StringKey].ToString();
        }

        // 装入功能窗口
        public void LoadFunctionForm(Page page, string FormPathName, string FunctionCode)
        {// 装入功能窗口
            // An empty code falls back to "Function" so the script always gets a key; the form
            // opens in the frame or window named MainFrame.
            if (FunctionCode == "")
                FunctionCode = "Function";
            page.RegisterStartupScript(FunctionCode, "<script>if(window.open('" + FormPathName + "','MainFrame','')){}</script>");
        }

        // 装入功能窗口
        public void LoadFunctionForm(Page page, string FormPathName, string FunctionCode, string FrameName)
        {// 装入功能窗口
            if (FunctionCode == "")
                FunctionCode = "Function";
            // Same as the other overload, but the caller picks the target frame name.
            page.RegisterStartupScript(FunctionCode, "<script>if(window.open('" + FormPathName + "','" + FrameName + "','')){}</script>");
        }

        // 获取一个对象的成员
        public object myGetMember(object pTopObject, string pObjPath, object[] Index)
        {// 获取一个对象的成员
            // Instance wrapper so callers holding a MainProc can reach the static GetMember.
            return GetMember(pTopObject, pObjPath, Index);
        }
        /// <summary>
        /// Walks a dot-separated path of fields and properties from pTopObject through reflection,
        /// ignoring case and visibility, and returns the last value reached or null.
        /// </summary>
        public static object GetMember(object pTopObject, string pObjPath, object[] Index)
        {// 获取一个对象的成员
            string[] ObjArray;
            string CurName = "";
            object CurObject = null;
            Type CurType = null;
            int i;
            try
            {
                // Empty segments are skipped, so "A..B" behaves like "A.B" and an empty path
                // returns null.
                ObjArray = pObjPath.Split('.');
                for (i = 0; i < ObjArray.Length; i++)
                {
                    if (ObjArray[i].Equals(""))
                    {
                        continue;
                    }
                    // The walk is seeded only when segment 0 is non-empty; with a leading dot, as
                    // in ".A", CurType stays null and the else branch returns null.
                    if (i == 0)
                    {
                        CurObject = pTopObject;
                        CurType = pTopObject.GetType();
                    }
                    CurName = ObjArray[i];
                    if (CurType != null)
                    {
                        // Index goes to every step, not only the last, so a non-null Index is used
                        // for each member lookup along the path. For "Owner.Name" the first call
                        // reads Owner from pTopObject and the second reads Name from that result.
                        CurObject = CurType.InvokeMember(CurName, System.Reflection.BindingFlags.IgnoreCase |
                                   System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static |
                                   System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                                   System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty, null, CurObject, Index);
                        // If a step yields null, CurType keeps the previous type and the next step
                        // is tried against a null target; any exception this or another step
                        // throws is caught below.
                        if (CurObject != null)
                            CurType = CurObject.GetType();
                    }
                    else
                    {
                        CurObject = null;
                        break;
                    }
                }
                return CurObject;
            }
            catch (Exception e)
            {
                // Errors go only to the console and the caller sees null, the same result as a
                // path that legitimately ends in null.
                string OutputInfo = string.Format("获取{0}的成员:{1}时发生错误:\n{2}", pObjPath, CurName, e.Message);
                System.Console.WriteLine(OutputInfo);
                return null;
            }
        }

        // 默认的控件名字
        public string CreateDefaultControlName(string FieldName, string ControlType)
        {// 默认的控件名字
            string TempName = "";
            // "1" gives "chk", "2" gives "ddl" and every other value, null included, gives "txt":
            // field "sName" with type "2" becomes "ddlsName".
            switch (ControlType)
            {
                case "1":
                    TempName = "chk";
                    break;
                case "2":
                    TempName = "ddl";
                    break;
                default:
                    TempName = "txt";
                    break;
            }
            return TempName + FieldName;
        }

        // 创建有关数据变更操作日志的详细数据
        public string CreateDataOperatorLogDataDetial(DataRow dr)
        {
            // Builds one line per column of the row in the form "[Type]Name:Value; " followed by
            // CRLF, in column order.
            string FieldName = "";
            string FieldType = "";
            string FieldValue = "";
            string LogInfo = "";
            for (int i = 0; i < dr.Table.Columns.Count; i++)
            {
                FieldName = dr.Table.Columns[i].ColumnName;
                FieldType = dr.Table.Columns[i].DataType.ToString();
                // Drops the first seven characters, the "System." prefix of built-in type names,
                // so System.Int32 logs as "Int32"; a type outside that namespace loses seven
                // characters of its own name.
                FieldType = FieldType.Remove(0, 7);
                // A DBNull value converts to an empty string, so nulls log as "Name:".
                FieldValue = dr[FieldName].ToString();
                LogInfo = LogInfo + "[" + FieldType + "]" + FieldName + ":" + FieldValue + "; \r\n";
            }
            return LogInfo;
        }




        // 获取全局应用程序配置集合的内容
        public string GetApplicationConfigSet(string strKey)
        {
            // All application settings are kept in the appSettings section of
            // /Admin/Application.Config, not in Web.config.
            return GetConfigSet("/Admin/Application.Config", strKey);
        }



        // 获取全局应用程序配置集合的内容
        public string GetApplicationConfigSet(string strKey, string DefaultValue)
        {
            string strValue = GetConfigSet("/Admin/Application.Config", strKey);
            // On the first read of a missing key the default is written to the file and returned,
            // so later reads without a default see it too.
            if (strValue == null)
            {
                InsertConfigSet("/Admin/Application.Config", strKey, DefaultValue);
                return DefaultValue;
            }
            else
                return strValue;
        }

        // 修改全局应用程序配置集合的内容
        public void ModifyApplicationConfigSet(string strKey, string strValue)
        {
            ModifyConfigSet("/Admin/Application.Config", strKey, strValue);
        }

        // 获取配置集合的内容
        public string GetConfigSet(string ConfigFileName, string strKey)
        {
            // The key is substituted for ? to form the XPath, so key "DebugLevel" selects
            // /configuration/appSettings/add[@key='DebugLevel'].
            string matchString = "/configuration/appSettings/add[@key='?']";

            System.Xml.XmlDocument oXmlDoc = new System.Xml.XmlDocument();
            // A null resolver keeps the XML loader from fetching any external DTD or entity the
            // file refers to.
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(System.Web.HttpContext.Current.Server.MapPath(ConfigFileName));

            // SelectSingleNode returns the first matching add element, so if a key appears twice
            // only the first value is read.
            System.Xml.XmlNode oXmlNode = oXmlDoc.SelectSingleNode((matchString.Replace("?", strKey)));
            if (oXmlNode == null)
                return null;

            // An add element that has a key but no value attribute throws here.
            string strValue = oXmlNode.Attributes["value"].InnerText.ToString();
            return strValue;
        }

        // 更改配置集合的内容
        public void ModifyConfigSet(string ConfigFileName, string strKey, string strValue)
        {
            string matchString = "/configuration/appSettings/add[@key='?']";

            System.Xml.XmlDocument oXmlDoc = new System.Xml.XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(System.Web.HttpContext.Current.Server.MapPath(ConfigFileName));

            System.Xml.XmlNode oXmlNode = oXmlDoc.SelectSingleNode((matchString.Replace("?", strKey)));
            // A missing key is delegated to InsertConfigSet, which loads and saves the file on its
            // own, so this path reads the file twice.
            if (oXmlNode == null)
                InsertConfigSet(ConfigFileName, strKey, strValue);
            else
            {
                oXmlNode.Attributes["value"].InnerText = strValue;
                // Each change is saved straight to disk; concurrent requests each load, modify and
                // save the whole file independently.
                oXmlDoc.Save(System.Web.HttpContext.Current.Server.MapPath(ConfigFileName));
            }
        }

        // 插入配置集合的内容
        public void InsertConfigSet(string ConfigFileName, string strKey, string strValue)
        {
            // Appends a new add element under appSettings without checking for an existing key, so
            // inserting a key that already exists adds a second entry.
            string matchString = "/configuration/appSettings";

            System.Xml.XmlDocument oXmlDoc = new System.Xml.XmlDocument();
            oXmlDoc.XmlResolver = null;
            oXmlDoc.Load(System.Web.HttpContext.Current.Server.MapPath(ConfigFileName));

            System.Xml.XmlNode oXmlNode = oXmlDoc.SelectSingleNode((matchString));

            System.Xml.XmlNode oNewNode = oXmlDoc.CreateNode(System.Xml.XmlNodeType.Element, "add", "");
            System.Xml.XmlAttribute oKeyAttr = oXmlDoc.CreateAttribute("key");
            oKeyAttr.Value = strKey;
            System.Xml.XmlAttribute oValueAttr = oXmlDoc.CreateAttribute("value");
            oValueAttr.Value = strValue;
            oNewNode.Attributes.Append(oKeyAttr);
            oNewNode.Attributes.Append(oValueAttr);
            // If the file has no appSettings element, oXmlNode is null and this throws before
            // anything is saved.
            oXmlNode.AppendChild(oNewNode);
            oXmlDoc.Save(System.Web.HttpContext.Current.Server.MapPath(ConfigFileName));
        }

        // 显示正在工作中
        public void ShowWorking(Page page)
        {
            // The target page comes from the WorkingForm setting; if that key is absent, Redirect
            // receives null.
            this.OpenForm(page, this.GetApplicationConfigSet("WorkingForm"));
        }

        // 检查数据表单的类型
        public bool CheckListItemType(DataGridItemEventArgs e)
        {
            // True only for data rows (normal, alternating and selected), so header, footer, pager
            // and edit rows are left out.
            return ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem) || e.Item.ItemType == ListItemType.SelectedItem);
        }

        // 获取控件的显示格式
        public string GetFormatString(string DataType)
        {
            // Maps a SQL type name to a String.Format pattern; matching is case-sensitive and
            // unknown types get an empty pattern.
            switch (DataType)
            {
                case "datetime":
                    return "{0:yyyy-MM-dd}";
                case "smalldatetime":
                    // hh is the 12-hour clock, so 14:30 shows as "02:30".
                    return "{0:hh:mm}";

                case "float":
                case "decimal":
                case "money":
                    // "n2" uses the current culture's separators: 1234.5 shows as "1,234.50" under
                    // en-US.
                    return "{0:n2}";
                case "bit":
                case "int":
                default:
                    return "";
            }

        }


        // ............Web控件
        // 创建一个空行
        public TableRow CreateEmptyRow(int RowHeight)
        {// 创建一个空行
            TableRow TR = new TableRow();
            TableCell TC = new TableCell();
            // Unit(int) is in pixels.
            TC.Height = new System.Web.UI.WebControls.Unit(RowHeight);
            TR.Cells.Add(TC);
            return TR;
        }

        // 创建一个空列
        public TableCell CreateEmptyCell(int CellWidth)
        {// 创建一个空列
            TableCell TC = new TableCell();
            // -1 means leave the width unset; any other value, including 0, becomes a pixel width,
            // and the height is always 5 pixels.
            if (CellWidth != -1)
                TC.Width = new System.Web.UI.WebControls.Unit(CellWidth);
            TC.Height = new System.Web.UI.WebControls.Unit(5);
            return TC;
        }
        /////////////////////////////////////////////////////////////////
        // 将字符转换为布尔
        public bool GetBoolByString(string strBool)
        {
            bool bResult = false;
            // Matching is case-insensitive; anything not listed, including the empty string, is
            // false, and a null argument throws at ToLower.
            switch (strBool.ToLower())
            {
                case ("0"):
                case ("n"):
                case ("false"):
                case (""):
                    bResult = false;
                    break;
                case ("1"):
                case ("y"):
                case ("true"):
                    bResult = true;
                    break;
                default:
                    bResult = false;
                    break;
            }
            return bResult;
        }


        // 将字符布尔转换为整型
        public int GetintBoolByString(string strBool)
        {
            int nResult = -1;
            // Unlike GetBoolByString this is three-valued: 1 for "1"/"y"/"true", 0 for
            // "0"/"n"/"false", and -1 for empty or unrecognised text; null throws.
            switch (strBool.ToLower())
            {
                case ("0"):
                case ("n"):
                case ("false"):
                    nResult = 0;
                    break;
                case ("1"):
                case ("y"):
                case ("true"):
                    nResult = 1;
                    break;
                case (""):
                default:
                    nResult = -1;
                    break;
            }
            return nResult;
        }


        // 根据状态，获取编辑模式
        public int GetEditModeByStatus(string Status)
        {
            int nEditMode = -1;
            // Matching is case-sensitive: "Edit" gives 1 while "edit" gives -1.
            switch (Status)
            {
                case ("Select"):
                    nEditMode = 0;
                    break;
                case ("Edit"):
                    nEditMode = 1;
                    break;
                case ("Add"):
                    nEditMode = 2;
                    break;
                default:
                    nEditMode = -1;
                    break;
            }
            return nEditMode;
        }


        // 刷新父窗口
        public void RefreshParentFrom(Page page)
        {// 刷新窗口
            // Reloads the parent frame by assigning its own href back to it, then sets opener to
            // that parent.
            page.Response.Write("<script>window.parent.location.href=window.parent.location.href;opener=window.parent;</script>");
        }

        // 打开数据表详细界面
        public void OpenDetailData(Page page, string sTableName, int nID)
        {
            // Each record-opening helper below follows this pattern: a page path plus its key, a
            // 700 by 500 centered window, and a window name that also serves as the script key, so
            // reopening the same kind of record reuses its window.
            string strUrl = "../Dict/wFmDataDetail.aspx?sTableName=" + sTableName + "&nID=" + nID.ToString();
            this.OpenNewForm(page, sTableName, strUrl, 700, 500);
        }
        // 打开采购单收货明细表详细界面
        public void OpenCGDSHMX(Page page, int nID)
        {
            string strUrl = "../Dict/wFmCGDSHMX.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "CGDSHMX", strUrl, 700, 500);
        }
        // 打开采购单应付账款表详细界面
        public void OpenCGDYFZK(Page page, int nID)
        {
            string strUrl = "../Dict/wFmCGDYFZK.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "CGDYFZK", strUrl, 700, 500);
        }
        // 打开订单应收账款表详细界面
        public void OpenDDYSZK(Page page, int nID)
        {
            string strUrl = "../Dict/wFmDDYSZK.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "DDYSZK", strUrl, 700, 500);
        }
        // 打开订单收货明细表详细界面
        public void OpenDDSHMX(Page page, int nID)
        {
            string strUrl = "../Dict/wFmDDSHMX.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "DDSHMX", strUrl, 700, 500);
        }
        // 打开订单收货明细表详细界面
        public void OpenDDFPMX(Page page, int nID)
        {
            string strUrl = "../Dict/wFmDDFPMX.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "DDFPMX", strUrl, 700, 500);
        }

        // 打开工作单引料单详细界面
        public void OpenGZDYLXX(Page page, int nID)
        {
            string strUrl = "../Dict/wFmGZDYLXX.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "GZDYLXX", strUrl, 700, 500);
        }

        // 打开MPS详细界面
        public void OpenMPSData(Page page, int nID)
        {
            string strUrl = "../Dict/wFmMPSData.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "MPSData", strUrl, 700, 500);
        }

        // 打开工作单详细界面
        public void OpenGZDData(Page page, int nID)
        {
            string strUrl = "../Dict/wFmGZDData.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "GZDData", strUrl, 700, 500);
        }
        // 打开订单修订单详细界面
        public void OpenDDXXDYData(Page page, int nID)
        {
            string strUrl = "../Dict/wFmDDXXDYData.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "DDXXDYData", strUrl, 700, 500);
        }

        // 打开库存调整详细界面
        public void OpenKStockAdjuest(Page page, int nID)
        {
            string strUrl = "../st/KStockAdjuest.aspx?nID=" + nID.ToString();
            this.OpenNewForm(page, "KStockAdjuest", strUrl, 700, 500);
        }

        // 打开采购单明细表列表界面
        public void OpenCGDMXLB(Page page, string sYCLBH)
        {
            // The string key travels as the nID query parameter as written; a null value throws at
            // ToString.
            string strUrl = "../Dict/wFmCGDMXLB.aspx?nID=" + sYCLBH.ToString();
            this.OpenNewForm(page, "CGDMXLB", strUrl, 700, 500);
        }
        // 打开原料标准清单明细表列表界面
        public void OpenYLBJQD(Page page, string sYCLBH)
        {
            string strUrl = "../Dict/wFmYLBJQD.aspx?nID=" + sYCLBH.ToString();
            this.OpenNewForm(page, "YLBJQD", strUrl, 700, 500);
        }
        // 产品原料信息
        public void OpenCPYLXXData(Page page, string sCPBH, int nSCSL)
        {
            // UrlEncode leaves apostrophes as they are, so they are turned into %27 to keep the
            // value from ending the single-quoted URL inside window.open.
            string strUrl = "../Dict/wFmCPYLXX.aspx?sCPBH=" + System.Web.HttpUtility.UrlEncode(sCPBH).Replace("'", "%27") + "&nSCSL=" + nSCSL.ToString();
            this.OpenNewForm(page, "CPYLXXData", strUrl, 760, 500);
        }
        // 物料需求准备
        public void OpenWLXQZBData(Page page, string sYLBH, string sYLJC)
        {
            string strUrl = "../Dict/wFmWLXQZB.aspx?sYLBH=" + System.Web.HttpUtility.UrlEncode(sYLBH).Replace("'", "%27") + "&sYLJC=" + System.Web.HttpUtility.UrlEncode(sYLJC).Replace("'", "%27");
            this.OpenNewForm(page, "CPYLXXData", strUrl, 760, 500);
        }

        // 根据数据字典绑定下拉列表框
        public void myBindDropDownList(DropDownList dll, string sTableName, string sFieldName)
        {
            DataAccess.Stru.DataDictionaryDetail objInfo;
            DataTable dtObj = new DataTable();
            string sSqlCommand;
            // Looks up which table, display field, return field and condition the data dictionary
            // gives for this table and field.
            objInfo = new DataAccess.DB.DataDictionaryDB().GetDataDictionaryInfo(sTableName, sFieldName);
            // The lookup condition is appended as written, so it may hold a where or order clause.
            // rtrim removes trailing padding so list values match trimmed codes; the alias keeps
            // the column name usable as DataValueField.
            sSqlCommand = "select rtrim(" + objInfo.sLookupReturnField + ") as " + objInfo.sLookupReturnField +
                ","
                    + objInfo.sLookupViewField + " from " + objInfo.sLookupTable + "  " + objInfo.sLookupCondition;

            if (sSqlCommand.IndexOf("order") == 0)
                sSqlCommand += " order by " + objInfo.sLookupReturnField;
            dtObj = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSqlCommand);
            // Existing items are cleared first, so the list holds only the rows from this query.
            dll.Items.Clear();
            dll.DataTextField = objInfo.sLookupViewField;
            dll.DataValueField = objInfo.sLookupReturnField;
            dll.DataSource = dtObj;
            dll.DataBind();
        }

        // 根据数据字典绑定下拉列表框
        public void myBindDropDownList(DropDownList dll, string sTableName, string sViewFieldName, string sResultFieldName, string sWhere)
        {
            DataTable dtObj = new DataTable();
            string sSqlCommand;
            // Builds the same query shape from the caller's names; sWhere is appended as written
            // and may be empty.
            sSqlCommand = "select rtrim(" + sResultFieldName + ") as " + sResultFieldName +
                ","
                    + sViewFieldName + " from " + sTableName + "  " + sWhere;

            if (sSqlCommand.IndexOf("order") == 0)
                sSqlCommand += " order by " + sResultFieldName;
            dtObj = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSqlCommand);
            dll.Items.Clear();
            dll.DataTextField = sViewFieldName;
            dll.DataValueField = sResultFieldName;
            dll.DataSource = dtObj;
            dll.DataBind();
        }

        // 绑定部门
        public void DeptBind(DropDownList dll, int nCompanyID, string sAnd)
        {//绑定部门

            string SqlCommandString;
            DataTable objDeptTable = new DataTable();

            SqlCommandString = "   select DeptCode ,DeptName from  A_Dept   ";

            // 绑定部门的选择
            if (nCompanyID > -1)
                SqlCommandString += " where ( 0=" + nCompanyID.ToString() + " or  nFGSID = " + nCompanyID.ToString() + ") " + sAnd;
            else
                SqlCommandString += " where 1=1 " + sAnd;

            objDeptTable = new DataAccess.DB.PublicAccess().PublicSearchDataTable(SqlCommandString);

            //绑定部门
            dll.Items.Clear();
            dll.DataTextField = "DeptName";
            dll.DataValueField = "DeptCode";
            dll.DataSource = objDeptTable;
            dll.DataBind();
        }

        // 绑定部门
        public void DeptBindForID(DropDownList dll, int nCompanyID, string sAnd)
        {//绑定部门

            string SqlCommandString;
            DataTable objDeptTable = new DataTable();

            SqlCommandString = "   select DeptID ,DeptName from  A_Dept   ";

            // 绑定部门的选择
            if (nCompanyID > -1)
                SqlCommandString += " where nFGSID = " + nCompanyID.ToString() + " " + sAnd;
            else
                SqlCommandString += " where 1=1 " + sAnd;

            objDeptTable = new DataAccess.DB.PublicAccess().PublicSearchDataTable(SqlCommandString);

            //绑定部门
            dll.Items.Clear();
            dll.DataTextField = "DeptName";
            dll.DataValueField = "DeptID";
            dll.DataSource = objDeptTable;
            dll.DataBind();
        }

        // 获取原料配部件的编码
        public string sGetYLZHCBH()
        {
            // Returns the trimmed sHCBH of the first row where nHCLB is 1, or "" when none exists;
            // with no order by, which of several matches comes first is left to the database.
            string SqlCommand = "select sHCBH, sHCMC from stHCDA where nHCLB = 1";
            DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(SqlCommand);
            if (dt.Rows.Count > 0)
                return dt.Rows[0]["sHCBH"].ToString().Trim();
            else
                return "";
        }


        // 获取成品装货仓的编码
        public string sGetCPZHCBH()
        {
            // Same as sGetYLZHCBH but filters on nHCLB = 3.
            string SqlCommand = "select sHCBH, sHCMC from stHCDA where nHCLB = 3";
            DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(SqlCommand);
            if (dt.Rows.Count > 0)
                return dt.Rows[0]["sHCBH"].ToString().Trim();
            else
                return "";
        }



        // 获取半成品仓的编码
        public string sGetBMCXQC(string sBMBH)
        {
            // Null becomes an empty string and each apostrophe is doubled, so the value stays
            // inside the SQL string literal.
            string SqlCommand = "select sHCBH, sHCMC from stHCDA where nHCLB = 2 and sSSBMBH ='" + (sBMBH == null ? "" : sBMBH.Replace("'", "''")) + "'";

            DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(SqlCommand);
            if (dt.Rows.Count > 0)
                return dt.Rows[0]["sHCBH"].ToString().Trim();
            else
                return "";
        }

        // 获取本位币
        public string sGetBWB()
        {
            string SqlCommand = " select sBZDM, sBZMC from acBZ where dlDBHL = 1  ";
            DataTable dt = new DataAccess.DB.PublicAccess().PublicSearchDataTable(SqlCommand);
            // "HKD" is returned when no row in acBZ has dlDBHL = 1.
            string sBZMC = "HKD";
            if (dt.Rows.Count > 0)
                sBZMC = dt.Rows[0]["sBZDM"].ToString().Trim();
            return sBZMC;
        }

        // 根据配置信息表绑定下拉列表框
        public void myBindDropDownList(DropDownList dll, int nCSLB, int nBindLB)
        {
            DataTable dtObj = new DataTable();
            string sSqlCommand;
            // Reads the code and text pairs of one nCSLB group, trimmed.
            sSqlCommand = "select rtrim(nCSZSZ) as nCSZSZ , rtrim(sCSZFZ) as sCSZFZ from syxtcsb where nCSLB=" + nCSLB.ToString() + "  order by nCSZSZ";
            dtObj = new DataAccess.DB.PublicAccess().PublicSearchDataTable(sSqlCommand);
            dll.Items.Clear();

            // nBindLB=0是绑定编码
            if (nBindLB == 0)
            {
                dll.DataTextField = "sCSZFZ";
                dll.DataValueField = "nCSZSZ";
            }
            // nBindLB=1是绑定直接绑定为值
            else
            {
                dll.DataTextField = "sCSZFZ";
                dll.DataValueField = "sCSZFZ";
            }

            dll.DataSource = dtObj;
            dll.DataBind();
        }

        // 打开产品结构图片
        public void OpenCPJGT(System.Web.HttpResponse res, string sFileName)
        {
            //打开客户端上机
            if (sFileName.Trim().Length == 0)
                res.Write("<script language=javascript>alert('未上传结构图');</script>");
            else
            {
                string StringToSend = "<script language='JavaScript'>";
                // The file opens straight from the IMAGES folder in the window named report, so
                // later calls reuse that window.
                StringToSend += "\twindow.open ('../IMAGES/" + sFileName + "', 'report') </script>";
                res.Write(StringToSend);
            }
        }

        // 打开产品结构图片
        public void OpenCPJGT(System.Web.HttpResponse res, int nBOMZDID)
        {
            // Looks up the record by nBOMZDID and takes its sCPJGT file name; the blank check
            // below then decides between the alert and the viewer.
            string sFileName = new DataAccess.DB.BomHeaderDatabase().GetteBOMZBInfo(nBOMZDID).sCPJGT;
            //打开客户端上机
            if (sFileName.Trim().Length == 0)
                res.Write("<script language=javascript>alert('未上传结构图');</script>");
            else
            {
                // The name is passed unencoded as the sFileName query value of ImageView.aspx,
                // which opens in the shared report window.
                string sUrl = "?sFileName=" + sFileName;

                string StringToSend = "<script language='JavaScript'>";
                StringToSend += "\twindow.open ('../Include/ImageView.aspx" + sUrl + "', 'report') </script>";
                res.Write(StringToSend);
            }
        }
        	
    }

}
