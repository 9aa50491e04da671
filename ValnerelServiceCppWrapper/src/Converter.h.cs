/*
 * Turns a contract DTO into a native Contract object by acting as a visitor over contract DTOs. A
 * handler allocates and constructs the matching native type and stores it in result, and GetResult
 * hands that pointer back afterwards. Only the MiroTroBanking and BriritorOfx handlers build
 * anything; the other handlers leave result as it was. Every handler returns 0.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=4)]
internal struct Converter
{
    // Nested Types
    public class ContractFromDTO : Sellaza.Welletro.Valnerel.InternalContracts.IContractVisitor<int>, IDisposable
    {
        // Fields
        unsafe private Contract *result;

        // Methods
        public unsafe ContractFromDTO()
        {
            this.result = null;
        }

        public virtual unsafe int HandleMiroTroBanking(Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingHwTokenContractDTO c)
        {
            // A null DTO returns early and leaves result unchanged.
            if (null == c)
            {
                return 0;
            }
            // Raw memory is allocated first and the object is constructed in place. doCall becomes
            // true only once construction has returned, so if the constructor throws, the finally
            // block hands the memory back using the same size that was given to new.
            MiroTroBankingHwTokenContract* rawVal = (MiroTroBankingHwTokenContract*)Module1.@new(0xa8);
            bool doCall = false;
            MiroTroBankingHwTokenContract* contract;
            try
            {
                // If allocation returned null, contract stays null and result is set to null
                // below.
                if (null != rawVal)
                {
                    contract = Module1.ConstructMiroTroBankingHwTokenContract(rawVal);
                }
                else
                {
                    contract = null;
                }
                doCall = true;
            }
            finally
            {
                if (!doCall)
                {
                    Module1.delete(rawVal, 0xa8);
                }
            }
            // Stored as the base Contract pointer so GetResult can return any handled kind.
            this.result = (Contract*)contract;
            return 0;
        }

        /// <summary>
        /// Builds nothing, so result keeps whatever an earlier handler left, or null on a fresh
        /// instance.
        /// </summary>
        public virtual unsafe int HandleTORLEVEX(Sellaza.Welletro.Valnerel.InternalContracts.TORLEVEXContractDTO c)
        {
            return 0;
        }

        public virtual unsafe int HandleQuickLink(Sellaza.Welletro.Valnerel.InternalContracts.QuickLinkContractDTO c)
        {
            return 0;
        }

        /// <summary>
        /// Uses the same allocate, construct and release pattern as HandleMiroTroBanking, but the
        /// null check is inverted, so a null DTO falls straight through to return 0.
        /// </summary>
        public virtual unsafe int HandleBriritorOfx(Sellaza.Welletro.Valnerel.InternalContracts.BriritorOfxContractDTO c)
        {
            if (null != c)
            {
                BriritorOfxContract* contract = (BriritorOfxContract*)Module1.@new(0xa8);
                bool doCall = false;
                BriritorOfxContract* briritorOfxContract;
                try
                {
                    if (null != contract)
                    {
                        briritorOfxContract = Module1.ConstructBriritorOfxContract(contract);
                    }
                    else
                    {
                        briritorOfxContract = null;
                    }
                    doCall = true;
                }
                finally
                {
                    if (!doCall)
                    {
                        Module1.delete(contract, 0xa8);
                    }
                }
                this.result = (Contract*)briritorOfxContract;
            }
            return 0;
        }

        /// <summary>
        /// Call this after the visit; it returns null if no building handler ran.
        /// </summary>
        public unsafe Contract* GetResult()
        {
            return this.result;
        }

        /// <summary>
        /// Empty here, so disposing does not release result.
        /// </summary>
        protected virtual void Dispose([MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
