/*
 * Validation helpers that report whether a string parses as an int, a DateTime or a float, or fits
 * a length limit, plus a lookup that turns an error number into its stored description.
 */
using System;

namespace Web2004
{
	/// <summary>
	///CheckData 的摘要说明。
	/// </summary>
	/// 
	public class CheckData
	{
		public CheckData()
		{
			
		}

		//判断字符串是否为整数
		public bool IfStrToInt(string strValue)
		{
			int i;
			bool b = true;
			try
			{
				i=int.Parse(strValue);
			}
			catch
			{
				b=false;
			}
			return b;
		}

		//判断字符串长度是否不大于某整数
		public bool IfAllowStrLength(string strValue, int lengthValue)
		{
			// A null string throws here, while the parse checks catch every exception, so null
			// makes them return false.
			if (strValue.Length <= lengthValue)
				return true;
			else
				return false;
		}

		//判断是否为日期
		public bool IfStrtoDateTime(string strValue)
		{
			bool b = true;
			try
			{
				DateTime dt=DateTime.Parse(strValue);
			}
			catch
			{
				b=false;
			}
			return b;
		}	

		//判断字符串是否为数字
		public bool IfStrToDecimal(string strValue)
		{
			float i;
			bool b = true;
			try
			{
				i=float.Parse(strValue);
			}
			catch
			{
				b=false;
			}
			return b;
		}

		//返回错误描述
		public static string nErrorNoToErrorString(int nErrorNo)
		{
			string sMsgInfo;
			try
			{
				DataAccess.Stru.ErrorInformationsDetail d;
				DataAccess.DB.ErrorInformationsDB db;
				db=new DataAccess.DB.ErrorInformationsDB();
				d=db.GetErrorInformationsInfo(nErrorNo);
				sMsgInfo=d.sErrorDescription;
			}
			catch
			{
				// Any exception from the lookup yields this message with the number appended.
				sMsgInfo="未知错误，代号："+nErrorNo.ToString()+"   ";
			}
			return sMsgInfo;
		}
	}
}
