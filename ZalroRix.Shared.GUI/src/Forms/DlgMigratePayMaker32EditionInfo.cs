/*
 * Shows a warning that an import is not supported, with a message chosen by the reason passed to
 * the constructor. The message is a resource string with a link tag inserted. It is set as the
 * link label's text and passed with it to GuiUtilities.ActiveLinks. Clicking a link opens the URL
 * stored as that link's data, and a separate button opens the product shop page.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Classes;
using ZalroRix.Shared.Core.Init;

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgMigratePayMaker32EditionInfo: DlgParent
    {
        /// <summary>
        /// Reasons for refusing the import; each one selects its own message in
        /// GetImportNotSupportedForText.
        /// </summary>
        public enum ImportNotSupportedFor
        {
            PM32andCLXPM = 0,
            DiffrentProd = 1,
            OtherCLXNB = 2,
            DifferentFeatures = 3
        };

        public DlgMigratePayMaker32EditionInfo(ImportNotSupportedFor importNotSupportedFor)
        {
            // Must run first, because it creates linkLabel2.
            InitializeComponent();
            this.linkLabel2.Text = GetImportNotSupportedForText(importNotSupportedFor);
            string linkText = this.linkLabel2.Text;
            GuiUtilities.ActiveLinks(this.linkLabel2, linkText);
        }

        /// <summary>
        /// Event Handling für Shop-OK Button
        /// </summary>
        private void OnGoToShopClicked(object sender, EventArgs e)
        {
            // The product-specific shop URL is used first, with the general shop URL from Strings
            // as the fallback.
            string url = InitEnvironment.GetProductResource(InitEnvironment.ProductString.ProductShopUrl);
            if (string.IsNullOrEmpty(url))
            {
                url = Strings.SHOP_URL;
            }
            // If both URLs are empty, nothing is started.
            if (!string.IsNullOrEmpty(url))
            {
                Process.Start(url);
            }
        }
        
        private string GetImportNotSupportedForText(ImportNotSupportedFor importNotSupportedFor)
        {
            string resultString = string.Empty;
            // The same link markup, built from the link URL and link text resources, is inserted
            // into whichever message is chosen.
            string linkTag = "<Link href=\"" + Strings.HinweistextNetBankingLinkUrl + "\">" +
                                Strings.HinweistextNetBankingLinkHere + "</Link>";

            // The mapping does not follow enum order: OtherCLXNB uses Meldung1, DiffrentProd uses
            // Meldung2, PM32andCLXPM uses Meldung3 and DifferentFeatures uses Meldung4. A value
            // outside the enum yields an empty string.
            switch (importNotSupportedFor)
            {
                case ImportNotSupportedFor.PM32andCLXPM:
                    resultString = string.Format(Strings.HinweistextNetBankingMeldung3, linkTag);
                    break;
                case ImportNotSupportedFor.DiffrentProd:
                    resultString = string.Format(Strings.HinweistextNetBankingMeldung2, linkTag);
                    break;
                case ImportNotSupportedFor.OtherCLXNB:
                    resultString = string.Format(Strings.HinweistextNetBankingMeldung1, linkTag);
                    break;
                case ImportNotSupportedFor.DifferentFeatures:
                    resultString = string.Format(Strings.HinweistextNetBankingMeldung4, linkTag);
                    break;
            }

            return resultString;
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the URL held in the clicked link's data through the shell, skipping empty
            // ones.
            string linkUrl = e.Link.LinkData.ToString();
            if (!string.IsNullOrEmpty(linkUrl))
            {
                Process.Start(linkUrl);
            }
        }

    }
}
