using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using WelleTro.SELLAZAUpdate.Shared;

namespace WelleTro.SELLAZAUpdate.ApplicationUpdater
{
  internal static class Program
  {
    /// <summary>
    /// SELLAZAApplicationUpdater.exe -a exe -p process -s downloadDir -d installDir -v version -l serviceUrl -g clientGUID -c language
    /// (so startet ihn OnlineUpdate.CopyUpdateFilesToDestination). Die Liste der Update-Dateien steht in downloadDir\clientGUID.
    /// </summary>
    [STAThread]
    private static int Main(string[] args)
    {
      Application.EnableVisualStyles();
      var options = new Dictionary<string, string>();
      for (int i = 0; i + 1 < args.Length; i += 2)
        options[args[i]] = args[i + 1];
      Func<string, string> arg = name => options.TryGetValue(name, out string value) && value.Length > 0 ? value : null;

      var xmlDoc = new XmlDocument();
      xmlDoc.Load(Path.Combine(arg("-s"), arg("-g")));
      var updateInfos = new UpdateInfos();
      updateInfos.Load(xmlDoc.DocumentElement);

      // Backup ins Unterverzeichnis "Backup" der Installation, keine .bak-Dateien, Neustart der Applikation
      var updater = new Updater(arg("-g"), arg("-s"), arg("-d"), arg("-a"), arg("-p"), arg("-v"), arg("-l"),
        Path.Combine(arg("-d"), "Backup"), false, false, false, updateInfos,
        arg("-c") != null ? new CultureInfo(arg("-c")) : CultureInfo.CurrentUICulture);
      updater.Execute();
      return updater.InstallAborted ? 1 : 0;
    }
  }
}
