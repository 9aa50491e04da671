/*
 * Static helpers that connect managed code to native C++ records through raw pointers. They cover
 * four areas: accessors and copy routines for a vector of 16-byte GUID entries;
 * destroy-then-optionally-free routines for native batch-log, buffer, protocol, partner and
 * contract records; byte-string measuring, comparison and wide-char conversion; and mapping
 * between native contracts and managed DTO objects. Native layouts are read at fixed byte offsets
 * with 32-bit pointer slots, so each offset must match the native struct exactly. Native contracts
 * reach the DTO side through a converter whose result handle sits at offset 4. Each Map*ToDTO call
 * stores its DTO in that handle, and ConvertContractToDTO reads it back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using msclr;
using std;

internal partial class Module1
{
    /// <summary>
    /// Sized native delete, implemented in unmanaged code. The Destroy* routines pass each record's
    /// byte size as the second argument.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig|MethodImplOptions.Unmanaged)]
    internal static extern unsafe void delete(void* p0, uint p1);

    /// <summary>
    /// Unsized native delete overload, also implemented in unmanaged code.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig|MethodImplOptions.Unmanaged)]
    internal static extern unsafe void delete(void* p0);

    /// <summary>
    /// Does nothing. The allocator holds no state and sbyte* slots need no destruction, so there is
    /// nothing to release.
    /// </summary>
    internal static unsafe void DestroyAllocator(AllocatorTag* allocator, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Identity helper that hands back the same pointer it was given.
    /// </summary>
    internal static unsafe sbyte** ReturnArgument(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer value held in source into the slot at _Ptr. A null slot is skipped and
    /// nothing is written.
    /// </summary>
    internal static unsafe void AssignPointerFromSource(AllocatorTag* allocator, sbyte** _Ptr, sbyte** source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    /// <summary>
    /// Returns self without reading _Right. The tag type carries no data to copy.
    /// </summary>
    internal static unsafe ForwardTag* ForwardDg(ForwardTag* self, ForwardTag* _Right)
    {
        return self;
    }

    /// <summary>
    /// No-op, like DestroyAllocator: the allocator keeps no state to reset.
    /// </summary>
    internal static unsafe void ResetAllocator(AllocatorTag* allocator, sbyte** _Ptr)
    {
    }

    /// <summary>
    /// Same behaviour as AssignPointerFromSource: it writes through _Ptr only when _Ptr is not
    /// null.
    /// </summary>
    internal static unsafe void AssignAllocatorPointer(AllocatorTag* allocator, sbyte** _Ptr, sbyte** source)
    {
        if (_Ptr != null)
        {
            *_Ptr = *source;
        }
    }

    /// <summary>
    /// Runs awd on the record first, then frees its memory only when bit 0 of flags is set. For
    /// example, flags 1 destroys and frees 160 bytes, while flags 0 destroys only. self is returned
    /// in both cases.
    /// </summary>
    internal static unsafe void* DestroyBatchLog(BatchLog* self, uint flags)
    {
        awd(self);
        if ((flags & 1) != 0)
        {
            delete(self, 160);
        }
        return self;
    }

    /// <summary>
    /// Copies an optional 64-bit value whose byte at offset 8 is an "empty" flag, where nonzero
    /// means no value. An empty source only marks self empty and leaves self's old 8 bytes
    /// untouched. A filled source copies the long and clears the flag.
    /// </summary>
    internal static unsafe OptionalLong* CopyOptionalLong(OptionalLong* self, OptionalLong* that)
    {
        if (*(sbyte*)((IntPtr)that + 8) != 0)
        {
            *(sbyte*)((IntPtr)self + 8) = 1;
        }
        else
        {
            *(long*)self = *(long*)that;
            *(sbyte*)((IntPtr)self + 8) = 0;
        }
        return self;
    }

    /// <summary>
    /// Marks the optional empty by setting the flag byte at offset 8 to 1. The stored long is left
    /// as it was.
    /// </summary>
    internal static unsafe OptionalLong* SetOptionalEmpty(OptionalLong* self)
    {
        *(sbyte*)((IntPtr)self + 8) = 1;
        return self;
    }

    /// <summary>
    /// Same destroy-then-maybe-free pattern as DestroyBatchLog, calling awk and freeing 192 bytes
    /// when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyBatchLogInternal(BatchLogInternal* self, uint flags)
    {
        awk(self);
        if ((flags & 1) != 0)
        {
            delete(self, 192);
        }
        return self;
    }

    /// <summary>
    /// No-op: this container base carries no debug or iterator bookkeeping.
    /// </summary>
    internal static unsafe void ResetContainerBase(_Container_base0* self)
    {
    }

    /// <summary>
    /// No-op: iterators are not registered with their container.
    /// </summary>
    internal static unsafe void ResetIteratorBase(_Iterator_base0* self, void* _Cont)
    {
    }

    /// <summary>
    /// Destroy-then-maybe-free for a batch log item. It calls awr and frees 160 bytes when bit 0 of
    /// flags is set.
    /// </summary>
    internal static unsafe void* DestroyBatchLogItem(BatchLogItem* self, uint flags)
    {
        awr(self);
        if ((flags & 1) != 0)
        {
            delete(self, 160);
        }
        return self;
    }

    /// <summary>
    /// Releases the vector's heap block by delegating to ReleaseVectorStorage, which also resets
    /// all three slots to zero.
    /// </summary>
    internal static unsafe void ReleaseVector(GuidNode* self)
    {
        ReleaseVectorStorage(self);
    }

    /// <summary>
    /// Puts the vector in its empty state: begin (offset 0), end (offset 4) and capacity end
    /// (offset 8) are all zero, so size and capacity read as 0.
    /// </summary>
    internal static unsafe GuidNode* InitVector(GuidNode* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Returns a block of _Count GUIDs to asa, with 16 as the element size. _Count must be the
    /// count that was allocated, not the current size.
    /// </summary>
    internal static unsafe void DeallocateGuidArray(AllocatorHandle* self, _GUID* _Ptr, uint _Count)
    {
        asa(_Ptr, _Count, 16);
    }

    /// <summary>
    /// Returns the second allocator and ignores self. The allocator is stateless, so either one
    /// serves.
    /// </summary>
    internal static unsafe AllocatorHandle* ReturnSecondAllocator(AllocatorHandle* self, AllocatorHandle* other, NilTag nil)
    {
        return other;
    }

    /// <summary>
    /// The capacity-end pointer lives in the third 32-bit slot, at offset 8.
    /// </summary>
    internal static unsafe _GUID** GetCapacityPointer(VectorPointers* self)
    {
        return (_GUID**)((IntPtr)self + 8);
    }

    /// <summary>
    /// The end pointer, one past the last used GUID, lives in the second slot at offset 4.
    /// </summary>
    internal static unsafe _GUID** GetEndPointer(VectorPointers* self)
    {
        return (_GUID**)((IntPtr)self + 4);
    }

    /// <summary>
    /// Read-only twin of GetEndPointer that returns the same offset-4 slot.
    /// </summary>
    internal static unsafe _GUID** GetEndPointerView(VectorPointers* self)
    {
        return (_GUID**)((IntPtr)self + 4);
    }

    /// <summary>
    /// The begin pointer is the first slot, so the struct address itself is returned.
    /// </summary>
    internal static unsafe _GUID** GetBeginPointer(VectorPointers* self)
    {
        return (_GUID**)self;
    }

    /// <summary>
    /// Read-only twin of GetBeginPointer.
    /// </summary>
    internal static unsafe _GUID** GetBeginPointerView(VectorPointers* self)
    {
        return (_GUID**)self;
    }

    /// <summary>
    /// Reinterprets the vector header as its allocator at the same address. The allocator occupies
    /// no bytes of its own.
    /// </summary>
    internal static unsafe AllocatorHandle* AsAllocatorRef(VectorPointers* self)
    {
        return (AllocatorHandle*)self;
    }

    internal static unsafe AllocatorHandle* AsAllocatorRefView(VectorPointers* self)
    {
        return (AllocatorHandle*)self;
    }

    /// <summary>
    /// No-op: the vector base has nothing to tear down.
    /// </summary>
    internal static unsafe void ResetVectorBase(VectorPointers* self)
    {
    }

    /// <summary>
    /// No-op: the allocator is stateless, so there is nothing to store.
    /// </summary>
    internal static unsafe void AssignVectorAllocator(VectorPointers* self, AllocatorHandle* _Al)
    {
    }

    /// <summary>
    /// Zeroes the begin, end and capacity slots, giving an empty vector with no heap block.
    /// </summary>
    internal static unsafe VectorPointers* InitVectorEmpty(VectorPointers* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Frees the heap block and leaves the vector empty. Nothing is freed when begin is null.
    /// </summary>
    internal static unsafe void ReleaseVectorStorage(GuidNode* self)
    {
        uint num = *(uint*)self;
        if (num == 0)
        {
            return;
        }
        // The free count comes from capacity end minus begin, not from end. For example, begin
        // 0x1000 and capacity end 0x1040 give 64 bytes, and 64 >> 4 gives 4 GUIDs.
        asa((void*)num, (uint)((int)(*(uint*)((IntPtr)self + 8) - num) >> 4), 16);
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
    }

    /// <summary>
    /// No-op: GUIDs hold no resources, so destroying a range needs no per-element work.
    /// </summary>
    internal static unsafe void DestroyRange(GuidNode* self, _GUID* _First, _GUID* _Last)
    {
    }

    /// <summary>
    /// Clears the vector by moving end back to begin. The block and its capacity are kept for
    /// reuse.
    /// </summary>
    internal static unsafe void ResetEndToStart(GuidNode* self)
    {
        *(int*)((IntPtr)self + 4) = *(int*)self;
    }

    /// <summary>
    /// The vector is empty exactly when the begin and end slots hold the same address.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(GuidNode* self)
    {
        return *(uint*)self == *(uint*)((IntPtr)self + 4);
    }

    /// <summary>
    /// Size is the byte distance from begin to end shifted right by 4, since each GUID is 16 bytes.
    /// For example, begin 0x1000 and end 0x1030 give 48 bytes, which is 3 elements.
    /// </summary>
    internal static unsafe uint GetVectorSize(GuidNode* self)
    {
        return (uint)(*(int*)((IntPtr)self + 4) - *(int*)self >> 4);
    }

    /// <summary>
    /// Writes the end address into the caller-supplied iterator and returns that iterator.
    /// </summary>
    internal static unsafe VectorIterator* GetEndIterator(GuidNode* self, VectorIterator* _Result)
    {
        *(int*)_Result = *(int*)((IntPtr)self + 4);
        return _Result;
    }

    /// <summary>
    /// Writes the begin address into the caller-supplied iterator.
    /// </summary>
    internal static unsafe VectorIterator* GetBeginIterator(GuidNode* self, VectorIterator* _Result)
    {
        *(int*)_Result = *(int*)self;
        return _Result;
    }

    /// <summary>
    /// Capacity is measured like size, but uses the capacity-end slot at offset 8 in place of end.
    /// </summary>
    internal static unsafe uint GetVectorCapacity(GuidNode* self)
    {
        return (uint)(*(int*)((IntPtr)self + 8) - *(int*)self >> 4);
    }

    /// <summary>
    /// Reinterprets the range base as its zero-size allocator at the same address.
    /// </summary>
    internal static unsafe AllocatorHandle* AsAllocatorFromRange(ContainerBase* self)
    {
        return (AllocatorHandle*)self;
    }

    internal static unsafe AllocatorHandle* AsAllocatorFromRangeView(ContainerBase* self)
    {
        return (AllocatorHandle*)self;
    }

    /// <summary>
    /// Stores only the element pointer in the iterator. _Pvector is ignored because iterators are
    /// not tied to a container.
    /// </summary>
    internal static unsafe VectorIterator* InitIteratorFromPointer(VectorIterator* self, _GUID* _Parg, _Container_base0* _Pvector)
    {
        *(_GUID**)self = _Parg;
        return self;
    }

    /// <summary>
    /// Returns self and ignores _Al.
    /// </summary>
    internal static unsafe AllocatorRefBase* ReturnSelfAllocatorRef(AllocatorRefBase* self, AllocatorRefBase* _Al)
    {
        return self;
    }

    /// <summary>
    /// Asks arz for _Count elements of 16 bytes each and returns the block as a GUID pointer.
    /// </summary>
    internal static unsafe _GUID* AllocateGuidBlock(AllocatorHandle* self, uint _Count)
    {
        return (_GUID*)arz(_Count, 16, true);
    }

    internal static unsafe _GUID** GetCapacityPointerView(VectorPointers* self)
    {
        return (_GUID**)((IntPtr)self + 8);
    }

    /// <summary>
    /// The container part begins at offset 0 of the vector header, so the address is reused
    /// unchanged.
    /// </summary>
    internal static unsafe ContainerAlias* AsContainerRef(VectorPointers* self)
    {
        return (ContainerAlias*)self;
    }

    internal static unsafe ContainerAlias* AsContainerRefView(VectorPointers* self)
    {
        return (ContainerAlias*)self;
    }

    /// <summary>
    /// Fixed element limit. 268435455 × 16 = 4294967280 bytes, which still fits in a 32-bit uint.
    /// </summary>
    internal static unsafe uint GetMaxVectorSize(GuidNode* self)
    {
        return 268435455u;
    }

    /// <summary>
    /// Same deallocation as DeallocateGuidArray, reached through the other allocator type.
    /// </summary>
    internal static unsafe void DeallocateGtArray(AllocatorRefBase* self, _GUID* _Ptr, uint _Count)
    {
        asa(_Ptr, _Count, 16);
    }

    internal static unsafe ContainerAlias* AsRangeContainer(ContainerBase* self)
    {
        return (ContainerAlias*)self;
    }

    internal static unsafe ContainerAlias* AsRangeContainerView(ContainerBase* self)
    {
        return (ContainerAlias*)self;
    }

    /// <summary>
    /// Returns the same fixed limit as GetMaxVectorSize.
    /// </summary>
    internal static unsafe uint GetMaxSizeForNil(AllocatorHandle* self, NilTag nil)
    {
        return 268435455u;
    }

    /// <summary>
    /// Same allocation as AllocateGuidBlock, reached through the other allocator type.
    /// </summary>
    internal static unsafe _GUID* AllocateGtBlock(AllocatorRefBase* self, uint _Count)
    {
        return (_GUID*)arz(_Count, 16, true);
    }

    /// <summary>
    /// Assignment between stateless allocator references copies nothing and returns self.
    /// </summary>
    [SpecialName]
    internal static unsafe AllocatorRefBase* AssignTrivialRef(AllocatorRefBase* self, AllocatorRefBase* other)
    {
        return self;
    }

    /// <summary>
    /// Reports the same limit as GetMaxVectorSize, taking the allocator as a plain argument.
    /// </summary>
    internal static unsafe uint GetMaxSizeGt(AllocatorRefBase* _Al)
    {
        return 268435455u;
    }

    internal static unsafe uint GetMaxSizeGtAlt(AllocatorRefBase* self)
    {
        return 268435455u;
    }

    /// <summary>
    /// Returns false for any pair of allocators; neither argument is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysNotEqualAllocator(AllocatorHandle* _Left, AllocatorHandle* _Right)
    {
        return false;
    }

    /// <summary>
    /// Copies the GUID range byte for byte and returns the address just past the last written byte.
    /// Because memmove is used, the source and destination ranges may overlap.
    /// </summary>
    internal static unsafe _GUID* CopyRangeTrivial(_GUID* _First, _GUID* _Last, _GUID* _Dest)
    {
        // The byte count is the raw pointer difference. For example, three GUIDs give 48 bytes,
        // and the return value is _Dest + 48.
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    /// <summary>
    /// Same copy as CopyRangeTrivial. The GuidNode argument is not used.
    /// </summary>
    internal static unsafe _GUID* CopyRangeWithPointer(GuidNode* _PAl, _GUID* _First, _GUID* _Last, _GUID* _Ptr)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Ptr, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Ptr)));
    }

    /// <summary>
    /// Zeroes all three slots. The passed allocator is not stored because it holds no state.
    /// </summary>
    internal static unsafe VectorPointers* InitContainerAllocator(VectorPointers* self, AllocatorHandle* _Al)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    internal static unsafe AllocatorHandle* ReturnAllocatorFromGt(AllocatorHandle* self, AllocatorRefBase* _Right)
    {
        return self;
    }

    /// <summary>
    /// No-op: swapping stateless allocators exchanges nothing.
    /// </summary>
    internal static unsafe void NoOpAllocatorSwap(AllocatorHandle* _Left, AllocatorHandle* _Right)
    {
    }

    /// <summary>
    /// Zeroes the three pointer slots. The tag argument only selects this overload.
    /// </summary>
    internal static unsafe ContainerBase* InitRangeZeroVariadic(ContainerBase* self, _Zero_then_variadic_args_t tag)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// No-op: the GUID elements need no destruction.
    /// </summary>
    internal static unsafe void DestroyRangeAllocator(_GUID* _First, _GUID* _Last, AllocatorHandle* _Al)
    {
    }

    /// <summary>
    /// Zeroes the three slots, giving an empty container.
    /// </summary>
    internal static unsafe ContainerAlias* InitContainerGu(ContainerAlias* self)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    internal static unsafe AllocatorHandle* ReturnSelfAllocator(AllocatorHandle* self)
    {
        return self;
    }

    internal static unsafe AllocatorRefBase* ReturnSelfGt(AllocatorRefBase* self)
    {
        return self;
    }

    /// <summary>
    /// Returns true for any pair of allocators without reading either one.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysEqualAllocator(AllocatorHandle* _Left, AllocatorHandle* _Right)
    {
        return true;
    }

    /// <summary>
    /// Returns self. The first and last pointers are not read.
    /// </summary>
    internal static unsafe _Really_trivial_ptr_iterator_tag* ReturnTrivialIteratorTag(_Really_trivial_ptr_iterator_tag* self, _GUID** first, _GUID** last)
    {
        return self;
    }

    /// <summary>
    /// Same memmove copy; the tag argument only selects this overload.
    /// </summary>
    internal static unsafe _GUID* CopyRangeTrivialTag(_GUID* _First, _GUID* _Last, _GUID* _Dest, _Trivially_copyable_ptr_iterator_tag tag)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    /// <summary>
    /// Same memmove copy; the allocator argument is not used.
    /// </summary>
    internal static unsafe _GUID* CopyRangeWithAllocator(_GUID* _First, _GUID* _Last, _GUID* _Dest, AllocatorHandle* _Al)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    internal static unsafe AllocatorHandle* ReturnArgAllocator(AllocatorHandle* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes the three slots. The tag and allocator arguments are not stored.
    /// </summary>
    internal static unsafe ContainerBase* InitRangeOneVariadic(ContainerBase* self, _One_then_variadic_args_t tag, AllocatorHandle* _Val1)
    {
        *(int*)self = 0;
        *(int*)((IntPtr)self + 4) = 0;
        *(int*)((IntPtr)self + 8) = 0;
        return self;
    }

    internal static unsafe AllocatorRefBase* ReturnArgGt(AllocatorRefBase* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// No-op: replacing one stateless allocator with another needs no work.
    /// </summary>
    internal static unsafe void ReplaceAllocatorRange(AllocatorHandle* left, AllocatorHandle* right, AllocatorTagAlt tag)
    {
    }

    /// <summary>
    /// No-op: the range elements need no per-element work.
    /// </summary>
    internal static unsafe void ReplaceRangeWithTag(_GUID* first, _GUID* last, AllocatorHandle* allocator, AllocatorTag2 tag)
    {
    }

    internal static unsafe AllocatorHandle* ReturnFirstAllocator(AllocatorHandle* self, AllocatorHandle* _Right)
    {
        return self;
    }

    /// <summary>
    /// Returns true for any pair of allocator references, like AlwaysEqualAllocator.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AlwaysEqualGt(AllocatorRefBase* left, AllocatorRefBase* right)
    {
        return true;
    }

    /// <summary>
    /// Same memmove copy with no extra arguments.
    /// </summary>
    internal static unsafe _GUID* CopyRangeBasic(_GUID* _First, _GUID* _Last, _GUID* _Dest)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    internal static unsafe _GUID* ReturnSourcePointer(_GUID* _Src)
    {
        return _Src;
    }

    /// <summary>
    /// Same memmove copy; the allocator argument is not used.
    /// </summary>
    internal static unsafe _GUID* CopyRangeAllocator(_GUID* _First, _GUID* _Last, _GUID* _Dest, AllocatorHandle* _Al)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    /// <summary>
    /// Stores _Src into the pointer slot and returns the slot, so assignments can be chained.
    /// </summary>
    internal static unsafe _GUID** AssignPointerSlot(_GUID** _Dest, _GUID* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Same memmove copy; the allocator argument is not used.
    /// </summary>
    internal static unsafe _GUID* CopyRangeAllocatorAlt(_GUID* _First, _GUID* _Last, _GUID* _Dest, AllocatorHandle* _Al)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    internal static unsafe AllocatorHandle* ReturnArgAllocatorAlt(AllocatorHandle* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads the element address held in the iterator's first slot.
    /// </summary>
    internal static unsafe _GUID* GetFirstSlotPointer(VectorIterator* self)
    {
        return *(_GUID**)self;
    }

    /// <summary>
    /// Same memmove copy; the allocator and both tag arguments are not used.
    /// </summary>
    internal static unsafe _GUID* CopyRangeTrivialIter(_GUID* _First, _GUID* _Last, _GUID* _Dest, AllocatorHandle* allocator, _Really_trivial_ptr_iterator_tag iteratorTag, AllocatorTag2 allocatorTag)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    internal static unsafe _Really_trivial_ptr_iterator_tag* ReturnTrivialIteratorTagAlt(_Really_trivial_ptr_iterator_tag* self, _GUID** first, _GUID** last)
    {
        return self;
    }

    /// <summary>
    /// Identical to CopyRangeTrivialIter.
    /// </summary>
    internal static unsafe _GUID* CopyRangeTrivialIterAlt(_GUID* _First, _GUID* _Last, _GUID* _Dest, AllocatorHandle* allocator, _Really_trivial_ptr_iterator_tag iteratorTag, AllocatorTag2 allocatorTag)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    /// <summary>
    /// Same memmove copy, with no allocator argument.
    /// </summary>
    internal static unsafe _GUID* CopyRangeNoAllocator(_GUID* _First, _GUID* _Last, _GUID* _Dest)
    {
        uint num = (uint)checked(unchecked((long)_Last - (long)_First));
        memmove(_Dest, _First, num);
        return checked((_GUID*)(unchecked((int)num + (long)_Dest)));
    }

    /// <summary>
    /// Overload that takes a placement address. It does nothing and frees no memory.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Compares exactly _Count bytes as unsigned values and stops at the first difference. It does
    /// not stop early at a zero byte. For example, comparing "abc" with "abd" for a count of 3
    /// gives -1 at the third byte. A count of 0 always gives 0.
    /// </summary>
    internal static unsafe int CompareNativeStrings(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        int result;
        if (_Count == 0)
        {
            result = 0;
        }
        else
        {
            int num = 0;
            uint num2 = _Count;
            sbyte* ptr = _First2;
            byte value = *(byte*)_First1;
            byte value2 = *(byte*)_First2;
            // Keeping the distance between the two strings lets one advancing pointer address both
            // of them: each step reads the first string at ptr plus this distance.
            long num3 = (long)_First1 - (long)_First2;
            while (true)
            {
                if (value < value2)
                {
                    num = -1;
                    break;
                }
                if (value > value2)
                {
                    num = 1;
                    break;
                }
                // Decrements the remaining count before advancing, so the loop reads no byte past
                // the _Count-th one. Equal strings therefore end with num still 0.
                num2 -= 1U;
                if (num2 == 0)
                {
                    break;
                }
                ptr = (sbyte*)((IntPtr)ptr + 1);
                value = *(byte*)(num3 + (long)ptr);
                value2 = *(byte*)ptr;
            }
            result = num;
        }
        return result;
    }

    /// <summary>
    /// Counts the bytes before the first zero byte. For example, "hi" followed by a zero byte gives
    /// 2, and a string that starts with a zero byte gives 0 without entering the loop.
    /// </summary>
    internal static unsafe uint MeasureNativeString(sbyte* _First)
    {
        uint result;
        if (*_First == 0)
        {
            result = 0U;
        }
        else
        {
            sbyte* ptr = _First;
            do
            {
                ptr = (sbyte*)((IntPtr)ptr + 1);
            }
            while (*ptr != 0);
            result = checked((uint)unchecked((long)ptr - (long)_First));
        }
        return result;
    }

    /// <summary>
    /// No-op: the container base has no state to assign.
    /// </summary>
    internal static unsafe void AssignContainerBase(_Container_base0* self, _Container_base0* other)
    {
    }

    /// <summary>
    /// Copies only the 32-bit fields at offsets 4 and 8. The word at offset 0 of self keeps its own
    /// value.
    /// </summary>
    internal static unsafe DataBuffer* CopyDataBufferFields(DataBuffer* self, DataBuffer* _Right)
    {
        *(int*)((IntPtr)self + 4) = *(int*)((IntPtr)_Right + 4);
        *(int*)((IntPtr)self + 8) = *(int*)((IntPtr)_Right + 8);
        return self;
    }

    /// <summary>
    /// Destroy-then-maybe-free for a 12-byte data buffer. It calls bts first, then frees the buffer
    /// when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyDataBuffer(DataBuffer* self, uint flags)
    {
        bts(self);
        if ((flags & 1) != 0)
        {
            delete(self, 12);
        }
        return self;
    }

    /// <summary>
    /// Destroy-then-maybe-free for a proxy. It calls dea and frees 72 bytes when bit 0 of flags is
    /// set.
    /// </summary>
    internal static unsafe void* DestroyProxy(Proxy* self, uint flags)
    {
        dea(self);
        if ((flags & 1) != 0)
        {
            delete(self, 72);
        }
        return self;
    }

    /// <summary>
    /// Destroy-then-maybe-free for a protocol. It calls ddz and frees 24 bytes when bit 0 of flags
    /// is set.
    /// </summary>
    internal static unsafe void* DestroyProtocol(Protocol* self, uint flags)
    {
        ddz(self);
        if ((flags & 1) != 0)
        {
            delete(self, 24);
        }
        return self;
    }

    /// <summary>
    /// Returns the wrapper handle unchanged.
    /// </summary>
    internal static unsafe NativeAssignable* ReturnWrapperHandle(NativeAssignable* self)
    {
        return self;
    }

    /// <summary>
    /// Assignment that copies nothing and returns self.
    /// </summary>
    [SpecialName]
    internal static unsafe NativeAssignable* AssignWrapperHandle(NativeAssignable* self, NativeAssignable* other)
    {
        return self;
    }

    /// <summary>
    /// Assigns the protocol part through baw first, then the bucket vector stored at offset 24.
    /// Offset 24 is the protocol size that DestroyProtocol frees.
    /// </summary>
    internal static unsafe PartnerProtocol* AssignPartnerProtocol(PartnerProtocol* self, PartnerProtocol* _Right)
    {
        baw((Protocol*)self, (Protocol*)_Right);
        AssignBucketVector((PartnerBase*)((IntPtr)self + 24), (PartnerBase*)((IntPtr)_Right + 24));
        return self;
    }

    /// <summary>
    /// Destroy-then-maybe-free for a partner. It calls czn and frees 84 bytes when bit 0 of flags
    /// is set.
    /// </summary>
    internal static unsafe void* DestroyPartner(Partner* self, uint flags)
    {
        czn(self);
        if ((flags & 1) != 0)
        {
            delete(self, 84);
        }
        return self;
    }

    /// <summary>
    /// Destroy-then-maybe-free for file information. It calls bup and frees 152 bytes when bit 0 of
    /// flags is set.
    /// </summary>
    internal static unsafe void* DestroyFileInformation(FileInformation* self, uint flags)
    {
        bup(self);
        if ((flags & 1) != 0)
        {
            delete(self, 152);
        }
        return self;
    }

    /// <summary>
    /// Calls btx, then frees 184 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyDirectNetContract(DirectNetContract* self, uint flags)
    {
        btx(self);
        if ((flags & 1) != 0)
        {
            delete(self, 184);
        }
        return self;
    }

    /// <summary>
    /// Calls buq, then frees 184 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyFinnovaStandardContract(FinnovaStandardContract* self, uint flags)
    {
        buq(self);
        if ((flags & 1) != 0)
        {
            delete(self, 184);
        }
        return self;
    }

    /// <summary>
    /// Calls bus, then frees 216 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyFinnovaSoftCertContract(FinnovaSoftCertContract* self, uint flags)
    {
        bus(self);
        if ((flags & 1) != 0)
        {
            delete(self, 216);
        }
        return self;
    }

    /// <summary>
    /// Calls bvc, then frees 268 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyMbsipContract(MbsipContract* self, uint flags)
    {
        bvc(self);
        if ((flags & 1) != 0)
        {
            delete(self, 268);
        }
        return self;
    }

    /// <summary>
    /// All fields copied here belong to the base Contract part, which is assigned through ath.
    /// </summary>
    internal static unsafe BriritorOfxContract* AssignBriritorOfxContract(BriritorOfxContract* self, BriritorOfxContract* _Right)
    {
        ath((Contract*)self, (Contract*)_Right);
        return self;
    }

    /// <summary>
    /// Calls dex, then frees 168 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyBriritorOfxContract(BriritorOfxContract* self, uint flags)
    {
        dex(self);
        if ((flags & 1) != 0)
        {
            delete(self, 168);
        }
        return self;
    }

    /// <summary>
    /// Calls dxj, then frees 216 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyTORLEVEXContract(TORLEVEXContract* self, uint flags)
    {
        dxj(self);
        if ((flags & 1) != 0)
        {
            delete(self, 216);
        }
        return self;
    }

    /// <summary>
    /// Calls deb, then frees 184 bytes when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyQuickLinkContract(QuickLinkContract* self, uint flags)
    {
        deb(self);
        if ((flags & 1) != 0)
        {
            delete(self, 184);
        }
        return self;
    }

    /// <summary>
    /// Returns the number of UTF-16 units needed to hold _count bytes of _str, plus one for a
    /// terminator. The result serves as the _size argument of ConvertToWideChars.
    /// </summary>
    internal static unsafe uint GetWideCharCount(sbyte* _str, uint _count)
    {
        // MultiByteToWideChar takes an int length, so counts above int.MaxValue are rejected
        // before the call.
        if (_count > int.MaxValue)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // A null output buffer with size 0 makes MultiByteToWideChar return only the required
        // length.
        uint num = (uint)MultiByteToWideChar(3, 0, _str, checked((int)_count), null, 0);
        // A zero length from non-empty input means the conversion failed. An empty input
        // legitimately yields 0 and is not treated as an error.
        if (num == 0 && _count != 0)
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        // Adds room for the terminating null. For example, 5 ASCII bytes need 5 units, so 6 is
        // returned.
        return num + 1U;
    }

    /// <summary>
    /// Converts _count bytes into _dest and null-terminates the result. Both lengths must fit in an
    /// int, or ArgumentOutOfRangeException is thrown.
    /// </summary>
    internal static unsafe void ConvertToWideChars(char* _dest, uint _size, sbyte* _src, uint _count)
    {
        if (_size <= int.MaxValue && _count <= int.MaxValue)
        {
            uint num = (uint)MultiByteToWideChar(3, 0, _src, checked((int)_count), _dest, checked((int)_size));
            // The converted length must be strictly below _size so the terminator still fits. For
            // example, size 6 with 5 converted units writes '\0' at index 5.
            if (num < _size)
            {
                uint num2 = num;
                // A result of 0 is accepted only when _size is 1. That is the empty-input case,
                // which leaves just the terminator.
                if (!(num2 == 0U & _size != 1U))
                {
                    _dest[num] = '\0';
                    return;
                }
            }
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
    }

    /// <summary>
    /// Returns null for both a null pointer and an empty string. Only non-empty input is passed on
    /// to bnn.
    /// </summary>
    internal static unsafe string ReadNullableAnsiString(sbyte* source)
    {
        if (source == null)
        {
            return null;
        }
        if (*source == 0)
        {
            return null;
        }
        return bnn(source);
    }

    /// <summary>
    /// Formats the pointed-to int with the current culture's ToString.
    /// </summary>
    internal static unsafe string IntPointerToString(int* source)
    {
        int num = *source;
        return num.ToString();
    }

    /// <summary>
    /// Builds a managed Guid from the native 16-byte layout: a 4-byte field, two 2-byte fields,
    /// then eight single bytes at offsets 8 through 15.
    /// </summary>
    internal static unsafe Guid PointerToGuid(_GUID* source)
    {
        return new Guid((uint)(*(int*)source), *(ushort*)((IntPtr)source + 4), *(ushort*)((IntPtr)source + 6), *(byte*)((IntPtr)source + 8), *(byte*)((IntPtr)source + 9), *(byte*)((IntPtr)source + 10), *(byte*)((IntPtr)source + 11), *(byte*)((IntPtr)source + 12), *(byte*)((IntPtr)source + 13), *(byte*)((IntPtr)source + 14), *(byte*)((IntPtr)source + 15));
    }

    /// <summary>
    /// Treats the value as whole seconds after the Unix epoch in UTC, then converts it to local
    /// time. For example, 86400 becomes one day after the epoch, shifted to the local zone.
    /// </summary>
    internal static unsafe DateTime UnixSecondsToDateTime(long* source)
    {
        return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds((double)(*source)).ToLocalTime();
    }

    /// <summary>
    /// Allocates a 12-byte native buffer, constructs it through bai, and fills it from source
    /// through bdg.
    /// </summary>
    internal static unsafe DataBuffer* CreateDataBufferFromBytes(byte[] source)
    {
        DataBuffer* result;
        DataBuffer* memory = (DataBuffer*)@new(12u);
        bool flag = false;
        try
        {
            // A null allocation skips construction and leaves result null.
            result = memory != null ? bai(memory) : null;
            flag = true;
        }
        finally
        {
            // The flag is set only after construction succeeds. An exception from bai therefore
            // frees the raw 12 bytes instead of leaking them.
            if (!flag)
            {
                delete(memory, 12u);
            }
        }
        bdg(source, result);
        return result;
    }

    /// <summary>
    /// Double dispatch: Accept calls back into the ContractFromDTO visitor, which builds the native
    /// contract of the matching kind. The result is then taken from the visitor, and bdi copies the
    /// DTO's Contract member into it.
    /// </summary>
    internal static unsafe Contract* ConvertContractFromDTO(ContractBaseDTO contract)
    {
        Converter.ContractFromDTO contractFromDTO = new Converter.ContractFromDTO();
        contract.Accept<int>((IContractVisitor<int>)contractFromDTO);
        Contract* result = contractFromDTO.GetResult();
        bdi(contract.Contract, result);
        return result;
    }

    /// <summary>
    /// Forwards to the bdk overload that maps a DTO onto an existing native batch log.
    /// </summary>
    internal static unsafe void MapBatchLogFromDTO(BatchLogDTO source, BatchLog* target)
    {
        bdk(source, target);
    }

    /// <summary>
    /// Uses the bdk overload with the opposite direction, filling the DTO from the native log.
    /// </summary>
    internal static unsafe void MapBatchLogToDTO(BatchLog* source, BatchLogDTO target)
    {
        bdk(source, target);
    }

    /// <summary>
    /// A plain numeric cast, so every FilePurposeDTO member must have the same number as its native
    /// counterpart.
    /// </summary>
    internal static Definitions.FilePurpose.Values ConvertFilePurposeFromDTO(FilePurposeDTO source)
    {
        return (Definitions.FilePurpose.Values)source;
    }

    /// <summary>
    /// Reverse numeric cast; it relies on the same value correspondence as the method above.
    /// </summary>
    internal static FilePurposeDTO ConvertFilePurposeToDTO(Definitions.FilePurpose.Values source)
    {
        return (FilePurposeDTO)source;
    }

    /// <summary>
    /// Reads the DTO stored in the converter's handle at offset 4, which one of the Map*ToDTO
    /// methods fills. Calling this before any of them, or after a null contract, returns whatever
    /// that handle held before.
    /// </summary>
    internal static unsafe ContractBaseDTO ConvertContractToDTO(Converter.ContractToDTO* converter)
    {
        return GetContractFromHandle((ContractSource*)((IntPtr)converter + 4));
    }

    /// <summary>
    /// Leaves the converter unchanged when the contract is null. Otherwise it creates a fresh DTO,
    /// fills it through bep, and stores it in the handle at offset 4.
    /// </summary>
    internal static unsafe void MapAlvierContractToDTO(Converter.ContractToDTO* converter, AlvierContract* contract)
    {
        if (contract != null)
        {
            AlvierContractDTO alvierContractDTO = new AlvierContractDTO();
            bep(converter, contract, alvierContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), alvierContractDTO);
        }
    }

    /// <summary>
    /// Same null check and handle update, with field mapping through beq.
    /// </summary>
    internal static unsafe void MapAvaloqContractToDTO(Converter.ContractToDTO* converter, AvaloqContract* contract)
    {
        if (contract != null)
        {
            AvaloqContractDTO avaloqContractDTO = new AvaloqContractDTO();
            beq(converter, contract, avaloqContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), avaloqContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bes.
    /// </summary>
    internal static unsafe void MapTORLEVEXContractToDTO(Converter.ContractToDTO* converter, TORLEVEXContract* contract)
    {
        if (contract != null)
        {
            TORLEVEXContractDTO torlevexContractDTO = new TORLEVEXContractDTO();
            bes(converter, contract, torlevexContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), torlevexContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bet.
    /// </summary>
    internal static unsafe void MapQuickLinkContractToDTO(Converter.ContractToDTO* converter, QuickLinkContract* contract)
    {
        if (contract != null)
        {
            QuickLinkContractDTO quickLinkContractDTO = new QuickLinkContractDTO();
            bet(converter, contract, quickLinkContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), quickLinkContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through ber.
    /// </summary>
    internal static unsafe void MapEvvizaNetContractToDTO(Converter.ContractToDTO* converter, EvvizaNetContract* contract)
    {
        if (contract != null)
        {
            EvvizaNetContractDTO evvizaNetContractDTO = new EvvizaNetContractDTO();
            ber(converter, contract, evvizaNetContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), evvizaNetContractDTO);
        }
    }

    /// <summary>
    /// Same pattern. The SoftCert, EMatrix, HwToken and Standard variants all share the beu
    /// mapping.
    /// </summary>
    internal static unsafe void MapMiroTroBankingSoftCertContractToDTO(Converter.ContractToDTO* converter, MiroTroBankingSoftCertContract* contract)
    {
        if (contract != null)
        {
            MiroTroBankingSoftCertContractDTO miroTroBankingSoftCertContractDTO = new MiroTroBankingSoftCertContractDTO();
            beu(converter, contract, miroTroBankingSoftCertContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), miroTroBankingSoftCertContractDTO);
        }
    }

    internal static unsafe void MapMiroTroBankingEMatrixContractToDTO(Converter.ContractToDTO* converter, MiroTroBankingEMatrixContract* contract)
    {
        if (contract != null)
        {
            MiroTroBankingEMatrixContractDTO miroTroBankingEMatrixContractDTO = new MiroTroBankingEMatrixContractDTO();
            beu(converter, contract, miroTroBankingEMatrixContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), miroTroBankingEMatrixContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bfc.
    /// </summary>
    internal static unsafe void MapAlsariaContractToDTO(Converter.ContractToDTO* converter, AlsariaContract* contract)
    {
        if (contract != null)
        {
            AlsariaContractDTO alsariaContractDTO = new AlsariaContractDTO();
            bfc(converter, contract, alsariaContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), alsariaContractDTO);
        }
    }

    internal static unsafe void MapMiroTroBankingHwTokenContractToDTO(Converter.ContractToDTO* converter, MiroTroBankingHwTokenContract* contract)
    {
        if (contract != null)
        {
            MiroTroBankingHwTokenContractDTO miroTroBankingHwTokenContractDTO = new MiroTroBankingHwTokenContractDTO();
            // The hardware-token variant uses the same beu field mapping as the other MiroTroBanking contracts.
            beu(converter, contract, miroTroBankingHwTokenContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), miroTroBankingHwTokenContractDTO);
        }
    }

    internal static unsafe void MapMiroTroBankingStandardContractToDTO(Converter.ContractToDTO* converter, MiroTroBankingStandardContract* contract)
    {
        if (contract != null)
        {
            MiroTroBankingStandardContractDTO miroTroBankingStandardContractDTO = new MiroTroBankingStandardContractDTO();
            beu(converter, contract, miroTroBankingStandardContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), miroTroBankingStandardContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bev.
    /// </summary>
    internal static unsafe void MapCyberIbisContractToDTO(Converter.ContractToDTO* converter, CyberIbisContract* contract)
    {
        if (contract != null)
        {
            CyberIbisContractDTO cyberIbisContractDTO = new CyberIbisContractDTO();
            bev(converter, contract, cyberIbisContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), cyberIbisContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bew.
    /// </summary>
    internal static unsafe void MapDataLinkContractToDTO(Converter.ContractToDTO* converter, DataLinkContract* contract)
    {
        if (contract != null)
        {
            DataLinkContractDTO dataLinkContractDTO = new DataLinkContractDTO();
            bew(converter, contract, dataLinkContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), dataLinkContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bex.
    /// </summary>
    internal static unsafe void MapDirectNetContractToDTO(Converter.ContractToDTO* converter, DirectNetContract* contract)
    {
        if (contract != null)
        {
            DirectNetContractDTO directNetContractDTO = new DirectNetContractDTO();
            bex(converter, contract, directNetContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), directNetContractDTO);
        }
    }

    /// <summary>
    /// Same pattern. The standard and certificate EBICS variants both map through bez.
    /// </summary>
    internal static unsafe void MapEbicsStandardContractToDTO(Converter.ContractToDTO* converter, EbicsStandardContract* contract)
    {
        if (contract != null)
        {
            EbicsStandardContractDTO ebicsStandardContractDTO = new EbicsStandardContractDTO();
            bez(converter, contract, ebicsStandardContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), ebicsStandardContractDTO);
        }
    }

    internal static unsafe void MapEbicsCertificateContractToDTO(Converter.ContractToDTO* converter, EbicsCertificateContract* contract)
    {
        if (contract != null)
        {
            EbicsCertificateContractDTO ebicsCertificateContractDTO = new EbicsCertificateContractDTO();
            bez(converter, contract, ebicsCertificateContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), ebicsCertificateContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bfa.
    /// </summary>
    internal static unsafe void MapEFinanceContractToDTO(Converter.ContractToDTO* converter, EFinanceContract* contract)
    {
        if (contract != null)
        {
            EFinanceContractDTO eFinanceContractDTO = new EFinanceContractDTO();
            bfa(converter, contract, eFinanceContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), eFinanceContractDTO);
        }
    }

    /// <summary>
    /// Same pattern. Both Finnova variants map through bfb.
    /// </summary>
    internal static unsafe void MapFinnovaStandardContractToDTO(Converter.ContractToDTO* converter, FinnovaStandardContract* contract)
    {
        if (contract != null)
        {
            FinnovaStandardContractDTO finnovaStandardContractDTO = new FinnovaStandardContractDTO();
            bfb(converter, contract, finnovaStandardContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), finnovaStandardContractDTO);
        }
    }

    internal static unsafe void MapFinnovaSoftCertContractToDTO(Converter.ContractToDTO* converter, FinnovaSoftCertContract* contract)
    {
        if (contract != null)
        {
            FinnovaSoftCertContractDTO finnovaSoftCertContractDTO = new FinnovaSoftCertContractDTO();
            bfb(converter, contract, finnovaSoftCertContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), finnovaSoftCertContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bfd.
    /// </summary>
    internal static unsafe void MapInterSysContractToDTO(Converter.ContractToDTO* converter, InterSysContract* contract)
    {
        if (contract != null)
        {
            InterSysContractDTO interSysContractDTO = new InterSysContractDTO();
            bfd(converter, contract, interSysContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), interSysContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bfe.
    /// </summary>
    internal static unsafe void MapMbsipContractToDTO(Converter.ContractToDTO* converter, MbsipContract* contract)
    {
        if (contract != null)
        {
            MbsipContractDTO mbsipContractDTO = new MbsipContractDTO();
            bfe(converter, contract, mbsipContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), mbsipContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bff.
    /// </summary>
    internal static unsafe void MapOnbaContractToDTO(Converter.ContractToDTO* converter, OnbaContract* contract)
    {
        if (contract != null)
        {
            OnbaContractDTO onbaContractDTO = new OnbaContractDTO();
            bff(converter, contract, onbaContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), onbaContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bfg.
    /// </summary>
    internal static unsafe void MapPayNetContractToDTO(Converter.ContractToDTO* converter, PayNetContract* contract)
    {
        if (contract != null)
        {
            PayNetContractDTO payNetContractDTO = new PayNetContractDTO();
            bfg(converter, contract, payNetContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), payNetContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bfh.
    /// </summary>
    internal static unsafe void MapSbs5ContractToDTO(Converter.ContractToDTO* converter, Sbs5Contract* contract)
    {
        if (contract != null)
        {
            Sbs5ContractDTO sbs5ContractDTO = new Sbs5ContractDTO();
            bfh(converter, contract, sbs5ContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), sbs5ContractDTO);
        }
    }

    /// <summary>
    /// Same pattern, with field mapping through bfi. A later non-null call overwrites the DTO an
    /// earlier call stored in the handle.
    /// </summary>
    internal static unsafe void MapSobacoContractToDTO(Converter.ContractToDTO* converter, SobacoContract* contract)
    {
        if (contract != null)
        {
            SobacoContractDTO sobacoContractDTO = new SobacoContractDTO();
            bfi(converter, contract, sobacoContractDTO);
            AssignContractPointer((DtoHandle*)((IntPtr)converter + 4), sobacoContractDTO);
        }
    }
}
