/*
 * Declares native runtime entry points and small pointer-level helpers that let managed code work
 * directly with native objects and memory. Allocation goes through AllocateAligned and
 * FreeAligned: blocks of 4096 bytes or more get 32-byte alignment, and the raw pointer is hidden
 * just below the returned address, where FreeAligned reads it back, so each free must pass the
 * same count as its allocation. The string helpers read and write fields at fixed byte offsets and
 * reinterpret one storage address as several types without moving it. Many Move, Copy, Assign and
 * Forward helpers return a pointer unchanged and copy nothing, and the static fields are held at
 * fixed addresses.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Versioning;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.VisualC;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.ServiceContracts;
using std;

internal unsafe partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address for the life of the domain,
    /// so a pointer taken to one stays valid; no method here reads or writes them.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress AppDomainExitProgressA;

    [FixedAddressValueType]
    internal static int ExitDepth;

    [FixedAddressValueType]
    internal static Progress ExitBeginProgress;

    [FixedAddressValueType]
    internal static int ExitLockCount;

    [FixedAddressValueType]
    internal static Progress TerminateProgress;

    [FixedAddressValueType]
    internal static bool IsTerminating;

    [FixedAddressValueType]
    internal static Progress UnloadProgress;

    [FixedAddressValueType]
    internal static delegate*<void>* __onexitend_app_domain;

    [FixedAddressValueType]
    internal static void* EncodedExitList;

    [FixedAddressValueType]
    internal static int ExitListCapacity;

    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Windows pointer encoding pair: a value stored through EncodePointer is not a usable address
    /// until it has been passed back through DecodePointer.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Winapi)]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* DecodePointer(void* _Ptr);

    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Winapi)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Imports below use cdecl unless marked StdCall; the StdCall ones (_CxxThrowException,
    /// MultiByteToWideChar, WideCharToMultiByte, GetTickCount, Sleep) must keep that convention, or
    /// the stack is left unbalanced when the call returns.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void FreeBuffer(sbyte* p0);

    /// <summary>
    /// There is no DllImport here: MethodImplOptions.Unmanaged marks the body as native code, and
    /// PreserveSig keeps the signature exactly as declared.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void* Allocate(uint p0);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void FreeString(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void FreeMemory(void* p0);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxDetectRethrow(void* p0);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Sized delete: the second argument is a byte count passed along with the block, as
    /// DestroyAuthenticationMethod and DestroyContract do.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void delete(void* p0, uint p1);

    /// <summary>
    /// Called by AllocateAligned and FreeAligned whenever an allocation fails or a block's stored
    /// header does not pass its checks.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// AllocateRaw is the only source of memory for AllocateAligned, which treats a null return as
    /// failure.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void* AllocateRaw(uint p0);

    /// <summary>
    /// Called when a byte count computed in AllocateAligned would not fit in 32 bits.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void RaiseOverflow();

    /// <summary>
    /// memmove copies correctly even when source and destination overlap, and CopyChars relies on
    /// that.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void* memmove(void* p0, void* p1, uint p2);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __ExceptionPtrCopy(void* p0, void* p1);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __ExceptionPtrDestroy(void* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void FreeSizedMemory(void* p0, uint p1);

    /// <summary>
    /// Unsized delete, used by FreeAligned on either the pointer it was given or the raw pointer
    /// recovered from the block header.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void delete(void* p0);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __std_exception_destroy(__std_exception_data* p0);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

    /// <summary>
    /// Win32 code-page conversion; an output size of zero makes the call return the required length
    /// instead of writing anything.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    [DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void ReleaseString(sbyte* p0);

    /// <summary>
    /// strtol reports out-of-range input through errno, which is reached through _errno.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int strtol(sbyte* p0, sbyte** p1, int p2);

    /// <summary>
    /// Returns the address of the calling thread's errno, so writing 0 through it before strtol
    /// separates a new range error from an older value.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int* _errno();

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo();

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int fclose(_iobuf* p0);

    /// <summary>
    /// fopen_s returns an error code and writes the stream through its first argument; each
    /// successful open pairs with one fclose.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);

    [DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern uint GetTickCount();

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int strcat_s(sbyte* p0, uint p1, sbyte* p2);

    /// <summary>
    /// Fills the TimeStruct from a 64-bit time value such as the one _time64 writes.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int _localtime64_s(TimeStruct* p0, long* p1);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern long _time64(long* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void* _getFiberPtrId();

    /// <summary>
    /// _cexit runs the runtime's exit-time cleanup without ending the process, while abort ends it
    /// at once.
    /// </summary>
    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void _cexit();

    [DllImport("", CallingConvention = CallingConvention.StdCall, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void abort();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void __security_init_cookie();

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport("", CallingConvention = CallingConvention.Cdecl, ExactSpelling = false, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern void terminate();

    /// <summary>
    /// Each Move/Copy pair below returns the destination c and never reads A_0, so no data is
    /// transferred; the caller only gets the pointer back for chaining.
    /// </summary>
    internal static Definitions.AuthMode* MoveAuthMode(Definitions.AuthMode* c, Definitions.AuthMode* A_0) => c;

    internal static Definitions.AuthMode* CopyAuthMode(Definitions.AuthMode* c, Definitions.AuthMode* A_0) => c;

    internal static Definitions.HwTokenDTO* MoveHwToken(Definitions.HwTokenDTO* c, Definitions.HwTokenDTO* A_0) => c;

    internal static Definitions.HwTokenDTO* CopyHwToken(Definitions.HwTokenDTO* c, Definitions.HwTokenDTO* A_0) => c;

    internal static Definitions.EFinanceLogin* MoveEFinanceLogin(Definitions.EFinanceLogin* c, Definitions.EFinanceLogin* A_0) => c;

    internal static Definitions.EFinanceLogin* CopyEFinanceLogin(Definitions.EFinanceLogin* c, Definitions.EFinanceLogin* A_0) => c;

    internal static Definitions.ContractType* MoveContractType(Definitions.ContractType* c, Definitions.ContractType* A_0) => c;

    internal static Definitions.ContractType* CopyContractType(Definitions.ContractType* c, Definitions.ContractType* A_0) => c;

    internal static Definitions.InitState* MoveInitState(Definitions.InitState* c, Definitions.InitState* A_0) => c;

    internal static Definitions.InitState* CopyInitState(Definitions.InitState* c, Definitions.InitState* A_0) => c;

    internal static Definitions.SessionType* MoveSessionType(Definitions.SessionType* c, Definitions.SessionType* A_0) => c;

    internal static Definitions.SessionType* CopySessionType(Definitions.SessionType* c, Definitions.SessionType* A_0) => c;

    internal static Definitions.SessionGroup* MoveSessionGroup(Definitions.SessionGroup* c, Definitions.SessionGroup* A_0) => c;

    internal static Definitions.SessionGroup* CopySessionGroup(Definitions.SessionGroup* c, Definitions.SessionGroup* A_0) => c;

    internal static Definitions.ExecState* MoveExecState(Definitions.ExecState* c, Definitions.ExecState* A_0) => c;

    internal static Definitions.ExecState* CopyExecState(Definitions.ExecState* c, Definitions.ExecState* A_0) => c;

    internal static Definitions.ItemExecState* MoveItemExecState(Definitions.ItemExecState* c, Definitions.ItemExecState* A_0) => c;

    internal static Definitions.ItemExecState* CopyItemExecState(Definitions.ItemExecState* c, Definitions.ItemExecState* A_0) => c;

    internal static Definitions.EbicsVersion* MoveEbicsVersion(Definitions.EbicsVersion* c, Definitions.EbicsVersion* A_0) => c;

    internal static Definitions.EbicsVersion* CopyEbicsVersion(Definitions.EbicsVersion* c, Definitions.EbicsVersion* A_0) => c;

    internal static Definitions.AuthenticationVersion* MoveAuthenticationVersion(Definitions.AuthenticationVersion* c, Definitions.AuthenticationVersion* A_0) => c;

    internal static Definitions.AuthenticationVersion* CopyAuthenticationVersion(Definitions.AuthenticationVersion* c, Definitions.AuthenticationVersion* A_0) => c;

    internal static Definitions.CryptoVersion* MoveCryptoVersion(Definitions.CryptoVersion* c, Definitions.CryptoVersion* A_0) => c;

    internal static Definitions.CryptoVersion* CopyCryptoVersion(Definitions.CryptoVersion* c, Definitions.CryptoVersion* A_0) => c;

    internal static Definitions.SignatureVersion* MoveSignatureVersion(Definitions.SignatureVersion* c, Definitions.SignatureVersion* A_0) => c;

    internal static Definitions.SignatureVersion* CopySignatureVersion(Definitions.SignatureVersion* c, Definitions.SignatureVersion* A_0) => c;

    internal static Definitions.EbicsInitState* MoveEbicsInitState(Definitions.EbicsInitState* c, Definitions.EbicsInitState* A_0) => c;

    internal static Definitions.EbicsInitState* CopyEbicsInitState(Definitions.EbicsInitState* c, Definitions.EbicsInitState* A_0) => c;

    internal static Definitions.FilePurpose* MoveFilePurpose(Definitions.FilePurpose* c, Definitions.FilePurpose* A_0) => c;

    internal static Definitions.FilePurpose* CopyFilePurpose(Definitions.FilePurpose* c, Definitions.FilePurpose* A_0) => c;

    /// <summary>
    /// Releases the reference held in c through the runtime's own destroy routine.
    /// </summary>
    internal static void ReleaseExceptionPtr(exception_ptr* c)
    {
        __ExceptionPtrDestroy(c);
    }

    /// <summary>
    /// Copies _Rhs into c through __ExceptionPtrCopy, then returns c so assignments can chain.
    /// </summary>
    internal static exception_ptr* AssignExceptionPtr(exception_ptr* c, exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(c, _Rhs);
        return c;
    }

    /// <summary>
    /// Placement form: _Size is ignored and no memory is allocated, so the object is built at
    /// _Where.
    /// </summary>
    internal static void* PlacementNew(uint _Size, void* _Where) => _Where;

    /// <summary>
    /// A zero count skips memmove and returns the destination untouched, even if the pointers are
    /// null; otherwise the destination comes back from memmove.
    /// </summary>
    internal static sbyte* CopyChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return _Count == 0u ? _First1 : (sbyte*)memmove(_First1, _First2, _Count);
    }

    internal static void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Clears only the first 4 bytes of c and ignores A_0.
    /// </summary>
    internal static _Container_base12* ResetContainerBase(_Container_base12* c, _Container_base12* A_0)
    {
        *(int*)c = 0;
        return c;
    }

    /// <summary>
    /// Copies the first 4 bytes of the parent into the iterator; a null parent leaves the iterator
    /// unchanged rather than cleared.
    /// </summary>
    internal static void CopyIteratorParent(_Iterator_base12* c, _Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(int*)c = *(int*)_Parent;
        }
    }

    /// <summary>
    /// A count of zero returns null without allocating. Otherwise count times size is formed behind
    /// an overflow guard; if _Sz is 0, that guard's division throws DivideByZeroException, and
    /// every caller here passes 1.
    /// </summary>
    internal static void* AllocateAligned(uint _Count, uint _Sz, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
    {
        if (_Count == 0u)
        {
            return null;
        }
        // The check comes before the multiply. With _Sz 4 and _Count 0x40000000 the product would
        // wrap to 0, but uint.MaxValue / 4 = 0x3FFFFFFF is below _Count, so the wrap is caught.
        if (uint.MaxValue / _Sz < _Count)
        {
            RaiseOverflow();
        }
        uint num = _Count * _Sz;
        void* ptr;
        // Large-block path: 35 extra bytes are requested so that a 32-byte-aligned address with at
        // least 4 free bytes in front of it always fits inside the block.
        if (_Try_aligned_allocation && 4096u <= num)
        {
            uint num2 = num + 35u;
            // Adding 35 can wrap. For example, num 0xFFFFFFF0 gives 19, which is not above num, so
            // the wrap is detected.
            if (num2 <= num)
            {
                RaiseOverflow();
            }
            void* raw = AllocateRaw(num2);
            if (raw == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // raw+35 is rounded down to a multiple of 32, and raw is stored in the 4 bytes just
            // below. Example: raw 0x1005 gives 0x1028 & ~31 = 0x1020, with raw kept at 0x101C and
            // a gap of 27. The gap ranges from 4 (raw 0x101C) to 35 (raw 0x101D).
            ptr = (void*)(((nint)raw + 35) & ~(nint)31);
            *(int*)((nint)ptr - 4) = (int)(nint)raw;
        }
        else
        {
            // Small blocks, and callers passing false, get AllocateRaw's pointer as it is, with no
            // stored header.
            ptr = AllocateRaw(num);
            if (ptr == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return ptr;
    }

    /// <summary>
    /// Undoes AllocateAligned. _Count and _Sz must match the allocation, because the same 4096-byte
    /// threshold decides whether a hidden raw pointer is read, and any block that large must have
    /// come from the aligned path.
    /// </summary>
    internal static void FreeAligned(void* _Ptr, uint _Count, uint _Sz)
    {
        // The product is formed first and the count is checked against uint.MaxValue / _Sz
        // afterwards, so a wrapped product never reaches the threshold test.
        uint num = _Count * _Sz;
        if (_Count > uint.MaxValue / _Sz)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        if (4096u <= num)
        {
            // An address that is not on a 32-byte boundary cannot have come from the aligned path.
            if (((nint)_Ptr & 31) != 0)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // Reads the raw pointer stored by AllocateAligned; the gap must lie between 4 and 35
            // bytes, the range that path produces, or the block is rejected.
            uint num2 = *(uint*)((nint)_Ptr - 4);
            if ((uint)_Ptr <= num2)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            uint num3 = (uint)((nint)_Ptr - (int)num2);
            if (4u > num3)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            if (num3 > 35u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            // The original allocation is freed, not the aligned address that was handed out.
            _Ptr = (void*)num2;
        }
        delete(_Ptr);
    }

    internal static BaseIterator* AssignBaseIterator(BaseIterator* c, BaseIterator* A_0) => c;

    /// <summary>
    /// These three read fixed offsets of ValnerelString: length at 12, capacity at 8, data pointer at 4.
    /// A change to that layout must be mirrored here.
    /// </summary>
    internal static uint GetStringLength(ValnerelString* c) => (uint)(*(int*)((nint)c + 12));

    /// <summary>
    /// Capacity and length are stored as signed ints and cast to uint, so a negative stored value
    /// reads back above 2^31.
    /// </summary>
    internal static uint GetStringCapacity(ValnerelString* c) => (uint)(*(int*)((nint)c + 8));

    internal static sbyte* GetStringData(ValnerelString* c) => *(sbyte**)((nint)c + 4);

    /// <summary>
    /// Runs avs on c. When bit 0 of A_0 is set, it also frees the block with a sized delete of 28
    /// bytes; with the bit clear the memory stays in place. Either way it returns c.
    /// </summary>
    internal static void* DestroyAuthenticationMethod(AuthenticationMethod* c, uint A_0)
    {
        avs(c);
        if ((A_0 & 1u) != 0u)
        {
            delete(c, 28u);
        }
        return c;
    }

    /// <summary>
    /// Follows the same pattern with bae: bit 0 of A_0 adds a sized delete of 168 bytes, and c is
    /// returned in both cases.
    /// </summary>
    internal static void* DestroyContract(Contract* c, uint A_0)
    {
        bae(c);
        if ((A_0 & 1u) != 0u)
        {
            delete(c, 168u);
        }
        return c;
    }

    /// <summary>
    /// Empty bodies: these four calls change nothing.
    /// </summary>
    internal static void ResetStringHeader(StringHeader* c)
    {
    }

    internal static void ResetStringBuffer(StringBuffer* c)
    {
    }

    internal static void ResetStringAllocator(StringAllocator* c)
    {
    }

    internal static void ResetStringBufferType(StringAllocator.StringBufferType* c)
    {
    }

    /// <summary>
    /// Returns k, not c, so the result is the second argument; A_0 is not read.
    /// </summary>
    internal static ForwardTag* AssignStringStorageNull(ForwardTag* c, ForwardTag* k, NilTag A_0) => k;

    /// <summary>
    /// Counter and capacity both point at offset 16 of the header, so they name the same four
    /// bytes, while size is at 20. For example, writing 15 through GetStringHeaderCapacity makes
    /// GetStringHeaderCounter read 15.
    /// </summary>
    internal static uint* GetStringHeaderCounter(StringHeader* c) => (uint*)((nint)c + 16);

    /// <summary>
    /// These casts reinterpret the same address as another type; no offset is applied and nothing
    /// is copied.
    /// </summary>
    internal static ForwardTag* AsStringStorageRef(StringHeader* c) => (ForwardTag*)c;

    internal static ForwardTag* AsStringStorageRefCopy(StringHeader* c) => (ForwardTag*)c;

    internal static ForwardTag* AsStringStorageFromBuffer(StringBuffer* c) => (ForwardTag*)c;

    internal static ForwardTag* AsStringStorageFromBufferCopy(StringBuffer* c) => (ForwardTag*)c;

    internal static AllocatorTag* AssignAllocatorBase(AllocatorTag* c, AllocatorTag* _Al) => c;

    /// <summary>
    /// Frees _Count bytes through FreeAligned; _Count must equal what AllocateStringStorage was
    /// given, so that blocks of 4096 bytes or more are unwrapped to their raw pointer.
    /// </summary>
    internal static void DeallocateStringStorage(ForwardTag* c, sbyte* _Ptr, uint _Count) => FreeAligned(_Ptr, _Count, 1u);

    internal static uint* GetStringHeaderSize(StringHeader* c) => (uint*)((nint)c + 20);

    internal static uint* GetStringHeaderCapacity(StringHeader* c) => (uint*)((nint)c + 16);

    internal static StringAllocator.StringBufferType* AsStringBufferType(StringHeader* c) => (StringAllocator.StringBufferType*)c;

    internal static StringAllocator* AsStringAllocator(StringHeader* c) => (StringAllocator*)c;

    internal static StringAllocator* AsStringAllocatorCopy(StringHeader* c) => (StringAllocator*)c;

    /// <summary>
    /// Reads the size at offset 16 and returns the smaller of _Size and what remains after _Off.
    /// Example: size 10, _Off 3, _Size 20 gives 7. _Off must not exceed size, or the unsigned
    /// difference wraps high and _Size comes back unclamped.
    /// </summary>
    internal static uint ClampSpanLength(ByteStringBuffer* c, uint _Off, uint _Size)
    {
        uint num = (uint)(*(int*)((nint)c + 16)) - _Off;
        return _Size <= num ? _Size : num;
    }

    internal static StringAllocator* AsStringAllocatorFromBuffer(StringBuffer* c) => (StringAllocator*)c;

    internal static StringAllocator* AsStringAllocatorFromBufferCopy(StringBuffer* c) => (StringAllocator*)c;

    /// <summary>
    /// The constant is one below uint.MaxValue, and c is not read.
    /// </summary>
    internal static uint GetSpanMaxSize(ByteStringBuffer* c) => 4294967294u;

    internal static AllocatorRef2* AssignAllocatorRef(AllocatorRef2* c, AllocatorRef2* A_0) => c;

    internal static void DeallocateAllocatorBase(AllocatorTag* c, sbyte* _Ptr, uint _Count)
    {
        FreeAligned(_Ptr, _Count, 1u);
    }

    internal static AllocatorTag* AssignAllocatorBase2(AllocatorTag* c, AllocatorTag* A_0) => c;

    /// <summary>
    /// These max-size queries return constants and read none of their arguments.
    /// </summary>
    internal static uint GetStorageMaxSize(ForwardTag* c, NilTag A_0) => uint.MaxValue;

    /// <summary>
    /// Allocates bytes with the aligned path on, so requests of 4096 bytes or more come back
    /// 32-byte aligned with a hidden header; free them through DeallocateStringStorage or
    /// DeallocateAllocatorBase with the same count.
    /// </summary>
    internal static sbyte* AllocateStringStorage(ForwardTag* c, uint _Count) => (sbyte*)AllocateAligned(_Count, 1u, true);

    internal static uint GetAllocatorMaxSize(AllocatorTag* _Al) => uint.MaxValue;

    internal static sbyte* AllocateAllocatorBase(AllocatorTag* c, uint _Count) => (sbyte*)AllocateAligned(_Count, 1u, true);

    internal static uint GetAllocatorMaxSizeCopy(AllocatorTag* c) => uint.MaxValue;

    internal static ForwardTag* ForwardStringStorageRef(ForwardTag* _Arg) => _Arg;

    internal static ForwardTag* AssignStringStorageFromAllocator(ForwardTag* c, AllocatorTag* _Right) => c;

    internal static sbyte** ForwardCharPointerRef(sbyte** _Val) => _Val;

    /// <summary>
    /// Empty: no pointer is reset.
    /// </summary>
    internal static void ResetStringStoragePointer(ForwardTag* c, sbyte** _Ptr)
    {
    }

    internal static sbyte* ForwardCharPointer(sbyte* _Ptr) => _Ptr;

    /// <summary>
    /// Copies the 4-byte pointer at k into *_Ptr. A null _Ptr skips the copy, and c is not read; k
    /// must be non-null whenever _Ptr is.
    /// </summary>
    internal static void AssignStringStoragePointer(ForwardTag* c, sbyte** _Ptr, sbyte** k)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)k;
        }
    }

    /// <summary>
    /// The Forward helpers return their argument unchanged.
    /// </summary>
    internal static StringAllocator.StringBufferType* ForwardStringBufferType(StringAllocator.StringBufferType* c) => c;

    internal static ForwardTag* ForwardStringStorageRefCopy(ForwardTag* _Arg) => _Arg;

    internal static AllocatorTag* ForwardAllocatorBase(AllocatorTag* _Arg) => _Arg;
}
