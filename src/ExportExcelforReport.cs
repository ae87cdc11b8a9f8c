/*
 * Sends database rows to the browser as a tab-separated text download with an .xls name, so a
 * spreadsheet program opens it as a sheet. exportToExcelforCPCBFX loads one fixed table by query,
 * and exportToExcel writes every table of a DataSet it is given. Both clear the response and set
 * download headers, then write a title line pushed right by blank cells, a line of column names
 * and one line per data row. At the end both close the writer and end the response.
 */
using System;
using System.IO;
using System.Web;
using System.Data;

namespace Web2004
{
	/// <summary>
	/// Summary description for ExportExcel.
	/// </summary>
	public class ExportExcelforReport
	{
		public ExportExcelforReport()
		{
		}
		public static void exportToExcelforCPCBFX(HttpResponse Response,HttpServerUtility  Server,string title)
		{
			DataTable dt =null ;
			string sql="select * from smCPBJ01 where nCPBJID = 8226 ";
			DataAccess.DB.PublicAccess myPA = new DataAccess.DB.PublicAccess();
			dt = myPA.PublicSearchDataTable(sql);
			Response.Buffer = true;
			Response.Expires = 0;
			Response.Clear();
			Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls");
			Response.AppendHeader("content-type","application/vnd.ms-excel");
			Response.AppendHeader("Content-Transfer-Encoding","UTF-8");
			title =title.Replace ("<"," ");
			title = title.Replace (">"," ");

			// The text is written as UTF-16 (Encoding.Unicode), whatever the encoding header says.
			StreamWriter mysw = new StreamWriter(Response.OutputStream, System.Text.Encoding.Unicode);
			string myOut;
			myOut = "";
			bool containMyType=false;
			// A last column named mycolumntype, in any letter case, is left out of the export. A
			// table with no columns makes Columns[-1] throw here.
			if( dt.Columns[dt.Columns.Count-1].ColumnName.ToLower() == "mycolumntype")
				//有最后一多余列：此列不属于报表格式
				containMyType=true;
			int colsCount = dt.Columns.Count;
			if(containMyType)
				colsCount = colsCount-1;
			// This centres the title roughly. With 7 columns, one of them mycolumntype, there are
			// 6 report columns, so titleBeginCol is 3 and three " \t" cells come before the title.
			int titleBeginCol = colsCount / 2;

			int i =0 ;
			//title
			for(i=0;i<titleBeginCol;i++)
				myOut = myOut + " " + System.Convert.ToChar(9);
			myOut =myOut+ title + System.Convert.ToChar(9);
			mysw.WriteLine(myOut);

			mysw.WriteLine("");
			mysw.WriteLine("");

			//columns				
			myOut = "";
			
			for(i=0;i<colsCount;i++)
			{
				myOut = myOut + dt.Columns[i].ColumnName + System.Convert.ToChar(9);
			}
			mysw.WriteLine(myOut);


			//rows	
			myOut="";

			foreach(DataRow row in dt.Rows)
			{
				for(i=0;i<colsCount;i++)
				{
					myOut = myOut + row[i].ToString() + System.Convert.ToChar(9) ;
				}
				mysw.WriteLine(myOut);
				myOut="";
			}
			mysw.Close();
			// Ending the response stops the page, so no page markup follows the file.
			Response.End();

		}

		public static void exportToExcel(HttpResponse Response,HttpServerUtility  Server,DataSet ds,string  title)
		{
			Response.Buffer = true;
			Response.Expires = 0;
			Response.Clear();
			Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls");
			Response.AppendHeader("content-type","application/vnd.ms-excel");
			Response.AppendHeader("Content-Transfer-Encoding","UTF-8");
			title =title.Replace ("<"," ");
			title = title.Replace (">"," ");

			StreamWriter mysw = new StreamWriter(Response.OutputStream, System.Text.Encoding.Unicode);
			string myOut;
			myOut = "";

			foreach(DataTable dt in ds.Tables)
			{
				int colsCount = dt.Columns.Count;
				int titleBeginCol = colsCount / 2;

				int i =0 ;
				//title
				for(i=0;i<titleBeginCol;i++)
					myOut = myOut + " " + System.Convert.ToChar(9);
				myOut =myOut+ title + System.Convert.ToChar(9);
				mysw.WriteLine(myOut);

				//columns				
				myOut = "";
			
				for(i=0;i<colsCount;i++)
				{
					myOut = myOut + dt.Columns[i].ColumnName + System.Convert.ToChar(9);
				}
				mysw.WriteLine(myOut);


				//rows	
				myOut="";

				foreach(DataRow row in dt.Rows)
				{
					for(i=0;i<colsCount;i++)
					{
						myOut = myOut + row[i].ToString() + System.Convert.ToChar(9) ;
					}
					mysw.WriteLine(myOut);
					myOut="";
				}
				// These line breaks are not written here. myOut carries them into the next table's
				// title line, which leaves blank lines between tables.
				myOut = myOut + "\r\n\r\n";
			}
			mysw.Close();
			Response.End();
		}
	}
}
