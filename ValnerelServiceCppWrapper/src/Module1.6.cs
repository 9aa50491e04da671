/*
 * Native helper routines for a managed wrapper over 32-bit native objects. Every pointer is kept
 * as a 4-byte int, and elements are 4 bytes wide. The routines clone metadata objects, set and
 * read one flag byte inside small records, and walk pointer iterators over vectors laid out as
 * first, last and end words at offsets 0, 4 and 8. They also grow and release an auth-mode vector
 * and fill metadata DTOs that live behind a GCHandle stored in a 4-byte slot. That slot is shared
 * state: StoreDtoInSlot or AllocateDtoHandle must place a handle in it before GetDtoFromSlot,
 * ReplaceDto or SetSlotTarget read it, because those turn the stored int back into a GCHandle.
 */
using Sellaza.Welletro.Valnerel.DataContracts;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal static partial class Module1
{
    internal static unsafe MetaDataBase* CloneMetaDataInt(MetaDataInt* self)
    {
        MetaDataInt* clone;
        MetaDataInt* memory = (MetaDataInt*)((void*)@new(104u));
        // Set only after the constructor call returns. If cnx throws, the flag stays false and the
        // finally block frees the block with the same 104-byte size given to @new, so the memory
        // is not lost.
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                clone = Module1.cnx(memory);
                constructed = true;
            }
            else
            {
                clone = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(memory, 104u);
            }
        }
        // Runs after the try/finally, so an exception thrown here is outside the cleanup and the
        // finished clone is not freed by this method.
        Module1.cvg(self, clone);
        return (MetaDataBase*)clone;
    }

    /// <summary>
    /// Same allocate, construct and copy pattern as CloneMetaDataInt, with a 96-byte block, cob as
    /// constructor and cvk for the copy.
    /// </summary>
    internal static unsafe MetaDataBase* CloneMetaDataShort(MetaDataShort* self)
    {
        MetaDataShort* clone;
        MetaDataShort* memory = (MetaDataShort*)((void*)@new(96u));
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                clone = Module1.cob(memory);
                constructed = true;
            }
            else
            {
                clone = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(memory, 96u);
            }
        }
        Module1.cvk(self, clone);
        return (MetaDataBase*)clone;
    }

    /// <summary>
    /// Same pattern with a 128-byte block, cof as constructor and cvo for the copy.
    /// </summary>
    internal static unsafe MetaDataBase* CloneMetaDataString(MetaDataString* self)
    {
        MetaDataString* clone;
        MetaDataString* memory = (MetaDataString*)((void*)@new(128u));
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                clone = Module1.cof(memory);
                constructed = true;
            }
            else
            {
                clone = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(memory, 128u);
            }
        }
        Module1.cvo(self, clone);
        return (MetaDataBase*)clone;
    }

    /// <summary>
    /// Same pattern with a 104-byte block, coj as constructor and cvs for the copy.
    /// </summary>
    internal static unsafe MetaDataBase* CloneMetaDataUInt(MetaDataUInt* self)
    {
        MetaDataUInt* clone;
        MetaDataUInt* memory = (MetaDataUInt*)((void*)@new(104u));
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                clone = Module1.coj(memory);
                constructed = true;
            }
            else
            {
                clone = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(memory, 104u);
            }
        }
        Module1.cvs(self, clone);
        return (MetaDataBase*)clone;
    }

    /// <summary>
    /// Same pattern with a 96-byte block, con as constructor and cvw for the copy.
    /// </summary>
    internal static unsafe MetaDataBase* CloneMetaDataUShort(MetaDataUShort* self)
    {
        MetaDataUShort* clone;
        MetaDataUShort* memory = (MetaDataUShort*)((void*)@new(96u));
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                clone = Module1.con(memory);
                constructed = true;
            }
            else
            {
                clone = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(memory, 96u);
            }
        }
        Module1.cvw(self, clone);
        return (MetaDataBase*)clone;
    }

    /// <summary>
    /// Writes 1 into the flag byte at offset 2 and returns self so calls can be chained.
    /// ReadBoolRecordA reads the same byte.
    /// </summary>
    internal static unsafe BoolRecordA* MarkBoolRecordA(BoolRecordA* self)
    {
        *(sbyte*)((void*)((long)self + 2L)) = 1;
        return self;
    }

    /// <summary>
    /// Flag byte at offset 4, matching ReadBoolRecordB.
    /// </summary>
    internal static unsafe BoolRecordB* MarkBoolRecordB(BoolRecordB* self)
    {
        *(sbyte*)((void*)((long)self + 4L)) = 1;
        return self;
    }

    /// <summary>
    /// Flag byte at offset 2, matching ReadBoolRecordC.
    /// </summary>
    internal static unsafe BoolRecordC* MarkBoolRecordC(BoolRecordC* self)
    {
        *(sbyte*)((void*)((long)self + 2L)) = 1;
        return self;
    }

    /// <summary>
    /// Flag byte at offset 4, matching ReadBoolRecordD.
    /// </summary>
    internal static unsafe BoolRecordD* MarkBoolRecordD(BoolRecordD* self)
    {
        *(sbyte*)((void*)((long)self + 4L)) = 1;
        return self;
    }

    /// <summary>
    /// Flag byte at offset 8, matching ReadBoolRecordE.
    /// </summary>
    internal static unsafe BoolRecordE* MarkBoolRecordE(BoolRecordE* self)
    {
        *(sbyte*)((void*)((long)self + 8L)) = 1;
        return self;
    }

    /// <summary>
    /// Flag byte at offset 4, matching ReadBoolRecordF.
    /// </summary>
    internal static unsafe BoolRecordF* MarkBoolRecordF(BoolRecordF* self)
    {
        *(sbyte*)((void*)((long)self + 4L)) = 1;
        return self;
    }

    /// <summary>
    /// Flag byte at offset 1, matching ReadBoolRecordG. SaveBoolMetaData tests this same byte, at
    /// element offset 72 plus 1.
    /// </summary>
    internal static unsafe BoolRecordG* MarkBoolRecordG(BoolRecordG* self)
    {
        *(sbyte*)((void*)((long)self + 1L)) = 1;
        return self;
    }

    /// <summary>
    /// Two iterators are equal only when their first 4-byte words, the stored element addresses,
    /// match. No other state is compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(VectorIterator2* self, VectorIterator2* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    /// <summary>
    /// Adds 4 bytes, one MetaDataBase pointer in this 32-bit layout, so an iterator at 0x1000 moves
    /// to 0x1004.
    /// </summary>
    internal static unsafe std.mb* AdvanceIteratorMb(std.mb* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }

    /// <summary>
    /// Returns the stored address itself as a pointer to the element slot. Nothing is dereferenced,
    /// so reading an end or zeroed iterator does not fault here.
    /// </summary>
    internal static unsafe MetaDataBase** ReadIteratorMb(std.mb* self)
    {
        return (MetaDataBase**)(*(int*)self);
    }

    /// <summary>
    /// Zero is the empty iterator state, the same value InitEmptyVector uses for unset pointers.
    /// </summary>
    internal static unsafe std.mb* ResetIteratorMb(std.mb* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Copies the word at offset 4 of the storage, the position just past the last element, into
    /// the iterator. Comparing an advancing iterator against this value with IteratorNotEquals ends
    /// a loop.
    /// </summary>
    internal static unsafe std.mb* CopyEndPointer(VectorStorage* self, std.mb* iterator)
    {
        *(int*)iterator = *(int*)((long)self + 4L);
        return iterator;
    }

    /// <summary>
    /// Copies the word at offset 0, the first element, so an empty vector gives begin equal to end.
    /// </summary>
    internal static unsafe std.mb* CopyBeginPointer(VectorStorage* self, std.mb* iterator)
    {
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(VectorIterator2* self, VectorIterator2* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe VectorIterator2* AdvanceIteratorLg(VectorIterator2* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }

    internal static unsafe MetaDataBase** ReadIteratorLg(VectorIterator2* self)
    {
        return (MetaDataBase**)(*(int*)self);
    }

    internal static unsafe VectorIterator2* ResetIteratorLg(VectorIterator2* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Stores the element address truncated to 4 bytes. The container argument is not read.
    /// </summary>
    internal static unsafe std.mb* InitIteratorAt(std.mb* self, MetaDataBase** _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    /// <summary>
    /// The body is empty, so calling it has no effect on either iterator.
    /// </summary>
    internal static unsafe void ValidateIteratorPair(VectorIterator2* self, VectorIterator2* other)
    {
    }

    /// <summary>
    /// The DTO slot sits at offset 4 of self. A new MetaDataBaseDTO is placed there first, then cxo
    /// fills it with the object read back from the slot. The other Save methods build and fill the
    /// DTO first and store it last.
    /// </summary>
    internal static unsafe void SaveBaseMetaData(MetaDataToDTO* self, MetaDataBase* element)
    {
        MetaDataToDTO* ptr = (MetaDataToDTO*)((long)self + 4L);
        MetaDataBaseDTO right = new MetaDataBaseDTO();
        Module1.ReplaceDto((GcHandleHolder*)ptr, right);
        Module1.cxo(self, element, Module1.GetDtoFromSlot((GcHandleSlot*)ptr));
    }

    /// <summary>
    /// cxo fills the common fields first, then Data is set, and only then does the DTO replace
    /// whatever the slot at self plus 4 held.
    /// </summary>
    internal static unsafe void SaveBoolMetaData(MetaDataToDTO* self, MetaDataBool* element)
    {
        MetaDataBoolDTO metaDataBoolDTO = new MetaDataBoolDTO();
        Module1.cxo(self, (MetaDataBase*)element, metaDataBoolDTO);
        bool? value;
        // Offset 73 is the flag byte of the BoolRecordG at offset 72. A nonzero byte, as written
        // by MarkBoolRecordG, gives Data null. A zero byte gives Data the value cyu returns for
        // that record.
        if ((int)(*(sbyte*)((long)element + 73L)) != 0)
        {
            value = null;
        }
        else
        {
            value = new bool?(Module1.cyu((BoolRecordG*)((long)element + 72L)));
        }
        metaDataBoolDTO.Data = value;
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataBoolDTO);
    }

    /// <summary>
    /// Radio, combo and autocomplete elements share the single-choice conversion in cxu. Only the
    /// DTO type created here differs before it is stored in the slot.
    /// </summary>
    internal static unsafe void SaveRadioMetaData(MetaDataToDTO* self, MetaDataChoiceRadio* element)
    {
        MetaDataChoiceRadioDTO metaDataChoiceRadioDTO = new MetaDataChoiceRadioDTO();
        Module1.cxu(self, (MetaDataSingleChoice*)element, metaDataChoiceRadioDTO);
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataChoiceRadioDTO);
    }

    internal static unsafe void SaveComboMetaData(MetaDataToDTO* self, MetaDataChoiceCombo* element)
    {
        MetaDataChoiceComboDTO metaDataChoiceComboDTO = new MetaDataChoiceComboDTO();
        Module1.cxu(self, (MetaDataSingleChoice*)element, metaDataChoiceComboDTO);
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataChoiceComboDTO);
    }

    internal static unsafe void SaveAutoCompleteMetaData(MetaDataToDTO* self, MetaDataChoiceAutoComplete* element)
    {
        MetaDataChoiceAutoCompleteDTO metaDataChoiceAutoCompleteDTO = new MetaDataChoiceAutoCompleteDTO();
        Module1.cxu(self, (MetaDataSingleChoice*)element, metaDataChoiceAutoCompleteDTO);
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataChoiceAutoCompleteDTO);
    }

    /// <summary>
    /// Toggle and check elements go through cxt on their choice base instead of cxu, then the DTO
    /// is stored in the slot at offset 4.
    /// </summary>
    internal static unsafe void SaveToggleMetaData(MetaDataToDTO* self, MetaDataChoiceToggle* element)
    {
        MetaDataChoiceToggleDTO metaDataChoiceToggleDTO = new MetaDataChoiceToggleDTO();
        Module1.cxt(self, (MetaDataChoice*)element, (MetaDataChoiceDTO)metaDataChoiceToggleDTO);
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataChoiceToggleDTO);
    }

    internal static unsafe void SaveCheckMetaData(MetaDataToDTO* self, MetaDataChoiceCheck* element)
    {
        MetaDataChoiceCheckDTO metaDataChoiceCheckDTO = new MetaDataChoiceCheckDTO();
        Module1.cxt(self, (MetaDataChoice*)element, (MetaDataChoiceDTO)metaDataChoiceCheckDTO);
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataChoiceCheckDTO);
    }

    /// <summary>
    /// Download and upload elements share cxy on their file base, differing only in the DTO type.
    /// </summary>
    internal static unsafe void SaveFileDownloadMetaData(MetaDataToDTO* self, MetaDataFileDownload* element)
    {
        MetaDataFileDownloadDTO metaDataFileDownloadDTO = new MetaDataFileDownloadDTO();
        Module1.cxy(self, (MetaDataFile*)element, (MetaDataFileDTO)metaDataFileDownloadDTO);
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataFileDownloadDTO);
    }

    internal static unsafe void SaveFileUploadMetaData(MetaDataToDTO* self, MetaDataFileUpload* element)
    {
        MetaDataFileUploadDTO metaDataFileUploadDTO = new MetaDataFileUploadDTO();
        Module1.cxy(self, (MetaDataFile*)element, (MetaDataFileDTO)metaDataFileUploadDTO);
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataFileUploadDTO);
    }

    /// <summary>
    /// After the common fields, the GUID stored at element offset 72 is converted with
    /// PointerToGuid into ImageFile before the DTO is stored.
    /// </summary>
    internal static unsafe void SaveImageMetaData(MetaDataToDTO* self, MetaDataImage* element)
    {
        MetaDataImageDTO metaDataImageDTO = new MetaDataImageDTO();
        Module1.cxo(self, (MetaDataBase*)element, metaDataImageDTO);
        Guid guid = Module1.PointerToGuid((_GUID*)((long)element + 72L));
        metaDataImageDTO.ImageFile = guid;
        Module1.ReplaceDto((GcHandleHolder*)((long)self + 4L), metaDataImageDTO);
    }

    /// <summary>
    /// Any nonzero byte counts as true, not only the 1 that MarkBoolRecordA writes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadBoolRecordA(BoolRecordA* self)
    {
        return (int)(*(sbyte*)((void*)((long)self + 2L))) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadBoolRecordB(BoolRecordB* self)
    {
        return (int)(*(sbyte*)((void*)((long)self + 4L))) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadBoolRecordC(BoolRecordC* self)
    {
        return (int)(*(sbyte*)((void*)((long)self + 2L))) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadBoolRecordD(BoolRecordD* self)
    {
        return (int)(*(sbyte*)((void*)((long)self + 4L))) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadBoolRecordE(BoolRecordE* self)
    {
        return (int)(*(sbyte*)((void*)((long)self + 8L))) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadBoolRecordF(BoolRecordF* self)
    {
        return (int)(*(sbyte*)((void*)((long)self + 4L))) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadBoolRecordG(BoolRecordG* self)
    {
        return (int)(*(sbyte*)((void*)((long)self + 1L))) != 0;
    }

    /// <summary>
    /// A holder and a slot share one layout whose first 4-byte word is the GCHandle, so the holder
    /// is read through the slot routine.
    /// </summary>
    internal static unsafe MetaDataBaseDTO GetDtoFromHolder(GcHandleHolder* self)
    {
        return Module1.GetDtoFromSlot((GcHandleSlot*)self);
    }

    /// <summary>
    /// Goes through ReplaceDto, so the previous target is disposed when it implements IDisposable,
    /// and self is returned for chaining.
    /// </summary>
    internal static unsafe GcHandleHolder* AssignDtoToHolder(GcHandleHolder* self, MetaDataBaseDTO _right)
    {
        Module1.ReplaceDto(self, _right);
        return self;
    }

    /// <summary>
    /// Allocates a new normal GCHandle, which keeps the DTO alive until it is freed, and writes its
    /// value into the first 4 bytes. Whatever value the slot held before is overwritten, not freed.
    /// </summary>
    internal static unsafe GcHandleHolder* AllocateDtoHandle(GcHandleHolder* self, MetaDataBaseDTO _ptr)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)((void*)self) = (int)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// The stored int is rebuilt into a GCHandle. A zeroed slot, such as one left by FreeDtoSlot,
    /// makes that conversion throw InvalidOperationException. A handle whose target is null returns
    /// null.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe MetaDataBaseDTO GetDtoFromSlot(GcHandleSlot* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)((void*)self));
        GCHandle gCHandle = (GCHandle)intPtr;
        return (MetaDataBaseDTO)gCHandle.Target;
    }

    /// <summary>
    /// Frees the handle, then zeroes the slot so the freed value is not reused. Reading the slot
    /// afterwards throws until a new handle is stored.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void FreeDtoSlot(GcHandleSlot* self)
    {
        IntPtr intPtr = new IntPtr(*(int*)((void*)self));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)((void*)self) = 0;
    }

    /// <summary>
    /// Same as AllocateDtoHandle but typed on the slot. Each call allocates a separate handle.
    /// </summary>
    internal static unsafe GcHandleSlot* StoreDtoInSlot(GcHandleSlot* self, MetaDataBaseDTO t)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
        *(int*)((void*)self) = (int)intPtr.ToPointer();
        return self;
    }

    /// <summary>
    /// Returns true when the holder's target is non-null and false when it is null. The result is
    /// the opposite of what the name suggests.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDtoHolderNull(GcHandleHolder* self)
    {
        int num;
        if (Module1.GetDtoFromSlot((GcHandleSlot*)self) != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }
        return (byte)num != 0;
    }

    /// <summary>
    /// Identical to AssignDtoToHolder: it replaces the target through ReplaceDto and returns self.
    /// </summary>
    internal static unsafe GcHandleHolder* AssignDtoRef(GcHandleHolder* self, MetaDataBaseDTO _right)
    {
        Module1.ReplaceDto(self, _right);
        return self;
    }

    /// <summary>
    /// If the new DTO is the same object already held, nothing happens, which keeps that object
    /// from being disposed while it is reassigned. Otherwise a non-null old target that implements
    /// IDisposable is disposed, and the existing handle is pointed at the new object, which may be
    /// null.
    /// </summary>
    internal static unsafe void ReplaceDto(GcHandleHolder* self, MetaDataBaseDTO _new_ptr)
    {
        if ((object)Module1.GetDtoFromSlot((GcHandleSlot*)self) != (object)_new_ptr)
        {
            int num;
            if (Module1.GetDtoFromSlot((GcHandleSlot*)self) != null)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            if ((byte)num != 0)
            {
                IDisposable disposable = (object)Module1.GetDtoFromSlot((GcHandleSlot*)self) as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            Module1.SetSlotTarget((GcHandleSlot*)self, _new_ptr);
        }
    }

    /// <summary>
    /// Reuses the handle already in the slot and changes only its target, so no new handle is
    /// allocated. A zeroed slot throws on the conversion.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe GcHandleSlot* SetSlotTarget(GcHandleSlot* self, MetaDataBaseDTO t)
    {
        IntPtr intPtr = new IntPtr(*(int*)((void*)self));
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = t;
        return self;
    }

    /// <summary>
    /// Moves on by one 4-byte PartnerProtocol pointer.
    /// </summary>
    internal static unsafe std.ho* AdvanceProtocolIterator(std.ho* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }

    /// <summary>
    /// Returns the stored address as a pointer to the element slot without dereferencing it.
    /// </summary>
    internal static unsafe PartnerProtocol** ReadProtocolIterator(std.ho* self)
    {
        return (PartnerProtocol**)(*(int*)self);
    }

    internal static unsafe std.ho* ResetProtocolIterator(std.ho* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Sets the first word to zero, the empty state.
    /// </summary>
    internal static unsafe std.gz* ResetGzCell(std.gz* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe PartnerProtocol** IdentityProtocolPointer(PartnerProtocol** _Val)
    {
        return _Val;
    }

    internal static unsafe PartnerProtocol** IdentityProtocolArg(PartnerProtocol** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the 4-byte pointer value into _Ptr only when _Ptr is non-null. The first argument is
    /// not read. The two ik variants below behave the same way.
    /// </summary>
    internal static unsafe void AssignProtocolPointerHw(std.hw* self, PartnerProtocol** _Ptr, PartnerProtocol** value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static unsafe void AssignProtocolPointerIk(std.ik* _Al, PartnerProtocol** _Ptr, PartnerProtocol** value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static unsafe void AssignProtocolPointerIkAlt(std.ik* self, PartnerProtocol** _Ptr, PartnerProtocol** value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    /// <summary>
    /// dad runs first. Bit 0 of flags then decides whether the 32-byte block is also freed: flags 1
    /// destroys and frees, flags 0 only destroys. Self is returned either way.
    /// </summary>
    internal static unsafe void* DeletePartnerProtocol(PartnerProtocol* self, uint flags)
    {
        Module1.dad(self);
        bool flag = (flags & 1u) != 0u;
        if (flag)
        {
            Module1.delete(self, 32u);
        }
        return self;
    }

    /// <summary>
    /// Runs bkb on the PartnerBase member at offset 24. This is the only member this routine
    /// handles.
    /// </summary>
    internal static unsafe void DestroyPartnerProtocolBody(PartnerProtocol* self)
    {
        Module1.bkb((PartnerBase*)((long)self + 24L));
    }

    /// <summary>
    /// Compares only the stored 4-byte addresses of two auth-mode iterators.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqualsMe(std.me* self, std.me* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    /// <summary>
    /// Steps one 4-byte auth-mode value.
    /// </summary>
    internal static unsafe std.mf* AdvanceIteratorMf(std.mf* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }

    internal static unsafe Definitions.AuthMode.Values* ReadIteratorMf(std.mf* self)
    {
        return (Definitions.AuthMode.Values*)(*(int*)self);
    }

    internal static unsafe std.mf* ResetIteratorMf(std.mf* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// Copies offset 4, the position past the last used element, into the iterator.
    /// </summary>
    internal static unsafe std.mf* CopyEndVectorPointer(std.ih* self, std.mf* iterator)
    {
        *(int*)iterator = *(int*)((long)self + 4L);
        return iterator;
    }

    internal static unsafe std.mf* CopyBeginVectorPointer(std.ih* self, std.mf* iterator)
    {
        *(int*)iterator = *(int*)self;
        return iterator;
    }

    /// <summary>
    /// All cleanup goes through ReleaseVectorBuffer, which does nothing when no buffer is held.
    /// </summary>
    internal static unsafe void DestroyVectorStorage(std.ih* self)
    {
        Module1.ReleaseVectorBuffer(self);
    }

    /// <summary>
    /// Zeroes first, last and end, giving an empty vector with no buffer. ReleaseVectorBuffer then
    /// skips the free.
    /// </summary>
    internal static unsafe std.ih* InitEmptyVector(std.ih* self)
    {
        *(int*)self = 0;
        *(int*)((long)self + 4L) = 0;
        *(int*)((long)self + 8L) = 0;
        return self;
    }

    /// <summary>
    /// The vector pointer sits at offset 4 of self, and dbl appends the value there.
    /// </summary>
    internal static unsafe void PushBackAuthMode(hs* self, Definitions.AuthMode.Values* item)
    {
        Module1.dbl((std.ih*)(*(int*)((long)self + 4L)), item);
    }

    /// <summary>
    /// The used count is (last minus first) shifted right by 2. For example, first at 0x100 and
    /// last at 0x10C give 12 bytes, which is 3 values.
    /// </summary>
    internal static unsafe int GetAuthModeCount(hs* self)
    {
        std.ih* ptr = (std.ih*)(*(int*)((long)self + 4L));
        return *(int*)((long)ptr + 4L) - *(int*)((void*)ptr) >> 2;
    }

    /// <summary>
    /// Moves last back to first, so the count becomes 0. The buffer and capacity stay as they are,
    /// and the 4-byte values need no destruction.
    /// </summary>
    internal static unsafe void ClearAuthModes(hs* self)
    {
        std.ih* ptr = (std.ih*)(*(int*)((long)self + 4L));
        *(int*)((long)ptr + 4L) = *(int*)((void*)ptr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEqualsMe(std.me* self, std.me* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }

    internal static unsafe std.me* AdvanceIteratorMe(std.me* self)
    {
        *(int*)self = *(int*)self + 4;
        return self;
    }

    internal static unsafe Definitions.AuthMode.Values* ReadIteratorMe(std.me* self)
    {
        return (Definitions.AuthMode.Values*)(*(int*)self);
    }

    internal static unsafe std.me* ResetIteratorMe(std.me* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal static unsafe std.mf* InitIteratorMfAt(std.mf* self, Definitions.AuthMode.Values* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    /// <summary>
    /// Returns the address of the word at offset 4, the same word GetIpMidPointer returns.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values** GetIpEndPointer(std.ip* self)
    {
        return (Definitions.AuthMode.Values**)((long)self + 4L);
    }

    internal static unsafe Definitions.AuthMode.Values** GetIpBeginPointer(std.ip* self)
    {
        return (Definitions.AuthMode.Values**)((void*)self);
    }

    /// <summary>
    /// These casts only reinterpret the same address, since all these layouts begin with the same
    /// three words.
    /// </summary>
    internal static unsafe std.iu* CastIpToIu(std.ip* self)
    {
        return (std.iu*)((void*)self);
    }

    internal static unsafe std.ip* InitEmptyIp(std.ip* self)
    {
        *(int*)((void*)self) = 0;
        *(int*)((long)self + 4L) = 0;
        *(int*)((long)self + 8L) = 0;
        return self;
    }

    /// <summary>
    /// Nothing happens when first is zero. Otherwise asa receives the buffer, its capacity in
    /// elements, (end minus first) shifted right by 2, and the element size 4; for example, 32
    /// bytes gives 8 elements. All three words are then zeroed, so a second call finds first zero
    /// and does nothing.
    /// </summary>
    internal static unsafe void ReleaseVectorBuffer(std.ih* self)
    {
        uint num = (uint)(*(int*)((void*)self));
        bool flag = num != 0u;
        if (flag)
        {
            Module1.asa((void*)num, (uint)((int)((uint)(*(int*)((long)self + 8L)) - num) >> 2), 4u);
            *(int*)((void*)self) = 0;
            *(int*)((long)self + 4L) = 0;
            *(int*)((long)self + 8L) = 0;
        }
    }

    /// <summary>
    /// Same effect as ClearAuthModes: the vector is emptied but the buffer is kept.
    /// </summary>
    internal static unsafe void SetVectorEndToBegin(std.ih* self)
    {
        *(int*)((long)self + 4L) = *(int*)((void*)self);
    }

    /// <summary>
    /// Used element count: (last minus first) divided by 4.
    /// </summary>
    internal static unsafe uint GetVectorSize(std.ih* self)
    {
        return (uint)(*(int*)((long)self + 4L) - *(int*)((void*)self) >> 2);
    }

    internal static unsafe std.iu* CastItToIu(std.it* self)
    {
        return (std.iu*)((void*)self);
    }

    internal static unsafe void ValidateMePair(std.me* self, std.me* other)
    {
    }

    internal static unsafe std.me* InitMeAt(std.me* self, Definitions.AuthMode.Values* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }

    internal static unsafe void DeallocateAuthModes(std.iq* self, Definitions.AuthMode.Values* _Ptr, uint _Count)
    {
        Module1.asa((void*)_Ptr, _Count, 4u);
    }

    /// <summary>
    /// Offset 8, the end of the allocated capacity. GetIpLastPointer returns the same word.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values** GetIpCapacityPointer(std.ip* self)
    {
        return (Definitions.AuthMode.Values**)((long)self + 8L);
    }

    internal static unsafe Definitions.AuthMode.Values** GetIpMidPointer(std.ip* self)
    {
        return (Definitions.AuthMode.Values**)((long)self + 4L);
    }

    internal static unsafe Definitions.AuthMode.Values** GetIpFirstPointer(std.ip* self)
    {
        return (Definitions.AuthMode.Values**)((void*)self);
    }

    internal static unsafe std.iq* CastIpToIq(std.ip* self)
    {
        return (std.iq*)((void*)self);
    }

    internal static unsafe void ValidateIp(std.ip* self)
    {
    }

    internal static unsafe void ValidateVectorRange(std.ih* self, Definitions.AuthMode.Values* first, Definitions.AuthMode.Values* last)
    {
    }

    /// <summary>
    /// True only when first is at most _Ptr and _Ptr is below last, so _Ptr points at an existing
    /// element. For an empty vector, where first equals last, the result is always false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorIndexInRange(std.ih* self, Definitions.AuthMode.Values* _Ptr)
    {
        int result;
        if ((ulong)_Ptr < (ulong)(uint)(*(int*)((long)self + 4L)) && (ulong)(uint)(*(int*)((void*)self)) <= (ulong)_Ptr)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal static unsafe void ValidateVectorBounds(std.ih* self, Definitions.AuthMode.Values* _First, Definitions.AuthMode.Values* _Last)
    {
    }

    internal static unsafe std.iq* CastItToIq(std.it* self)
    {
        return (std.iq*)((void*)self);
    }

    internal static unsafe std.iu* CastIpToIuAlt(std.ip* self)
    {
        return (std.iu*)((void*)self);
    }

    /// <summary>
    /// Starts from the current capacity in elements and proposes that plus half of it, returning
    /// the larger of that and _Count. For example, capacity 10 and _Count 11 give 15. Capacity 0
    /// gives 0, so _Count is returned. When the growth would pass 1073741823, the proposal becomes
    /// 0 and _Count wins.
    /// </summary>
    internal static unsafe uint GetVectorGrowCount(std.ih* self, uint _Count)
    {
        uint num = (uint)(*(int*)((long)self + 8L) - *(int*)((void*)self)) >> 2;
        uint num2 = num >> 1;
        uint num3;
        if (1073741823u - num2 < num)
        {
            num3 = 0u;
        }
        else
        {
            num3 = num2 + num;
        }
        uint num4 = num3;
        uint num5;
        if (num4 >= _Count)
        {
            num5 = num4;
        }
        else
        {
            num5 = _Count;
        }
        return num5;
    }

    /// <summary>
    /// A fixed limit, the same constant the other max-size routines and the growth check use.
    /// </summary>
    internal static unsafe uint GetVectorMaxSize(std.ih* self)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Unused capacity in elements: (end minus last) divided by 4.
    /// </summary>
    internal static unsafe uint GetVectorFreeSpace(std.ih* self)
    {
        return (uint)(*(int*)((long)self + 8L) - *(int*)((long)self + 4L) >> 2);
    }

    internal static unsafe void DeallocateAuthModesIx(std.ix* self, Definitions.AuthMode.Values* _Ptr, uint _Count)
    {
        Module1.asa((void*)_Ptr, _Count, 4u);
    }

    internal static unsafe std.iu* CastItToIuAlt(std.it* self)
    {
        return (std.iu*)((void*)self);
    }

    internal static unsafe uint GetMaxSizeNil(std.iq* self, NilTag tag)
    {
        return 1073741823u;
    }

    /// <summary>
    /// arz receives the element count and size 4. The third argument is passed as true.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values* AllocateAuthModes(std.iq* self, uint _Count)
    {
        return (Definitions.AuthMode.Values*)Module1.arz(_Count, 4u, true);
    }

    internal static unsafe Definitions.AuthMode.Values** GetIpLastPointer(std.ip* self)
    {
        return (Definitions.AuthMode.Values**)((long)self + 8L);
    }

    internal static unsafe std.iq* CastIpToIqAlt(std.ip* self)
    {
        return (std.iq*)((void*)self);
    }

    /// <summary>
    /// Measures from offset 0 to offset 8, so it gives the allocated capacity, not the used count
    /// that GetVectorSize returns.
    /// </summary>
    internal static unsafe uint GetVectorCount(std.ih* self)
    {
        return (uint)(*(int*)((long)self + 8L) - *(int*)((void*)self)) >> 2;
    }

    internal static unsafe std.iq* CastItToIqAlt(std.it* self)
    {
        return (std.iq*)((void*)self);
    }

    internal static unsafe uint GetMaxSizeIx(std.ix* _Al)
    {
        return 1073741823u;
    }

    internal static unsafe Definitions.AuthMode.Values* AllocateAuthModesIx(std.ix* self, uint _Count)
    {
        return (Definitions.AuthMode.Values*)Module1.arz(_Count, 4u, true);
    }

    internal static unsafe uint GetMaxSizeIxAlt(std.ix* self)
    {
        return 1073741823u;
    }

    /// <summary>
    /// ddi builds a node from the pair. bqs then receives the node, the address 16 bytes into it
    /// and a false flag, and writes its outcome into result, which is returned.
    /// </summary>
    internal static unsafe std.iy* EmplaceNodeHg(std.hg* self, std.iy* result, PairSource* _Val)
    {
        std.ia* node = Module1.ddi((std.ic*)self, _Val);
        Module1.bqs((PartnerBase*)self, result, false, (PairTarget*)((long)node + 16L), node);
        return result;
    }

    /// <summary>
    /// Zeroes the three words. The tag argument only selects this overload.
    /// </summary>
    internal static unsafe std.it* InitZeroIt(std.it* self, std._Zero_then_variadic_args_t tag)
    {
        *(int*)((void*)self) = 0;
        *(int*)((long)self + 4L) = 0;
        *(int*)((long)self + 8L) = 0;
        return self;
    }

    internal static unsafe Definitions.AuthMode.Values* IdentityAuthMode(Definitions.AuthMode.Values* _Val)
    {
        return _Val;
    }

    internal static unsafe Definitions.AuthMode.Values* IdentityAuthModeAlt(Definitions.AuthMode.Values* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void AssignAuthModeIq(std.iq* self, Definitions.AuthMode.Values* _Ptr, Definitions.AuthMode.Values* value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static unsafe void AssignAuthModeIqAlt(std.iq* self, Definitions.AuthMode.Values* _Ptr, Definitions.AuthMode.Values* value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static unsafe void ValidateAuthModeRange(Definitions.AuthMode.Values* _First, Definitions.AuthMode.Values* _Last, std.iq* _Al)
    {
    }

    /// <summary>
    /// The byte length is last minus first, and memmove copies correctly even when the ranges
    /// overlap. The return value is one past the copied data: 3 values are 12 bytes, returning _Ptr
    /// plus 12. An empty range copies nothing and returns _Ptr.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values* CopyAuthModeRange(std.ih* self, Definitions.AuthMode.Values* _First, Definitions.AuthMode.Values* _Last, Definitions.AuthMode.Values* _Ptr)
    {
        uint num = (uint)((int)((uint)_Last - (uint)_First));
        Module1.memmove(_Ptr, _First, num);
        return (Definitions.AuthMode.Values*)((long)_Ptr + (int)num);
    }

    internal static unsafe std.iu* InitEmptyIu(std.iu* self)
    {
        *(int*)((void*)self) = 0;
        *(int*)((long)self + 4L) = 0;
        *(int*)((long)self + 8L) = 0;
        return self;
    }

    internal static unsafe std.iq* IdentityIq(std.iq* self)
    {
        return self;
    }

    internal static unsafe std.ix* IdentityIx(std.ix* self)
    {
        return self;
    }

    internal static unsafe Definitions.AuthMode.Values* IdentityAuthModeArg(Definitions.AuthMode.Values* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the 4-byte auth-mode value into offset 0, then asr builds the string at offset 4 from
    /// _Val2. The pair is therefore 4 bytes of key followed by the string.
    /// </summary>
    internal static unsafe PairSource* ConstructPairHi(PairSource* self, Definitions.AuthMode.Values* _Val1, ValnerelString* _Val2)
    {
        *(int*)((void*)self) = *(int*)_Val1;
        Module1.asr((ValnerelString*)((long)self + 4L), _Val2);
        return self;
    }

    internal static unsafe PairSource* IdentityHi(PairSource* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same insert path as EmplaceNodeHg, with the tree base passed directly.
    /// </summary>
    internal static unsafe std.iy* EmplaceNodeHb(PartnerBase* self, std.iy* result, PairSource* pair)
    {
        std.ia* node = Module1.ddi((std.ic*)self, pair);
        Module1.bqs(self, result, false, (PairTarget*)((long)node + 16L), node);
        return result;
    }

    internal static unsafe PairSource* ConstructPairHiAlt(PairSource* self, Definitions.AuthMode.Values* _Val1, ValnerelString* _Val2)
    {
        *(int*)((void*)self) = *(int*)_Val1;
        Module1.asr((ValnerelString*)((long)self + 4L), _Val2);
        return self;
    }

    internal static unsafe void AssignAuthModeIxA(std.ix* _Al, Definitions.AuthMode.Values* _Ptr, Definitions.AuthMode.Values* value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static unsafe void AssignAuthModeIxB(std.ix* _Al, Definitions.AuthMode.Values* _Ptr, Definitions.AuthMode.Values* value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static unsafe void ValidateAuthModeCopy(Definitions.AuthMode.Values* first, Definitions.AuthMode.Values* last, std.iq* allocator, AllocatorTag2 tag)
    {
    }

    /// <summary>
    /// Same byte-length memmove as CopyAuthModeRange. The allocator argument is not read.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values* CopyAuthModeRangeIq(Definitions.AuthMode.Values* _First, Definitions.AuthMode.Values* _Last, Definitions.AuthMode.Values* _Dest, std.iq* _Al)
    {
        uint num = (uint)((int)((uint)_Last - (uint)_First));
        Module1.memmove(_Dest, _First, num);
        return (Definitions.AuthMode.Values*)((long)_Dest + (int)num);
    }

    internal static unsafe void AssignAuthModeIxC(std.ix* self, Definitions.AuthMode.Values* _Ptr, Definitions.AuthMode.Values* value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static unsafe void AssignAuthModeIxD(std.ix* self, Definitions.AuthMode.Values* _Ptr, Definitions.AuthMode.Values* value)
    {
        bool flag = _Ptr != null;
        if (flag)
        {
            *(int*)_Ptr = *(int*)value;
        }
    }

    internal static unsafe Definitions.AuthMode.Values* IdentityAuthModeSrc(Definitions.AuthMode.Values* _Src)
    {
        return _Src;
    }

    internal static unsafe Definitions.AuthMode.Values* CopyAuthModeRangeAlt(Definitions.AuthMode.Values* _First, Definitions.AuthMode.Values* _Last, Definitions.AuthMode.Values* _Dest, std.iq* _Al)
    {
        uint num = (uint)((int)((uint)_Last - (uint)_First));
        Module1.memmove(_Dest, _First, num);
        return (Definitions.AuthMode.Values*)((long)_Dest + (int)num);
    }

    /// <summary>
    /// Stores the pointer's 4-byte value in the destination and returns the destination.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values** AssignAuthModePointer(Definitions.AuthMode.Values** _Dest, Definitions.AuthMode.Values* _Src)
    {
        *(int*)_Dest = (int)_Src;
        return _Dest;
    }

    /// <summary>
    /// A null _Ptr constructs nothing and counts as success. Otherwise the key word is copied and
    /// asr copies the string at offset 4.
    /// </summary>
    internal static unsafe void ConstructNodeWithPair(std.io* self, PairTarget* _Ptr, PairSource* pair)
    {
        PairTarget* ptr = _Ptr;
        bool flag = false;
        try
        {
            bool flag2 = _Ptr == null;
            if (flag2)
            {
                flag = true;
            }
            else
            {
                *(int*)_Ptr = *(int*)pair;
                Module1.asr((ValnerelString*)((long)_Ptr + 4L), (ValnerelString*)((long)pair + 4L));
                flag = true;
            }
        }
        finally
        {
            // The flag is still false only if the string copy threw. In that case the two-argument
            // delete runs with the original pointer before the exception continues.
            bool flag3 = !flag;
            if (flag3)
            {
                Module1.delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns self unchanged. The range arguments are not read.
    /// </summary>
    internal static unsafe std._Really_trivial_ptr_iterator_tag* IdentityIteratorTag(std._Really_trivial_ptr_iterator_tag* self, Definitions.AuthMode.Values** first, Definitions.AuthMode.Values** last)
    {
        return self;
    }

    /// <summary>
    /// Same memmove copy as the other range copies. Both tag arguments are ignored.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values* CopyAuthModeRangeTagged(Definitions.AuthMode.Values* _First, Definitions.AuthMode.Values* _Last, Definitions.AuthMode.Values* _Dest, std.iq* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, AllocatorTag2 allocatorTag)
    {
        uint num = (uint)((int)((uint)_Last - (uint)_First));
        Module1.memmove(_Dest, _First, num);
        return (Definitions.AuthMode.Values*)((long)_Dest + (int)num);
    }

    /// <summary>
    /// Same guarded pair construction as ConstructNodeWithPair, reached through a PairBuilder, with
    /// the same cleanup when the string copy throws.
    /// </summary>
    internal static unsafe void ConstructNodeWithPairIv(PairBuilder* _Al, PairTarget* _Ptr, PairSource* pair)
    {
        PairTarget* ptr = _Ptr;
        bool flag = false;
        try
        {
            bool flag2 = _Ptr == null;
            if (flag2)
            {
                flag = true;
            }
            else
            {
                *(int*)_Ptr = *(int*)pair;
                Module1.asr((ValnerelString*)((long)_Ptr + 4L), (ValnerelString*)((long)pair + 4L));
                flag = true;
            }
        }
        finally
        {
            bool flag3 = !flag;
            if (flag3)
            {
                Module1.delete((void*)ptr, (void*)_Ptr);
            }
        }
    }
}
