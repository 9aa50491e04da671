/*
 * Turns a list of payment status records into one line of text each and appends the lines to the
 * designer-built list box. Each line holds the record's creation date and time if present, its
 * long status text if a status flag is present, and, for records that are not Accepted, the stored
 * status text. When that text holds a four-character code in parentheses that maps to a known
 * reason and has a translation for the current culture's language, the raw text is replaced by the
 * translation, the code and any trailing detail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Resources;
using System.Text.RegularExpressions;
using Pain002StatusCode = ZalroRix.PaymentComponents.PCPayments.Classes.Pain002Feedback.StatusCode;

namespace ZalroRix.PaymentComponents.PCPayments.Controls
{
    public partial class PainStatusPanel2 : UserControl
    {
        #region properties
        /// <summary>
        /// Write-only property: each assignment adds one line per element and keeps the existing
        /// list box items. A null list throws in the foreach.
        /// </summary>
        public List<ZalroRix.Shared.DAL.DalUserData.Pain002StatusInfo> ListPain002StatusInfo
        {
            set
            {
                string statusReasonCode = string.Empty;
                string statusReasonInfo = string.Empty;
                string statusInfoText;
                Pain002StatusCode status;
                string addInfo, desc;
                Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.StatusReasonCode ec = default(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.StatusReasonCode);

                foreach (ZalroRix.Shared.DAL.DalUserData.Pain002StatusInfo info in value)
                {
                    statusInfoText = String.Empty;

                    if (info.StatusCreated.HasValue)
                    {
                        statusInfoText += String.Format("{0}, {1}  ",
                            info.StatusCreated.Value.ToShortDateString(),
                            info.StatusCreated.Value.ToShortTimeString());
                    }

                    // Undefined stays when no flag is present, so such records still get their
                    // status text appended below.
                    status = Pain002StatusCode.Undefined;
                    if (info.SELLAZAStatusFlag.HasValue)
                    {
                        status = ZalroRix.PaymentComponents.PCPayments.Classes.Pain002Feedback.GetStatus(info.SELLAZAStatusFlag);
                        statusInfoText += String.Format("{0}",
                            ZalroRix.PaymentComponents.PCPayments.Classes.Pain002Feedback.GetStatusTextLong(status));
                    }

                    // Accepted records never show status text, even when some is stored.
                    if (status != Pain002StatusCode.Accepted && (! String.IsNullOrEmpty(info.SELLAZAStatusText)))
                    {
                        statusReasonCode = string.Empty;
                        statusReasonInfo = string.Empty;

                        addInfo = info.SELLAZAStatusText;
                        if (addInfo.Contains("StatusReason-Code"))
                        {
                            // Finds the first code of four uppercase letters or digits in
                            // parentheses, such as "(AB12)".
                            Match m = Regex.Match(addInfo, @"\([A-Z0-9]{4}\)");
                            if (m.Success)
                            {
                                // The +6 skips the whole six-character match, so "(AB12) late"
                                // gives detail "late". Quotes are removed only when they come
                                // straight after the parenthesis, because the quote trim runs
                                // before the whitespace trim.
                                statusReasonInfo = info.SELLAZAStatusText.Substring(info.SELLAZAStatusText.IndexOf(m.Value) + 6).TrimStart('"').Trim();
                                statusReasonCode = m.Value.Substring(1, 4);
                                
                                // A code with no matching enum description leaves addInfo as the
                                // raw stored text.
                                if (Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.TryParseByDescription(statusReasonCode, out ec))
                                {
                                    // Looks up the enum member name with the current culture's
                                    // two-letter language code. An empty result also keeps the raw
                                    // text.
                                    desc = Sellaza.Welletro.DocumentHandler.Resources.ExternalCodeSetTranslation.Get(ec.ToString(),
                                        System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                                    if (!String.IsNullOrEmpty(desc))
                                    {
                                        // For example, translation "T", code AB12 and detail
                                        // "late" give "T [AB12] | late".
                                        addInfo = String.Format("{0} [{1}]",
                                            desc, statusReasonCode);

                                        if (!String.IsNullOrWhiteSpace(statusReasonInfo))
                                        {
                                            addInfo += String.Format(" | {0}",
                                                statusReasonInfo);
                                        }
                                    }
                                }
                            }
                        }

                        statusInfoText += String.Format(": {0}",
                                addInfo);
                    }

                    this.lbStatusInfoText.Items.Add(statusInfoText);
                }
            }
        }
        #endregion

        #region constructor
        public PainStatusPanel2()
        {
            InitializeComponent();
        }
        #endregion
    }
}
