using System;
using System.Data;

namespace NorviVo
{
	/// <summary>
	/// The orders of the distributed signature folder (VEU) as listed by HVU/HVZ.
	/// </summary>
	public class DataSetSigFolder : DataSet
	{
		public DataSetSigFolder()
		{
			DataSetName = "DataSetSigFolder";
			DataTableOrderList = new DataTableOrderListDataTable();
			Tables.Add(DataTableOrderList);
		}

		internal DataTableOrderListDataTable DataTableOrderList { get; }

		internal class DataTableOrderListDataTable : ClassTypedTable<DataTableOrderListRow>
		{
			internal DataTableOrderListDataTable() : base("DataTableOrderList", string.Empty, b => new DataTableOrderListRow(b),
				"OrderType", typeof(string),
				"Service_ServiceName", typeof(string), "Service_Scope", typeof(string), "Service_ServiceOption", typeof(string),
				"Service_ContainerType", typeof(string), "Service_MsgName", typeof(string), "Service_MsgName_Variant", typeof(string),
				"Service_MsgName_Version", typeof(string), "Service_MsgName_Format", typeof(string),
				"OrderID", typeof(string), "ResponseOrderDataSource", typeof(string), "FileFormat", typeof(string),
				"DataDigestSignatureVersion", typeof(string), "DataDigest", typeof(string), "OrderDataAvailable", typeof(bool),
				"OrderDataSize", typeof(int), "OriginatorInfoPartnerId", typeof(string), "OriginatorInfoUserId", typeof(string),
				"OriginatorInfoName", typeof(string), "OriginatorInfoTimeStamp", typeof(DateTime), "EbicsVersion", typeof(string))
			{
			}

			internal DataTableOrderListRow NewDataTableOrderListRow() => NewTypedRow();

			internal void AddDataTableOrderListRow(DataTableOrderListRow row) => AddTypedRow(row);
		}

		internal class DataTableOrderListRow : ClassTypedRow
		{
			internal DataTableOrderListRow(DataRowBuilder builder) : base(builder) { }
			internal string OrderType { get => Get<string>("OrderType"); set => this["OrderType"] = value; }
			internal string Service_ServiceName { get => Get<string>("Service_ServiceName"); set => this["Service_ServiceName"] = value; }
			internal string Service_Scope { get => Get<string>("Service_Scope"); set => this["Service_Scope"] = value; }
			internal string Service_ServiceOption { get => Get<string>("Service_ServiceOption"); set => this["Service_ServiceOption"] = value; }
			internal string Service_ContainerType { get => Get<string>("Service_ContainerType"); set => this["Service_ContainerType"] = value; }
			internal string Service_MsgName { get => Get<string>("Service_MsgName"); set => this["Service_MsgName"] = value; }
			internal string Service_MsgName_Variant { get => Get<string>("Service_MsgName_Variant"); set => this["Service_MsgName_Variant"] = value; }
			internal string Service_MsgName_Version { get => Get<string>("Service_MsgName_Version"); set => this["Service_MsgName_Version"] = value; }
			internal string Service_MsgName_Format { get => Get<string>("Service_MsgName_Format"); set => this["Service_MsgName_Format"] = value; }
			internal string OrderID { get => Get<string>("OrderID"); set => this["OrderID"] = value; }
			internal string ResponseOrderDataSource { get => Get<string>("ResponseOrderDataSource"); set => this["ResponseOrderDataSource"] = value; }
			internal string FileFormat { get => Get<string>("FileFormat"); set => this["FileFormat"] = value; }
			internal string DataDigestSignatureVersion { get => Get<string>("DataDigestSignatureVersion"); set => this["DataDigestSignatureVersion"] = value; }
			internal string DataDigest { get => Get<string>("DataDigest"); set => this["DataDigest"] = value; }
			internal bool OrderDataAvailable { get => Get<bool>("OrderDataAvailable"); set => this["OrderDataAvailable"] = value; }
			internal int OrderDataSize { get => Get<int>("OrderDataSize"); set => this["OrderDataSize"] = value; }
			internal string OriginatorInfoPartnerId { get => Get<string>("OriginatorInfoPartnerId"); set => this["OriginatorInfoPartnerId"] = value; }
			internal string OriginatorInfoUserId { get => Get<string>("OriginatorInfoUserId"); set => this["OriginatorInfoUserId"] = value; }
			internal string OriginatorInfoName { get => Get<string>("OriginatorInfoName"); set => this["OriginatorInfoName"] = value; }
			internal DateTime OriginatorInfoTimeStamp { get => Get<DateTime>("OriginatorInfoTimeStamp"); set => this["OriginatorInfoTimeStamp"] = value; }
			internal string EbicsVersion { get => Get<string>("EbicsVersion"); set => this["EbicsVersion"] = value; }
			internal void SetFileFormatNull() => SetNull("FileFormat");
			internal void SetService_ServiceNameNull() => SetNull("Service_ServiceName");
			internal void SetService_ScopeNull() => SetNull("Service_Scope");
			internal void SetService_ServiceOptionNull() => SetNull("Service_ServiceOption");
			internal void SetService_ContainerTypeNull() => SetNull("Service_ContainerType");
			internal void SetService_MsgNameNull() => SetNull("Service_MsgName");
			internal void SetService_MsgName_VariantNull() => SetNull("Service_MsgName_Variant");
			internal void SetService_MsgName_VersionNull() => SetNull("Service_MsgName_Version");
			internal void SetService_MsgName_FormatNull() => SetNull("Service_MsgName_Format");
		}
	}
}
