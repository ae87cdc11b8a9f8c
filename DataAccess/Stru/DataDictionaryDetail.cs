/*
 * Holds one data dictionary entry as public fields with no behaviour; strings start empty, not
 * null, and dtSystemdate starts at DateTime.MinValue.
 */
using System;

namespace DataAccess.Stru
{
	/// <summary>A row of DataDictionary: a table (sObjectType 'table') or one of its fields ('field', sParentName the table).</summary>
	public class DataDictionaryDetail
	{
		public int nDictID;
		public string sParentName = "";
		public string sObjectType = "";
		public string sObjectName = "";
		public string sObjectDataType = "";
		public string sObjectCaptionCn = "";
		public string sObjectCaptionEn = "";
		public string sObjectDescription = "";
		public int nObjectLength;
		public int nObjectDotLength;
		public int nObjectDisplayWidth;
		public int nObjectIndex;
		/// <summary>
		/// These nIs flags are plain ints, not bools, so the class itself does not limit them to 0
		/// or 1.
		/// </summary>
		public int nIsKeyField;
		public int nIsUniquely;
		public int nIsVisible;
		public int nIsEnable;
		public int nIsReadOnly;
		public int nIsCanNull;
		public string sDefaultValue = "";
		/// <summary>
		/// The four sLookup fields and nLookupType sit side by side with no check here that they
		/// agree.
		/// </summary>
		public string sLookupTable = "";
		public string sLookupViewField = "";
		public string sLookupReturnField = "";
		public string sLookupCondition = "";
		public int nLookupType;
		public string sModuleCode = "";
		public DateTime dtSystemdate;
		public int nIsSearchField;
		public int nControlType;
	}
}
