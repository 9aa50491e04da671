/*
 * Mirrors a fixed native record so one booking can be passed by value to unmanaged code. Each
 * array field is inlined at its declared SizeConst length rather than sent as a pointer.
 */
using System.Runtime.InteropServices;

namespace ZalroRix.Shared.PayMaker32Interface
{
    public struct CCBookingDataSmall
    {
        public int nTyp;
        /// <summary>
        /// Each element crosses as a 2-byte integer, so the native block is 30 × 2 = 60 bytes, not
        /// 120.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.I2, SizeConst = 30)]
        public int[] lSplitkonto;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2400)]
        public byte[] szText;
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.R8, SizeConst = 30)]
        public double[] dBetrag;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 180)]
        public byte[] szMWStCode;
        [MarshalAs(UnmanagedType.ByValArray, ArraySubType = UnmanagedType.R8, SizeConst = 30)]
        public double[] dMWStBetrag;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 180)]
        public byte[] szKSTCode;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] szFIBU;
        public int lBookID;
        public int lGegenkonto;
        /// <summary>
        /// Carried as a 4-byte integer flag rather than a managed bool.
        /// </summary>
        public int bGegenkontoIstHaben;
        public double dTotalBetrag;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
        public byte[] szGegenText;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public byte[] szGegenBeleg;
        public int bOP;
        public int tBookDate;
        public int fillCTime;
    }
}
