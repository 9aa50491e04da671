/*
 * Declares a visitor with one handler per metadata element type, so that code walking a metadata
 * tree can react to each kind of element. HandleChoice and HandleFile are overloaded. The compiler
 * picks among them by the static type of the argument, so the caller must hold the element as its
 * concrete DTO type to reach the matching overload.
 */
namespace Sellaza.Welletro.Valnerel.DataContracts.MetaData
{
public interface IMetaDataVisitor
{
	void HandleBase(MetaDataBaseDTO element);
	void HandleActivity(MetaDataActivityDTO element);
	void HandleBinary(MetaDataBinaryDTO element);
	void HandleBool(MetaDataBoolDTO element);
	void HandleButtons(MetaDataButtonsDTO element);
	/// <summary>
	/// The five HandleChoice overloads cover radio, combo, auto-complete, toggle and check choices.
	/// A reference typed only as a shared base would not select any of them.
	/// </summary>
	void HandleChoice(MetaDataChoiceRadioDTO element);
	void HandleChoice(MetaDataChoiceComboDTO element);
	void HandleChoice(MetaDataChoiceAutoCompleteDTO element);
	void HandleChoice(MetaDataChoiceToggleDTO element);
	void HandleChoice(MetaDataChoiceCheckDTO element);
	void HandleDateTime(MetaDataDateTimeDTO element);
	void HandleDecimal(MetaDataDecimalDTO element);
	void HandleDouble(MetaDataDoubleDTO element);
	void HandleFile(MetaDataFileDownloadDTO element);
	void HandleFile(MetaDataFileUploadDTO element);
	void HandleImage(MetaDataImageDTO element);
	void HandleInt(MetaDataIntDTO element);
	void HandlePassword(MetaDataPasswordDTO element);
	void HandleShort(MetaDataShortDTO element);
	void HandleString(MetaDataStringDTO element);
	void HandleUInt(MetaDataUIntDTO element);
	void HandleUShort(MetaDataUShortDTO element);
	void HandleUrl(MetaDataUrlDTO element);
	void HandleGroup(MetaDataGroupDTO element);
}
}
