/*
 * Provides shared WinForms helpers for saving a contract automatically, logging and showing
 * exceptions, finding a visible owner form for dialogs, turning <Link href="..."> markup into
 * LinkLabel links, fitting tall forms to the screen, and a cached designer-mode check.
 * AutoSaveContract first resolves a contract id. When no id is found and another contract with the
 * same number or name exists, it shows an error and refuses the save. Otherwise it saves only when
 * neither the mandator nor the user status already grants the contract, then fires the
 * contract-changed event. LogAndShowException writes the log entry first and then shows the error
 * dialog through ShowErrorMessage.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL;

namespace ZalroRix.Shared.GUI.Classes
{
	public class GuiUtilities
	{
		/// <summary>
		/// Passes the given clearing number as the expected one as well, so the clearing-number
		/// mismatch text in the full overload is never produced from here, and passes no work
		/// command.
		/// </summary>
		public static void AutoSaveContract(
			Form parent,
			string contractNumber,
			string valnerelContractId,
			string valnerelClearingNo)
		{
			AutoSaveContract(parent, contractNumber, valnerelContractId, valnerelClearingNo, valnerelClearingNo, null, null);
		}

		public static void AutoSaveContract(
			Form parent,
			string contractNumber,
			string valnerelContractId,
			string valnerelClearingNo,
			string valnerelClearingNoExpected,
			WorkCommand? workCommand = null,
			string workCommandText = null)
		{
			bool mayAutoSave = true;
			int contractId;
			string valnerelContractName = null;

			ValnerelFinancialBusinessFunctions valnerel = new ValnerelFinancialBusinessFunctions();
			// Without a contract number, the id is looked up by a name derived from the contract
			// id. On the other branch valnerelContractName stays null, which later turns off the
			// name-based duplicate check.
			if (String.IsNullOrEmpty(contractNumber))
			{
				// 4401976: Kontoname für VALNEREL-Klimbim bilden
				valnerelContractName = valnerel.GetContractName(valnerelContractId);
				contractId = Contract.GetIdFromContractName(valnerelContractName, valnerelClearingNo, valnerelContractId);
			}
			else
			{
				contractId = Contract.GetIdFromContract(contractNumber, valnerelClearingNo, valnerelContractId);
			}

			// Zero means no stored contract matched. Only then are duplicates searched for, so a
			// contract that is already found goes straight to the save step.
			if (contractId == 0)
			{
				// Konto ist noch nicht vorhanden. Prüfen ob es möglicherweise doppelt vorhanden ist (ValnerelContractId ist anders, Kontonr aber gleich):
				bool exists = false;
				string valnerelExistingContractId = null;

				// 4271813: Doppelkontenabfrage per Kontonr.
				if (!String.IsNullOrEmpty(contractNumber) && valnerel.ExistsSameContractNumber(valnerelContractId, valnerelClearingNo, contractNumber, out valnerelExistingContractId))
				{
					exists = true;
				}
				// 4401976: Doppelkontenabfrage per Kontoname
				if (!String.IsNullOrEmpty(valnerelContractName) && valnerel.ExistsSameContractName(valnerelContractId, valnerelClearingNo, valnerelContractName, out valnerelExistingContractId))
				{
					exists = true;
				}

				if (exists)
				{
					string bankName = BankClearing.Instance.GetBankName(valnerelClearingNo, false);

					string sContractNumberOrName;
					// The message names the contract by its number when one was given, otherwise
					// by the derived name.
					if (!String.IsNullOrEmpty(contractNumber))
					{
						sContractNumberOrName = contractNumber;
					}
					else
					{
						sContractNumberOrName = valnerelContractName;
					}

					string sMessage = String.Format(ZalroRix.Shared.GUI.Strings.ContractAlreadyExists, sContractNumberOrName, bankName);
					// When the clearing numbers match and the work command is unsupported,
					// workCommandText is added if present. No command or a supported one adds the
					// assignment error text instead. A mismatch reports the expected clearing
					// number, the contract number and the actual clearing number.
					if (valnerelClearingNo == valnerelClearingNoExpected)
					{
                        if (workCommand != null &&
						    !valnerel.IsFunctionSupported(valnerelContractId, (WorkCommand)workCommand))
						{
							if (workCommandText != null)
							{
								sMessage += "\n\n" + workCommandText;
							}
						}
						else
						{
                            sMessage += "\n\n" + ZalroRix.Shared.GUI.Strings.ContractErrorAssignment;
						}
					}
					else
					{
                        sMessage += "\n\n" + String.Format(ZalroRix.Shared.GUI.Strings.ContractErrorClearingNo, valnerelClearingNoExpected, contractNumber, valnerelClearingNo);
					}
					MessageBox.Show(parent, sMessage, ZalroRix.Shared.GUI.Strings.String140, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Leads to the final String141 warning instead of any save.
					mayAutoSave = false;
				}
			}

			if (mayAutoSave)
			{
				// Unlike the duplicate branch, this only informs the user, and the save still goes
				// ahead.
				if (workCommand != null && workCommandText != null &&
					!valnerel.IsFunctionSupported(valnerelContractId, (WorkCommand)workCommand))
				{
					MessageBox.Show(parent, workCommandText,
                        ZalroRix.Shared.GUI.Strings.String140, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				// 4271813: Überhaupt auch bei Banken ohne ID einen Augenblick die VID prüfen.
				MandatorContract.MandatorContractStatus mandStatus = MandatorContract.GetMandatorContractStatus(valnerelClearingNo, valnerelContractId, contractNumber, valnerelContractName, out contractId);
				UserContract.UserContractStatus userStatus = UserContract.GetUserContractStatus(contractId);

				// Saves only when both sides report NoPermission or ContractMissing. For example,
				// mandator ContractMissing with user NoPermission saves, while any other status on
				// either side shows the String139 warning.
				if ((mandStatus == MandatorContract.MandatorContractStatus.NoPermission || mandStatus == MandatorContract.MandatorContractStatus.ContractMissing) &&
					(userStatus == UserContract.UserContractStatus.NoPermission || userStatus == UserContract.UserContractStatus.ContractMissing))
				{
					Contract.AutoSaveContract(contractId,
						contractNumber,
						valnerelContractId,
						valnerelClearingNo,
						valnerelContractName);
					// Listeners are notified only after the save call has returned.
					EventCenter.FireContractChanged();
				}
				else
				{
                    MessageBox.Show(parent, string.Format(ZalroRix.Shared.GUI.Strings.String139, contractNumber), 
                        ZalroRix.Shared.GUI.Strings.String140, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			else
			{
                MessageBox.Show(parent, string.Format(ZalroRix.Shared.GUI.Strings.String141, contractNumber),
                    ZalroRix.Shared.GUI.Strings.String140, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public static void LogAndShowException(string msg, Exception ex, string title = null,
											   LogManager.LogLevel logLevel = LogManager.LogLevel.Error,
											   IWin32Window owner = null)
		{
			// Any exception thrown while logging or showing the dialog is caught and only traced,
			// so this method does not throw back to its caller.
			try
			{
				// A null message falls back to the exception's own message, which is then used
				// both as the log text and as the dialog's first argument.
				if (msg == null)
				{
					msg = ex.Message;
				}
				LogManager.Instance.WriteLogMsg(logLevel, LogManager.LogType.Exception, msg, ex);
				ShowErrorMessage(msg, null, ex, title);
			}
			catch (Exception e)
			{
				Trace.WriteLine("'LogAndShowException' failed. Exception: " + e.Message);
			}
		}

		public static void LogAndShowException(Exception ex, string title = null,
											   LogManager.LogLevel logLevel = LogManager.LogLevel.Error,
											   IWin32Window owner = null)
		{
			LogAndShowException(null, ex, title, logLevel, owner);
		}

		public static void ShowErrorMessage(string strMessage, string strDetail = null,
											Exception ex = null, string title = null, IWin32Window owner = null)
		{
			string message;
			// With an exception, the detail and the full exception text are joined with two line
			// breaks between them. Without one, only the detail is passed.
			if (ex != null)
			{
				message = StringEx.Join(Environment.NewLine + Environment.NewLine, new object[] { strDetail, Exceptions.ToText(ex, true) });
			}
			else
			{
				message = strDetail;
			}
			DlgErrorMessage dlg = new DlgErrorMessage(strMessage, message, title);
			dlg.ShowDialog(owner);
		}

		/// <summary>
		/// Versuch Form zu bestimmen, die auf dem Layer über den parent-Formen liegt. Der ActiveForm-Test
		/// wird zurzeit benötigt, damit z.B. der MessageBox.Show aus DlgEnterClearingNo durch den 
		/// Owner verdeckt wird.
		/// </summary>
		public static Form GetDialogOwner()
		{
			// The active form is taken when it exists, is not disposing, has a handle and is
			// visible.
			Form owner = Form.ActiveForm;
			if (owner != null && !owner.Disposing && owner.IsHandleCreated && owner.Visible)
			{
				return owner;
			}
			FormCollection myForms = Application.OpenForms;
			owner = null;
			// Otherwise walks the open forms in order. It takes the first usable form, then
			// replaces it with any later usable form owned by the current pick, so a chain of
			// owned forms ends at its last member. Returns null when no form is usable.
			for (int i = 0; i < myForms.Count; i++)
			{
				Form form = myForms[i];
				if (form.IsHandleCreated && form.Visible && !form.Disposing)
				{
					if (owner == null || form.Owner == owner)
					{
						owner = form;
					}
				}
			}
			return owner;
		}

		/// <summary>
		/// Versuch Form zu bestimmen, die auf dem Layer über den parent-Formen liegt. Der ActiveForm-Test
		/// wird zurzeit benötigt, damit z.B. der MessageBox.Show aus DlgEnterClearingNo durch den 
		/// Owner verdeckt wird.
		/// </summary>
		/// <param name="dialogOwner">Wenn vorhander und sichtbar, wird diese Instanz zurückgegeben</param>
		public static Form GetDialogOwner(Form dialogOwner)
		{
			if (dialogOwner != null && dialogOwner.IsHandleCreated && dialogOwner.Visible && !dialogOwner.Disposing)
			{
				return dialogOwner;
			}
			return GetDialogOwner();
		}

		/// <summary>
		/// Schlüsselworte im label aktiv machen
		/// </summary>
		public static void ActiveLinks(LinkLabel linkLabel, string text)
		{
			string labelText = text;
			linkLabel.Links.Clear();

			// Texteingabe durchsuchen nach "<Link…"
			int startTagPos = labelText.IndexOf("<Link", StringComparison.InvariantCultureIgnoreCase);
			// Each opening tag is removed, its href becomes the link's data, and the text up to
			// the next </Link> becomes the link area. Offsets refer to the text after earlier
			// removals, so they match the final Text. Example: "Go <Link href="x">here</Link>"
			// becomes "Go here" with a link at 3, length 4, data "x".
			while (startTagPos >= 0)
			{
				// ">" suchen
				int endTagPos = labelText.IndexOf(">", startTagPos);

				if (endTagPos >= 0)
				{
					object tag = null;
					// The href search is limited to the opening tag's range. A tag without an href
					// gives the link null data.
					int hrefPos = labelText.IndexOf("href=\"", startTagPos, endTagPos - startTagPos, StringComparison.InvariantCultureIgnoreCase);
					if (hrefPos >= 0)
					{
						int hrefEnd = labelText.IndexOf('"', hrefPos + "href=\"".Length, endTagPos - hrefPos);
						if (hrefEnd >= 0)
						{
							tag = labelText.Substring(hrefPos + "href=\"".Length, hrefEnd - hrefPos - "href=\"".Length);
						}
					}

					// Hilfstext können wir direkt rauslöschen
					labelText = labelText.Remove(startTagPos, endTagPos - startTagPos + 1);

					// nach "</Link>" > suchen:
					int closingTag = labelText.IndexOf("</Link>", startTagPos, StringComparison.InvariantCultureIgnoreCase);
					if (closingTag >= 0)
					{
						labelText = labelText.Remove(closingTag, "</Link>".Length);
						linkLabel.Links.Add(startTagPos, closingTag - startTagPos, tag);
					}
				}
				// The search resumes one character after the tag position. A "<Link" with no
				// following '>' stays in the text unchanged.
				startTagPos = labelText.IndexOf("<Link", startTagPos + 1, StringComparison.InvariantCultureIgnoreCase);
			}

			linkLabel.Text = labelText;
		}

		/// <summary>
		/// Hat das Dialogfenster bei der (Bildschirm) Auflösung 1024 x 768 Probleme?
		/// </summary>
		/// <param name="form"></param>
		public static void ValidateFormHeight(Form form)
		{
			// eventuell vertikale Scrollbar anzeigen
			Screen myScreen = Screen.FromPoint(form.Location);
			System.Drawing.Rectangle bounds = myScreen.WorkingArea;
			// Only forms taller than the working area change. The height is clamped to it, the
			// width grows by one vertical scrollbar width, and the top moves to the screen's top
			// edge. AutoSize is turned off first so the set size holds.
			if (form.Height > bounds.Height)
			{
				int width = form.Width;
				form.AutoSize = false;
				form.Height = bounds.Height;
				form.Width = width + SystemInformation.VerticalScrollBarWidth;
				// wenigstens nach oben abschließend
				form.Location = new System.Drawing.Point(form.Location.X, myScreen.Bounds.Top);
			}
		}

		/// <summary>
		/// Null until the property is first read; after that it holds the cached result.
		/// </summary>
		private static bool? _isInDesignerMode;
		public static bool IsInDesignerMode
		{
			get
			{
				if (!_isInDesignerMode.HasValue)
				{
					// True when the current process is named devenv or the LicenseManager reports
					// design-time usage.
					_isInDesignerMode = Process.GetCurrentProcess().ProcessName == "devenv" ||
										System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime;
				}
				return (bool)_isInDesignerMode;
			}
		}
	}
}
