/*
 * Moves data between native contract structs and managed DTO objects, and reads or writes the raw
 * memory layout of native containers on a 32-bit layout. The Convert methods create a new DTO and
 * store it in the handle slot at offset 4 of the converter. The Copy…ToDto methods instead fetch
 * an existing DTO through the GCHandle stored at offset 8 of the converter, then fill it with a
 * per-contract field helper. DTOs are held in native memory as GCHandle values truncated to 32-bit
 * ints, so the handle helpers assume 4-byte pointers. The remaining members work on pointer-sized
 * words: vectors with first, last and end at offsets 0, 4 and 8; bucket lists with a head pointer
 * and a count; arrays of 16-byte GUIDs; a long followed by a flag byte; and byte strings with size
 * at offset 16 and capacity at offset 20.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using Sellaza.Welletro.Valnerel.InternalContracts;
using msclr;
using msclr.interop.details;
using std;

#pragma warning disable

internal partial class Module1
{
    internal static unsafe void ConvertBriritorOfxContract(Converter.ContractToDTO* converter, BriritorOfxContract* contract)
    {
        var dto = new BriritorOfxContractDTO();
        AssignContractPointer((DtoHandle*)((byte*)converter + 4), dto);
    }

    /// <summary>
    /// A null contract leaves the slot at offset 4 untouched. Otherwise a fresh DTO is filled first
    /// and only then placed in the slot. AssignContractPointer disposes the DTO previously held
    /// there, if it is a different object and implements IDisposable.
    /// </summary>
    internal static unsafe void ConvertYellowBillContract(Converter.ContractToDTO* converter, YellowBillContract* contract)
    {
        if (contract != null)
        {
            var dto = new YellowBillContractDTO();
            CopyYellowBillContractFields(converter, contract, dto);
            AssignContractPointer((DtoHandle*)((byte*)converter + 4), dto);
        }
    }

    /// <summary>
    /// Fills a DTO that already exists instead of creating one, and does nothing when the contract
    /// is null. The converter is reinterpreted as ContractToDTO so that the field helpers can be
    /// shared with the Convert path. Every Copy…ToDto method below follows this same shape.
    /// </summary>
    internal static unsafe void CopyAlvierContractToDto(Converter.CopyContractToDTO* converter, AlvierContract* contract)
    {
        if (contract != null)
        {
            // The DTO comes from the GCHandle at converter offset 8. The cast throws
            // InvalidCastException if that handle's target is a different DTO type. A null target
            // passes through as null.
            var dto = (AlvierContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyAlvierContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyEvvizaNetContractToDto(Converter.CopyContractToDTO* converter, EvvizaNetContract* contract)
    {
        if (contract != null)
        {
            var dto = (EvvizaNetContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyEvvizaNetContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyMiroTroBankingSoftCertContractToDto(Converter.CopyContractToDTO* converter, MiroTroBankingSoftCertContract* contract)
    {
        if (contract != null)
        {
            var dto = (MiroTroBankingSoftCertContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            // This field helper is also called by the two neighbouring variants, which pass their
            // own contract pointer types.
            CopyMiroTroBankingContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyMiroTroBankingEMatrixContractToDto(Converter.CopyContractToDTO* converter, MiroTroBankingEMatrixContract* contract)
    {
        if (contract != null)
        {
            var dto = (MiroTroBankingEMatrixContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyMiroTroBankingContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyMiroTroBankingHwTokenContractToDto(Converter.CopyContractToDTO* converter, MiroTroBankingHwTokenContract* contract)
    {
    }

    internal static unsafe void CopyMiroTroBankingStandardContractToDto(Converter.CopyContractToDTO* converter, MiroTroBankingStandardContract* contract)
    {
        if (contract != null)
        {
            var dto = (MiroTroBankingStandardContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyMiroTroBankingContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyCyberIbisContractToDto(Converter.CopyContractToDTO* converter, CyberIbisContract* contract)
    {
        if (contract != null)
        {
            var dto = (CyberIbisContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyCyberIbisContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyDataLinkContractToDto(Converter.CopyContractToDTO* converter, DataLinkContract* contract)
    {
        if (contract != null)
        {
            var dto = (DataLinkContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyDataLinkContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyDirectNetContractToDto(Converter.CopyContractToDTO* converter, DirectNetContract* contract)
    {
        if (contract != null)
        {
            var dto = (DirectNetContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyDirectNetContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyEbicsStandardContractToDto(Converter.CopyContractToDTO* converter, EbicsStandardContract* contract)
    {
        if (contract != null)
        {
            var dto = (EbicsStandardContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            // This field helper is shared with the certificate variant below.
            CopyEbicsContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyEbicsCertificateContractToDto(Converter.CopyContractToDTO* converter, EbicsCertificateContract* contract)
    {
        if (contract != null)
        {
            var dto = (EbicsCertificateContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyEbicsContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyEFinanceContractToDto(Converter.CopyContractToDTO* converter, EFinanceContract* contract)
    {
        if (contract != null)
        {
            var dto = (EFinanceContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyEFinanceContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyFinnovaStandardContractToDto(Converter.CopyContractToDTO* converter, FinnovaStandardContract* contract)
    {
        if (contract != null)
        {
            var dto = (FinnovaStandardContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            // This field helper is shared with the soft-cert variant below.
            CopyFinnovaContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyFinnovaSoftCertContractToDto(Converter.CopyContractToDTO* converter, FinnovaSoftCertContract* contract)
    {
        if (contract != null)
        {
            var dto = (FinnovaSoftCertContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyFinnovaContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyAlsariaContractToDto(Converter.CopyContractToDTO* converter, AlsariaContract* contract)
    {
        if (contract != null)
        {
            var dto = (AlsariaContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyAlsariaContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyInterSysContractToDto(Converter.CopyContractToDTO* converter, InterSysContract* contract)
    {
        if (contract != null)
        {
            var dto = (InterSysContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyInterSysContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyMbsipContractToDto(Converter.CopyContractToDTO* converter, MbsipContract* contract)
    {
        if (contract != null)
        {
            var dto = (MbsipContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyMbsipContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyQuickLinkContractToDto(Converter.CopyContractToDTO* converter, QuickLinkContract* contract)
    {
        if (contract != null)
        {
            var dto = (QuickLinkContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyQuickLinkContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyTorlevexContractToDto(Converter.CopyContractToDTO* converter, TORLEVEXContract* contract)
    {
        if (contract != null)
        {
            var dto = (TORLEVEXContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyTorlevexContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyOnbaContractToDto(Converter.CopyContractToDTO* converter, OnbaContract* contract)
    {
        if (contract != null)
        {
            var dto = (OnbaContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyOnbaContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyPayNetContractToDto(Converter.CopyContractToDTO* converter, PayNetContract* contract)
    {
        if (contract != null)
        {
            var dto = (PayNetContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyPayNetContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopySbs5ContractToDto(Converter.CopyContractToDTO* converter, Sbs5Contract* contract)
    {
        if (contract != null)
        {
            var dto = (Sbs5ContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopySbs5ContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopySobacoContractToDto(Converter.CopyContractToDTO* converter, SobacoContract* contract)
    {
        if (contract != null)
        {
            var dto = (SobacoContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopySobacoContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    internal static unsafe void CopyBriritorOfxContractToDto(Converter.CopyContractToDTO* converter, BriritorOfxContract* contract)
    {
    }

    internal static unsafe void CopyYellowBillContractToDto(Converter.CopyContractToDTO* converter, YellowBillContract* contract)
    {
        if (contract != null)
        {
            var dto = (YellowBillContractDTO)GetContractFromHandle((ContractSource*)((byte*)converter + 8));
            CopyYellowBillContractFields((Converter.ContractToDTO*)converter, contract, dto);
        }
    }

    /// <summary>
    /// Hands ownership of the block to the caller. The slot is zeroed after the address is read, so
    /// the handle no longer refers to the block and freeing it becomes the caller's job.
    /// </summary>
    internal static unsafe sbyte* ReleaseRawPointer(RawPointerHandle* self)
    {
        var pointer = *(int*)self;
        *(int*)self = 0;
        return (sbyte*)pointer;
    }

    internal static unsafe sbyte* GetRawPointer(RawPointerHandle* self)
    {
        return (sbyte*)*(int*)self;
    }

    /// <summary>
    /// Frees the block but leaves its address in the slot. A later GetRawPointer or a second free
    /// therefore still sees the old address.
    /// </summary>
    internal static unsafe void FreeRawPointer(RawPointerHandle* self)
    {
        FreeMemory((void*)*(int*)self);
    }

    /// <summary>
    /// Allocate's result is truncated to 32 bits and stored. Any pointer already in the slot is
    /// overwritten without being freed.
    /// </summary>
    internal static unsafe RawPointerHandle* AllocateRawPointer(RawPointerHandle* self, uint _size)
    {
        *(int*)self = (int)Allocate(_size);
        return self;
    }

    internal static unsafe char* GetRawCharPointer(RawCharPointerHandle* self)
    {
        return (char*)*(int*)self;
    }

    internal static unsafe void FreeRawCharPointer(RawCharPointerHandle* self)
    {
        FreeMemory((void*)*(int*)self);
    }

    /// <summary>
    /// _size counts 2-byte characters, so the byte count is _size doubled. For example, 10
    /// characters request 20 bytes.
    /// </summary>
    internal static unsafe RawCharPointerHandle* AllocateRawCharPointer(RawCharPointerHandle* self, uint _size)
    {
        uint byteCount;
        // Above 2147483647 the shift would overflow 32 bits. In that case the request is clamped
        // to 4294967295 bytes rather than wrapping to a small value.
        if (_size <= 2147483647u)
        {
            byteCount = _size << 1;
        }
        else
        {
            byteCount = 4294967295u;
        }

        *(int*)self = (int)Allocate(byteCount);
        return self;
    }

    internal static unsafe ContractBaseDTO GetContract(DtoHandle* self)
    {
        return GetContractFromHandle((ContractSource*)self);
    }

    internal static unsafe DtoHandle* AssignContract(DtoHandle* self, ContractBaseDTO _right)
    {
        AssignContractPointer(self, _right);
        return self;
    }

    /// <summary>
    /// Allocates a normal GCHandle, which keeps the DTO reachable until FreeContractHandle runs. A
    /// handle already in the slot is overwritten without being freed.
    /// </summary>
    internal static unsafe DtoHandle* AllocateContractHandle(DtoHandle* self, ContractBaseDTO _ptr)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIteratorsEqual(ProtocolIterator* self, ProtocolIterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    internal static unsafe ProtocolIterator* AdvanceIterator(ProtocolIterator* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }

    internal static unsafe PartnerProtocol** DereferenceIterator(ProtocolIterator* self)
    {
        return (PartnerProtocol**)*(int*)self;
    }

    /// <summary>
    /// The collection does not hold the vector inline. It keeps a pointer to the vector at its
    /// offset 4.
    /// </summary>
    internal static unsafe void AppendProtocol(ProtocolCollection* self, PartnerProtocol** item)
    {
        PushBackProtocol((ProtocolVector*)*(int*)((byte*)self + 4), item);
    }

    internal static unsafe int GetProtocolCount(ProtocolCollection* self)
    {
        ProtocolVector* vector = (ProtocolVector*)*(int*)((byte*)self + 4);
        // The byte distance from first to last is shifted right by 2 to give a pointer count. For
        // example, first 0x1000 and last 0x100C give 12 bytes, which is 3 elements.
        return *(int*)((byte*)vector + 4) - *(int*)vector >> 2;
    }

    /// <summary>
    /// Empties the collection by moving last back to first. The buffer and its capacity stay
    /// allocated, and the protocols the elements point to are not released.
    /// </summary>
    internal static unsafe void ClearProtocols(ProtocolCollection* self)
    {
        ProtocolVector* vector = (ProtocolVector*)*(int*)((byte*)self + 4);
        *(int*)((byte*)vector + 4) = *(int*)vector;
    }

    /// <summary>
    /// The end iterator is the vector's last word, which marks one past the final element in use.
    /// </summary>
    internal static unsafe ProtocolConstIterator* GetEndIterator(ProtocolVector* self, ProtocolConstIterator* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    internal static unsafe ProtocolConstIterator* GetBeginIterator(ProtocolVector* self, ProtocolConstIterator* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe void ResetVector(ProtocolVector* self)
    {
        ReleaseVector(self);
    }

    /// <summary>
    /// Sets first, last and end to zero, giving an empty vector with no buffer. It must run before
    /// anything reads the vector or calls ReleaseVector on it.
    /// </summary>
    internal static unsafe ProtocolVector* InitVector(ProtocolVector* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreNodesEqual(NodeIterator* self, NodeIterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    internal static unsafe NodeIterator* ClearNode(NodeIterator* self)
    {
        ReleaseNodes((NodeAllocator*)self);
        return self;
    }

    /// <summary>
    /// A node's payload starts 16 bytes past the node address. GetNodeListValue and GetNodeStorage
    /// use the same offset.
    /// </summary>
    internal static unsafe PairTarget* GetNodeValue(NodeIterator* self)
    {
        return (PairTarget*)(*(int*)self + 16);
    }

    internal static unsafe NodeList* CopyBucketIterator(PartnerBase* self, NodeList* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe BucketContainer* AssignBucketContainer(BucketContainer* self, BucketContainer* _Right)
    {
        AssignBucketVector((PartnerBase*)self, (PartnerBase*)_Right);
        return self;
    }

    /// <summary>
    /// Both words are zeroed first. The head word then receives the sentinel node from
    /// AllocateHeadNode, while the count at offset 4 stays 0.
    /// </summary>
    internal static unsafe BucketContainer* InitBucketContainer(BucketContainer* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)AllocateHeadNode((ListNodeStorage*)self);
        return self;
    }

    /// <summary>
    /// The map keeps a pointer to its bucket list at offset 4 and passes that pointer to the
    /// lookup.
    /// </summary>
    internal static unsafe ValnerelString* FindAuthMode(AuthModeMap* self, Definitions.AuthMode.Values* key)
    {
        return FindBucketEntry((PartnerBase*)*(int*)((byte*)self + 4), key);
    }

    internal static unsafe void ReleaseAuthModes(AuthModeMap* self)
    {
        ClearBuckets((PartnerBase*)*(int*)((byte*)self + 4));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreGuidIteratorsEqual(VectorIterator* self, VectorIterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    internal static unsafe GuidIterator* AdvanceGuidIterator(GuidIterator* self)
    {
        *(int*)self = *(int*)self + 16;
        return self;
    }

    internal static unsafe _GUID* GetGuidPointer(GuidIterator* self)
    {
        return (_GUID*)*(int*)self;
    }

    internal static unsafe GuidIterator* ResetGuidIterator(GuidIterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe GuidIterator* GetEndGuidIterator(GuidNode* self, GuidIterator* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    internal static unsafe GuidIterator* GetBeginGuidIterator(GuidNode* self, GuidIterator* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// The self check stops the vector from freeing the very buffer it is about to adopt. Otherwise
    /// it frees its own storage, takes all three of the source's pointers, and zeroes the source so
    /// the moved buffer has a single owner.
    /// </summary>
    internal static unsafe GuidNode* MoveAssignGuidVector(GuidNode* self, GuidNode* _Right)
    {
        if (self != _Right)
        {
            ReleaseVectorStorage(self);
            *(int*)self = *(int*)_Right;
            *(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
            *(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((byte*)_Right + 4) = 0;
            *(int*)((byte*)_Right + 8) = 0;
        }

        return self;
    }

    /// <summary>
    /// Unlike MoveAssignGuidVector, this does not release anything first. Whatever self held is
    /// simply overwritten, so self is expected to be uninitialised.
    /// </summary>
    internal static unsafe GuidNode* MoveConstructGuidVector(GuidNode* self, GuidNode* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasValue(OptionalLong* self)
    {
        return *((byte*)self + 8) != 0;
    }

    /// <summary>
    /// Writes the 8-byte value at offset 0 and clears the flag byte at offset 8.
    /// </summary>
    internal static unsafe OptionalLong* SetLongValue(OptionalLong* self, long value)
    {
        *(long*)self = value;
        *((sbyte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Sets the flag byte to 1 and leaves the stored long as it was.
    /// </summary>
    internal static unsafe OptionalLong* SetNullValue(OptionalLong* self, null_type* dummy)
    {
        *((sbyte*)self + 8) = 1;
        return self;
    }

    /// <summary>
    /// Any characters added by growing the string are filled with 0.
    /// </summary>
    internal static unsafe void ResizeString(ByteStringBuffer* self, uint _Newsize)
    {
        ResizeString(self, _Newsize, (sbyte)0);
    }

    internal static unsafe uint GetStringSize(ByteStringBuffer* self)
    {
        return (uint)*(int*)((byte*)self + 16);
    }

    /// <summary>
    /// Rebuilds the GCHandle from the 32-bit slot and returns its target. A zero slot makes the
    /// IntPtr-to-GCHandle conversion throw InvalidOperationException, so this needs a slot that was
    /// set by SetContractHandle or AllocateContractHandle.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe ContractBaseDTO GetContractFromHandle(ContractSource* self)
    {
        var pointer = new IntPtr(*(int*)self);
        var handle = (GCHandle)pointer;
        return (ContractBaseDTO)handle.Target;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot so the released handle value cannot be reused. The DTO
    /// itself is not disposed here.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeContractHandle(ContractSource* self)
    {
        var pointer = new IntPtr(*(int*)self);
        var handle = (GCHandle)pointer;
        handle.Free();
        *(int*)self = 0;
    }

    internal static unsafe ContractSource* SetContractHandle(ContractSource* self, ContractBaseDTO t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasContract(DtoHandle* self)
    {
        // Returns false only when an allocated handle has a null target. A zero slot throws
        // instead, through GetContractFromHandle.
        return !(GetContractFromHandle((ContractSource*)self) is null);
    }

    internal static unsafe DtoHandle* AssignContractHandle(DtoHandle* self, ContractBaseDTO _right)
    {
        AssignContractPointer(self, _right);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIteratorsIdentical(ProtocolIterator* self, ProtocolIterator* _Right)
    {
        // Two iterators are identical when they hold the same element address.
        return *(int*)self == *(int*)_Right;
    }

    /// <summary>
    /// The container argument is ignored, because an iterator is nothing more than the element
    /// address.
    /// </summary>
    internal static unsafe ProtocolConstIterator* CreateProtocolIterator(ProtocolConstIterator* self, PartnerProtocol** _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    internal static unsafe void DeallocateProtocols(ProtocolAllocator* self, PartnerProtocol** _Ptr, uint _Count)
    {
        // Elements are 4-byte pointers, so the block size is _Count times 4.
        DeallocateArray((void*)_Ptr, _Count, 4u);
    }

    internal static unsafe ProtocolAllocator* CopyAllocator(ProtocolAllocator* self, ProtocolAllocator* other, NilTag A_0)
    {
        return other;
    }

    /// <summary>
    /// The vector's three words are reached through these accessors: base at offset 0, last at
    /// offset 4 and end at offset 8.
    /// </summary>
    internal static unsafe PartnerProtocol*** GetProtocolEndPointer(ProtocolVectorPair* self)
    {
        return (PartnerProtocol***)((byte*)self + 8);
    }

    internal static unsafe PartnerProtocol*** GetProtocolLastPointer(ProtocolVectorPair* self)
    {
        return (PartnerProtocol***)((byte*)self + 4);
    }

    internal static unsafe PartnerProtocol*** GetProtocolLastPointerAlt(ProtocolVectorPair* self)
    {
        return (PartnerProtocol***)((byte*)self + 4);
    }

    internal static unsafe PartnerProtocol*** GetProtocolBasePointer(ProtocolVectorPair* self)
    {
        return (PartnerProtocol***)self;
    }

    internal static unsafe PartnerProtocol*** GetProtocolBasePointerAlt(ProtocolVectorPair* self)
    {
        return (PartnerProtocol***)self;
    }

    internal static unsafe ProtocolVectorStorage* AsVectorBase(ProtocolVectorPair* self)
    {
        return (ProtocolVectorStorage*)self;
    }

    internal static unsafe ProtocolAllocator* AsAllocatorBase(ProtocolVectorPair* self)
    {
        return (ProtocolAllocator*)self;
    }

    internal static unsafe ProtocolAllocator* AsAllocatorBaseAlt(ProtocolVectorPair* self)
    {
        return (ProtocolAllocator*)self;
    }

    internal static unsafe void ReleaseProtocolStorage(ProtocolVectorPair* self)
    {
    }

    internal static unsafe void ReleaseProtocolAllocator(ProtocolVectorPair* self, ProtocolAllocator* _Al)
    {
    }

    internal static unsafe ProtocolVectorPair* InitEmptyProtocolVector(ProtocolVectorPair* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    internal static unsafe void NoOpProtocolRange(ProtocolVector* self, PartnerProtocol** A_0, PartnerProtocol** A_1)
    {
    }

    /// <summary>
    /// Capacity is taken from end minus first, not from last. For example, first 0x2000 and end
    /// 0x2010 free 4 elements of 4 bytes. All three words are then zeroed, so a second call finds
    /// first equal to 0 and does nothing. The objects the elements point to are not released.
    /// </summary>
    internal static unsafe void ReleaseVector(ProtocolVector* self)
    {
        uint first = (uint)*(int*)self;
        if (first != 0u)
        {
            DeallocateArray((void*)first, (uint)((int)((uint)*(int*)((byte*)self + 8) - first) >> 2), 4u);
            *(int*)self = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInVectorRange(ProtocolVector* self, PartnerProtocol** _Ptr)
    {
        // True only when first <= _Ptr < last, compared as unsigned values. Slots between last and
        // end, which are capacity not yet in use, count as outside the range.
        return !((uint)_Ptr >= (uint)*(int*)((byte*)self + 4)) && !((uint)*(int*)self > (uint)_Ptr);
    }

    internal static unsafe void NoOpProtocolErase(ProtocolVector* self, PartnerProtocol** _First, PartnerProtocol** _Last)
    {
    }

    /// <summary>
    /// Makes the vector empty but keeps its buffer, just as ClearProtocols does.
    /// </summary>
    internal static unsafe void ResetVectorEnd(ProtocolVector* self)
    {
        *(int*)((byte*)self + 4) = *(int*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(ProtocolVector* self)
    {
        return *(int*)self == *(int*)((byte*)self + 4);
    }

    internal static unsafe uint GetVectorCount(ProtocolVector* self)
    {
        // Element count is (last - first) / 4. GetVectorCapacity below uses end instead of last.
        return (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 2);
    }

    internal static unsafe ProtocolIterator* GetEndIteratorAt(ProtocolVector* self, ProtocolIterator* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    internal static unsafe ProtocolIterator* GetBeginIteratorAt(ProtocolVector* self, ProtocolIterator* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static unsafe uint GetVectorCapacity(ProtocolVector* self)
    {
        return (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 2);
    }

    internal static unsafe NodeList* ClearNodeList(NodeList* self)
    {
        ReleaseNodes((NodeAllocator*)self);
        return self;
    }

    internal static unsafe PairTarget* GetNodeListValue(NodeList* self)
    {
        return (PairTarget*)(*(int*)self + 16);
    }

    /// <summary>
    /// The list argument is ignored, and only the node address is stored.
    /// </summary>
    internal static unsafe NodeList* InitNodeList(NodeList* self, ListNode* _Pnode, ListBase* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe NodeList* InitNullNodeList(NodeList* self)
    {
        *(int*)self = 0;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreNodeHandlesEqual(NodeIterator* self, NodeIterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe PairTarget* GetNodeStorage(ListNode* _Pnode)
    {
        return (PairTarget*)((byte*)_Pnode + 16);
    }

    internal static unsafe ListNode** GetNodeHandle(ListNodeStorage* self)
    {
        return (ListNode**)self;
    }

    internal static unsafe ListBase* CastToListBase(ListNodeStorage* self)
    {
        return (ListBase*)self;
    }

    internal static unsafe void ReleaseNodeStorage(ListNodeStorage* self)
    {
        // Frees exactly one 36-byte block, namely the node that the head word points to.
        DeallocateArray((void*)*(int*)self, 1u, 36u);
    }

    /// <summary>
    /// The bucket list keeps its head node pointer at offset 0 and its element count at offset 4.
    /// </summary>
    internal static unsafe ListNode** GetBucketArray(PartnerBase* self)
    {
        return (ListNode**)*(int*)self;
    }

    internal static unsafe uint GetBucketSize(PartnerBase* self)
    {
        return (uint)*(int*)((byte*)self + 4);
    }

    /// <summary>
    /// Without the self check, ClearBuckets would empty the source before CopyBuckets read from it.
    /// </summary>
    internal static unsafe PartnerBase* AssignBucketVector(PartnerBase* self, PartnerBase* _Right)
    {
        if (self != _Right)
        {
            ClearBuckets(self);
            var copyTag = new PartnerBase._Copy_tag();
            CopyBuckets(self, _Right, copyTag);
        }

        return self;
    }

    /// <summary>
    /// _Parg is ignored. The result is the same as InitBucketContainer: a zero count and a freshly
    /// allocated head node.
    /// </summary>
    internal static unsafe PartnerBase* InitBucketFromParg(PartnerBase* self, ListNodeArg* _Parg)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)AllocateHeadNode((ListNodeStorage*)self);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreGuidHandlesEqual(VectorIterator* self, VectorIterator* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe VectorIterator* AdvanceGuidHandle(VectorIterator* self)
    {
        *(int*)self = *(int*)self + 16;
        return self;
    }

    internal static unsafe _GUID* GetGuidHandleValue(VectorIterator* self)
    {
        return (_GUID*)*(int*)self;
    }

    internal static unsafe VectorIterator* ResetGuidHandle(VectorIterator* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// The container pointer is ignored, and the iterator stores only the element address.
    /// </summary>
    internal static unsafe GuidIterator* CreateGuidIterator(GuidIterator* self, _GUID* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    internal static unsafe void NoOpAllocatorRelease(VectorPointers* self, AllocatorHandle* _Al)
    {
    }

    internal static unsafe void NoOpGuidRange(GuidNode* self, _GUID* A_0, _GUID* A_1)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInGuidRange(GuidNode* self, _GUID* _Ptr)
    {
        // Uses the same half-open test as IsInVectorRange: first <= _Ptr < last.
        return !((uint)_Ptr >= (uint)*(int*)((byte*)self + 4)) && !((uint)*(int*)self > (uint)_Ptr);
    }

    /// <summary>
    /// Takes the source's three pointers and zeroes the source. Self's old buffer is overwritten
    /// without being freed, so self must not own storage when this is called.
    /// </summary>
    internal static unsafe void MoveAssignGuidStorage(GuidNode* self, GuidNode* _Right)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    /// <summary>
    /// Does the same as MoveAssignGuidStorage. The tag argument is unused.
    /// </summary>
    internal static unsafe void MoveAssignGuidStorageTagged(GuidNode* self, GuidNode* _Right, AllocatorTag2 tag)
    {
        *(int*)self = *(int*)_Right;
        *(int*)((byte*)self + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)self + 8) = *(int*)((byte*)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((byte*)_Right + 4) = 0;
        *(int*)((byte*)_Right + 8) = 0;
    }

    /// <summary>
    /// Compares two byte strings as unsigned bytes over the shorter length. If they match that far,
    /// the shorter string sorts first. For example, "ab" against "abc" gives -1, and "abd" against
    /// "abc" gives 1.
    /// </summary>
    internal static unsafe int CompareByteStrings(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
    {
        uint count;
        if (_Left_size >= _Right_size)
        {
            count = _Right_size;
        }
        else
        {
            count = _Left_size;
        }

        if (count != 0u)
        {
            uint remaining = count;
            sbyte* current = _Right;
            // A result of -1 is the default because the loop only exits on its own when the left
            // byte is smaller than the right one.
            int result = -1;
            byte leftByte = *(byte*)_Left;
            byte rightByte = *(byte*)_Right;
            // The left byte is read at the right cursor plus this offset, so a single pointer
            // walks both buffers in step.
            long offset = _Left - _Right;
            while (leftByte >= rightByte)
            {
                if (leftByte > rightByte)
                {
                    result = 1;
                    break;
                }

                // All common bytes matched, so 0 is returned and the lengths decide the order
                // below.
                if (remaining == 1u)
                {
                    result = 0;
                    break;
                }

                remaining = remaining - 1u;
                current = current + 1;
                leftByte = *((byte*)current + offset);
                rightByte = *(byte*)current;
            }

            // A nonzero byte comparison decides the result on its own. Only equal prefixes, or an
            // empty common length, reach the length checks.
            if (result != 0)
            {
                return result;
            }
        }

        if (_Left_size < _Right_size)
        {
            return -1;
        }
        else
        {
            return _Left_size > _Right_size ? 1 : 0;
        }
    }

    /// <summary>
    /// When capacity is below 16, the characters are stored inline and are copied. Otherwise the
    /// heap pointer is taken over and the source's pointer is zeroed. Size and capacity are then
    /// copied across, and TidyString is applied to the source.
    /// </summary>
    internal static unsafe void MoveStringStorage(ByteStringBuffer* self, ByteStringBuffer* _Right)
    {
        if ((uint)*(int*)((byte*)_Right + 20) < 16u)
        {
            // Copies size plus one byte so that the terminator comes along. For example, a size of
            // 5 copies 6 bytes.
            uint length = (uint)(*(int*)((byte*)_Right + 16) + 1);
            if (length != 0u)
            {
                memmove(self, _Right, length);
            }
        }
        else
        {
            if (self != null)
            {
                *(int*)self = *(int*)_Right;
            }

            *(int*)_Right = 0;
        }

        *(int*)((byte*)self + 16) = *(int*)((byte*)_Right + 16);
        *(int*)((byte*)self + 20) = *(int*)((byte*)_Right + 20);
        TidyString(_Right, false, 0u);
    }

    internal static unsafe PairTarget* ReturnSameNode(PairTarget* _Val)
    {
        return _Val;
    }

    internal static unsafe ListNode* GetFirstNode(NodeAllocator* self)
    {
        return (ListNode*)*(int*)self;
    }

    /// <summary>
    /// Does nothing when the slot already holds the same object by reference. Otherwise the current
    /// DTO is disposed if it implements IDisposable, and the handle is then replaced with one for
    /// _new_ptr, which may be null.
    /// </summary>
    internal static unsafe void AssignContractPointer(DtoHandle* self, ContractBaseDTO _new_ptr)
    {
        if ((object)GetContractFromHandle((ContractSource*)self) != (object)_new_ptr)
        {
            if (GetContractFromHandle((ContractSource*)self) != null)
            {
                var disposable = GetContractFromHandle((ContractSource*)self) as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            ReplaceContractHandle((ContractSource*)self, _new_ptr);
        }
    }

    internal static unsafe ProtocolVectorStorage* AsVectorBaseAlt(ProtocolVectorPairAlt* self)
    {
        return (ProtocolVectorStorage*)self;
    }

    internal static unsafe ProtocolAllocator* AsAllocatorBaseAlt2(ProtocolVectorPairAlt* self)
    {
        return (ProtocolAllocator*)self;
    }

    internal static unsafe ProtocolAllocator* AsAllocatorBaseAlt3(ProtocolVectorPairAlt* self)
    {
        return (ProtocolAllocator*)self;
    }

    internal static unsafe void NoOpIteratorRelease(ProtocolIterator* self, ProtocolIterator* A_0)
    {
    }

    internal static unsafe ProtocolIterator* CreateProtocolIteratorAlt(ProtocolIterator* self, PartnerProtocol** _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    internal static unsafe AllocatorAlt* AssignAllocator(AllocatorAlt* self, AllocatorAlt* _Al)
    {
        return self;
    }

    internal static unsafe PartnerProtocol** AllocateProtocols(ProtocolAllocator* self, uint _Count)
    {
        // Requests _Count elements of 4 bytes each, passing true as the third argument to
        // AllocateArray.
        return (PartnerProtocol**)AllocateArray(_Count, 4u, true);
    }

    internal static unsafe PartnerProtocol*** GetProtocolEndPointerAlt(ProtocolVectorPair* self)
    {
        return (PartnerProtocol***)((byte*)self + 8);
    }

    internal static unsafe ProtocolVectorStorage* AsVectorBaseAlt2(ProtocolVectorPair* self)
    {
        return (ProtocolVectorStorage*)self;
    }

    /// <summary>
    /// Grows capacity by half of its current value, but never to less than _Count. For example,
    /// capacity 8 with a request of 10 gives 12, and a request of 20 gives 20. A capacity of 0
    /// always yields _Count.
    /// </summary>
    internal static unsafe uint GetGrowCapacity(ProtocolVector* self, uint _Count)
    {
        uint grown;
        uint capacity = (uint)(*(int*)((byte*)self + 8) - *(int*)self >> 2);
        uint half = capacity >> 1;
        // If capacity plus half would go past the maximum element count, grown becomes 0 so that
        // the requested _Count is chosen instead.
        if (1073741823u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }

        uint result;
        if (grown >= _Count)
        {
            result = grown;
        }
        else
        {
            result = _Count;
        }

        grown = result;
        return grown;
    }

    internal static unsafe uint GetMaxVectorSize(ProtocolVector* self)
    {
        // 1073741823 is the largest count of 4-byte elements whose byte size still fits in 32
        // bits.
        return 1073741823u;
    }

    internal static unsafe uint GetFreeCapacity(ProtocolVector* self)
    {
        // Free slots are the gap from last to end, in 4-byte elements, which is the number of
        // appends possible before growth is needed.
        return (uint)(*(int*)((byte*)self + 8) - *(int*)((byte*)self + 4) >> 2);
    }
}
