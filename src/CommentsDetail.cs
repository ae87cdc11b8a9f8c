/*
 * Builds two comment fragments for generated source: a block header from a DetailFileHead and a
 * one-line field comment. Each setter stores text that the matching getter returns, so a getter
 * called before its setter returns null.
 */
namespace Web2004
{
	/// <summary>
	/// CommentsDetail 的摘要说明。
	/// </summary>
	public class CommentsDetail
	{
		private string CommentsHead;
		private string CommentsField;
		public CommentsDetail()
		{
		}

		public string getCommentsHead()
		{
			return CommentsHead;
		}
		public void setCommentsHead(DetailFileHead detailFileHead)
		{
			string commentsDefine="";
			commentsDefine="/*******************************************************************************************************\n"+"*    Program ID："+detailFileHead.getProgramID()+"\n"+"*    Functions:\n";
			int i;
			// The loop stops at Length-1, so the last Functions entry is not written: three
			// entries give two lines. A null Functions array throws here.
			for(i=0;i<detailFileHead.getFunctions().Length-1;i++)
				commentsDefine+="*                "+detailFileHead.getFunctions()[i]+"\n";
			commentsDefine+="*    Modification Log:\n*                "+detailFileHead.getModificationLog()+"\n";
			// Padding the date to 12 and the author to 27 characters lines the values up under the
			// DATE, AUTHOR and DESCRIPTION headings.
			commentsDefine+="*    DATE        AUTHOR                     DESCRIPTION\n*    "+detailFileHead.getDATE().ToShortDateString().PadRight(12,' ')+detailFileHead.getAuthor().PadRight(27,' ')+detailFileHead.getDescription()+"\n";
			commentsDefine+="********************************************************************************************************/\n";
			CommentsHead=commentsDefine;
		}
	
		public string getCommentsField()
		{
			return CommentsField;
		}
		public void setCommentsField(string fieldDescription)
		{
			CommentsField="\t\t/*** "+fieldDescription+"   */";
		}
	}
}
