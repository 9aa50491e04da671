using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.Core.Init
{
  /// <summary>
  /// Holds all the information needed for running PayMaker
  /// in multi mode (more than 1 user can login).
  /// </summary>
  [Serializable]
  public class MultiUserLicenseInfo
  {
    /// <summary>
    /// These markers frame the Base64 block; the generator writes them and the reader strips them.
    /// </summary>
    private const string LICENSEDATA_HEADER = "-----BEGIN LICENSEDATA------";
    private const string LICENSEDATA_FOOTER = "-----END LICENSEDATA------";

    /// <summary>
    /// The license key that is needed when a user creates a new mandate in PayMaker.
    /// </summary>
    public string LicenseKey { get; set; }

    /// <summary>
    /// Some text that identifies the owner of this license key.
    /// </summary>
    public string LicenseOwner { get; set; }

    /// <summary>
    /// The product code for which this license information is valid.
    /// </summary>
    public long ProductCode { get; set; }

    /// <summary>
    /// The maximum version for which this license information is valid.
    /// </summary>
    public Version MaxVersion { get; set; }

    /// <summary>
    /// The minimum version for which this license information is valid.
    /// </summary>
    public Version MinVersion { get; set; }

    /// <summary>
    /// Reads the license information from the config value (server or DB). The configValue
    /// is a Base-64 encoded string of the license information. The string can contain
    /// comment lines, whitespace and line feed/carriage return characters.
    /// </summary>
    /// <param name="configValue">Base-64 encoded license information.</param>
    /// <returns>The multi user license information object or <code>null</code> if no valid value was found.</returns>
    public static MultiUserLicenseInfo ReadLicenseInfo(string configValue)
    {
      string infoString = configValue;
      MultiUserLicenseInfo info = null;
      if (!String.IsNullOrEmpty(infoString))
      {
        try
        {
          // Line breaks are removed first because the generator wraps the Base64 text at 80
          // characters.
          infoString = infoString.Replace("\r", "").Replace("\n", "");
          int headerIndex = infoString.IndexOf(LICENSEDATA_HEADER);
          if (headerIndex >= 0)
          {
            infoString = infoString.Substring(headerIndex + LICENSEDATA_HEADER.Length);
          }
          int footerIndex = infoString.LastIndexOf(LICENSEDATA_FOOTER);
          // Using > 0 rather than >= 0 means a footer at position 0 is not stripped, and decoding
          // then fails.
          if (footerIndex > 0)
          {
            infoString = infoString.Substring(0, footerIndex);
          }

          // Text outside the markers, such as the generator's product/version/owner lines, must
          // already be removed here or Base64 decoding throws.
          byte[] data = Cryptor.DecryptBytes(Convert.FromBase64String(infoString));
          System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
          // The binder allows only this type and Version; any other type in the stream throws and
          // is reported to the user.
          formatter.Binder = new LicenseInfoBinder();
          using (MemoryStream dataStream = new MemoryStream(data))
          {
            info = (MultiUserLicenseInfo)formatter.Deserialize(dataStream);
          }
        }
        catch (Exception ex)
        {
          // Every failure shows a modal message box and then returns null, so this method must run
          // where UI is allowed.
          string msg = String.IsNullOrEmpty(ex.Message) ? ex.GetType().ToString() : ex.Message;
          MessageBox.Show(String.Format(Strings.MultiUserLicenseWrongSyntax, msg), null, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      return info;
    }

    /// <summary>
    /// Generate the value to be used for the configuration key MultiUserLicenseInfo (Bugzilla1888).
    /// </summary>
    /// <returns>The value to be used in MSL.config or DB</returns>
    public static string GenerateLicenseInfo(MultiUserLicenseInfo licenseInfo, string productName)
    {
      BinaryFormatter formatter = new BinaryFormatter();
      string licenseInfoString;
      using (MemoryStream dataStream = new MemoryStream())
      {
        formatter.Serialize(dataStream, licenseInfo);
        licenseInfoString = Convert.ToBase64String(Cryptor.EncryptBytes(dataStream.ToArray()));
      }
      StringBuilder valueBuilder = new StringBuilder();
      // These heading lines go before the header marker and are there only for reading;
      // ReadLicenseInfo drops them.
      valueBuilder.AppendLine(String.Format("Produkt: {0}", productName));
      valueBuilder.AppendLine(String.Format("Version: {0}", licenseInfo.MaxVersion));
      valueBuilder.AppendLine(String.Format("Für: {0}", licenseInfo.LicenseOwner));
      valueBuilder.AppendLine(LICENSEDATA_HEADER);
      int i = 0;
      // Example: 170 chars gives lines of 80, 80 and 10. An exact multiple of 80 ends with a full
      // line, never an empty one.
      for (; licenseInfoString.Length - i > 80; i += 80)
      {
        valueBuilder.AppendLine(licenseInfoString.Substring(i, 80));
      }
      valueBuilder.AppendLine(licenseInfoString.Substring(i));
      valueBuilder.AppendLine(LICENSEDATA_FOOTER);
      return valueBuilder.ToString();
    }

    /// <summary>
    /// Only allows the types that make up the license information to be deserialized.
    /// </summary>
    private sealed class LicenseInfoBinder : SerializationBinder
    {
      public override Type BindToType(string assemblyName, string typeName)
      {
        if (typeName == typeof(MultiUserLicenseInfo).FullName)
          return typeof(MultiUserLicenseInfo);
        if (typeName == typeof(Version).FullName)
          return typeof(Version);
        throw new SerializationException("Unexpected type in license data: " + typeName);
      }
    }
  }
}
