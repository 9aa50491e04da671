using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using static ZalroRix.Shared.Core.Utilities;
using ZalroRix.Shared.Core.WaitCursor;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL.ValnerelLogFile;
using SELLAZA.CoreLib;
using ZalroRix.Shared.SDK;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    internal class ValnerelApi
    {
        #region Singleton pattern implementation
        /// <summary>
        /// The single shared instance. Load state, mode and cache live in instance fields, so only
        /// calls through Instance share them.
        /// </summary>
        private static readonly ValnerelApi ValnerelInst = new ValnerelApi();

        public ValnerelApi() { }

        internal static ValnerelApi Instance
        {
            get
            {
                return ValnerelInst;
            }
        }
        #endregion //Singleton pattern implementation

        #region Variables
        internal const int ResultOk = 0;
        private const int TerminateSession = 1;
        private const int KeepSession = 0;

        /// <summary>
        /// Result codes the wrapper returns itself when a mode change, library load, lookup, or
        /// call fails, as opposed to codes from VALNEREL.
        /// </summary>
        private const int ValnerelResultChangeModeFailed = 999996;
        private const int ValnerelResultFailed = 999997;
        private const int ValnerelResultExceptionOccurred = 999998;
        private const int ValnerelResultUninitialized = 999999;

        //ATTENTION: 
        //These constants are members of "enum SWOX_ERROR_CLIENT" defined in "sxclninc.h": 
        //	VALNEREL_ERRCL_NODATA  = SWOX_ERRFIRST_CL + 6 = 1800 + 6 = 1806
        //	VALNEREL_ERRCL_USRCAN  = SWOX_ERRFIRST_CL + 7 = 1800 + 7 = 1807
        internal const int ValnerelResultNoData = 106; //=1806-1700
        internal const string ValnerelResultNoDataText = "106";
        internal const int ValnerelResultUserCancel = 107; //=1807-1700
        internal const string ValnerelResultUserCancelText = "107";

        private const string FileNameSwoxDll = "swox.dll";
        private const string FileNameSwoxExe = "swox.exe";
        private const string FileNameSwoxEngDll = "swoxEng.dll";
        private const string FileNameSwoxFreDll = "swoxFre.dll";
        private const string FileNameSwoxGerDll = "swoxGer.dll";
        private const string FileNameSwoxItlDll = "swoxItl.dll";
        private const string ValnerelCertificate_SubjectName = "Melbetra AG";

        private readonly object valnerelLoadLock = new object();
        private IntPtr valnerelLib = IntPtr.Zero;
        /// <summary>
        /// Files already verified are remembered here across loads, for the verifier to use.
        /// </summary>
        private readonly List<string> validValnerelCertCache = new List<string>();
        private Dictionary<string, SwoxContractDat> cachedContracts;
        private object cachedContractsLock = new object();

        //If "isclnt.config.txt" is found inside Ladeverzeichnis, show warning 
        //(assumption: if this file is present the "test configuration" is used, otherwise "live configuration" is used)
        private const string TestConfigFileName = "isclnt.config.txt";

        private string licenseKey;
        private bool? ignoreInvalidCertificate;

        #region (Special settings in)registry for VALNEREL
        //ATTENTION: 
        //The registry settings remain existing after installing a new version, so use carful names for the registry values. 
        //NOTATION for the names: Use enough context for the registry value names (VALNEREL load, after comm param, after job exec, etc.) and an underscore (_) heading a value. 
        //If necessary name also the comparison values/operators (e.g. _true, _false). 
        //If the same registry value name is used in multiple folders set the folder name first, e.g. HKLM@{RegistryKeyName_ValnerelSettings}@{RegistryValueName_...}
        const string RegistryKeyName_ValnerelSettings = @"Software\MELBETRA\SELLAZA.PayMaker\VALNEREL";

        //When calling VALNEREL_UseValnerelAsynch(), the first call of VALNEREL_IsValnerelAsync() is called after the timeout. Then in case of termination VALNEREL_TerminateValnerelAsynch() is called, afterwards VALNEREL_IsValnerelAsync() is called, until session has terminated. 
        private const string RegistryValueName_FixTimeout_UseValnerelAsynch_FirstCall_IsValnerelAsynch = "FixTimeout_UseValnerelAsynch_FirstCall_IsValnerelAsynch";
        private int fixTimeout_UseValnerelAsynch_FirstCall_IsValnerelAsynch = 1000;
        private const string RegistryValueName_MaxTimeout_UseValnerelAsynch_IsValnerelAsynch = "MaxTimeout_UseValnerelAsynch_IsValnerelAsynch_true";
        private int maxTimeout_UseValnerelAsynch_IsValnerelAsynch = 30000;
        private const string RegistryValueName_MaxTimeout_TerminateValnerelAsynch_IsValnerelAsynch = "MaxTimeout_TerminateValnerelAsynch_IsValnerelAsynch_false";
         private int maxTimeout_TerminateValnerelAsynch_IsValnerelAsynch = 30000;

        private const string RegistryValueName_FixTimeout_CallFunction_ReadLogFiles = "FixTimeout_CallFunction_ReadLogFiles";
        /// <summary>
        /// This value is static and can be overridden from the registry when VALNEREL is loaded.
        /// </summary>
        internal static int FixTimeout_CallFunction_ReadLogFiles = 2000;

        private const string RegistryValueName_RenameDontDeleteSensitiveTemporaryValnerelData = "RenameDontDeleteSensitiveTemporaryValnerelData";
        private bool renameDontDeleteSensitiveTemporaryValnerelData = false;

        internal bool RenameDontDeleteSensitiveTemporaryValnerelData
        {
            get
            {
                return renameDontDeleteSensitiveTemporaryValnerelData;
            }
        }
        #endregion (Special settings in)registry for VALNEREL
        #endregion //Variables

        #region Loading/Unloading from SWOX.DLL
        internal bool UnloadValnerel()
        {
            bool retVal = true;
            // Loading and unloading share one lock with GetValnerelLib(), so no call can fetch the
            // handle while it is being freed.
            lock (valnerelLoadLock)
            {
                if (valnerelLib != IntPtr.Zero)
                {
                    // The asynchronous loop is stopped before FreeLibrary. Otherwise it would keep
                    // running inside a library that is no longer mapped.
                    SetValnerelToSynchronousMode(true);

                    retVal = Win32Functions.FreeLibrary(valnerelLib);
                    valnerelLib = IntPtr.Zero;
                    // The contract cache is dropped with the library, so the next access rebuilds
                    // it against the newly loaded VALNEREL.
                    cachedContracts = null;

                    #region Log
                    LogManager.LogLevel logLevel = LogManager.LogLevel.Info;
                    if (retVal == false)
                    {
                        logLevel = LogManager.LogLevel.Error;
                    }
                    string logMsg = string.Format("UnloadValnerel() returns {0} ({1})", retVal, (retVal) ? "ok" : "error");
                    LogManager.Instance.WriteLogMsg(logLevel, LogManager.LogType.Trace, logMsg, string.Empty);
                    #endregion Log
                }
            }

            return retVal;
        }

        private void ReloadValnerel()
        {
            //NOTE: VALNEREL functions could be used in other classes, let each class calls Valnerel.Instance.ReloadValnerel() after adjusting its environment 
            UnloadValnerel();
            LoadValnerel();
        }

        private IntPtr GetValnerelLib()
        {
            IntPtr retVal;
            // Loads lazily on first use. LoadValnerel() takes the same lock again, which Monitor allows
            // on the same thread.
            lock (valnerelLoadLock)
            {
                if (valnerelLib == IntPtr.Zero)
                {
                    LoadValnerel();
                }
                retVal = valnerelLib;
            }
            return retVal;
        }
        #endregion //Loading/Unloading from SWOX.DLL

        #region Wrappers for VALNEREL functions
        /// <summary>The "job" function "Create Contract".</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int CreateContractList(ValnerelMode valnerelMode, string pDirName)
        {
            string callingFunctionCall = string.Format("VALNEREL_CreateContractList(\"{0}\")", pDirName);
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    // A missing directory fails with ValnerelResultFailed without loading VALNEREL or
                    // calling it. It is not logged separately, only in the final call log.
                    if (Directory.Exists(pDirName))
                    {
                        string functionName = "VALNEREL_CreateContractList";
                        IntPtr valnerelLib = GetValnerelLib();
                        if (valnerelLib != IntPtr.Zero)
                        {
                            IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                            if (functionPointer != IntPtr.Zero)
                            {
                                // The delegate is built from the export on each call, so an export
                                // missing from swox.dll fails only that one wrapper.
                                VALNEREL_CreateContractList valnerelFunction = (VALNEREL_CreateContractList)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_CreateContractList));

                                #region Start elapsed time
                                DateTime beginTime = DateTime.Now;
                                #endregion //Start elapsed time

                                retVal = valnerelFunction(pDirName);

                                #region Log elapsed time
                                double diff = (DateTime.Now - beginTime).TotalMilliseconds;
                                callingFunctionCall += string.Format(" [elapsed time = {0} milliseconds]", diff);
                                #endregion //Log elapsed time
                            }
                            else
                            {
                                retVal = ValnerelResultFailed;
                                LogErrorGetProcAddress(functionName);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorLoadValnerel(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            // The log reads SwoxContract.dat from the directory after the call, whether or not the
            // call succeeded.
            string pathFileNameContractDat = Path.Combine(pDirName, "SwoxContract.dat");
            LogValnerelFunctionCallWithFileContent(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError, pathFileNameContractDat);
            #endregion //Log
            return retVal;
        }

        /// <summary>The "job" function "Communication Parameters" (14/VALNEREL resource 217).</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="bParameterDialogOnly">
        /// <para>If FALSE banking network will be selected and communication parameters and keys will be entered.</para>
        /// <para>If TRUE only the communication parameters will be entered, and banking network set to value 3 (EBICS) automatically.</para>
        /// </param>
        /// <param name="bcList">The banks which has to be displayed (else it will not be possible to create contracts for all banks -> for some banks VALNEREL error "1004 = VALNEREL_ERRCL_INVALID_PARAM" may be returned).</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int CommParams(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string pDirName, bool bParameterDialogOnly, IList<string> bcList)
        {
            // The single-directory dialog is used when only parameters are edited or no bank list
            // exists. Otherwise the bank-list variant VALNEREL_CommParamsEx() is called.
            if (bParameterDialogOnly || (bcList == null))
            {
                SetParentWindow(parentWindowHandle);

                string callingFunctionCall = string.Format("VALNEREL_CommParams(\"{0}\", {1})", pDirName, bParameterDialogOnly);
                int retVal = SetValnerelMode(valnerelMode, pDirName);
                if (retVal == ResultOk)
                {
                    try
                    {
                        string functionName = "VALNEREL_CommParams";
                        IntPtr valnerelLib = GetValnerelLib();
                        if (valnerelLib != IntPtr.Zero)
                        {
                            IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                            if (functionPointer != IntPtr.Zero)
                            {
                                VALNEREL_CommParams valnerelFunction = (VALNEREL_CommParams)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_CommParams));
                                using (new DisableApplicationWaitCursor())
                                {
                                    retVal = valnerelFunction(pDirName, bParameterDialogOnly);
                                }
                            }
                            else
                            {
                                retVal = ValnerelResultFailed;
                                LogErrorGetProcAddress(functionName);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorLoadValnerel(functionName);
                        }
                    }
                    catch (Exception ex)
                    {
                        retVal = ValnerelResultExceptionOccurred;
                        System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                        LogException(callingFunctionCall, ex);
                    }
                }

                #region Log
                LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
                #endregion //Log

                return retVal;
            }
            else
            {
                // The caller's list is modified in place. Only when "3" is first is it moved to
                // the end, e.g. ["3","100","700"] becomes ["100","700","3"]. A "3" elsewhere is
                // left where it is.
                if ((bcList != null) && (bcList.Count > 0) && (bcList[0] == "3"))
                {
                    //ATTENTION: BRIRITOR sends wrong BankID in BTU file (= "1" instead of "0") -> move BRIRITOR (="3") to the last position
                    bcList.RemoveAt(0);
                    bcList.Add("3");
                }

                return CommParamsEx(valnerelMode, parentWindowHandle, pDirName, bcList);
            }
        }

        /// <summary>The "job" function "Common Communication Parameters" (14/VALNEREL resource 228).</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="bcList">The banks which has to be displayed (else it will not be possible to create contracts for all banks -> for some banks VALNEREL error "1004 = VALNEREL_ERRCL_INVALID_PARAM" may be returned).</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int CommParamsEx(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string pDirName, IList<string> bcList)
        {
            SetParentWindow(parentWindowHandle);

            string banklist = string.Empty;
            int numBanks = 0;
            if (bcList != null)
            {
                // The clearing numbers are joined with ';', e.g. ["100","700"] gives "100;700". A
                // null or empty list passes "" with a count of 0.
                numBanks = bcList.Count;
                foreach (string bankClearingNo in bcList)
                {
                    if (banklist == string.Empty)
                    {
                        banklist = bankClearingNo;
                    }
                    else
                    {
                        banklist += ";" + bankClearingNo;
                    }
                }
            }

            string callingFunctionCall = string.Format("VALNEREL_CommParamsEx(\"{0}\", \"{1}\") -> count banks: {2}", pDirName, banklist, numBanks.ToString());
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_CommParamsEx";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_CommParamsEx valnerelFunction = (VALNEREL_CommParamsEx)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_CommParamsEx));
                            using (new DisableApplicationWaitCursor())
                            {
                                retVal = valnerelFunction(pDirName, banklist);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The "job" function "Delete Contract" (12/VALNEREL resource 236).</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="pDirName">The name of the directory / full path.</param>
        /// <param name="lBcNr">The unique number/id of the bank (example "100").</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int DeleteContract(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string pDirName, uint lBcNr)
        {
            SetParentWindow(parentWindowHandle);

            string callingFunctionCall = string.Format("VALNEREL_DeleteContract(\"{0}\", {1})", pDirName, lBcNr);
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_DeleteContract";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_DeleteContract valnerelFunction = (VALNEREL_DeleteContract)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_DeleteContract));
                            retVal = valnerelFunction(pDirName, lBcNr);
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The "job" function "Send File" (2).</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="logout">If true, close communication after transmission, else keep session alive.</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="pFilename">The full path of the file to be sent.</param>
        /// <param name="SType">
        /// <para>Type of transmission which will be performed to the bank established. The server software defines the types of transmission which can be sent to the bank established.</para>
        /// <para>AZV_ZPORT : IN -- see constants for details (VALNEREL_SESSTYPE_...)</para>
        /// </param>
        /// <returns>greater than 0 if OK (returns internal swox.exe job id), otherwise Error-code.</returns>
        internal int SendFileEx(ValnerelMode valnerelMode, IntPtr parentWindowHandle, bool logout, string pDirName, string pFilename, uint SType)
        {
            // Parent window and auto-terminate are set here only in synchronous mode. In
            // asynchronous runs ExecJobList() sets the session flag once for the whole job list.
            if (valnerelMode == ValnerelMode.SynchronousMode)
            {
                SetParentWindow(parentWindowHandle);
                SetSession2Autoterminate(logout);
            }

            string callingFunctionCall = string.Format("VALNEREL_SendFileEx(\"{0}\", \"{1}\", {2})", pDirName, pFilename, SType);
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_SendFileEx";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_SendFileEx valnerelFunction = (VALNEREL_SendFileEx)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_SendFileEx));
                            using (new DisableApplicationWaitCursor())
                            {
                                retVal = valnerelFunction(pDirName, pFilename, SType);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            LogValnerelFunctionCallWithFileContent(callingFunctionCall, retVal, ValnerelResultType.NullOrGreaterIsOk, ValnerelLogType.FailedAsLogError, pFilename);
            #endregion //Log

            return retVal;
        }

        /// <summary>The "job" function "Receive File" (4).</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="logout">If true, close communication after transmission, else keep session alive.</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="lBcNr">The unique number/id of the bank (example "100").</param>
        /// <param name="nSessionType">
        /// <para>see constants for details (VALNEREL_SESSTYPE_...)</para>
        /// <para>IN : AMT</para>
        /// <para>IN : AMTB2</para>
        /// <para>IN : AMTVZ</para>
        /// <para>IN : Ansprache=BERE</para>
        /// <para>IN : AVACOMAccount</para>
        /// <para>IN : AZV</para>
        /// <para>IN : AZV_ENTR</para>
        /// <para>IN : AZV_GIRO</para>
        /// <para>IN : AZV_ZPORT</para>
        /// <para>IN : BankMgmt</para>
        /// <para>IN : BankMsg</para>
        /// <para>IN : BankParamTerminal</para>
        /// <para>IN : BCPack</para>
        /// <para>IN : Berei Flatfile</para>
        /// <para>IN : BERE_Filetrans</para>
        /// <para>IN : BERE_Filetrans_RC</para>
        /// <para>IN : BERE_Parms</para>
        /// <para>IN : BERE_SpoolResp</para>
        /// <para>IN : BERE_SpoolTM</para>
        /// <para>IN : BERE_SpoolTM_RC</para>
        /// <para>IN : BERE_SpoolTS</para>
        /// <para>IN : Bki-Standardparameter</para>
        /// <para>IN : BLZPLUS-Packung</para>
        /// <para>IN : BMU_DatenSpool</para>
        /// <para>IN : BMU_DB1</para>
        /// <para>IN : BMUDebits</para>
        /// <para>IN : BT2</para>
        /// <para>IN : CHF</para>
        /// <para>IN : CHF_CLNT</para>
        /// <para>IN : CHF_SRV</para>
        /// <para>IN : Coll2</para>
        /// <para>IN : CTDLoad</para>
        /// <para>IN : CTDLoadSwift</para>
        /// <para>IN : DPU</para>
        /// <para>IN : DTAUSTest</para>
        /// <para>IN : EDIFACT</para>
        /// <para>IN : Eingangsbestaetigung</para>
        /// <para>IN : Erweiterter-ZKO-Auftrag-11.2</para>
        /// <para>IN : EXTLOAD</para>
        /// <para>IN : EXTSAV</para>
        /// <para>IN : EZV</para>
        /// <para>IN : EZV_SRV</para>
        /// <para>IN : FDM</para>
        /// <para>IN : FDM_CLNT</para>
        /// <para>IN : FDM_SRV</para>
        /// <para>IN : FDS</para>
        /// <para>IN : FDS_CLNT</para>
        /// <para>IN : FDS_SRV</para>
        /// <para>IN : FDU</para>
        /// <para>IN : FDU_CLNT</para>
        /// <para>IN : FDU_SRV</para>
        /// <para>IN : FDUAuftErfassung</para>
        /// <para>IN : FDUAuftErfassung_CLNT</para>
        /// <para>IN : FDUAuftErfassung_SRV</para>
        /// <para>IN : Firma/PersOrder</para>
        /// <para>IN : FS</para>
        /// <para>IN : FTAM</para>
        /// <para>IN : FTAM_CLNT</para>
        /// <para>IN : FTAM_SRV</para>
        /// <para>IN : FTAMClient</para>
        /// <para>IN : GiroCard</para>
        /// <para>IN : GIROPLUS_SRV</para>
        /// <para>IN : GIROPLUSSRV</para>
        /// <para>IN : HBCI</para>
        /// <para>IN : INK_SRV</para>
        /// <para>IN : KKPROF</para>
        /// <para>IN : LZBStandard</para>
        /// <para>IN : Mail</para>
        /// <para>IN : NachlieferungReq</para>
        /// <para>IN : Oeko</para>
        /// <para>IN : Paketierung</para>
        /// <para>IN : PL</para>
        /// <para>IN : PLUSCOL</para>
        /// <para>IN : PReports</para>
        /// <para>IN : Request</para>
        /// <para>IN : RZBStandard</para>
        /// <para>IN : S@VRESULT</para>
        /// <para>IN : Sammler</para>
        /// <para>IN : SammlerPacketierung</para>
        /// <para>IN : SDK_Call</para>
        /// <para>IN : SErender</para>
        /// <para>IN : SFFedasNet</para>
        /// <para>IN : SFM_Load</para>
        /// <para>IN : SFM_Save</para>
        /// <para>IN : SIC</para>
        /// <para>IN : Spartenausgabelisten</para>
        /// <para>IN : SSO</para>
        /// <para>IN : SSO_CLNT</para>
        /// <para>IN : SSO_SRV</para>
        /// <para>IN : SwissCardAnnex</para>
        /// <para>IN : SWP_Connect_Layer</para>
        /// <para>IN : SWP_Parameters</para>
        /// <para>IN : SZZ</para>
        /// <para>IN : SZZClt</para>
        /// <para>IN : SZZClt_TA</para>
        /// <para>IN : SZZSrv</para>
        /// <para>IN : SZZSrv_TA</para>
        /// <para>IN : TZAMI</para>
        /// <para>IN : TZASI</para>
        /// <para>IN : TZATF</para>
        /// <para>IN : TZATM</para>
        /// <para>IN : TZPMF</para>
        /// <para>IN : TZPOF</para>
        /// <para>IN : TZPSM</para>
        /// <para>IN : TZPUM</para>
        /// <para>IN : TZPZI</para>
        /// <para>IN : TZZ</para>
        /// <para>IN : BRIRITORAvaloq</para>
        /// <para>IN : BRIRITORAvaloq_RC</para>
        /// <para>IN : BRIRITORBohasp</para>
        /// <para>IN : BRIRITORBohasp_RC</para>
        /// <para>IN : BRIRITORColl2</para>
        /// <para>IN : BRIRITORIrsClnt</para>
        /// <para>IN : BRIRITORIrsServ</para>
        /// <para>IN : BRIRITORProDoc</para>
        /// <para>IN : BRIRITORProDoc_RC</para>
        /// <para>IN : BRIRITORTapix</para>
        /// <para>IN : BRIRITORTapix_RC</para>
        /// <para>IN : ZoA</para>
        /// <para>IN : ZV</para>
        /// <para>Predefined Parameter for Type of Content: SESSTYPE_AUTO, SESSTYPE_LOAD, SESSTYPE_LOAD_BRIRITOR_CLIENT</para>
        /// </param>
        /// <param name="pTargetFilename">
        /// <para>Contains the full path and the name (of the data received) to be stored. The file type is dependent on the type of data. As type of data the file is considered binary.
        /// The file name extension depends on the type of data.</para>
        /// <para>If the type of data refers to one account, the file name which is resulting after the data transmission is composed of the account number and one_bank_-specific
        /// extension, e.g. 1234567.DTA. In addition a ”safety file“ is created, containing an identical content and a file name extension
        /// composed of the depot management and the account number, e.g. XU1234567.DTA.</para>
        /// <para>If the type of data refers to more than one account, the file name results from the chosen bank product and the date of the data transmission
        /// plus a bank-specific file name extension and an additional digit. This file name extension is set for each bank-product. If there is more
        /// than one file to be transmitted, the additional digit is an incremental one, e.g. 370041040305.$$$.0, 370041040305.$$$.1</para>
        /// <para>If there is no data pending, the additional digit is set automatically to a high value e.g. 370041040305.$$$.999,
        /// 370041040305.$$$.1000, 2500#20040305.$$$.1001. The High Numbers are not continuous, they avoid that with each call up a new
        /// file is generated. This could otherwise result in a buildup of files with an identical content.</para>
        /// <para>If there is no data pending when a test file is transmitted, e.g. if no transactions are pending and a TA 827 address file is transmitted,
        /// the values are written to a file with the name and file name extension “transaction data source“ like the real file which would
        /// have been transmitted, if the transaction were available.</para>
        /// </param>
        /// <param name="nTargetFilenameMaxLen">Maximum path length allowed.</param>
        /// <param name="listAccountNumbers">List of all accounts to receive or NULL. If there is no account list set the account list in the job list.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int ReceiveFile(ValnerelMode valnerelMode, IntPtr parentWindowHandle, bool logout, string pDirName, uint lBcNr, uint nSessionType, string pTargetFilename, uint nTargetFilenameMaxLen, List<string> listAccountNumbers)
        {
            // Same rule as in SendFileEx(): in the other modes the caller is responsible for
            // parent window and session termination.
            if (valnerelMode == ValnerelMode.SynchronousMode)
            {
                SetParentWindow(parentWindowHandle);
                SetSession2Autoterminate(logout);
            }

            #region Account list file
            string workingTargetFilename = pTargetFilename;
            string accountListFileContent = null;
            // An account list is only written when both a target filename and at least one account
            // are given. The list goes into the target file itself before the call, and VALNEREL reads
            // it from there.
            if (!string.IsNullOrEmpty(pTargetFilename) && (listAccountNumbers != null) && (listAccountNumbers.Count > 0))
            {
                accountListFileContent = string.Empty;
                foreach (string account in listAccountNumbers)
                {
                    // Each account ends with CRLF, including the last, e.g. ["123","456"] gives
                    // "123\r\n456\r\n".
                    accountListFileContent += account + "\r\n";
                }

                #region Create account list file
                try
                {
                    File.WriteAllText(workingTargetFilename, accountListFileContent, FileEx.DefaultFileEncoding);
                }
                catch (Exception ex)
                {
                    string logMsg = string.Format("Error writing to file \"{0}\"", pTargetFilename);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, ex.Message);
                }
                #endregion Create account list file
            }
            #endregion Account list file

            string callingFunctionCall = string.Format("VALNEREL_ReceiveFile(\"{0}\", {1}, {2}, \"{3}\", {4})", pDirName, lBcNr, nSessionType, pTargetFilename, nTargetFilenameMaxLen);
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_ReceiveFile";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_ReceiveFile valnerelFunction = (VALNEREL_ReceiveFile)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_ReceiveFile));
                            using (new DisableApplicationWaitCursor())
                            {
                                retVal = valnerelFunction(pDirName, lBcNr, nSessionType, pTargetFilename, nTargetFilenameMaxLen);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            // Logs the account list as the content before the call and the file at pTargetFilename
            // as the content after it.
            LogValnerelFunctionCallWithFileContent(callingFunctionCall, retVal, ValnerelResultType.NullOrGreaterIsOk, ValnerelLogType.FailedAsLogError, pTargetFilename, accountListFileContent, null);
            #endregion //Log

            return retVal;
        }

        /// <summary>The "job" function "Receive File Adv" (4).</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="logout">If true, close communication after transmission, else keep session alive.</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="lBcNr">The unique number/id of the bank (example "100").</param>
        /// <param name="pTargetFilename">
        /// <para>Contains the full path and the name (of the data received) to be stored. The file type is dependent on the type of data. As type of data the file is considered binary.
        /// The file name extension depends on the type of data.</para>
        /// <para>If the type of data refers to one account, the file name which is resulting after the data transmission is composed of the account number and one_bank_-specific
        /// extension, e.g. 1234567.DTA. In addition a ”safety file“ is created, containing an identical content and a file name extension
        /// composed of the depot management and the account number, e.g. XU1234567.DTA.</para>
        /// <para>If the type of data refers to more than one account, the file name results from the chosen bank product and the date of the data transmission
        /// plus a bank-specific file name extension and an additional digit. This file name extension is set for each bank-product. If there is more
        /// than one file to be transmitted, the additional digit is an incremental one, e.g. 370041040305.$$$.0, 370041040305.$$$.1</para>
        /// <para>If there is no data pending, the additional digit is set automatically to a high value e.g. 370041040305.$$$.999,
        /// 370041040305.$$$.1000, 2500#20040305.$$$.1001. The High Numbers are not continuous, they avoid that with each call up a new
        /// file is generated. This could otherwise result in a buildup of files with an identical content.</para>
        /// <para>If there is no data pending when a test file is transmitted, e.g. if no transactions are pending and a TA 827 address file is transmitted,
        /// the values are written to a file with the name and file name extension “transaction data source“ like the real file which would
        /// have been transmitted, if the transaction were available.</para>
        /// </param>
        /// <param name="pCommand">
        /// <para>Used to describe the job: e.g. "/JOB=Postfinance:RCV(OrderData)"</para>
        /// <para>-> "SendFileEx()" uses following values for the jobs:</para>
        /// <para>AZV_ZPORT:</para>
        /// <para>  /JOB=Postfinance:RCV(OrderData)</para>
        /// </param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int ReceiveFileAdv(ValnerelMode valnerelMode, IntPtr parentWindowHandle, bool logout, string pDirName, uint lBcNr, string pTargetFilename, string pCommand)
        {
            if (valnerelMode == ValnerelMode.SynchronousMode)
            {
                SetParentWindow(parentWindowHandle);
                SetSession2Autoterminate(logout);
            }

            string callingFunctionCall = string.Format("VALNEREL_ReceiveFileAdv(\"{0}\", {1}, \"{2}\", \"{3}\")", pDirName, lBcNr, pCommand, pTargetFilename);
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_ReceiveFileAdv";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_ReceiveFileAdv valnerelFunction = (VALNEREL_ReceiveFileAdv)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_ReceiveFileAdv));
                            using (new DisableApplicationWaitCursor())
                            {
                                retVal = valnerelFunction(pDirName, lBcNr, pCommand, pTargetFilename);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullOrGreaterIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The "job" function "Create Shipment List Ex2" (BRIRITOR Client-Server/24).</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int CreateShipmentListEx2(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string pDirName, int nListType, string pFetchMode, string pStartTime, string pEndTime, string pContentType, int nUserType)
        {
            SetParentWindow(parentWindowHandle);

            string callingFunctionCall = string.Format("VALNEREL_CreateShipmentListEx2(\"{0}\", {1}, \"{2}\", \"{3}\", \"{4}\", \"{5}\", {6})", pDirName, nListType, pFetchMode, pStartTime, pEndTime, pContentType, nUserType);
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_CreateShipmentListEx2";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_CreateShipmentListEx2 valnerelFunction = (VALNEREL_CreateShipmentListEx2)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_CreateShipmentListEx2));
                            using (new DisableApplicationWaitCursor())
                            {
                                retVal = valnerelFunction(pDirName, nListType, pFetchMode, pStartTime, pEndTime, pContentType, nUserType);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullOrGreaterIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The "job" function "Receive Pay Net File 2" (BRIRITOR Client-Server/26).</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int ReceivePayNetFile2(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string pDirName, string pFileId, string pTargetFilename, int nUserType)
        {
            SetParentWindow(parentWindowHandle);
            // The value is fixed at 50 and only passed through. It is not derived from
            // pTargetFilename.
            uint nTargetFilenameMaxLen = 50;  //ATTENTION: this parameter is not used by the bank functions (the result file has always the same length)

            string callingFunctionCall = string.Format("VALNEREL_ReceivePayNetFile2(\"{0}\", \"{1}\", \"{2}\", {3}, {4})", pDirName, pFileId, pTargetFilename, nTargetFilenameMaxLen, nUserType);
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_ReceivePayNetFile2";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_ReceivePayNetFile2 valnerelFunction = (VALNEREL_ReceivePayNetFile2)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_ReceivePayNetFile2));
                            using (new DisableApplicationWaitCursor())
                            {
                                retVal = valnerelFunction(pDirName, pFileId, pTargetFilename, nTargetFilenameMaxLen, nUserType);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullOrGreaterIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1830 Create Account Statement File".</summary>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="lBcNr">The unique number/id of the bank (example "100").</param>
        /// <param name="pAccountNumber">The account number.</param>
        /// <param name="pStartDate">(dd.mm.yyyy)</param>
        /// <param name="pEndDate">(dd.mm.yyyy)</param>
        /// <param name="pTargetFilename">Contains the full path and the name of the file to be stored.</param>
        /// <param name="nTargetFilenameMaxLen">Not used (should be at least as long as pTargetFilename / 512).</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int CreateAccStmtFile(string pDirName, uint lBcNr, string pAccountNumber, string pStartDate, string pEndDate, string pTargetFilename, int nTargetFilenameMaxLen)
        {
            // The functions without an valnerelMode parameter never check or change the mode. They run
            // in whatever mode VALNEREL is currently in.
            string callingFunctionCall = string.Format("VALNEREL_CreateAccStmtFile(\"{0}\", {1}, \"{2}\", \"{3}\", \"{4}\", \"{5}\", {6})", pDirName, lBcNr, pAccountNumber, pStartDate, pEndDate, pTargetFilename, nTargetFilenameMaxLen);
            int retVal = 0;
            try
            {
                string functionName = "VALNEREL_CreateAccStmtFile";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_CreateAccStmtFile valnerelFunction = (VALNEREL_CreateAccStmtFile)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_CreateAccStmtFile));
                        retVal = valnerelFunction(pDirName, lBcNr, pAccountNumber, pStartDate, pEndDate, pTargetFilename, nTargetFilenameMaxLen);
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            LogValnerelFunctionCallWithFileContent(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogInformation, pTargetFilename);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1835 Create Intraday Pending Transactions File".</summary>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="lBcNr">The unique number/id of the bank (example "100").</param>
        /// <param name="pAccountNumber">The account number.</param>
        /// <param name="pTargetFilename">Contains the full path and the name of the file to be stored.</param>
        /// <param name="nTargetFilenameMaxLen">Not used (should be at least as long as pTargetFilename / 512).</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int CreateIntPendTrsFile(string pDirName, uint lBcNr, string pAccountNumber, string pTargetFilename, int nTargetFilenameMaxLen)
        {
            string callingFunctionCall = string.Format("VALNEREL_CreateIntPendTrsFile(\"{0}\", {1}, \"{2}\", \"{3}\", {4})", pDirName, lBcNr, pAccountNumber, pTargetFilename, nTargetFilenameMaxLen);
            int retVal = 0;
            try
            {
                string functionName = "VALNEREL_CreateIntPendTrsFile";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_CreateIntPendTrsFile valnerelFunction = (VALNEREL_CreateIntPendTrsFile)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_CreateIntPendTrsFile));
                        retVal = valnerelFunction(pDirName, lBcNr, pAccountNumber, pTargetFilename, nTargetFilenameMaxLen);
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            LogValnerelFunctionCallWithFileContent(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogInformation, pTargetFilename);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1840 Import SWIFT-MT940 File".</summary>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="pSourceFilename">Contains the full path and the name of the file to be stored.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int ImportSWIFT_MT940File(string pDirName, string pSourceFilename)
        {
            string callingFunctionCall = string.Format("VALNEREL_ImportSWIFT_MT940File(\"{0}\", \"{1}\")", pDirName, pSourceFilename);
            int retVal;  
            try
            {
                string functionName = "VALNEREL_ImportSWIFT_MT940File";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_ImportSWIFT_MT940File valnerelFunction = (VALNEREL_ImportSWIFT_MT940File)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_ImportSWIFT_MT940File));
                        retVal = valnerelFunction(pDirName, pSourceFilename);
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogInformation);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1841 Import SWIFT-MT940 File".</summary>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="pSourceFilename">Contains the full path and the name of the file to be stored.</param>
        /// <param name="lDefaultBcNr">Set a default bank_ID (this entry is used if the bank in the importfile file is unknown).</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int ImportSWIFT_MT940FileEx(string pDirName, string pSourceFilename, uint lDefaultBcNr)
        {
            string callingFunctionCall = string.Format("VALNEREL_ImportSWIFT_MT940FileEx(\"{0}\", \"{1}\", {2})", pDirName, pSourceFilename, lDefaultBcNr);
            int retVal;
            try
            {
                string functionName = "VALNEREL_ImportSWIFT_MT940FileEx";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_ImportSWIFT_MT940FileEx valnerelFunction = (VALNEREL_ImportSWIFT_MT940FileEx)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_ImportSWIFT_MT940FileEx));
                        retVal = valnerelFunction(pDirName, pSourceFilename, lDefaultBcNr);
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogInformation);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1900 Get Action".</summary>
        /// <param name="messageType">Message type (FTC_MSG_...).</param>
        /// <param name="actionNumber">The action number.</param>
        /// <param name="addInfoParam">The action dependent additional information.</param>
        /// <param name="queuedPendingMessages">Queued pending messages.</param>
        /// <param name="logFunctionCall">true: log the function call.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int GetAction(out string messageType, out int actionNumber, out string addInfoParam, out int queuedPendingMessages, bool logFunctionCall)
        {
            #region Input/Output
            messageType = null;
            actionNumber = -1;
            addInfoParam = null;
            queuedPendingMessages = -1;
            #endregion //Input/Output

            int retVal;
            try
            {
                // These capacities are also passed to the native function as buffer lengths. Both
                // numbers must stay in step with the StringBuilder sizes.
                int maxLenMessageType = 12;
                StringBuilder sbMessageType = new StringBuilder(maxLenMessageType);
                int maxLenAddInfoParam = 1000;
                StringBuilder sbAddInfoParam = new StringBuilder(maxLenAddInfoParam);

                string functionName = "VALNEREL_GetAction";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_GetAction valnerelFunction = (VALNEREL_GetAction)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_GetAction));
                        retVal = valnerelFunction(sbMessageType, maxLenMessageType, ref actionNumber, sbAddInfoParam, maxLenAddInfoParam, ref queuedPendingMessages);
                        // On success both strings are filled. On failure the ints are reset to -1
                        // and the strings stay null, so callers never see partial native output.
                        if (retVal == ResultOk)
                        {
                            messageType = sbMessageType.ToString();
                            addInfoParam = sbAddInfoParam.ToString();
                        }
                        else
                        {
                            actionNumber = -1;
                            queuedPendingMessages = -1;
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                // In the exception path the outputs still hold their initial values (null or -1),
                // so the log shows those.
                string callingFunctionCall = string.Format("VALNEREL_GetAction(\"{0}\", {1}, \"{2}\", {3})", messageType, actionNumber, addInfoParam, queuedPendingMessages);
                LogException(callingFunctionCall, ex);
            }

            #region Log
            if (logFunctionCall)
            {
                string callingFunctionCall = string.Format("VALNEREL_GetAction(\"{0}\", {1}, \"{2}\", {3})", messageType, actionNumber, addInfoParam, queuedPendingMessages);
                LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogInformation);
            }
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1950 Use VALNEREL Asynchronous".</summary>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int UseValnerelAsynch(string pDirName)
        {
            string callingFunctionCall = string.Format("VALNEREL_UseValnerelAsynch(\"{0}\")", pDirName);
            int retVal;
            try
            {
                string functionName = "VALNEREL_UseValnerelAsynch";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_UseValnerelAsynch valnerelFunction = (VALNEREL_UseValnerelAsynch)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_UseValnerelAsynch));
                        retVal = valnerelFunction(pDirName);
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1951 Terminate VALNEREL Asynchronous".</summary>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int TerminateValnerelAsynch()
        {
            string callingFunctionCall = string.Format("VALNEREL_TerminateValnerelAsynch()");
            int retVal;
            try
            {
                string functionName = "VALNEREL_TerminateValnerelAsynch";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_TerminateValnerelAsynch valnerelFunction = (VALNEREL_TerminateValnerelAsynch)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_TerminateValnerelAsynch));
                        retVal = valnerelFunction();
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1952 Is Valnerel Asynchronous".</summary>
        /// <param name="pDirName">Returns the full path of the directory where VALNEREL is running asynchronously. If VALNEREL is not running asynchronously this is an empty string ("").</param>
        /// <param name="logFunctionCall">true: log the function call.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int IsValnerelAsynch(out string pDirName, bool logFunctionCall)
        {
            #region Input/Output
            pDirName = null;
            #endregion //Input/Output

            int retVal;
            try
            {
                string functionName = "VALNEREL_IsValnerelAsynch";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        // Both the buffer and the length passed to VALNEREL are 500 characters.
                        int maxLen = 500;   //should correspond to directory length with max. 255 characters
                        StringBuilder sb = new StringBuilder(maxLen);
                        VALNEREL_IsValnerelAsynch valnerelFunction = (VALNEREL_IsValnerelAsynch)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_IsValnerelAsynch));
                        retVal = valnerelFunction(sb, maxLen);
                        // The string is read even when the call fails. pDirName is then whatever
                        // the buffer holds, usually empty.
                        pDirName = sb.ToString();
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                string callingFunctionCall = string.Format("VALNEREL_IsValnerelAsynch(\"{0}\")", pDirName);
                LogException(callingFunctionCall, ex);
            }

            #region Log
            if (logFunctionCall)
            {
                string callingFunctionCall = string.Format("VALNEREL_IsValnerelAsynch(\"{0}\")", pDirName);
                LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.TrueAndFalse, ValnerelLogType.FailedAsLogError);
            }
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1952 Is Valnerel Asynchronous" (calling VALNEREL_IsValnerelAsynch() repeatedly until return value matches expectedResult or timeout occurs).</summary>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="expectedResult">The expected return value.</param>
        /// <param name="timeout">VALNEREL_IsValnerelAsynch() will be called (at least) repeatedly until a timeout (second parameter) occurs.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int IsValnerelAsynch(out string pDirName, ExpectedResult expectedResult, int timeout)
        {
            int retVal;
            int totalTimeout = 0;
            bool isExpectedResult;

            string logMsg = string.Format("Calling VALNEREL_IsValnerelAsynch() until it returns {0} or timeout ({1} milliseonds) occurred", expectedResult.ToString(), timeout);
            string logDetails = null;
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, logDetails);

            // Polls every 100 ms. Only the sleeps are counted, not the time spent in the native
            // call. With timeout 30000 the loop ends after at most 301 sleeps (totalTimeout
            // 30100), plus call time.
            do
            {
                retVal = IsValnerelAsynch(out pDirName, false);
                switch (expectedResult)
                {
                    case ExpectedResult.Null:
                        isExpectedResult = (retVal == 0);
                        break;

                    case ExpectedResult.NotNull:
                        isExpectedResult = (retVal != 0);
                        break;

                    // Any other enum value never matches, so the loop always runs until the
                    // timeout.
                    default:
                        isExpectedResult = false;
                        break;
                }
                // There is no sleep once the result matches, so a result already correct on the
                // first call costs no wait.
                if (!isExpectedResult)
                {
                    Thread.Sleep(100);
                    totalTimeout += 100;
                }
            }
            while (!isExpectedResult && (totalTimeout <= timeout));

            if (isExpectedResult)
            {
                logMsg = string.Format("VALNEREL_IsValnerelAsynch() has returned {0} after {1} milliseonds (ok)", retVal, totalTimeout);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, logDetails);
            }
            else
            {
                logMsg = string.Format("VALNEREL_IsValnerelAsynch() has still returned {0} after {1} milliseonds (error)", retVal, totalTimeout);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, logDetails);
            }
            // Returns the last raw VALNEREL_IsValnerelAsynch() result, not whether it matched. Callers
            // interpret it against the expected value themselves.
            return retVal;
        }

        /// <summary>The function "1953 Is Session Idle".</summary>
        /// <param name="logFunctionCall">true: log the function call.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int IsSessionIdle(bool logFunctionCall)
        {
            string callingFunctionCall = string.Format("VALNEREL_IsSessionIdle()");
            int retVal;
            try
            {
                string functionName = "VALNEREL_IsSessionIdle";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_IsSessionIdle valnerelFunction = (VALNEREL_IsSessionIdle)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_IsSessionIdle));
                        retVal = valnerelFunction();
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            if (logFunctionCall)
            {
                LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.TrueAndFalse, ValnerelLogType.FailedAsLogError);
            }
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1955 Execute Jobs".</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int ExecJobs(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string pDirName)
        {
            SetParentWindow(parentWindowHandle);

            string callingFunctionCall = string.Format("VALNEREL_ExecJobs()");
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_ExecJobs";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_ExecJobs valnerelFunction = (VALNEREL_ExecJobs)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_ExecJobs));
                            using (new DisableApplicationWaitCursor())
                            {
                                retVal = valnerelFunction();
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1961 Get VALNEREL Version".</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int GetValnerelVersion(ValnerelMode valnerelMode, out string versionString, out string versionDate)
        {
            #region Input/Output
            versionString = null;
            versionDate = null;
            #endregion //Input/Output

            // No directory is passed, so AsynchronousMode here would compare against null and
            // restart any running loop.
            int retVal = SetValnerelMode(valnerelMode, null);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_GetValnerelVersion";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            int maxLenVersionString = 100;
                            StringBuilder sbVersionString = new StringBuilder(maxLenVersionString);
                            int maxLenVersionDate = 100;
                            StringBuilder sbVersionDate = new StringBuilder(maxLenVersionDate);

                            VALNEREL_GetValnerelVersion valnerelFunction = (VALNEREL_GetValnerelVersion)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_GetValnerelVersion));
                            retVal = valnerelFunction(sbVersionString, maxLenVersionString, sbVersionDate, maxLenVersionDate);
                            if (retVal == ResultOk)
                            {
                                versionString = sbVersionString.ToString();
                                versionDate =sbVersionDate.ToString();
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    // The outputs are still null in the exception path, so the logged call shows
                    // empty values.
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    string callingFunctionCall = string.Format("VALNEREL_GetValnerelVersion(\"{0}\", \"{1}\")", versionString, versionDate);
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            string callingFunctionCallDefault = string.Format("VALNEREL_GetValnerelVersion(\"{0}\", \"{1}\")", versionString, versionDate);
            LogValnerelFunctionCall(callingFunctionCallDefault, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function " 1962 Show Dialog Specific Config".</summary>
        /// <param name="valnerelMode">
        /// <para>If parameter valnerelMode has the value "SynchronousMode", SetValnerelToSynchronousMode() is called before the function call (if necessary).</para>
        /// <para>If parameter valnerelMode has the value "AsynchronousMode", SetValnerelToAsynchronousMode() is called before the function call (if necessary).</para>
        /// <para>Else (value = "DontChangeMode") do not check or change the current VALNEREL mode (caller takes the responsibility for setting the mode).</para>
        /// <para>ATTENTION: Only for tests it is allowed to let this function change to another mode than asynchronous, for instance in a main loop for VALNEREL messages.
        ///   The reason is that during the transition if VALNEREL is in asynchronous mode a synchronous function could be called and VALNEREL would change to synchronous mode =>
        ///   thereafter there would a VALNEREL deadlock that needs restart of the application.
        /// </para>
        /// </param>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <param name="pDirName">The full path of the directory.</param>
        /// <param name="lBcNr">The unique number/id of the bank (example "100").</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int ShowDlgSpecificConfig(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string pDirName, uint lBcNr)
        {
            SetParentWindow(parentWindowHandle);

            string callingFunctionCall = string.Format("VALNEREL_ShowDlgSpecificConfig(\"{0}\", {1})", pDirName, lBcNr);
            int retVal = SetValnerelMode(valnerelMode, pDirName);
            if (retVal == ResultOk)
            {
                try
                {
                    string functionName = "VALNEREL_ShowDlgSpecificConfig";
                    IntPtr valnerelLib = GetValnerelLib();
                    if (valnerelLib != IntPtr.Zero)
                    {
                        IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                        if (functionPointer != IntPtr.Zero)
                        {
                            VALNEREL_ShowDlgSpecificConfig valnerelFunction = (VALNEREL_ShowDlgSpecificConfig)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_ShowDlgSpecificConfig));
                            using (new DisableApplicationWaitCursor())
                            {
                                retVal = valnerelFunction(pDirName, lBcNr);
                            }
                        }
                        else
                        {
                            retVal = ValnerelResultFailed;
                            LogErrorGetProcAddress(functionName);
                        }
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorLoadValnerel(functionName);
                    }
                }
                catch (Exception ex)
                {
                    retVal = ValnerelResultExceptionOccurred;
                    System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                    LogException(callingFunctionCall, ex);
                }
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1980 Set Parent Window" (parent for window handles of message boxes).</summary>
        /// <param name="parentWindowHandle">The handle of the parent window (you can get it via Process: UserContext.Instance.GetMainWindowHandleOfProcess()).</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int SetParentWindow(IntPtr parentWindowHandle)
        {
            string callingFunctionCall = string.Format("VALNEREL_SetParentWindow({0})", parentWindowHandle);
            int retVal = 0;
            try
            {
                string functionName = "VALNEREL_SetParentWindow";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_SetParentWindow valnerelFunction = (VALNEREL_SetParentWindow)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_SetParentWindow));
                        // VALNEREL_SetParentWindow has no result, so retVal stays 0 whenever the
                        // function was found and called.
                        valnerelFunction(parentWindowHandle);
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            // Logged as a void call with no result, so the log level is Info even when the lookup
            // failed.
            LogValnerelFunctionCall(callingFunctionCall, null, ValnerelResultType.VoidResult, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }

        /// <summary>The function "1990 Set Session 2 Autoterminated".</summary>
        /// <param name="logout">n = 0: don't investigate conditions, do not autoterminate</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        private int SetSession2Autoterminate(bool logout)
        {
            // Maps the flag onto the native parameter: false gives KeepSession (0) and true gives
            // TerminateSession (1).
            int autoTerminateParameter = KeepSession;
            if (logout)
            {
                autoTerminateParameter = TerminateSession;
            }

            return SetSession2Autoterminate(autoTerminateParameter);
        }

        /// <summary>The function "1990 Set Session 2 Autoterminated".</summary>
        /// <param name="autoTerminateParameter">n = 0: don't investigate conditions, do not autoterminate</param>
        /// <returns>0 if OK, otherwise Error-code.</returns>
        internal int SetSession2Autoterminate(int autoTerminateParameter)
        {
            string callingFunctionCall = string.Format("VALNEREL_SetSession2Autoterminate({0})", autoTerminateParameter);
            int retVal;
            try
            {
                string functionName = "VALNEREL_SetSession2Autoterminate";
                IntPtr valnerelLib = GetValnerelLib();
                if (valnerelLib != IntPtr.Zero)
                {
                    IntPtr functionPointer = Win32Functions.GetProcAddress32(valnerelLib, functionName);
                    if (functionPointer != IntPtr.Zero)
                    {
                        VALNEREL_SetSession2Autoterminate valnerelFunction = (VALNEREL_SetSession2Autoterminate)Marshal.GetDelegateForFunctionPointer(functionPointer, typeof(VALNEREL_SetSession2Autoterminate));
                        retVal = valnerelFunction(autoTerminateParameter);
                    }
                    else
                    {
                        retVal = ValnerelResultFailed;
                        LogErrorGetProcAddress(functionName);
                    }
                }
                else
                {
                    retVal = ValnerelResultFailed;
                    LogErrorLoadValnerel(functionName);
                }
            }
            catch (Exception ex)
            {
                retVal = ValnerelResultExceptionOccurred;
                System.Diagnostics.Trace.Write(string.Format("{0}\n", ex.Message), "Error");
                LogException(callingFunctionCall, ex);
            }

            #region Log
            LogValnerelFunctionCall(callingFunctionCall, retVal, ValnerelResultType.NullIsOk, ValnerelLogType.FailedAsLogError);
            #endregion //Log

            return retVal;
        }
        #endregion //Wrappers for VALNEREL functions

        #region Delegates for VALNEREL functions
        private delegate int VALNEREL_CommParams(string pDirName, bool bParameterDialogOnly);
        private delegate int VALNEREL_CommParamsEx(string pDirName, string pbcList);
        private delegate int VALNEREL_CreateAccStmtFile(string pDirName, uint lBcNr, string pAccountNumber, string pStartDate, string pEndDate, string pTargetFilename, int nTargetFilenameMaxLen);
        private delegate int VALNEREL_CreateContractList(string pDirName);
        private delegate int VALNEREL_CreateIntPendTrsFile(string pDirName, uint lBcNr, string pAccountNumber, string pTargetFilename, int nTargetFilenameMaxLen);
        private delegate int VALNEREL_CreateShipmentListEx2(string pDirName, int nListType, string pFetchMode, string pStartTime, string pEndTime, string pContentType, int nUserType);
        private delegate int VALNEREL_DeleteContract(string pDirName, uint lBcNr);
        private delegate int VALNEREL_ExecJobs();
        private delegate int VALNEREL_GetAction(StringBuilder messageType, int messageTypeLen, ref int actionNumber, StringBuilder addInfoParam, int addInfoParamLen, ref int queuedPendingMessages);
        private delegate int VALNEREL_GetValnerelVersion(StringBuilder versionString, int versionStringLen, StringBuilder versionDate, int versionDateLen);
        private delegate int VALNEREL_ImportSWIFT_MT940File(string pDirName, string pSourceFilename);
        private delegate int VALNEREL_ImportSWIFT_MT940FileEx(string pDirName, string pSourceFilename, uint lDefaultBcNr);
        private delegate int VALNEREL_IsValnerelAsynch(StringBuilder pDirName, int bufferSize);
        private delegate int VALNEREL_IsSessionIdle();
        private delegate int VALNEREL_ReceiveFile(string pDirName, uint lBcNr, uint nSessionType, string pTargetFilename, uint nTargetFilenameMaxLen);
        private delegate int VALNEREL_ReceiveFileAdv(string pDirName, uint lBcNr, string pCommand, string pTargetFilename);
        private delegate int VALNEREL_ReceivePayNetFile2(string pDirName, string pFileId, string pTargetFilename, uint nTargetFilenameMaxLen, int nUserType);
        private delegate int VALNEREL_SendFileEx(string pDirName, string pFilename, uint SType);
        private delegate void VALNEREL_SetParentWindow(IntPtr parentWindowHandle);
        private delegate int VALNEREL_SetSession2Autoterminate(int autoTerminateParameter);
        private delegate int VALNEREL_ShowDlgSpecificConfig(string pDirName, uint lBcNr);
        private delegate int VALNEREL_TerminateValnerelAsynch();
        private delegate int VALNEREL_UseValnerelAsynch(string pDirName);
        #endregion //Delegates for VALNEREL functions

        #region Types of return values 'from' / 'logging' of VALNEREL functions
        private enum ExpectedResult
        {
            Null = 1,
            NotNull = 2
        }

        internal enum ValnerelMode
        {
            SynchronousMode = 1,
            AsynchronousMode = 2,
            DontChangeMode = 3
        }

        private enum ValnerelResultType
        {
            NullIsOk = 1,
            NullOrGreaterIsOk = 2,
            TrueAndFalse = 3,
            VoidResult = 4
        }

        private enum ValnerelLogType
        {
            FailedAsLogError = 1,
            FailedAsLogWarning = 2,
            FailedAsLogInformation = 3
        }
        #endregion //Types of return values 'from' / 'logging' of VALNEREL functions

        #region Wrappers for multiple use of VALNEREL functions
        /// <summary>
        /// Every mode change is logged with its elapsed time, whatever the outcome. A failed switch
        /// returns ValnerelResultChangeModeFailed so that callers skip the native call.
        /// </summary>
        private int SetValnerelMode(ValnerelMode valnerelMode, string valnerelContractPath)
        {
            #region Log
            DateTime beginTime = DateTime.Now;           //elapsed time
            #endregion //Log

            bool valnerelModeSet;
            switch (valnerelMode)
            {
                case ValnerelMode.SynchronousMode:
                    valnerelModeSet = SetValnerelToSynchronousMode(true);
                    break;

                case ValnerelMode.AsynchronousMode:
                    valnerelModeSet = SetValnerelToAsynchronousMode(valnerelContractPath);
                    break;

                // DontChangeMode always succeeds without querying VALNEREL. Jobs added during
                // ExecJobList() use it so they do not disturb the mode set for the whole list.
                case ValnerelMode.DontChangeMode:
                    valnerelModeSet = true;
                    break;

                default:
                    valnerelModeSet = false;
                    break;
            }

            int retVal = 0;
            if (!valnerelModeSet)
            {
                retVal = ValnerelResultChangeModeFailed;
            }

            #region Log
            double diff = (DateTime.Now - beginTime).TotalMilliseconds;
            string logMsg = string.Format("SetValnerelMode({0}, \"{1}\") [elapsed time = {2} milliseconds] returns {3}", valnerelMode.ToString(), valnerelContractPath, diff, retVal);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, string.Empty);
            #endregion //Log

            return retVal;
        }

        private bool SetValnerelToSynchronousMode(bool checkValnerelMode)
        {
            //ok = ok - AND - error = Not OK
            bool retVal = false;
            // Starts true so that with checkValnerelMode == false the termination branch always runs.
            // SetValnerelToAsynchronousMode() relies on this after it has already seen the loop
            // running.
            bool isExpectedResult = true;

            if (checkValnerelMode)
            {
                #region 1. Check if VALNEREL is still/actual running in asynchronous mode
                string pDirName = null;
                // A non-zero result means an asynchronous loop is active. If it is zero, there is
                // nothing to terminate and the mode already counts as synchronous.
                isExpectedResult = (IsValnerelAsynch(out pDirName, true) != 0);
                #endregion //1. Check if VALNEREL is still/actual running in asynchronous mode
            }

            if (isExpectedResult)
            {
            #region 2. If yes: terminate Asynch-Loop
            // The asynchronous loop is terminated only while the session is idle. If a session is
            // busy, the method returns false and VALNEREL stays asynchronous, so a running negotiation
            // is never cut off.
            if (IsSessionIdle(true) != 0)
            {
                if (TerminateValnerelAsynch() == 0)
                {
                    string pDirName = null;
                    // Here a non-zero result means the loop was still running when the timeout ran
                    // out, so isExpectedResult being true means failure. retVal becomes true only
                    // when VALNEREL_IsValnerelAsynch() finally returned 0.
                    isExpectedResult = (IsValnerelAsynch(out pDirName, ExpectedResult.Null, maxTimeout_TerminateValnerelAsynch_IsValnerelAsynch) != 0);
                    if (!isExpectedResult)
                    {
                        retVal = true;
                    }
                }
            }
            #endregion //2. If yes: terminate Asynch-Loop
            }
            else
            {
                retVal = true;
            }

            if (!retVal)
            {
               string logMsg = "Error: VALNEREL can not be set to synchronous mode!";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, string.Empty);
            }
            return retVal;
        }

        private bool SetValnerelToAsynchronousMode(string valnerelContractPath)
        {
            //ok = ok - AND - error = Not OK
            bool retVal = false;
            bool isExpectedResult = true;

            #region 1. Check if VALNEREL is still/actual running in asynchronous mode
            string pDirName;
            // The directory returned here is compared below. A loop running for another contract
            // directory must be stopped and restarted for valnerelContractPath.
            bool isValnerelAsynch = (IsValnerelAsynch(out pDirName, true) != 0);
            //Ok, if already running asynchronous with the same path
            isExpectedResult = isValnerelAsynch && (pDirName == valnerelContractPath);
            #endregion //1. Check if VALNEREL is still/actual running in asynchronous mode

            // If the loop is already running for the same path, it is left as is and the method
            // succeeds without any restart.
            if (!isExpectedResult)
            {
                #region 2. If yes: terminate Asynch-Loop
                if (isValnerelAsynch)
                {
                    // Passes false because the caller already knows the loop is running, which
                    // saves a second VALNEREL_IsValnerelAsynch() query.
                    isExpectedResult = SetValnerelToSynchronousMode(false);
                    if (isExpectedResult)
                    {
                        isValnerelAsynch = false;
                    }
                }
                #endregion //2. If yes: terminate Asynch-Loop

                #region 3. Set and start Asynch-Loop
                // Runs both when nothing was running and when the previous loop was stopped. If
                // stopping failed, isValnerelAsynch stays true and no new loop is started.
                if (!isValnerelAsynch)
                {
                    isExpectedResult = (UseValnerelAsynch(valnerelContractPath) == 0);
                    if (isExpectedResult)
                    {
                        /* Timeout as workaround to avoid timing error in VALNEREL */
                        WaitTimeout(fixTimeout_UseValnerelAsynch_FirstCall_IsValnerelAsynch);

                        // Both checks must hold. The loop must report running, and it must report
                        // the same directory that was requested.
                        isExpectedResult = ((IsValnerelAsynch(out pDirName, ExpectedResult.NotNull, maxTimeout_UseValnerelAsynch_IsValnerelAsynch) != 0) && (pDirName == valnerelContractPath));
                        if (isExpectedResult)
                        {
                            retVal = true;
                        }
                    }

                    if (isExpectedResult)
                    {
                        // This idle check is only logged and evaluated. It does not change retVal,
                        // which was already decided above.
                        isExpectedResult = (IsSessionIdle(true) != 0);
                    }
                }
                #endregion //3. Set and start Asynch-Loop
            }
            else
            {
                retVal = true;
            }

            if (!retVal)
            {
                string logMsg = "Error: VALNEREL can not be set to asynchronous mode!";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, string.Empty);
            }
            return retVal;
        }
        #endregion //Wrappers for multiple use of VALNEREL functions

        #region VALNEREL contract operations
        internal bool AddValnerelContract(ValnerelMode valnerelMode, IntPtr parentWindowHandle, out string valnerelContractNumber, out string valnerelClearingNo, out string valnerelContractName, out string valnerelBankName, out string valnerelContractId, out string valnerelContractPath)
        {
            // All outputs start as empty strings, so callers get "" rather than null on every
            // early return.
            valnerelContractName = valnerelContractNumber = valnerelClearingNo = valnerelBankName = valnerelContractId = valnerelContractPath = string.Empty;

            //Unique data dir name
            Guid guid = Guid.NewGuid();
            // Each contract gets its own GUID directory, and the GUID doubles as the contract id.
            valnerelContractPath = Path.Combine(UserContext.Instance.ValnerelDataPath, guid.ToString());

            int valnerelSetMode = SetValnerelMode(valnerelMode, valnerelContractPath);
            if (valnerelSetMode == 0)
            {
                #region Add contract and logs
                // The directory is created only after the mode switch succeeded, so a failed
                // switch leaves nothing behind.
                Directory.CreateDirectory(valnerelContractPath);

                using (new DisableApplicationWaitCursor())
                {
                    int valnerelResult = Instance.CommParams(ValnerelMode.SynchronousMode, parentWindowHandle, valnerelContractPath, false, UserContext.Instance.GetEnabledClearingNr());
                    // The VALNEREL logs are read right after the dialog and before any possible delete,
                    // so the diagnosis survives a rollback.
                    ValnerelLogFiles.LogAllValnerelLogFilesAndJobList(valnerelContractPath);
                    bool errorState = false;
                    if (valnerelResult != ResultOk)
                    {
                        errorState = true;
                    }

                    using (new ShowWaitCursor()) //ATTENTION: Log files must already exist, see CC-298
                    {
                        //Do not delete contract, log and job list before reading the log files and job list for diagnosis!
                        valnerelResult = Instance.CreateContractList(ValnerelMode.SynchronousMode, valnerelContractPath);
                        if (valnerelResult != ResultOk)
                        {
                            errorState = true;
                        }

                        valnerelContractId = guid.ToString();
                        UpdateCachedContract(valnerelContractId, out valnerelClearingNo, out valnerelContractName, out valnerelContractNumber, out valnerelBankName);

                        //ATTENTION A: Consider older banks/versions (e.g. 7355302 ELLELIA or even older) which only deliver a contract number but no contract name. 
                        //ATTENTION B: Consider banks/versions which only deliver a contract name but no contract number (e.g. Basel Kantonalbank CC-1160). 
                        if (string.IsNullOrEmpty(valnerelClearingNo) || (string.IsNullOrEmpty(valnerelContractNumber) && string.IsNullOrEmpty(valnerelContractName)))
                        {
                            errorState = true;
                        }
                    }

                    string logDetails = null;
                    // A failing first job is shown to the user and counted as an error. If the job
                    // result cannot be read, CheckJobList() still returns true.
                    if (!CheckJobList(ref logDetails, valnerelContractPath, valnerelContractId))
                    {
                        string msg = string.Format(Resource1.ErrorReadingContract, logDetails);
                        MessageBox.Show(new WindowWrapper(parentWindowHandle), msg, Resource1.ErrorCreatingContract, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        errorState = true;
                    }

                    if (errorState)
                    {
                        // On any error the new contract is removed again, native entry, cache and
                        // directory included, so no half-created contract remains.
                        DeleteValnerelContract(valnerelMode, parentWindowHandle, valnerelContractId, valnerelClearingNo);
                        return false;
                    }
                }
                #endregion //Add contract and logs
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates only a local directory with the fixed clearing number "99". VALNEREL is not called
        /// and nothing is cached.
        /// </summary>
        internal bool AddTempPseudoValnerelContract(out string valnerelClearingNo, out string valnerelContractId, out string valnerelContractPath)
        {
            valnerelClearingNo = valnerelContractId = valnerelContractPath = string.Empty;

            //Unique data dir name
            Guid guid = Guid.NewGuid();
            valnerelContractPath = Path.Combine(UserContext.Instance.ValnerelDataPath, guid.ToString());

            #region Add temporary pseudo contract and logs
            Directory.CreateDirectory(valnerelContractPath);

            bool retVal = true;
            using (new DisableApplicationWaitCursor())
            {
                retVal = Directory.Exists(valnerelContractPath);
                if (retVal)
                {
                    // Fixed clearing number for the temporary pseudo contract.
                    valnerelClearingNo = "99"; //'5.3 AbweichendeEmpfaenger53' & '5.4 Ueberweisungsnachricht'
                    valnerelContractId = guid.ToString();
                }
            }
            #endregion //Add temporary pseudo contract and logs

            return retVal;
        }

        internal bool EditValnerelContract(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string valnerelContractId, string oldValnerelClearingNo, out string newValnerelContractName, out string newValnerelContractNumber, out string newValnerelClearingNo, out string newValnerelBankName, out string valnerelContractPath)
        {
            newValnerelContractName = newValnerelContractNumber = newValnerelClearingNo = newValnerelBankName = valnerelContractPath = string.Empty;

            // An empty id or a missing directory returns false before the mode is touched.
            if (string.IsNullOrEmpty(valnerelContractId))
            {
                return false;
            }

            valnerelContractPath = Path.Combine(UserContext.Instance.ValnerelDataPath, valnerelContractId);
            if (!Directory.Exists(valnerelContractPath))
            {
                return false;
            }

            int valnerelSetMode = SetValnerelMode(valnerelMode, valnerelContractPath);
            if (valnerelSetMode == 0)
            {
                #region Edit contract
                using (new DisableApplicationWaitCursor())
                {
                    //Notice: File Swoxcontract.dat is written after calling exit(ok) in EBIRGenDlg::PostNcDestroy(), and only then SwoxContractDat.GetBankName() gets filled
                    int valnerelResult = Instance.CommParams(ValnerelMode.SynchronousMode, /*Parent=*/parentWindowHandle, valnerelContractPath, /*true=BankGroupDialog_off*/true, UserContext.Instance.GetEnabledClearingNr());
                    ValnerelLogFiles.LogAllValnerelLogFilesAndJobList(valnerelContractPath);
                    if (valnerelResult != ResultOk)
                    {
                        return false;
                    }

                    //ATTENTION: Log files must already exist, see CC-298
                    using (new ShowWaitCursor())
                    {
                        valnerelResult = Instance.CreateContractList(ValnerelMode.SynchronousMode, valnerelContractPath);
                        if (valnerelResult != ResultOk)
                        {
                            return false;
                        }

                        // Re-reads the contract from disk, so name, number, clearing number and
                        // bank name reflect the edit.
                        UpdateCachedContract(valnerelContractId, out newValnerelClearingNo, out newValnerelContractName, out newValnerelContractNumber, out newValnerelBankName);
                    }
                }
                #endregion //Edit contract
                return true;
            }

            return false;
        }

        internal bool DeleteValnerelContract(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string valnerelContractId, string valnerelClearingNo)
        {
            string valnerelContractPath = Path.Combine(UserContext.Instance.ValnerelDataPath, valnerelContractId);
            int valnerelSetMode = SetValnerelMode(valnerelMode, valnerelContractPath);
            if (valnerelSetMode == 0)
            {
                #region Delete contract
                using (new ShowWaitCursor())
                {
                    if (string.IsNullOrEmpty(valnerelContractId))
                    {
                        return false;
                    }

                    uint lBcNr = 0;
                    // The native delete runs only when the clearing number parses as an unsigned
                    // integer. Otherwise only the cache entry and the local directory are removed.
                    if (UInt32.TryParse(valnerelClearingNo, out lBcNr))
                    {
                        Instance.DeleteContract(ValnerelMode.SynchronousMode, parentWindowHandle, valnerelContractPath, lBcNr);
                    }

                    ValnerelLogFiles.LogAllValnerelLogFilesAndJobList(valnerelContractPath);
                    // The cache entry is removed before the directory delete, so a failed delete
                    // still leaves the cache without the contract.
                    RemoveCachedContract(valnerelContractId);
                    try
                    {
                        if (Directory.Exists(valnerelContractPath))
                        {
                            Directory.Delete(valnerelContractPath, true);
                        }

                        // The existence check is repeated because Directory.Delete can return
                        // while the directory is still present.
                        if (Directory.Exists(valnerelContractPath))
                        {
                            return false;
                        }
                    }
                    catch (Exception ex)
                    {
                        string logMsg = string.Format("DeleteValnerelContract(\"{0}\") failed.", valnerelContractId);
                        string logDetails = string.Format("Path = \"{0}\". Exception message = \"{1}\"", valnerelContractPath, ex.Message);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, logDetails);
                        return false;
                    }
                }
                #endregion //Delete contract

                #region Log deleted Contract
                string logMsgDelete = "Contract deleted";
                string logDetailsDelete = string.Format("ValnerelClearingNo = \"{0}\"\r\n", valnerelClearingNo);
                logDetailsDelete += string.Format("ValnerelContractId = \"{0}\"\r\n", valnerelContractId);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsgDelete, logDetailsDelete);
                #endregion //Log deleted Contract

                return true;
            }

            return false;
        }

        private bool CheckJobList(ref string errorMessage, string valnerelContractPath, string valnerelContractId)
        {
            bool retVal = true;
            string swiftMessageTransformationFilter = null;
            string lsvPlusCurrencyUsed = null;
            ValnerelJobList valnerelJobList = new ValnerelJobList(valnerelContractPath, swiftMessageTransformationFilter, lsvPlusCurrencyUsed, valnerelContractId);
            BankGatewayResponse firstJobResult = BankGatewayResponse.UNINITIALIZED;
            // retVal stays true when the first job result cannot be determined. Only a readable
            // non-OK result fails the check.
            if (valnerelJobList.GetFirstJobResult(out firstJobResult, out errorMessage))
            {
                if (firstJobResult != BankGatewayResponse.OK)
                {
                    retVal = false;
                }
            }
            return retVal;
        }
        #endregion //VALNEREL contract operations
        internal bool UpdateCachedContract(string valnerelContractId, out string valnerelClearingNo, out string valnerelContractName, out string valnerelContractNumber, out string valnerelBankName)
        {
            valnerelClearingNo = null;
            valnerelContractName = null;
            valnerelContractNumber = null;
            valnerelBankName = null;
            bool retVal = false;

            SwoxContractDat valnerelContract = null;
            // With no cache, everything is loaded and then looked up. With a cache, only this
            // contract is re-read from disk and replaced, so edits become visible.
            if (cachedContracts == null)
            {
                CacheAllValnerelContracts();
                valnerelContract = GetCachedContract(valnerelContractId);
            }
            else if (!string.IsNullOrWhiteSpace(valnerelContractId) && CacheValnerelContract(cachedContracts, valnerelContractId))
            {
                valnerelContract = GetCachedContract(valnerelContractId);
            }

            if (valnerelContract != null)
            {
                valnerelClearingNo = valnerelContract.GetBankClearingNo();
                valnerelContractName = valnerelContract.GetContractName();
                valnerelContractNumber = valnerelContract.GetContractNumber();
                valnerelBankName = BankClearing.Instance.GetBankName(valnerelClearingNo);
                retVal = true;
            }
            return retVal;
        }

        internal bool RemoveCachedContract(string valnerelContractId)
        {
            bool retVal = true;
            // The key check is done outside the lock. A contract not in the cache, or no cache at
            // all, returns true.
            if (cachedContracts != null && cachedContracts.ContainsKey(valnerelContractId))
            {
                lock (cachedContractsLock)
                {
                    retVal = cachedContracts.Remove(valnerelContractId);
                }
            }
            return retVal;
        }

        internal void RemoveAllCachedContracts()
        {
            // Setting the field to null makes the next lookup reload all contracts from the
            // database.
            lock (cachedContractsLock)
            {
                if (cachedContracts != null)
                {
                    cachedContracts.Clear();
                    cachedContracts = null;
                }
            }
        }

        internal SwoxContractDat GetCachedContract(string valnerelContractId)
        {
            if (cachedContracts == null)
            {
                CacheAllValnerelContracts();
            }

            if (string.IsNullOrWhiteSpace(valnerelContractId))
            {
                return null;
            }

            SwoxContractDat retVal;

            // A cache hit returns at once. A miss tries to read the contract from disk, which can
            // trigger a synchronous VALNEREL call.
            if (cachedContracts.TryGetValue(valnerelContractId, out retVal))
            {
                return retVal;
            }

            if (CacheValnerelContract(cachedContracts, valnerelContractId))
            {
                return cachedContracts[valnerelContractId];
            }

            return retVal;
        }

        internal List<SwoxContractDat> GetListCachedContractsFilteredByClearingNo(string valnerelClearingNo)
        {
            if (cachedContracts == null)
            {
                CacheAllValnerelContracts();
            }

            // Returns null rather than an empty list when no contract matches.
            List<SwoxContractDat> retVal = null;

            foreach (SwoxContractDat valnerelContractDat in this.cachedContracts.Values)
            {
                if (valnerelClearingNo == valnerelContractDat.GetBankClearingNo())
                {
                    if (retVal == null)
                    {
                        retVal = new List<SwoxContractDat>();
                    }
                    retVal.Add(valnerelContractDat);
                }
            }

            return retVal;
        }

        internal bool ExistsSameContractNumber(string newValnerelContractId, string newValnerelClearingNo, string newContractNumber, out string existingValnerelContractId)
        {
            existingValnerelContractId = null;
            if (cachedContracts == null)
            {
                CacheAllValnerelContracts();
            }

            bool retVal = false;
            foreach (SwoxContractDat valnerelContractDat in this.cachedContracts.Values)
            {
                // The contract with the same id is skipped, so an edited contract does not match
                // itself. Only the first duplicate found is reported.
                if (newValnerelClearingNo == valnerelContractDat.GetBankClearingNo() && newContractNumber == valnerelContractDat.GetContractNumber() && newValnerelContractId != valnerelContractDat.ValnerelContractId)
                {
                    existingValnerelContractId = valnerelContractDat.ValnerelContractId;
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        internal bool ExistsSameContractName(string newValnerelContractId, string newValnerelClearingNo, string newContractName, out string existingValnerelContractId)
        {
            existingValnerelContractId = null;
            if (cachedContracts == null)
            {
                CacheAllValnerelContracts();
            }

            bool retVal = false;
            foreach (SwoxContractDat valnerelContractDat in this.cachedContracts.Values)
            {
                if (newValnerelClearingNo == valnerelContractDat.GetBankClearingNo() && newContractName == valnerelContractDat.GetContractName() && newValnerelContractId != valnerelContractDat.ValnerelContractId)
                {
                    existingValnerelContractId = valnerelContractDat.ValnerelContractId;
                    retVal = true;
                    break;
                }
            }
            return retVal;
        }

        private SwoxContractDat GetSwoxContractDat(string valnerelContractId)
        {
            if (!string.IsNullOrWhiteSpace(valnerelContractId))
            {
                SwoxContractDat newValnerelContract = new SwoxContractDat(UserContext.Instance.ValnerelDataPath, valnerelContractId);
                // If SwoxContract.dat is missing, VALNEREL regenerates it synchronously and the file is
                // read once more. If it is still missing, the result is null.
                if (newValnerelContract.FileDidExistOnHarddisk())
                {
                    return newValnerelContract;
                }
                else if (Instance.CreateContractList(ValnerelMode.SynchronousMode, GetValnerelContractPath(valnerelContractId)) == ResultOk)
                {
                    newValnerelContract = new SwoxContractDat(UserContext.Instance.ValnerelDataPath, valnerelContractId);
                    if (newValnerelContract.FileDidExistOnHarddisk())
                    {
                        return newValnerelContract;
                    }
                }
            }
            return null;
        }

        private bool CacheValnerelContract(Dictionary<string, SwoxContractDat> cachedContracts, string valnerelContractId)
        {
            if (null != cachedContracts)
            {
                if (!string.IsNullOrWhiteSpace(valnerelContractId))
                {
                    SwoxContractDat newValnerelContract = GetSwoxContractDat(valnerelContractId);
                    if (newValnerelContract != null)
                    {
                        lock (cachedContractsLock)
                        {
                            // Writes into the dictionary passed in under cachedContractsLock,
                            // because CacheAllValnerelContracts() calls this from parallel workers.
                            cachedContracts[valnerelContractId] = newValnerelContract;
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        private void CacheAllValnerelContracts()
        {
            using (new ShowWaitCursor())
            {
                // The check and the assignment are atomic, so only one caller builds the cache.
                // The dictionary becomes visible before it is filled, so a concurrent reader can
                // see it partly filled.
                lock (cachedContractsLock)
                {
                    if (cachedContracts != null)
                    {
                        return;
                    }
                    cachedContracts = new Dictionary<string, SwoxContractDat>();
                }
                ContractCollection valnerelContractsCollection = new ContractCollection(KindOfDB.UserData);
                // If the database load fails, the cache stays an empty dictionary rather than
                // null, so it is not retried until it is reset.
                if (valnerelContractsCollection.LoadAll())
                {
                    Parallel.ForEach(
                        valnerelContractsCollection,
                        (Contract c) =>
                        {
                            CacheValnerelContract(cachedContracts, c.ValnerelContractId);
                        });
                }
            }
        }

        internal static string GetValnerelContractPath(string valnerelContractId)
        {
            string result = null;

            // Returns null when either the data path or the id is empty, instead of a path built
            // from an empty part.
            if (!string.IsNullOrEmpty(UserContext.Instance.ValnerelDataPath) && !string.IsNullOrEmpty(valnerelContractId))
            {
                result = Path.Combine(UserContext.Instance.ValnerelDataPath, valnerelContractId);
            }

            return result;
        }

        #region Asynchronous and synchronous VALNEREL executions
        #region Main workflow
        #region AddJobList()
        private static bool IsWrapperResultCode(int result)
        {
            return (result == ValnerelResultChangeModeFailed) || (result == ValnerelResultFailed) || (result == ValnerelResultExceptionOccurred) || (result == ValnerelResultUninitialized);
        }

        private bool AddJobList(IntPtr parentWindowHandle, bool logout, ValnerelJobList valnerelJobList, ref CommonResponseBag commonResponseBag)
        {
            bool retVal = false;
            // A null or empty job list returns false and leaves commonResponseBag unchanged.
            if ((null != valnerelJobList) && (null != valnerelJobList.ListValnerelJobs) && (valnerelJobList.ListValnerelJobs.Count > 0))
            {
                bool errorState = true;
                string commonLogMsg = null;

                foreach (ValnerelJobBase valnerelJob in valnerelJobList.ListValnerelJobs)
                {
                    switch (valnerelJob.JobType)
                    {
                        case ValnerelJobBase.ValnerelJobType.SendFileEx:
                            ValnerelJobSendFileEx valnerelJobSendFile = (ValnerelJobSendFileEx)valnerelJob;

                            int jobSequenceSendFile = SendFileEx(ValnerelMode.DontChangeMode, parentWindowHandle, logout, valnerelJobSendFile.ValnerelContractPath, valnerelJobSendFile.PathFileNameDataToSend, valnerelJobSendFile.SType);
                            // Negative results and the wrapper's own result codes count as errors
                            // here. Any other non-negative value is stored as the job's sequence number.
                            errorState = (jobSequenceSendFile < 0) || IsWrapperResultCode(jobSequenceSendFile);

                            //ATTENTION: It is not allowed to differentiate between bank and user errors to log level error level, because there may be bank erorrs silenced in VALNEREL and confirmed by the user. 
                            if (!errorState)
                            {
                                valnerelJobSendFile.JobSequence = jobSequenceSendFile;
                            }
                            else
                            {
                                commonLogMsg = Resource1.ValnerelSendFileExFailed;
                            }
                            break;

                        case ValnerelJobBase.ValnerelJobType.ReceiveFile:
                            ValnerelJobReceiveFile valnerelJobReceiveFile = (ValnerelJobReceiveFile)valnerelJob;

                            SwoxContractDat swoxContract = Instance.GetCachedContract(valnerelJobReceiveFile.ValnerelContractId);
                            ValnerelFinancialBusinessFunctions.BankConnectionType bankConnectionType = ValnerelFinancialBusinessFunctions.BankConnectionType.Unknown;
                            if (swoxContract != null)
                            {
                                bankConnectionType = swoxContract.GetBankConnectionType();
                            }

                            int jobSequenceReceiveFile = ValnerelResultUninitialized;
                            // Statement-protocol downloads for clearing number 700 or for
                            // direct-connection banks use the command form. For example, session
                            // type 5 and order id "A1" produce "/JOB=<usage>:RCV(5,A1)".
                            if ((valnerelJobReceiveFile.WorkCommand == WorkCommand.DTAProtocolDownload) &&
                                (valnerelJobReceiveFile.ValnerelClearingNo == 700 || bankConnectionType == ValnerelFinancialBusinessFunctions.BankConnectionType.MammutDirectConnection))    //ELLELIA or SBS
                            {
                                string advUsage = "XXX";
                                if (valnerelJobReceiveFile.ValnerelClearingNo == 700)
                                {
                                    advUsage = "ELLELIA";
                                }
                                else if (bankConnectionType == ValnerelFinancialBusinessFunctions.BankConnectionType.MammutDirectConnection)
                                {
                                    advUsage = "SBS";
                                }

                                string advCommand = string.Format("/JOB={0}:RCV({1},{2})", advUsage, valnerelJobReceiveFile.ValnerelSessionType, valnerelJobReceiveFile.DtaOrderId);
                                jobSequenceReceiveFile = ReceiveFileAdv(ValnerelMode.DontChangeMode, parentWindowHandle, logout, valnerelJobReceiveFile.ValnerelContractPath, valnerelJobReceiveFile.ValnerelClearingNo, valnerelJobReceiveFile.PathFileNameReceivedData, advCommand);
                            }
                            else if (valnerelJobReceiveFile.ValnerelSessionType != null)
                            {
                                jobSequenceReceiveFile = ReceiveFile(ValnerelMode.DontChangeMode, parentWindowHandle, logout, valnerelJobReceiveFile.ValnerelContractPath, valnerelJobReceiveFile.ValnerelClearingNo,
                                                                                      valnerelJobReceiveFile.ValnerelSessionType.Value, valnerelJobReceiveFile.PathFileNameReceivedData, valnerelJobReceiveFile.MaxLenPathFileNameToReceive, valnerelJobReceiveFile.ListAccountNumbers);
                            }
                            else
                            {
                                jobSequenceReceiveFile = ValnerelResultFailed;
                            }

                            errorState = (jobSequenceReceiveFile < 0) || IsWrapperResultCode(jobSequenceReceiveFile);

                            //ATTENTION: It is not allowed to differentiate between bank and user errors to log level error level, because there may be bank erorrs silenced in VALNEREL and confirmed by the user. 
                            if (!errorState)
                            {
                                valnerelJobReceiveFile.JobSequence = jobSequenceReceiveFile;
                            }
                            else
                            {
                                commonLogMsg = Resource1.ValnerelReceiveFileFailed;
                            }
                            break;

                        case ValnerelJobBase.ValnerelJobType.CreateShipmentListEx2:
                            ValnerelJobCreateShipmentListEx2 valnerelJobCreateShipmentListEx2 = (ValnerelJobCreateShipmentListEx2)valnerelJob;

                            int jobSequenceCreateShipmentListEx2 = CreateShipmentListEx2(ValnerelMode.DontChangeMode, parentWindowHandle, valnerelJobCreateShipmentListEx2.ValnerelContractPath,
                                                                                             (int)valnerelJobCreateShipmentListEx2.ListType, valnerelJobCreateShipmentListEx2.FetchMode.ToString(), valnerelJobCreateShipmentListEx2.StartTimeAsText,
                                                                                             valnerelJobCreateShipmentListEx2.EndTimeAsText, "", (int)valnerelJobCreateShipmentListEx2.UserType);
                            errorState = (jobSequenceCreateShipmentListEx2 < 0) || IsWrapperResultCode(jobSequenceCreateShipmentListEx2);

                            //ATTENTION: It is not allowed to differentiate between bank and user errors to log level error level, because there may be bank erorrs silenced in VALNEREL and confirmed by the user. 
                            if (!errorState)
                            {
                                valnerelJobCreateShipmentListEx2.JobSequence = jobSequenceCreateShipmentListEx2;
                            }
                            else
                            {
                                commonLogMsg = Resource1.ValnerelReceiveEBillsFailed;
                            }
                            break;

                        case ValnerelJobBase.ValnerelJobType.ReceivePayNetFile2:
                            ValnerelJobReceivePayNetFile2 valnerelJobReceivePayNetFile2 = (ValnerelJobReceivePayNetFile2)valnerelJob;

                            int jobSequenceReceivePayNetFile2 = ReceivePayNetFile2(ValnerelMode.DontChangeMode, parentWindowHandle, valnerelJobReceivePayNetFile2.ValnerelContractPath, valnerelJobReceivePayNetFile2.FileId,
                                                                                       valnerelJobReceivePayNetFile2.PathFileNameReceivedBill, (int)valnerelJobReceivePayNetFile2.UserType);
                            errorState = (jobSequenceReceivePayNetFile2 < 0) || IsWrapperResultCode(jobSequenceReceivePayNetFile2);

                            //ATTENTION: It is not allowed to differentiate between bank and user errors to log level error level, because there may be bank erorrs silenced in VALNEREL and confirmed by the user. 
                            if (!errorState)
                            {
                                valnerelJobReceivePayNetFile2.JobSequence = jobSequenceReceivePayNetFile2;
                            }
                            else
                            {
                                commonLogMsg = Resource1.ValnerelReceiveEBillsFailed;
                            }
                            break;

                        default:
                            // An unknown job type fails with commonLogMsg still null, so the bag
                            // gets a null error message.
                            errorState = true;
                            break;
                    }

                    // The first failing job stops the loop. Jobs queued before it remain in VALNEREL,
                    // and the bag reports only this failure.
                    if (errorState)
                    {
                        commonResponseBag.BankGatewayResponse = BankGatewayResponse.Failed;
                        commonResponseBag.ErrorMessage = commonLogMsg;
                        commonResponseBag.ErrorMessageIsFromBank = false;

                        string logMsg = commonLogMsg;
                        string logDetails = null;
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Log, logMsg, logDetails);

                        break;
                    }
                }

                if (!errorState)
                {
                    retVal = true;
                }
            }

            return retVal;
        }
        #endregion //AddJobList()

        #region ExecJobList()
        internal BankGatewayResponse ExecJobList(ValnerelMode valnerelMode, IntPtr parentWindowHandle, string valnerelContractPath, bool logout, ValnerelJobList valnerelJobList, ref CommonResponseBag commonResponseBag)
        {
            #region Log begin
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Log, Resource1.ValnerelActionStartValnerel, string.Empty);
            #endregion //Log begin

            BankGatewayResponse retVal = BankGatewayResponse.Failed;
            // The order matters. The mode is set first, then all jobs are queued, then the user
            // confirms a test configuration, and only then are the jobs executed. If a job fails
            // to queue, nothing is executed.
            if ((SetValnerelMode(valnerelMode, valnerelContractPath) == ResultOk) && AddJobList(parentWindowHandle, logout, valnerelJobList, ref commonResponseBag))
            {
                string currentClearingNr = BankClearing.Instance.GetBankName(valnerelJobList.ValnerelClearingNo);

                if (ShowTestConfigWarning(parentWindowHandle))
                {
                    using (ValnerelLog log2ValnerelLogFile = new ValnerelLog(currentClearingNr))
                    {
                        #region Final settings before execution of the jobs
                        // When logout is requested, auto-terminate is not set here. Logout() sets
                        // it only after all results have been read.
                        if (!logout)
                        {
                            //LONG RUNNING TRANSMISSION: Keeps session alive: If this is not set the asynchronous process will run one action and then the session is terminated and closed by VALNEREL => 
                            //Reason: VALNEREL seems to call RequestSessionClose() if no job is available. In case of switching to message with partner negotiated algorithms, 
                            //        VALNEREL renews the session by means of a new "ChannelClose/ChannelNegotiation" and a new "Login", but these messages could not be sent asynchronously. 
                            //NOTE: If session negotiations are running (e.g. changing to another algorithm during a request after login) it is not allowed 
                            //      to terminate the asynchronous process (because this is regarded as error by the bank software and the channel is blocked).
                            SetSession2Autoterminate(logout);
                        }
                        #endregion //Final settings before execution of the jobs

                        #region Execute jobs
                        // ExecJobs() is called with the same valnerelMode, so SetValnerelMode() runs a
                        // second time here. In asynchronous mode with the same path it returns
                        // without restarting the loop.
                        if ((ExecJobs(valnerelMode, parentWindowHandle, valnerelJobList.ValnerelContractPath) == ResultOk) && WaitUntilJobsExecuted(parentWindowHandle))
                        {
                            retVal = BankGatewayResponse.OK;
                        }

                        // Logout() runs whether or not the execution succeeded, but only inside
                        // the confirmed branch.
                        if (logout)
                        {
                            //ONLY after reading all results: Logout and disconnect channel
                            Logout();
                        }
                        #endregion //Execute jobs
                    }
                }
                else
                {
                    // UserCanceled is returned only when the user declines the test-configuration
                    // warning. The queued jobs stay added in that case.
                    retVal = BankGatewayResponse.UserCanceled;
                }
            }

            return retVal;
        }
        #endregion // ExecJobList()

        #region Logout()
        /// <summary>
        /// The session is marked to terminate first, then VALNEREL is switched to synchronous mode,
        /// which ends the asynchronous loop once it is idle.
        /// </summary>
        internal void Logout()
        {
            /* ONLY after reading all results: Logout and disconnect channel */
            SetSession2Autoterminate(true);  //logout=true

            SetValnerelMode(ValnerelMode.SynchronousMode, null);
        }
        #endregion //Logout()

        #region ShowTestConfigWarning()
        private bool ShowTestConfigWarning(IntPtr parentWindowHandle)
        {
            bool retVal = true;
            //ATTENTION: If "isclnt.config.txt" is found inside Ladeverzeichnis, show warning 
            //(assumption: if this file is present the "test configuration" is used, otherwise "live configuration" is used)
            if (!string.IsNullOrEmpty(UserContext.Instance.ValnerelProgramPath))
            {
                string fileName = Path.Combine(UserContext.Instance.ValnerelProgramPath, TestConfigFileName);
                if (File.Exists(fileName))
                {
                    // The default button is No, so pressing Enter cancels the transfer against a
                    // test configuration.
                    DialogResult dialogResult = MessageBox.Show(new WindowWrapper(parentWindowHandle), Resource1.WarningTestConfig, Resource1.SecurityWarning,
                                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                    retVal = (dialogResult == DialogResult.Yes);

                    #region Log
                    string logMsg = Resource1.SecurityWarning;
                    string logDetails = Resource1.WarningTestConfig;
                    logDetails += string.Format("\r\n-> {0}", (dialogResult == DialogResult.Yes) ? "Yes": "No");

                    // The configuration file's full content is copied into the log.
                    string fileContent = File.ReadAllText(fileName);
                    if (fileContent != null)
                    {
                        logDetails += string.Format("\r\n\r\nFile name: \"{0}\"", fileName);
                        logDetails += string.Format("\r\n\r\nFile content:\r\n\"{0}\"", fileContent);
                    }

                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Log, logMsg, logDetails);
                    #endregion //Log
                }
            }
            return retVal;
        }
        #endregion //ShowTestConfigWarning()
        #endregion //Main workflow

        #region Helpers
        #region WaitUntilJobsExecuted()
        private bool WaitUntilJobsExecuted(IntPtr parentWindowHandle)
        {
            string logMsg = string.Format("WaitUntilJobsExecuted() started");
            string logDetails = string.Format("Waiting until all jobs are executed and VALNEREL is ready again.");
            string pDirName;
            // The mode is sampled once before the loop and is not re-checked while waiting.
            bool isValnerelAsynch = (IsValnerelAsynch(out pDirName, true) != 0);
            if (isValnerelAsynch)
            {
                logDetails += string.Format("\r\nVALNEREL is running in asynchronous mode -> waiting until VALNEREL_IsSessionIdle() returns true ...");
            }
            else
            {
                logDetails += string.Format("\r\nVALNEREL is in synchronous mode");
            }
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, logDetails);

            //Loop while all jobs in the list are executed (or skipped) and VALNEREL is ready again.
            //ATTENTION: Loop is allowed in synchronous and asynchronous execution, i.e. in both cases IdleState is investigated.
            bool isExpectedResult = false;
            bool idleState = false;
            // In asynchronous mode there is no timeout. The loop polls VALNEREL_IsSessionIdle() every
            // 100 ms until it returns non-zero. In synchronous mode the loop ends at once.
            do
            {
                if (isValnerelAsynch)
                {
                    idleState = (IsSessionIdle(false) != 0);
                    if (idleState)
                    {
                        isExpectedResult = true;

                        logMsg = string.Format("VALNEREL_IsSessionIdle() has returned true");
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, string.Empty);
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    idleState = true;
                    isExpectedResult = true;
                }
            }
            while (!isExpectedResult);

            logMsg = string.Format("WaitUntilJobsExecuted() returns {0} ({1})", idleState, (idleState) ? "ok" : "Error");
            logDetails = string.Format("All jobs are executed (or skipped) and VALNEREL is ready again");
            if (isValnerelAsynch)
            {
                logDetails += string.Format(" -> VALNEREL_IsSessionIdle() has returned true");
            }
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, logDetails);

            // In synchronous mode idleState is set directly, so the synchronous path returns true.
            return idleState;
        }
        #endregion //WaitUntilJobsExecuted()

        #region WaitTimeout()
        internal static void WaitTimeout(int timeout)
        {
            string logMsg = string.Format("Start waiting for {0} milliseconds", timeout);
            string logDetails = null;
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, logDetails);

            int totalTimeout = 0;
            // This is a do-while, so at least one 100 ms sleep always happens. timeout 1000 gives
            // 11 sleeps (about 1100 ms), and timeout 0 still gives 100 ms.
            do
            {
                Thread.Sleep(100);
                totalTimeout += 100;
            }
            while (totalTimeout <= timeout);

            logMsg = string.Format("Stop waiting for {0} milliseconds", timeout);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, logDetails);
        }
        #endregion //WaitTimeout()

        #region Logging
        private void LogValnerelFunctionCall(string functionCall, int? valnerelResult, ValnerelResultType valnerelResultType, ValnerelLogType valnerelLogType)
        {
            LogValnerelFunctionCallWithFileContent(functionCall, valnerelResult, valnerelResultType, valnerelLogType, null, null, null);
        }

        private void LogValnerelFunctionCallWithFileContent(string functionCall, int? valnerelResult, ValnerelResultType valnerelResultType, ValnerelLogType valnerelLogType, string pathFileName)
        {
            LogValnerelFunctionCallWithFileContent(functionCall, valnerelResult, valnerelResultType, valnerelLogType, null, null, pathFileName);
        }

        private void LogValnerelFunctionCallWithFileContent(string functionCall, int? valnerelResult, ValnerelResultType valnerelResultType, ValnerelLogType valnerelLogType, string sourcePathFileName, string sourceFileContent, string targetPathFileName)
        {
            #region Log function
            bool isValnerelResultOk = false;
            string valnerelResultState = "error";
            switch (valnerelResultType)
            {
                case ValnerelResultType.NullIsOk:
                    isValnerelResultOk = (valnerelResult == 0);
                    if (isValnerelResultOk)
                    {
                        valnerelResultState = "ok";
                    }
                    break;

                case ValnerelResultType.NullOrGreaterIsOk:
                    // Job functions return a job id on success, so 0 and any positive value count
                    // as ok. Only negative values are errors.
                    isValnerelResultOk = (valnerelResult >= 0);
                    if (isValnerelResultOk)
                    {
                        valnerelResultState = "ok";
                    }
                    break;

                case ValnerelResultType.TrueAndFalse:
                    // For yes/no queries both answers are valid. The log shows "true" or "false"
                    // and always uses level Info.
                    isValnerelResultOk = true;
                    if (valnerelResult == 0)
                    {
                        valnerelResultState = "false";
                    }
                    else
                    {
                        valnerelResultState = "true";
                    }
                    break;

                case ValnerelResultType.VoidResult:
                    isValnerelResultOk = true;
                    break;
            }

            LogManager.LogLevel logLevel = LogManager.LogLevel.Error;
            if (isValnerelResultOk)
            {
                logLevel = LogManager.LogLevel.Info;
            }
            else
            {
                // A failure normally logs as Error. FailedAsLogWarning and FailedAsLogInformation
                // lower the level for calls whose failure is expected.
                if (valnerelLogType == ValnerelLogType.FailedAsLogWarning)
                {
                    logLevel = LogManager.LogLevel.Warning;
                }
                else if (valnerelLogType == ValnerelLogType.FailedAsLogInformation)
                {
                    logLevel = LogManager.LogLevel.Info;
                }
            }

            string logMsg;
            if (valnerelResultType == ValnerelResultType.VoidResult)
            {
                logMsg = string.Format("{0}", functionCall);
            }
            else
            {
                logMsg = string.Format("{0} returns {1} ({2})", functionCall, valnerelResult, valnerelResultState);
            }
            #endregion //Log function

            #region Log additional file information
            string sourceFileDetails = null;
            if ((sourcePathFileName != null) && (sourceFileContent != null))
            {
                GetFileContent(sourcePathFileName, sourceFileContent, "(before function call)", out sourceFileDetails);
            }

            string targetFileDetails = null;
            if (targetPathFileName != null)
            {
                GetFileContent(targetPathFileName, null, "(after function call)", out targetFileDetails);
            }

            string logDetails = null;
            if (!string.IsNullOrEmpty(sourceFileDetails) && !string.IsNullOrEmpty(targetFileDetails))
            {
                logDetails += sourceFileDetails + "\r\n\r\n" + targetFileDetails;
            }
            else if (!string.IsNullOrEmpty(sourceFileDetails))
            {
                logDetails += sourceFileDetails;
            }
            else if (!string.IsNullOrEmpty(targetFileDetails))
            {
                logDetails += targetFileDetails;
            }
            #endregion //Log additional file information

            LogManager.Instance.WriteLogMsg(logLevel, LogManager.LogType.Trace, logMsg, logDetails);
        }

        private void GetFileContent(string pathFileName, string fileContent, string additionalText, out string logDetails)
        {
            // The text is trimmed and, if it is not empty, given one leading space, e.g. "(after
            // function call)" becomes " (after function call)" in the message.
            additionalText = additionalText.Trim();
            if (!string.IsNullOrEmpty(additionalText))
            {
                additionalText = " " + additionalText;
            }

            if (pathFileName != null)
            {
                // Content the caller passes in wins over the file on disk. That is how the
                // pre-call content of a file overwritten by VALNEREL is still logged.
                if (fileContent != null)
                {
                    if (fileContent == string.Empty)
                    {
                        logDetails = string.Format("File \"{0}\"{1} is empty.", pathFileName, additionalText);
                    }
                    else
                    {
                        logDetails = string.Format("File name: \"{0}\"\r\nFile content{1}:\r\n\"{2}\"", pathFileName, additionalText, fileContent);
                    }
                }
                else
                {
                    if (File.Exists(pathFileName))
                    {
                        string sourceFileContentAfter = File.ReadAllText(pathFileName, FileEx.DefaultFileEncoding);
                        if (sourceFileContentAfter == null)
                        {
                            logDetails = string.Format("File \"{0}\" could not read but does exist{1}.", pathFileName, additionalText);
                        }
                        else if (sourceFileContentAfter == string.Empty)
                        {
                            logDetails = string.Format("File \"{0}\"{1} is empty.", pathFileName, additionalText);
                        }
                        else
                        {
                            logDetails = string.Format("File name: \"{0}\"\r\nFile content{1}:\r\n\"{2}\"", pathFileName, additionalText, sourceFileContentAfter);
                        }
                    }
                    else
                    {
                        logDetails = string.Format("File \"{0}\" does not exist{1}.", pathFileName, additionalText);
                    }
                }
            }
            else
            {
                logDetails = string.Format("Filename not defined!");
            }
        }

        private void LogException(string functionCall, Exception exception)
        {
            string logMsg = "Exception occurred";
            string logDetails = string.Format("VALNEREL function call: \"{0}\"\r\nException message = \"{1}\"", functionCall, exception.Message);
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, logDetails);
        }
        private void LogErrorGetProcAddress(string functionName)
        {
            string logMsg = string.Format("swox.dll: GetProcAddress(\"{0}\") failed!", functionName);
            string logDetails = null;
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, logDetails);
        }

        private void LogErrorLoadValnerel(string functionName)
        {
            string logMsg = string.Format("load swox.dll failed! -> GetProcAddress(\"{0}\") failed!", functionName);
            string logDetails = null;
            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, logDetails);
        }
        #endregion //Logging

        #region Load/Verify
        private bool InitializeValnerel()
        {
            bool ok = true;

            bool reloadValnerel = (valnerelLib != IntPtr.Zero);
            if (!InitializeSwoxIni(reloadValnerel))
            {
                ok = false;
            }

            if (!InitializeValnerelSettings())
            {
                ok = false;
            }

            return ok;
        }

        internal bool InitializeSwoxIni(bool reloadValnerel)
        {
            bool reloadSwoxDll;
            // The ini step may request a reload of swox.dll. That happens only when the library is
            // already loaded; on a first load it is loaded fresh anyway.
            bool result = SwoxIni.InitializeSwoxIni(ValnerelResultNoData, ValnerelResultUserCancel, ref licenseKey, out reloadSwoxDll);

            if (reloadSwoxDll && reloadValnerel)
            {
                // ReloadValnerel() unloads, which also switches VALNEREL to synchronous mode and drops the
                // contract cache, then loads again. This can nest inside LoadValnerel(), because the
                // lock is re-entrant.
                Instance.ReloadValnerel();
            }

            return result;
        }

        #region (Special settings in)registry for VALNEREL
        private bool InitializeValnerelSettings()
        {
            bool ok = true;

            if (!InitializeRegistryValnerelTimeouts())
            {
                ok = false;
            }

            if (!InitializeRegistryValnerelSettings())
            {
                ok = false;
            }

            return ok;
        }

        private bool InitializeRegistryValnerelTimeouts()
        {
            bool ok = true;

            int? registryValue = GetRegistryValueDWORD(RegistryKeyName_ValnerelSettings, RegistryValueName_FixTimeout_UseValnerelAsynch_FirstCall_IsValnerelAsynch);
            if (registryValue.HasValue)
            {
                fixTimeout_UseValnerelAsynch_FirstCall_IsValnerelAsynch = registryValue.Value;
            }

            registryValue = GetRegistryValueDWORD(RegistryKeyName_ValnerelSettings, RegistryValueName_MaxTimeout_UseValnerelAsynch_IsValnerelAsynch);
            if (registryValue.HasValue)
            {
                maxTimeout_UseValnerelAsynch_IsValnerelAsynch = registryValue.Value;
            }

            registryValue = GetRegistryValueDWORD(RegistryKeyName_ValnerelSettings, RegistryValueName_MaxTimeout_TerminateValnerelAsynch_IsValnerelAsynch);
            if (registryValue.HasValue)
            {
                maxTimeout_TerminateValnerelAsynch_IsValnerelAsynch = registryValue.Value;
            }

            registryValue = GetRegistryValueDWORD(RegistryKeyName_ValnerelSettings, RegistryValueName_FixTimeout_CallFunction_ReadLogFiles);
            if (registryValue.HasValue)
            {
                // This value is a static field, so a registry override changes it for all users of
                // the class, not just this instance.
                FixTimeout_CallFunction_ReadLogFiles = registryValue.Value;
            }

            return ok;
        }

        private bool InitializeRegistryValnerelSettings()
        {
            bool ok = true;

            int? registryValue = GetRegistryValueDWORD(RegistryKeyName_ValnerelSettings, RegistryValueName_RenameDontDeleteSensitiveTemporaryValnerelData);
            if (registryValue.HasValue)
            {
                // Only exactly 1 switches renaming on. Any other value, or no value, leaves
                // temporary data to be deleted.
                if (registryValue == 1)
                {
                    renameDontDeleteSensitiveTemporaryValnerelData = true;
                }
            }

            return ok;
        }

        private int? GetRegistryValueDWORD(string registryKeyName, string registryValueName)
        {
            int? retVal = null;
            // Reads only from HKEY_LOCAL_MACHINE. A missing key or value returns null and keeps
            // the built-in default.
            using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(registryKeyName))
            {
                if (registryKey != null)
                {
                    object registryValue = registryKey.GetValue(registryValueName);
                    if (registryValue != null)
                    {
                        try
                        {
                            // Only REG_DWORD values unbox to int. Any other registry type is
                            // logged and ignored, and the default stays in effect.
                            retVal = (int)registryValue;
                        }
                        catch (Exception ex)
                        {
                            string logMsg = string.Format("Registry key \"{0}\", value \"{1}\" has not the expected format DWORD! Exception: \"{2}\"", registryKeyName, registryValueName, ex.Message);
                            LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Trace, logMsg, string.Empty);
                        }
                    }
                }
            }
            return retVal;
        }
        #endregion (Special settings in)registry for VALNEREL

        private bool LoadValnerel()
        {
            // The whole load, including settings, certificate check and the version query, runs
            // under valnerelLoadLock. Other threads calling GetValnerelLib() wait until it has finished.
            lock (valnerelLoadLock)
            {
                // On a first load valnerelLib is still zero, so InitializeSwoxIni() is told not to
                // reload. That avoids unloading and reloading from inside this load.
                InitializeValnerel();

                bool ok = false;

                string pathFileNameSwoxDll = Path.Combine(UserContext.Instance.ValnerelProgramPath, FileNameSwoxDll);
                string pathFileNameSwoxExe = Path.Combine(UserContext.Instance.ValnerelProgramPath, FileNameSwoxExe);
                string pathFileNameSwoxEngDll = Path.Combine(UserContext.Instance.ValnerelProgramPath, FileNameSwoxEngDll);
                string pathFileNameSwoxFreDll = Path.Combine(UserContext.Instance.ValnerelProgramPath, FileNameSwoxFreDll);
                string pathFileNameSwoxGerDll = Path.Combine(UserContext.Instance.ValnerelProgramPath, FileNameSwoxGerDll);
                string pathFileNameSwoxItlDll = Path.Combine(UserContext.Instance.ValnerelProgramPath, FileNameSwoxItlDll);

                List<string> listValnerelFiles = new List<string>();
                listValnerelFiles.Add(pathFileNameSwoxDll);
                listValnerelFiles.Add(pathFileNameSwoxExe);
                listValnerelFiles.Add(pathFileNameSwoxEngDll);
                listValnerelFiles.Add(pathFileNameSwoxFreDll);
                listValnerelFiles.Add(pathFileNameSwoxGerDll);
                listValnerelFiles.Add(pathFileNameSwoxItlDll);

                string additionalMsg = string.Empty;
                LogManager.LogLevel logLevel = LogManager.LogLevel.Info;
                string verifyErrorMsg;
                // All six files must pass the signer check before LoadLibrary is called. A single
                // failing file means swox.dll is never loaded and every wrapper returns
                // ValnerelResultFailed.
                if (!VerifyValnerelCertificate(listValnerelFiles, out verifyErrorMsg))
                {
                    valnerelLib = IntPtr.Zero;
                    ok = false;
                    logLevel = LogManager.LogLevel.Error;
                    additionalMsg = string.Format("Loading VALNEREL \"{0}\" failed. Reason: \"{1}\"", pathFileNameSwoxDll, verifyErrorMsg);
                    additionalMsg += "\r\n" + Resource1.ValnerelLoadError;
                    // The user is told about the failed load here. GetValnerelLib() reloads on every
                    // call while the handle is zero, so this message can repeat on each wrapper
                    // call.
                    MessageBox.Show(Resource1.ValnerelLoadError, Resource1.ValnerelLoadErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else try
                {
                    valnerelLib = Win32Functions.LoadWin32Library(pathFileNameSwoxDll);
                    if (valnerelLib != IntPtr.Zero)
                    {
                        ok = true;
                        additionalMsg = pathFileNameSwoxDll;
                    }
                }
                catch (Exception ex)
                {
                    valnerelLib = IntPtr.Zero;
                    ok = false;
                    logLevel = LogManager.LogLevel.Error;
                    additionalMsg = string.Format("Loading VALNEREL \"{0}\" failed. Reason: \"{1}\"", pathFileNameSwoxDll, ex.Message);
                    if ((ex.InnerException != null) && !string.IsNullOrEmpty(ex.InnerException.Message))
                    {
                        additionalMsg += string.Format("\r\nReason 2: \"{0}\"", ex.InnerException.Message);
                    }

                    additionalMsg += "\r\n" + Resource1.ValnerelLoadError;
                    MessageBox.Show(Resource1.ValnerelLoadError, Resource1.ValnerelLoadErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                string logMsg = string.Format("LoadValnerel() returns {0} ({1})", valnerelLib, (valnerelLib != IntPtr.Zero) ? "ok" : "error");
                LogManager.Instance.WriteLogMsg(logLevel, LogManager.LogType.Trace, logMsg, additionalMsg);

                // The version query runs in synchronous mode and goes back through GetValnerelLib().
                // Because valnerelLib is already set at this point, it does not recurse into LoadValnerel().
                if (ok)
                {
                    #region VALNEREL version
                    string valnerelVersion;
                    string valnerelVersionDate;
                    GetValnerelVersion(ValnerelMode.SynchronousMode, out valnerelVersion, out valnerelVersionDate);

                    logMsg = string.Format("VALNEREL version = \"{0}\", VALNEREL date = \"{1}\"", valnerelVersion, valnerelVersionDate);
                    additionalMsg = GetLogDetails();
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Trace, logMsg, additionalMsg);
                    #endregion //VALNEREL version
                }
                return ok;
            }
        }

        private string GetLogDetails()
        {
            string fileName = SixBankenstamm.SixBankenstammPathFilename;
            DateTime bankenstammFileLastWriteTime = File.GetLastWriteTime(fileName);
            string fileContent = null;
            if (File.Exists(fileName))
            {
                fileContent = File.ReadAllText(fileName);
            }

            string retVal = string.Format("bcbankenstamm: File date = {0}, File time = {1}, File size = {2} Bytes", bankenstammFileLastWriteTime.ToString("dd.MM.yyyy"), bankenstammFileLastWriteTime.ToString("HH:mm:ss"), (fileContent != null) ? fileContent.Length.ToString() : "[null]");
            retVal += string.Format("\r\nFeature.Payments = {0}", UserContext.Instance.IsEnabled(Feature.Payments) ? "true" : "false");
            retVal += string.Format("\r\nFeature.AccountStatementDownload = {0}", UserContext.Instance.IsEnabled(Feature.AccountStatementDownload) ? "true" : "false");
            retVal += string.Format("\r\nFeature.ESRDownload = {0}", UserContext.Instance.IsEnabled(Feature.ESRDownload) ? "true" : "false");
            retVal += string.Format("\r\nFeature.EDocumentCenter = {0}", UserContext.Instance.IsEnabled(Feature.EDocumentCenter) ? "true" : "false");
            retVal += string.Format("\r\nFeature.YellowbillDownload = {0}", UserContext.Instance.IsEnabled(Feature.YellowbillDownload) ? "true" : "false");
            retVal += string.Format("\r\nFeature.PaynetDownload = {0}", UserContext.Instance.IsEnabled(Feature.PaynetDownload) ? "true" : "false");
            retVal += string.Format("\r\nFeature.LSVPlus = {0}", UserContext.Instance.IsEnabled(Feature.LSVPlus) ? "true" : "false");
            retVal += string.Format("\r\nFeature.GoOnline = {0}", UserContext.Instance.IsEnabled(Feature.GoOnline) ? "true" : "false");
            retVal += GetLogDetailsBankList(Feature.Payments);
            retVal += GetLogDetailsBankList(Feature.AccountStatementDownload);
            retVal += GetLogDetailsBankList(Feature.ESRDownload);
            retVal += GetLogDetailsBankList(Feature.EDocumentCenter);
            retVal += GetLogDetailsBankList(Feature.YellowbillDownload);
            retVal += GetLogDetailsBankList(Feature.PaynetDownload);
            retVal += GetLogDetailsBankList(Feature.LSVPlus);
            retVal += GetLogDetailsBankList(Feature.GoOnline);
            retVal += GetLogDetailsBankList(null);
            retVal += string.Format("\r\nFeature.IntraDay = {0}", UserContext.Instance.IsEnabled(Feature.IntraDay) ? "true" : "false");
            retVal += string.Format("\r\nFeature.InternetInterface = {0}", UserContext.Instance.IsEnabled(Feature.InternetInterface) ? "true" : "false");
            retVal += string.Format("\r\nFeature.DirectInterface = {0}", UserContext.Instance.IsEnabled(Feature.DirectInterface) ? "true" : "false");
            retVal += string.Format("\r\nUserContext Language = {0}", UserContext.Instance.Language.ToString());

            if (Thread.CurrentThread.CurrentUICulture != null)
            {
                retVal += string.Format("\r\nCurrentUICulture = {0} ({1})", Thread.CurrentThread.CurrentUICulture.Name, Thread.CurrentThread.CurrentUICulture.NativeName);
            }

            return retVal;
        }

        private string GetLogDetailsBankList(Feature? feature)
        {
            string retVal = string.Empty;
            // A null feature lists the banks enabled overall. A feature that is not enabled adds
            // nothing.
            if ((feature != null && UserContext.Instance.IsEnabled(feature.Value)) || feature == null)
            {
                string listClearingNo = string.Empty;
                int numBanks = 0;
                IList<string> bcList;
                if (feature != null)
                {
                    bcList = UserContext.Instance.GetEnabledClearingNr(feature.Value, null);
                }
                else
                {
                    bcList = UserContext.Instance.GetEnabledClearingNr();
                }
                if (bcList != null)
                {
                    numBanks = bcList.Count;
                    foreach (string clearingNr in bcList)
                    {
                        if (listClearingNo == string.Empty)
                        {
                            listClearingNo = clearingNr;
                        }
                        else
                        {
                            listClearingNo += ", " + clearingNr;
                        }
                    }
                }

                string featureName = string.Empty;
                if (feature != null)
                {
                    featureName = feature.ToString();
                }

                // An empty or null bank list is shown as "all" rather than 0, e.g. ["100","700"]
                // gives "100, 700" with a count of 2.
                retVal = string.Format("\r\nUserContext GetEnabledClearingNr({0}) = \"{1}\" -> count banks: {2}", featureName, listClearingNo, (numBanks != 0) ? numBanks.ToString() : "all");
            }
            return retVal;
        }

        private bool VerifyValnerelCertificate(List<string> listValnerelFilesToCheck, out string lastErrorMsg)
        {
            #region Verify VALNEREL certificate (if userSettings has signer subject name)
            bool retVal = false;
            lastErrorMsg = string.Empty;

            // An empty or null list is treated as a failed verification, never as a pass.
            if (listValnerelFilesToCheck != null && listValnerelFilesToCheck.Count > 0)
            {
                {
                    string logMsg = string.Format(Resource1.ValnerelVerify, Resource1.ValnerelWording);

                    string logDetails = string.Empty;
                    foreach (string fileName in listValnerelFilesToCheck)
                    {
                        logDetails += string.Format("File = \"{0}\"\r\n", fileName);
                    }

                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Log, logMsg, logDetails);
                }

                string verifyLogMsg = null;
                string verifyLogDetails = null;
                retVal = true;
                // Every file is checked even after a failure, so each failing file gets its own
                // warning. lastErrorMsg keeps only the last one.
                foreach (string fileName in listValnerelFilesToCheck)
                {
                    // validValnerelCertCache is handed to the verifier on every load and lives as long
                    // as the singleton. The configured thumbprint is passed as the only allowed
                    // one.
                    if (!X509Certificate2Util.VerifyExeCertificate(fileName, Resource1.ValnerelWording, ValnerelCertificate_SubjectName, ref verifyLogMsg, ref verifyLogDetails, validValnerelCertCache, new string[] { UserContext.Instance.ValnerelCertThumbprint }))
                    {
                        retVal = false;

                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Log, verifyLogMsg, verifyLogDetails);
                        lastErrorMsg = verifyLogMsg;
                    }
                }

                if (retVal)
                {
                    {
                        string logMsg = string.Format(Resource1.ValnerelVerifyOk, Resource1.ValnerelWording);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Info, LogManager.LogType.Log, logMsg, string.Empty);
                    }
                }
                else
                {
                    {
                        string logMsg = string.Format(Resource1.ValnerelVerifyFailed, Resource1.ValnerelWording);
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Log, logMsg, string.Empty);
                    }
                }
            }
            else
            {
                string logMsg = string.Format(Resource1.ValnerelVerifyFailed, Resource1.ValnerelWording);
                string logDetails = "no files given to check the certificate";
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Log, logMsg, logDetails);
            }
            #endregion //Verify VALNEREL certificate (if userSettings has signer subject name)

            return retVal;
        }
        #endregion //Load/Verify
        #endregion //Helpers
        #endregion //Asynchronous and synchronous VALNEREL executions
    }
}
