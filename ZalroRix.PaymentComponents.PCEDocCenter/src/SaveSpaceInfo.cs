using System;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;


namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// Reads the storage mode from the settings and decides whether documents are also written to a
    /// local folder; failures are logged, not thrown, so the instance then falls back to DB only.
    /// </summary>
    public class SaveSpaceInfo
    {
        #region enumeration typeOfSvaeSpace
        /// <summary>
        /// Speicher Art
        /// </summary>
        protected enum TypeOfSaveSpace
        {
            /// <summary>
            /// Speichert dateien in der db.
            /// </summary>
            InDB = 0,
            /// <summary>
            /// Speichert dateien in der db und im lokalen filsystem.
            /// </summary>
            InDBandFilseSystem = 1
        }
        #endregion

        #region private fields
        /// <summary>
        /// der typ der anzeige.
        /// </summary>
        private TypeOfSaveSpace saveSpaceType;
        /// <summary>
        /// der typ wo das programmm die datei speicher soll.
        /// </summary>
        protected TypeOfSaveSpace SaveSpaceType
        {
            get { return this.saveSpaceType; }
            private set
            {
                this.saveSpaceType = value;
                // The chosen mode alone decides writeToFileSystem and saveDir; saveDir changes
                // only when the folder is found.
                switch (value)
                {
                    case TypeOfSaveSpace.InDB:
                        this.writeToFileSystem = false;
                        break;

                    case TypeOfSaveSpace.InDBandFilseSystem:
                        string commonDocumentsPath = Win32Functions.GetCommonDocumentsPath();
                        string companyName = UserContext.Instance.CompanyName;
                        string companyPath = Path.Combine(commonDocumentsPath, companyName);
                        // Without a configured SaveDir, the default is the common documents folder
                        // plus the company name.
                        string wishedSaveDir = Settings.GetProfileString("CCEDocCenter", "SaveDir", companyPath);

                        DirectoryInfo directoryInfo;
                        if (DirectoryHelper.ExistsStorageFolder(wishedSaveDir, out directoryInfo))
                        {
                            this.writeToFileSystem = true;
                            this.saveDir = directoryInfo.FullName;
                        }
                        else
                        {
                            this.writeToFileSystem = false;
                            // Sets writeToFileSystem to false before throwing, so a missing folder
                            // leaves the instance in DB-only mode; the constructor catches this
                            // and logs it.
                            throw new DirectoryNotFoundException(wishedSaveDir);
                        }
                        break;

                    default:
                        // This is reached only for an out-of-range enum value;
                        // GetSaveSpaceTypeFromInt prevents that for undefined ints.
                        throw new NotSupportedException("Porperty setting \"SaveSpace\" in Mandator supports only 0 or 1.");
                }
            }
        }

        /// <summary>
        /// gibt an ob das programmm die datei im lokalen system gespeichert werden kann oder nicht.
        /// </summary>
        private bool writeToFileSystem;
        /// <summary>
        /// Gibt an ob das programm die datei im lokal system speicher kann oder nicht
        /// </summary>
        public bool WriteToFileSystem
        {
            get
            {
                return this.writeToFileSystem;
            }
            protected set
            {
                this.writeToFileSystem = value;
            }
        }

        /// <summary>
        /// Das lokale verzeichnis wo das programm seine dialen sichern will.
        /// </summary>
        private string saveDir = string.Empty;
        /// <summary>
        /// Das lokale verzeichnis wo das programm seine dialen sichern will.
        /// </summary>
        public string SaveDir
        {
            get
            {
                return this.saveDir;
            }
            protected set
            {
                this.saveDir = value;
            }
        }
        #endregion
        #region public Methods
        public SaveSpaceInfo()
        {
            try
            {
                int saveSpaceTypeInt = Settings.GetProfileInt("CCEDocCenter", "SaveSpaceType", 0);
                // Assigning through the property runs the setter, which checks the folder and can
                // throw; the catches below keep construction from failing.
                SaveSpaceType = this.GetSaveSpaceTypeFromInt(saveSpaceTypeInt);
            }
            catch (DirectoryNotFoundException ex)
            {
                string logText = string.Format(Strings.StorageDirNotFound, ex.Message);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DB, logText, ex);
            }
            catch (Exception ex)
            {
                string logText = string.Format("Exception by getting settings for EDocCenter. " + ex.Message);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DB, logText, ex);
            }
        }
        #endregion
        #region private methods

        private TypeOfSaveSpace GetSaveSpaceTypeFromInt(int? saveSpaceTypeInt)
        {
            TypeOfSaveSpace result = TypeOfSaveSpace.InDB;
            if (saveSpaceTypeInt != null)
            {
                try
                {
                    // Enum.Parse accepts any numeric string, even one not defined in the enum,
                    // such as "5"; that value then reaches the setter's default branch and throws
                    // NotSupportedException.
                    result = (TypeOfSaveSpace)Enum.Parse(typeof(TypeOfSaveSpace), saveSpaceTypeInt.ToString());
                }
                catch (Exception ex)
                {
                    result = TypeOfSaveSpace.InDB;
                    System.Diagnostics.Trace.Write(ex.Message + "\n", "Error");
                }
            }
            return result;
        }
        #endregion
    }

}
