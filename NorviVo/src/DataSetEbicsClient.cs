using System.Data;

namespace NorviVo
{
	/// <summary>
	/// The EBICS institutes known to the client (DataTableEbicsHosts) and the order types each host
	/// offers (EbicsServerIndividualSessionInfo), filled from Vorlagen.EbicsClientInstanceData.
	/// </summary>
	internal class DataSetEbicsClient : DataSet
	{
		internal DataSetEbicsClient()
		{
			DataSetName = "DataSetEbicsClient";
			DataTableEbicsHosts = new DataTableEbicsHostsDataTable();
			EbicsServerIndividualSessionInfo = new EbicsServerIndividualSessionInfoDataTable();
			Tables.Add(DataTableEbicsHosts);
			Tables.Add(EbicsServerIndividualSessionInfo);
		}

		internal DataTableEbicsHostsDataTable DataTableEbicsHosts { get; }

		internal EbicsServerIndividualSessionInfoDataTable EbicsServerIndividualSessionInfo { get; }

		internal class DataTableEbicsHostsDataTable : ClassTypedTable<DataTableEbicsHostsRow>
		{
			internal DataTableEbicsHostsDataTable() : base("DataTableEbicsHosts", string.Empty, b => new DataTableEbicsHostsRow(b),
				"Id", typeof(string), "Prpty_Iid", typeof(string), "EbicsHostId", typeof(string))
			{
			}
		}

		internal class DataTableEbicsHostsRow : ClassTypedRow
		{
			internal DataTableEbicsHostsRow(DataRowBuilder builder) : base(builder) { }
			internal string Id { get => Get<string>("Id"); set => this["Id"] = value; }
			internal string Prpty_Iid { get => Get<string>("Prpty_Iid"); set => this["Prpty_Iid"] = value; }
			internal string EbicsHostId { get => Get<string>("EbicsHostId"); set => this["EbicsHostId"] = value; }
		}

		internal class EbicsServerIndividualSessionInfoDataTable : ClassTypedTable<EbicsServerIndividualSessionInfoRow>
		{
			internal EbicsServerIndividualSessionInfoDataTable() : base("EbicsServerIndividualSessionInfo", string.Empty, b => new EbicsServerIndividualSessionInfoRow(b),
				"Id", typeof(string), "HostId", typeof(string), "Session", typeof(int), "SessionIntern", typeof(int),
				"OrderType", typeof(string), "Format", typeof(string), "IsContractRight", typeof(bool), "XLoadType", typeof(string),
				"EbicsTimeout", typeof(int), "AdminOrderType", typeof(string), "ServiceName", typeof(string), "Scope", typeof(string),
				"ServiceOption", typeof(string), "ContainerType", typeof(string), "MsgName", typeof(string), "MsgNameVariant", typeof(string),
				"MsgNameVersion", typeof(string), "MsgNameFormat", typeof(string),
				"NameG", typeof(string), "NameE", typeof(string), "NameF", typeof(string), "NameI", typeof(string))
			{
			}
		}

		internal class EbicsServerIndividualSessionInfoRow : ClassTypedRow
		{
			internal EbicsServerIndividualSessionInfoRow(DataRowBuilder builder) : base(builder) { }
			internal string Id { get => Get<string>("Id"); set => this["Id"] = value; }
			internal string HostId { get => Get<string>("HostId"); set => this["HostId"] = value; }
			internal int Session { get => Get<int>("Session"); set => this["Session"] = value; }
			internal int SessionIntern { get => Get<int>("SessionIntern"); set => this["SessionIntern"] = value; }
			internal string OrderType { get => Get<string>("OrderType"); set => this["OrderType"] = value; }
			internal string Format { get => Get<string>("Format"); set => this["Format"] = value; }
			internal bool IsContractRight { get => Get<bool>("IsContractRight"); set => this["IsContractRight"] = value; }
			internal string XLoadType { get => Get<string>("XLoadType"); set => this["XLoadType"] = value; }
			internal int EbicsTimeout { get => Get<int>("EbicsTimeout"); set => this["EbicsTimeout"] = value; }
			internal string AdminOrderType { get => Get<string>("AdminOrderType"); set => this["AdminOrderType"] = value; }
			internal string ServiceName { get => Get<string>("ServiceName"); set => this["ServiceName"] = value; }
			internal string Scope { get => Get<string>("Scope"); set => this["Scope"] = value; }
			internal string ServiceOption { get => Get<string>("ServiceOption"); set => this["ServiceOption"] = value; }
			internal string ContainerType { get => Get<string>("ContainerType"); set => this["ContainerType"] = value; }
			internal string MsgName { get => Get<string>("MsgName"); set => this["MsgName"] = value; }
			internal string MsgNameVariant { get => Get<string>("MsgNameVariant"); set => this["MsgNameVariant"] = value; }
			internal string MsgNameVersion { get => Get<string>("MsgNameVersion"); set => this["MsgNameVersion"] = value; }
			internal string MsgNameFormat { get => Get<string>("MsgNameFormat"); set => this["MsgNameFormat"] = value; }
			internal string NameG { get => Get<string>("NameG"); set => this["NameG"] = value; }
			internal string NameE { get => Get<string>("NameE"); set => this["NameE"] = value; }
			internal string NameF { get => Get<string>("NameF"); set => this["NameF"] = value; }
			internal string NameI { get => Get<string>("NameI"); set => this["NameI"] = value; }
			internal bool IsSessionNull() => IsNull("Session");
			internal bool IsOrderTypeNull() => IsNull("OrderType");
			internal bool IsXLoadTypeNull() => IsNull("XLoadType");
			internal bool IsEbicsTimeoutNull() => IsNull("EbicsTimeout");
			internal bool IsAdminOrderTypeNull() => IsNull("AdminOrderType");
			internal bool IsServiceNameNull() => IsNull("ServiceName");
			internal bool IsScopeNull() => IsNull("Scope");
			internal bool IsServiceOptionNull() => IsNull("ServiceOption");
			internal bool IsContainerTypeNull() => IsNull("ContainerType");
			internal bool IsMsgNameNull() => IsNull("MsgName");
			internal bool IsMsgNameVariantNull() => IsNull("MsgNameVariant");
			internal bool IsMsgNameVersionNull() => IsNull("MsgNameVersion");
			internal bool IsMsgNameFormatNull() => IsNull("MsgNameFormat");
			internal bool IsNameGNull() => IsNull("NameG");
			internal bool IsNameENull() => IsNull("NameE");
			internal bool IsNameFNull() => IsNull("NameF");
			internal bool IsNameINull() => IsNull("NameI");
		}
	}
}
