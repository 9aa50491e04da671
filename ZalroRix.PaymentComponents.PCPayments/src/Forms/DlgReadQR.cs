/*
 * Reads a Swiss QR payment code from one of three sources: a typed or scanned code line, an image
 * file, or a PDF. A PDF is first turned into PNG pages by an external converter. Every source ends
 * in ProcessQRCode, which parses and validates the text, stores the result in QRCode and sets the
 * error flags. ProcessFiles resets those flags, picks the source from the text box content, and
 * then either shows the first error or closes the dialog with OK. Callers read QRCode only after
 * an OK result.
 */
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.Shared.SwissQRCode;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

namespace ZalroRix.PaymentComponents.PCPayments.Forms
{
	/// <summary>
	/// The one text box takes a file path, a pasted code line or scanner input. Enter, Tab and the
	/// OK button all lead to ProcessFiles.
	/// </summary>
	public class DlgReadQR : DlgParent
	{
		/// <summary>
		/// Set when no code could be found or parsed. It is checked before the validation flag, so
		/// it wins when both are set.
		/// </summary>
		private bool errorQRNotExist;

		/// <summary>
		/// Set by ProcessQRCode when a code parses but breaks validation rules.
		/// errorQRValidationFailedMsg holds the text shown to the user.
		/// </summary>
		private bool errorQRValidationFailed;

		private IContainer components;

		private System.Windows.Forms.TextBox tbCodeLine;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnCancel;

		private ZalroRix.Shared.GUI.Controls.GlassButton btnOk;

		private System.Windows.Forms.Label label3;

		private ZalroRix.Shared.GUI.Controls.GlassButton glassButton1;

		private System.Windows.Forms.OpenFileDialog openFileDialog1;

		private string errorQRValidationFailedMsg = string.Empty;

		/// <summary>
		/// Holds the result of the most recent parse. In a PDF scan, each page tried replaces it,
		/// so after success it holds the code from the page that passed.
		/// </summary>
		public SwissQRCode QRCode { get; private set; }

		/// <summary>
		/// A given filename is put into the text box, so pressing OK handles it like a path the
		/// user chose.
		/// </summary>
		public DlgReadQR(string filename = null)
		{
			InitializeComponent();
			tbCodeLine.KeyDown += TbCodeLine_KeyDown;
			openFileDialog1.Filter = "PDF|*.pdf|Image files|*.bmp;*.jpg;*.jpeg;*.gif;*.png|Bitmaps|*.bmp|PNG files|*.png|JPEG files|*.jpg;*.jpeg|GIF files|*.gif";
			openFileDialog1.FileName = string.Empty;
			tbCodeLine.Text = ((filename == null) ? string.Empty : filename);
		}

		private void TbCodeLine_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// Every call returns the same folder, so all PDF conversions share it.
		/// </summary>
		private string GetTemporaryDirectory()
		{
			string text = Path.Combine(Path.GetTempPath(), "CLXPDF");
			// This does nothing if the folder already exists.
			Directory.CreateDirectory(text);
			return text;
		}

		/// <summary>
		/// Returns the started process without waiting for it. Start failures are logged and give
		/// null, and the caller then scans whatever the folder holds.
		/// </summary>
		private Process RunPDFConvert(string exportPath, string pdfDoc)
		{
			Process process = null;
			try
			{
				string text = exportPath;
				// For example, "C:\Temp\CLXPDF" becomes "C:\Temp\CLXPDF\PDF", the name prefix for
				// the output pages.
				if (text[text.Length - 1] != '\\')
				{
					text += "\\";
				}
				text += "PDF";
				process = Process.Start(new ProcessStartInfo
				{
					FileName = "pdfconv.exe",
					Arguments = "-r 300 -gray \"" + pdfDoc + "\" \"" + text + "\"",
					WorkingDirectory = Application.StartupPath,
					CreateNoWindow = true,
					WindowStyle = ProcessWindowStyle.Hidden
				});
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, "PDF conversion failed: " + ((ex == null) ? null : ex.ToString()));
			}
			return process;
		}

		/// <summary>
		/// Runs the same checks as the OK button, so code can submit the dialog without a click.
		/// </summary>
		public void ClickOk()
		{
			ProcessFiles();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			ProcessFiles();
		}

		/// <summary>
		/// The text box holds either a file path or the code line itself. All error flags are reset
		/// first so a previous attempt cannot block this one.
		/// </summary>
		private void ProcessFiles()
		{
			errorQRNotExist = false;
			errorQRValidationFailed = false;
			errorQRValidationFailedMsg = string.Empty;
			// The trimmed text is tested as a path. Text that is not an existing file falls
			// through to the code-line branch.
			if (!string.IsNullOrEmpty(tbCodeLine.Text) && File.Exists(tbCodeLine.Text.Trim()))
			{
				bool flag = false;
				FileInfo fileInfo = new FileInfo(tbCodeLine.Text.Trim());
				// The extension includes its dot and is lowercased, so ".PDF" becomes ".pdf" and
				// matches.
				if (fileInfo.Extension.ToLower().Contains("pdf"))
				{
					flag = true;
				}
				if (flag)
				{
					string text = GetTemporaryDirectory();
					// A null process means the converter could not be started. The folder is still
					// scanned.
					Process process = RunPDFConvert(text, fileInfo.FullName);
					if (process != null)
					{
						// The PNG pages exist only once the converter has exited, so the folder is
						// listed after the wait.
						process.WaitForExit();
					}
					// Pages are tried in the order Directory.GetFiles returns them, not sorted by
					// page number.
					string[] files = Directory.GetFiles(text, "*.png");
					errorQRNotExist = true;
					// The flag is true after each page without a valid code, and is cleared again
					// at the first page that yields one.
					for (int i = 0; i < files.Length; i++)
					{
						if (FindQRInImage(files[i]) != null)
						{
							errorQRNotExist = false;
							break;
						}
						errorQRNotExist = true;
					}
					// Deleting the whole folder leaves the next conversion with only its own PNG
					// pages. This works only because FindQRInImage has already disposed each
					// bitmap and released its file lock.
					Directory.Delete(text, true);
				}
				else
				{
					// Only these extensions are decoded. Any other existing file sets no flag
					// here.
					if (fileInfo.Extension.ToLower().Contains("png") || fileInfo.Extension.ToLower().Contains("bmp") || fileInfo.Extension.ToLower().Contains("gif") || fileInfo.Extension.ToLower().Contains("jpeg") || fileInfo.Extension.ToLower().Contains("jpg"))
					{
						// A code that decodes but fails validation must not also set
						// errorQRNotExist, because that message would hide the validation rules.
						if (FindQRInImage(tbCodeLine.Text.Trim()) == null && !errorQRValidationFailed)
						{
							errorQRNotExist = true;
						}
					}
				}
			}
			else
			{
				// The untrimmed text goes to ProcessQRCode. "SPC" may appear anywhere, since
				// TrimStart only removes leading whitespace before Contains.
				if (!string.IsNullOrEmpty(tbCodeLine.Text) && tbCodeLine.Text.TrimStart(Array.Empty<char>()).Contains("SPC"))
				{
					ProcessQRCode(tbCodeLine.Text);
				}
			}
			// A missing or unparsable code is reported before a validation failure. Either one
			// keeps the dialog open.
			if (errorQRNotExist)
			{
				MessageBox.Show(Strings.ErrorQRCodeNotExist, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (errorQRValidationFailed)
			{
				MessageBox.Show(errorQRValidationFailedMsg, "Info", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			// Reached only when neither flag is set.
			base.DialogResult = DialogResult.OK;
			base.Close();
		}

		/// <summary>
		/// Returns the decoded text only if it parses and validates. On failure it returns null,
		/// and ProcessQRCode may have set a flag along the way.
		/// </summary>
		private string FindQRInImage(string imagePath)
		{
			string result = null;
			try
			{
				BarcodeReader barcodeReader = new BarcodeReader();
				// Only QR codes are looked for, and TryHarder trades speed for better detection on
				// large or grey page scans.
				barcodeReader.Options = new DecodingOptions
				{
					TryHarder = true,
					PossibleFormats = new List<BarcodeFormat>
					{
						BarcodeFormat.QR_CODE
					}
				};
				IBarcodeReader barcodeReader2 = barcodeReader;
				// Disposing the bitmap releases the image file.
				using (Bitmap bitmap = new Bitmap(imagePath))
				{
					Result result2 = barcodeReader2.Decode(bitmap);
					if (result2 != null && result2.BarcodeFormat == BarcodeFormat.QR_CODE)
					{
						string text = result2.Text;
						// Text is returned only if it parses and validates. Exceptions are logged
						// and give null.
						if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(text) && text.TrimStart(Array.Empty<char>()).Contains("SPC") && ProcessQRCode(text))
						{
							result = text;
						}
					}
				}
			}
			catch (Exception ex)
			{
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, "QR Processing Failed: " + ((ex == null) ? null : ex.ToString()));
			}
			return result;
		}

		private void TbCodeLine_TextChanged(object sender, EventArgs e)
		{
			// A code line that ends in a tab submits the dialog on its own.
			if (!string.IsNullOrEmpty(tbCodeLine.Text) && tbCodeLine.Text.Contains("SPC") && tbCodeLine.Text.EndsWith("\t"))
			{
				btnOk_Click(null, null);
			}
		}

		private void TbCodeLine_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter submits only a non-code-line entry. Inside a code line, Enter is accepted by
			// the text box as a line break.
			if (!string.IsNullOrEmpty(tbCodeLine.Text) && !tbCodeLine.Text.Contains("SPC") && e.KeyChar == '\r')
			{
				e.Handled = true;
				// Setting Handled keeps the Enter character out of the text box before submitting.
				btnOk_Click(null, null);
				return;
			}
			if (!string.IsNullOrEmpty(tbCodeLine.Text) && tbCodeLine.Text.Contains("SPC") && e.KeyChar == '\t')
			{
				e.Handled = true;
				btnOk_Click(null, null);
				return;
			}
			// Any other key is passed on to the form's own key-press handling.
			base.OnKeyPress(e);
		}

		private string GetErrorMessageFromBrokenRules(List<string> brokenRules)
		{
			if (brokenRules != null && brokenRules.Count > 0)
			{
				// For example, ["A", "B"] gives "A,\nB". Null or empty gives "".
				return string.Join(",\n", brokenRules);
			}
			return string.Empty;
		}

		/// <summary>
		/// QRCode is assigned even when validation fails. Callers read the flags, not the property,
		/// to decide success.
		/// </summary>
		private bool ProcessQRCode(string code)
		{
			// The parse result replaces QRCode before validation, so a failed code still leaves
			// its object there.
			QRCode = SwissQRCode.Parse(code);
			if (QRCode != null)
			{
				List<string> list = new List<string>();
				// Validate fills the list with broken rules, and the list becomes the user message
				// and the log entry.
				if (!QRCode.Validate(list))
				{
					string errorMessageFromBrokenRules = GetErrorMessageFromBrokenRules(list);
					errorQRValidationFailed = true;
					errorQRValidationFailedMsg = Strings.ErrorQRValidation + " " + errorMessageFromBrokenRules;
					Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.Warning, Shared.Core.Log.LogManager.LogType.File, errorMessageFromBrokenRules);
					return false;
				}
				// The amount is logged with two decimals, so 12.5 appears as "12.50".
				string message = string.Format("Codierzeile - Typ: {0}, IBAN: {1}, Referenz: {2}, Betrag: {3:0.00}, Währung: {4}", new object[]
				{
					QRCode.Header.QRType,
					QRCode.CreditorInformation.Iban,
					QRCode.PaymentReference.Reference,
					QRCode.PaymentInformation.Amount,
					QRCode.PaymentInformation.CurrencyCode
				});
				Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.Information, Shared.Core.Log.LogManager.LogType.File, message);
				return true;
			}
			string message2 = string.Format("Invalid QRCode: {0}", code);
			Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.Warning, Shared.Core.Log.LogManager.LogType.File, message2);
			// A parse that yields null counts as "no QR code", not as a validation error.
			errorQRNotExist = true;
			return false;
		}

		/// <summary>
		/// The chosen path only fills the text box. It is processed once OK is pressed.
		/// </summary>
		private void glassButton1_Click(object sender, EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFileDialog1.FileName;
				tbCodeLine.Text = fileName;
			}
		}

		/// <summary>
		/// Frees components created by the designer, then lets the base form dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// AcceptsReturn and AcceptsTab let the text box receive Enter and Tab, which the key-press
		/// and text-changed handlers use to submit. AcceptButton still links Enter to OK when focus
		/// is elsewhere.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgReadQR));
			tbCodeLine = new System.Windows.Forms.TextBox();
			btnCancel = new ZalroRix.Shared.GUI.Controls.GlassButton();
			btnOk = new ZalroRix.Shared.GUI.Controls.GlassButton();
			label3 = new System.Windows.Forms.Label();
			glassButton1 = new ZalroRix.Shared.GUI.Controls.GlassButton();
			openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			customPanel.SuspendLayout();
			SuspendLayout();
			resources.ApplyResources(customPanel, "customPanel");
			customPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			customPanel.Controls.Add(glassButton1);
			customPanel.Controls.Add(label3);
			customPanel.Controls.Add(tbCodeLine);
			helpProvider.SetHelpKeyword(customPanel, resources.GetString("customPanel.HelpKeyword"));
			helpProvider.SetHelpNavigator(customPanel, (System.Windows.Forms.HelpNavigator)resources.GetObject("customPanel.HelpNavigator"));
			helpProvider.SetHelpString(customPanel, resources.GetString("customPanel.HelpString"));
			helpProvider.SetShowHelp(customPanel, (bool)resources.GetObject("customPanel.ShowHelp"));
			resources.ApplyResources(helpProvider, "helpProvider");
			tbCodeLine.AcceptsReturn = true;
			tbCodeLine.AcceptsTab = true;
			resources.ApplyResources(tbCodeLine, "tbCodeLine");
			helpProvider.SetHelpKeyword(tbCodeLine, resources.GetString("tbCodeLine.HelpKeyword"));
			helpProvider.SetHelpNavigator(tbCodeLine, (System.Windows.Forms.HelpNavigator)resources.GetObject("tbCodeLine.HelpNavigator"));
			helpProvider.SetHelpString(tbCodeLine, resources.GetString("tbCodeLine.HelpString"));
			tbCodeLine.Name = "tbCodeLine";
			helpProvider.SetShowHelp(tbCodeLine, (bool)resources.GetObject("tbCodeLine.ShowHelp"));
			tbCodeLine.TextChanged += TbCodeLine_TextChanged;
			tbCodeLine.KeyPress += TbCodeLine_KeyPress;
			resources.ApplyResources(btnCancel, "btnCancel");
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			helpProvider.SetHelpKeyword(btnCancel, resources.GetString("btnCancel.HelpKeyword"));
			helpProvider.SetHelpNavigator(btnCancel, (System.Windows.Forms.HelpNavigator)resources.GetObject("btnCancel.HelpNavigator"));
			helpProvider.SetHelpString(btnCancel, resources.GetString("btnCancel.HelpString"));
			btnCancel.Name = "btnCancel";
			helpProvider.SetShowHelp(btnCancel, (bool)resources.GetObject("btnCancel.ShowHelp"));
			resources.ApplyResources(btnOk, "btnOk");
			helpProvider.SetHelpKeyword(btnOk, resources.GetString("btnOk.HelpKeyword"));
			helpProvider.SetHelpNavigator(btnOk, (System.Windows.Forms.HelpNavigator)resources.GetObject("btnOk.HelpNavigator"));
			helpProvider.SetHelpString(btnOk, resources.GetString("btnOk.HelpString"));
			btnOk.Name = "btnOk";
			helpProvider.SetShowHelp(btnOk, (bool)resources.GetObject("btnOk.ShowHelp"));
			btnOk.Click += btnOk_Click;
			resources.ApplyResources(label3, "label3");
			helpProvider.SetHelpKeyword(label3, resources.GetString("label3.HelpKeyword"));
			helpProvider.SetHelpNavigator(label3, (System.Windows.Forms.HelpNavigator)resources.GetObject("label3.HelpNavigator"));
			helpProvider.SetHelpString(label3, resources.GetString("label3.HelpString"));
			label3.Name = "label3";
			helpProvider.SetShowHelp(label3, (bool)resources.GetObject("label3.ShowHelp"));
			resources.ApplyResources(glassButton1, "glassButton1");
			helpProvider.SetHelpKeyword(glassButton1, resources.GetString("glassButton1.HelpKeyword"));
			helpProvider.SetHelpNavigator(glassButton1, (System.Windows.Forms.HelpNavigator)resources.GetObject("glassButton1.HelpNavigator"));
			helpProvider.SetHelpString(glassButton1, resources.GetString("glassButton1.HelpString"));
			glassButton1.Name = "glassButton1";
			helpProvider.SetShowHelp(glassButton1, (bool)resources.GetObject("glassButton1.ShowHelp"));
			glassButton1.Click += glassButton1_Click;
			openFileDialog1.FileName = "openFileDialog1";
			resources.ApplyResources(openFileDialog1, "openFileDialog1");
			AcceptButton = btnOk;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			CancelButton = btnCancel;
			Controls.Add(btnOk);
			Controls.Add(btnCancel);
			base.HandleEnterKey = false;
			HelpButton = true;
			helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
			helpProvider.SetHelpNavigator(this, (System.Windows.Forms.HelpNavigator)resources.GetObject("$this.HelpNavigator"));
			helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
			Name = "DlgReadQR";
			helpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
			ShowIcon = false;
			Controls.SetChildIndex(btnCancel, 0);
			Controls.SetChildIndex(customPanel, 0);
			Controls.SetChildIndex(btnOk, 0);
			customPanel.ResumeLayout(false);
			customPanel.PerformLayout();
			ResumeLayout(false);
		}
	}
}
