/*
 * Builds MetaXchangeDTO dialog descriptions for the UI and reads entered values back out of their
 * item lists. The GetMetaXchange overloads create a page and fill its items through
 * GetMetaDataChoice or GetPageItems. Each then adds a Cancel button and then an OK button, and
 * marks them as the Cancel and Default buttons. Keys come from GetGuid, which writes a short index
 * into bytes 6 and 7 of a new random Guid; the dialog conversion instead uses the fixed
 * BUTTON_OK_KEY and BUTTON_CANCEL_KEY. The GetMetaData…DTO lookups take a returned item list and
 * return the first item with a given property name, typed as expected.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Common.UI
{
	using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
	using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
	using Sellaza.Welletro.Valnerel.CommModule.Resources;
	using Sellaza.Welletro.Valnerel.DataContracts;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>Converter for MetaXchange</summary>
	public static class MetaXchangeConverter
	{
		/// <summary>
		/// Gets the MetaDataChoiceDTO with a list of contracts
		/// </summary>
		/// <param name="contracts">DirectNetContract</param>
		/// <returns><see cref="MetaDataChoiceDTO"/>with a DirectNetContract List</returns>
		public static MetaDataChoiceRadioDTO GetMetaDataChoice(List<ContractCollection> contracts)
		{
			// Each contract becomes one radio item, keyed by its position: index 0 gets
			// GetGuid(200), index 1 gets GetGuid(201), and so on. This keeps item indexes apart
			// from the button indexes 0 and 1.
			var result = new MetaDataChoiceRadioDTO { PropertyName = "ContractList", Label = StringResource.DirectNet_ContractChoice, Items = new List<MetaDataChoiceDTO.Item>() };

			// An empty list yields a choice with an empty Items list rather than null.
			for (short index = 0; index < contracts.Count; index++)
			{
				var item = new MetaDataChoiceDTO.Item { Key = GetGuid((short)(index + 200)), Name = contracts[index].Value };
				result.Items.Add(item);
			}

			return result;
		}

		public static MetaDataChoiceRadioDTO GetMetaDataChoice(string[] items, string propertyName, string label)
		{
			// Same keying as the contract overload, but the caller supplies the property name and
			// label, and the item names are the strings themselves.
			var result = new MetaDataChoiceRadioDTO { PropertyName = propertyName, Label = label, Items = new List<MetaDataChoiceDTO.Item>() };

			for (short index = 0; index < items.Length; index++)
			{
				var item = new MetaDataChoiceDTO.Item { Key = GetGuid((short)(index + 200)), Name = items[index] };
				result.Items.Add(item);
			}

			return result;
		}

		/// <summary>
		/// Gets the MetaDataChoiceDTO with a Token list
		/// </summary>
		/// <param name="tokenList">Token list</param>
		/// <param name="label">optionaler Label zugunsten PK1 ausfüllen</param>
		/// <returns><see cref="MetaDataChoiceDTO"/>with a Token List</returns>
		public static MetaDataChoiceRadioDTO GetMetaDataChoice(List<Token> tokenList, string label = "")
		{
			// The label defaults to an empty string, so the radio choice shows no caption unless
			// one is passed.
			var result = new MetaDataChoiceRadioDTO { PropertyName = "TokenList", Label = label, Items = new List<MetaDataChoiceDTO.Item>() };

			for (short index = 0; index < tokenList.Count; index++)
			{
				var item = new MetaDataChoiceDTO.Item { Key = GetGuid((short)(index + 200)), Name = tokenList[index].Value };
				result.Items.Add(item);
			}

			return result;
		}

		/// <summary>
		/// Gets the MetaXchangeDTO with a list of Login contracts for DirectNet
		/// </summary>
		/// <param name="contracts">DirectNet contract</param>
		/// <returns>MetaXchangeDTO with a Contract List for DirectNet</returns>
		public static MetaXchangeDTO GetMetaXchange(List<ContractCollection> contracts)
		{
			// The page carries a fixed page name and title, and its only item is the
			// "ContractList" radio choice.
			var result = new MetaXchangeDTO { MetaPage = new MetaDataPageDTO() };
			result.MetaPage.PageName = "DirectNetContractChoice";
			result.MetaPage.Title = "Kommunikation - Wahl 'Contract'";
			result.MetaPage.Items = new List<MetaDataBaseDTO>();

			var choice = GetMetaDataChoice(contracts);
			result.MetaPage.Items.Add(choice);

			result.Buttons = new MetaDataButtonsDTO { Items = new List<MetaDataChoiceDTO.Item>() };

			var cancel = new MetaDataChoiceDTO.Item();
			// The button keys are random apart from their third group, which holds the index (1
			// for Cancel, 0 for OK). A caller can therefore compare only that part, not the whole
			// Guid.
			cancel.Key = GetGuid(1);
			cancel.Name = StringResource.CancelDialogText;

			var ok = new MetaDataChoiceDTO.Item();
			ok.Key = GetGuid(0);
			ok.Name = "OK";

			// Cancel is added before OK, so the button order in Items is Cancel, OK. Cancel and
			// Default then point to these same instances.
			result.Buttons.Items.Add(cancel);
			result.Buttons.Items.Add(ok);

			result.Buttons.Cancel = cancel;
			result.Buttons.Default = ok;
			return result;
		}

		/// <summary>
		/// Gets the MetaXchangeDTO with a list of strings
		/// </summary>
		/// <param name="items">Items list</param>
		/// <param name="propertyName">propertyName of items list</param>
		/// <param name="label">Label of items list</param>
		/// <returns>MetaXchangeDTO with a String List</returns>
		public static MetaXchangeDTO GetMetaXchange(string[] items, string propertyName, string label)
		{
			// Page name and title are left empty; only the radio choice and the two buttons
			// describe this dialog.
			var result = new MetaXchangeDTO { MetaPage = new MetaDataPageDTO() };
			result.MetaPage.PageName = string.Empty;
			result.MetaPage.Title = string.Empty;
			result.MetaPage.Items = new List<MetaDataBaseDTO>();

			var choice = GetMetaDataChoice(items, propertyName, label);
			result.MetaPage.Items.Add(choice);

			result.Buttons = new MetaDataButtonsDTO { Items = new List<MetaDataChoiceDTO.Item>() };

			var cancel = new MetaDataChoiceDTO.Item();
			cancel.Key = GetGuid(1);
			cancel.Name = StringResource.CancelDialogText;

			var ok = new MetaDataChoiceDTO.Item();
			ok.Key = GetGuid(0);
			ok.Name = "OK";

			result.Buttons.Items.Add(cancel);
			result.Buttons.Items.Add(ok);

			result.Buttons.Cancel = cancel;
			result.Buttons.Default = ok;
			return result;
		}

		/// <summary>
		/// Gets the MetaXchangeDTO with a list of tokens for the Personal DirectNet
		/// </summary>
		/// <param name="tokenList">DirectNet Persönliche Tokens</param>
		/// <param name="pageName">Page name for the choice dialog</param>
		/// <param name="title">Page title</param>
		/// <param name="dropDownLabel">optionaler Label zugunsten PK1 ausfüllen</param>
		/// <returns>MetaXchangeDTO with a Token List for DirectNet</returns>
		public static MetaXchangeDTO GetMetaXchange(List<Token> tokenList, string pageName, string title, string dropDownLabel = "")
		{
			// Page name and title come from the caller, and dropDownLabel is passed on as the
			// label of the "TokenList" choice.
			var result = new MetaXchangeDTO { MetaPage = new MetaDataPageDTO() };
			result.MetaPage.PageName = pageName;
			result.MetaPage.Title = title;
			result.MetaPage.Items = new List<MetaDataBaseDTO>();

			var choice = GetMetaDataChoice(tokenList, dropDownLabel);
			result.MetaPage.Items.Add(choice);

			result.Buttons = new MetaDataButtonsDTO { Items = new List<MetaDataChoiceDTO.Item>() };

			var cancel = new MetaDataChoiceDTO.Item();
			cancel.Key = GetGuid(1);
			cancel.Name = StringResource.CancelDialogText;

			var ok = new MetaDataChoiceDTO.Item();
			ok.Key = GetGuid(0);
			ok.Name = "OK";

			result.Buttons.Items.Add(cancel);
			result.Buttons.Items.Add(ok);

			result.Buttons.Cancel = cancel;
			result.Buttons.Default = ok;
			return result;
		}

		/// <summary>
		/// convert dialog to xchange dto
		/// </summary>
		/// <param name="questionType">question type</param>
		/// <param name="dialogData">dialog data</param>
		/// <param name="partnerMessage">message</param>
		/// <returns>MetaXchangeDTO</returns>
		public static MetaXchangeDTO GetMetaXchange(QuestionType questionType, DialogView dialogData, string partnerMessage)
		{
			// Converts a dialog view into a page whose items come from GetPageItems. Unlike the
			// other builders, its buttons use the fixed BUTTON_CANCEL_KEY and BUTTON_OK_KEY, so an
			// answer can be matched against those constants directly.
			var result = new MetaXchangeDTO { MetaPage = new MetaDataPageDTO { PageName = dialogData.PageName, Title = dialogData.PageTitle } };

			result.Buttons = new MetaDataButtonsDTO { Items = new List<MetaDataChoiceDTO.Item>() };

			var cancel = new MetaDataChoiceDTO.Item
			{
				Key = BUTTON_CANCEL_KEY,
				Name = StringResource.CancelDialogText
			};
			result.Buttons.Items.Add(cancel);
			result.Buttons.Cancel = cancel;

			var ok = new MetaDataChoiceDTO.Item
			{
				Key = BUTTON_OK_KEY,
				Name = "OK"
			};
			result.Buttons.Items.Add(ok);
			result.Buttons.Default = ok;

			// The items are assigned last, after both buttons are set up, and the page holds the
			// list that GetPageItems returns.
			result.MetaPage.Items = GetPageItems(questionType, dialogData, partnerMessage);

			return result;
		}

		public static MetaDataSingleChoiceDTO GetMetaDataChoiceDto(List<MetaDataBaseDTO> list, string propertyName)
		{
			// A null list or a property name that matches nothing both give null.
			if (list == null)
			{
				return null;
			}

			var choices = list.Where(item => item.PropertyName == propertyName).ToArray();
		
			if (!choices.Any())
			{
				return null;
			}

			// Only the first match is cast. If that match is not a MetaDataSingleChoiceDTO, Cast
			// throws InvalidCastException instead of returning null.
			return choices.Cast<MetaDataSingleChoiceDTO>().FirstOrDefault();
		}

		public static MetaDataPasswordDTO GetMetaDataPasswordDTO(List<MetaDataBaseDTO> list, string propertyName)
		{
			if (list == null)
			{
				return null;
			}

			var choices = list.Where(item => item.PropertyName == propertyName).ToArray();

			if (!choices.Any())
			{
				return null;
			}
			// As in GetMetaDataChoiceDto, a first match of another type throws
			// InvalidCastException.
			return choices.Cast<MetaDataPasswordDTO>().FirstOrDefault();
		}

		public static MetaDataStringDTO GetMetaDataStringDTO(List<MetaDataBaseDTO> list, string propertyName)
		{
			if (list == null)
			{
				return null;
			}

			var choices = list.Where(item => item.PropertyName == propertyName).ToArray();

			if (!choices.Any())
			{
				return null;
			}
			// A first match that is not a MetaDataStringDTO throws InvalidCastException.
			return choices.Cast<MetaDataStringDTO>().FirstOrDefault();
		}

		public static MetaDataStringDTO GetMetaDataStringDTO(List<MetaDataBaseDTO> list, string groupPropertyName, string propertyName)
		{
			if (list == null)
			{
				return null;
			}

			// The group must exist: First throws InvalidOperationException when no
			// MetaDataGroupDTO has groupPropertyName. A missing string item inside the group gives
			// null.
			return list.OfType<MetaDataGroupDTO>().First(d => d.PropertyName == groupPropertyName).Items.OfType<MetaDataStringDTO>().FirstOrDefault(d=>d.PropertyName==propertyName);
		}

		/// <summary>
		/// Confirmation dialog MetaXchange
		/// </summary>
		/// <returns>MetaXchangeDTO</returns>
		public static MetaXchangeDTO GetConfirmationMetaXchange(string title, string text, bool hideCancelButton = false)
		{
			hideCancelButton = false;
			// The title serves as both page name and page title. The text is shown through a
			// single plain MetaDataBaseDTO item named "Info".
			var result = new MetaXchangeDTO { MetaPage = new MetaDataPageDTO { PageName = title, Title = title, Items = new List<MetaDataBaseDTO>() } };

			var infoLabel = new MetaDataBaseDTO { Label = text, PropertyName = "Info" };
			result.MetaPage.Items.Add(infoLabel);

			result.Buttons = new MetaDataButtonsDTO { Items = new List<MetaDataChoiceDTO.Item>() };

			var cancel = new MetaDataChoiceDTO.Item();
			cancel.Key = GetGuid(1);
			cancel.Name = StringResource.CancelDialogText;

			var ok = new MetaDataChoiceDTO.Item();
			ok.Key = GetGuid(0);
			ok.Name = "OK";

			if (!hideCancelButton)
			{
				result.Buttons.Items.Add(cancel);
			}

			result.Buttons.Items.Add(ok);

			if (hideCancelButton)
			{
				result.Buttons.Cancel = null;
			}
			else
			{
				result.Buttons.Cancel = cancel;
			}

			// OK is always the Default button.
			result.Buttons.Default = ok;

			return result;
		}

		/// <summary>
		/// GetPageItems
		/// </summary>
		private static List<MetaDataBaseDTO> GetPageItems(QuestionType questionType, DialogView dialogData, string partnerMessage)
		{
			// Items are added in a fixed order: the info label, an optional challenge, properties
			// 1, 2 and 3 as present, then the photoTAN image.
			var result = new List<MetaDataBaseDTO>();

			var infoLabel = new MetaDataBaseDTO
			{
				Label = partnerMessage,
				PropertyName = "Info"
			};
			result.Add(infoLabel);

			// If the message holds text in square brackets, that text is shown as a prefilled
			// "Challenge" string field.
			var challenge = GetChallenge(partnerMessage);

			// The two variables are reused by every case below, but each case builds a new
			// instance and adds it before the next assignment. Items already in the list are not
			// changed.
			MetaDataStringDTO challengeDTO = null;
			MetaDataPasswordDTO passwordDTO = null;
			
			if (!string.IsNullOrEmpty(challenge))
			{
				challengeDTO = new MetaDataStringDTO
				{
					PropertyName = "Challenge",
					Label = "Eingabe",
					Data = challenge
				};
				result.Add(challengeDTO);
			}

			// Property 1 is shown only when ParametersCount is above 1, and property 3 only when
			// it is above 2. Property 2 is checked every time. For example, ParametersCount 1
			// offers only property 2.
			if (dialogData.ParametersCount > 1)
			{
				// Types other than String, Password and PasswordWithConfirm add no field for this
				// property.
				switch (dialogData.Property1Type)
				{
					case MetaDataItemType.String:
						challengeDTO = new MetaDataStringDTO
						{
							PropertyName = dialogData.Property1Name,
							Label = dialogData.Property1Label
						};
						result.Add(challengeDTO);
						break;

					case MetaDataItemType.Password:
					case MetaDataItemType.PasswordWithConfirm:
						passwordDTO = new MetaDataPasswordDTO
						{
							PropertyName = dialogData.Property1Name,
							Label = dialogData.Property1Label
						};
						// Password fields accept 6 to 63 characters. A second label, the
						// confirmation prompt, is set only for PasswordWithConfirm, and the RegEx
						// is empty.
						passwordDTO.MaximumLength = 63;
						passwordDTO.MinimumLength = 6;
						passwordDTO.SecondLabel = dialogData.Property1Type == MetaDataItemType.PasswordWithConfirm ? dialogData.Property1SndLabel : "";
						passwordDTO.RegEx = "";
						result.Add(passwordDTO);
						break;
				}
			}

			switch (dialogData.Property2Type)
			{
				case MetaDataItemType.String:
					challengeDTO = new MetaDataStringDTO
					{
						PropertyName = dialogData.Property2Name,
						Label = dialogData.Property2Label
					};
					// The property 2 string field is explicitly editable and required.
					challengeDTO.MinimumLength = 0;
					challengeDTO.MinimumLength = 0;
					challengeDTO.IsReadOnly = false;
					challengeDTO.IsOptional = false;
					result.Add(challengeDTO);
					break;

				case MetaDataItemType.Password:
				case MetaDataItemType.PasswordWithConfirm:
					passwordDTO = new MetaDataPasswordDTO
					{
						PropertyName = dialogData.Property2Name,
						Label = dialogData.Property2Label
					};
					passwordDTO.MaximumLength = 63;
					passwordDTO.MinimumLength = 6;
					passwordDTO.IsReadOnly = false;
					passwordDTO.IsOptional = false;
					passwordDTO.SecondLabel = dialogData.Property2Type == MetaDataItemType.PasswordWithConfirm ? dialogData.Property2SndLabel : "";
					passwordDTO.RegEx = "";
					result.Add(passwordDTO);
					break;
			}

			if (dialogData.ParametersCount > 2)
			{
				switch (dialogData.Property3Type)
				{
					case MetaDataItemType.String:
						challengeDTO = new MetaDataStringDTO
						{
							PropertyName = dialogData.Property3Name,
							Label = dialogData.Property3Label,
						};
						// Property 3 is the only property whose optional flag follows the dialog
						// data: it is optional when IsProperty3Required is false.
						challengeDTO.IsOptional = !dialogData.IsProperty3Required;
						result.Add(challengeDTO);
						break;

					case MetaDataItemType.Password:
					case MetaDataItemType.PasswordWithConfirm:
						passwordDTO = new MetaDataPasswordDTO
						{
							PropertyName = dialogData.Property3Name,
							Label = dialogData.Property3Label
						};
						passwordDTO.MaximumLength = 63;
						passwordDTO.MinimumLength = 6;
						passwordDTO.SecondLabel = dialogData.Property3Type == MetaDataItemType.PasswordWithConfirm ? dialogData.Property3SndLabel : "";
						passwordDTO.RegEx = "";
						result.Add(passwordDTO);
						break;
				}
			}

			if (questionType == QuestionType.PhotoTan)
			{
				// The image field borrows Property3Label as its label and shows the file given by
				// ImageFileId, read-only.
				var imageField = new MetaDataImageDTO
				{
					IsReadOnly = true,
					Label = dialogData.Property3Label,
					InfoText = "Sicherheitscode, den ihr Gerät nach dem Scannen des Mosaiks anzeigt.",
					PropertyName = "PhotoTanMosaic",
					ImageFile = dialogData.ImageFileId
				};

				result.Add(imageField);
			}

			return result;
		}

		/// <summary>
		/// GetChallenge
		/// </summary>
		/// <param name="partnerMessage">message</param>
		/// <returns>string</returns>
		private static string GetChallenge(string partnerMessage)
		{
			// Returns the text between the first '[' and the next ']' after it, or an empty
			// string.
			var result = string.Empty;
			if (string.IsNullOrEmpty(partnerMessage))
			{
				return result;
			}

			// IndexOf returns -1 when there is no '[', so start is 0 in exactly that case.
			var start = partnerMessage.IndexOf('[') + 1;
			if (start == 0)
			{
				return result;
			}

			var end = partnerMessage.IndexOf(']', start);
			if (end == -1)
			{
				return result;
			}

			// For example, "Enter [AB12] now" gives start 7 and end 11, so the result is "AB12".
			// "[]" gives an empty string, and GetPageItems then adds no challenge field.
			result = partnerMessage.Substring(start, end - start);

			return result;
		}

		public static Guid GetGuid(short index)
		{
			// Each call returns a different Guid. Only the index bytes are predictable, so keys
			// from different calls with the same index still differ.
			return new Guid(GetGuidByteArray(index));
		}

		private static byte[] GetGuidByteArray(short index)
		{
			// BitConverter gives the two bytes in machine byte order. The Guid constructor reads
			// bytes 6 and 7 as the third group with byte 6 as the low byte, so on a little-endian
			// machine the third group equals the index. For example, 200 appears as "00c8".
			byte[] indexBytes = BitConverter.GetBytes(index);
			// The other 14 bytes stay random.
			var result = Guid.NewGuid().ToByteArray();
			result[6] = indexBytes[0];
			result[7] = indexBytes[1];

			return result;
		}

		/// <summary>
		/// The index is written as text into the third group of a fixed template, so OK's third
		/// group is 0000 and Cancel's is 0001, matching GetGuid(0) and GetGuid(1).
		/// </summary>
		public static readonly Guid BUTTON_OK_KEY = new Guid(string.Format(BUTTON_GUID_TEMPLATE, "0000"));
		public static readonly Guid BUTTON_CANCEL_KEY = new Guid(string.Format(BUTTON_GUID_TEMPLATE, "0001"));

		/// <summary>
		/// This is a const, so it is available when the static readonly keys above are initialized,
		/// even though it is declared after them.
		/// </summary>
		public const string BUTTON_GUID_TEMPLATE = "DA0D1E27-F238-{0}-ABCF-C79B724EF410";
	}
}
