using System;

namespace Web2004
{
	/// <summary>
	/// DetailFileHead 的摘要说明。
	/// </summary>
	public class DetailFileHead
	{
		
		/// <summary>
		/// Header data read by CommentsDetail.setCommentsHead. That method needs Functions and
		/// Author set before it runs.
		/// </summary>
		private String ProgramID;	//功能编码
		private String[] Functions;	//实现功能
		private String ModificationLog;	//修改历史信息
		/// <summary>
		/// If never set, DATE stays DateTime.MinValue and that date prints in the header.
		/// </summary>
		private DateTime DATE;	//实现或修改日期
		private String Author;	//作者
		private String Description;	//功能描述
		public DetailFileHead()
		{
		}

		/// <summary>
		/// 功能编码
		/// </summary>
		public String getProgramID() 
		{
			return this.ProgramID;
		}
		/// <summary>
		/// 功能编码
		/// </summary>
		public void setProgramID(String ProgramID) 
		{
			this.ProgramID = ProgramID;
		}
		/// <summary>
		/// 实现功能
		/// </summary>
		public String[] getFunctions() 
		{
			// Returns the stored array itself, so a caller's changes to it show through here.
			return this.Functions;
		}
		/// <summary>
		/// 实现功能
		/// </summary>
		public void setFunctions(String[] Functions) 
		{
			this.Functions = Functions;
		}
		/// <summary>
		/// 修改历史信息
		/// </summary>
		public String getModificationLog() 
		{
			return this.ModificationLog;
		}
		/// <summary>
		/// 修改历史信息
		/// </summary>
		public void setModificationLog(String ModificationLog) 
		{
			this.ModificationLog = ModificationLog;
		}
		/// <summary>
		/// 实现或修改日期
		/// </summary>
		public DateTime getDATE() 
		{
			return this.DATE;
		}
		/// <summary>
		/// 实现或修改日期
		/// </summary>
		public void setDATE(DateTime DATE) 
		{
			this.DATE = DATE;
		}
		/// <summary>
		/// 作者
		/// </summary>
		public String getAuthor() 
		{
			return this.Author;
		}
		/// <summary>
		/// 作者
		/// </summary>
		public void setAuthor(String Author) 
		{
			this.Author = Author;
		}
		/// <summary>
		/// 功能描述
		/// </summary>
		public String getDescription() 
		{
			return this.Description;
		}
		/// <summary>
		/// 功能描述
		/// </summary>
		public void setDescription(String Description) 
		{
			this.Description = Description;
		}
	}
}
