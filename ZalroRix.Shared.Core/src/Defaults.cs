namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// Hier werden alle Defaultwerte gesetzt, die von der Anwendung verwendet und für die Persistierung gebraucht werden.
    /// </summary>
    public class Defaults
    {

        public Defaults()
        {
        }

        public const int defaultOptLogSize = 4; // 0 Fahrbar, 1 Fatal, 2 Error, 3 Warning, 4 Info, 5 Debug, 6 Trace, 7 Verbose

        public const int defaultMaxNbLogFiles = 7;

        public const int defaultMaxNbLogDays = 30;

        public const bool defaultShowInactive = true;

        public const bool defaultUseCategories = true;

        public const bool defaultHideDuplicates = false;

        public const int defaultPrintProtocol = 1;

        public static readonly bool DefaultDrawFocus = false;

        public static readonly bool DefaultHandleEnter = false;

        public static readonly bool DefaultAutoUser = true;

        public static readonly bool DefaultAutoMandator = false;

        public static readonly bool DefaultgrantPermissions = true;

        public const int defaultShowPlannedTransactions = 0;

        public const int defaultShowIntraDayTransactions = 0;

        public const int defaultSaveSpaceType = 0;

        public const bool defaultShowOverdue = true;

        public const int defaultDefaultDueDate = 4; // Tomorrow

        public const int defaultShiftDate = 0;

        public const int defaultTodayPlusDays = 30;

        public const int defaultDayOfMonth = 30;

        public const int defaultDefaultAccount = 0;

        public const string defaultDefaultAccountId = "";

        public const bool defaultRoundCHFAmount = true;

        public static readonly bool DefaultOptLogDetails = true;

        public const bool defaultPrintJournal = true;

        public const bool defaultArchivwelleTros = true;

        public const bool defaultAutoTransfer = true;

        public const string defaultAbsenderID = "CLXPM";

        public const string defaultAuftraggeberID = "CLXPM";

        public static string defaultPaymentFilenameMask = @"SELLAZA_%B_%D.%S.xml";

        // WinFibu 

        public const bool defaultWinFibuNachfuehren = true;
                                       
        public const bool defaultWinFibuAnzeigen = true;
        
        public const FibuBookingMode defaultFibuBookingMode = FibuBookingMode.Payment;

        public enum FibuBookingMode
        {
            Payment = 0,
            AccountMovements = 1,
            None = 2,
            // The names the callers use: booked per payment, or per account movement.
            Payments = Payment, ByUser = Payment, PerPayment = Payment, OnPaymentGeneration = Payment,
            Buchhaltung = AccountMovements, Normal = AccountMovements,
        }

        public enum WinFibuBookingDateEnum
        {
            Today = 0,
            DueDate = 1
        }

        public const string defaultWinFibuBuchungstext = @"%BT - %BE1, %BE4";

        public const bool defaultShowHistory = true;

        public const bool defaultShowPaymentTypeTools = false;

        public const int defaultStandingOrderDaysInAdvance60 = 60;

        public const int defaultStandingOrderDaysInAdvance30 = 30;


        internal const bool DefaultShowWIRPaymentTools = true;
        private static bool defaultShowWirPaymentTools = DefaultShowWIRPaymentTools;
        private static readonly object lockObj = new object();

        internal const bool DefaultDisableHouseHoldTools = false;
        private static bool defaultDisableHouseHoldTools = DefaultDisableHouseHoldTools;
        private static readonly object lockObj1 = new object();

        internal const bool DefaultISO20022Option = false;
        private static bool defaultIso20022Option = DefaultISO20022Option;
        private static readonly object lockObj2 = new object();

        public static bool DefaultShowWirPaymentTools
        {
            get
            {
                lock (lockObj)
                {
                    return defaultShowWirPaymentTools;
                }
            }
            internal set
            {
                lock (lockObj)
                {
                    defaultShowWirPaymentTools = value;
                }
            }
        }

        public static bool DefaultDisableHOUSEHoldTools
        {
            get
            {
                lock (lockObj1)
                {
                    return defaultDisableHouseHoldTools;
                }
            }
            internal set
            {
                lock (lockObj1)
                {
                    defaultDisableHouseHoldTools = value;
                }
            }
        }

        public static bool DefaultIso20022Option
        {
            get
            {
                lock (lockObj2)
                {
                    return defaultIso20022Option;
                }
            }
            internal set
            {
                lock (lockObj2)
                {
                    defaultIso20022Option = value;
                }
            }
        }
    }
}
