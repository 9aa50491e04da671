using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;

namespace NorviVo
{
    internal partial class ClassEClientJob1
    {
        /// <summary>
        /// A job started from the contract dialog: its result is not saved to the job queue.
        /// </summary>
        internal void SetJobToLocalJob()
        {
            localJob_doNotSave = true;
        }

        internal void GetResultParams(out bool callSucceeded, out bool gotData, out string error)
        {
            callSucceeded = success;
            gotData = !nodata;
            error = errMsg;
        }

        /// <summary>
        /// A value of the job's parameters (the FTXPARAM line of the job): the "value" attribute of
        /// the first element of that name.
        /// </summary>
        private string GetValueFromParameters(string nodeName, string defaultValue)
        {
            GetValnerelParam(jobNr, modemIniString ?? string.Empty, out string valnerelParam);
            return ClassEbicsOrderParams.GetValueFromParameters(nodeName, defaultValue, valnerelParam);
        }

        /// <summary>
        /// Signature system mode: the installation names a technical user (app.config "SystemId")
        /// and the folder of its EBICS contract ("TechUserDbPath"), whose authentication key then
        /// signs the requests.
        /// </summary>
        private bool GetSystemIdParameter(out string systemId, out string techUserDbPath)
        {
            systemId = ConfigurationManager.AppSettings["SystemId"];
            techUserDbPath = ConfigurationManager.AppSettings["TechUserDbPath"];
            return !string.IsNullOrWhiteSpace(systemId) && !string.IsNullOrWhiteSpace(techUserDbPath);
        }

        /// <summary>
        /// Test delivery of further signatures from files (app.config "TestSignatures").
        /// </summary>
        private bool GetTestSignatures()
        {
            return ConfigurationManager.AppSettings["TestSignatures"] == "true";
        }

        /// <summary>
        /// Raiffeisen camt.053 with the ZZT order type (app.config "ActivateRaiffeisenZZT").
        /// </summary>
        private bool IsActivateRaiffeisenZZT()
        {
            return ConfigurationManager.AppSettings["ActivateRaiffeisenZZT"] == "true";
        }

        /// <summary>
        /// The job code is the EBICS session number of the institute's session table.
        /// </summary>
        private int GetSessionBaseDataSessionNo(int jobCode)
        {
            return jobCode;
        }

        /// <summary>
        /// The EBICS version of the job's contract (H003, H004, H005); empty while the contract does
        /// not exist yet: the contract set-up creates it, every other job reports the missing
        /// contract as its result.
        /// </summary>
        private string GetEbicsVersion()
        {
            string contractFile = string.IsNullOrEmpty(contractXml) ? Path.Combine(contractPath ?? string.Empty, "SELLAZA.Ebics.001.xml") : contractXml;
            if (!File.Exists(contractFile))
                return string.Empty;
            ReadDatabase().GetContractParameters(zvdfLog, out _, out _, out _, out _, out _, out _, out _, out _, out _,
                out string ebicsVersion, out _);
            return ebicsVersion;
        }

        private static Stream GenerateStreamFromString(string stringData)
        {
            return FormEbicsContract1.GenerateStreamFromString(stringData);
        }

        /// <summary>
        /// The local instrument of a pain.008 file as "service level/local instrument", e.g.
        /// "SEPA/CORE" or "CHTA/LSV+", from its first payment information.
        /// </summary>
        private string GetPain008Type(string pain008File)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(pain008File);
            XmlNode serviceLevel = doc.SelectSingleNode("//*[local-name()='PmtTpInf']/*[local-name()='SvcLvl']/*");
            XmlNode localInstrument = doc.SelectSingleNode("//*[local-name()='PmtTpInf']/*[local-name()='LclInstrm']/*");
            return string.Format("{0}/{1}", serviceLevel?.InnerText.Trim(), localInstrument?.InnerText.Trim());
        }

        /// <summary>
        /// The pain.001 version from the namespace of the file's root element.
        /// </summary>
        private Pain001Version GetDetailedPain001Version(string pain001File)
        {
            string ns;
            using (XmlReader reader = XmlReader.Create(pain001File, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                reader.MoveToContent();
                ns = reader.NamespaceURI;
            }
            if (ns.Contains("pain.001.001.03.ch.02")) return Pain001Version.pain_001_001_03_ch_02;
            if (ns.Contains("pain.001.003.03.ch.02")) return Pain001Version.pain_001_003_03_ch_02;
            if (ns.Contains("pain.001.001.02")) return Pain001Version.pain_001_001_02;
            if (ns.Contains("pain.001.001.03")) return Pain001Version.pain_001_001_03;
            if (ns.Contains("pain.001.003.03")) return Pain001Version.pain_001_003_03;
            return Pain001Version.Unknown;
        }

        /// <summary>
        /// Moves an existing file aside to "name.old" (or "name.old_1", ...) and returns that name.
        /// </summary>
        private string SaveExistingOldTargetfile(string targetFile)
        {
            return MoveToFreeName(targetFile, targetFile + ".old");
        }

        /// <summary>
        /// Moves a newly extracted file to "name.new" (or "name.new_1", ...) and returns that name.
        /// </summary>
        private string SaveNewTargetfile(string targetFile)
        {
            return MoveToFreeName(targetFile, targetFile + ".new");
        }

        private string MoveToFreeName(string file, string baseName)
        {
            string name = baseName;
            for (int idx = 1; File.Exists(name); idx++)
                name = string.Format("{0}_{1}", baseName, idx);
            File.Move(file, name);
            return name;
        }

        /// <summary>
        /// The zipped order data holds one document: it is written to targetFile; the archive is
        /// deleted if asked.
        /// </summary>
        private void ExtractZip(string zipFile, string targetFile, bool deleteZip)
        {
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                ZipArchiveEntry entry = archive.Entries.First(e => !string.IsNullOrEmpty(e.Name));
                entry.ExtractToFile(targetFile, true);
            }
            if (deleteZip)
                File.Delete(zipFile);
        }

        /// <summary>
        /// Like ExtractZipArchive_ZipArchive for archives whose files lie in subdirectories: the
        /// files are taken out of their directories first.
        /// </summary>
        private void ExtractZipArchiveWithEsr_ZipArchive(string sourceZip)
        {
            string flatZip = sourceZip + ".flat";
            using (ZipArchive source = ZipFile.OpenRead(sourceZip))
            using (ZipArchive flat = ZipFile.Open(flatZip, ZipArchiveMode.Create))
            {
                foreach (ZipArchiveEntry entry in source.Entries.Where(e => !string.IsNullOrEmpty(e.Name)))
                {
                    using (Stream from = entry.Open())
                    using (Stream to = flat.CreateEntry(entry.Name).Open())
                    {
                        from.CopyTo(to);
                    }
                }
            }
            File.Delete(sourceZip);
            File.Move(flatZip, sourceZip);
            ExtractZipArchive_ZipArchive(sourceZip);
        }
    }
}
