/*
 * Shows one modal dialog that converts a beneficiary address and a bank address together, each in
 * its own TBAddressConverter. The constructor parses whichever line lists are non-empty and
 * converts them to the target type. A list left empty keeps the null ConvertedAddress set in the
 * designer, so its checks are skipped and its properties return null. When shown, the dialog may
 * lend the bank's country code to the beneficiary address, then disables OK if either present
 * address fails IsValid(false). Callers read the typed properties after an OK result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.GUI.Controls;

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgStructuredAddressesConverter : DlgParent
    {
        public DlgStructuredAddressesConverter(AddressType targetAddressType, List<string> beneficiaryAddressLines, List<string> bankAddressLines, string countryCodeHint)
        {
            InitializeComponent();

            labelConversionText.Text = Strings.AddressConversionText;
            btnOK.Text = Strings.Ok;
            btnCancel.Text = Strings.Cancel;
            this.Text = Strings.AddressConverter;

            groupBoxBeneficiaryAddress.Text = Strings.BeneficiaryAddress;
            groupBoxBank.Text = Strings.BankAddress;

            // Unlike the single-address dialog, an empty list leaves this control untouched rather
            // than giving it empty addresses.
            if (beneficiaryAddressLines != null && beneficiaryAddressLines.Count > 0)
            {
                var unstructured = UnstructuredAddressParser.Parse(beneficiaryAddressLines);
                tbAddressConverterBeneficiary.UnstructuredAddress = unstructured;
                tbAddressConverterBeneficiary.ConvertedAddress = targetAddressType == AddressType.Structured
                    ? StructuredAddressParser.Parse(unstructured, false) as AddressBase
                    : InternationalAddressParser.Parse(unstructured, countryCodeHint) as AddressBase;
            }
            if (bankAddressLines != null && bankAddressLines.Count > 0)
            {
                var unstructured = UnstructuredAddressParser.Parse(bankAddressLines);
                tbAddressConverterBank.UnstructuredAddress = unstructured;
                tbAddressConverterBank.ConvertedAddress = targetAddressType == AddressType.Structured
                    ? StructuredAddressParser.Parse(unstructured, false) as AddressBase
                    : InternationalAddressParser.Parse(unstructured, countryCodeHint) as AddressBase;
            }

            Shown += DlgStructuredAddressesConverter_Shown;
        }

        void DlgStructuredAddressesConverter_Shown(object sender, EventArgs e)
        {
            var bankCountryCode = string.Empty;
            AddressBase bankAddress = null;
            AddressBase beneficiaryAddress = null;

            if (tbAddressConverterBank != null && tbAddressConverterBank.ConvertedAddress != null)
            {
                // The bank's country code is kept only when the whole bank address passes
                // IsValid(false); otherwise bankCountryCode stays empty and nothing is copied
                // below.
                if(tbAddressConverterBank.ConvertedAddress.IsValid(false))
                {
                    bankCountryCode = tbAddressConverterBank.ConvertedAddress.CountryCode;
                }

                bankAddress = tbAddressConverterBank.ConvertedAddress;
                // Assigning the same address back runs the control's setter again once the form is
                // visible.
                tbAddressConverterBank.ConvertedAddress = bankAddress;                
            }   

            if (tbAddressConverterBeneficiary != null && tbAddressConverterBeneficiary.ConvertedAddress != null)
            {
                beneficiaryAddress = tbAddressConverterBeneficiary.ConvertedAddress;
                if(!string.IsNullOrWhiteSpace(bankCountryCode) && CountryCodeManager.IsAValidCountryCode(bankCountryCode))
                {
                    //If the bank country code is valid and the beneficiary isn't.
                    if(!beneficiaryAddress.IsValid(false) && beneficiaryAddress.IsValid(true))
                    {
                        // Example: the bank address is valid and its code is accepted by
                        // CountryCodeManager, while the beneficiary passes IsValid(true) but fails
                        // IsValid(false). The beneficiary then takes the bank's code, and the
                        // control receives the changed address on the next line.
                        beneficiaryAddress.CountryCode = bankCountryCode;    
                    }
                }
                tbAddressConverterBeneficiary.ConvertedAddress = beneficiaryAddress;
            }

            //First look at the beneficiary address, then the bank
            if (beneficiaryAddress != null && !beneficiaryAddress.IsValid(false))
            {
                // Returning early skips the bank check, which could only disable the button again,
                // so the result is the same either way.
                btnOK.Enabled = false;
                return;
            }
            
            // A null bankAddress means no bank lines were given, and that does not block OK.
            if (bankAddress != null && !bankAddress.IsValid(false))
            {
                btnOK.Enabled = false;
            }    
           
        }

        public StructuredAddress StructuredBeneficiaryAddress
        {
            // Each typed property returns null when its control holds no address or one of the
            // other type, so after OK only the pair matching targetAddressType is filled.
            get { return tbAddressConverterBeneficiary.ConvertedAddress as StructuredAddress; }
        }

        public StructuredAddress StructuredBankAddress
        {
            get { return tbAddressConverterBank.ConvertedAddress as StructuredAddress; }
        }

        public InternationalAddress InternationalBeneficiaryAddress
        {
            get { return tbAddressConverterBeneficiary.ConvertedAddress as InternationalAddress; }
        }

        public InternationalAddress InternationalBankAddress
        {
            get { return tbAddressConverterBank.ConvertedAddress as InternationalAddress; }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }


        private void btnOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
