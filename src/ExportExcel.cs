/*
 * Streams tabular data to the browser as a downloadable .xls attachment. The DataTable, DataSet
 * and DataGrid overloads write UTF-16 text with one tab-terminated cell per field. Each of them
 * follows the same order of steps: clear the buffered response, add attachment headers, write a
 * title row offset by tabs, write a header row and data rows, then close the writer and end the
 * response. OutPutExcel instead renders a whole page as GB2312 HTML.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Web2004
{
/// <summary>
/// Summary description for ExportExcel.
/// </summary>
public class ExportExcel
{
	public ExportExcel()
	{
	}

	/// <summary>
	/// Clears the response and sends only the attachment headers for the given filename, then ends
	/// the response, so the download has no body.
	/// </summary>
	private static void downloadExcel(HttpResponse Response, string filename)
	{
		Response.Buffer     = true;
		Response.Expires    = 0;

		Response.Clear();		
		Response.AppendHeader("Content-Disposition","attachment; filename="+filename);
		Response.AppendHeader("content-type","application/vnd.ms-excel");
		Response.AppendHeader("Content-Transfer-Encoding","base64");
		Response.End();
	}

	/************************
	 * This function takes a datatable and generates an excel spreadhsheet from it.
	 * @param HttpResponse Response Must be sent to function so that the header data
	 * is properly written
	 * @param HttpServerUtility Server Must be sent to function so that excel can be
	 * output (utilizing the URL of the page)
	 * @param DataTable Table Input datatable of data to be exported to excel.  If the 
	 * table has a "MyColumnType" column as the last column, that column is left out
	 * of the output
	 * @param string title	name to be used for the spreadsheet column header and also
	 * as the output filename
	 * *********************/
	public static void exportToExcel(HttpResponse Response, HttpServerUtility Server, DataTable table, string title)
	{
		// Buffering must be on so that Clear can discard earlier page output and the headers can
		// still be added before anything is flushed.
		Response.Buffer     = true;
		Response.Expires    = 0;

		Response.Clear();		
		Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls");
		Response.AppendHeader("content-type","application/vnd.ms-excel");
		Response.AppendHeader("Content-Transfer-Encoding","UTF-8");		

		// Only the title written inside the sheet loses its angle brackets; the filename header
		// above already used the raw title.
		title=title.Replace("<"," ");
		title=title.Replace(">"," ");

		string  attetcltmmesg="";
		// Encoding.Unicode is UTF-16 little-endian, and the writer emits its byte order mark
		// before the first row.
		StreamWriter outStrm = new StreamWriter(Response.OutputStream, Encoding.Unicode);

		attetcltmmesg="";
		bool IsPair=false;
		// The table needs at least one column, because with zero columns the index Count-1 is -1
		// and throws.
		if(table.Columns[table.Columns.Count-1].ColumnName.ToLower() == "mycolumntype")
			IsPair=true;

		int realcount = table.Columns.Count;
		if(IsPair)
			realcount--;

		// Tabs are written ahead of the title to push it toward the middle. For example, five data
		// columns plus MyColumnType give Count 6, realcount 5 and pairspaces 2, which yields " \t
		// \tTitle\t".
		int pairspaces = realcount/2;

		for(int i=0;i<pairspaces;i++)
			attetcltmmesg = attetcltmmesg + " " + Convert.ToChar(9);

		attetcltmmesg = attetcltmmesg + title + Convert.ToChar(9);
		outStrm.WriteLine(attetcltmmesg);

		attetcltmmesg="";
		for(int i=0;i<realcount;i++)
			attetcltmmesg= attetcltmmesg + table.Columns[i].ColumnName + Convert.ToChar(9);

		outStrm.WriteLine(attetcltmmesg);
		attetcltmmesg="";
		foreach (DataRow row in table.Rows) 
		{
			for(int i=0;i<realcount;i++)
				attetcltmmesg +=row[i].ToString() + Convert.ToChar(9);
			outStrm.WriteLine(attetcltmmesg);
			attetcltmmesg="";
		}
		// Closing the writer flushes it into Response.OutputStream. This must happen before
		// Response.End, which stops the rest of the request from running.
		outStrm.Close();
		Response.End();
	}

	public static void exportToExcel(HttpResponse Response, HttpServerUtility Server, DataSet ds, string title)
	{
		Response.Buffer     = true;
		Response.Expires    = 0;

		Response.Clear();		
		Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls");
		Response.AppendHeader("content-type","application/vnd.ms-excel");
		Response.AppendHeader("Content-Transfer-Encoding","UTF-8");
		title=title.Replace("<"," ");
		title=title.Replace(">"," ");
		string outputMsg="";
		StreamWriter outStrm = new StreamWriter(Response.OutputStream, Encoding.Unicode);
		outputMsg="";
		// Every table is written in turn into the same sheet, each with its own title and header
		// rows. All columns are written here, with no MyColumnType check.
		foreach (DataTable table in ds.Tables) 
		{

            int spaces = table.Columns.Count;
            int pairspaces = spaces / 2;
            for (int i = 0; i < pairspaces; i++)
                outputMsg = outputMsg + " " + Convert.ToChar(9);
                
			outputMsg= outputMsg + title + Convert.ToChar(9);
			outStrm.WriteLine(outputMsg);

			outputMsg="";
			for(int i=0;i<spaces;i++)
				outputMsg= outputMsg + table.Columns[i].ColumnName + Convert.ToChar(9);

			outStrm.WriteLine(outputMsg);

			outputMsg="";
			foreach (DataRow row in table.Rows) 
			{
				for(int i=0;i<spaces;i++)
					outputMsg +=row[i].ToString() + Convert.ToChar(9);
                outStrm.WriteLine(outputMsg);
				outputMsg="";
			}
			outputMsg+="\r\n\r\n";
		}

		outStrm.Close();
		Response.End();
	}

	public static void exportToExcel(HttpResponse Response, HttpServerUtility Server, DataGrid list, string title)
	{
		Response.Buffer     = true;
		Response.Expires    = 0;

		Response.Clear();		
		Response.AppendHeader("Content-Disposition","attachment; filename="+title+".xls");
		Response.AppendHeader("content-type","application/vnd.ms-excel");
		Response.AppendHeader("Content-Transfer-Encoding","base64");
		string  outputMsg="";
		StreamWriter outStrm = new StreamWriter(Response.OutputStream, Encoding.Unicode);
		outputMsg="";
		// The padding here is tabs alone (""), unlike the space-plus-tab padding in the table
		// overloads.
		int infopairspaces = list.Columns.Count/2;

		for(int i = 0; i < infopairspaces; i++)
			outputMsg = outputMsg + "" + Convert.ToChar(9);
			
		outputMsg = outputMsg + title + Convert.ToChar(9);
		outStrm.WriteLine(outputMsg);
		
		outputMsg = "";

		// Hidden grid columns are left out of the header, so the header lines up with the visible
		// cells written below.
		foreach (DataGridColumn column in list.Columns) 
		{
            if (column.Visible)
                outputMsg=outputMsg+column.HeaderText+Convert.ToChar(9);
		}
		outStrm.WriteLine(outputMsg);
		outputMsg="";
		string templete="";
		int indexOfColumn=0;
		// Only the items of the grid's current page or binding are walked, because the data comes
		// from the rendered item list and not from a data source.
		foreach (DataGridItem listItem in list.Items) 
		{
			if (listItem.Visible) {
				indexOfColumn=0;

			
				foreach (TableCell cell in listItem.Cells) {

					// Cells are paired with grid columns by position; cells beyond the declared
					// columns (such as automatically generated ones) are always written.
					if(indexOfColumn >= list.Columns.Count || list.Columns[indexOfColumn].Visible){
						
						// Cell text holds HTML, so non-breaking space entities are turned back
						// into plain spaces.
						templete=cell.Text.Replace("&nbsp;"," ");
						if(templete.Trim().Length==0){//对Linkbutton进行处理
							// A blank cell is assumed to hold a LinkButton as its first control.
							// If the cast fails or the cell has no controls, the exception is
							// swallowed and the blank text is kept.
							try{
								templete = ((LinkButton)cell.Controls[0]).Text.Replace("&nbsp;"," ");
							}
							catch{
							}
						}
                          outputMsg=outputMsg+templete+Convert.ToChar(9);
					}
					 indexOfColumn=indexOfColumn+1;
					
				}
			}

            outStrm.WriteLine(outputMsg);


			outputMsg="";
		}

		outStrm.Close();
		Response.End();
    }
    ///<summary>
    ///多张表格导出到表格
    /// </summary>
    /// <param name="Response"></param>
    /// <param name="Server"></param>
    /// <param name="list"></param>
    /// <param name="title"></param>
    public static void exportToExcel(HttpResponse Response, HttpServerUtility Server, DataGrid[] list, string title,string ProjectName,string Date,string ListMaker,string ListDate)
    {
        Response.Buffer     = true;
        Response.Expires    = 0;

        Response.Clear();        
        Response.AppendHeader("Content-Disposition","attachment; filename=" + title + ".xls");
        Response.AppendHeader("content-type","application/vnd.ms-excel");
        Response.AppendHeader("Content-Transfer-Encoding","base64");
        string  outputMsg="";
        StreamWriter outStrm = new StreamWriter(Response.OutputStream, Encoding.Unicode);
        outputMsg="";
        // Each grid gets its own block of title row, header row and data rows. Unlike the
        // single-grid overload, this one writes all columns and cells whatever their visibility.
        for (int a = 0; a < list.Length; a++)
        {
            int infopairspaces = list[a].Columns.Count/2;
            
            for(int i = 0; i < infopairspaces; i++)
                outputMsg = outputMsg + "" + Convert.ToChar(9);
                
            outputMsg = outputMsg + title + Convert.ToChar(9);
            outStrm.WriteLine(outputMsg);
            outputMsg = "";
            foreach (DataGridColumn column in list[a].Columns)
            {
                outputMsg=outputMsg+column.HeaderText+Convert.ToChar(9);
            }
            outStrm.WriteLine(outputMsg);
            outputMsg="";
            foreach (DataGridItem listItem in list[a].Items)
            {
                foreach (TableCell cell in listItem.Cells)
                {
                    outputMsg = outputMsg + cell.Text.Replace("&nbsp;", " ") + Convert.ToChar(9);
                }
                outStrm.WriteLine(outputMsg);
                outputMsg="";
            }
        }
        outStrm.Close();
        Response.End();
    }
   
	/// <summary>
	/// Renders the entire page, not a single grid, into an HTML string and sends it as CBFX.xls in
	/// the GB2312 encoding.
	/// </summary>
	public static void OutPutExcel(HttpResponse Response,Page Page,int nZT)
	{
		Response.Clear();
		Response.Buffer = true;
		Response.Charset = "GB2312";   
		Response.AppendHeader("Content-Disposition","attachment;filename=CBFX.xls");
		Response.ContentEncoding=System.Text.Encoding.GetEncoding("GB2312");
		Response.ContentType = "application/ms-excel";
		Page.EnableViewState = false;
		System.IO.StringWriter objSW = new System.IO.StringWriter();
		HtmlTextWriter objHtmlTW = new HtmlTextWriter(objSW);
		// Rendering into a StringWriter captures the page's markup so that it can be converted
		// before it is written to the response.
		Page.RenderControl(objHtmlTW);
		Int32 lcid = System.Globalization.CultureInfo.CurrentCulture.LCID; 
		// When nZT is 1, the markup is converted with StrConv to Traditional Chinese using the
		// current culture's LCID. Any other value writes the markup unchanged.
		if(nZT == 1)
			Response.Write(Microsoft.VisualBasic.Strings.StrConv(objSW.ToString(),Microsoft.VisualBasic.VbStrConv.TraditionalChinese,lcid));
		else
			Response.Write(objSW.ToString());
		Response.End();
	}
}
}
