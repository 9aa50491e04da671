/*
 * Supplies the low-level routines behind a family of typed metadata records and a growable array
 * of record pointers, all working on raw memory at fixed byte offsets. Each record kind has a
 * destroy routine that runs a per-kind teardown and may then free a fixed-size block. Some kinds
 * also have assign or clone routines that copy a shared base part first and then a value field.
 * Small nullable holders keep a value plus a flag byte, where a nonzero flag marks the no-value
 * state. The pointer array keeps three 4-byte slots (begin at 0, used end at 4, storage end at 8),
 * and its size, capacity, free-space, emptiness and growth helpers all derive counts by dividing
 * byte distances between those slots by 4.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
    /// <summary>
    /// Runs asr on the target only when _Ptr is non-null; a null target is skipped and still counts
    /// as success. Returns nothing, so callers see a failure only as an exception escaping asr.
    /// </summary>
    internal static unsafe void AssignStringGuarded(std.AllocatorHandle2* allocator, ValnerelString* _Ptr, ValnerelString* value) {
        ValnerelString* target = _Ptr;
        bool done = false;
        try {
            if (_Ptr != null) {
                asr(_Ptr, value);
            }
            // done is set only after asr has returned, so reaching this line means no exception
            // was raised on the way here.
            done = true;
        } finally {
            // Only an exception from asr leaves done false; the finally block then passes the same
            // address twice to delete, since target is a copy of _Ptr, before the exception
            // continues. On normal return nothing is released.
            if (done == false) {
                delete((void* )target, (void* )_Ptr);
            }
        }
    }

    /// <summary>
    /// Returns the argument unchanged; nothing is dereferenced or copied.
    /// </summary>
    internal static unsafe std.ReferenceHandle* PassThroughReference(std.ReferenceHandle* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Treats the first 4-byte slot of the reference handle as a stored ValnerelString pointer and
    /// returns that pointer, the same offset-0 layout ReadValnerelStringFromHolder reads.
    /// </summary>
    internal static unsafe ValnerelString* ReadValnerelStringPointer(std.ReferenceHandle* _Tuple) {
        return *(ValnerelString** )((nint)_Tuple + 0);
    }

    /// <summary>
    /// All destroy routines share this shape: run the kind's teardown on self, then pass the block
    /// to delete only when bit 0 of flags is set. Flags 0 tears down in place and leaves the
    /// storage with the caller; flags 1 also releases the 48 bytes. Self is returned either way, so
    /// the result is usable only when bit 0 was clear.
    /// </summary>
    internal static unsafe void* DestroyPageRecord(MetaDataPage* self, uint flags) {
        cwy(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 48u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Copies the shared base part with bvf first, then the nullable bool whose value byte sits at
    /// offset 72 and flag byte at 73. Returns self so calls can chain.
    /// </summary>
    internal static unsafe MetaDataBool* AssignBoolRecord(MetaDataBool* self, MetaDataBool* other) {
        bvf((MetaDataBase* )self, (MetaDataBase* )other);
        // Example: other holding value 1 with flag 0 leaves self at value 1 with flag 0. Other
        // with flag 1 only sets self's flag and leaves self's old value byte in place, now marked
        // empty.
        if (*(sbyte* )((nint)other + 72 + 1) != 0) {
            *(bool* )((nint)self + 72 + 1) = true;
        } else {
            *(sbyte* )((nint)self + 72) = *(sbyte* )((nint)other + 72);
            *(bool* )((nint)self + 72 + 1) = false;
        }
        return self;
    }

    /// <summary>
    /// Teardown is cup and the block is 76 bytes, the same size CloneBoolRecord allocates, so a
    /// cloned bool record can be released here with bit 0 set.
    /// </summary>
    internal static unsafe void* DestroyBoolRecord(MetaDataBool* self, uint flags) {
        cup(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 76u);
        }
        return (void* )self;
    }

    /// <summary>
    /// The 120-byte size matches the allocation in CloneDateTimeRecord.
    /// </summary>
    internal static unsafe void* DestroyDateTimeRecord(MetaDataDateTime* self, uint flags) {
        cut(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 120u);
        }
        return (void* )self;
    }

    /// <summary>
    /// The 104-byte size matches the allocation in CloneDecimalRecord.
    /// </summary>
    internal static unsafe void* DestroyDecimalRecord(MetaDataDecimal* self, uint flags) {
        cux(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 104u);
        }
        return (void* )self;
    }

    /// <summary>
    /// The 120-byte size matches the allocation in CloneDoubleRecord.
    /// </summary>
    internal static unsafe void* DestroyDoubleRecord(MetaDataDouble* self, uint flags) {
        cvb(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 120u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Int records use teardown cvf and a 104-byte block, released only when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyIntRecord(MetaDataInt* self, uint flags) {
        cvf(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 104u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Short records use teardown cvj and a 96-byte block, the same size as the unsigned short kind
    /// below.
    /// </summary>
    internal static unsafe void* DestroyShortRecord(MetaDataShort* self, uint flags) {
        cvj(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 96u);
        }
        return (void* )self;
    }

    /// <summary>
    /// String records release 128 bytes, the same size DestroyPasswordRecord uses;
    /// AssignPasswordRecord also views password records as string records.
    /// </summary>
    internal static unsafe void* DestroyStringRecord(MetaDataString* self, uint flags) {
        cvn(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 128u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Unsigned int records use teardown cvr and a 104-byte block, the same size as int records.
    /// </summary>
    internal static unsafe void* DestroyUIntRecord(MetaDataUInt* self, uint flags) {
        cvr(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 104u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Unsigned short records use teardown cvv and a 96-byte block.
    /// </summary>
    internal static unsafe void* DestroyUShortRecord(MetaDataUShort* self, uint flags) {
        cvv(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 96u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Url records use teardown cvz and an 88-byte block.
    /// </summary>
    internal static unsafe void* DestroyUrlRecord(MetaDataUrl* self, uint flags) {
        cvz(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 88u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Copies the base part with bvf, then passes the vector storage at offset 72 of each record to
    /// cqf, so the item list is assigned separately from the base fields. Returns self.
    /// </summary>
    internal static unsafe MetaDataGroup* AssignGroupRecord(MetaDataGroup* self, MetaDataGroup* other) {
        bvf((MetaDataBase* )self, (MetaDataBase* )other);
        cqf((std.VectorStorage* )((nint)self + 72), (std.VectorStorage* )((nint)other + 72));
        return self;
    }

    /// <summary>
    /// The 84-byte size equals the vector's offset of 72 plus its three 4-byte slots.
    /// </summary>
    internal static unsafe void* DestroyGroupRecord(MetaDataGroup* self, uint flags) {
        cwd(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 84u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Image records use teardown cwu and an 88-byte block.
    /// </summary>
    internal static unsafe void* DestroyImageRecord(MetaDataImage* self, uint flags) {
        cwu(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 88u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Delegates entirely to cog by viewing both records as string records, so assigning a password
    /// record does exactly what assigning a string record does.
    /// </summary>
    internal static unsafe MetaDataPassword* AssignPasswordRecord(MetaDataPassword* self, MetaDataPassword* other) {
        cog((MetaDataString* )self, (MetaDataString* )other);
        return self;
    }

    internal static unsafe void* DestroyPasswordRecord(MetaDataPassword* self, uint flags) {
        cxe(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 128u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Assigns two embedded parts in order: the page part at offset 4 through cne, then the buttons
    /// part at offset 52 through AssignButtons. Bytes 0 to 3 of the record are not touched here.
    /// </summary>
    internal static unsafe MetaXchange* AssignXchangeRecord(MetaXchange* self, MetaXchange* other) {
        cne((MetaDataPage* )((nint)self + 4), (MetaDataPage* )((nint)other + 4));
        AssignButtons((MetaDataButtons* )((nint)self + 52), (MetaDataButtons* )((nint)other + 52));
        return self;
    }

    /// <summary>
    /// Xchange records use teardown czi and a 148-byte block.
    /// </summary>
    internal static unsafe void* DestroyXchangeRecord(MetaXchange* self, uint flags) {
        czi(self);
        if ((flags & 1) != 0) {
            delete((void* )self, 148u);
        }
        return (void* )self;
    }

    /// <summary>
    /// Nullable ushort layout: value at offset 0, flag byte at 2. A set source flag only sets the
    /// target's flag and keeps the target's old value; otherwise the value is copied and the flag
    /// cleared.
    /// </summary>
    internal static unsafe BoolRecordA* AssignNullableUShort(BoolRecordA* self, BoolRecordA* that) {
        if (*(sbyte* )((nint)that + 2) != 0) {
            *(bool* )((nint)self + 2) = true;
        } else {
            *(ushort* )((nint)self + 0) = *(ushort* )((nint)that + 0);
            *(bool* )((nint)self + 2) = false;
        }
        return self;
    }

    /// <summary>
    /// Stores the value and clears the flag, so the holder reads as having a value.
    /// </summary>
    internal static unsafe BoolRecordA* MarkBoolRecordA(BoolRecordA* self, ushort value) {
        *(ushort* )((nint)self + 0) = value;
        *(bool* )((nint)self + 2) = false;
        return self;
    }

    /// <summary>
    /// The null_type overload sets the flag without reading dummy; the previous value stays in
    /// memory but is marked absent.
    /// </summary>
    internal static unsafe BoolRecordA* MarkBoolRecordA(BoolRecordA* self, null_type* dummy) {
        *(bool* )((nint)self + 2) = true;
        return self;
    }

    /// <summary>
    /// Same assignment rule with a 4-byte uint at offset 0 and the flag at offset 4.
    /// </summary>
    internal static unsafe BoolRecordB* AssignNullableUInt(BoolRecordB* self, BoolRecordB* that) {
        if (*(sbyte* )((nint)that + 4) != 0) {
            *(bool* )((nint)self + 4) = true;
        } else {
            *(uint* )((nint)self + 0) = *(uint* )((nint)that + 0);
            *(bool* )((nint)self + 4) = false;
        }
        return self;
    }

    /// <summary>
    /// Writes the uint and clears the flag at offset 4.
    /// </summary>
    internal static unsafe BoolRecordB* MarkBoolRecordB(BoolRecordB* self, uint value) {
        *(uint* )((nint)self + 0) = value;
        *(bool* )((nint)self + 4) = false;
        return self;
    }

    /// <summary>
    /// Marks empty by setting the flag at offset 4; the stored uint is left unchanged.
    /// </summary>
    internal static unsafe BoolRecordB* MarkBoolRecordB(BoolRecordB* self, null_type* dummy) {
        *(bool* )((nint)self + 4) = true;
        return self;
    }

    /// <summary>
    /// Same rule for a short at offset 0 with the flag at offset 2.
    /// </summary>
    internal static unsafe BoolRecordC* AssignNullableShort(BoolRecordC* self, BoolRecordC* that) {
        if (*(sbyte* )((nint)that + 2) != 0) {
            *(bool* )((nint)self + 2) = true;
        } else {
            *(short* )((nint)self + 0) = *(short* )((nint)that + 0);
            *(bool* )((nint)self + 2) = false;
        }
        return self;
    }

    /// <summary>
    /// Writes the short and clears the flag at offset 2.
    /// </summary>
    internal static unsafe BoolRecordC* MarkBoolRecordC(BoolRecordC* self, short value) {
        *(short* )((nint)self + 0) = value;
        *(bool* )((nint)self + 2) = false;
        return self;
    }

    internal static unsafe BoolRecordC* MarkBoolRecordC(BoolRecordC* self, null_type* dummy) {
        *(bool* )((nint)self + 2) = true;
        return self;
    }

    /// <summary>
    /// Same rule for an int at offset 0 with the flag at offset 4.
    /// </summary>
    internal static unsafe BoolRecordD* AssignNullableInt(BoolRecordD* self, BoolRecordD* that) {
        if (*(sbyte* )((nint)that + 4) != 0) {
            *(bool* )((nint)self + 4) = true;
        } else {
            *(int* )((nint)self + 0) = *(int* )((nint)that + 0);
            *(bool* )((nint)self + 4) = false;
        }
        return self;
    }

    /// <summary>
    /// Writes the int and clears the flag at offset 4.
    /// </summary>
    internal static unsafe BoolRecordD* MarkBoolRecordD(BoolRecordD* self, int value) {
        *(int* )((nint)self + 0) = value;
        *(bool* )((nint)self + 4) = false;
        return self;
    }

    internal static unsafe BoolRecordD* MarkBoolRecordD(BoolRecordD* self, null_type* dummy) {
        *(bool* )((nint)self + 4) = true;
        return self;
    }

    /// <summary>
    /// Same rule for a double at offset 0; its flag sits after the 8-byte value, at offset 8.
    /// </summary>
    internal static unsafe BoolRecordE* AssignNullableDouble(BoolRecordE* self, BoolRecordE* that) {
        if (*(sbyte* )((nint)that + 8) != 0) {
            *(bool* )((nint)self + 8) = true;
        } else {
            *(double* )((nint)self + 0) = *(double* )((nint)that + 0);
            *(bool* )((nint)self + 8) = false;
        }
        return self;
    }

    /// <summary>
    /// Writes the double and clears the flag at offset 8.
    /// </summary>
    internal static unsafe BoolRecordE* MarkBoolRecordE(BoolRecordE* self, double value) {
        *(double* )((nint)self + 0) = value;
        *(bool* )((nint)self + 8) = false;
        return self;
    }

    internal static unsafe BoolRecordE* MarkBoolRecordE(BoolRecordE* self, null_type* dummy) {
        *(bool* )((nint)self + 8) = true;
        return self;
    }

    /// <summary>
    /// Same rule for a float at offset 0 with the flag at offset 4.
    /// </summary>
    internal static unsafe BoolRecordF* AssignNullableFloat(BoolRecordF* self, BoolRecordF* that) {
        if (*(sbyte* )((nint)that + 4) != 0) {
            *(bool* )((nint)self + 4) = true;
        } else {
            *(float* )((nint)self + 0) = *(float* )((nint)that + 0);
            *(bool* )((nint)self + 4) = false;
        }
        return self;
    }

    internal static unsafe BoolRecordF* MarkBoolRecordF(BoolRecordF* self, float value) {
        *(float* )((nint)self + 0) = value;
        *(bool* )((nint)self + 4) = false;
        return self;
    }

    internal static unsafe BoolRecordF* MarkBoolRecordF(BoolRecordF* self, null_type* dummy) {
        *(bool* )((nint)self + 4) = true;
        return self;
    }

    /// <summary>
    /// Same rule for a one-byte bool at offset 0 with the flag at offset 1; the value is copied as
    /// a raw byte.
    /// </summary>
    internal static unsafe BoolRecordG* AssignNullableBool(BoolRecordG* self, BoolRecordG* that) {
        if (*(sbyte* )((nint)that + 1) != 0) {
            *(bool* )((nint)self + 1) = true;
        } else {
            *(sbyte* )((nint)self + 0) = *(sbyte* )((nint)that + 0);
            *(bool* )((nint)self + 1) = false;
        }
        return self;
    }

    /// <summary>
    /// The bool parameter is marshalled as one byte, which matches the one-byte value slot at
    /// offset 0.
    /// </summary>
    internal static unsafe BoolRecordG* MarkBoolRecordG(BoolRecordG* self, [MarshalAs(UnmanagedType.U1)] bool value) {
        *(bool* )((nint)self + 0) = value;
        *(bool* )((nint)self + 1) = false;
        return self;
    }

    internal static unsafe BoolRecordG* MarkBoolRecordG(BoolRecordG* self, null_type* dummy) {
        *(bool* )((nint)self + 1) = true;
        return self;
    }

    /// <summary>
    /// The handle keeps a pointer to its vector storage at offset 4, and edx receives that storage
    /// together with the item pointer.
    /// </summary>
    internal static unsafe void AddItemToList(PointerVectorHandle* self, MetaDataBase** item) {
        edx(*(std.VectorStorage** )((nint)self + 4), item);
    }

    /// <summary>
    /// Counts used slots as the byte distance from begin to used end shifted right by 2. Example:
    /// begin 0x1000 and end 0x100C span 12 bytes, which gives 3 items.
    /// </summary>
    internal static unsafe int GetVectorSize(PointerVectorHandle* self) {
        std.VectorStorage* storage = *(std.VectorStorage** )((nint)self + 4);
        return (int)((nint)(*(MetaDataBase*** )((nint)storage + 4)) - (nint)(*(MetaDataBase*** )((nint)storage + 0))) >> 2;
    }

    /// <summary>
    /// Moves the used end back to begin, so the count becomes 0 while the storage and capacity
    /// remain. The stored pointers are not released.
    /// </summary>
    internal static unsafe void ResetVectorEnd(PointerVectorHandle* self) {
        std.VectorStorage* storage = *(std.VectorStorage** )((nint)self + 4);
        *(MetaDataBase*** )((nint)storage + 4) = *(MetaDataBase*** )((nint)storage + 0);
    }

    /// <summary>
    /// Forwards directly to FreeVectorStorage.
    /// </summary>
    internal static unsafe void ReleaseVectorStorage(std.VectorStorage* self) {
        FreeVectorStorage(self);
    }

    /// <summary>
    /// Zeroes all three slots, giving an empty vector with no storage; size, capacity and free
    /// count then all read 0.
    /// </summary>
    internal static unsafe std.VectorStorage* InitializeVector(std.VectorStorage* self) {
        *(MetaDataBase*** )((nint)self + 0) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 4) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 8) = default(MetaDataBase* * );
        return self;
    }

    /// <summary>
    /// Passes the block, the slot count and the element size 4 to asa; self is not read.
    /// </summary>
    internal static unsafe void DeallocateItems(std.VectorAllocator* self, MetaDataBase** _Ptr, uint _Count) {
        asa((void* )_Ptr, _Count, 4u);
    }

    /// <summary>
    /// Ignores self and the tag and returns the allocator it was given.
    /// </summary>
    internal static unsafe std.VectorAllocator* PassThroughAllocator(std.VectorAllocator* self, std.VectorAllocator* allocator, std.NilTag nil) {
        return allocator;
    }

    /// <summary>
    /// Offset 8 is the storage-end slot that capacity and free count are measured against;
    /// GetThirdPointerSlot returns the same address.
    /// </summary>
    internal static unsafe MetaDataBase*** GetEndPointerSlot(std.VectorMapRoot* self) {
        return (MetaDataBase*** )((nint)self + 8);
    }

    /// <summary>
    /// Offset 4 is the used-end slot; GetSecondPointerView returns the same address.
    /// </summary>
    internal static unsafe MetaDataBase*** GetSecondPointerSlot(std.VectorMapRoot* self) {
        return (MetaDataBase*** )((nint)self + 4);
    }

    internal static unsafe MetaDataBase*** GetSecondPointerView(std.VectorMapRoot* self) {
        return (MetaDataBase*** )((nint)self + 4);
    }

    /// <summary>
    /// Offset 0 is the begin slot; GetFirstPointerView returns the same address.
    /// </summary>
    internal static unsafe MetaDataBase*** GetFirstPointerSlot(std.VectorMapRoot* self) {
        return (MetaDataBase*** )((nint)self + 0);
    }

    internal static unsafe MetaDataBase*** GetFirstPointerView(std.VectorMapRoot* self) {
        return (MetaDataBase*** )((nint)self + 0);
    }

    /// <summary>
    /// The allocator view shares the map root's own address, so the allocator occupies no bytes of
    /// its own.
    /// </summary>
    internal static unsafe std.VectorAllocator* AsAllocatorRef(std.VectorMapRoot* self) {
        return (std.VectorAllocator* )((nint)self + 0);
    }

    internal static unsafe std.VectorAllocator* AsAllocatorRefAlt(std.VectorMapRoot* self) {
        return (std.VectorAllocator* )((nint)self + 0);
    }

    internal static unsafe void ReleaseNothing(std.VectorMapRoot* self) {
    }

    internal static unsafe void NoOpSwapAllocator(std.VectorMapRoot* self, std.VectorAllocator* _Al) {
    }

    /// <summary>
    /// Zeroes the begin, used-end and storage-end slots, the same as InitializeVector.
    /// </summary>
    internal static unsafe std.VectorMapRoot* InitializeMap(std.VectorMapRoot* self) {
        *(MetaDataBase*** )((nint)self + 0) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 4) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 8) = default(MetaDataBase* * );
        return self;
    }

    internal static unsafe void NoOpRelocate(std.VectorStorage* self, MetaDataBase** first, MetaDataBase** last) {
    }

    /// <summary>
    /// Does nothing when begin is null, so a fresh or already freed vector is left alone.
    /// </summary>
    internal static unsafe void FreeVectorStorage(std.VectorStorage* self) {
        MetaDataBase** _Ptr = *(MetaDataBase*** )((nint)self + 0);
        if (_Ptr != null) {
            // The count passed to asa is the full capacity, storage end minus begin, not just the
            // used count. The three slots are then zeroed so later size and capacity reads give 0.
            asa((void* )_Ptr, (uint)((int)((nint)(*(MetaDataBase*** )((nint)self + 8)) - (nint)_Ptr) >> 2), 4u);
            *(MetaDataBase*** )((nint)self + 0) = default(MetaDataBase* * );
            *(MetaDataBase*** )((nint)self + 4) = default(MetaDataBase* * );
            *(MetaDataBase*** )((nint)self + 8) = default(MetaDataBase* * );
        }
    }

    /// <summary>
    /// Half-open test: true only for begin &lt;= _Ptr &lt; used end. The used end itself and any
    /// slot in the unused capacity give false, and on an empty vector begin equals end, so no
    /// pointer is in range.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsIteratorInRange(std.VectorStorage* self, MetaDataBase** _Ptr) {
        return _Ptr < *(MetaDataBase*** )((nint)self + 4) && *(MetaDataBase*** )((nint)self + 0) <= _Ptr;
    }

    internal static unsafe void NoOpEraseRange(std.VectorStorage* self, MetaDataBase** _First, MetaDataBase** _Last) {
    }

    /// <summary>
    /// Same effect as ResetVectorEnd, applied to the storage directly.
    /// </summary>
    internal static unsafe void ResetVectorEndToBegin(std.VectorStorage* self) {
        *(MetaDataBase*** )((nint)self + 4) = *(MetaDataBase*** )((nint)self + 0);
    }

    /// <summary>
    /// Empty means begin equals used end; a zeroed vector, where both are null, also counts as
    /// empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(std.VectorStorage* self) {
        return *(MetaDataBase*** )((nint)self + 0) == *(MetaDataBase*** )((nint)self + 4) ? true : false;
    }

    /// <summary>
    /// Used count, (used end minus begin) &gt;&gt; 2, returned unsigned.
    /// </summary>
    internal static unsafe uint GetVectorCount(std.VectorStorage* self) {
        return (uint)((int)((nint)(*(MetaDataBase*** )((nint)self + 4)) - (nint)(*(MetaDataBase*** )((nint)self + 0))) >> 2);
    }

    /// <summary>
    /// Fills the iterator with the used end, one past the last item, and returns the same iterator.
    /// </summary>
    internal static unsafe std.VectorIterator2* GetVectorEndIterator(std.VectorStorage* self, std.VectorIterator2* iterator) {
        *(MetaDataBase*** )((nint)iterator + 0) = *(MetaDataBase*** )((nint)self + 4);
        return iterator;
    }

    /// <summary>
    /// Fills the iterator with begin; on an empty vector it equals the end iterator.
    /// </summary>
    internal static unsafe std.VectorIterator2* GetVectorBeginIterator(std.VectorStorage* self, std.VectorIterator2* iterator) {
        *(MetaDataBase*** )((nint)iterator + 0) = *(MetaDataBase*** )((nint)self + 0);
        return iterator;
    }

    /// <summary>
    /// Capacity is measured from begin to storage end; GetVectorFreeCount measures from used end
    /// instead, so count plus free count equals capacity.
    /// </summary>
    internal static unsafe uint GetVectorCapacity(std.VectorStorage* self) {
        return (uint)((int)((nint)(*(MetaDataBase*** )((nint)self + 8)) - (nint)(*(MetaDataBase*** )((nint)self + 0))) >> 2);
    }

    /// <summary>
    /// Views the allocator base as an allocator at the same address, with no offset.
    /// </summary>
    internal static unsafe std.VectorAllocator* AsAllocatorFromBase(std.AllocatorBase* self) {
        return (std.VectorAllocator* )((nint)self + 0);
    }

    internal static unsafe std.VectorAllocator* AsAllocatorFromBaseAlt(std.AllocatorBase* self) {
        return (std.VectorAllocator* )((nint)self + 0);
    }

    /// <summary>
    /// Stores only _Parg in the iterator's single slot; _Pvector is not read.
    /// </summary>
    internal static unsafe std.VectorIterator2* InitializeIterator(std.VectorIterator2* self, MetaDataBase** _Parg, std._Container_base0* _Pvector) {
        *(MetaDataBase*** )((nint)self + 0) = _Parg;
        return self;
    }

    /// <summary>
    /// Returns self without reading _Al, because this allocator carries no state to copy.
    /// </summary>
    internal static unsafe std.AllocatorRef* AssignAllocator(std.AllocatorRef* self, std.AllocatorRef* _Al) {
        return self;
    }

    /// <summary>
    /// Asks arz for _Count slots of 4 bytes each, the third argument being true.
    /// </summary>
    internal static unsafe MetaDataBase** AllocateItems(std.VectorAllocator* self, uint _Count) {
        return (MetaDataBase** )arz(_Count, 4u, true);
    }

    internal static unsafe MetaDataBase*** GetThirdPointerSlot(std.VectorMapRoot* self) {
        return (MetaDataBase*** )((nint)self + 8);
    }

    internal static unsafe std.VectorView* AsBaseView(std.VectorMapRoot* self) {
        return (std.VectorView* )((nint)self + 0);
    }

    internal static unsafe std.VectorView* AsBaseViewAlt(std.VectorMapRoot* self) {
        return (std.VectorView* )((nint)self + 0);
    }

    /// <summary>
    /// Proposes a new capacity of the current capacity plus half of it, but never less than _Count.
    /// </summary>
    internal static unsafe uint ComputeGrowthCapacity(std.VectorStorage* self, uint _Count) {
        uint result;
        uint growth;
        uint oldCapacity = (uint)((int)((nint)(*(MetaDataBase*** )((nint)self + 8)) - (nint)(*(MetaDataBase*** )((nint)self + 0))) >> 2);
        uint half = oldCapacity >> 1;
        // The guard checks that old plus half stays within 1073741823, the same limit
        // GetMaxCapacity returns; if it would not, growth falls to 0 and _Count wins below.
        if (1073741823u - half < oldCapacity) {
            growth = 0u;
        } else {
            growth = half + oldCapacity;
        }
        result = growth;
        uint chosen;
        // Example: capacity 10 gives half 5 and growth 15, so a request for 12 yields 15 and a
        // request for 20 yields 20. Capacity 0 gives growth 0, so the request itself is returned.
        if (growth >= _Count) {
            chosen = result;
        } else {
            chosen = _Count;
        }
        result = chosen;
        return result;
    }

    /// <summary>
    /// A fixed limit that does not depend on this vector's contents; GetMaxAllocCount,
    /// GetMaxAllocatorCount and GetMaxVectorCount return the same value.
    /// </summary>
    internal static unsafe uint GetMaxCapacity(std.VectorStorage* self) {
        return 1073741823u;
    }

    /// <summary>
    /// Free slots between used end and storage end; this is 0 for a full or zeroed vector.
    /// </summary>
    internal static unsafe uint GetVectorFreeCount(std.VectorStorage* self) {
        return (uint)((int)((nint)(*(MetaDataBase*** )((nint)self + 8)) - (nint)(*(MetaDataBase*** )((nint)self + 4))) >> 2);
    }

    /// <summary>
    /// Same call as DeallocateItems: block, count and element size 4 go to asa.
    /// </summary>
    internal static unsafe void DeallocateVectorItems(std.AllocatorRef* self, MetaDataBase** _Ptr, uint _Count) {
        asa((void* )_Ptr, _Count, 4u);
    }

    internal static unsafe std.VectorView* AsVectorView(std.AllocatorBase* self) {
        return (std.VectorView* )((nint)self + 0);
    }

    internal static unsafe std.VectorView* AsVectorViewAlt(std.AllocatorBase* self) {
        return (std.VectorView* )((nint)self + 0);
    }

    internal static unsafe uint GetMaxAllocCount(std.VectorAllocator* self, std.NilTag nil) {
        return 1073741823u;
    }

    /// <summary>
    /// Same request as AllocateItems: _Count slots of 4 bytes from arz.
    /// </summary>
    internal static unsafe MetaDataBase** AllocateVectorItems(std.AllocatorRef* self, uint _Count) {
        return (MetaDataBase** )arz(_Count, 4u, true);
    }

    internal static unsafe std.AllocatorRef* AssignAllocatorOp(std.AllocatorRef* self, std.AllocatorRef* other) {
        return self;
    }

    internal static unsafe uint GetMaxAllocatorCount(std.AllocatorRef* _Al) {
        return 1073741823u;
    }

    internal static unsafe uint GetMaxVectorCount(std.AllocatorRef* self) {
        return 1073741823u;
    }

    /// <summary>
    /// Forwards self, node and key to csr, then returns the node it was given rather than anything
    /// from csr.
    /// </summary>
    internal static unsafe std.MapNode* CreateMapNode(std.MapContainer* self, std.MapNode* node, ValnerelString* _Keyval) {
        csr(self, node, _Keyval);
        return node;
    }

    /// <summary>
    /// Returns false whatever allocators are passed; AlwaysTrueCompare and AlwaysTrueCompareAlloc
    /// are the always-true counterparts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysFalseCompare(std.VectorAllocator* _Left, std.VectorAllocator* _Right) {
        return false;
    }

    /// <summary>
    /// Copies the pointer run from _First up to _Last with memmove, so overlapping source and
    /// destination are handled. Returns the slot just past the last one written.
    /// </summary>
    internal static unsafe MetaDataBase** CopyRangeForward(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest) {
        // Example: three pointers span 12 bytes, so the result is _Dest advanced by 12 bytes,
        // three slots on. An empty range copies nothing and returns _Dest.
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    /// <summary>
    /// Same copy as CopyRangeForward; self is not read.
    /// </summary>
    internal static unsafe MetaDataBase** CopyRangeToPointer(std.VectorStorage* self, MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Ptr) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Ptr,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Ptr);
    }

    internal static unsafe MetaDataBase** PassThroughPointerVal(MetaDataBase** _Val) {
        return _Val;
    }

    internal static unsafe MetaDataBase** PassThroughPointerPtr(MetaDataBase** _Ptr) {
        return _Ptr;
    }

    internal static unsafe MetaDataBase** PassThroughPointerArg(MetaDataBase** _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer held in *value into *_Ptr and skips the write when the destination is
    /// null. value is read only when _Ptr is non-null.
    /// </summary>
    internal static unsafe void AssignIfNotNull(std.VectorAllocator* self, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    /// <summary>
    /// Zeroes the three slots and ignores _Al.
    /// </summary>
    internal static unsafe std.VectorMapRoot* InitializeAllocatorMap(std.VectorMapRoot* self, std.VectorAllocator* _Al) {
        *(MetaDataBase*** )((nint)self + 0) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 4) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 8) = default(MetaDataBase* * );
        return self;
    }

    internal static unsafe std.VectorAllocator* AsAllocatorCopy(std.VectorAllocator* self, std.AllocatorRef* _Right) {
        return self;
    }

    internal static unsafe void NoOpSwapBase(std.VectorAllocator* _Left, std.VectorAllocator* _Right) {
    }

    /// <summary>
    /// Zeroes the three slots; the tag only selects this overload and is not read.
    /// </summary>
    internal static unsafe std.AllocatorBase* InitializeZeroArgs(std.AllocatorBase* self, std._Zero_then_variadic_args_t argsTag) {
        *(MetaDataBase*** )((nint)self + 0) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 4) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 8) = default(MetaDataBase* * );
        return self;
    }

    internal static unsafe void NoOpDeallocateRange(MetaDataBase** _First, MetaDataBase** _Last, std.VectorAllocator* _Al) {
    }

    internal static unsafe MetaDataBase** PassThroughPointerValue(MetaDataBase** _Val) {
        return _Val;
    }

    /// <summary>
    /// Same conditional store as AssignIfNotNull.
    /// </summary>
    internal static unsafe void AssignIfNotNullA(std.VectorAllocator* self, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    internal static unsafe void AssignIfNotNullB(std.VectorAllocator* self, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    /// <summary>
    /// Same memmove copy as CopyRangeToPointer, returning the slot past the last written.
    /// </summary>
    internal static unsafe MetaDataBase** CopyRangeToPointerAlt(std.VectorStorage* self, MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Ptr) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Ptr,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Ptr);
    }

    /// <summary>
    /// Zeroes the begin, used-end and storage-end slots of the view.
    /// </summary>
    internal static unsafe std.VectorView* InitializeVectorView(std.VectorView* self) {
        *(MetaDataBase*** )((nint)self + 0) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 4) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 8) = default(MetaDataBase* * );
        return self;
    }

    internal static unsafe std.VectorAllocator* AsAllocatorSelf(std.VectorAllocator* self) {
        return self;
    }

    internal static unsafe std.AllocatorRef* AsAllocatorValue(std.AllocatorRef* self) {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueCompare(std.VectorAllocator* _Left, std.VectorAllocator* _Right) {
        return true;
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* PassThroughTagPointer(std._Really_trivial_ptr_iterator_tag* self, MetaDataBase*** first, MetaDataBase*** last) {
        return self;
    }

    /// <summary>
    /// The iterator tag only selects this overload; the copy is the same memmove as
    /// CopyRangeForward.
    /// </summary>
    internal static unsafe MetaDataBase** CopyTrivialRange(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std._Trivially_copyable_ptr_iterator_tag tag) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    /// <summary>
    /// The allocator is not used; only the memmove and the returned end slot matter.
    /// </summary>
    internal static unsafe MetaDataBase** CopyRangeWithAllocator(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.VectorAllocator* _Al) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    internal static unsafe void AssignIfNotNullC(std.AllocatorRef* _Al, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    internal static unsafe std.VectorAllocator* PassThroughAllocArg(std.VectorAllocator* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Zeroes the three slots; the tag and _Val1 are not read.
    /// </summary>
    internal static unsafe std.AllocatorBase* InitializeWithValue(std.AllocatorBase* self, std._One_then_variadic_args_t argsTag, std.VectorAllocator* _Val1) {
        *(MetaDataBase*** )((nint)self + 0) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 4) = default(MetaDataBase* * );
        *(MetaDataBase*** )((nint)self + 8) = default(MetaDataBase* * );
        return self;
    }

    internal static unsafe std.AllocatorRef* PassThroughAllocValue(std.AllocatorRef* _Arg) {
        return _Arg;
    }

    internal static unsafe void NoOpDestroyAlloc(std.VectorAllocator* left, std.VectorAllocator* right, std.AllocatorTagAlt tag) {
    }

    internal static unsafe void NoOpDestroyRangeAlloc(MetaDataBase** first, MetaDataBase** last, std.VectorAllocator* allocator, std.AllocatorTag2 tag) {
    }

    internal static unsafe MetaDataBase** PassThroughPointerArgument(MetaDataBase** _Arg) {
        return _Arg;
    }

    internal static unsafe void AssignIfNotNullD(std.AllocatorRef* _Al, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    internal static unsafe MetaDataBase** PassThroughPointerParam(MetaDataBase** _Arg) {
        return _Arg;
    }

    internal static unsafe void AssignIfNotNullE(std.AllocatorRef* _Al, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    internal static unsafe MetaDataBase** CopyRangeWithAllocatorAlt(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.VectorAllocator* _Al) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    internal static unsafe std.VectorAllocator* AsAllocatorSelfWith(std.VectorAllocator* self, std.VectorAllocator* _Right) {
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysTrueCompareAlloc(std.AllocatorRef* left, std.AllocatorRef* right) {
        return true;
    }

    /// <summary>
    /// Stores the string pointer in the holder's only slot at offset 0; the string itself is not
    /// copied.
    /// </summary>
    internal static unsafe std.ValnerelStringHolder* InitializeValnerelStringHolder(std.ValnerelStringHolder* self, ValnerelString* value) {
        *(ValnerelString** )((nint)self + 0) = value;
        return self;
    }

    /// <summary>
    /// Builds the node first through cty, which views self as MapBaseAlt and receives the piecewise
    /// tag, key holder and value arguments.
    /// </summary>
    internal static unsafe std.MapNodeRef* EmplaceMapNodeAt(std.MapBase* self, std.MapNodeRef* result, std.MapWhereTag _Where, std.piecewise_construct_t* piecewise, std.ValnerelStringHolder* keyHolder, std.NativeAssignable* valueArgs) {
        std.MapNodeBase* node = cty((std.MapBaseAlt* )self, piecewise, keyHolder, valueArgs);
        // clm receives the result slot, the position tag, the storage area 16 bytes into the node,
        // and the node itself; the same result pointer is then returned.
        clm(self, result, _Where, (std.MapNodeStorage* )((nint)node + 16), node);
        return result;
    }

    internal static unsafe MetaDataBase** CopyRangeTrivial(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    internal static unsafe MetaDataBase** PassThroughSource(MetaDataBase** _Src) {
        return _Src;
    }

    internal static unsafe MetaDataBase** CopyRangeWithAllocatorB(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.VectorAllocator* _Al) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    /// <summary>
    /// Stores _Src into the slot _Dest points to and returns _Dest, not the stored value.
    /// </summary>
    internal static unsafe MetaDataBase*** AssignPointerRef(MetaDataBase*** _Dest, MetaDataBase** _Src) {
        *(MetaDataBase*** )((nint)_Dest) = _Src;
        return _Dest;
    }

    internal static unsafe void AssignIfNotNullF(std.AllocatorRef* self, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    internal static unsafe MetaDataBase** CopyRangeWithAllocatorC(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.VectorAllocator* _Al) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    internal static unsafe void AssignIfNotNullG(std.AllocatorRef* self, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    internal static unsafe void AssignIfNotNullH(std.AllocatorRef* self, MetaDataBase** _Ptr, MetaDataBase** value) {
        if (_Ptr != null) {
            *(MetaDataBase*** )((nint)_Ptr) = *(MetaDataBase*** )((nint)value);
        }
    }

    internal static unsafe MetaDataBase** CopyRangeWithAllocatorD(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.VectorAllocator* _Al) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    internal static unsafe std.VectorAllocator* PassThroughAllocArgAlt(std.VectorAllocator* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Returns the raw pointer held in the iterator's only slot.
    /// </summary>
    internal static unsafe MetaDataBase** ReadPointerFromIter(std.VectorIterator2* self) {
        return *(MetaDataBase*** )((nint)self + 0);
    }

    /// <summary>
    /// Same store as InitializeValnerelStringHolder: the pointer goes to offset 0.
    /// </summary>
    internal static unsafe std.ValnerelStringHolder* AssignValnerelStringThisArg(std.ValnerelStringHolder* self, ValnerelString* _This_arg) {
        *(ValnerelString** )((nint)self + 0) = _This_arg;
        return self;
    }

    internal static unsafe std.ValnerelStringHolder* PassThroughHolder(std.ValnerelStringHolder* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Both tags and the allocator are ignored; this is the plain memmove copy.
    /// </summary>
    internal static unsafe MetaDataBase** CopyRangeTagged(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.VectorAllocator* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.AllocatorTag2 allocatorTag) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* PassThroughTagPointerAlt(std._Really_trivial_ptr_iterator_tag* self, MetaDataBase*** first, MetaDataBase*** last) {
        return self;
    }

    internal static unsafe MetaDataBase** CopyRangeTaggedAlt(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.VectorAllocator* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.AllocatorTag2 allocatorTag) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* PassThroughTagPointerB(std._Really_trivial_ptr_iterator_tag* self, MetaDataBase*** first, MetaDataBase*** last) {
        return self;
    }

    internal static unsafe MetaDataBase** CopyRangeTaggedB(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest, std.VectorAllocator* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.AllocatorTag2 allocatorTag) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    /// <summary>
    /// Stores the string pointer at offset 0 of the slot and returns the slot.
    /// </summary>
    internal static unsafe std.ValnerelStringSlot* InitializeValnerelStringSlot(std.ValnerelStringSlot* self, ValnerelString* _Arg) {
        *(ValnerelString** )((nint)self + 0) = _Arg;
        return self;
    }

    internal static unsafe MetaDataBase** CopyRangeTrivialAlt(MetaDataBase** _First, MetaDataBase** _Last, MetaDataBase** _Dest) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove( _Dest,  _First, byteCount);
        return (MetaDataBase** )(byteCount + (nint)_Dest);
    }

    internal static unsafe std.ValnerelStringHolder* PassThroughHolderAlt(std.ValnerelStringHolder* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Reads back the pointer that InitializeValnerelStringHolder or AssignValnerelStringThisArg
    /// stored at offset 0.
    /// </summary>
    internal static unsafe ValnerelString* ReadValnerelStringFromHolder(std.ValnerelStringHolder* _Tuple) {
        return *(ValnerelString** )((nint)_Tuple + 0);
    }

    internal static unsafe ValnerelString* PassThroughValnerelString(ValnerelString* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Here self is the source and tgt the destination, the reverse of AssignBoolRecord's roles.
    /// The base part goes through bvs rather than bvf, then the same nullable rule is applied at
    /// offsets 72 and 73. CloneBoolRecord uses this to fill its fresh record.
    /// </summary>
    internal static unsafe void AssignBoolRecordBase(MetaDataBool* self, MetaDataBool* tgt) {
        bvs((MetaDataBase* )self, (MetaDataBase* )tgt);
        if (*(sbyte* )((nint)self + 72 + 1) != 0) {
            *(bool* )((nint)tgt + 72 + 1) = true;
        } else {
            *(sbyte* )((nint)tgt + 72) = *(sbyte* )((nint)self + 72);
            *(bool* )((nint)tgt + 72 + 1) = false;
        }
    }

    internal static unsafe MetaDataBase* CloneBoolRecord(MetaDataBool* self) {
        MetaDataBool* clone;
        MetaDataBool* memory = (MetaDataBool* )@new(76u);
        bool constructed = false;
        try {
            // A null allocation yields a null clone without calling cnh.
            if (memory != null) {
                clone = cnh(memory);
            } else {
                clone = null;
            }
            constructed = true;
        } finally {
            // constructed stays false only if cnh threw; the 76 bytes are then passed back to
            // delete before the exception continues.
            if (constructed == false) {
                delete((void* )memory, 76u);
            }
        }
        AssignBoolRecordBase(self, clone);
        return (MetaDataBase* )clone;
    }

    /// <summary>
    /// Follows the same allocate, guard and copy sequence as CloneBoolRecord with 120 bytes and
    /// cnl, then passes self and the clone to cuu.
    /// </summary>
    internal static unsafe MetaDataBase* CloneDateTimeRecord(MetaDataDateTime* self) {
        MetaDataDateTime* clone;
        MetaDataDateTime* memory = (MetaDataDateTime* )@new(120u);
        bool constructed = false;
        try {
            if (memory != null) {
                clone = cnl(memory);
            } else {
                clone = null;
            }
            constructed = true;
        } finally {
            if (constructed == false) {
                delete((void* )memory, 120u);
            }
        }
        cuu(self, clone);
        return (MetaDataBase* )clone;
    }

    /// <summary>
    /// Follows the same sequence with 104 bytes and cnp, then passes self and the clone to cuy.
    /// </summary>
    internal static unsafe MetaDataBase* CloneDecimalRecord(MetaDataDecimal* self) {
        MetaDataDecimal* clone;
        MetaDataDecimal* memory = (MetaDataDecimal* )@new(104u);
        bool constructed = false;
        try {
            if (memory != null) {
                clone = cnp(memory);
            } else {
                clone = null;
            }
            constructed = true;
        } finally {
            if (constructed == false) {
                delete((void* )memory, 104u);
            }
        }
        cuy(self, clone);
        return (MetaDataBase* )clone;
    }

    /// <summary>
    /// Follows the same sequence with 120 bytes and cnt, then passes self and the clone to cvc; the
    /// size matches DestroyDoubleRecord.
    /// </summary>
    internal static unsafe MetaDataBase* CloneDoubleRecord(MetaDataDouble* self) {
        MetaDataDouble* clone;
        MetaDataDouble* memory = (MetaDataDouble* )@new(120u);
        bool constructed = false;
        try {
            if (memory != null) {
                clone = cnt(memory);
            } else {
                clone = null;
            }
            constructed = true;
        } finally {
            if (constructed == false) {
                delete((void* )memory, 120u);
            }
        }
        cvc(self, clone);
        return (MetaDataBase* )clone;
    }
}
