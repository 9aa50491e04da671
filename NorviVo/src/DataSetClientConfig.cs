using System;
using System.Data;

namespace NorviVo
{
	/// <summary>
	/// One EBICS contract as stored in its XML file: the own keys (DataTableMyKeys), the last order
	/// id per host/partner/order type, the bank's public keys, the institute with its connection data
	/// and state, the own certificate files and the certificates (bank's and self-signed).
	/// </summary>
	internal class DataSetClientConfig : DataSet
	{
		private const string Xmlns = "http://tempuri.org/DataSetClientConfig.xsd";

		internal DataSetClientConfig()
		{
			DataSetName = "DataSetClientConfig";
			Namespace = Xmlns;
			Tables.Add(DataTableMyKeys = new DataTableMyKeysDataTable());
			Tables.Add(DataTableOrderId = new DataTableOrderIdDataTable());
			Tables.Add(DataTablePartnerKeys = new DataTablePartnerKeysDataTable());
			Tables.Add(DataTableInstitute = new DataTableInstituteDataTable());
			Tables.Add(DataTableMyCerts = new DataTableMyCertsDataTable());
			Tables.Add(DataTableSelfSignedCerts = new DataTableSelfSignedCertsDataTable());
		}

		internal DataTableMyKeysDataTable DataTableMyKeys { get; }
		internal DataTableOrderIdDataTable DataTableOrderId { get; }
		internal DataTablePartnerKeysDataTable DataTablePartnerKeys { get; }
		internal DataTableInstituteDataTable DataTableInstitute { get; }
		internal DataTableMyCertsDataTable DataTableMyCerts { get; }
		internal DataTableSelfSignedCertsDataTable DataTableSelfSignedCerts { get; }

		internal class DataTableMyKeysDataTable : ClassTypedTable<DataTableMyKeysRow>
		{
			internal DataTableMyKeysDataTable() : base("DataTableMyKeys", Xmlns, b => new DataTableMyKeysRow(b),
				"Id", typeof(string), "Bazooga", typeof(string)) { }
			internal DataTableMyKeysRow NewDataTableMyKeysRow() => NewTypedRow();
			internal void AddDataTableMyKeysRow(DataTableMyKeysRow row) => AddTypedRow(row);
		}

		internal class DataTableMyKeysRow : ClassTypedRow
		{
			internal DataTableMyKeysRow(DataRowBuilder builder) : base(builder) { }
			internal string Id { get => Get<string>("Id"); set => this["Id"] = value; }
			internal string Bazooga { get => Get<string>("Bazooga"); set => this["Bazooga"] = value; }
		}

		internal class DataTableOrderIdDataTable : ClassTypedTable<DataTableOrderIdRow>
		{
			internal DataTableOrderIdDataTable() : base("DataTableOrderId", Xmlns, b => new DataTableOrderIdRow(b),
				"HostID", typeof(string), "PartnerID", typeof(string), "OrderType", typeof(string), "LastID", typeof(int)) { }
			internal DataTableOrderIdRow NewDataTableOrderIdRow() => NewTypedRow();
			internal void AddDataTableOrderIdRow(DataTableOrderIdRow row) => AddTypedRow(row);
		}

		internal class DataTableOrderIdRow : ClassTypedRow
		{
			internal DataTableOrderIdRow(DataRowBuilder builder) : base(builder) { }
			internal string HostID { get => Get<string>("HostID"); set => this["HostID"] = value; }
			internal string PartnerID { get => Get<string>("PartnerID"); set => this["PartnerID"] = value; }
			internal string OrderType { get => Get<string>("OrderType"); set => this["OrderType"] = value; }
			internal int LastID { get => Get<int>("LastID"); set => this["LastID"] = value; }
		}

		internal class DataTablePartnerKeysDataTable : ClassTypedTable<DataTablePartnerKeysRow>
		{
			internal DataTablePartnerKeysDataTable() : base("DataTablePartnerKeys", Xmlns, b => new DataTablePartnerKeysRow(b),
				"HostID", typeof(string), "ModulusAuthB64", typeof(string), "ExponentAuthB64", typeof(string), "VersionAuth", typeof(string),
				"ModulusCryptB64", typeof(string), "ExponentCryptB64", typeof(string), "VersionCrypt", typeof(string),
				"Accepted", typeof(bool), "TsReceived", typeof(DateTime), "TsAccespted", typeof(string),
				"SelfSignedCertAuthId", typeof(string), "SelfSignedCertCryptId", typeof(string)) { }
			internal DataTablePartnerKeysRow NewDataTablePartnerKeysRow() => NewTypedRow();
			internal void AddDataTablePartnerKeysRow(DataTablePartnerKeysRow row) => AddTypedRow(row);
		}

		internal class DataTablePartnerKeysRow : ClassTypedRow
		{
			internal DataTablePartnerKeysRow(DataRowBuilder builder) : base(builder) { }
			internal string HostID { get => Get<string>("HostID"); set => this["HostID"] = value; }
			internal string ModulusAuthB64 { get => Get<string>("ModulusAuthB64"); set => this["ModulusAuthB64"] = value; }
			internal string ExponentAuthB64 { get => Get<string>("ExponentAuthB64"); set => this["ExponentAuthB64"] = value; }
			internal string VersionAuth { get => Get<string>("VersionAuth"); set => this["VersionAuth"] = value; }
			internal string ModulusCryptB64 { get => Get<string>("ModulusCryptB64"); set => this["ModulusCryptB64"] = value; }
			internal string ExponentCryptB64 { get => Get<string>("ExponentCryptB64"); set => this["ExponentCryptB64"] = value; }
			internal string VersionCrypt { get => Get<string>("VersionCrypt"); set => this["VersionCrypt"] = value; }
			internal bool Accepted { get => Get<bool>("Accepted"); set => this["Accepted"] = value; }
			internal DateTime TsReceived { get => Get<DateTime>("TsReceived"); set => this["TsReceived"] = value; }
			internal string TsAccespted { get => Get<string>("TsAccespted"); set => this["TsAccespted"] = value; }
			internal string SelfSignedCertAuthId { get => Get<string>("SelfSignedCertAuthId"); set => this["SelfSignedCertAuthId"] = value; }
			internal string SelfSignedCertCryptId { get => Get<string>("SelfSignedCertCryptId"); set => this["SelfSignedCertCryptId"] = value; }
			internal bool IsTsAccesptedNull() => IsNull("TsAccespted");
			internal void SetTsAccesptedNull() => SetNull("TsAccespted");
			internal bool IsSelfSignedCertAuthIdNull() => IsNull("SelfSignedCertAuthId");
			internal void SetSelfSignedCertAuthIdNull() => SetNull("SelfSignedCertAuthId");
			internal bool IsSelfSignedCertCryptIdNull() => IsNull("SelfSignedCertCryptId");
			internal void SetSelfSignedCertCryptIdNull() => SetNull("SelfSignedCertCryptId");
		}

		internal class DataTableInstituteDataTable : ClassTypedTable<DataTableInstituteRow>
		{
			internal DataTableInstituteDataTable() : base("DataTableInstitute", Xmlns, b => new DataTableInstituteRow(b),
				"BIC", typeof(string), "Name", typeof(string), "Ort", typeof(string), "Protokoll", typeof(string), "Port", typeof(int),
				"DNS", typeof(string), "Path", typeof(string), "HostID", typeof(string), "PartnerID", typeof(string), "UserID", typeof(string),
				"InitState", typeof(int), "EbicsVersion", typeof(string), "UseCertsAsKeys", typeof(bool),
				"MyAuthCertId", typeof(string), "MyCryptCertId", typeof(string), "MySignCertId", typeof(string)) { }
			internal DataTableInstituteRow NewDataTableInstituteRow() => NewTypedRow();
			internal void AddDataTableInstituteRow(DataTableInstituteRow row) => AddTypedRow(row);
		}

		internal class DataTableInstituteRow : ClassTypedRow
		{
			internal DataTableInstituteRow(DataRowBuilder builder) : base(builder) { }
			internal string BIC { get => Get<string>("BIC"); set => this["BIC"] = value; }
			internal string Name { get => Get<string>("Name"); set => this["Name"] = value; }
			internal string Ort { get => Get<string>("Ort"); set => this["Ort"] = value; }
			internal string Protokoll { get => Get<string>("Protokoll"); set => this["Protokoll"] = value; }
			internal int Port { get => Get<int>("Port"); set => this["Port"] = value; }
			internal string DNS { get => Get<string>("DNS"); set => this["DNS"] = value; }
			internal string Path { get => Get<string>("Path"); set => this["Path"] = value; }
			internal string HostID { get => Get<string>("HostID"); set => this["HostID"] = value; }
			internal string PartnerID { get => Get<string>("PartnerID"); set => this["PartnerID"] = value; }
			internal string UserID { get => Get<string>("UserID"); set => this["UserID"] = value; }
			internal int InitState { get => Get<int>("InitState"); set => this["InitState"] = value; }
			internal string EbicsVersion { get => Get<string>("EbicsVersion"); set => this["EbicsVersion"] = value; }
			internal bool UseCertsAsKeys { get => Get<bool>("UseCertsAsKeys"); set => this["UseCertsAsKeys"] = value; }
			internal string MyAuthCertId { get => Get<string>("MyAuthCertId"); set => this["MyAuthCertId"] = value; }
			internal string MyCryptCertId { get => Get<string>("MyCryptCertId"); set => this["MyCryptCertId"] = value; }
			internal string MySignCertId { get => Get<string>("MySignCertId"); set => this["MySignCertId"] = value; }
			internal bool IsUseCertsAsKeysNull() => IsNull("UseCertsAsKeys");
		}

		internal class DataTableMyCertsDataTable : ClassTypedTable<DataTableMyCertsRow>
		{
			internal DataTableMyCertsDataTable() : base("DataTableMyCerts", Xmlns, b => new DataTableMyCertsRow(b),
				"Id", typeof(string), "Bazooga", typeof(string), "FilenamePublic", typeof(string), "FilenamePrivate", typeof(string),
				"PwdPrivate", typeof(string)) { }
			internal DataTableMyCertsRow NewDataTableMyCertsRow() => NewTypedRow();
			internal void AddDataTableMyCertsRow(DataTableMyCertsRow row) => AddTypedRow(row);
		}

		internal class DataTableMyCertsRow : ClassTypedRow
		{
			internal DataTableMyCertsRow(DataRowBuilder builder) : base(builder) { }
			internal string Id { get => Get<string>("Id"); set => this["Id"] = value; }
			internal string Bazooga { get => Get<string>("Bazooga"); set => this["Bazooga"] = value; }
			internal string FilenamePublic { get => Get<string>("FilenamePublic"); set => this["FilenamePublic"] = value; }
			internal string FilenamePrivate { get => Get<string>("FilenamePrivate"); set => this["FilenamePrivate"] = value; }
			internal string PwdPrivate { get => Get<string>("PwdPrivate"); set => this["PwdPrivate"] = value; }
		}

		internal class DataTableSelfSignedCertsDataTable : ClassTypedTable<DataTableSelfSignedCertsRow>
		{
			internal DataTableSelfSignedCertsDataTable() : base("DataTableSelfSignedCerts", Xmlns, b => new DataTableSelfSignedCertsRow(b),
				"Id", typeof(string), "Hash_B64", typeof(string), "CertDER_B64", typeof(string), "NotBefore", typeof(DateTime),
				"NotAfter", typeof(DateTime), "Pkcs12_B64", typeof(string), "Pkcs12_Pwd", typeof(string), "Version", typeof(int)) { }
			internal DataTableSelfSignedCertsRow NewDataTableSelfSignedCertsRow() => NewTypedRow();
			internal void AddDataTableSelfSignedCertsRow(DataTableSelfSignedCertsRow row) => AddTypedRow(row);
		}

		internal class DataTableSelfSignedCertsRow : ClassTypedRow
		{
			internal DataTableSelfSignedCertsRow(DataRowBuilder builder) : base(builder) { }
			internal string Id { get => Get<string>("Id"); set => this["Id"] = value; }
			internal string Hash_B64 { get => Get<string>("Hash_B64"); set => this["Hash_B64"] = value; }
			internal string CertDER_B64 { get => Get<string>("CertDER_B64"); set => this["CertDER_B64"] = value; }
			internal DateTime NotBefore { get => Get<DateTime>("NotBefore"); set => this["NotBefore"] = value; }
			internal DateTime NotAfter { get => Get<DateTime>("NotAfter"); set => this["NotAfter"] = value; }
			internal string Pkcs12_B64 { get => Get<string>("Pkcs12_B64"); set => this["Pkcs12_B64"] = value; }
			internal string Pkcs12_Pwd { get => Get<string>("Pkcs12_Pwd"); set => this["Pkcs12_Pwd"] = value; }
			internal int Version { get => Get<int>("Version"); set => this["Version"] = value; }
		}
	}
}
