using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace NorviVo.Tests
{
	/// <summary>
	/// The contract dialog of a new EBICS contract as the contract job opens it (ClassEClientJob1.DisplayContractDlg):
	/// the user picks the bank from the engine's bank list, types the bank's address and the contract's IDs and
	/// presses OK; the contract file then holds them.
	/// </summary>
	public class ContractDialogTests : IDisposable
	{
		private static readonly Assembly NorviVo = Assembly.Load("NorviVo");
		private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		private readonly string dir = Path.Combine(Path.GetTempPath(), "ContractDialogTests_" + Guid.NewGuid().ToString("N"));

		public ContractDialogTests()
		{
			Directory.CreateDirectory(dir);
			// The engine's bank list in its installation folder.
			File.WriteAllLines(Path.Combine(dir, "KommPartner.ini"), new[] { "[ebics]", "count=1", "[ebics0]", "Name=Testbank", "Ort=Zuerich", "bc=8390", "[ebics_8390]", "Section=ebics0" });
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		[Fact]
		public void ContractDialog_OkSavesTheBankAddressAndTheContractIds()
		{
			var form = (Form)Activator.CreateInstance(NorviVo.GetType("NorviVo.FormEbicsContract1", true), "de");
			form.GetType().GetMethod("SetJobParameter", All).Invoke(form, new object[] { 1, 1, "", "", "", "", -1, dir, dir, Path.Combine(dir, "log.txt"), dir });
			string failure = null;
			// Once the dialog is up: the entries, then OK.
			form.Shown += (s, e) => form.BeginInvoke(new Action(() =>
			{
				try
				{
					((ComboBox)Find(form, "comboBoxBank")).SelectedIndex = 0;
					Find(form, "textBoxDns").Text = "ebics.testbank.example";
					Find(form, "textBoxPath").Text = "ebicsweb/ebicsweb";
					Find(form, "textBoxHostId").Text = "TESTHOST";
					Find(form, "textBoxPartnerID").Text = "PARTNER1";
					Find(form, "textBoxUserId").Text = "USER0001";
					((Button)Find(form, "buttonOK")).PerformClick();
				}
				catch (Exception ex)
				{
					failure = ex.ToString();
					form.Close();
				}
			}));
			using (form)
			{
				form.ShowDialog();
				form.GetType().GetMethod("SaveContractInValnerelDb", All).Invoke(form, null);
			}
			Assert.True(failure == null, failure);

			object config = Activator.CreateInstance(NorviVo.GetType("NorviVo.ClassClientConfiguration", true), All, null, new object[] { Path.Combine(dir, "SELLAZA.Ebics.001") }, null);
			config.GetType().GetMethod("LoadConfigData", All).Invoke(config, null);
			object[] parameters = new object[12];
			Assert.True((bool)config.GetType().GetMethod("GetContractParameters", All).Invoke(config, parameters));
			// bic, protocol, dns, path, port, host, partner, user
			Assert.Equal(new object[] { "8390", "https", "ebics.testbank.example", "ebicsweb/ebicsweb", 443, "TESTHOST", "PARTNER1", "USER0001" }, parameters.Skip(1).Take(8).ToArray());
		}

		private static Control Find(Form form, string name)
		{
			Control[] found = form.Controls.Find(name, true);
			Assert.True(found.Length == 1, "no control " + name);
			return found[0];
		}
	}
}
