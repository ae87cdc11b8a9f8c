/*
 * Plain holder of an operator's ids and code; nothing in the class fills or checks them.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>The signed-on operator of a page (PageBase).</summary>
	public class OperatorDetail
	{
		public int nCompanyID;
		public int nOperatorID;
		public int nProjectID;
		public string sOperatorCode = "";
		/// <summary>
		/// dtOperatorDate has no initializer, so it reads DateTime.MinValue until assigned.
		/// </summary>
		public DateTime dtOperatorDate;
		public int nModuleID;
		public int nRoleID;
		public int nSystemOperateID;
		public string sUserName = "";
	}
}
