/*
 * Supports object lifetimes in a 32-bit memory layout using raw pointer offsets. It copies and
 * constructs pairs made of a 4-byte value followed by a string at offset 4. It assigns, clones and
 * destroys metadata descriptions that extend a 72-byte base, and supplies the pointer-vector
 * machinery those descriptions use for their item lists. Each metadata kind keeps its extra fields
 * after the base: either a buffer pointer and length at 72 and 76, or a 12-byte item vector at 72
 * followed by ints from 84. Assign helpers copy the base through AssignMetaDataBase before the
 * derived fields, and Destroy helpers run a destructor, then pass the object and its full size to
 * delete only when bit 0 of flags is set.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Copy-constructs a pair in place at _Ptr from source. The 4-byte value at offset 0 is copied
    /// directly, and the string at offset 4 is built by InitValnerelString from the source's string
    /// at the same offset. A null _Ptr makes the call do nothing, and the allocator argument _Al is
    /// never read.
    /// </summary>
    internal static unsafe void CopyPairChecked(std.PairBuilder* _Al, std.PairTarget* _Ptr, std.PairTarget* source)
    {
        if (_Ptr == null)
        {
            return;
        }
        // constructed becomes true only after the string step returns. The finally block therefore
        // sees false exactly when InitValnerelString threw; in that case _Ptr is handed to delete
        // and the exception keeps propagating to the caller.
        bool constructed = false;
        try
        {
            *(int*)_Ptr = *(int*)source;
            // Offset 4 is the first byte after the 4-byte int. Changing the size of the first
            // member would move every string access in the pair helpers below as well.
            InitValnerelString((ValnerelString*)((byte*)_Ptr + 4), (ValnerelString*)((byte*)source + 4));
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Builds a pair at target from a pair source whose second member at offset 4 is a byte-string
    /// buffer, so a different InitValnerelString overload runs. Nothing guards the string step
    /// here: if it throws, the int is already written and the exception propagates. target is
    /// returned for chaining.
    /// </summary>
    internal static unsafe std.PairTarget* ConstructPairFromHandle(std.PairTarget* target, std.PairSource* _Right)
    {
        *(int*)target = *(int*)_Right;
        InitValnerelString((ValnerelString*)((byte*)target + 4), (std.ByteStringBuffer*)((byte*)_Right + 4));
        return target;
    }

    /// <summary>
    /// Same steps as CopyPairChecked: a null _Ptr returns at once, the int is copied, the string is
    /// built from the source's, and an exception from the string step sends _Ptr to delete. The
    /// allocator argument is not read.
    /// </summary>
    internal static unsafe void CopyPairStrict(std.PairBuilder* allocator, std.PairTarget* _Ptr, std.PairTarget* source)
    {
        if (_Ptr == null)
        {
            return;
        }
        bool constructed = false;
        try
        {
            *(int*)_Ptr = *(int*)source;
            InitValnerelString((ValnerelString*)((byte*)_Ptr + 4), (ValnerelString*)((byte*)source + 4));
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Plain copy construction into storage the caller already owns. The int goes to offset 0 and
    /// the string is built at offset 4; there is no null check and no cleanup if the string step
    /// throws.
    /// </summary>
    [SpecialName]
    internal static unsafe std.PairTarget* CopyPairConstruct(std.PairTarget* target, std.PairTarget* source)
    {
        *(int*)target = *(int*)source;
        InitValnerelString((ValnerelString*)((byte*)target + 4), (ValnerelString*)((byte*)source + 4));
        return target;
    }

    /// <summary>
    /// Piecewise construction. The first tuple holds a pointer to an AuthMode value, and that
    /// value's first 4 bytes become the pair's int. The string at offset 4 is default-initialized
    /// because the second tuple, _Val2, is never read; the tag argument only selects this overload.
    /// </summary>
    internal static unsafe std.PairTarget* ConstructPiecewiseValue(std.PairTarget* target, std.piecewise_construct_t tag, std.AuthModeTuple* _Val1, std.NativeAssignable* _Val2)
    {
        // The tuple stores a pointer, so two reads are needed: one to fetch the pointer out of the
        // tuple and one to read the value it points to.
        Definitions.AuthMode.Values* value = *(Definitions.AuthMode.Values**)_Val1;
        *(int*)target = *(int*)value;
        InitValnerelString((ValnerelString*)((byte*)target + 4));
        return target;
    }

    /// <summary>
    /// Gives the same result as ConstructPiecewiseValue. The two index-sequence arguments carry no
    /// data and are not read.
    /// </summary>
    internal static unsafe std.PairTarget* ConstructPairFromValues(std.PairTarget* target, std.AuthModeTuple* _Val1, std.NativeAssignable* _Val2, std.IndexSequenceFirst firstIndices, std.IndexSequenceSecond secondIndices)
    {
        Definitions.AuthMode.Values* value = *(Definitions.AuthMode.Values**)_Val1;
        *(int*)target = *(int*)value;
        InitValnerelString((ValnerelString*)((byte*)target + 4));
        return target;
    }

    internal static unsafe std.AuthModeTuple* ForwardArg(std.AuthModeTuple* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The tuple's only element is a pointer stored at its first byte, so reading the tuple as a
    /// pointer-to-pointer yields the AuthMode value's address.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values* ReadAuthMode(std.AuthModeTuple* _Tuple)
    {
        return *(Definitions.AuthMode.Values**)_Tuple;
    }

    /// <summary>
    /// Runs the base destructor first and only then decides whether to free. The same pointer is
    /// returned whether or not the memory was handed to delete.
    /// </summary>
    internal static unsafe void* DestroyMetaData(MetaDataBase* metaData, uint flags)
    {
        DestructMetaDataBase(metaData);
        // Only bit 0 of flags is tested. With flags 1 the object is destroyed and its 72 bytes are
        // passed to delete; with flags 0 it is only destroyed and the memory stays with the
        // caller.
        if ((flags & 1u) != 0u)
        {
            delete((void*)metaData, 72u);
        }
        return (void*)metaData;
    }

    /// <summary>
    /// Makes a heap copy of a base description. It allocates 72 bytes, constructs a default base in
    /// them, and then copies source in with CopyMetaDataBase(source, clone), whose argument order
    /// is source first, target second.
    /// </summary>
    internal static unsafe MetaDataBase* CloneMetaData(MetaDataBase* source)
    {
        MetaDataBase* clone;
        MetaDataBase* memory = (MetaDataBase*)@new(72u);
        // If ConstructMetaDataBase throws, the finally block returns the raw 72 bytes to delete.
        // The copy step after the try runs outside that guard.
        bool constructed = false;
        try
        {
            // A null result from @new skips construction and leaves clone null.
            clone = memory != null ? ConstructMetaDataBase(memory) : null;
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)memory, 72u);
            }
        }
        // clone is definitely assigned here, because the only way past the try without an
        // exception is with the assignment done.
        CopyMetaDataBase(source, clone);
        return clone;
    }

    /// <summary>
    /// A binary description is the 72-byte base followed by the pointer to its own buffer at
    /// offset 72 and the buffer's length at offset 76. Like the copy, this assignment gives the
    /// target its own buffer of the source's length; the target's old buffer is freed only after
    /// the bytes are copied, so assigning an object to itself copies from a live buffer.
    /// </summary>
    internal static unsafe MetaDataBinary* AssignBinary(MetaDataBinary* target, MetaDataBinary* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        void* oldBuffer = *(void**)((byte*)target + 72);
        void* buffer = null;
        // A null source buffer leaves buffer null, so the target ends up with no buffer but still
        // takes the source's length value at 76.
        if (*(void**)((byte*)source + 72) != null)
        {
            // The int length at 76 serves as the byte count for both the allocation and the copy.
            // A 10-byte source buffer gives a 10-byte allocation and a 10-byte copy into it.
            uint size = (uint)(*(int*)((byte*)source + 76));
            buffer = Allocate(size);
            CopyMemoryChecked(buffer, size, *(void**)((byte*)source + 72), size);
        }
        *(void**)((byte*)target + 72) = buffer;
        *(int*)((byte*)target + 76) = *(int*)((byte*)source + 76);
        FreeMemory(oldBuffer);
        return target;
    }

    /// <summary>
    /// Copy-constructs a binary description into tgt; note that source is the first argument. The
    /// base part is copied first, then a fresh buffer of the source's length is allocated and
    /// filled, so source and tgt never share a buffer.
    /// </summary>
    internal static unsafe void CopyBinaryBuffer(MetaDataBinary* source, MetaDataBinary* tgt)
    {
        CopyMetaDataBase((MetaDataBase*)source, (MetaDataBase*)tgt);
        // When the source has no buffer, only the pointer at 72 is set to null; the length at 76
        // is not written in this branch.
        if (*(void**)((byte*)source + 72) == null)
        {
            *(void**)((byte*)tgt + 72) = null;
        }
        else
        {
            *(int*)((byte*)tgt + 76) = *(int*)((byte*)source + 76);
            void* buffer = Allocate((uint)(*(int*)((byte*)source + 76)));
            *(void**)((byte*)tgt + 72) = buffer;
            // The length is read again from the same source field, so the allocation size and the
            // copy size agree.
            uint size = (uint)(*(int*)((byte*)source + 76));
            CopyMemoryChecked(buffer, size, *(void**)((byte*)source + 72), size);
        }
    }

    /// <summary>
    /// A choice description adds a 12-byte item vector at offset 72, which gives the 84-byte size
    /// that DestroyChoice passes to delete. Assignment copies the base first and then the vector
    /// through AssignItemVector.
    /// </summary>
    internal static unsafe MetaDataChoice* AssignChoice(MetaDataChoice* target, MetaDataChoice* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        return target;
    }

    /// <summary>
    /// Destroys a choice through DestructChoice. Its 84 bytes go to delete only when bit 0 of flags
    /// is set.
    /// </summary>
    internal static unsafe void* DestroyChoice(MetaDataChoice* choice, uint flags)
    {
        DestructChoice(choice);
        if ((flags & 1u) != 0u)
        {
            delete((void*)choice, 84u);
        }
        return (void*)choice;
    }

    /// <summary>
    /// A single-choice description extends the choice layout with one int at offset 84, for 88
    /// bytes in all. That int is copied last, after the base and the items.
    /// </summary>
    internal static unsafe MetaDataSingleChoice* AssignSingleChoice(MetaDataSingleChoice* target, MetaDataSingleChoice* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        *(int*)((byte*)target + 84) = *(int*)((byte*)source + 84);
        return target;
    }

    /// <summary>
    /// Same destroy pattern as the other kinds, using the 88-byte single-choice size.
    /// </summary>
    internal static unsafe void* DestroySingleChoice(MetaDataSingleChoice* choice, uint flags)
    {
        DestructSingleChoice(choice);
        if ((flags & 1u) != 0u)
        {
            delete((void*)choice, 88u);
        }
        return (void*)choice;
    }

    /// <summary>
    /// Radio descriptions use the single-choice layout unchanged, so resetting one only runs the
    /// single-choice destructor on it.
    /// </summary>
    internal static unsafe void ResetRadio(MetaDataChoiceRadio* radio)
    {
        DestructSingleChoice((MetaDataSingleChoice*)radio);
    }

    /// <summary>
    /// Assigns field by field exactly as AssignSingleChoice does: base, then the item vector at 72,
    /// then the int at 84.
    /// </summary>
    internal static unsafe MetaDataChoiceRadio* AssignRadio(MetaDataChoiceRadio* target, MetaDataChoiceRadio* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        *(int*)((byte*)target + 84) = *(int*)((byte*)source + 84);
        return target;
    }

    /// <summary>
    /// This writes into an existing target rather than allocating anything. It performs the same
    /// three assignment steps as AssignRadio and returns target.
    /// </summary>
    internal static unsafe MetaDataChoiceRadio* CloneRadio(MetaDataChoiceRadio* target, MetaDataChoiceRadio* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        *(int*)((byte*)target + 84) = *(int*)((byte*)source + 84);
        return target;
    }

    /// <summary>
    /// Destroys through the single-choice destructor, then passes 88 bytes to delete only when bit
    /// 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyRadio(MetaDataChoiceRadio* radio, uint flags)
    {
        DestructSingleChoice((MetaDataSingleChoice*)radio);
        if ((flags & 1u) != 0u)
        {
            delete((void*)radio, 88u);
        }
        return (void*)radio;
    }

    /// <summary>
    /// Combo descriptions share the 88-byte single-choice layout, so the reset, assign, clone and
    /// destroy helpers for them mirror the radio helpers above.
    /// </summary>
    internal static unsafe void ResetCombo(MetaDataChoiceCombo* combo)
    {
        DestructSingleChoice((MetaDataSingleChoice*)combo);
    }

    internal static unsafe MetaDataChoiceCombo* AssignCombo(MetaDataChoiceCombo* target, MetaDataChoiceCombo* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        *(int*)((byte*)target + 84) = *(int*)((byte*)source + 84);
        return target;
    }

    /// <summary>
    /// Assigns into existing storage like AssignCombo does; nothing is allocated and the source is
    /// left unchanged.
    /// </summary>
    internal static unsafe MetaDataChoiceCombo* CloneCombo(MetaDataChoiceCombo* target, MetaDataChoiceCombo* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        *(int*)((byte*)target + 84) = *(int*)((byte*)source + 84);
        return target;
    }

    /// <summary>
    /// The flag test and the 88-byte size must match the single-choice layout, because the object
    /// is destroyed as a single choice.
    /// </summary>
    internal static unsafe void* DestroyCombo(MetaDataChoiceCombo* combo, uint flags)
    {
        DestructSingleChoice((MetaDataSingleChoice*)combo);
        if ((flags & 1u) != 0u)
        {
            delete((void*)combo, 88u);
        }
        return (void*)combo;
    }

    /// <summary>
    /// Autocomplete descriptions also use the 88-byte single-choice layout, so the reset is just
    /// the single-choice destructor.
    /// </summary>
    internal static unsafe void ResetAutoComplete(MetaDataChoiceAutoComplete* autoComplete)
    {
        DestructSingleChoice((MetaDataSingleChoice*)autoComplete);
    }

    internal static unsafe MetaDataChoiceAutoComplete* AssignAutoComplete(MetaDataChoiceAutoComplete* target, MetaDataChoiceAutoComplete* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        *(int*)((byte*)target + 84) = *(int*)((byte*)source + 84);
        return target;
    }

    /// <summary>
    /// Assigns base, item vector and the int at 84 into existing storage; nothing is allocated
    /// here.
    /// </summary>
    internal static unsafe MetaDataChoiceAutoComplete* CloneAutoComplete(MetaDataChoiceAutoComplete* target, MetaDataChoiceAutoComplete* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        *(int*)((byte*)target + 84) = *(int*)((byte*)source + 84);
        return target;
    }

    internal static unsafe void* DestroyAutoComplete(MetaDataChoiceAutoComplete* autoComplete, uint flags)
    {
        DestructSingleChoice((MetaDataSingleChoice*)autoComplete);
        if ((flags & 1u) != 0u)
        {
            delete((void*)autoComplete, 88u);
        }
        return (void*)autoComplete;
    }

    /// <summary>
    /// Toggle descriptions use the plain 84-byte choice layout with no int at 84, so the reset runs
    /// the choice destructor rather than the single-choice one.
    /// </summary>
    internal static unsafe void ResetToggle(MetaDataChoiceToggle* toggle)
    {
        DestructChoice((MetaDataChoice*)toggle);
    }

    /// <summary>
    /// Copies only the base and the item vector, since this layout has no field at 84.
    /// </summary>
    internal static unsafe MetaDataChoiceToggle* AssignToggle(MetaDataChoiceToggle* target, MetaDataChoiceToggle* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        return target;
    }

    internal static unsafe MetaDataChoiceToggle* CloneToggle(MetaDataChoiceToggle* target, MetaDataChoiceToggle* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        return target;
    }

    /// <summary>
    /// Deletes 84 bytes, the choice size, when bit 0 of flags is set.
    /// </summary>
    internal static unsafe void* DestroyToggle(MetaDataChoiceToggle* toggle, uint flags)
    {
        DestructChoice((MetaDataChoice*)toggle);
        if ((flags & 1u) != 0u)
        {
            delete((void*)toggle, 84u);
        }
        return (void*)toggle;
    }

    /// <summary>
    /// Check descriptions use the same 84-byte choice layout as toggles, and their four helpers
    /// match the toggle ones step for step.
    /// </summary>
    internal static unsafe void ResetCheck(MetaDataChoiceCheck* check)
    {
        DestructChoice((MetaDataChoice*)check);
    }

    internal static unsafe MetaDataChoiceCheck* AssignCheck(MetaDataChoiceCheck* target, MetaDataChoiceCheck* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        return target;
    }

    internal static unsafe MetaDataChoiceCheck* CloneCheck(MetaDataChoiceCheck* target, MetaDataChoiceCheck* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        return target;
    }

    internal static unsafe void* DestroyCheck(MetaDataChoiceCheck* check, uint flags)
    {
        DestructChoice((MetaDataChoice*)check);
        if ((flags & 1u) != 0u)
        {
            delete((void*)check, 84u);
        }
        return (void*)check;
    }

    /// <summary>
    /// Button descriptions follow the item vector with three ints at 84, 88 and 92, giving a
    /// 96-byte object. All three ints are copied after the base and the items.
    /// </summary>
    internal static unsafe MetaDataButtons* AssignButtons(MetaDataButtons* target, MetaDataButtons* source)
    {
        AssignMetaDataBase((MetaDataBase*)target, (MetaDataBase*)source);
        AssignItemVector((std.ItemVector*)((byte*)target + 72), (std.ItemVector*)((byte*)source + 72));
        *(int*)((byte*)target + 84) = *(int*)((byte*)source + 84);
        *(int*)((byte*)target + 88) = *(int*)((byte*)source + 88);
        *(int*)((byte*)target + 92) = *(int*)((byte*)source + 92);
        return target;
    }

    /// <summary>
    /// Uses DestructButtons and the 96-byte size. A size that disagreed with the layout would hand
    /// delete the wrong byte count.
    /// </summary>
    internal static unsafe void* DestroyButtons(MetaDataButtons* buttons, uint flags)
    {
        DestructButtons(buttons);
        if ((flags & 1u) != 0u)
        {
            delete((void*)buttons, 96u);
        }
        return (void*)buttons;
    }

    /// <summary>
    /// Releases the string stored 16 bytes into an item. The rest of the item is left as is, and
    /// the same item pointer is returned.
    /// </summary>
    internal static unsafe MetaDataChoice.Item* ReleaseItemText(MetaDataChoice.Item* item)
    {
        ReleaseValnerelString((ValnerelString*)((byte*)item + 16));
        return item;
    }

    /// <summary>
    /// An item iterator is a single pointer to a slot that holds an Item pointer, so comparing two
    /// iterators compares those slot addresses.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEqual(std.ItemIterator* iterator, std.ItemIterator* _Right)
    {
        return *(MetaDataChoice.Item***)iterator != *(MetaDataChoice.Item***)_Right;
    }

    /// <summary>
    /// Advances by one slot, which is 4 bytes; no check against the vector's end is made.
    /// </summary>
    internal static unsafe std.ItemConstIterator* AdvanceIterator(std.ItemConstIterator* iterator)
    {
        *(MetaDataChoice.Item***)iterator += 1;
        return iterator;
    }

    internal static unsafe MetaDataChoice.Item** IteratorBase(std.ItemConstIterator* iterator)
    {
        return *(MetaDataChoice.Item***)iterator;
    }

    internal static unsafe std.ItemConstIterator* ResetIterator(std.ItemConstIterator* iterator)
    {
        *(MetaDataChoice.Item***)iterator = null;
        return iterator;
    }

    /// <summary>
    /// Sets last-used equal to first, which empties the vector while keeping its storage and
    /// capacity.
    /// </summary>
    internal static unsafe void SetEndFromBegin(std.ItemVector* vector)
    {
        *(MetaDataChoice.Item***)((byte*)vector + 4) = *(MetaDataChoice.Item***)vector;
    }

    /// <summary>
    /// Writes the vector's last-used pointer at offset 4 into result, so the returned iterator
    /// points one past the final element, not at the first one.
    /// </summary>
    internal static unsafe std.ItemConstIterator* BeginIteratorOut(std.ItemVector* vector, std.ItemConstIterator* result)
    {
        *(MetaDataChoice.Item***)result = *(MetaDataChoice.Item***)((byte*)vector + 4);
        return result;
    }

    /// <summary>
    /// Writes the first pointer at offset 0, the start of the elements, into result.
    /// </summary>
    internal static unsafe std.ItemConstIterator* FirstIteratorOut(std.ItemVector* vector, std.ItemConstIterator* result)
    {
        *(MetaDataChoice.Item***)result = *(MetaDataChoice.Item***)vector;
        return result;
    }

    /// <summary>
    /// Delegates to ReleaseVector, which gives back the whole storage block rather than just the
    /// used part, and leaves the vector with three null pointers.
    /// </summary>
    internal static unsafe void ClearItems(std.ItemVector* vector)
    {
        ReleaseVector(vector);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(std.ItemIterator* iterator, std.ItemIterator* _Right)
    {
        // Iterators from the same vector are equal when they point at the same slot; for example,
        // an iterator from EndIteratorOut equals the first iterator once the vector is empty.
        return *(MetaDataChoice.Item***)iterator == *(MetaDataChoice.Item***)_Right;
    }

    internal static unsafe std.ItemIterator* IteratorIncrement(std.ItemIterator* iterator)
    {
        *(MetaDataChoice.Item***)iterator += 1;
        return iterator;
    }

    internal static unsafe MetaDataChoice.Item** IteratorTarget(std.ItemIterator* iterator)
    {
        return *(MetaDataChoice.Item***)iterator;
    }

    /// <summary>
    /// A null iterator is what a default-constructed one holds; it points at no slot of any vector.
    /// </summary>
    internal static unsafe std.ItemIterator* ResetIteratorNull(std.ItemIterator* iterator)
    {
        *(MetaDataChoice.Item***)iterator = null;
        return iterator;
    }

    /// <summary>
    /// Sets the iterator from a raw slot pointer. The container argument is not stored, so an
    /// iterator keeps no link back to its vector.
    /// </summary>
    internal static unsafe std.ItemConstIterator* InitIteratorParg(std.ItemConstIterator* iterator, MetaDataChoice.Item** _Parg, std._Container_base0* _Pvector)
    {
        *(MetaDataChoice.Item***)iterator = _Parg;
        return iterator;
    }

    /// <summary>
    /// Passes the count and the 4-byte element size on to DeallocateElements. The allocator object
    /// itself is not read.
    /// </summary>
    internal static unsafe void DeallocateItems(std.ItemAllocator* allocator, MetaDataChoice.Item** _Ptr, uint _Count)
    {
        DeallocateElements((void*)_Ptr, _Count, 4u);
    }

    /// <summary>
    /// Returns source unchanged; the nil tag only selects this overload.
    /// </summary>
    internal static unsafe std.ItemAllocator* ForwardAllocator(std.ItemAllocator* allocator, std.ItemAllocator* source, std.NilTag nil)
    {
        return source;
    }

    /// <summary>
    /// The storage object is laid out as first, last-used and end-of-storage pointers at offsets 0,
    /// 4 and 8. This returns the address of the end-of-storage slot at 8.
    /// </summary>
    internal static unsafe MetaDataChoice.Item*** VectorEndSlot(std.ItemVectorStorage* storage)
    {
        return (MetaDataChoice.Item***)((byte*)storage + 8);
    }

    /// <summary>
    /// Address of the last-used slot at offset 4.
    /// </summary>
    internal static unsafe MetaDataChoice.Item*** VectorBeginSlot(std.ItemVectorStorage* storage)
    {
        return (MetaDataChoice.Item***)((byte*)storage + 4);
    }

    internal static unsafe MetaDataChoice.Item*** VectorBeginSlotAlt(std.ItemVectorStorage* storage)
    {
        return (MetaDataChoice.Item***)((byte*)storage + 4);
    }

    /// <summary>
    /// The first slot starts at the storage object's own address.
    /// </summary>
    internal static unsafe MetaDataChoice.Item*** VectorFirstSlot(std.ItemVectorStorage* storage)
    {
        return (MetaDataChoice.Item***)storage;
    }

    internal static unsafe MetaDataChoice.Item*** VectorFirstSlotAlt(std.ItemVectorStorage* storage)
    {
        return (MetaDataChoice.Item***)storage;
    }

    /// <summary>
    /// The storage, its value part and its allocator view all begin at the same address, so these
    /// conversions are plain casts.
    /// </summary>
    internal static unsafe std.ItemVectorValue* VectorAsBase(std.ItemVectorStorage* storage)
    {
        return (std.ItemVectorValue*)storage;
    }

    internal static unsafe std.ItemAllocator* VectorAsAllocator(std.ItemVectorStorage* storage)
    {
        return (std.ItemAllocator*)storage;
    }

    internal static unsafe std.ItemAllocator* VectorAsAllocatorAlt(std.ItemVectorStorage* storage)
    {
        return (std.ItemAllocator*)storage;
    }

    internal static unsafe void ResetVectorProxy(std.ItemVectorStorage* storage)
    {
    }

    internal static unsafe void ResetVectorProxyAlloc(std.ItemVectorStorage* storage, std.ItemAllocator* _Al)
    {
    }

    /// <summary>
    /// Frees the whole block, measured from first to end-of-storage, and then nulls all three
    /// pointers so that a later release or size query sees an empty vector. A vector whose first
    /// pointer is null is left unchanged.
    /// </summary>
    internal static unsafe void ReleaseVector(std.ItemVector* vector)
    {
        MetaDataChoice.Item** first = *(MetaDataChoice.Item***)vector;
        if (first != null)
        {
            MetaDataChoice.Item** endOfStorage = *(MetaDataChoice.Item***)((byte*)vector + 8);
            // Subtracting Item** pointers counts elements, not bytes, and the element size 4 is
            // passed separately. For 3 elements in a capacity of 8, the count passed is 8.
            DeallocateElements((void*)first, (uint)(endOfStorage - first), 4u);
            *(MetaDataChoice.Item***)vector = null;
            *(MetaDataChoice.Item***)((byte*)vector + 4) = null;
            *(MetaDataChoice.Item***)((byte*)vector + 8) = null;
        }
    }

    internal static unsafe void EraseRange(std.ItemVector* vector, MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last)
    {
    }

    /// <summary>
    /// The vector is empty when first equals last-used. A vector that was never allocated has both
    /// pointers null and is empty as well.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool VectorIsEmpty(std.ItemVector* vector)
    {
        return *(MetaDataChoice.Item***)vector == *(MetaDataChoice.Item***)((byte*)vector + 4);
    }

    /// <summary>
    /// The element count is last-used minus first. A last-used pointer 12 bytes past first gives 3.
    /// </summary>
    internal static unsafe uint VectorSizeFromBegin(std.ItemVector* vector)
    {
        return (uint)(*(MetaDataChoice.Item***)((byte*)vector + 4) - *(MetaDataChoice.Item***)vector);
    }

    internal static unsafe std.ItemIterator* EndIteratorOut(std.ItemVector* vector, std.ItemIterator* result)
    {
        *(MetaDataChoice.Item***)result = *(MetaDataChoice.Item***)((byte*)vector + 4);
        return result;
    }

    internal static unsafe std.ItemIterator* BeginIteratorOutAlt(std.ItemVector* vector, std.ItemIterator* result)
    {
        *(MetaDataChoice.Item***)result = *(MetaDataChoice.Item***)vector;
        return result;
    }

    /// <summary>
    /// The capacity in elements is end-of-storage minus first. It is never smaller than the size
    /// from VectorSizeFromBegin while the three pointers stay in order.
    /// </summary>
    internal static unsafe uint VectorCapacity(std.ItemVector* vector)
    {
        return (uint)(*(MetaDataChoice.Item***)((byte*)vector + 8) - *(MetaDataChoice.Item***)vector);
    }

    internal static unsafe std.ItemVectorValue* ProxyAsBase(std.ItemVectorPair* pair)
    {
        return (std.ItemVectorValue*)pair;
    }

    internal static unsafe std.ItemAllocator* ProxyAsAllocator(std.ItemVectorPair* pair)
    {
        return (std.ItemAllocator*)pair;
    }

    internal static unsafe std.ItemAllocator* ProxyAsAllocatorAlt(std.ItemVectorPair* pair)
    {
        return (std.ItemAllocator*)pair;
    }

    internal static unsafe void NoOpIteratorAssign(std.ItemIterator* iterator, std.ItemIterator* source)
    {
    }

    internal static unsafe std.ItemIterator* InitIteratorPtr(std.ItemIterator* iterator, MetaDataChoice.Item** _Parg, std._Container_base0* _Pvector)
    {
        *(MetaDataChoice.Item***)iterator = _Parg;
        return iterator;
    }

    /// <summary>
    /// These allocators carry no state, so assignment only returns the left side.
    /// </summary>
    internal static unsafe std.ItemAllocatorAlt* AllocatorAssign(std.ItemAllocatorAlt* allocator, std.ItemAllocatorAlt* _Al)
    {
        return allocator;
    }

    /// <summary>
    /// Requests _Count elements of 4 bytes each from AllocateElements; the returned block becomes
    /// the new first slot.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** AllocateItems(std.ItemAllocator* allocator, uint _Count)
    {
        return (MetaDataChoice.Item**)AllocateElements(_Count, 4u, true);
    }

    internal static unsafe MetaDataChoice.Item*** VectorLastSlot(std.ItemVectorStorage* storage)
    {
        return (MetaDataChoice.Item***)((byte*)storage + 8);
    }

    internal static unsafe std.ItemVectorValue* VectorAsBaseAlt(std.ItemVectorStorage* storage)
    {
        return (std.ItemVectorValue*)storage;
    }

    /// <summary>
    /// A fixed maximum element count of 1073741823. GrowCapacity checks growth against the same
    /// number, so the two must stay equal.
    /// </summary>
    internal static unsafe uint VectorMaxSize(std.ItemVector* vector)
    {
        return 1073741823u;
    }

    internal static unsafe void DeallocateItemsAlt(std.ItemAllocatorAlt* allocator, MetaDataChoice.Item** _Ptr, uint _Count)
    {
        DeallocateElements((void*)_Ptr, _Count, 4u);
    }

    internal static unsafe std.ItemVectorValue* ProxyAsBaseAlt(std.ItemVectorPair* pair)
    {
        return (std.ItemVectorValue*)pair;
    }

    /// <summary>
    /// Reports the same maximum as VectorMaxSize; the nil tag only selects this overload.
    /// </summary>
    internal static unsafe uint AllocatorMaxSize(std.ItemAllocator* allocator, std.NilTag nil)
    {
        return 1073741823u;
    }

    internal static unsafe MetaDataChoice.Item** AllocateItemsAlt(std.ItemAllocatorAlt* allocator, uint _Count)
    {
        return (MetaDataChoice.Item**)AllocateElements(_Count, 4u, true);
    }

    [SpecialName]
    internal static unsafe std.ItemAllocatorAlt* AllocatorMove(std.ItemAllocatorAlt* allocator, std.ItemAllocatorAlt* source)
    {
        return allocator;
    }

    internal static unsafe uint AllocatorMaxCount(std.ItemAllocatorAlt* _Al)
    {
        return 1073741823u;
    }

    internal static unsafe uint AllocatorMaxCountAlt(std.ItemAllocatorAlt* allocator)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Stateless allocators always compare equal, so not-equal is always false, and memory from one
    /// may be released through another.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsNotEqual(std.ItemAllocator* _Left, std.ItemAllocator* _Right)
    {
        return false;
    }

    /// <summary>
    /// Moves the range [_First, _Last) to _Dest as raw bytes with memmove, which allows the source
    /// and destination to overlap. It returns the slot just past the last one written; moving 3
    /// pointers copies 12 bytes and returns _Dest + 3.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveRangeForward(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest)
    {
        // The byte count is unsigned, so _Last must not lie before _First. An empty range moves 0
        // bytes and returns _Dest.
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    /// <summary>
    /// Same byte-wise move as MoveRangeForward; the vector argument is not read.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveRangeToSlot(std.ItemVector* vector, MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Ptr)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Ptr, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Ptr + byteCount);
    }

    /// <summary>
    /// Starts an empty storage object with all three pointers null, so size and capacity are 0
    /// until the first allocation.
    /// </summary>
    internal static unsafe std.ItemVectorStorage* InitVectorProxy(std.ItemVectorStorage* storage, std.ItemAllocator* _Al)
    {
        *(MetaDataChoice.Item***)storage = null;
        *(MetaDataChoice.Item***)((byte*)storage + 4) = null;
        *(MetaDataChoice.Item***)((byte*)storage + 8) = null;
        return storage;
    }

    internal static unsafe std.ItemAllocator* AssignAllocator(std.ItemAllocator* allocator, std.ItemAllocatorAlt* _Right)
    {
        return allocator;
    }

    internal static unsafe void SwapAllocators(std.ItemAllocator* _Left, std.ItemAllocator* _Right)
    {
    }

    /// <summary>
    /// The elements are raw pointers, so destroying a range has nothing to run and frees nothing.
    /// </summary>
    internal static unsafe void DestroyRange(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, std.ItemAllocator* _Al)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsEqual(std.ItemAllocator* _Left, std.ItemAllocator* _Right)
    {
        return true;
    }

    /// <summary>
    /// The tag constructor reads neither range argument; returning tag only selects the trivially
    /// copyable pointer path.
    /// </summary>
    internal static unsafe std._Really_trivial_ptr_iterator_tag* InitTrivialIteratorTag(std._Really_trivial_ptr_iterator_tag* tag, MetaDataChoice.Item*** first, MetaDataChoice.Item*** last)
    {
        return tag;
    }

    /// <summary>
    /// The tag marks the elements as trivially copyable, which is what lets a plain memmove stand
    /// in for element-by-element moves.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveTrivialRange(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std._Trivially_copyable_ptr_iterator_tag tag)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    internal static unsafe MetaDataChoice.Item** MoveRangeWithAlloc(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std.ItemAllocator* _Al)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    internal static unsafe std.ItemAllocator* AllocatorIdentity(std.ItemAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The allocator argument is not stored; the pair starts with three null pointers, just as the
    /// other zero initializers do.
    /// </summary>
    internal static unsafe std.ItemVectorPair* InitProxyWithAlloc(std.ItemVectorPair* pair, std._One_then_variadic_args_t tag, std.ItemAllocator* _Val1)
    {
        *(MetaDataChoice.Item***)pair = null;
        *(MetaDataChoice.Item***)((byte*)pair + 4) = null;
        *(MetaDataChoice.Item***)((byte*)pair + 8) = null;
        return pair;
    }

    internal static unsafe std.ItemAllocatorAlt* AllocatorIdentityAlt(std.ItemAllocatorAlt* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void SwapAllocatorsTagged(std.ItemAllocator* left, std.ItemAllocator* right, std.AllocatorTagAlt tag)
    {
    }

    internal static unsafe void DestroyRangeTagged(MetaDataChoice.Item** first, MetaDataChoice.Item** last, std.ItemAllocator* allocator, std.AllocatorTag2 tag)
    {
    }

    /// <summary>
    /// Zero-initializes the value part, so both size and capacity read as 0 afterwards.
    /// </summary>
    internal static unsafe std.ItemVectorValue* InitVectorZero(std.ItemVectorValue* value)
    {
        *(MetaDataChoice.Item***)value = null;
        *(MetaDataChoice.Item***)((byte*)value + 4) = null;
        *(MetaDataChoice.Item***)((byte*)value + 8) = null;
        return value;
    }

    internal static unsafe std.ItemAllocator* AllocatorCopyAssign(std.ItemAllocator* allocator, std.ItemAllocator* _Right)
    {
        return allocator;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AllocatorsAlwaysEqual(std.ItemAllocatorAlt* left, std.ItemAllocatorAlt* right)
    {
        return true;
    }

    /// <summary>
    /// Byte-wise copy of the pointer range. Overlapping ranges are handled by memmove, and the
    /// return value is _Dest advanced by the number of elements moved.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveRangeCopy(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    internal static unsafe MetaDataChoice.Item** PointerIdentity(MetaDataChoice.Item** _Src)
    {
        return _Src;
    }

    internal static unsafe MetaDataChoice.Item** MoveRangeAllocAlt(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std.ItemAllocator* _Al)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    /// <summary>
    /// Stores _Src into the slot that _Dest points at and returns that slot, so assignments can be
    /// chained.
    /// </summary>
    internal static unsafe MetaDataChoice.Item*** AssignPointerSlot(MetaDataChoice.Item*** _Dest, MetaDataChoice.Item** _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Uses memmove like the forward moves, so a shift toward the end of an overlapping range still
    /// copies correctly; the returned pointer is the end of the destination range.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveRangeAllocBackward(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std.ItemAllocator* _Al)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    internal static unsafe std.ItemAllocator* AllocatorIdentityBare(std.ItemAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe MetaDataChoice.Item** IteratorPointer(std.ItemIterator* iterator)
    {
        return *(MetaDataChoice.Item***)iterator;
    }

    /// <summary>
    /// Both tags only select this overload; the move itself is the same raw memmove of _Last minus
    /// _First bytes.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveRangeTagged(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std.ItemAllocator* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.AllocatorTag2 allocatorTag)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* InitTrivialIteratorTagAlt(std._Really_trivial_ptr_iterator_tag* tag, MetaDataChoice.Item*** first, MetaDataChoice.Item*** last)
    {
        return tag;
    }

    internal static unsafe MetaDataChoice.Item** MoveRangeTaggedAlt(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std.ItemAllocator* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.AllocatorTag2 allocatorTag)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    internal static unsafe MetaDataChoice.Item** MoveRangePlain(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    /// <summary>
    /// A default-constructed vector has three null pointers, so VectorIsEmpty is true and
    /// ReleaseVector does nothing on it.
    /// </summary>
    internal static unsafe std.ItemVector* InitVectorEmpty(std.ItemVector* vector)
    {
        *(MetaDataChoice.Item***)vector = null;
        *(MetaDataChoice.Item***)((byte*)vector + 4) = null;
        *(MetaDataChoice.Item***)((byte*)vector + 8) = null;
        return vector;
    }

    /// <summary>
    /// The holder keeps a pointer to its item vector at offset 4, and appending goes through
    /// PushBackItem on that vector.
    /// </summary>
    internal static unsafe void AppendItem(ItemVectorHolder* holder, MetaDataChoice.Item** item)
    {
        PushBackItem(*(std.ItemVector**)((byte*)holder + 4), item);
    }

    /// <summary>
    /// Counts items as last-used minus first of the held vector; the element difference is returned
    /// as an int.
    /// </summary>
    internal static unsafe int ItemCount(ItemVectorHolder* holder)
    {
        std.ItemVector* items = *(std.ItemVector**)((byte*)holder + 4);
        return (int)(*(MetaDataChoice.Item***)((byte*)items + 4) - *(MetaDataChoice.Item***)items);
    }

    /// <summary>
    /// Empties the held vector by moving last-used back to first. Storage and capacity are kept,
    /// and nothing is freed, including any item the slots pointed to.
    /// </summary>
    internal static unsafe void ClearItemCount(ItemVectorHolder* holder)
    {
        std.ItemVector* items = *(std.ItemVector**)((byte*)holder + 4);
        *(MetaDataChoice.Item***)((byte*)items + 4) = *(MetaDataChoice.Item***)items;
    }

    internal static unsafe std.ItemVectorStorage* InitItemProxy(std.ItemVectorStorage* storage)
    {
        *(MetaDataChoice.Item***)storage = null;
        *(MetaDataChoice.Item***)((byte*)storage + 4) = null;
        *(MetaDataChoice.Item***)((byte*)storage + 8) = null;
        return storage;
    }

    internal static unsafe void NoOpRangeAssign(std.ItemVector* vector, MetaDataChoice.Item** first, MetaDataChoice.Item** last)
    {
    }

    /// <summary>
    /// True when _Ptr points at an existing element. The range is half-open, so first is inside and
    /// last-used is not: with 3 elements, first + 2 is in range and first + 3 is not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInRange(std.ItemVector* vector, MetaDataChoice.Item** _Ptr)
    {
        MetaDataChoice.Item** first = *(MetaDataChoice.Item***)vector;
        MetaDataChoice.Item** last = *(MetaDataChoice.Item***)((byte*)vector + 4);
        return _Ptr < last && first <= _Ptr;
    }

    /// <summary>
    /// Returns the capacity to allocate when _Count elements are needed. Normally this is 1.5 times
    /// the current capacity, raised to _Count when that is not enough; an empty vector with
    /// capacity 0 gets exactly _Count.
    /// </summary>
    internal static unsafe uint GrowCapacity(std.ItemVector* vector, uint _Count)
    {
        uint oldCapacity = (uint)(*(MetaDataChoice.Item***)((byte*)vector + 8) - *(MetaDataChoice.Item***)vector);
        uint half = oldCapacity >> 1;
        uint newCapacity;
        // Checks whether old plus half would pass the maximum count without computing the sum, so
        // the uint arithmetic cannot wrap. With capacity 10, half is 5 and the result is 15; a
        // request for 20 then lifts it to 20.
        if (1073741823u - half < oldCapacity)
        {
            // On this path the growth is dropped to 0, and the check below then makes the result
            // exactly _Count. For an old capacity of 1,000,000,000, half is 500,000,000 and the
            // limit minus half is 573,741,823, which is smaller than the old capacity, so the
            // result is _Count.
            newCapacity = 0u;
        }
        else
        {
            newCapacity = half + oldCapacity;
        }
        if (newCapacity < _Count)
        {
            newCapacity = _Count;
        }
        return newCapacity;
    }

    /// <summary>
    /// Free slots are end-of-storage minus last-used, in elements; 0 means the next append needs a
    /// new block.
    /// </summary>
    internal static unsafe uint FreeCapacity(std.ItemVector* vector)
    {
        return (uint)(*(MetaDataChoice.Item***)((byte*)vector + 8) - *(MetaDataChoice.Item***)((byte*)vector + 4));
    }

    internal static unsafe MetaDataChoice.Item** PointerValue(MetaDataChoice.Item** _Val)
    {
        return _Val;
    }

    internal static unsafe MetaDataChoice.Item** PointerCopy(MetaDataChoice.Item** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Constructs an element in place by copying the pointer value from value into the slot. A null
    /// slot is skipped, and the allocator argument is not read.
    /// </summary>
    internal static unsafe void AssignSlot(std.ItemAllocator* allocator, MetaDataChoice.Item** _Ptr, MetaDataChoice.Item** value)
    {
        if (_Ptr != null)
        {
            *_Ptr = *value;
        }
    }

    internal static unsafe void AssignSlotAlt(std.ItemAllocator* allocator, MetaDataChoice.Item** _Ptr, MetaDataChoice.Item** value)
    {
        if (_Ptr != null)
        {
            *_Ptr = *value;
        }
    }

    /// <summary>
    /// The tag only selects the overload that takes no allocator; all three pointers start null.
    /// </summary>
    internal static unsafe std.ItemVectorPair* InitProxyZero(std.ItemVectorPair* pair, std._Zero_then_variadic_args_t tag)
    {
        *(MetaDataChoice.Item***)pair = null;
        *(MetaDataChoice.Item***)((byte*)pair + 4) = null;
        *(MetaDataChoice.Item***)((byte*)pair + 8) = null;
        return pair;
    }

    /// <summary>
    /// Same raw move as the other range helpers; the vector argument is not read, and the end of
    /// the written range is returned.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveRangeToPtr(std.ItemVector* vector, MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Ptr)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Ptr, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Ptr + byteCount);
    }

    internal static unsafe std.ItemAllocator* AllocatorCopy(std.ItemAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.ItemAllocatorAlt* AllocatorCopyAlt(std.ItemAllocatorAlt* allocator)
    {
        return allocator;
    }

    internal static unsafe MetaDataChoice.Item** PointerArgForward(MetaDataChoice.Item** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer into the slot unless the slot is null; this is the overload for the other
    /// allocator type, which is not read either.
    /// </summary>
    internal static unsafe void AssignSlotAllocator(std.ItemAllocatorAlt* _Al, MetaDataChoice.Item** _Ptr, MetaDataChoice.Item** value)
    {
        if (_Ptr != null)
        {
            *_Ptr = *value;
        }
    }

    internal static unsafe MetaDataChoice.Item** PointerArgForwardAlt(MetaDataChoice.Item** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void AssignSlotAllocatorAlt(std.ItemAllocatorAlt* _Al, MetaDataChoice.Item** _Ptr, MetaDataChoice.Item** value)
    {
        if (_Ptr != null)
        {
            *_Ptr = *value;
        }
    }

    /// <summary>
    /// memmove of the byte span from _First to _Last. The allocator is not consulted because the
    /// elements need no construction.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveRangeAllocFinal(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std.ItemAllocator* _Al)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }

    internal static unsafe void AssignSlotAllocatorFinal(std.ItemAllocatorAlt* allocator, MetaDataChoice.Item** _Ptr, MetaDataChoice.Item** value)
    {
        if (_Ptr != null)
        {
            *_Ptr = *value;
        }
    }

    internal static unsafe void AssignSlotAllocatorLast(std.ItemAllocatorAlt* allocator, MetaDataChoice.Item** _Ptr, MetaDataChoice.Item** value)
    {
        if (_Ptr != null)
        {
            *_Ptr = *value;
        }
    }

    /// <summary>
    /// Returns _Dest advanced by the moved byte count, which equals the number of moved elements in
    /// Item** steps.
    /// </summary>
    internal static unsafe MetaDataChoice.Item** MoveRangeAllocLast(MetaDataChoice.Item** _First, MetaDataChoice.Item** _Last, MetaDataChoice.Item** _Dest, std.ItemAllocator* _Al)
    {
        uint byteCount = (uint)((byte*)_Last - (byte*)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (MetaDataChoice.Item**)((byte*)_Dest + byteCount);
    }
}
