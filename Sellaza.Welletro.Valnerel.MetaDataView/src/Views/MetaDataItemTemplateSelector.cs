using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.MetaDataView.Views {
	/// <summary>
	/// Selects the MetaData type for a control => view model.
	/// </summary>
	public class MetaDataItemTemplateSelector : DataTemplateSelector, IMetaDataVisitor {
		/// <summary>
		/// Gets or sets the default template, e.g. for MetaData types not explicitly handled by <see cref="IMetaDataVisitor"/>.
		/// </summary>
		public DataTemplate DefaultTemplate { get; set; }
		/// <summary>
		/// Gets or sets the string template.
		/// </summary>
		public DataTemplate StringTemplate { get; set; }
		/// <summary>
		/// Gets or sets the group template.
		/// </summary>
		public DataTemplate GroupTemplate { get; set; }
		/// <summary>
		/// Gets or sets the buttons template.
		/// </summary>
		public DataTemplate ButtonsTemplate { get; set; }
		/// <summary>
		/// Gets or sets the briritor code display template.
		/// </summary>
		public DataTemplate BriritorCodeDisplayTemplate { get; set; }
		/// <summary>
		/// Gets or sets the password template.
		/// </summary>
		public DataTemplate PasswordTemplate { get; set; }
		/// <summary>
		/// Gets or sets the briritor code template.
		/// </summary>
		public DataTemplate BriritorCodeTemplate { get; set; }
		/// <summary>
		/// Gets or sets the drop down template.
		/// </summary>
		public DataTemplate DropDownTemplate { get; set; }
		/// <summary>
		/// Gets or sets the photo tan template.
		/// </summary>
		public DataTemplate PhotoTanDisplayTemplate { get; set; }

		/// <summary>
		/// Gets or sets the selected template.
		/// </summary>
		private DataTemplate SelectedTemplate { get; set; }

		/// <summary>
		/// The actual partner id.
		/// </summary>
		public int? PartnerId { get; set; }

		/// <summary>
		/// Attached so XAML can set the partner id on the ItemsControl that hosts the items;
		/// SelectTemplate reads it from there.
		/// </summary>
		public static readonly DependencyProperty PartnerIdProperty =
			DependencyProperty.RegisterAttached("PartnerId", typeof(int?), typeof(MetaDataItemTemplateSelector));

		public static int? GetPartnerId(DependencyObject obj) {
			return (int?)obj.GetValue(PartnerIdProperty);
		}

		public static void SetPartnerId(DependencyObject obj, int? value) {
			obj.SetValue(PartnerIdProperty, value);
		}

		/// <summary>
		/// Checks obj itself before its parents, so a container that is already a TParentItem is
		/// returned as is; null when no match is found up to the root.
		/// </summary>
		public static TParentItem FindVisualParent<TParentItem>(DependencyObject obj) where TParentItem : DependencyObject {
			while(obj != null) {
				var parent = obj as TParentItem;
				if(parent != null)
					return parent;

				obj = System.Windows.Media.VisualTreeHelper.GetParent(obj);
			}
			return null;
		}

		/// <summary>
		/// Selects the template for the specified MetaData element.
		/// </summary>
		/// <param name="item" type="MetaDataBaseDTO">MetaData element.</param>
		/// <param name="container" type="DependencyObject">Container containing <see cref="MetaDataBaseDTO"/></param>
		/// <returns>Template decision.</returns>
		public override DataTemplate SelectTemplate(object item, DependencyObject container) {
			// Cleared first so an item that is not a MetaDataBaseDTO yields null instead of the
			// template picked for the previous item.
			this.SelectedTemplate = null;

			// PartnerId is looked up only while it has no value; once any lookup finds one, it
			// stays for every later item this selector handles.
			if (!this.PartnerId.HasValue)
			{
				// The partner id comes from the PartnerId attached property on the nearest
				// ItemsControl in the visual tree above the container.
				ItemsControl parentItemsControl = FindVisualParent<ItemsControl>(container);
				this.PartnerId = GetPartnerId(parentItemsControl);
			}

			var dto = item as MetaDataBaseDTO;
			// Accept dispatches to the matching Handle method, which sets SelectedTemplate; a null
			// or non-DTO item skips this and null is returned.
			dto?.Accept(this);

			return this.SelectedTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataBaseDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataBaseDTO">Concrete element.</param>
		public void HandleBase(MetaDataBaseDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataActivityDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataActivityDTO">Concrete element.</param>
		public void HandleActivity(MetaDataActivityDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataBinaryDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataBinaryDTO">Concrete element.</param>
		public void HandleBinary(MetaDataBinaryDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataBoolDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataBoolDTO">Concrete element.</param>
		public void HandleBool(MetaDataBoolDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataButtonsDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataButtonsDTO">Concrete element.</param>
		public void HandleButtons(MetaDataButtonsDTO element) {
			// Buttons get their own template, unlike most scalar types, which share
			// DefaultTemplate.
			this.SelectedTemplate = this.ButtonsTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataChoiceDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataChoiceDTO">Concrete element.</param>
		public void HandleChoice(MetaDataChoiceDTO element) {
			// Plain and radio choices share the drop-down template; combo, auto-complete, toggle
			// and check choices use DefaultTemplate.
			this.SelectedTemplate = this.DropDownTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataDateTimeDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataDateTimeDTO">Concrete element.</param>
		public void HandleDateTime(MetaDataDateTimeDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataDecimalDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataDecimalDTO">Concrete element.</param>
		public void HandleDecimal(MetaDataDecimalDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataDoubleDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataDoubleDTO">Concrete element.</param>
		public void HandleDouble(MetaDataDoubleDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataFileDownloadDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataFileDownloadDTO">Concrete element.</param>
		public void HandleFile(MetaDataFileDownloadDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataFileUploadDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataFileUploadDTO">Concrete element.</param>
		public void HandleFile(MetaDataFileUploadDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataImageDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataImageDTO">Concrete element.</param>
		public void HandleImage(MetaDataImageDTO element) {
			// Images use the photo TAN display template.
			this.SelectedTemplate = this.PhotoTanDisplayTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataIntDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataIntDTO">Concrete element.</param>
		public void HandleInt(MetaDataIntDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataPasswordDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataPasswordDTO">Concrete element.</param>
		public void HandlePassword(MetaDataPasswordDTO element) {
			// Password fields get their own template, separate from StringTemplate.
			this.SelectedTemplate = this.PasswordTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataShortDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataShortDTO">Concrete element.</param>
		public void HandleShort(MetaDataShortDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataStringDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataStringDTO">Concrete element.</param>
		public void HandleString(MetaDataStringDTO element) {
			// Only partner id 230 gets the code templates; a null PartnerId compares unequal here,
			// so it falls through to StringTemplate.
			if(this.PartnerId == 230) {
				// Read-only values use the display template; editable values use the entry
				// template.
				if(element.IsReadOnly) {
					this.SelectedTemplate = this.BriritorCodeDisplayTemplate;
				}
				else {
					this.SelectedTemplate = this.BriritorCodeTemplate;
				}
			}
			else {
				this.SelectedTemplate = this.StringTemplate;
			}
		}

		/// <summary>
		/// Handles <see cref="MetaDataUIntDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataUIntDTO">Concrete element.</param>
		public void HandleUInt(MetaDataUIntDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataUShortDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataUShortDTO">Concrete element.</param>
		public void HandleUShort(MetaDataUShortDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataUrlDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataUrlDTO">Concrete element.</param>
		public void HandleUrl(MetaDataUrlDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataGroupDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataGroupDTO">Concrete element.</param>
		public void HandleGroup(MetaDataGroupDTO element) {
			// Groups get their own template.
			this.SelectedTemplate = this.GroupTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataChoiceRadioDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataChoiceRadioDTO">Concrete element.</param>
		public void HandleChoice(MetaDataChoiceRadioDTO element) {
			this.SelectedTemplate = this.DropDownTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataChoiceComboDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataChoiceComboDTO">Concrete element.</param>
		public void HandleChoice(MetaDataChoiceComboDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataChoiceAutoCompleteDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataChoiceAutoCompleteDTO">Concrete element.</param>
		public void HandleChoice(MetaDataChoiceAutoCompleteDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataChoiceToggleDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataChoiceToggleDTO">Concrete element.</param>
		public void HandleChoice(MetaDataChoiceToggleDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}

		/// <summary>
		/// Handles <see cref="MetaDataChoiceCheckDTO"/> - default operation: select the DefaultTemplate.
		/// </summary>
		/// <param name="element" type="MetaDataChoiceCheckDTO">Concrete element.</param>
		public void HandleChoice(MetaDataChoiceCheckDTO element) {
			this.SelectedTemplate = this.DefaultTemplate;
		}
	}
}
