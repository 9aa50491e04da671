internal partial class Module1 {
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static DomainUnload2.Progress LoadProgress;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int UnloadCallbackFlag;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static DomainUnload2.Progress UnloadProgress;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int UnloadRequestCount;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static DomainUnload2.Progress ExitProgress;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool IsModuleLoaded;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static DomainUnload2.Progress InitProgress;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* NativeStateHandle;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int AppDomainInitDepth;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DecodePointer(void* _Ptr);
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* EncodePointer(void* _Ptr);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseLengthError(sbyte* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RaiseOutOfRange(sbyte* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, uint p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadArrayNewLength();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, uint p1);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int* _errno();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fopen_s(_iobuf** p0, sbyte* p1, sbyte* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint GetTickCount();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strcat_s(sbyte* p0, uint p1, sbyte* p2);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _localtime64_s(tm* p0, long* p1);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _time64(long* p0);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void abort();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [System.Runtime.InteropServices.DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();
    /// <summary>
    /// The Assign and CopyConstruct overloads for the Definitions types copy nothing. Each returns
    /// target as it was passed, so any content already in target stays unchanged and source is
    /// never read.
    /// </summary>
    internal static unsafe Definitions.AuthMode* Assign(Definitions.AuthMode* target, Definitions.AuthMode* source) {
        return target;
    }
    /// <summary>
    /// Like the Assign overloads beside it, this CopyConstruct only hands back target; any field
    /// that needs a value must be set by the caller afterwards.
    /// </summary>
    internal static unsafe Definitions.AuthMode* CopyConstruct(Definitions.AuthMode* target, Definitions.AuthMode* source) {
        return target;
    }
    internal static unsafe Definitions.HwTokenDTO* Assign(Definitions.HwTokenDTO* target, Definitions.HwTokenDTO* source) {
        return target;
    }
    internal static unsafe Definitions.HwTokenDTO* CopyConstruct(Definitions.HwTokenDTO* target, Definitions.HwTokenDTO* source) {
        return target;
    }
    internal static unsafe Definitions.EFinanceLogin* Assign(Definitions.EFinanceLogin* target, Definitions.EFinanceLogin* source) {
        return target;
    }
    internal static unsafe Definitions.EFinanceLogin* CopyConstruct(Definitions.EFinanceLogin* target, Definitions.EFinanceLogin* source) {
        return target;
    }
    internal static unsafe Definitions.ContractType* Assign(Definitions.ContractType* target, Definitions.ContractType* source) {
        return target;
    }
    internal static unsafe Definitions.ContractType* CopyConstruct(Definitions.ContractType* target, Definitions.ContractType* source) {
        return target;
    }
    internal static unsafe Definitions.InitState* Assign(Definitions.InitState* target, Definitions.InitState* source) {
        return target;
    }
    internal static unsafe Definitions.InitState* CopyConstruct(Definitions.InitState* target, Definitions.InitState* source) {
        return target;
    }
    internal static unsafe Definitions.SessionType* Assign(Definitions.SessionType* target, Definitions.SessionType* source) {
        return target;
    }
    internal static unsafe Definitions.SessionType* CopyConstruct(Definitions.SessionType* target, Definitions.SessionType* source) {
        return target;
    }
    internal static unsafe Definitions.SessionGroup* Assign(Definitions.SessionGroup* target, Definitions.SessionGroup* source) {
        return target;
    }
    internal static unsafe Definitions.SessionGroup* CopyConstruct(Definitions.SessionGroup* target, Definitions.SessionGroup* source) {
        return target;
    }
    internal static unsafe Definitions.ExecState* Assign(Definitions.ExecState* target, Definitions.ExecState* source) {
        return target;
    }
    internal static unsafe Definitions.ExecState* CopyConstruct(Definitions.ExecState* target, Definitions.ExecState* source) {
        return target;
    }
    internal static unsafe Definitions.ItemExecState* Assign(Definitions.ItemExecState* target, Definitions.ItemExecState* source) {
        return target;
    }
    internal static unsafe Definitions.ItemExecState* CopyConstruct(Definitions.ItemExecState* target, Definitions.ItemExecState* source) {
        return target;
    }
    internal static unsafe Definitions.EbicsVersion* Assign(Definitions.EbicsVersion* target, Definitions.EbicsVersion* source) {
        return target;
    }
    internal static unsafe Definitions.EbicsVersion* CopyConstruct(Definitions.EbicsVersion* target, Definitions.EbicsVersion* source) {
        return target;
    }
    internal static unsafe Definitions.AuthenticationVersion* Assign(Definitions.AuthenticationVersion* target, Definitions.AuthenticationVersion* source) {
        return target;
    }
    internal static unsafe Definitions.AuthenticationVersion* CopyConstruct(Definitions.AuthenticationVersion* target, Definitions.AuthenticationVersion* source) {
        return target;
    }
    internal static unsafe Definitions.CryptoVersion* Assign(Definitions.CryptoVersion* target, Definitions.CryptoVersion* source) {
        return target;
    }
    internal static unsafe Definitions.CryptoVersion* CopyConstruct(Definitions.CryptoVersion* target, Definitions.CryptoVersion* source) {
        return target;
    }
    internal static unsafe Definitions.SignatureVersion* Assign(Definitions.SignatureVersion* target, Definitions.SignatureVersion* source) {
        return target;
    }
    internal static unsafe Definitions.SignatureVersion* CopyConstruct(Definitions.SignatureVersion* target, Definitions.SignatureVersion* source) {
        return target;
    }
    internal static unsafe Definitions.EbicsInitState* Assign(Definitions.EbicsInitState* target, Definitions.EbicsInitState* source) {
        return target;
    }
    internal static unsafe Definitions.EbicsInitState* CopyConstruct(Definitions.EbicsInitState* target, Definitions.EbicsInitState* source) {
        return target;
    }
    internal static unsafe Definitions.FilePurpose* Assign(Definitions.FilePurpose* target, Definitions.FilePurpose* source) {
        return target;
    }
    internal static unsafe Definitions.FilePurpose* CopyConstruct(Definitions.FilePurpose* target, Definitions.FilePurpose* source) {
        return target;
    }
    internal static unsafe void* Allocate(uint _Count, uint _Sz, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Try_aligned_allocation) {
        // A count of zero returns null without allocating. Deallocate with the same zero count
        // then computes a total of 0, takes the small-block path and passes null on to delete.
        if (_Count == 0u) {
            return null;
        }
        // Rejects a product that would not fit in 32 bits before multiplying. For example, with
        // _Sz 16 the largest accepted count is 268435455 (uint.MaxValue / 16); one more throws
        // instead of wrapping to a small size.
        if (uint.MaxValue / _Sz < _Count) {
            ThrowBadArrayNewLength();
        }
        void* block;
        uint size = _Count * _Sz;
        // Only large blocks get the aligned layout. Deallocate uses the same 4096-byte test on
        // count times size to decide whether to look for the saved raw pointer, so both calls must
        // be given the same count and size.
        if (_Try_aligned_allocation && 4096u <= size) {
            uint raw;
            // The 35 extra bytes are 31 for rounding up to a multiple of 32 plus 4 for the saved
            // raw pointer. If the addition wraps past uint.MaxValue, the padded size comes out no
            // larger than size and the request is rejected.
            uint paddedSize = size + 35u;
            if (paddedSize <= size) {
                ThrowBadArrayNewLength();
            }
            raw = (uint)@new(paddedSize);
            if (raw == 0u) {
                _invalid_parameter_noinfo_noreturn();
            }
            // Adding 35 and clearing the low five bits (the mask is 2^32 - 32) rounds down to a
            // multiple of 32 that still leaves at least 4 bytes above raw. For example, raw 4096
            // gives 4131, rounded to 4128, and the raw value is stored at 4124. Raw 4124 gives
            // 4128 with offset 4, and raw 4125 gives 4160 with offset 35, the two ends of the
            // range Deallocate accepts.
            block = (void*)(raw + 35u & 4294967264u);
            *(int*)((nint)block - 4) = (int)raw;
        } else {
            // Small blocks, or callers that did not ask for alignment, get @new's address
            // directly, with no header in front of it.
            block = @new(size);
            if (block == null) {
                _invalid_parameter_noinfo_noreturn();
            }
        }
        return block;
    }
    /// <summary>
    /// Frees a block from Allocate. Large blocks go back through the header that Allocate wrote,
    /// and small ones go straight to delete. _Count and _Sz must match the Allocate call, or the
    /// size test picks the wrong path.
    /// </summary>
    internal static unsafe void Deallocate(void* _Ptr, uint _Count, uint _Sz) {
        // Repeats Allocate's overflow test, so a count whose product would wrap cannot reach the
        // size comparison below.
        if (_Count > uint.MaxValue / _Sz) {
            _invalid_parameter_noinfo_noreturn();
        }
        // The same 4096-byte threshold as Allocate. A large block is expected to carry the 32-byte
        // alignment and saved raw pointer; a small one is passed to delete as it is.
        if (4096u <= _Count * _Sz) {
            // An address with any of its low five bits set was not produced by the aligned path,
            // so its header is not read.
            if (((nint)_Ptr & 31) != 0) {
                _invalid_parameter_noinfo_noreturn();
            }
            // Reads back the raw @new address that Allocate stored 4 bytes below the aligned
            // address.
            uint raw = (uint)(*(int*)((nint)_Ptr - 4));
            // The raw address must lie strictly below the aligned one, since Allocate always
            // rounds upward from raw.
            if (!(raw < (nuint)(nint)_Ptr)) {
                _invalid_parameter_noinfo_noreturn();
            }
            // The distance from the raw address to the aligned one must fall within 4..35, the
            // only range Allocate's rounding can produce. For example, raw 4096 and aligned 4128
            // give 32, which passes.
            uint offset = (uint)(int)((nint)_Ptr - (int)raw);
            if (4u > offset) {
                _invalid_parameter_noinfo_noreturn();
            }
            if (offset > 35u) {
                _invalid_parameter_noinfo_noreturn();
            }
            // Once the header checks pass, the raw address replaces the aligned one so that delete
            // receives what @new returned.
            _Ptr = (void*)raw;
        }
        delete(_Ptr);
    }
    /// <summary>
    /// Reads the 32-bit word at offset 12 of the string object. GetData reads offset 4 and
    /// GetLength offset 8, which fills the 16 bytes CreateString allocates.
    /// </summary>
    internal static unsafe uint GetCapacity(ValnerelString* text) {
        return (uint)(*(int*)((nint)text + 12));
    }
    /// <summary>
    /// Length is the word at offset 8.
    /// </summary>
    internal static unsafe uint GetLength(ValnerelString* text) {
        return (uint)(*(int*)((nint)text + 8));
    }
    /// <summary>
    /// Data pointer is the 32-bit word at offset 4, cast back to a byte pointer.
    /// </summary>
    internal static unsafe sbyte* GetData(ValnerelString* text) {
        return (sbyte*)*(int*)((nint)text + 4);
    }
    /// <summary>
    /// This Destroy overload and the next have empty bodies, so destroying these storages releases
    /// nothing.
    /// </summary>
    internal static unsafe void Destroy(std.w* storage) {
    }
    internal static unsafe void Destroy(std.x._Bxty* storage) {
    }
    /// <summary>
    /// Destroying the 16-byte-element storage frees its block through Tidy.
    /// </summary>
    internal static unsafe void Destroy(std.bf* vector) {
        Tidy(vector);
    }
    /// <summary>
    /// Frees the block whose start is the word at offset 0 and whose capacity ends at the word at
    /// offset 8, with 16-byte elements. All three words are then zeroed, so a second Tidy or
    /// Destroy finds 0 at offset 0 and does nothing.
    /// </summary>
    internal static unsafe void Tidy(std.bf* vector) {
        uint first = (uint)(*(int*)vector);
        if (first != 0u) {
            // The element count is the capacity span shifted right by 4. For example, start 0x1000
            // and capacity end 0x1040 give 64 bytes, which is 4 elements of 16. That total is
            // under 4096, so Deallocate takes the plain delete path.
            Deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)vector + 8)) - first) >> 4), 16u);
            *(int*)vector = 0;
            *(int*)((nint)vector + 4) = 0;
            *(int*)((nint)vector + 8) = 0;
        }
    }
    /// <summary>
    /// End copies the word at offset 4, and Begin copies the word at offset 0, into the one-word
    /// iterator. Each returns the iterator pointer it was given.
    /// </summary>
    internal static unsafe std.bc* End(std.bf* vector, std.bc* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.bc* Begin(std.bf* vector, std.bc* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    /// <summary>
    /// Copies the elements from _First up to _Last to _Dest as one memmove of their byte span,
    /// which is allowed even when the ranges overlap. It returns the address just past the last
    /// byte written; for example, three 16-byte GUIDs move 48 bytes and return _Dest + 48.
    /// </summary>
    internal static unsafe _GUID* CopyRange(_GUID* _First, _GUID* _Last, _GUID* _Dest) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (_GUID*)((int)size + (nint)_Dest);
    }
    /// <summary>
    /// The allocator argument is never used. The move is the same byte copy as CopyRange, which is
    /// enough because the elements are copied as raw bytes.
    /// </summary>
    internal static unsafe _GUID* UninitializedMove(_GUID* _First, _GUID* _Last, _GUID* _Dest, std.bg* _Al) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (_GUID*)((int)size + (nint)_Dest);
    }
    /// <summary>
    /// This two-pointer delete has an empty body. PushBack calls it when constructing into a slot
    /// throws; the slot belongs to the vector's block, so nothing may be freed there.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place) {
    }
    /// <summary>
    /// Copies only the words at offsets 4 and 8 of the 12-byte buffer. The word at offset 0 of
    /// target keeps its own value.
    /// </summary>
    internal static unsafe DataBuffer* Assign(DataBuffer* target, DataBuffer* source) {
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)source + 8);
        return target;
    }
    /// <summary>
    /// Assigns the base protocol part first, then the list at offset 24 through the list Assign.
    /// That Assign clears the target list and copies the source's entries.
    /// </summary>
    internal static unsafe PartnerProtocol* Assign(PartnerProtocol* target, PartnerProtocol* source) {
        Assign((Protocol*)target, (Protocol*)source);
        Assign((std.bm*)((nint)target + 24), (std.bm*)((nint)source + 24));
        return target;
    }
    /// <summary>
    /// Only the base contract part is assigned; nothing beyond it is copied.
    /// </summary>
    internal static unsafe BriritorOfxContract* Assign(BriritorOfxContract* target, BriritorOfxContract* source) {
        Assign((Contract*)target, (Contract*)source);
        return target;
    }
    /// <summary>
    /// Returns how many wide characters, including the terminator, a conversion of _count input
    /// bytes will need. It calls MultiByteToWideChar with a null output and size 0 to get the
    /// count. For example, "abc" with count 3 gives 3, and this returns 4. A count of 0 gives 0
    /// without throwing and returns 1, just room for the terminator.
    /// </summary>
    internal static unsafe uint GetWideCharCount(sbyte* _str, uint _count) {
        // MultiByteToWideChar takes an int length, so counts above int.MaxValue are rejected
        // before the cast.
        if (_count > 2147483647u) {
            throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        uint length = (uint)MultiByteToWideChar(3u, 0u, _str, (int)_count, null, 0);
        // A zero result is failure only when there was input to convert. An empty input
        // legitimately converts to zero characters.
        if (length == 0u && _count != 0u) {
            throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        return length + 1u;
    }
    /// <summary>
    /// Converts into _dest, which holds _size wide characters, and terminates the result. It is
    /// meant to be sized by GetWideCharCount, which reserves one extra slot.
    /// </summary>
    internal static unsafe void ConvertToWideChar(char* _dest, uint _size, sbyte* _src, uint _count) {
        if (_size <= 2147483647u && _count <= 2147483647u) {
            uint length = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
            // The written length must leave a slot for the terminator, and a zero length counts as
            // success only when the buffer has room for nothing but it. For example, size 4 and
            // length 3 write the terminator at index 3. A length equal to size leaves no slot and
            // throws ArgumentException.
            if (length < _size && (length != 0u || _size == 1u)) {
                *(short*)((int)(length * 2u) + (nint)_dest) = 0;
                return;
            }
            throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
    }
    /// <summary>
    /// Unlike MarshalString, which passes an empty string on with length 0, this returns null for
    /// both a null pointer and a string whose first byte is 0.
    /// </summary>
    internal static unsafe string ToStringOrNull(sbyte* source) {
        if (source == null) {
            return null;
        }
        if (*source == 0) {
            return null;
        }
        return MarshalString(source);
    }
    /// <summary>
    /// Builds a managed Guid from the 16-byte native layout: a 32-bit value at offset 0, two 16-bit
    /// values at offsets 4 and 6, then the eight single bytes at offsets 8 to 15. FromNativeGuid
    /// does the same.
    /// </summary>
    internal static unsafe System.Guid ToGuid(_GUID* source) {
        System.Guid result = new System.Guid((uint)(*(int*)source), *(ushort*)((nint)source + 4), *(ushort*)((nint)source + 6), *(byte*)((nint)source + 8), *(byte*)((nint)source + 9), *(byte*)((nint)source + 10), *(byte*)((nint)source + 11), *(byte*)((nint)source + 12), *(byte*)((nint)source + 13), *(byte*)((nint)source + 14), *(byte*)((nint)source + 15));
        return result;
    }
    /// <summary>
    /// Treats the 64-bit value as whole seconds after the Unix epoch in UTC and returns it
    /// converted to the local time zone. For example, 86400 is one day after the epoch in UTC,
    /// before the local offset is applied.
    /// </summary>
    internal static unsafe System.DateTime ToDateTime(long* source) {
        System.DateTime epoch = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        System.DateTime utc;
        System.DateTime start = epoch;
        utc = start.AddSeconds((double)(*source));
        return utc.ToLocalTime();
    }
    /// <summary>
    /// Allocates and constructs a 12-byte buffer, then fills it from the managed array. The caller
    /// owns the result.
    /// </summary>
    internal static unsafe DataBuffer* ToDataBuffer(byte[] source) {
        DataBuffer* buffer;
        DataBuffer* memory = (DataBuffer*)@new(12u);
        bool constructed = false;
        try {
            // If Construct throws, constructed stays false and the finally block returns the 12
            // bytes with the sized delete before the exception continues. A null @new result skips
            // Construct and leaves buffer null.
            buffer = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 12u);
            }
        }
        // Copying happens only after construction has succeeded, so a failure here does not go
        // through the finally block above.
        CopyToDataBuffer(source, buffer);
        return buffer;
    }
    /// <summary>
    /// Turns a contract DTO into a new native contract. Accept calls the visitor method that
    /// matches the DTO's runtime type, which builds the native object. The visitor then hands it
    /// over, and the shared contract fields are copied from the DTO's Contract property.
    /// </summary>
    internal static unsafe Contract* ToContract(Sellaza.Welletro.Valnerel.InternalContracts.ContractBaseDTO contract) {
        Contract* result;
        Converter.ContractFromDTO visitor = new Converter.ContractFromDTO();
        contract.Accept<int>((Sellaza.Welletro.Valnerel.InternalContracts.IContractVisitor<int>)visitor);
        result = visitor.GetResult();
        // Shared fields are copied after the type-specific conversion, so they overwrite whatever
        // the visitor set for the same fields.
        CopyContractFields(contract.Contract, result);
        return result;
    }
    /// <summary>
    /// The two CopyBatchLog overloads differ only in direction, chosen by which argument is the
    /// DTO. Both delegate to CopyBatchLogFields.
    /// </summary>
    internal static unsafe void CopyBatchLog(Sellaza.Welletro.Valnerel.DataContracts.BatchLogDTO source, BatchLog* target) {
        CopyBatchLogFields(source, target);
    }
    internal static unsafe void CopyBatchLog(BatchLog* source, Sellaza.Welletro.Valnerel.DataContracts.BatchLogDTO target) {
        CopyBatchLogFields(source, target);
    }
    /// <summary>
    /// Each of these visit overloads builds the matching DTO type, fills it through FillDto and
    /// stores it in the visitor's handle at offset 4 via Reset. Reset disposes the DTO held there
    /// before, if it is IDisposable. A null contract leaves the stored result unchanged.
    /// </summary>
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, AlvierContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.AlvierContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.AlvierContractDTO();
            FillDto(visitor, contract, dto);
            // Storing through Reset replaces the visitor's current result, so only the most recent
            // visit's DTO remains in it.
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, AvaloqContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.AvaloqContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.AvaloqContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, TORLEVEXContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.TORLEVEXContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.TORLEVEXContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, QuickLinkContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.QuickLinkContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.QuickLinkContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, EvvizaNetContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.EvvizaNetContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.EvvizaNetContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, MiroTroBankingSoftCertContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingSoftCertContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingSoftCertContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, MiroTroBankingEMatrixContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingEMatrixContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingEMatrixContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, AlsariaContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.AlsariaContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.AlsariaContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    /// <summary>
    /// For this contract type no FillDto call is made; the DTO is stored exactly as its constructor
    /// left it.
    /// </summary>
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, MiroTroBankingHwTokenContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingHwTokenContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingHwTokenContractDTO();
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, MiroTroBankingStandardContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingStandardContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.MiroTroBankingStandardContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, CyberIbisContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.CyberIbisContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.CyberIbisContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, DataLinkContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.DataLinkContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.DataLinkContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, DirectNetContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.DirectNetContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.DirectNetContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, EbicsStandardContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.EbicsStandardContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.EbicsStandardContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, EbicsCertificateContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.EbicsCertificateContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.EbicsCertificateContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, EFinanceContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.EFinanceContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.EFinanceContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, FinnovaStandardContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.FinnovaStandardContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.FinnovaStandardContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, FinnovaSoftCertContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.FinnovaSoftCertContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.FinnovaSoftCertContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, InterSysContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.InterSysContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.InterSysContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, MbsipContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.MbsipContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.MbsipContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, OnbaContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.OnbaContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.OnbaContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, PayNetContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.PayNetContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.PayNetContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, Sbs5Contract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.Sbs5ContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.Sbs5ContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, SobacoContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.SobacoContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.SobacoContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    /// <summary>
    /// This overload has no null check and no FillDto call, so a new DTO with only its constructor
    /// defaults is stored for any argument, null included.
    /// </summary>
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, BriritorOfxContract* contract) {
        Sellaza.Welletro.Valnerel.InternalContracts.BriritorOfxContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.BriritorOfxContractDTO();
        Reset((msclr.bv*)((nint)visitor + 4), dto);
    }
    internal static unsafe void ContractToDtoVisit(Converter.ContractToDTO* visitor, YellowBillContract* contract) {
        if (contract != null) {
            Sellaza.Welletro.Valnerel.InternalContracts.YellowBillContractDTO dto = new Sellaza.Welletro.Valnerel.InternalContracts.YellowBillContractDTO();
            FillDto(visitor, contract, dto);
            Reset((msclr.bv*)((nint)visitor + 4), dto);
        }
    }
    /// <summary>
    /// Both of these Destroy overloads release the array whose address is the word at offset 0,
    /// using DeleteArray. They do not clear that word afterwards.
    /// </summary>
    internal static unsafe void Destroy(msclr.interop.details.bt* context) {
        DeleteArray((void*)*(int*)context);
    }
    internal static unsafe void Destroy(msclr.interop.details.bu* context) {
        DeleteArray((void*)*(int*)context);
    }
    /// <summary>
    /// The Begin and End overloads here follow the same layout as the others: the word at offset 0
    /// marks the first element and the word at offset 4 marks one past the last.
    /// </summary>
    internal static unsafe std.bz* End(std.bx* vector, std.bz* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.bz* Begin(std.bx* vector, std.bz* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    /// <summary>
    /// Destroying this storage frees its block through the 4-byte-element Tidy.
    /// </summary>
    internal static unsafe void Destroy(std.bx* vector) {
        Tidy(vector);
    }
    internal static unsafe std.cb* Begin(std.bm* list, std.cb* iterator) {
        *(int*)iterator = *(int*)list;
        return iterator;
    }
    /// <summary>
    /// End and Begin for a 16-byte-element storage, returning a different iterator type over the
    /// same two words.
    /// </summary>
    internal static unsafe std.ce* End(std.bf* vector, std.ce* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.ce* Begin(std.bf* vector, std.ce* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    /// <summary>
    /// Takes over _Right's three words and zeroes them in _Right. When _Right is later destroyed,
    /// Tidy sees 0 at offset 0 and frees nothing, so the block is freed only once.
    /// </summary>
    internal static unsafe std.bf* MoveAssign(std.bf* vector, std.bf* _Right) {
        // Moving onto itself is skipped. Otherwise Tidy would free the block and then copy back
        // the addresses of freed memory.
        if ((nint)vector != (nint)_Right) {
            // The target's own block is freed before it is overwritten; once its three words are
            // replaced, that block could no longer be reached.
            Tidy(vector);
            *(int*)vector = *(int*)_Right;
            *(int*)((nint)vector + 4) = *(int*)((nint)_Right + 4);
            *(int*)((nint)vector + 8) = *(int*)((nint)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((nint)_Right + 4) = 0;
            *(int*)((nint)_Right + 8) = 0;
        }
        return vector;
    }
    /// <summary>
    /// Reads the 32-bit word at the handle's address, turns it back into a GCHandle and casts its
    /// Target to the contract DTO type. A handle holding a different object type would make the
    /// cast throw.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Sellaza.Welletro.Valnerel.InternalContracts.ContractBaseDTO GetTarget(cg* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Sellaza.Welletro.Valnerel.InternalContracts.ContractBaseDTO)gcHandle.Target;
    }
    /// <summary>
    /// Frees the GCHandle and zeroes the stored word, so the managed object is no longer kept
    /// reachable through it.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(cg* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }
    /// <summary>
    /// Same cleanup as the 16-byte version, but with 4-byte elements, so the span is shifted right
    /// by 2. For example, a 40-byte span frees 10 elements.
    /// </summary>
    internal static unsafe void Tidy(std.bx* vector) {
        uint first = (uint)(*(int*)vector);
        if (first != 0u) {
            Deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)vector + 8)) - first) >> 2), 4u);
            *(int*)vector = 0;
            *(int*)((nint)vector + 4) = 0;
            *(int*)((nint)vector + 8) = 0;
        }
    }
    internal static unsafe std.bk* End(std.bx* vector, std.bk* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.bk* Begin(std.bx* vector, std.bk* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    /// <summary>
    /// The node is released as one 36-byte element, so the count and size passed match a node
    /// allocated as 1 × 36 through Allocate.
    /// </summary>
    internal static unsafe void FreeNode(std.cj* holder) {
        Deallocate((void*)*(int*)holder, 1u, 36u);
    }
    /// <summary>
    /// Clears the target list and copies every entry from _Right. The self-check matters: clearing
    /// a list onto itself would empty the source before the copy.
    /// </summary>
    internal static unsafe std.bm* Assign(std.bm* list, std.bm* _Right) {
        if ((nint)list != (nint)_Right) {
            Clear(list);
            std.bm._Copy_tag tag = default(std.bm._Copy_tag);
            Copy(list, _Right, tag);
        }
        return list;
    }
    /// <summary>
    /// Replaces the DTO held in the handle. The old DTO is disposed when it implements IDisposable.
    /// Passing the same object that is already held does nothing, so it is never disposed while
    /// still in use.
    /// </summary>
    internal static unsafe void Reset(msclr.bv* pointer, Sellaza.Welletro.Valnerel.InternalContracts.ContractBaseDTO _new_ptr) {
        if ((object)GetTarget((cg*)pointer) != (object)_new_ptr) {
            int hasTarget;
            // A null current target skips the dispose step and goes straight to SetTarget.
            if ((object)GetTarget((cg*)pointer) == null) {
                hasTarget = 0;
            } else {
                hasTarget = 1;
            }
            if ((byte)hasTarget != 0) {
                System.IDisposable disposable = (object)GetTarget((cg*)pointer) as System.IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            // The new object is stored after the old one is disposed. If Dispose throws, the
            // handle keeps its old target.
            SetTarget((cg*)pointer, _new_ptr);
        }
    }
    /// <summary>
    /// Swaps the object referenced by an existing GCHandle without allocating a new one, so the
    /// 32-bit word at the handle's address stays valid.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe cg* SetTarget(cg* handle, Sellaza.Welletro.Valnerel.InternalContracts.ContractBaseDTO t) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Target = (object)t;
        return handle;
    }
    /// <summary>
    /// Measures a zero-terminated byte string and converts that many bytes with AnsiToString. A
    /// null pointer returns null.
    /// </summary>
    internal static unsafe string MarshalString(sbyte* _from_object) {
        sbyte* end;
        string result;
        if (_from_object == null) {
            result = null;
        } else {
            end = _from_object;
            // Scans up to the terminating 0. For example, for bytes "ab" followed by 0, end stops
            // two bytes in and length is 2. An empty string leaves end at the start and gives
            // length 0.
            if (*_from_object != 0) {
                do {
                    end = (sbyte*)((nint)end + 1);
                } while (*end != 0);
            }
            int length = (int)((nint)end - (nint)_from_object);
            result = AnsiToString(_from_object, (uint)length);
        }
        return result;
    }
    /// <summary>
    /// Copies a range of pointers as raw bytes. The objects they point to are shared with the
    /// source range, not duplicated. Three pointers move 12 bytes, and _Dest + 12 is returned.
    /// </summary>
    internal static unsafe PartnerProtocol** CopyRange(PartnerProtocol** _First, PartnerProtocol** _Last, PartnerProtocol** _Dest) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (PartnerProtocol**)((int)size + (nint)_Dest);
    }
    /// <summary>
    /// As with the other UninitializedMove overloads, the allocator is ignored and the work is the
    /// same memmove as CopyRange.
    /// </summary>
    internal static unsafe PartnerProtocol** UninitializedMove(PartnerProtocol** _First, PartnerProtocol** _Last, PartnerProtocol** _Dest, std.ch* _Al) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (PartnerProtocol**)((int)size + (nint)_Dest);
    }
    /// <summary>
    /// Copies the base fields, then gives the target its own array of the source's length, as CopyTo
    /// does. The target's old array is deleted only after the copy, so assigning an object to itself
    /// copies from a live array.
    /// </summary>
    internal static unsafe MetaDataBinary* Assign(MetaDataBinary* target, MetaDataBinary* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        void* old = (void*)*(int*)((nint)target + 72);
        void* data = null;
        // When the source holds no array, data stays null, yet the size word at offset 76 is still
        // copied from the source.
        if (*(int*)((nint)source + 72) != 0) {
            uint size = (uint)(*(int*)((nint)source + 76));
            data = NewArray(size);
            SafeCopyMemory(data, size, (void*)*(int*)((nint)source + 72), size);
        }
        *(int*)((nint)target + 72) = (int)data;
        *(int*)((nint)target + 76) = *(int*)((nint)source + 76);
        DeleteArray(old);
        return target;
    }
    /// <summary>
    /// Assigns the base part (the first 72 bytes) and then the item list at offset 72. Choice types
    /// add nothing beyond that list.
    /// </summary>
    internal static unsafe MetaDataChoice* Assign(MetaDataChoice* target, MetaDataChoice* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        return target;
    }
    /// <summary>
    /// Adds the word at offset 84 on top of the Choice layout. The radio, combo and autocomplete
    /// overloads below repeat exactly these three steps.
    /// </summary>
    internal static unsafe MetaDataSingleChoice* Assign(MetaDataSingleChoice* target, MetaDataSingleChoice* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        *(int*)((nint)target + 84) = *(int*)((nint)source + 84);
        return target;
    }
    /// <summary>
    /// Destroying a radio, combo or autocomplete element goes through the single-choice Destroy;
    /// toggle and check elements go through the plain Choice Destroy. This matches which of them
    /// carry the word at offset 84.
    /// </summary>
    internal static unsafe void Destroy(MetaDataChoiceRadio* element) {
        Destroy((MetaDataSingleChoice*)element);
    }
    internal static unsafe MetaDataChoiceRadio* Assign(MetaDataChoiceRadio* target, MetaDataChoiceRadio* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        *(int*)((nint)target + 84) = *(int*)((nint)source + 84);
        return target;
    }
    /// <summary>
    /// The CopyConstruct overloads for the choice types run the same steps as their Assign
    /// overloads on target.
    /// </summary>
    internal static unsafe MetaDataChoiceRadio* CopyConstruct(MetaDataChoiceRadio* target, MetaDataChoiceRadio* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        *(int*)((nint)target + 84) = *(int*)((nint)source + 84);
        return target;
    }
    internal static unsafe void Destroy(MetaDataChoiceCombo* element) {
        Destroy((MetaDataSingleChoice*)element);
    }
    internal static unsafe MetaDataChoiceCombo* Assign(MetaDataChoiceCombo* target, MetaDataChoiceCombo* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        *(int*)((nint)target + 84) = *(int*)((nint)source + 84);
        return target;
    }
    internal static unsafe MetaDataChoiceCombo* CopyConstruct(MetaDataChoiceCombo* target, MetaDataChoiceCombo* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        *(int*)((nint)target + 84) = *(int*)((nint)source + 84);
        return target;
    }
    internal static unsafe void Destroy(MetaDataChoiceAutoComplete* element) {
        Destroy((MetaDataSingleChoice*)element);
    }
    internal static unsafe MetaDataChoiceAutoComplete* Assign(MetaDataChoiceAutoComplete* target, MetaDataChoiceAutoComplete* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        *(int*)((nint)target + 84) = *(int*)((nint)source + 84);
        return target;
    }
    internal static unsafe MetaDataChoiceAutoComplete* CopyConstruct(MetaDataChoiceAutoComplete* target, MetaDataChoiceAutoComplete* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        *(int*)((nint)target + 84) = *(int*)((nint)source + 84);
        return target;
    }
    /// <summary>
    /// Toggle and check share the plain Choice layout: base part plus the item list at offset 72,
    /// with no word at 84.
    /// </summary>
    internal static unsafe void Destroy(MetaDataChoiceToggle* element) {
        Destroy((MetaDataChoice*)element);
    }
    internal static unsafe MetaDataChoiceToggle* Assign(MetaDataChoiceToggle* target, MetaDataChoiceToggle* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        return target;
    }
    internal static unsafe MetaDataChoiceToggle* CopyConstruct(MetaDataChoiceToggle* target, MetaDataChoiceToggle* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        return target;
    }
    internal static unsafe void Destroy(MetaDataChoiceCheck* element) {
        Destroy((MetaDataChoice*)element);
    }
    internal static unsafe MetaDataChoiceCheck* Assign(MetaDataChoiceCheck* target, MetaDataChoiceCheck* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        return target;
    }
    internal static unsafe MetaDataChoiceCheck* CopyConstruct(MetaDataChoiceCheck* target, MetaDataChoiceCheck* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        return target;
    }
    /// <summary>
    /// Besides the list at offset 72, three words at offsets 84, 88 and 92 are copied. That ends at
    /// 96, the size CreateMetaDataButtons allocates.
    /// </summary>
    internal static unsafe MetaDataButtons* Assign(MetaDataButtons* target, MetaDataButtons* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dv*)((nint)target + 72), (std.dv*)((nint)source + 72));
        *(int*)((nint)target + 84) = *(int*)((nint)source + 84);
        *(int*)((nint)target + 88) = *(int*)((nint)source + 88);
        *(int*)((nint)target + 92) = *(int*)((nint)source + 92);
        return target;
    }
    /// <summary>
    /// File download and upload elements are assigned entirely through the shared file Assign.
    /// </summary>
    internal static unsafe MetaDataFileDownload* Assign(MetaDataFileDownload* target, MetaDataFileDownload* source) {
        Assign((MetaDataFile*)target, (MetaDataFile*)source);
        return target;
    }
    internal static unsafe MetaDataFileUpload* Assign(MetaDataFileUpload* target, MetaDataFileUpload* source) {
        Assign((MetaDataFile*)target, (MetaDataFile*)source);
        return target;
    }
    /// <summary>
    /// The byte at offset 73 is a no-value flag and offset 72 holds the value. A set flag is copied
    /// without touching the target's value byte. Otherwise the value is copied and the flag
    /// cleared. For example, source {72:1, 73:0} gives target {72:1, 73:0}, while source {73:1}
    /// sets only the target's flag.
    /// </summary>
    internal static unsafe MetaDataBool* Assign(MetaDataBool* target, MetaDataBool* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        if (*(byte*)((nint)source + 72 + 1) != 0) {
            *(sbyte*)((nint)target + 72 + 1) = 1;
        } else {
            *(byte*)((nint)target + 72) = *(byte*)((nint)source + 72);
            *(sbyte*)((nint)target + 72 + 1) = 0;
        }
        return target;
    }
    /// <summary>
    /// Assigns the base part and then the child list at offset 72 via the list Assign.
    /// </summary>
    internal static unsafe MetaDataGroup* Assign(MetaDataGroup* target, MetaDataGroup* source) {
        Assign((MetaDataBase*)target, (MetaDataBase*)source);
        Assign((std.dm*)((nint)target + 72), (std.dm*)((nint)source + 72));
        return target;
    }
    /// <summary>
    /// A password element is assigned through the string element's Assign alone.
    /// </summary>
    internal static unsafe MetaDataPassword* Assign(MetaDataPassword* target, MetaDataPassword* source) {
        Assign((MetaDataString*)target, (MetaDataString*)source);
        return target;
    }
    /// <summary>
    /// Assigns the page part at offset 4 and the buttons part at offset 52. The buttons part is 96
    /// bytes, so it ends at 148, the size CreateMetaXchange allocates. The word at offset 0 is not
    /// copied.
    /// </summary>
    internal static unsafe MetaXchange* Assign(MetaXchange* target, MetaXchange* source) {
        Assign((MetaDataPage*)((nint)target + 4), (MetaDataPage*)((nint)source + 4));
        Assign((MetaDataButtons*)((nint)target + 52), (MetaDataButtons*)((nint)source + 52));
        return target;
    }
    internal static unsafe Session* CreateSession(ValnerelIntraService* service) {
        Session* memory = (Session*)@new(64u);
        bool constructed = false;
        Session* result;
        try {
            // A null @new result skips construction and is returned as null.
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            // The size passed to delete must equal the one passed to @new above. Changing one
            // without the other mismatches the sized free.
            if (!constructed) {
                delete((void*)memory, 64u);
            }
        }
        return result;
    }
    /// <summary>
    /// The 16 bytes match the string layout read by GetData, GetLength and GetCapacity at offsets
    /// 4, 8 and 12. val is passed to the constructor, not copied here.
    /// </summary>
    internal static unsafe ValnerelString* CreateString(ValnerelIntraService* service, sbyte* val) {
        ValnerelString* memory = (ValnerelString*)@new(16u);
        bool constructed = false;
        ValnerelString* result;
        try {
            result = memory != null ? Construct(memory, val) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 16u);
            }
        }
        return result;
    }
    /// <summary>
    /// 12 bytes cover the words at offsets 0, 4 and 8 that DataBuffer's Assign works with.
    /// </summary>
    internal static unsafe DataBuffer* CreateDataBuffer(ValnerelIntraService* service) {
        DataBuffer* memory = (DataBuffer*)@new(12u);
        bool constructed = false;
        DataBuffer* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 12u);
            }
        }
        return result;
    }
    /// <summary>
    /// 72 bytes is the base part that every derived element's Assign copies first; the derived
    /// fields start at offset 72.
    /// </summary>
    internal static unsafe MetaDataBase* CreateMetaDataBase(ValnerelIntraService* service) {
        MetaDataBase* memory = (MetaDataBase*)@new(72u);
        bool constructed = false;
        MetaDataBase* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 72u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataActivity* CreateMetaDataActivity(ValnerelIntraService* service) {
        MetaDataActivity* memory = (MetaDataActivity*)@new(92u);
        bool constructed = false;
        MetaDataActivity* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 92u);
            }
        }
        return result;
    }
    /// <summary>
    /// 80 bytes cover the base part plus the array pointer at offset 72 and its size at offset 76.
    /// </summary>
    internal static unsafe MetaDataBinary* CreateMetaDataBinary(ValnerelIntraService* service) {
        MetaDataBinary* memory = (MetaDataBinary*)@new(80u);
        bool constructed = false;
        MetaDataBinary* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 80u);
            }
        }
        return result;
    }
    /// <summary>
    /// 76 bytes cover the base part plus the value byte at offset 72 and the no-value flag at 73.
    /// </summary>
    internal static unsafe MetaDataBool* CreateMetaDataBool(ValnerelIntraService* service) {
        MetaDataBool* memory = (MetaDataBool*)@new(76u);
        bool constructed = false;
        MetaDataBool* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 76u);
            }
        }
        return result;
    }
    /// <summary>
    /// 96 bytes cover the list at offset 72 and the three words at 84, 88 and 92.
    /// </summary>
    internal static unsafe MetaDataButtons* CreateMetaDataButtons(ValnerelIntraService* service) {
        MetaDataButtons* memory = (MetaDataButtons*)@new(96u);
        bool constructed = false;
        MetaDataButtons* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 96u);
            }
        }
        return result;
    }
    /// <summary>
    /// Radio, combo and autocomplete each use 88 bytes: base part, 12-byte list at 72 and the word
    /// at 84.
    /// </summary>
    internal static unsafe MetaDataChoiceRadio* CreateMetaDataChoiceRadio(ValnerelIntraService* service) {
        MetaDataChoiceRadio* memory = (MetaDataChoiceRadio*)@new(88u);
        bool constructed = false;
        MetaDataChoiceRadio* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 88u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataChoiceCombo* CreateMetaDataChoiceCombo(ValnerelIntraService* service) {
        MetaDataChoiceCombo* memory = (MetaDataChoiceCombo*)@new(88u);
        bool constructed = false;
        MetaDataChoiceCombo* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 88u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataChoiceAutoComplete* CreateMetaDataChoiceAutoComplete(ValnerelIntraService* service) {
        MetaDataChoiceAutoComplete* memory = (MetaDataChoiceAutoComplete*)@new(88u);
        bool constructed = false;
        MetaDataChoiceAutoComplete* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 88u);
            }
        }
        return result;
    }
    /// <summary>
    /// Toggle and check each use 84 bytes, just the base part and the 12-byte list at 72.
    /// </summary>
    internal static unsafe MetaDataChoiceToggle* CreateMetaDataChoiceToggle(ValnerelIntraService* service) {
        MetaDataChoiceToggle* memory = (MetaDataChoiceToggle*)@new(84u);
        bool constructed = false;
        MetaDataChoiceToggle* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 84u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataChoiceCheck* CreateMetaDataChoiceCheck(ValnerelIntraService* service) {
        MetaDataChoiceCheck* memory = (MetaDataChoiceCheck*)@new(84u);
        bool constructed = false;
        MetaDataChoiceCheck* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 84u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataDecimal* CreateMetaDataDecimal(ValnerelIntraService* service) {
        MetaDataDecimal* memory = (MetaDataDecimal*)@new(104u);
        bool constructed = false;
        MetaDataDecimal* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 104u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataDouble* CreateMetaDataDouble(ValnerelIntraService* service) {
        MetaDataDouble* memory = (MetaDataDouble*)@new(120u);
        bool constructed = false;
        MetaDataDouble* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 120u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataFileDownload* CreateMetaDataFileDownload(ValnerelIntraService* service) {
        MetaDataFileDownload* memory = (MetaDataFileDownload*)@new(100u);
        bool constructed = false;
        MetaDataFileDownload* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 100u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataFileUpload* CreateMetaDataFileUpload(ValnerelIntraService* service) {
        MetaDataFileUpload* memory = (MetaDataFileUpload*)@new(100u);
        bool constructed = false;
        MetaDataFileUpload* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 100u);
            }
        }
        return result;
    }
    /// <summary>
    /// 84 bytes is the base part plus the three-word child list at offset 72.
    /// </summary>
    internal static unsafe MetaDataGroup* CreateMetaDataGroup(ValnerelIntraService* service) {
        MetaDataGroup* memory = (MetaDataGroup*)@new(84u);
        bool constructed = false;
        MetaDataGroup* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 84u);
            }
        }
        return result;
    }
    /// <summary>
    /// 88 bytes is the base part plus the 16-byte GUID at offset 72 that the image visit reads.
    /// </summary>
    internal static unsafe MetaDataImage* CreateMetaDataImage(ValnerelIntraService* service) {
        MetaDataImage* memory = (MetaDataImage*)@new(88u);
        bool constructed = false;
        MetaDataImage* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 88u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataInt* CreateMetaDataInt(ValnerelIntraService* service) {
        MetaDataInt* memory = (MetaDataInt*)@new(104u);
        bool constructed = false;
        MetaDataInt* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 104u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataPassword* CreateMetaDataPassword(ValnerelIntraService* service) {
        MetaDataPassword* memory = (MetaDataPassword*)@new(128u);
        bool constructed = false;
        MetaDataPassword* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 128u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataShort* CreateMetaDataShort(ValnerelIntraService* service) {
        MetaDataShort* memory = (MetaDataShort*)@new(96u);
        bool constructed = false;
        MetaDataShort* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 96u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataString* CreateMetaDataString(ValnerelIntraService* service) {
        MetaDataString* memory = (MetaDataString*)@new(128u);
        bool constructed = false;
        MetaDataString* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 128u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataUInt* CreateMetaDataUInt(ValnerelIntraService* service) {
        MetaDataUInt* memory = (MetaDataUInt*)@new(104u);
        bool constructed = false;
        MetaDataUInt* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 104u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataUShort* CreateMetaDataUShort(ValnerelIntraService* service) {
        MetaDataUShort* memory = (MetaDataUShort*)@new(96u);
        bool constructed = false;
        MetaDataUShort* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 96u);
            }
        }
        return result;
    }
    internal static unsafe MetaDataUrl* CreateMetaDataUrl(ValnerelIntraService* service) {
        MetaDataUrl* memory = (MetaDataUrl*)@new(88u);
        bool constructed = false;
        MetaDataUrl* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 88u);
            }
        }
        return result;
    }
    /// <summary>
    /// 148 bytes span the page part starting at offset 4 and the 96-byte buttons part starting at
    /// 52.
    /// </summary>
    internal static unsafe MetaXchange* CreateMetaXchange(ValnerelIntraService* service) {
        MetaXchange* memory = (MetaXchange*)@new(148u);
        bool constructed = false;
        MetaXchange* result;
        try {
            result = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 148u);
            }
        }
        return result;
    }
    /// <summary>
    /// Both Destroy overloads here free their block through Tidy, with 4-byte elements.
    /// </summary>
    internal static unsafe void Destroy(std.dm* vector) {
        Tidy(vector);
    }
    internal static unsafe void Destroy(std.dv* vector) {
        Tidy(vector);
    }
    /// <summary>
    /// The same cleanup as the other 4-byte-element Tidy overloads. It frees (capacity end − start)
    /// / 4 elements and zeroes the three words so a repeat call does nothing.
    /// </summary>
    internal static unsafe void Tidy(std.dm* vector) {
        uint first = (uint)(*(int*)vector);
        if (first != 0u) {
            Deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)vector + 8)) - first) >> 2), 4u);
            *(int*)vector = 0;
            *(int*)((nint)vector + 4) = 0;
            *(int*)((nint)vector + 8) = 0;
        }
    }
    internal static unsafe std.dd* End(std.dm* vector, std.dd* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.dd* Begin(std.dm* vector, std.dd* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    /// <summary>
    /// The node is released as one 48-byte element. Erase and the map's FreeNode use the same 1 ×
    /// 48 size.
    /// </summary>
    internal static unsafe void FreeNode(std.dz* holder) {
        Deallocate((void*)*(int*)holder, 1u, 48u);
    }
    /// <summary>
    /// The map version of Assign: clears the target and then copies every entry, skipping both when
    /// assigning onto itself so the source is not emptied first.
    /// </summary>
    internal static unsafe std.dg* Assign(std.dg* map, std.dg* _Right) {
        if ((nint)map != (nint)_Right) {
            Clear(map);
            std.dg._Copy_tag tag = default(std.dg._Copy_tag);
            Copy(map, _Right, tag);
        }
        return map;
    }
    internal static unsafe void Tidy(std.dv* vector) {
        uint first = (uint)(*(int*)vector);
        if (first != 0u) {
            Deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)vector + 8)) - first) >> 2), 4u);
            *(int*)vector = 0;
            *(int*)((nint)vector + 4) = 0;
            *(int*)((nint)vector + 8) = 0;
        }
    }
    internal static unsafe std.de* End(std.dv* vector, std.de* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.de* Begin(std.dv* vector, std.de* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    /// <summary>
    /// Same GCHandle round trip as the other GetTarget overloads, cast to the service type.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Sellaza.Welletro.Valnerel.Service.ProcessLogic.ValnerelIntraService GetTarget(eb* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Sellaza.Welletro.Valnerel.Service.ProcessLogic.ValnerelIntraService)gcHandle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeHandle(eb* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }
    internal static unsafe std.ee* Begin(std.dg* map, std.ee* iterator) {
        *(int*)iterator = *(int*)map;
        return iterator;
    }
    /// <summary>
    /// Same replace-and-dispose rule as the contract Reset. The previous service object is disposed
    /// if it implements IDisposable, and storing the same object again does nothing.
    /// </summary>
    internal static unsafe void Reset(msclr.dw* pointer, Sellaza.Welletro.Valnerel.Service.ProcessLogic.ValnerelIntraService _new_ptr) {
        if ((object)GetTarget((eb*)pointer) != (object)_new_ptr) {
            int hasTarget;
            if ((object)GetTarget((eb*)pointer) == null) {
                hasTarget = 0;
            } else {
                hasTarget = 1;
            }
            if ((byte)hasTarget != 0) {
                System.IDisposable disposable = (object)GetTarget((eb*)pointer) as System.IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            SetTarget((eb*)pointer, _new_ptr);
        }
    }
    /// <summary>
    /// Frees a subtree. It recurses into the child at offset 8 and loops along the child at offset
    /// 0, so recursion depth follows only one side. A node whose byte at offset 13 is nonzero ends
    /// the walk and is never freed here.
    /// </summary>
    internal static unsafe void Erase(std.dg* map, std.ec* _Rootnode) {
        std.ec* node = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 13) == 0) {
            do {
                // The offset-8 subtree is fully freed before this node, so no child is left
                // pointing at freed memory.
                Erase(map, (std.ec*)*(int*)((nint)node + 8));
                // The next node is read before the current one is freed; reading it afterwards
                // would touch released memory.
                node = (std.ec*)*(int*)node;
                // The stored value at offset 16 is destroyed before the 48-byte node holding it is
                // returned, matching FreeNode.
                Destroy((std.eg*)((nint)_Rootnode + 16));
                Deallocate((void*)_Rootnode, 1u, 48u);
                _Rootnode = node;
            } while (*(sbyte*)((nint)node + 13) == 0);
        }
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe eb* SetTarget(eb* handle, Sellaza.Welletro.Valnerel.Service.ProcessLogic.ValnerelIntraService t) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Target = (object)t;
        return handle;
    }
    /// <summary>
    /// A byte copy of element pointers; the elements themselves are shared, not cloned. Clone is
    /// the way to get independent copies.
    /// </summary>
    internal static unsafe MetaDataBase** CopyRange(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (MetaDataBase**)((int)size + (nint)_Dest);
    }
    internal static unsafe MetaDataBase** UninitializedMove(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.dx* _Al) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (MetaDataBase**)((int)size + (nint)_Dest);
    }
    internal static unsafe MetaDataChoice.Item** CopyRange(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (MetaDataChoice.Item**)((int)size + (nint)_Dest);
    }
    internal static unsafe MetaDataChoice.Item** UninitializedMove(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std.ea* _Al) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (MetaDataChoice.Item**)((int)size + (nint)_Dest);
    }
    /// <summary>
    /// Allocates and constructs a fresh 72-byte base element, then fills it with CopyTo. The copy
    /// is always a plain base element whatever the source's derived type. Clone for each derived
    /// type uses its own size.
    /// </summary>
    internal static unsafe MetaDataBase* Clone(MetaDataBase* source) {
        MetaDataBase* copy;
        MetaDataBase* memory = (MetaDataBase*)@new(72u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 72u);
            }
        }
        // CopyTo runs only after construction has succeeded, so a construction failure frees the
        // memory in the finally block and never reaches it.
        CopyTo(source, copy);
        return copy;
    }
    /// <summary>
    /// Unlike Assign, this writes the array pointer at offset 72 without freeing whatever target
    /// held there, so it is meant for a freshly constructed target.
    /// </summary>
    internal static unsafe void CopyTo(MetaDataBinary* source, MetaDataBinary* tgt) {
        CopyTo((MetaDataBase*)source, (MetaDataBase*)tgt);
        // With no source array the target pointer becomes null, and its size word at offset 76 is
        // left as it was.
        if (*(int*)((nint)source + 72) == 0) {
            *(int*)((nint)tgt + 72) = 0;
        } else {
            *(int*)((nint)tgt + 76) = *(int*)((nint)source + 76);
            uint size;
            // The new array has the source's size, and the bytes are copied so the two elements
            // never share a block.
            void* data = NewArray((uint)(*(int*)((nint)source + 76)));
            *(int*)((nint)tgt + 72) = (int)data;
            size = (uint)(*(int*)((nint)source + 76));
            SafeCopyMemory(data, size, (void*)*(int*)((nint)source + 72), size);
        }
    }
    internal static unsafe std.ep* End(std.dv* vector, std.ep* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.ep* Begin(std.dv* vector, std.ep* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    /// <summary>
    /// The list holds a pointer to its storage at offset 4, and Add appends to that storage.
    /// </summary>
    internal static unsafe void Add(eo* list, MetaDataChoice.Item** item) {
        PushBack((std.dv*)*(int*)((nint)list + 4), item);
    }
    internal static unsafe int Count(eo* list) {
        std.dv* items = (std.dv*)*(int*)((nint)list + 4);
        // The count is the used span divided by 4-byte entries; for example, 12 bytes between
        // start and end give 3.
        return *(int*)((nint)items + 4) - *(int*)items >> 2;
    }
    /// <summary>
    /// Clearing moves the end back to the start. Capacity is kept and the pointed-to items are
    /// neither destroyed nor freed.
    /// </summary>
    internal static unsafe void Clear(eo* list) {
        std.dv* items = (std.dv*)*(int*)((nint)list + 4);
        *(int*)((nint)items + 4) = *(int*)items;
    }
    internal static unsafe std.er* End(std.es* vector, std.er* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.er* Begin(std.es* vector, std.er* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    internal static unsafe void Destroy(std.es* vector) {
        Tidy(vector);
    }
    /// <summary>
    /// The string list works the same way, but its storage holds whole 16-byte string objects, so
    /// Count shifts by 4. A 48-byte span gives 3 strings.
    /// </summary>
    internal static unsafe void Add(et* list, ValnerelString* item) {
        PushBack((std.es*)*(int*)((nint)list + 4), item);
    }
    internal static unsafe int Count(et* list) {
        std.es* items = (std.es*)*(int*)((nint)list + 4);
        return *(int*)((nint)items + 4) - *(int*)items >> 4;
    }
    /// <summary>
    /// Unlike the pointer lists, clearing here goes through the storage's own Clear rather than
    /// just moving the end word.
    /// </summary>
    internal static unsafe void Clear(et* list) {
        Clear((std.es*)*(int*)((nint)list + 4));
    }
    /// <summary>
    /// Find and Clear both forward to the map whose address is the word at offset 4.
    /// </summary>
    internal static unsafe ValnerelString* Find(en* map, ValnerelString* key) {
        return Find((std.dg*)*(int*)((nint)map + 4), key);
    }
    internal static unsafe void Clear(en* map) {
        Clear((std.dg*)*(int*)((nint)map + 4));
    }
    /// <summary>
    /// Appends a copy of *_Val, growing the storage by one 16-byte slot. It first checks whether
    /// _Val lies inside the storage's own elements, because Reserve may move them and leave _Val
    /// pointing at freed memory.
    /// </summary>
    internal static unsafe void PushBack(std.es* vector, ValnerelString* _Val) {
        ValnerelString* slot;
        int last = *(int*)((nint)vector + 4);
        ValnerelString* end = (ValnerelString*)last;
        // This branch is taken when _Val is below the current end and not below the start, meaning
        // it points at one of the storage's own strings.
        if ((nuint)(nint)_Val < (nuint)(nint)end && !((uint)(*(int*)vector) > (nuint)(nint)_Val)) {
            ValnerelString* first = (ValnerelString*)*(int*)vector;
            // The position is kept as an index, which stays valid after Reserve moves the
            // elements. For example, with the start at 0x1000 and _Val at 0x1020, the index is 2.
            nint index = (nint)_Val - (nint)first >> 4;
            // Room is added only when the used end has reached the capacity end, the word at
            // offset 8.
            if (last == *(int*)((nint)vector + 8)) {
                Reserve(vector, 1u);
            }
            slot = (ValnerelString*)*(int*)((nint)vector + 4);
            // The source address is rebuilt from the index against the possibly new start. With a
            // new start of 0x2000, index 2 gives 0x2020.
            ValnerelString* element = (ValnerelString*)(index * 16 + *(int*)vector);
            bool constructed = false;
            try {
                // The new string is built in the first unused slot. The end word is advanced by 16
                // only after this succeeds, so a throwing constructor leaves the size unchanged.
                if (slot != null) {
                    Construct(slot, element);
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*)slot, (void*)slot);
                }
            }
            *(int*)((nint)vector + 4) = *(int*)((nint)vector + 4) + 16;
        } else {
            // Outside values are used as given, since moving the storage cannot affect them.
            if (last == *(int*)((nint)vector + 8)) {
                Reserve(vector, 1u);
            }
            slot = (ValnerelString*)*(int*)((nint)vector + 4);
            bool constructed = false;
            try {
                if (slot != null) {
                    Construct(slot, _Val);
                }
                constructed = true;
            } finally {
                if (!constructed) {
                    delete((void*)slot, (void*)slot);
                }
            }
            *(int*)((nint)vector + 4) = *(int*)((nint)vector + 4) + 16;
        }
    }
    /// <summary>
    /// Zeroes both words of the holder and then stores a newly allocated node at offset 0. _Parg is
    /// not used here.
    /// </summary>
    internal static unsafe std.dz* Construct(std.dz* holder, std.ed* _Parg) {
        *(int*)holder = 0;
        *(int*)((nint)holder + 4) = 0;
        *(int*)holder = (int)AllocateNode(holder);
        return holder;
    }
    /// <summary>
    /// Both InitIterator overloads just store the given position as the iterator's single word.
    /// </summary>
    internal static unsafe std.ew* InitIterator(std.ew* iterator, ValnerelString* position) {
        *(int*)iterator = (int)position;
        return iterator;
    }
    /// <summary>
    /// Releases one node the same way Erase does for each node: the value at offset 16 first, then
    /// the 48-byte block.
    /// </summary>
    internal static unsafe void FreeNode(std.dg* map, std.ec* _Newnode) {
        Destroy((std.eg*)((nint)_Newnode + 16));
        Deallocate((void*)_Newnode, 1u, 48u);
    }
    /// <summary>
    /// A list of element pointers over 4-byte storage, shared by Add, Count and Clear below. Clear
    /// only moves the end back and does not free the elements.
    /// </summary>
    internal static unsafe void Add(em* list, MetaDataBase** item) {
        PushBack((std.dm*)*(int*)((nint)list + 4), item);
    }
    internal static unsafe int Count(em* list) {
        std.dm* items = (std.dm*)*(int*)((nint)list + 4);
        return *(int*)((nint)items + 4) - *(int*)items >> 2;
    }
    internal static unsafe void Clear(em* list) {
        std.dm* items = (std.dm*)*(int*)((nint)list + 4);
        *(int*)((nint)items + 4) = *(int*)items;
    }
    internal static unsafe std.ey* InitIterator(std.ey* iterator, ValnerelString* position) {
        *(int*)iterator = (int)position;
        return iterator;
    }
    /// <summary>
    /// The same value and flag rule as MetaDataBool's Assign, applied after the base part is
    /// copied.
    /// </summary>
    internal static unsafe void CopyTo(MetaDataBool* source, MetaDataBool* tgt) {
        CopyTo((MetaDataBase*)source, (MetaDataBase*)tgt);
        if (*(byte*)((nint)source + 72 + 1) != 0) {
            *(sbyte*)((nint)tgt + 72 + 1) = 1;
        } else {
            *(byte*)((nint)tgt + 72) = *(byte*)((nint)source + 72);
            *(sbyte*)((nint)tgt + 72 + 1) = 0;
        }
    }
    /// <summary>
    /// Each typed Clone allocates its own type's size, constructs, fills through that type's CopyTo
    /// and returns the copy as a base pointer. The sizes must stay in step with the matching Create
    /// factory.
    /// </summary>
    internal static unsafe MetaDataBase* Clone(MetaDataBool* source) {
        MetaDataBool* copy;
        MetaDataBool* memory = (MetaDataBool*)@new(76u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 76u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    /// <summary>
    /// Date-time elements are 120 bytes, the same size as double elements.
    /// </summary>
    internal static unsafe MetaDataBase* Clone(MetaDataDateTime* source) {
        MetaDataDateTime* copy;
        MetaDataDateTime* memory = (MetaDataDateTime*)@new(120u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 120u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    internal static unsafe MetaDataBase* Clone(MetaDataDecimal* source) {
        MetaDataDecimal* copy;
        MetaDataDecimal* memory = (MetaDataDecimal*)@new(104u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 104u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    internal static unsafe MetaDataBase* Clone(MetaDataDouble* source) {
        MetaDataDouble* copy;
        MetaDataDouble* memory = (MetaDataDouble*)@new(120u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 120u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    internal static unsafe MetaDataBase* Clone(MetaDataInt* source) {
        MetaDataInt* copy;
        MetaDataInt* memory = (MetaDataInt*)@new(104u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 104u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    internal static unsafe MetaDataBase* Clone(MetaDataShort* source) {
        MetaDataShort* copy;
        MetaDataShort* memory = (MetaDataShort*)@new(96u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 96u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    internal static unsafe MetaDataBase* Clone(MetaDataString* source) {
        MetaDataString* copy;
        MetaDataString* memory = (MetaDataString*)@new(128u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 128u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    internal static unsafe MetaDataBase* Clone(MetaDataUInt* source) {
        MetaDataUInt* copy;
        MetaDataUInt* memory = (MetaDataUInt*)@new(104u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 104u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    internal static unsafe MetaDataBase* Clone(MetaDataUShort* source) {
        MetaDataUShort* copy;
        MetaDataUShort* memory = (MetaDataUShort*)@new(96u);
        bool constructed = false;
        try {
            copy = memory != null ? Construct(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)memory, 96u);
            }
        }
        CopyTo(source, copy);
        return (MetaDataBase*)copy;
    }
    internal static unsafe std.ez* End(std.dm* vector, std.ez* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.ez* Begin(std.dm* vector, std.ez* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    /// <summary>
    /// The base-type visit stores the new DTO in the visitor's handle first and then fills the
    /// stored object in place. The typed overloads below fill first and store afterwards; both
    /// orders end with a filled DTO in the handle.
    /// </summary>
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataBase* element) {
        MetaDataToDTO* result;
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO();
        result = (MetaDataToDTO*)((nint)visitor + 4);
        Reset((msclr.fa*)result, dto);
        FillBaseDto(visitor, element, GetTarget((fb*)result));
    }
    /// <summary>
    /// The bool visit maps the no-value flag at offset 73 to a null Data, so an unset value never
    /// reaches the DTO as false.
    /// </summary>
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataBool* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataBoolDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataBoolDTO();
        FillBaseDto(visitor, (MetaDataBase*)element, (Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO)dto);
        System.Nullable<bool> value;
        if (*(byte*)((nint)element + 73) != 0) {
            System.Nullable<bool> empty;
            empty = default(System.Nullable<bool>);
            dto.Data = empty;
        } else {
            // Only reached when the flag is clear; the value at offset 72 is read through
            // GetOptionalValue.
            value = GetOptionalValue((du*)((nint)element + 72));
            dto.Data = value;
        }
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    /// <summary>
    /// Radio, combo and autocomplete are filled through the single-choice filler, which matches
    /// their extra word at offset 84. Toggle and check use the plain choice filler.
    /// </summary>
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataChoiceRadio* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceRadioDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceRadioDTO();
        FillSingleChoiceDto(visitor, (MetaDataSingleChoice*)element, dto);
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataChoiceCombo* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceComboDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceComboDTO();
        FillSingleChoiceDto(visitor, (MetaDataSingleChoice*)element, dto);
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataChoiceAutoComplete* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceAutoCompleteDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceAutoCompleteDTO();
        FillSingleChoiceDto(visitor, (MetaDataSingleChoice*)element, dto);
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataChoiceToggle* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceToggleDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceToggleDTO();
        FillChoiceDto(visitor, (MetaDataChoice*)element, (Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceDTO)dto);
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataChoiceCheck* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceCheckDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceCheckDTO();
        FillChoiceDto(visitor, (MetaDataChoice*)element, (Sellaza.Welletro.Valnerel.DataContracts.MetaDataChoiceDTO)dto);
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    /// <summary>
    /// File download and upload share FillFileDto; only the DTO type differs.
    /// </summary>
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataFileDownload* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileDownloadDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileDownloadDTO();
        FillFileDto(visitor, (MetaDataFile*)element, (Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileDTO)dto);
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataFileUpload* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileUploadDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileUploadDTO();
        FillFileDto(visitor, (MetaDataFile*)element, (Sellaza.Welletro.Valnerel.DataContracts.MetaDataFileDTO)dto);
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    internal static unsafe void MetaDataToDtoVisit(MetaDataToDTO* visitor, MetaDataImage* element) {
        Sellaza.Welletro.Valnerel.DataContracts.MetaDataImageDTO dto = new Sellaza.Welletro.Valnerel.DataContracts.MetaDataImageDTO();
        FillBaseDto(visitor, (MetaDataBase*)element, (Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO)dto);
        // The image reference is the 16-byte native GUID at offset 72, converted with ToGuid.
        System.Guid imageFile = ToGuid((_GUID*)((nint)element + 72));
        dto.ImageFile = imageFile;
        Reset((msclr.fa*)((nint)visitor + 4), dto);
    }
    /// <summary>
    /// Same GCHandle round trip as the other GetTarget overloads, cast to the metadata DTO base
    /// type.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO GetTarget(fb* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO)gcHandle.Target;
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(fb* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }
    /// <summary>
    /// Same replace-and-dispose rule as the other Reset overloads, applied to the metadata DTO
    /// slot.
    /// </summary>
    internal static unsafe void Reset(msclr.fa* pointer, Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO _new_ptr) {
        if ((object)GetTarget((fb*)pointer) != (object)_new_ptr) {
            int hasTarget;
            if ((object)GetTarget((fb*)pointer) == null) {
                hasTarget = 0;
            } else {
                hasTarget = 1;
            }
            if ((byte)hasTarget != 0) {
                System.IDisposable disposable = (object)GetTarget((fb*)pointer) as System.IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            SetTarget((fb*)pointer, _new_ptr);
        }
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe fb* SetTarget(fb* handle, Sellaza.Welletro.Valnerel.DataContracts.MetaDataBaseDTO t) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Target = (object)t;
        return handle;
    }
    /// <summary>
    /// Only the list at offset 24 is cleared here; the base protocol part is not touched.
    /// </summary>
    internal static unsafe void Destroy(PartnerProtocol* protocol) {
        Clear((std.bm*)((nint)protocol + 24));
    }
    internal static unsafe std.fc* End(std.ck* vector, std.fc* iterator) {
        *(int*)iterator = *(int*)((nint)vector + 4);
        return iterator;
    }
    internal static unsafe std.fc* Begin(std.ck* vector, std.fc* iterator) {
        *(int*)iterator = *(int*)vector;
        return iterator;
    }
    internal static unsafe void Destroy(std.ck* vector) {
        Tidy(vector);
    }
    /// <summary>
    /// Another list of 4-byte entries reached through the word at offset 4. For example, 8 bytes of
    /// used span give a Count of 2.
    /// </summary>
    internal static unsafe void Add(cd* list, Definitions.AuthMode.Values* item) {
        PushBack((std.ck*)*(int*)((nint)list + 4), item);
    }
    internal static unsafe int Count(cd* list) {
        std.ck* items = (std.ck*)*(int*)((nint)list + 4);
        return *(int*)((nint)items + 4) - *(int*)items >> 2;
    }
    internal static unsafe void Clear(cd* list) {
        std.ck* items = (std.ck*)*(int*)((nint)list + 4);
        *(int*)((nint)items + 4) = *(int*)items;
    }
    /// <summary>
    /// Frees the 4-byte-element block and zeroes its three words, like the other 4-byte Tidy
    /// overloads.
    /// </summary>
    internal static unsafe void Tidy(std.ck* vector) {
        uint first = (uint)(*(int*)vector);
        if (first != 0u) {
            Deallocate((void*)first, (uint)((int)((uint)(*(int*)((nint)vector + 8)) - first) >> 2), 4u);
            *(int*)vector = 0;
            *(int*)((nint)vector + 4) = 0;
            *(int*)((nint)vector + 8) = 0;
        }
    }
    /// <summary>
    /// Copies the values as raw bytes and returns _Dest plus the byte span; two 4-byte values
    /// return _Dest + 8.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values* CopyRange(Definitions.AuthMode.Values* _First, Definitions.AuthMode.Values* _Last, Definitions.AuthMode.Values* _Dest) {
        uint size = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, size);
        return (Definitions.AuthMode.Values*)((int)size + (nint)_Dest);
    }
    /// <summary>
    /// Used when cleanup after a load failure itself throws. Both the original and the cleanup
    /// exception are kept in the thrown exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException) {
        throw new DomainUnload2.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }
    /// <summary>
    /// Initialize throws through the two-argument overload, with the current stage message and the
    /// original exception.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage) {
        throw new DomainUnload2.ModuleLoadException(errorMessage);
    }
    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException) {
        throw new DomainUnload2.ModuleLoadException(errorMessage, innerException);
    }
    /// <summary>
    /// Adds the handler to the module uninitializer's list; InitializeUninitializer registers
    /// DomainUnload this way.
    /// </summary>
    internal static void RegisterModuleUninitializer(System.EventHandler handler) {
        DomainUnload2.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }
    /// <summary>
    /// Identical field-by-field conversion to ToGuid, kept under a separate security attribute.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Guid FromNativeGuid(_GUID* guid) {
        System.Guid result = new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
        return result;
    }
    /// <summary>
    /// Reports true only when the recorded native entry reason is above 1; reasons 0 and 1 report
    /// false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code() {
        int safe;
        if (__scrt_native_dllmain_reason > 1u) {
            safe = 1;
        } else {
            safe = 0;
        }
        return safe != 0;
    }
    /// <summary>
    /// Keeps a boxed int.MaxValue alive and returns 0. The cookie argument is ignored.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe int KeepAliveCallback(void* cookie) {
        System.GC.KeepAlive((object)int.MaxValue);
        return 0;
    }
    /// <summary>
    /// True when a per-process part exists but is not initialized, or when a native part exists, is
    /// not initialized and the native startup state is still uninitialized. &amp;&amp; binds
    /// tighter than ||, so the two conditions are checked independently.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsInitialization() {
        int needed;
        if (HasPerProcess() && !InitializedPerProcess || HasNative() && !InitializedNative && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized) {
            needed = 1;
        } else {
            needed = 0;
        }
        return (byte)needed != 0;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool GetIsDefaultDomain() {
        return IsDefaultDomain;
    }
    /// <summary>
    /// These Reset methods put the loader state back to its idle values: counts to 0, flags to
    /// false and every progress field to NotStarted.
    /// </summary>
    internal static void ResetUnloadRequestCount() {
        UnloadRequestCount = 0;
    }
    internal static void ResetUnloadCallbackFlag() {
        UnloadCallbackFlag = 0;
    }
    internal static void ResetIsModuleLoaded() {
        IsModuleLoaded = false;
    }
    internal static void ResetInitProgress() {
        InitProgress = DomainUnload2.Progress.NotStarted;
    }
    internal static void ResetExitProgress() {
        ExitProgress = DomainUnload2.Progress.NotStarted;
    }
    internal static void ResetLoadProgress() {
        LoadProgress = DomainUnload2.Progress.NotStarted;
    }
    internal static void ResetUnloadProgress() {
        UnloadProgress = DomainUnload2.Progress.NotStarted;
    }
    /// <summary>
    /// The support's message handle is set before the work starts. If that work throws, the
    /// ModuleLoadException raised by Initialize carries the message for this stage.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe void InitializeDefaultAppDomain(DomainUnload2.LanguageSupport* support) {
        SetTarget((ff*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultAppDomainCore();
    }
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void InitializeUninitializer(DomainUnload2.LanguageSupport* support) {
        SetTarget((ff*)support, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(DomainUnload));
    }
    /// <summary>
    /// Runs the per-domain exit callbacks.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void UninitializeAppDomain() {
        _app_exit_callback();
    }
    /// <summary>
    /// Runs the process exit callbacks and clears the initialization flags. _cexit runs only if the
    /// native CRT was initialized. Resetting the startup state to uninitialized lets
    /// NeedsInitialization report true again. It always returns 0.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe int UninitializeDefaultDomainCallback(void* cookie) {
        _exit_callback();
        InitializedPerProcess = false;
        if (NativeCrtInitialized) {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            NativeCrtInitialized = false;
        }
        InitializedNative = false;
        return 0;
    }
    /// <summary>
    /// Tears down on an unload event, at most once. The Exchange lets only the first caller that
    /// finds the flag at 0 proceed. The call whose decrement brings AllDomainsCount to 0 also tears
    /// down the default domain. For example, with two domains the first unload leaves 1 and the
    /// second reaches 0.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void DomainUnload(object sender, System.EventArgs e) {
        // Nothing happens while UnloadRequestCount is 0, and a second event after the flag is set
        // returns at once.
        if (UnloadRequestCount != 0 && System.Threading.Interlocked.Exchange(ref UnloadCallbackFlag, 1) == 0) {
            bool last = System.Threading.Interlocked.Decrement(ref AllDomainsCount) == 0;
            UninitializeAppDomain();
            if (last) {
                UninitializeDefaultDomain();
            }
        }
    }
    /// <summary>
    /// Undoes the AllDomainsCount increment after a failed load, using the same last-domain rule as
    /// DomainUnload. An exception thrown during this cleanup is rethrown together with the original
    /// through ThrowNestedModuleLoadException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Cleanup(DomainUnload2.LanguageSupport* support, System.Exception innerException) {
        try {
            bool last = System.Threading.Interlocked.Decrement(ref AllDomainsCount) == 0;
            UninitializeAppDomain();
            if (last) {
                UninitializeDefaultDomain();
            }
        } catch (System.Exception nestedException) {
            ThrowNestedModuleLoadException(innerException, nestedException);
        }
    }
    /// <summary>
    /// Stores a new GCHandle with a null target at the support's first word, where later SetTarget
    /// calls put the stage message. Destroy frees it.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static unsafe DomainUnload2.LanguageSupport* Construct(DomainUnload2.LanguageSupport* support) {
        AllocHandle((ff*)support);
        return support;
    }
    [System.Security.SecurityCritical]
    internal static unsafe void Destroy(DomainUnload2.LanguageSupport* support) {
        FreeHandle((ff*)support);
    }
    /// <summary>
    /// Runs module initialization and turns any failure into a ModuleLoadException carrying the
    /// last stage message. The domain count is undone only if it was actually incremented.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Initialize(DomainUnload2.LanguageSupport* support) {
        bool incremented = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            SetTarget((ff*)support, "The C++ module failed to load.\n");
            // The increment is in the finally block of an empty try inside a constrained region.
            // It and the incremented flag are therefore set together, without being split by an
            // asynchronous interruption.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref AllDomainsCount);
                incremented = true;
            }
            // Stages inside InitializeCore replace the message, as InitializeDefaultAppDomain and
            // InitializeUninitializer do, so the catch reports the stage that failed.
            InitializeCore(support);
        } catch (System.Exception exception) {
            // If the failure came before the increment, there is nothing to decrement and Cleanup
            // is skipped.
            if (incremented) {
                Cleanup(support, exception);
            }
            ThrowModuleLoadException(GetTarget((ff*)support), exception);
        }
    }
    /// <summary>
    /// Reads back the stage message string held by the support's GCHandle.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe string GetTarget(ff* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (string)gcHandle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe ff* SetTarget(ff* handle, string t) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Target = (object)t;
        return handle;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeHandle(ff* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }
    /// <summary>
    /// GCHandle.Alloc with null makes a handle with no target yet. Its address is stored as a
    /// 32-bit word, the same form GetTarget and SetTarget read.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static unsafe ff* AllocHandle(ff* handle) {
        System.IntPtr pointer = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)handle = (int)pointer.ToPointer();
        return handle;
    }
    /// <summary>
    /// Returns the boxed GCHandle rebuilt from NativeStateHandle, or null when no state has been
    /// stored.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe System.ValueType GetNativeStateHandle() {
        if (NativeStateHandle != null) {
            nint pointer = new System.IntPtr(NativeStateHandle);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(pointer);
        }
        return null;
    }
    /// <summary>
    /// The handle field is cleared before StoreNativeState stores the new value.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void SetNativeState(object value) {
        NativeStateHandle = null;
        StoreNativeState(value);
    }
    /// <summary>
    /// True when GetNativeState returns a non-null object.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasNativeState() {
        int present;
        if (GetNativeState() == null) {
            present = 0;
        } else {
            present = 1;
        }
        return (byte)present != 0;
    }
    /// <summary>
    /// The first AddRef with no native state creates a new state object and starts the count at 0,
    /// so the count is 1 after the call. For example, two AddRef calls give 2, and two RemoveRef
    /// calls bring it back to 0 and release the state.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void AddRef() {
        if (!HasNativeState()) {
            SetNativeState(new object());
            AppDomainInitDepth = 0;
        }
        AppDomainInitDepth = AppDomainInitDepth + 1;
    }
    /// <summary>
    /// Releases the native state when the count reaches 0, so each AddRef needs exactly one
    /// RemoveRef.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void RemoveRef() {
        AppDomainInitDepth = AppDomainInitDepth - 1;
        if (AppDomainInitDepth == 0) {
            ReleaseNativeState();
        }
    }
    /// <summary>
    /// Always adds a reference, then reports whether native state exists afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryAddRef() {
        AddRef();
        return HasNativeState();
    }
    /// <summary>
    /// Release is the counterpart of TryAddRef and drops one reference.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void Release() {
        RemoveRef();
    }
    /// <summary>
    /// Sets up the exit list for the module: 128 bytes from AllocHGlobal hold 32 entries of 4
    /// bytes. The list starts empty with begin equal to end. It returns 1 only when TryAddRef
    /// reports native state, and 0 otherwise, with the list untouched.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe int _initatexit_m() {
        bool expected = true;
        int result = 0;
        if (TryAddRef() == expected) {
            System.IntPtr table = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            // Only the encoded form of the table address is stored, so it must go through
            // DecodePointer before being used as an address.
            __onexitbegin_m = (delegate*<void>*)EncodePointer(table.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Same setup for the per-domain exit list, but it returns 1 even when TryAddRef fails and the
    /// list is left uninitialized.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        bool expected = true;
        if (TryAddRef() == expected) {
            System.IntPtr table = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(table.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }
    /// <summary>
    /// The module is found through a type defined in it, so the handle refers to this assembly's
    /// module.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() {
        return typeof(DomainUnload2.ThisModule).Module.ModuleHandle;
    }
    /// <summary>
    /// Treats the argument's value as a metadata token, resolves it to a method in this module and
    /// returns that method's native function pointer.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodToken(delegate*<void*> methodToken) {
        System.IntPtr functionPointer;
        System.RuntimeMethodHandle methodHandle;
        System.ModuleHandle moduleHandle = GetThisModuleHandle();
        methodHandle = moduleHandle.ResolveMethodHandle(methodToken);
        functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
