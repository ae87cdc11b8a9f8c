/*
 * Swaps the texts of Label, Button, LinkButton and CheckBox controls and DataGrid column headers
 * using a text file for each page, kept in the folder named by the RootLocaPath setting. The
 * LangaueVer setting picks the mode. At 3, WriteControlText walks the page and appends one line
 * per control not yet in the file, in the form [Type][UniqueID][Text]. Below 3, ReadControlText
 * reads the file and sets control texts from it. The hashtable is filled only in collecting mode,
 * where it lets already recorded controls be skipped.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Collections;

namespace Web2004
{
	/// <summary>
	///用于通过语言文件对aspx文件进行切换
	///用法：同Page的_load事件中加入：LanguageChange MyLa=new LanguageChange();MyLa.WriteControlText(this);
	/// </summary>
	public class LanguageChange
	{
		/// <summary>
		/// 存储aspx文件中全部Label控件ID和Text
		/// </summary>
		private Hashtable myHT;
		public LanguageChange()
		{
		}

		/// <param name="Sender">Page对象（在收集数据的时候=this）</param>
		//在Page_Load事件当中使用(首次加载，收集数据)
		public void WriteControlText(System.Web.UI.Page Sender)
		{
			// A missing or non-numeric LangaueVer throws here.
			int nLangaueVer=int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString());
			if(nLangaueVer!=3) return;
			myHT=new Hashtable();
            // Removes the last five characters of the runtime page class name, so a compiled class
            // homepage_aspx gives homepage.txt. A name shorter than five characters throws.
            string sFileName=Sender.GetType().Name.Substring(0,Sender.GetType().Name.Length-5);
			sFileName=sFileName+".txt";
			string sFilePath = "";
            try   
            {
                sFilePath =System.Configuration.ConfigurationSettings.AppSettings["RootLocaPath"];
            }
            catch (Exception ex)
            {
                sFilePath = "";
                return;
            }
			sFilePath=sFilePath+"\\"+sFileName;
            if (System.IO.File.Exists(sFilePath))
                ReadFileDataToHashTable(sFilePath);		//先读取已设的语言文本
			FindControl(Sender,sFileName);					//再抓取页面数据，写入语言设置文件
		}

		//在Page_Load事件当中使用(更新标签)
		public void ReadControlText(System.Web.UI.Page Sender)
		{
			int nLangaueVer=int.Parse(System.Configuration.ConfigurationSettings.AppSettings["LangaueVer"].ToString());
			// Applying texts runs only for LangaueVer values below 3, so it never runs in the same
			// mode as collecting.
			if(nLangaueVer>=3) return;
			
			string sFileName=Sender.GetType().Name.Substring(0,Sender.GetType().Name.Length-5);
			sFileName=sFileName+".txt";
			string sFilePath = "";
            try   
            {
                sFilePath =System.Configuration.ConfigurationSettings.AppSettings["RootLocaPath"];
            }
            catch (Exception ex)
            {
                sFilePath = "";
                return;
            }
			sFilePath=sFilePath+"\\"+sFileName;
            if (!System.IO.File.Exists(sFilePath))
                return;
			ReadFile(Sender,sFilePath,nLangaueVer);			//读取语言文本，并替换控件值
		}
		//检测是否找到语言文件目录，如找不到，则自动建立语言文件
        private void WriteFile(string tempStr, string FileName)
        {
            string LocalPath;
            try
            {
                LocalPath = System.Configuration.ConfigurationSettings.AppSettings["RootLocaPath"];
            }
            catch (Exception ex)
            {
                LocalPath = "";
                return;
            }
            if (!System.IO.Directory.Exists(LocalPath))
                System.IO.Directory.CreateDirectory(LocalPath);
            LocalPath = LocalPath + "\\" + FileName;
            // Opens the file in append mode, creating it if needed. Even an empty string opens and
            // closes the file, so every page visited in collecting mode gets a file.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(LocalPath, true);
            if (tempStr != "")
                sw.WriteLine(tempStr);
            sw.Close();
        }
		//格式化输出项目的名称和值
		private string FormatLabel(System.Web.UI.Control Sender)
		{
			string returnStr="";
			string tempID="";
			// Matches the exact runtime type name, so subclasses of these controls fall to default
			// and produce nothing.
			switch(Sender.GetType().ToString())
			{
				case "System.Web.UI.WebControls.Label":
					returnStr=returnStr+"[Label]["+((System.Web.UI.WebControls.Label) Sender).UniqueID+"]["+((System.Web.UI.WebControls.Label) Sender).Text+"]";
					tempID= ((System.Web.UI.WebControls.Label) Sender).UniqueID;
					break;
				case "System.Web.UI.WebControls.Button":
					returnStr=returnStr+"[Button]["+((System.Web.UI.WebControls.Button) Sender).UniqueID+"]["+((System.Web.UI.WebControls.Button) Sender).Text+"]";
					tempID= ((System.Web.UI.WebControls.Button) Sender).UniqueID;
					break;
				case "System.Web.UI.WebControls.LinkButton":
					returnStr=returnStr+"[LinkButton]["+((System.Web.UI.WebControls.LinkButton) Sender).UniqueID+"]["+((System.Web.UI.WebControls.LinkButton) Sender).Text+"]";
					tempID= ((System.Web.UI.WebControls.LinkButton) Sender).UniqueID;
					break;
				case "System.Web.UI.WebControls.CheckBox":
					returnStr=returnStr+"[CheckBox]["+((System.Web.UI.WebControls.CheckBox) Sender).UniqueID+"]["+((System.Web.UI.WebControls.CheckBox) Sender).Text+"]";
					tempID= ((System.Web.UI.WebControls.CheckBox) Sender).UniqueID;
					break;
				case "System.Web.UI.WebControls.DataGrid":
					if(((System.Web.UI.WebControls.DataGrid) Sender).Columns.Count ==0)
						return returnStr;
					returnStr=returnStr+"[DataGrid]["+((System.Web.UI.WebControls.DataGrid) Sender).UniqueID+"]";
					// DataGrid header texts are joined with commas inside one bracket.
					returnStr=returnStr+"["+((System.Web.UI.WebControls.DataGrid) Sender).Columns[0].HeaderText;
					for(int i=1;i<((System.Web.UI.WebControls.DataGrid) Sender).Columns.Count;i++)
						returnStr=returnStr+","+((System.Web.UI.WebControls.DataGrid) Sender).Columns[i].HeaderText;
					returnStr=returnStr+"]";
					tempID= ((System.Web.UI.WebControls.DataGrid) Sender).UniqueID;
					break;
				default :
					break;
			}
			// Blanks the line if the control ID is already found in the file. Controls of other
			// types keep an empty tempID, and their output is empty anyway.
			if(checkHashTable(tempID))
				returnStr="";
			return returnStr;
		}

		//对Page_Load中的Page.Controls进行循环分析
		private void FindControl(System.Web.UI.Control Sender,string sFileName)
		{
			for(int i=0;i<Sender.Controls.Count;i++)
			{
				// Only leaf controls are written. A control with children is searched but never
				// written itself, so a DataGrid that already has child rows is skipped.
				if(Sender.Controls[i].Controls.Count > 0){
					FindControl(Sender.Controls[i],sFileName);
				}
				else{
					WriteFile(FormatLabel(Sender.Controls[i]),sFileName);
				}
			}
		}

		//取得文件中的名称和文字
		private void ReadFile(System.Web.UI.Control Sender,string sFileName,int nType)
		{
			string tempStr="";
			string sControlType="";
			string sControlID="";
			string tempFileName="";

			System.IO.StreamReader objReader=new StreamReader(sFileName,System.Text.Encoding.UTF8);
            objReader.BaseStream.Seek(0, SeekOrigin.Begin);
			while (objReader.Peek() >-1)
			{
				tempStr=objReader.ReadLine();
				sControlID="";
				tempFileName="";
				try{
					// This parses one line. For "[Label][Form1:lblName][Name][Nom]", the first
					// step drops "[Label]". sControlType becomes "Form1:lblName", sControlID
					// becomes "Name" and tempFileName becomes "Nom". Each substring relies on "["
					// being the first character. If a line has fewer fields, the thrown exception
					// is swallowed and the later fields keep their previous values.
					tempStr=tempStr.Substring(tempStr.IndexOf("]")+1,tempStr.Length-tempStr.IndexOf("]")-1);
					sControlType=tempStr.Substring(tempStr.IndexOf("[")+1,tempStr.IndexOf("]")-1);
					tempStr=tempStr.Substring(tempStr.IndexOf("]")+1,tempStr.Length-tempStr.IndexOf("]")-1);
					sControlID=tempStr.Substring(tempStr.IndexOf("[")+1,tempStr.IndexOf("]")-1);
					tempStr=tempStr.Substring(tempStr.IndexOf("]")+1,tempStr.Length-tempStr.IndexOf("]")-1);
					tempFileName=tempStr.Substring(tempStr.IndexOf("[")+1,tempStr.IndexOf("]")-1);
				}
				catch
				{}
				tempStr="";
				// Mode 1 uses the third bracketed field as the new text, and mode 2 uses the
				// fourth. Both look up the control by the second field, its UniqueID.
				if(nType==1)
					ReplaceControl(Sender,sControlType,sControlID);
				if(nType==2)
					ReplaceControl(Sender,sControlType,tempFileName);
			}
			objReader.Close();
		}

		//替换控件中的值
		private void ReplaceControl(System.Web.UI.Control Sender,string sTempID,string sText)
		{
			// An empty or blank text leaves the control unchanged.
			if(sText.Trim().Length==0)
				return;
			System.Web.UI.Control tempControl =null;
			tempControl=MyFindControl(Sender,sTempID);
			if(tempControl==null)
				return;
			switch(tempControl.GetType().ToString())
			{
				case "System.Web.UI.WebControls.Label":
					((System.Web.UI.WebControls.Label) tempControl).Text=sText;
					break;
				case "System.Web.UI.WebControls.Button":
					((System.Web.UI.WebControls.Button) tempControl).Text=sText;
					break;
				case "System.Web.UI.WebControls.LinkButton":
					((System.Web.UI.WebControls.LinkButton) tempControl).Text=sText;
					break;
				case "System.Web.UI.WebControls.CheckBox":
					((System.Web.UI.WebControls.CheckBox) tempControl).Text=sText;
					break;
				case "System.Web.UI.WebControls.DataGrid":
					if(((System.Web.UI.WebControls.DataGrid) tempControl).Columns.Count ==0)
						return;
					DataGridText((System.Web.UI.WebControls.DataGrid) tempControl,sText);
					break;
				default :
					break;
			}
		}

		//换成现在用的找控件的办法（原来的无法找到首级控件下的Form下的控件）
		private System.Web.UI.Control MyFindControl(System.Web.UI.Control Sender,string controlID)
		{
			System.Web.UI.Control tempControl =null;
			string tempID=controlID;
			// Keeps only the part after the last colon, so "Form1:lblName" becomes "lblName" for
			// FindControl.
			while(tempID.IndexOf(":")>0)
			{
				tempID=tempID.Substring(tempID.IndexOf(":")+1,tempID.Length-1-tempID.IndexOf(":"));
			}
			tempControl=Sender.FindControl(tempID);
			// A match by the short ID counts only if its full UniqueID equals the requested one,
			// ignoring case.
			if(tempControl !=null)
				if(tempControl.UniqueID.ToLower()!=controlID.ToLower())
					tempControl=null;
			if( tempControl==null)
			{
				//继续往下走
				for(int i=0;i<Sender.Controls.Count;i++)
				{
					if(Sender.Controls[i].Controls.Count > 0){
						if(tempControl == null)
							tempControl=MyFindControl(Sender.Controls[i],controlID);
						if(tempControl !=null)
							if(tempControl.UniqueID.ToLower() ==controlID.ToLower())
							{
								break;
							}
							else
								tempControl=null;
					}
				}
			}
			return tempControl;
		}

		//特殊处理DataGrid
		private void DataGridText(System.Web.UI.WebControls.DataGrid tempDataGrid,string sText)
		{
			int i;
			// The added comma ends the last segment too. "A,B" gives headers A and B. If there are
			// more columns than segments, IndexOf returns -1 and Substring throws. The throw is
			// caught, so the remaining headers keep their texts.
			sText=sText+",";
			string tempStr;
			for( i=0;i<tempDataGrid.Columns.Count;i++)
			{			
				try{
					tempStr=sText.Substring(0,sText.IndexOf(","));
					sText=sText.Substring(sText.IndexOf(",")+1,sText.Length-sText.IndexOf(",")-1);
					tempDataGrid.Columns[i].HeaderText=tempStr;
				}
				catch
				{
				}
			}
		}
		//将文件中的数据读取至Hashtable中
		private void ReadFileDataToHashTable(string sFileName)
		{
			string tempStr="";
			int Key=0 ;
			// The file is read here as gb2312, while StreamWriter appends in its default encoding
			// and ReadFile reads UTF-8.
			System.IO.StreamReader objReader=new StreamReader(sFileName,System.Text.Encoding.GetEncoding("gb2312"));
            objReader.BaseStream.Seek(0, SeekOrigin.Begin);
			while (objReader.Peek() >-1)
			{
				tempStr=objReader.ReadLine();
				// Keys are line numbers counted from 0, and each value is the whole line.
				myHT.Add(Key,tempStr);
				Key++;
				tempStr="";
			}
			objReader.Close();
		}
		//判断记录是否已经存在于文件中
		private bool checkHashTable(string sUniqueID)
		{
			string sTemp="";
			IDictionaryEnumerator tempEnumerator =myHT.GetEnumerator();
			while(tempEnumerator.MoveNext())
			{
				sTemp=(string)tempEnumerator.Value;
				// The check is a substring test at a position above 0. A line holding a longer ID
				// that contains this one also counts as a match.
				if(sTemp.IndexOf(sUniqueID)>0)
					return true;
			}
			return false;
		}
	}
}
