/*
 * Loads the fixed-width bank master file bcbankenstamm.txt from the configured resource directory
 * into a static list shared by all instances. It then serves lookups by clearing number and builds
 * Raiffeisen institute entries. Init must run first. The list is filled only once per process, and
 * later Init calls just recompute the file path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.Implementation.Data;
using XHelper.ServiceContracts;
using System.IO;
using Sellaza.Welletro.Valnerel.Implementation.Resources;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    internal class SixBankenstamm
    {
        private readonly IHelperManager _helperManager;

        /// <summary>
        /// Static, so each Init call on any instance overwrites it.
        /// </summary>
        private static string bankenstamm = string.Empty;
        public SixBankenstamm(IHelperManager helperManager)
        {
            _helperManager = helperManager;
        }

        /// <summary>
        /// Static and never cleared, so rows read by one instance are visible to all.
        /// </summary>
        private static List<BcBankenstamm> bankenTable = new List<BcBankenstamm>();

        /// <summary>
        /// add RaiffeisenInstitutes from bankenstamm
        /// </summary>
        public void AddRaiffeisenInstitutes(List<Institute> institutes)
        {
            Institute bank = null;
            // Picks rows flagged Raiffeisen with BcArt 2, in ascending Bc order, and appends them
            // to the caller's list without checking for duplicates.
            var raiffeisenBanks = bankenTable.Where(b => b.IsRaiffeisen && b.BcArt == 2).OrderBy(b => b.Bc).ToList();
            foreach (var bnk in raiffeisenBanks)
            {
                bank = new Institute();
                bank.Name = bnk.Name;
                // Joins postcode and place with a space, so Plz "9000" and Ort "X" give "9000 X".
                bank.City = bnk.Plz + " " + bnk.Ort;
                bank.DialogType = 3;
                bank.Bic = bnk.Swift;
                bank.Certificate = "Y";
                bank.Protocol = 8;
                bank.Bc = bnk.Bc;
                institutes.Add(bank);
            }
        }

        public async Task Init()
        {
            if (bankenTable != null)
            {
                var resourcesLocation = _helperManager.ConfigManager.AppSettings["VALNERELResourceDir"];
                // A missing setting throws with the formatted configuration error before any file
                // access.
                if (resourcesLocation == null)
                    throw new Exception(string.Format(StringResource.ErrorConfig, "VALNEREL ResourceDir"));

                bankenstamm = Path.Combine(resourcesLocation.ToString(), "bcbankenstamm.txt");

                // Returns only after the path is set, so the path is refreshed even when the table
                // is already loaded.
                if (bankenTable.Count > 0) return;

                var iniLines = await _helperManager.FileManager.ReadAllLinesFromResources(bankenstamm);
                foreach (var line in iniLines)
                {
                    AddInstitute(line);
                }
            }
        }

        /// <summary>
        /// check and insert bank into memory from bankenstamm text row
        /// </summary>
        private void AddInstitute(string oneLine)
        {
            var bank = new BcBankenstamm();
            // Reads zero-based fixed columns. A line shorter than 298 characters makes Substring
            // throw, and a non-numeric numeric field makes Convert.ToInt32 throw, which aborts
            // Init partway through the load.
            bank.Bc = Convert.ToInt32(oneLine.Substring(2, 5));
            bank.FilialId = oneLine.Substring(7, 4);
            bank.SicNr = oneLine.Substring(16, 6);
            bank.BcHaupsitz = Convert.ToInt32(oneLine.Substring(22, 5));
            bank.BcArt = Convert.ToInt32(oneLine.Substring(27, 1));
            // Clearing numbers 80000 to 81999 count as Raiffeisen, so 80500 gives true and 82000
            // gives false.
            bank.IsRaiffeisen = (bank.Bc >= 80000 && bank.Bc < 82000) ? true : false;
            bank.KurzBez = oneLine.Substring(39, 15).Trim();
            bank.Name = oneLine.Substring(54, 60).Trim();
            bank.Domizil = oneLine.Substring(114, 35).Trim();
            bank.PostAdress = oneLine.Substring(149, 35).Trim();
            bank.Plz = oneLine.Substring(184, 10).Trim();
            bank.Ort = oneLine.Substring(194, 35).Trim();
            bank.LandCode = oneLine.Substring(270, 2).Trim();
            bank.PostKonto = oneLine.Substring(272, 12).Trim();
            bank.Swift = oneLine.Substring(284, 14).Trim();

            bankenTable.Add(bank);
        }

        /// <summary>
        /// return one bank by bc number
        /// </summary>
        public BcBankenstamm GetBankFromBc(int bc)
        {
            // Returns the first row with that number, or null if none matches or Init has not
            // loaded the table.
            return bankenTable.FirstOrDefault(b => b.Bc == bc);
        }
    }
}
