/*
 * Holds the string keys that name metadata pages, groups within a page and properties within a
 * group. Handlers build page items with these names and later find those items again by matching
 * them, so a page's builder and its readers must use the same constant.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Contracts
{
/// <summary>
/// These are const fields, so C# copies their values into each referencing assembly at compile
/// time; changing one needs every user rebuilt, or name lookups miss the item.
/// </summary>
public class MetaDataDefinitions
{
	/// <summary>
	/// Page names, compared against MetaDataPageDTO.PageName; MbsipHandler handles only PageCommon.
	/// </summary>
	public const string PageCert = "Cert";

	public const string PageCommon = "Common";

	public const string PageDisk = "Disk";

	public const string PageHint = "Hint";

	public const string PageInit = "Init";

	public const string PageInternal = "Internal";

	public const string PageOther = "Other";

	/// <summary>
	/// Group names, used as a group item's PropertyName and as the key to find that group on its
	/// page.
	/// </summary>
	public const string GrpCodes = "Codes";

	public const string GrpComm = "Comm";

	public const string GrpContract = "Contract";

	public const string GrpDisposer = "Disposer";

	public const string GrpKeypack = "Keypack";

	public const string GrpParam = "Parameter";

	public const string GrpPass = "Pass";

	public const string GrpAuthentication = "Authentication";

	public const string GrpEncryption = "Encryption";

	public const string GrpSignature = "Signature";

	/// <summary>
	/// Property names, used as an item's PropertyName and as its lookup key. One name can serve
	/// several groups, as PropUserId and PropPass do in MbsipHandler's contract and disposer
	/// groups, and some values equal a page or group name, such as Cert, Hint and Pass.
	/// </summary>
	public const string PropAcceptKeys = "AcceptKeys";

	public const string PropAuthBankPublicKey = "AuthBankPublicKey";

	public const string PropAuthBankPublicKeyHash = "AuthBankPublicKeyHash";

	public const string PropAuthClientPrivateKey = "AuthClientPrivateKey";

	public const string PropAuthClientPublicKey = "AuthClientPublicKey";

	public const string PropAuthVersion = "AuthVersion";

	public const string PropCert = "Cert";

	public const string PropCertPrivate = "CertPrivate";

	public const string PropCertPublic = "CertPublic";

	public const string PropCertFile = "CertFile";

	public const string PropClientPrivateKey = "ClientPrivateKey";

	public const string PropCodeA = "CodeA";

	public const string PropCodeB = "CodeB";

	public const string PropCrossOffList = "CrossOffList";

	public const string PropCryptoBankPublicKey = "CryptoBankPublicKey";

	public const string PropCryptoBankPublicKeyHash = "CryptoBankPublicKeyHash";

	public const string PropCryptoClientPrivateKey = "CryptoClientPrivateKey";

	public const string PropCryptoClientPublicKey = "CryptoClientPublicKey";

	public const string PropCryptoVersion = "CryptoVersion";

	public const string PropEbicsVersion = "EbicsVersion";

	public const string PropHint = "Hint";

	public const string PropHostId = "HostId";

	public const string PropHostName = "HostName";

	/// <summary>
	/// Unlike the other keys, these two values carry a Prop prefix, so any match on the text must
	/// include it.
	/// </summary>
	public const string PropInitBatch = "PropInitBatch";

	public const string PropInitPass = "InitPass";

	public const string PropInitState = "PropInitState";

	public const string PropKeyFile = "KeyFile";

	public const string PropKeyFileMpd = "KeyFileMpd";

	public const string PropKeyFileSec = "KeyFileSec";

	public const string PropKeyLetter = "KeyLetter";

	public const string PropKeysAcceptedAt = "KeysAcceptedAt";

	public const string PropKeysPrintedAt = "KeysPrintedAt";

	public const string PropKeysReceivedAt = "KeysReceivedAt";

	public const string PropKeysSentAt = "KeysSentAt";

	public const string PropName = "Name";

	public const string PropNumber = "Number";

	public const string PropParamFile = "ParamFile";

	public const string PropPartnerId = "PartnerId";

	public const string PropPass = "Pass";

	public const string PropPort = "Port";

	public const string PropPrintKeys = "PrintKeys";

	public const string PropPrivateOrBusiness = "PrivateOrBusiness";

	public const string PropReceiveKeys = "ReceiveKeys";

	public const string PropSavePass = "SavePass";

	public const string PropSendKeys = "SendKeys";

	public const string PropServerId = "ServerId";

	public const string PropSignClientPrivateKey = "SignClientPrivateKey";

	public const string PropSignClientPublicKey = "SignClientPublicKey";

	public const string PropSignVersion = "SignVersion";

	public const string PropUrl = "Url";

	public const string PropUserId = "UserId";
}
}
