/*
 * Wraps a native engine that hosts a Java library in a JVM. InitializeAndStartJvmIfNeeded hands
 * over the JVM path, classpath and heap size and starts the JVM. GenerateSignatureMAC passes XML
 * text and a MAC key through it and returns the signed text. CloseJvmIfNeeded stops it, either
 * directly or from the process-exit handler that SetupClosingJavaOnProcessExitIfNeeded installs.
 * Static flags are checked before and again inside their own locks, so start, stop, handler
 * registration and the jvm.dll search do not run twice concurrently. Each public method catches
 * exceptions and logs them through LoggerCS instead of letting them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;

namespace XHelper.Mbsip
{
    /// <summary>
    /// This class lets you use several methods provided by the MBSEngine.dll,
    /// a native library which hosts a Java library inside a JVM.
    /// </summary>  
    public class MbsEngine
    {
        //buffer size for library return values - 5M
        private const uint BUFFER_SIZE = 5000000;

        #region Init/Close JVM

        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void setJVMdll(String str);

        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void setClasspath(String str);

        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void setJVMSize(String str);

        /// <summary>
        /// Returns 0 on success; InitializeAndStartJvmIfNeeded treats any other value as a failed
        /// start.
        /// </summary>
        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int initJVM();

        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int terminateJVM();

        #endregion

        #region MethodsOfJava - exported from MBSEngine.dll

        /// <summary>
        /// The caller reads the result text from the StringBuilder, num passes the buffer capacity
        /// by reference, and the caller treats a return of 0 as success.
        /// </summary>
        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int generateSignatureMAC(String str, String str2, String str3, StringBuilder str4, ref uint num);

        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int generateSignatureQual(String str, String str2, StringBuilder str4, ref uint num);

        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int getModuleVersion(StringBuilder str, ref uint num);

        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int changePIN();

        [DllImport("MBSEngine.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int readerScan();
        #endregion

        #region Init/Close JVM

        /// <summary>
        /// Starts the JVM once and returns whether it is marked as running. The check outside the
        /// lock skips locking once the JVM is up. The repeat check inside stops a thread that
        /// waited on the lock from configuring and starting it a second time. After a failed start
        /// the flag stays false, so a later call tries again with the paths it is given.
        /// </summary>
        public static Boolean InitializeAndStartJvmIfNeeded(string JavaVmPath, string JavaLibsRelativePathToAssembly) 
        {
            try
            {
                if (!JavaVmStarted)
                {
                    // The same lock object guards CloseJvmIfNeeded, so a start and a stop never
                    // run at the same time.
                    lock (LockJavaVmStarted)
                    {
                        if (!JavaVmStarted)
                        {
                            // Java classpath
                            string cpath = ".; ..\\; iaik_ecc.jar; iaik_jce_full_v5.01.jar; mbsModul.jar;";
                            // Classpath entries are separated by ';'. Each of the three jars is
                            // appended as an absolute path built from the assembly's folder and
                            // the relative path: startPath C:\App with relative path lib gives
                            // C:\App\lib\mbsModul.jar;.
                            string startPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                            cpath += (startPath + "\\"+ JavaLibsRelativePathToAssembly + "\\iaik_ecc.jar;");
                            cpath += (startPath + "\\" + JavaLibsRelativePathToAssembly + "\\iaik_jce_full_v5.01.jar;");
                            cpath += (startPath + "\\" + JavaLibsRelativePathToAssembly + "\\mbsModul.jar;");

                            // -Xmx200m caps the JVM heap at 200 MB.
                            string JVMSize = "-Xmx200m";
                            LoggerCS.Logs_Info("MbsEngine:About to call: setJVMdll");
                            // The DLL path, classpath and heap size are handed to the native
                            // library before initJVM is called.
                            setJVMdll(JavaVmPath);
                            LoggerCS.Logs_Info("MbsEngine:About to call: setClasspath");
                            setClasspath(cpath);
                            LoggerCS.Logs_Info("MbsEngine:ClassPath="+cpath);
                            LoggerCS.Logs_Info("MbsEngine:About to call: setJVMSize");
                            setJVMSize(JVMSize);
                            // Start Jvm
                            LoggerCS.Logs_Info("MbsEngine:About to call: initJVM");
                            int result = initJVM();
                            // Any nonzero code counts as failure; the code itself is not logged,
                            // only a hint to check the paths.
                            if (result != 0)
                            {
                                LoggerCS.Logs_Info("MbsEngine:Error initializing the JVM. Please control the paths");
                                JavaVmStarted = false;
                            }
                            else
                            {
                                // The flag is set before the version query, so a failing
                                // getModuleVersion is only logged and does not change the result.
                                JavaVmStarted = true;
                                // num carries the 5,000,000 capacity, which matches the
                                // StringBuilder's.
                                uint num = BUFFER_SIZE;
                                StringBuilder cstr = new StringBuilder(5000000);
                                int ret = getModuleVersion(cstr, ref num);
                                if (ret != 0)
                                {
                                    // Return codes are logged in hex, so 255 is logged as FF.
                                    string Result_str = String.Format("{0:X}", ret);
                                    LoggerCS.Logs_Info("MbsEngine:Call to getModuleVersion failed. Result code: " + Result_str);
                                }
                                else
                                {
                                    LoggerCS.Logs_Info("MbsEngine:Library version " + cstr.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exp)
            {
                 LoggerCS.Logs_Exception(exp.ToString());
                 // An exception at any step clears the flag, so the method then returns false.
                 JavaVmStarted = false;
            }
            // Also returns true when the JVM was already running before this call.
            return JavaVmStarted;
        }

        /// <summary>
        /// Stops the JVM if it is marked as started, with the same check, lock and check pattern as
        /// the start. terminateJVM's return code is ignored and the flag is cleared, so a later
        /// InitializeAndStartJvmIfNeeded call attempts a new start.
        /// </summary>
        public static void CloseJvmIfNeeded()
        {
            try
            {
                if (JavaVmStarted)
                {
                    lock (LockJavaVmStarted)
                    {
                        if (JavaVmStarted)
                        {
                            LoggerCS.Logs_Info("MbsEngine:About to call: terminateJVM");
                            terminateJVM();
                            JavaVmStarted = false;
                        }
                    }
                }
            }
            catch(Exception exp)
            {
                // Exceptions are logged and not rethrown; if terminateJVM throws, the flag keeps
                // its previous value.
                LoggerCS.Logs_Exception(exp.ToString());
            }
        }

        /// <summary>
        /// Attaches CurrentDomain_ProcessExit to the process-exit event at most once, however often
        /// it is called, so the JVM is closed when the process ends.
        /// </summary>
        public static void SetupClosingJavaOnProcessExitIfNeeded()
        {
            try
            {
                if (!ProcessExitEventSet)
                {
                    lock (LockProcessExitEventSet)
                    {
                        if (!ProcessExitEventSet)
                        {
                            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
                            // Set only after the handler is attached, so a failed attach leaves
                            // registration open for another call.
                            ProcessExitEventSet = true;
                        }
                    }
                }
            }
            catch(Exception exp) { LoggerCS.Logs_Exception(exp.ToString()); }
        }

        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            LoggerCS.Logs_Info("MbsEngine:CurrentDomain_ProcessExit event called.");
            CloseJvmIfNeeded();
        }


        /// <summary>
        /// Shared by start and stop. It is read outside the lock for the fast check and written
        /// under LockJavaVmStarted, except when an exception in InitializeAndStartJvmIfNeeded
        /// resets it.
        /// </summary>
        private static Boolean JavaVmStarted = false;
        private static Object LockJavaVmStarted = new Object();

        private static Boolean ProcessExitEventSet = false;
        private static Object LockProcessExitEventSet = new Object();

        #endregion

        #region Methodes of Class

        /// <summary>
        /// Serializes signing, so only one generateSignatureMAC call runs at a time, each with its
        /// own 5,000,000-character buffer.
        /// </summary>
        private static Object LockGenerateSignatureMAC = new Object();
        /// <summary>
        /// Signs inputFileString with the given method name and MAC key through the native library.
        /// Returns true and the converted result text only when the native call returns 0;
        /// otherwise returns false and leaves outputFileString null. It neither checks nor starts
        /// the JVM itself.
        /// </summary>
        public static Boolean GenerateSignatureMAC(String XmldigsigMethod, String inputFileString, String macKey, out String outputFileString)
        {
            outputFileString = null;
            Boolean Result = false;
            try
            {
                lock (LockGenerateSignatureMAC)
                {
                    StringBuilder cstr = new StringBuilder(5000000);
                    LoggerCS.Logs_Info("MbsEngine:About to call: generateSignatureMAC");
                    uint num = BUFFER_SIZE;
                    string input_str = inputFileString;
                    int ret = generateSignatureMAC(XmldigsigMethod, input_str, macKey, cstr, ref num);
                    string Result_str = String.Format("{0:X}", ret);
                    LoggerCS.Logs_Info("MbsEngine:Call to generateSignatureMAC returned code:" + Result_str);
                    if (ret != 0)
                    {
                        string Result_hex = String.Format("{0:X}", ret);
                        LoggerCS.Logs_Info("MbsEngine:Call to generateSignatureMAC FAILED. Result code: " + Result_hex);
                        Result = false;
                    }
                    else
                    {
                        outputFileString = TryToRecoverGermanCharacters(cstr.ToString());
                        Result = true;
                    }
                }
            }
            catch (Exception exp)
            {
                LoggerCS.Logs_Exception(exp.ToString());
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Re-encodes the string with the system default code page and decodes those bytes as
        /// UTF-8. If the native text held UTF-8 bytes that had been read one byte per character,
        /// this restores characters that UTF-8 stores in several bytes. On any exception the input
        /// is returned unchanged.
        /// </summary>
        private static String TryToRecoverGermanCharacters(String inputString)
        {
            String Result = inputString;
            try
            {
                byte[] ArrAsc = Encoding.Default.GetBytes(inputString);
                Result = Encoding.UTF8.GetString(ArrAsc);
            }
            catch (Exception exp)
            {
                LoggerCS.Logs_Exception(exp.ToString());
                Result = inputString;
            }
            return Result;
        }

        /// <summary>
        /// Returns 14 fixed method names, 8 in the first group and 6 in the second, each in a plain
        /// and a _V7 form. A new list is built on every call, so callers may change it freely.
        /// </summary>
        public static List<String> GetListOfAvailableDIgSigMethods()
        {
            List<String> Result = null;
            try
            {
                Result = new List<String>
                {
                    // Formate für Datexchange mit SerialNumber
                    "EBZCore",
                    "EBZCore_V7",
                    "EBZCore_DspsrTrsprt",
                    "EBZCore_DspsrTrsprt_V7",
                    "EBZCore_DspsrTrsprt_FrstSgntry",
                    "EBZCore_DspsrTrsprt_FrstSgntry_V7",
                    "EBZCore_FrstSgntry",
                    "EBZCore_FrstSgntry_V7",
	    
                    // Formate für Datexchange ohne SerialNumber
                    "Request_Message",          
                    "Request_Message_V7",       
                    "Service_Request_T3_1",     
                    "Service_Request_T3_1_V7",  
                    "PINChange",                
                    "PINChange_V7", 
                };
            }
            catch(Exception exp)
            {
                LoggerCS.Logs_Exception(exp.ToString());
                Result = null;
            }
            return Result;
        }
        #endregion
        #region Helper
        /// <summary>
        /// Cached result of the jvm.dll search, filled by the first FindLocationOf32BitJavaJvm call
        /// and returned by every later one.
        /// </summary>
        private static String LocationOf32BitJavaJvm = "";
        private static Boolean LocationOf32BitJavaJvmFound = false;
        private static Boolean LocationOf32BitJavaJvmSearchRunOnce = false;
        private static Object LockLocationOf32BitJavaJvmFound = new Object();
        /// <summary>
        /// Searches for jvm.dll below the Java folder in Program Files only on the first call.
        /// Later calls return the cached outcome without searching again, even after a failure.
        /// </summary>
        public static Boolean FindLocationOf32BitJavaJvm(out String ResultFilePath)
        {
            ResultFilePath = null;
            Boolean Result = false;
            try
            {
                if (!LocationOf32BitJavaJvmSearchRunOnce)
                {
                    lock (LockLocationOf32BitJavaJvmFound)
                    {
                        if (!LocationOf32BitJavaJvmSearchRunOnce)
                        {
                            string ProgramFilesX64Path = Environment.GetEnvironmentVariable("ProgramFiles");
                            string ProgramFilesX86Path = Environment.GetEnvironmentVariable("ProgramFiles(x86)");
                            string ProgramFilesPath = null;
                            // ProgramFiles(x86) is defined only on 64-bit Windows, so 32-bit
                            // systems fall back to ProgramFiles.
                            if (ProgramFilesX86Path == null)
                            {
                                ProgramFilesPath = ProgramFilesX64Path;
                            }
                            else
                            {
                                ProgramFilesPath = ProgramFilesX86Path;
                            }
                            ProgramFilesPath += ("\\Java\\");
                            // Searches all subfolders. If several jvm.dll files exist, such as
                            // with two installed runtimes, only the first entry returned is used.
                            string[] JvmFiles = Directory.GetFiles(ProgramFilesPath, "jvm.dll", SearchOption.AllDirectories);
                            if (JvmFiles.Length > 0)
                            {
                                LocationOf32BitJavaJvm = JvmFiles[0];
                                LocationOf32BitJavaJvmFound = true;
                            }
                            else
                            {
                                LocationOf32BitJavaJvmFound = false;
                            }
                            LocationOf32BitJavaJvmSearchRunOnce = true;
                        }
                    }
                }
                Result = LocationOf32BitJavaJvmFound;
                ResultFilePath = LocationOf32BitJavaJvm;
            }
            catch(Exception exp)
            {
                LoggerCS.Logs_Exception(exp.ToString());
                // A failed search, such as Directory.GetFiles throwing on a missing Java folder,
                // is also recorded as done and is never retried. ResultFilePath stays null for
                // this call.
                LocationOf32BitJavaJvmSearchRunOnce = true;
                LocationOf32BitJavaJvmFound = false;
                Result = false;
            }
            return Result;
        }

        /// <summary>
        /// Builds a 64-character key. PIN and TAN are each left-padded with '*' or cut to 5
        /// characters, DisposerId to 17, then laid out as ==PIN+TAN+ID==ID+TAN+PIN==. Pin 123
        /// becomes **123, while 1234567 keeps only 12345.
        /// </summary>
        public static String CreateMacKey(String Pin, String Tan, String DisposerId)
        {
            String Result = null;
            try
            {
                string pIn = Pin.PadLeft(5, '*').Substring(0, 5);       //**nnn
                string tAn = Tan.PadLeft(5, '*').Substring(0, 5);       //**Tnn
                string dataSupplier = DisposerId.PadLeft(17, '*').Substring(0, 17);

          
                // generate Mac-key
                Result = "==" + pIn + "+" + tAn + "+" + dataSupplier + "==" + dataSupplier + "+" + tAn + "+" + pIn + "==";
            }
            catch(Exception exp) 
            {
                // A null argument throws at PadLeft and ends up here, so the method then returns
                // an empty string rather than null.
                LoggerCS.Logs_Exception(exp.ToString());
                Result = "";
            }
            return Result;
        }
        #endregion
    }
}
