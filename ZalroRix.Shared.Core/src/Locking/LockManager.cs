using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading;
using ZalroRix.Shared.Core.Log;
using LogLevel = ZalroRix.Shared.Core.Log.LogManager.LogLevel;
using LogType = ZalroRix.Shared.Core.Log.LogManager.LogType;

namespace ZalroRix.Shared.Core.Locking
{
    /// <summary>
    /// Coordinates locks between processes through a shared folder. Each process keeps an owner
    /// file open while it lives, and LockTable.xml holds all areas, opened with exclusive access as
    /// the mutex across processes.
    /// </summary>
    public class LockManager : IDisposable
    {
        protected bool isDisposed;

        private const string LockOwnerPrefix = "LockOwner_";
        private readonly TimeSpan maxTimeForUnlocking = new TimeSpan(hours: 0, minutes: 0, seconds: 10);
        private const string LockTableFileName = "LockTable.xml";
        private const int RandomWaitForLockTable = 10;
        private const int RandomWaitForLockedArea = 100;

        private string lockingFilePath;
        private string applicationUserName;
        private int maxLicenses;
        private FileStream lockingFile;
        private LockOwner currentLockOwner;
        private readonly object lockObject = new object();
        private readonly Random random = new Random();
        private readonly string lockTablePath;


        /// <summary>
        /// LockManager provides functions to register applications to central server. 
        /// Features include application locking on network server
        /// </summary>
        /// <param name="coordinationDirectory">The path of the directory where all lock managers have to write
        /// their files. All lock managers that need to coordinate with each other have to use the same directory. 
        /// They may use different paths pointing to the same directory at the server side via mapped drives.
        /// (e.g. if the server is called aServerName and is handling the Export for users, 
        /// a directory aDirectoryPath will need access from all lock manager clients. The path of this directory
        /// will then for one user be "Q:\aDirectoryPath", for another "H:\aDirectoryPath", for a third
        /// "\\aServerName\aDirectoryPath" and so on)
        /// </param>
        /// <param name="applicationUserName">The User Name of the application that uses the lockManager</param>
        /// <param name="maxLicenses"></param>
        /// <param name="isEnabled">true if local lock</param>
        public LockManager(string coordinationDirectory, string applicationUserName, int maxLicenses, bool isEnabled)
        {
            CoordinationDirectory = coordinationDirectory;
            ApplicationUserName = applicationUserName;
            MaxLicenses = maxLicenses;
            IsEnabled = isEnabled;          
          
            if (IsEnabled)
            {
                if (!Directory.Exists(coordinationDirectory))
                {
                    throw new DirectoryNotFoundException(coordinationDirectory);
                }

                CreateCurrentLockOwner();
                // While this owner file stays open, other processes cannot delete it, which marks
                // the process as alive. Once it is deleted, its areas are treated as abandoned.
                CreateAndOpenOurLockingFile();

                lockTablePath = Path.Combine(coordinationDirectory, LockTableFileName);
            }

            ActiveLocks = new List<Lock>();
        }



        ~LockManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        //disposing=>true will be passed during dispose. Otherwise all attached times will be annihilated  by garbage collector (disposing=>false)
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                isDisposed = true;

                try
                {
                    if (disposing)
                    {
                        //dispose all active locks
                        //dispose starts from the lowest level and the deeper it goes the mor locks the the manager has from the current application. In case of significantly
                        //proceedings it may happen that locks will be removed in background --> object in loop.removed
                        //to avoid this the indexer will be used instead of using foreach-loop

                        for (int i= ActiveLocks.Count-1; i >= 0; --i)
                        {
                            try
                            {
                                ActiveLocks[i].Dispose();
                            }
                            catch(Exception ex)
                            {
                                LogManager.Instance.WriteLogMsg(LogLevel.Error, LogType.Technical, "Dispose lock failed", ex);
                                ActiveLocks[i] = null; // Bugzilla ( 12163 ) Objektverweise müssen den richtigen Datentyp bekommen
                  
                            }

                        }

                    
                    }

                    // Runs on finalization as well, so a process that did not dispose still gives
                    // up its owner file.
                    CloseAndDeleteOurLockingFile();
                }
                catch (Exception ex)
                {
                    LogManager.Instance.WriteLogMsg(LogLevel.Error, LogType.Technical, "Dispose failed", ex);
                }

            } 
        }


        /// <summary>
        /// Attempts to lock the specified areas for the specified time.
        /// In doing so several thinks are done. Newly locked areas must not interset active ones
        /// </summary>
        /// <param name="maxTime"></param>
        /// <param name="conflictingLockArea"></param>
        /// <param name="areas"></param>
        /// <returns></returns>
        /// <exception cref="LockException"></exception>
        public Lock Lock(TimeSpan maxTime, out LockArea conflictingLockArea, params LockArea[] areas)
        {

            conflictingLockArea = null;

            //For avoiding lockage all Locks are disables (indepedentantly of manager's present mode)
            if (!IsEnabled) return new Lock(this, new List<LockArea>(areas));

            string lockAreaList = IEnumerables.ToString(areas, "(", ", ", ")");
            
            lock (lockObject) // lock local accesses of all threads
            {
                bool success = false;
                LockOwner conflictingOwner = null;

                // Recreates the owner file if another process deleted it. Without this file, our
                // areas would be purged as belonging to a vanished owner.
                CreateAndOpenOurLockingFile();

                DateTime endTime = DateTime.Now + maxTime;

                do
                {

                   if (ReadLockTable(out FileStream lockTableStream, out LockTable lockTable))
                    {
                        // lockTable has to contain the last updates locking-values
                        // lockTablePath was given thought the constructort of the lock manager

                        List<LockOwner> lockOwners = GetCurrentLockOwners();
                        // Areas whose owner file is gone are removed before the conflict test. The
                        // table is written back even when locking fails, so the cleanup is saved.
                        bool ownersHaveChanged = DeleteLockAreasOfVanishedOwners(lockTable, lockOwners);

                        if (lockTable.AddAreas(out conflictingLockArea, out LockArea ourLockArea, areas))
                        {
                            WriteLockTableAndCloseStream(lockTableStream, lockTable);
                            success = true;
                            break; // succeeded
                        }
                        else
                        {
                          
                            if (ownersHaveChanged)
                            {
                                WriteLockTableAndCloseStream(lockTableStream, lockTable);
                            }
                            else
                            {
                                lockTableStream.Close();
                            }

                            //conflictingLockArea is required to be not null.
                            if(conflictingLockArea.OwnerKey.Equals(LockOwnerKey.Current))
                            {
                                // this can happen if you lock stuff, throw some stuff to the sandbox and attempt to lock the parent
                                throw new LockException("This process tried to lock the same area for itself a second time (intersection)",
                                    "ourLockArea", ourLockArea, new Argument("conflictingLockArea", conflictingLockArea), new Argument("areas", areas));
                            }

                            conflictingOwner = FindOwner(lockOwners, conflictingLockArea.OwnerKey);
                            // The random wait, under 100 ms, spreads out competing processes so
                            // they do not retry in lockstep.
                            Thread.Sleep(random.Next(maxValue: RandomWaitForLockedArea));
                        }
                    }
                    else
                    {
                        Thread.Sleep(random.Next(maxValue: RandomWaitForLockTable));
                    }
                } while (DateTime.Now < endTime);

                if (success)
                {
                    LogManager.Instance.WriteLogMsg(LogLevel.Information, LogType.Technical, $"Locked areas {lockAreaList}");
                    var result = new Lock(this, new List<LockArea>(areas));
                    ActiveLocks.Add(result);
                    return result;
                }
                else
                {
                    //in some cases like Exports in specified fixed perios  file may get locked for a long time. In order to show such an error prevelige is given
                    if (conflictingLockArea == null)
                    {
                        LogManager.Instance.WriteLogMsg(LogLevel.Warning, LogType.Technical, "LockTable was blocked for a long time (read timeout)");

                    }
                    else
                    {
                        string cOwnerKey = (conflictingOwner != null) ? conflictingOwner.ProcessName : "";
                        string cOwnerWindowsUserName = (conflictingOwner != null) ? conflictingOwner.WindowsUserName : "";
                        string cOwnerAppUserName = (conflictingOwner != null) ? conflictingOwner.ApplicationUserName : "";

                        LogManager.Instance.WriteLogMsg (LogLevel.Warning, LogType.Technical,
                            $"Locking areas {lockAreaList} failed. Conflicting area is {conflictingLockArea} of {conflictingLockArea.OwnerKey} ({cOwnerKey}) of user {cOwnerWindowsUserName}\\{cOwnerAppUserName}");                       
                    }
    
                    // On timeout the caller gets null, not an exception. conflictingLockArea tells
                    // it why.
                    return null;
                }

            }
        }          

        /// <summary>
        /// Removes specified locks from lock table. 
        /// At first area will be locked then the process will be executed finally the lcked area will be unlocked
        /// </summary>
        /// <param name="locks">The locks to remove from the lock table</param>
        /// <exception cref="LockException"></exception>
        public void Unlock(params Lock[] locks)
        {
           
            if (!IsEnabled) { return; }
            
            lock(lockObject)
            {
                bool success = false;

                // Unlock uses a fixed 10 s limit, whatever timeout the lock was taken with.
                DateTime endTime = DateTime.Now + maxTimeForUnlocking;

                do
                {


                    if (ReadLockTable(out FileStream lockTableStream, out LockTable lockTable))
                    {

                        foreach (Lock currLock in locks)
                        {
                            lockTable.RemoveAreas(currLock.LockedAreas);
                            ActiveLocks.Remove(currLock);
                        }

                        WriteLockTableAndCloseStream(lockTableStream, lockTable);

                        success = true;
                        break;
                    }
                    else
                    {
                        //Afte former minimum attempt the table was already blocked.
                        //Long waiting periods may block the whole process for for a long time and the lousy process proceeds will become unstable
                        //Therefore new block activity of the application shoud be lock until manulae aplication restart is excecuted.
                        Thread.Sleep(random.Next(maxValue: RandomWaitForLockTable));
                    }

                } while (DateTime.Now < endTime);

                if (success)
                {
                    string lockAreaList = null;
                   
                    foreach (Lock lo in locks)
                    {
                        string lockArea = IEnumerables.ToString(lo.LockedAreas, ", ");
                        // Only the areas of the last lock end up in the log line, because each
                        // pass replaces lockAreaList.
                        lockAreaList = StringEx.Join(", ", lockArea);
                    }

                    LogManager.Instance.WriteLogMsg(LogLevel.Information, LogType.Technical, $"Unlocked areas {lockAreaList}");
                }
                else
                {
                    LogManager.Instance.WriteLogMsg(LogLevel.Error, LogType.Technical, "Unlock not possible because LockTable is blocked by other processes for a long time");
                    throw new LockException("Unlock not possible because LockTable is blocked by other processes for a long time");
                }

            }

        }

        /// <summary>
        /// Gets or sets a function that's called to show a dialog, if a lock could not be obtained.
        /// 
        /// This function can return LockDialogResult.Retry, so the user can close the other application und retry locking.
        /// Or it can return LockDialogResult.Cancel, so the user can decide to stop trying.
        /// </summary>
        public ShowRetryDialogDelegate ShowRetryDialog { get; set; }

        /// <summary>
        /// Tries lock the specified areas for the specified time segment. If the area cannot be locked a dialog will be presented before rery with fresh timestap
        /// </summary>
        /// <param name="owner">the owner of the retry-dialog</param>
        /// <param name="maxTime">timespan for lockage</param>
        /// <param name="conflictingLockArea"></param>
        /// <param name="areas"></param>
        /// <returns></returns>
        public Lock LockWithRetry(System.Windows.Forms.IWin32Window owner, TimeSpan maxTime, out LockArea conflictingLockArea, params LockArea[] areas)
        {
            Assertions.CheckObject("ShowRetryDialog", ShowRetryDialog);


            Lock resultingLock;

            System.Windows.Forms.DialogResult result;

            do
            {
                resultingLock = this.Lock(maxTime, out conflictingLockArea, areas);
                if (resultingLock != null) { break; }

                LockArea ourLockArea = null;
                LockOwner conflitingLockOwner = null;

                if (conflictingLockArea != null)
                {
                    // If several of our areas intersect the conflict, the last one is shown in the
                    // dialog.
                    foreach (LockArea area in areas)
                    {
                        if (area.Intersects(conflictingLockArea))
                        {
                            ourLockArea = area;
                        }
                    }

                    conflitingLockOwner = FindOwner(GetCurrentLockOwners(), conflictingLockArea.OwnerKey);
                }

                result = ShowRetryDialog(owner, ourLockArea, conflictingLockArea, conflitingLockOwner);
            } while (result != System.Windows.Forms.DialogResult.Cancel);

            return resultingLock;
        }

        /// <summary>
        /// Tries to lock the specified areas for the specified time segment. When not all or not  the areas can 
        /// be locked a dialog will be shown to retry with a fresh timestamp
        /// </summary>
        /// <param name="owner">the owner of the retry-dialog</param>
        /// <param name="maxTime">timespan for lockage</param>
        /// <param name="areas"></param>
        /// <returns></returns>
        public Lock LockWithRetry(System.Windows.Forms.IWin32Window owner, TimeSpan maxTime, params LockArea[] areas)
        {
            LockArea conflictingLockArea;
            return LockWithRetry(owner, maxTime, out conflictingLockArea, areas);
        }
        

        /// <summary>
        /// Fetches list of current lock owners 
        /// </summary>
        /// <returns></returns>
        public List<LockOwner> GetCurrentLockOwners()
        {
            List<LockOwner> currentLockOwners = new List<LockOwner>();

            if (IsEnabled)
            {
                lock (lockObject)
                {
                    // Stale owner files are removed first, so only owners still holding their
                    // files open are listed.
                    DeleteAbandonedLockingFiles();

                    string[] fileNames = Directory.GetFiles(CoordinationDirectory, searchPattern: LockOwnerPrefix + "*.xml");

                    foreach (string fileName in fileNames)
                    {
                        using (FileStream stream = File.Open(Path.Combine(CoordinationDirectory, fileName), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            LockOwner currentLockOwner = LockOwner.Read(stream);
                            currentLockOwners.Add(currentLockOwner);
                        }
                    }
                }
            }

            return currentLockOwners;
        }


        /// <summary>
        /// Test of a given area is already locked by the current manager
        /// </summary>
        /// <param name="lockArea"></param>
        /// <returns></returns>
        public bool AreaIsLockedByOurselves(LockArea lockArea)
        {
            lock (lockObject)
            {
                return ActiveLocks.Exists(testLock => testLock.LockedAreas.Exists(testLockArea => testLockArea.Equals(lockArea)));
            }
        }


        public string CoordinationDirectory { get; private set; }

        public string ApplicationUserName
        {
            get { return applicationUserName; }
            set
            {
                if (value != applicationUserName)
                {
                    applicationUserName = value;
                    ApplicationUserNameChanged();
                }
            }
        }

        private void ApplicationUserNameChanged()
        {
            if (IsEnabled)
            {
                lock (lockObject)
                {
                    if (currentLockOwner != null)
                    {
                        currentLockOwner.ApplicationUserName = applicationUserName;

                        // The file is rewritten so that other processes see the new user name.
                        CloseAndDeleteOurLockingFile();
                        try
                        {
                            CreateAndOpenOurLockingFile();
                        }
                        catch (Exception ex)
                        {
                            LogManager.Instance.WriteLogMsg(LogLevel.Warning, LogType.Technical, "Could not update LockingFile with new UserName", ex);
                        }
                    }
                }
            }
        }

        public int MaxLicenses
        {
            get { return maxLicenses; }
            set
            {
                if (value != maxLicenses)
                {
                    maxLicenses = value;
                    ValidateUserCount();
                }
            }
        }

        public void ValidateUserCount()
        {
            if (IsEnabled)
            {
                lock (lockObject)
                {
                    // Failed deletions count other processes that are still alive, and this one
                    // adds 1. With maxLicenses 3 and two live others, the count is 3 and is
                    // allowed, but a third live process throws.
                    if (DeleteAbandonedLockingFiles() + 1 > maxLicenses)
                    {
                        throw new LicenseException(typeof(LockManager));
                    }
                }
            }
        }

        /// <summary>
        /// A LockManager that is disabled, won’t throw an exception on creation 
        /// but on every call to the “Lock” method
        /// </summary>
        public bool IsEnabled { get; private set; }

        private List<Lock> ActiveLocks { get; set; }
               


        #region Private

        private void CreateCurrentLockOwner()
        {
            if (currentLockOwner == null)
            {
                currentLockOwner = new LockOwner();
                var process = Process.GetCurrentProcess();

                currentLockOwner.Key = LockOwnerKey.Current;
                currentLockOwner.ProcessName = process.ProcessName;
                currentLockOwner.WindowsUserName = Environment.UserDomainName + "\\" + Environment.UserName;
                currentLockOwner.ApplicationUserName = ApplicationUserName;
            }

        }

        private void CreateAndOpenOurLockingFile()
        {
            if (lockingFile == null || !File.Exists(lockingFilePath))
            {
                lockingFilePath = GetLockingFilePath(currentLockOwner);

                // Writes the owner data, then reopens the file read-only to hold it.
                // FileShare.Read still lets others read it, but not delete it.
                while (true)
                {
                    using (FileStream stream = File.Open(lockingFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        currentLockOwner.Write(stream);
                        stream.Close();
                    }

                    try
                    {
                        lockingFile = File.Open(lockingFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                    catch (FileNotFoundException)
                    {
                        // if the file was deleted between removing it in the using-statement above 
                        // and opening it as input stream again, we try again from the beginning
                        continue;
                    }

                    break;
                }
            }
        }

        private void CloseAndDeleteOurLockingFile()
        {
            if (lockingFile != null)
            {

                lockingFile.Dispose();
                lockingFile = null;
            }

            if (lockingFilePath != null)
            {
                DateTime endTime = DateTime.Now + maxTimeForUnlocking;
                while (true)
                {
                    try
                    {
                        File.Delete(lockingFilePath);

                    }
                    catch (IOException)
                    {
                        // Waits a fixed 100 ms and retries until the deletion succeeds or the
                        // time limit for unlocking has passed.
                        if (DateTime.Now >= endTime)
                        {
                            LogManager.Instance.WriteLogMsg(LogLevel.Warning, LogType.Technical, "Could not delete LockingFile");
                            break;
                        }
                        Thread.Sleep(RandomWaitForLockedArea);
                        continue;
                    }
                    break;
                }
            }
        }


        private string GetLockingFilePath(LockOwner lockOwner)
        {
            // One owner file per machine and process id, e.g. "LockOwner_PC1_4242.xml".
            return Path.Combine(CoordinationDirectory, LockOwnerPrefix + lockOwner.Key.MachineName + "_" + lockOwner.Key.ProcessId + ".xml");
        }

        private int DeleteAbandonedLockingFiles()
        {
            int numDeletionFailures = 0;

            string[] lockerFiles = Directory.GetFiles(CoordinationDirectory, searchPattern: LockOwnerPrefix + "*.xml");

            foreach (var lockerFile in lockerFiles)
            {
                string lockerFilePath = Path.Combine(CoordinationDirectory, lockerFile);

                // Every owner file except our own gets a deletion attempt. Files that are still
                // open refuse deletion, so only abandoned ones disappear.
                if (lockerFilePath != lockingFilePath)
                {
                    try
                    {
                        File.Delete(lockerFilePath);
                    }
                    catch (FileNotFoundException)
                    {
                        // ignore if another thread has deleted the file meanwhile
                    }
                    catch (UnauthorizedAccessException)
                    {
                        // ignore if another thread in the same process has opened the file
                    }
                    catch (IOException)
                    {
                        // ignore if another process has opened the file, 
                        // but remember such a failure, because it should be reported by the GetLicenseCount method.
                        numDeletionFailures++;
                    }
                }
            }

            return numDeletionFailures;
        }


        private bool DeleteLockAreasOfVanishedOwners(LockTable lockTable, List<LockOwner> owners)
        {

            return lockTable.LockAreas.RemoveAll(area => FindOwner(owners, area.OwnerKey) == null) > 0;
        }

        private LockOwner FindOwner(List<LockOwner> owners, LockOwnerKey ownerKey)
        {
            return owners.Find(owner => owner.Key.Equals(ownerKey));
        }

        private bool ReadLockTable(out FileStream lockTableStream, out LockTable lockTable)
        {
            lockTableStream = null;
            lockTable = null;                  

            try
            {
                // FileShare.None makes this open the cross-process mutex. An IOException means
                // another process holds the table, and false is returned.
                lockTableStream = File.Open(lockTablePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);

            }
            catch (IOException)
            {
            }
                                                       
            if (lockTableStream != null)
            {
                if (lockTableStream.Length == 0)
                {
                    lockTable = new LockTable();
                }
                else
                {
                    lockTable = LockTable.Read(lockTableStream);
                }
            }

            return (lockTable != null);
        }

        private void WriteLockTableAndCloseStream(FileStream lockTableStream, LockTable lockTable)
        {
            lockTableStream.Position = 0;
            lockTable.Write(lockTableStream);
            // Cuts off the tail left over when the new table is shorter than the old one.
            lockTableStream.SetLength(lockTableStream.Position);
            lockTableStream.Close();
        }

        #endregion

        public delegate System.Windows.Forms.DialogResult ShowRetryDialogDelegate(
          System.Windows.Forms.IWin32Window owner, LockArea ourLockArea, LockArea conflictingLockArea, LockOwner lockOwner);
    }
}
