/*
 * Pointer-level helpers for three growable arrays of object pointers (FileInformation*, Session*,
 * MetaDataPage*), plus their iterators, cursors, allocators and list wrappers. Each array is a
 * _Myfirst/_Mylast/_Myend triple: size is _Mylast minus _Myfirst, capacity is _Myend minus
 * _Myfirst, and the slots in between are allocated but unused. The expected lifecycle is Construct
 * (all three null), then Add through the list wrappers, then Tidy or Destroy, which frees the
 * whole buffer and nulls the triple again. Clear only rewinds _Mylast, and element destruction is
 * empty because the elements are raw pointers. The file also has a NUL-terminated byte-string
 * assign, a containment test on a small-buffer string, time wrappers and pair construction.
 */
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
    {
    /// <summary>
    /// Copies the elements in [_First, _Last) to _Dest by raw byte count and returns the address
    /// just past the last byte written. memmove is used, so the source and destination may overlap.
    /// The caller must keep _First &lt;= _Last. For example, if _Last is 12 bytes past _First, 12
    /// bytes are copied and _Dest+12 is returned. An empty range copies nothing and returns _Dest
    /// unchanged.
    /// </summary>
    internal static unsafe Definitions.AuthMode.Values* CopyRange(Definitions.AuthMode.Values* _First, Definitions.AuthMode.Values* _Last, Definitions.AuthMode.Values* _Dest) {
        var byteCount = unchecked((uint)((byte*)_Last - (byte*)_First));
        memmove(_Dest, _First, byteCount);
        return (Definitions.AuthMode.Values*)((byte*)_Dest + byteCount);
    }
    internal static unsafe void ConstructPair(PairBuilder* allocator, PairTarget* _Ptr, PairSource* source) {
        var target = _Ptr;
        // Set only after both members are written. The finally block reads it to decide whether to
        // call delete on the target.
        var constructed = false;
        try {
            // A null destination counts as success: the flag is raised so the finally block skips
            // delete, and nothing is written.
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            _Ptr->first = source->first;
            // The second member is copied through asr as an ValnerelString rather than by a plain field
            // copy. The first member is written before it, so a failure here leaves the first
            // member already assigned.
            asr((ValnerelString*)&_Ptr->second, (ValnerelString*)&source->second);
            constructed = true;
        }
        finally {
            // Reached with the flag still false only when asr throws after the first member was
            // assigned. target and _Ptr are the same address here.
            if (!constructed) {
                delete(target, _Ptr);
            }
        }
    }
    /// <summary>
    /// Same member copy as ConstructPair, but with no null check and no cleanup on failure, so self
    /// must point to writable storage. Returning self lets callers chain the result.
    /// </summary>
    internal static unsafe PairTarget* CopyConstructPair(PairTarget* self, PairSource* _Right) {
        self->first = _Right->first;
        asr((ValnerelString*)&self->second, (ValnerelString*)&_Right->second);
        return (self);
    }
    /// <summary>
    /// Thin wrapper over the C runtime _time64. It returns the current calendar time as a 64-bit
    /// count of seconds, and also stores that value through _Time when _Time is non-null.
    /// </summary>
    internal static unsafe long Time(long* _Time) {
        return _time64(_Time);
    }
    /// <summary>
    /// Thin wrapper over the C runtime _localtime64_s. It fills *_Tm with the local broken-down
    /// time for *_Time and returns 0 on success or an error code on failure, so callers should
    /// check the result before reading _Tm.
    /// </summary>
    internal static unsafe int LocalTime(TimeStruct* _Tm, long* _Time) {
        return _localtime64_s(_Tm, _Time);
    }
    /// <summary>
    /// Measures a NUL-terminated string and hands the pointer and its length to atz, returning
    /// whatever atz returns. _Ptr is read before any check, so it must not be null.
    /// </summary>
    internal static unsafe ByteStringBuffer* Assign(ByteStringBuffer* self, sbyte* _Ptr) {
        sbyte* end;
        uint length;
        // An empty string skips the scan and gives length 0, so the loop below never starts on a
        // terminator.
        if (*_Ptr == '\0') {
            length = 0;
        }
        else {
            end = _Ptr;
            // The scan starts one past _Ptr, because the first byte is already known to be
            // non-zero. For "abc", end stops on the terminator at offset 3, and the length is 3
            // (the terminator is not counted).
            do {
                end = end + 1;
            } while (*end != '\0');
            length = unchecked((uint)(end - _Ptr));
        }
        return atz(self, _Ptr, length);
    }
    /// <summary>
    /// Same measure-then-atz logic as Assign, with the same non-null requirement on _Ptr and the
    /// same treatment of empty input.
    /// </summary>
    internal static unsafe ByteStringBuffer* AssignCString(ByteStringBuffer* self, sbyte* _Ptr) {
        sbyte* end;
        uint length;
        if (*_Ptr == '\0') {
            length = 0;
        }
        else {
            end = _Ptr;
            do {
                end = end + 1;
            } while (*end != '\0');
            length = unchecked((uint)(end - _Ptr));
        }
        return atz(self, _Ptr, length);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInside(ByteStringBuffer* self, sbyte* _Ptr) {
        if (_Ptr != null) {
            sbyte* data;
            sbyte* start;
            // _Myres decides where the characters live. At 16 or more they are in the separately
            // held block at _Bx._Ptr; below 16 they sit inline in _Bx._Buf. Both reads below must
            // use the same rule.
            var capacity = (uint)self->_Myres;
            if (16 <= capacity) {
                start = self->_Bx._Ptr;
            }
            else { start = &self->_Bx._Buf[0]; }
            if (_Ptr >= start) {
                if (16 <= capacity) {
                    data = self->_Bx._Ptr;
                }
                else { data = &self->_Bx._Buf[0]; }
                // The upper bound is exclusive. With inline storage and _Mysize 5, offsets 0 to 4
                // return true, while offset 5 (the terminator position) returns false.
                if (data + self->_Mysize > _Ptr) {
                    return (true);
                }
            }
        }
        return (false);
    }
    /// <summary>
    /// Has no body; calling it has no effect.
    /// </summary>
    internal static void Nop() {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqual(FileInfoIterator* self, FileInfoIterator* _Right) {
        return ((byte)(self->_Ptr == _Right->_Ptr ? 1 : 0) == 0 ? 1 : 0) != 0;
    }
    /// <summary>
    /// Advances by one element slot rather than one byte. There is no bound check, so loops must
    /// stop when the cursor compares equal to End.
    /// </summary>
    internal static unsafe FileInfoCursor* Increment(FileInfoCursor* self) {
        self->_Ptr = self->_Ptr + 1;
        return (self);
    }
    /// <summary>
    /// Returns the address of the current slot, not the FileInformation pointer stored in it;
    /// dereference once more to get the object pointer.
    /// </summary>
    internal static unsafe FileInformation** Deref(FileInfoCursor* self) {
        return (self->_Ptr);
    }
    internal static unsafe FileInfoCursor* Construct(FileInfoCursor* self) {
        self->_Ptr = null;
        return (self);
    }
    /// <summary>
    /// The element count comes from pointer subtraction, which counts slots rather than bytes. A
    /// vector whose _Mylast is three slots past _Myfirst reports 3, and a freshly constructed
    /// vector (both null) reports 0.
    /// </summary>
    internal static unsafe uint Size(FileInfoVector* self) {
        return unchecked((uint)(self->_Mylast - self->_Myfirst));
    }
    /// <summary>
    /// _Mylast is one past the last element, so End is a stop marker and must not be dereferenced.
    /// A walk runs from Begin while NotEqual to End, calling Increment each step.
    /// </summary>
    internal static unsafe FileInfoCursor* End(FileInfoVector* self, FileInfoCursor* result) {
        result->_Ptr = self->_Mylast;
        return (result);
    }
    internal static unsafe FileInfoCursor* Begin(FileInfoVector* self, FileInfoCursor* result) {
        result->_Ptr = self->_Myfirst;
        return (result);
    }
    /// <summary>
    /// All release work is done by Tidy, so destroying an already-empty or already-tidied vector
    /// does nothing.
    /// </summary>
    internal static unsafe void Destroy(FileInfoVector* self) {
        Tidy(self);
    }
    /// <summary>
    /// The all-null triple is the empty state that Size, Capacity and Tidy treat as having no
    /// buffer.
    /// </summary>
    internal static unsafe FileInfoVector* Construct(FileInfoVector* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqual(SessionIterator* self, SessionIterator* _Right) {
        // Same address comparison as the file-information cursor: true when the two session slots
        // differ.
        return ((byte)(self->_Ptr == _Right->_Ptr ? 1 : 0) == 0 ? 1 : 0) != 0;
    }
    internal static unsafe SessionCursor* Increment(SessionCursor* self) {
        self->_Ptr = self->_Ptr + 1;
        return (self);
    }
    /// <summary>
    /// Yields the slot holding a Session pointer, not the Session itself.
    /// </summary>
    internal static unsafe Session** Deref(SessionCursor* self) {
        return (self->_Ptr);
    }
    internal static unsafe SessionCursor* Construct(SessionCursor* self) {
        self->_Ptr = null;
        return (self);
    }
    /// <summary>
    /// Counts session slots between _Myfirst and _Mylast; an all-null vector gives 0.
    /// </summary>
    internal static unsafe uint Size(SessionVector* self) {
        return unchecked((uint)(self->_Mylast - self->_Myfirst));
    }
    internal static unsafe SessionCursor* End(SessionVector* self, SessionCursor* result) {
        result->_Ptr = self->_Mylast;
        return (result);
    }
    internal static unsafe SessionCursor* Begin(SessionVector* self, SessionCursor* result) {
        result->_Ptr = self->_Myfirst;
        return (result);
    }
    /// <summary>
    /// Delegates to Tidy, which frees the buffer and leaves the vector in the all-null state.
    /// </summary>
    internal static unsafe void Destroy(SessionVector* self) {
        Tidy(self);
    }
    internal static unsafe SessionVector* Construct(SessionVector* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool NotEqual(PageIterator* self, PageIterator* _Right) {
        // True when the two page slots differ; used with End to stop a walk.
        return ((byte)(self->_Ptr == _Right->_Ptr ? 1 : 0) == 0 ? 1 : 0) != 0;
    }
    internal static unsafe PageCursor* Increment(PageCursor* self) {
        self->_Ptr = self->_Ptr + 1;
        return (self);
    }
    internal static unsafe MetaDataPage** Deref(PageCursor* self) {
        return (self->_Ptr);
    }
    internal static unsafe PageCursor* Construct(PageCursor* self) {
        self->_Ptr = null;
        return (self);
    }
    /// <summary>
    /// Counts MetaDataPage slots in use, excluding spare capacity between _Mylast and _Myend.
    /// </summary>
    internal static unsafe uint Size(PageVector* self) {
        return unchecked((uint)(self->_Mylast - self->_Myfirst));
    }
    internal static unsafe PageCursor* End(PageVector* self, PageCursor* result) {
        result->_Ptr = self->_Mylast;
        return (result);
    }
    internal static unsafe PageCursor* Begin(PageVector* self, PageCursor* result) {
        result->_Ptr = self->_Myfirst;
        return (result);
    }
    /// <summary>
    /// Frees the page-pointer buffer through Tidy. The pages themselves are not touched, only the
    /// array of pointers to them.
    /// </summary>
    internal static unsafe void Destroy(PageVector* self) {
        Tidy(self);
    }
    internal static unsafe PageVector* Construct(PageVector* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    /// <summary>
    /// Forwards the GUID to ebv together with the list's storage; any growth of that storage
    /// happens inside ebv.
    /// </summary>
    internal static unsafe void Add(GuidList* list, _GUID* item) {
        ebv(list->_Mydata, item);
    }
    /// <summary>
    /// Counts elements as the slot distance in the storage reached through _Mydata, truncated to
    /// int by an unchecked cast.
    /// </summary>
    internal static unsafe int Count(GuidList* list) {
        GuidNode* data = list->_Mydata;
        return unchecked((int)(data->_Mylast - data->_Myfirst));
    }
    /// <summary>
    /// Rewinds _Mylast to _Myfirst. The buffer and its capacity are kept, so later Adds reuse it
    /// without reallocating.
    /// </summary>
    internal static unsafe void Clear(GuidList* list) {
        GuidNode* data = list->_Mydata;
        data->_Mylast = data->_Myfirst;
    }
    /// <summary>
    /// Passes the slot holding the pointer to dhq, which writes it into the list's vector.
    /// </summary>
    internal static unsafe void Add(FileInfoList* list, FileInformation** item) {
        dhq(list->_Mydata, item);
    }
    internal static unsafe int Count(FileInfoList* list) {
        FileInfoVector* data = list->_Mydata;
        return unchecked((int)(data->_Mylast - data->_Myfirst));
    }
    /// <summary>
    /// Only forgets the stored pointers. The FileInformation objects they point to are not released
    /// here, so whoever owns them must free them separately if needed.
    /// </summary>
    internal static unsafe void Clear(FileInfoList* list) {
        FileInfoVector* data = list->_Mydata;
        data->_Mylast = data->_Myfirst;
    }
    /// <summary>
    /// Forwards to dic with the list's session vector.
    /// </summary>
    internal static unsafe void Add(SessionList* list, Session** item) {
        dic(list->_Mydata, item);
    }
    internal static unsafe int Count(SessionList* list) {
        SessionVector* data = list->_Mydata;
        return unchecked((int)(data->_Mylast - data->_Myfirst));
    }
    /// <summary>
    /// Drops every session pointer from the list without freeing the sessions or the buffer.
    /// </summary>
    internal static unsafe void Clear(SessionList* list) {
        SessionVector* data = list->_Mydata;
        data->_Mylast = data->_Myfirst;
    }
    /// <summary>
    /// Forwards to dio with the list's page vector.
    /// </summary>
    internal static unsafe void Add(PageList* list, MetaDataPage** item) {
        dio(list->_Mydata, item);
    }
    internal static unsafe int Count(PageList* list) {
        PageVector* data = list->_Mydata;
        return unchecked((int)(data->_Mylast - data->_Myfirst));
    }
    /// <summary>
    /// Resets the page list to empty while keeping its capacity.
    /// </summary>
    internal static unsafe void Clear(PageList* list) {
        PageVector* data = list->_Mydata;
        data->_Mylast = data->_Myfirst;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Equal(FileInfoIterator* self, FileInfoIterator* _Right) {
        return (byte)(self->_Ptr == _Right->_Ptr ? 1 : 0) != 0;
    }
    internal static unsafe FileInfoIterator* Increment(FileInfoIterator* self) {
        self->_Ptr = self->_Ptr + 1;
        return (self);
    }
    internal static unsafe FileInformation** Deref(FileInfoIterator* self) {
        return (self->_Ptr);
    }
    /// <summary>
    /// A null slot address marks an iterator that refers to no vector yet.
    /// </summary>
    internal static unsafe FileInfoIterator* Construct(FileInfoIterator* self) {
        self->_Ptr = null;
        return (self);
    }
    /// <summary>
    /// Stores only the slot address; the _Pvector argument is accepted but not kept, so no link
    /// back to the vector exists.
    /// </summary>
    internal static unsafe FileInfoCursor* Construct(FileInfoCursor* self, FileInformation** _Parg, std._Container_base0* _Pvector) {
        self->_Ptr = _Parg;
        return (self);
    }
    /// <summary>
    /// Returns the address of the _Mylast field itself, so a caller can move the end of the used
    /// range in place. The Const variant below returns the very same address.
    /// </summary>
    internal static unsafe FileInformation*** MylastRef(FileInfoStorage* self) {
        return ((FileInformation***)(&self->_Mylast));
    }
    internal static unsafe FileInformation*** MylastConstRef(FileInfoStorage* self) {
        return ((FileInformation***)(&self->_Mylast));
    }
    internal static unsafe FileInformation*** MyfirstRef(FileInfoStorage* self) {
        return ((FileInformation***)(&self->_Myfirst));
    }
    internal static unsafe FileInformation*** MyfirstConstRef(FileInfoStorage* self) {
        return ((FileInformation***)(&self->_Myfirst));
    }
    /// <summary>
    /// Reinterprets the same address as ContainerBase2, so the two types must share the
    /// _Myfirst/_Mylast/_Myend layout for field reads through the result to line up.
    /// </summary>
    internal static unsafe ContainerBase2* GetBase(FileInfoStorage* self) {
        return (ContainerBase2*)(self);
    }
    internal static unsafe FileInfoStorage* Construct(FileInfoStorage* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    /// <summary>
    /// Releases the whole allocated block, sized by capacity (_Myend minus _Myfirst) rather than by
    /// element count, with a 4-byte element size to match Allocate. The count is taken before the
    /// pointers are nulled, and nulling them afterwards makes a second Tidy a no-op.
    /// </summary>
    internal static unsafe void Tidy(FileInfoVector* self) {
        FileInformation** first = self->_Myfirst;
        if (first != null) {
            asa((void*)first, unchecked((uint)(self->_Myend - first)), 4);
            self->_Myfirst = null;
            self->_Mylast = null;
            self->_Myend = null;
        }
    }
    /// <summary>
    /// Keeps the buffer; only the used range shrinks to zero, so Capacity is unchanged.
    /// </summary>
    internal static unsafe void Clear(FileInfoVector* self) {
        self->_Mylast = self->_Myfirst;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Equal(SessionIterator* self, SessionIterator* _Right) {
        // Same slot comparison as NotEqual with the result inverted.
        return (byte)(self->_Ptr == _Right->_Ptr ? 1 : 0) != 0;
    }
    internal static unsafe SessionIterator* Increment(SessionIterator* self) {
        self->_Ptr = self->_Ptr + 1;
        return (self);
    }
    internal static unsafe Session** Deref(SessionIterator* self) {
        return (self->_Ptr);
    }
    internal static unsafe SessionIterator* Construct(SessionIterator* self) {
        self->_Ptr = null;
        return (self);
    }
    /// <summary>
    /// Sets only the slot address; the vector argument is ignored.
    /// </summary>
    internal static unsafe SessionCursor* Construct(SessionCursor* self, Session** _Parg, std._Container_base0* _Pvector) {
        self->_Ptr = _Parg;
        return (self);
    }
    /// <summary>
    /// Exposes the session vector's _Mylast field for in-place updates; the Const variant returns
    /// the same address.
    /// </summary>
    internal static unsafe Session*** MylastRef(SessionStorage* self) {
        return ((Session***)(&self->_Mylast));
    }
    internal static unsafe Session*** MylastConstRef(SessionStorage* self) {
        return ((Session***)(&self->_Mylast));
    }
    internal static unsafe Session*** MyfirstRef(SessionStorage* self) {
        return ((Session***)(&self->_Myfirst));
    }
    internal static unsafe Session*** MyfirstConstRef(SessionStorage* self) {
        return ((Session***)(&self->_Myfirst));
    }
    /// <summary>
    /// Same-address reinterpretation as SessionProxy, which relies on the shared pointer-triple
    /// layout.
    /// </summary>
    internal static unsafe SessionProxy* GetBase(SessionStorage* self) {
        return (SessionProxy*)(self);
    }
    internal static unsafe SessionStorage* Construct(SessionStorage* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    /// <summary>
    /// Frees the session-pointer block for its full capacity, then nulls the triple. An
    /// already-empty vector is skipped by the null check.
    /// </summary>
    internal static unsafe void Tidy(SessionVector* self) {
        Session** first = self->_Myfirst;
        if (first != null) {
            asa((void*)first, unchecked((uint)(self->_Myend - first)), 4);
            self->_Myfirst = null;
            self->_Mylast = null;
            self->_Myend = null;
        }
    }
    /// <summary>
    /// Marks the session vector empty without releasing memory.
    /// </summary>
    internal static unsafe void Clear(SessionVector* self) {
        self->_Mylast = self->_Myfirst;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Equal(PageIterator* self, PageIterator* _Right) {
        // True when both page iterators hold the same slot address.
        return (byte)(self->_Ptr == _Right->_Ptr ? 1 : 0) != 0;
    }
    internal static unsafe PageIterator* Increment(PageIterator* self) {
        self->_Ptr = self->_Ptr + 1;
        return (self);
    }
    internal static unsafe MetaDataPage** Deref(PageIterator* self) {
        return (self->_Ptr);
    }
    internal static unsafe PageIterator* Construct(PageIterator* self) {
        self->_Ptr = null;
        return (self);
    }
    /// <summary>
    /// Stores the page slot address and discards the vector argument.
    /// </summary>
    internal static unsafe PageCursor* Construct(PageCursor* self, MetaDataPage** _Parg, std._Container_base0* _Pvector) {
        self->_Ptr = _Parg;
        return (self);
    }
    /// <summary>
    /// Gives callers the address of the page vector's _Mylast field to update in place.
    /// </summary>
    internal static unsafe MetaDataPage*** MylastRef(PageStorage* self) {
        return ((MetaDataPage***)(&self->_Mylast));
    }
    internal static unsafe MetaDataPage*** MylastConstRef(PageStorage* self) {
        return ((MetaDataPage***)(&self->_Mylast));
    }
    internal static unsafe MetaDataPage*** MyfirstRef(PageStorage* self) {
        return ((MetaDataPage***)(&self->_Myfirst));
    }
    internal static unsafe MetaDataPage*** MyfirstConstRef(PageStorage* self) {
        return ((MetaDataPage***)(&self->_Myfirst));
    }
    internal static unsafe PageProxy* GetBase(PageStorage* self) {
        return (PageProxy*)(self);
    }
    internal static unsafe PageStorage* Construct(PageStorage* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    /// <summary>
    /// Frees the full page-pointer capacity with element size 4, then resets all three pointers so
    /// Destroy can safely run after it.
    /// </summary>
    internal static unsafe void Tidy(PageVector* self) {
        MetaDataPage** first = self->_Myfirst;
        if (first != null) {
            asa((void*)first, unchecked((uint)(self->_Myend - first)), 4);
            self->_Myfirst = null;
            self->_Mylast = null;
            self->_Myend = null;
        }
    }
    /// <summary>
    /// Empties the page vector while leaving its allocation in place.
    /// </summary>
    internal static unsafe void Clear(PageVector* self) {
        self->_Mylast = self->_Myfirst;
    }
    internal static unsafe ContainerBase2* GetBase(FileInfoProxy* self) {
        return (ContainerBase2*)(self);
    }
    /// <summary>
    /// Has no body, so any pair of iterators passes.
    /// </summary>
    internal static unsafe void CheckCompatible(FileInfoIterator* self, FileInfoIterator* other) {
    }
    internal static unsafe FileInfoIterator* Construct(FileInfoIterator* self, FileInformation** _Parg, std._Container_base0* _Pvector) {
        self->_Ptr = _Parg;
        return (self);
    }
    /// <summary>
    /// Returns a block to asa with element size 4. _Count must be the slot count the block was
    /// obtained with from Allocate.
    /// </summary>
    internal static unsafe void Deallocate(FileInfoAllocator* self, FileInformation** _Ptr, uint _Count) {
        asa((void*)_Ptr, _Count, 4);
    }
    internal static unsafe FileInformation*** MyendRef(FileInfoStorage* self) {
        return ((FileInformation***)(&self->_Myend));
    }
    internal static unsafe ContainerBase2* GetBaseConst(FileInfoStorage* self) {
        return (ContainerBase2*)(self);
    }
    internal static unsafe FileInfoAllocator* GetAllocator(FileInfoStorage* self) {
        return (FileInfoAllocator*)(self);
    }
    /// <summary>
    /// The three Orphan and DestroyRange helpers for file information have no body; since the
    /// elements are raw pointers, nothing is destroyed and no iterator bookkeeping is done.
    /// </summary>
    internal static unsafe void OrphanAll(FileInfoStorage* self) {
    }
    internal static unsafe void OrphanRange(FileInfoVector* self, FileInformation** first, FileInformation** last) {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInside(FileInfoVector* self, FileInformation** _Ptr) {
        bool inside;
        if (_Ptr >= self->_Mylast || self->_Myfirst > _Ptr) {
            inside = false;
        }
        else { inside = true; }
        return inside;
    }
    internal static unsafe void DestroyRange(FileInfoVector* self, FileInformation** _First, FileInformation** _Last) {
    }
    internal static unsafe SessionProxy* GetBase(SessionStorageBase* self) {
        return (SessionProxy*)(self);
    }
    internal static unsafe void CheckCompatible(SessionIterator* self, SessionIterator* other) {
    }
    internal static unsafe SessionIterator* Construct(SessionIterator* self, Session** _Parg, std._Container_base0* _Pvector) {
        self->_Ptr = _Parg;
        return (self);
    }
    /// <summary>
    /// Releases session slots through asa, using the same 4-byte element size as Allocate.
    /// </summary>
    internal static unsafe void Deallocate(SessionAllocator* self, Session** _Ptr, uint _Count) {
        asa((void*)_Ptr, _Count, 4);
    }
    internal static unsafe Session*** MyendRef(SessionStorage* self) {
        return ((Session***)(&self->_Myend));
    }
    internal static unsafe SessionProxy* GetBaseConst(SessionStorage* self) {
        return (SessionProxy*)(self);
    }
    internal static unsafe SessionAllocator* GetAllocator(SessionStorage* self) {
        return (SessionAllocator*)(self);
    }
    internal static unsafe void OrphanAll(SessionStorage* self) {
    }
    internal static unsafe void OrphanRange(SessionVector* self, Session** first, Session** last) {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInside(SessionVector* self, Session** _Ptr) {
        bool inside;
        if (_Ptr >= self->_Mylast || self->_Myfirst > _Ptr) {
            inside = false;
        }
        else { inside = true; }
        return inside;
    }
    internal static unsafe void DestroyRange(SessionVector* self, Session** _First, Session** _Last) {
    }
    internal static unsafe PageProxy* GetBase(PageProxyBase* self) {
        return (PageProxy*)(self);
    }
    internal static unsafe void CheckCompatible(PageIterator* self, PageIterator* other) {
    }
    internal static unsafe PageIterator* Construct(PageIterator* self, MetaDataPage** _Parg, std._Container_base0* _Pvector) {
        self->_Ptr = _Parg;
        return (self);
    }
    /// <summary>
    /// Releases page slots; _Count must match the original allocation.
    /// </summary>
    internal static unsafe void Deallocate(PageAllocator* self, MetaDataPage** _Ptr, uint _Count) {
        asa((void*)_Ptr, _Count, 4);
    }
    internal static unsafe MetaDataPage*** MyendRef(PageStorage* self) {
        return ((MetaDataPage***)(&self->_Myend));
    }
    internal static unsafe PageProxy* GetBaseConst(PageStorage* self) {
        return (PageProxy*)(self);
    }
    internal static unsafe PageAllocator* GetAllocator(PageStorage* self) {
        return (PageAllocator*)(self);
    }
    internal static unsafe void OrphanAll(PageStorage* self) {
    }
    internal static unsafe void OrphanRange(PageVector* self, MetaDataPage** first, MetaDataPage** last) {
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInside(PageVector* self, MetaDataPage** _Ptr) {
        bool inside;
        if (_Ptr >= self->_Mylast || self->_Myfirst > _Ptr) {
            inside = false;
        }
        else { inside = true; }
        return inside;
    }
    internal static unsafe void DestroyRange(PageVector* self, MetaDataPage** _First, MetaDataPage** _Last) {
    }
    internal static unsafe ContainerBase2* GetBaseConst(FileInfoProxy* self) {
        return (ContainerBase2*)(self);
    }
    internal static unsafe FileInfoAllocator* GetAllocator(FileInfoProxy* self) {
        return (FileInfoAllocator*)(self);
    }
    /// <summary>
    /// New capacity is the old capacity plus half of it, raised to _Count when that is larger. For
    /// example, capacity 10 gives 15, and a request for 20 returns 20. Capacity 0 gives 0, so the
    /// request wins.
    /// </summary>
    internal static unsafe uint CalculateGrowth(FileInfoVector* self, uint _Count) {
        uint growth, oldCapacity = unchecked((uint)(self->_Myend - self->_Myfirst));
        var half = oldCapacity >> 1;
        // The limit is tested by subtraction so that half plus oldCapacity is never formed when it
        // could pass the limit MaxSize returns. Past that point the growth falls to 0 and the
        // request alone is returned.
        if (0x3fffffff - half < oldCapacity) {
            growth = 0;
        }
        else { growth = half + oldCapacity; }
        if (growth < _Count) {
            growth = _Count;
        }
        return growth;
    }
    internal static unsafe uint MaxSize(FileInfoVector* self) {
        return 0x3fffffff;
    }
    /// <summary>
    /// Counts the slots that can be filled before the buffer must grow; an all-null vector gives 0.
    /// </summary>
    internal static unsafe uint UnusedCapacity(FileInfoVector* self) {
        return unchecked((uint)(self->_Myend - self->_Mylast));
    }
    internal static unsafe void Deallocate(FileInfoBufferAllocator* self, FileInformation** _Ptr, uint _Count) {
        asa((void*)_Ptr, _Count, 4);
    }
    internal static unsafe SessionProxy* GetBaseConst(SessionStorageBase* self) {
        return (SessionProxy*)(self);
    }
    internal static unsafe SessionAllocator* GetAllocator(SessionStorageBase* self) {
        return (SessionAllocator*)(self);
    }
    /// <summary>
    /// Same growth rule for session capacity: old plus half, at least _Count, and just _Count near
    /// the limit.
    /// </summary>
    internal static unsafe uint CalculateGrowth(SessionVector* self, uint _Count) {
        uint growth, oldCapacity = unchecked((uint)(self->_Myend - self->_Myfirst));
        var half = oldCapacity >> 1;
        if (0x3fffffff - half < oldCapacity) {
            growth = 0;
        }
        else { growth = half + oldCapacity; }
        if (growth < _Count) {
            growth = _Count;
        }
        return growth;
    }
    internal static unsafe uint MaxSize(SessionVector* self) {
        return 0x3fffffff;
    }
    internal static unsafe uint UnusedCapacity(SessionVector* self) {
        return unchecked((uint)(self->_Myend - self->_Mylast));
    }
    internal static unsafe void Deallocate(SessionBufferAllocator* self, Session** _Ptr, uint _Count) {
        asa((void*)_Ptr, _Count, 4);
    }
    internal static unsafe PageProxy* GetBaseConst(PageProxyBase* self) {
        return (PageProxy*)(self);
    }
    internal static unsafe PageAllocator* GetAllocator(PageProxyBase* self) {
        return (PageAllocator*)(self);
    }
    /// <summary>
    /// Same growth rule for page capacity. For example, capacity 4 grows to 6 unless more than 6
    /// slots are requested.
    /// </summary>
    internal static unsafe uint CalculateGrowth(PageVector* self, uint _Count) {
        uint growth, oldCapacity = unchecked((uint)(self->_Myend - self->_Myfirst));
        var half = oldCapacity >> 1;
        if (0x3fffffff - half < oldCapacity) {
            growth = 0;
        }
        else { growth = half + oldCapacity; }
        if (growth < _Count) {
            growth = _Count;
        }
        return growth;
    }
    internal static unsafe uint MaxSize(PageVector* self) {
        return 0x3fffffff;
    }
    internal static unsafe uint UnusedCapacity(PageVector* self) {
        return unchecked((uint)(self->_Myend - self->_Mylast));
    }
    internal static unsafe void Deallocate(PageBufferAllocator* self, MetaDataPage** _Ptr, uint _Count) {
        asa((void*)_Ptr, _Count, 4);
    }
    internal static unsafe uint MaxSize(FileInfoAllocator* self, NilTag tag) {
        return 0x3fffffff;
    }
    /// <summary>
    /// Requests _Count slots of 4 bytes each from arz. The matching release is Deallocate or Tidy,
    /// which pass the same element size.
    /// </summary>
    internal static unsafe FileInformation** Allocate(FileInfoAllocator* self, uint _Count) {
        return ((FileInformation**)arz(_Count, 4, true));
    }
    internal static unsafe FileInformation*** MyendConstRef(FileInfoStorage* self) {
        return ((FileInformation***)(&self->_Myend));
    }
    internal static unsafe FileInfoAllocator* GetAllocatorConst(FileInfoStorage* self) {
        return (FileInfoAllocator*)(self);
    }
    /// <summary>
    /// Allocated slots, used or not; it is always at least Size.
    /// </summary>
    internal static unsafe uint Capacity(FileInfoVector* self) {
        return unchecked((uint)(self->_Myend - self->_Myfirst));
    }
    internal static unsafe uint MaxSize(SessionAllocator* self, NilTag tag) {
        return 0x3fffffff;
    }
    /// <summary>
    /// Allocates session slots with the same 4-byte element size that the release paths use.
    /// </summary>
    internal static unsafe Session** Allocate(SessionAllocator* self, uint _Count) {
        return ((Session**)arz(_Count, 4, true));
    }
    internal static unsafe Session*** MyendConstRef(SessionStorage* self) {
        return ((Session***)(&self->_Myend));
    }
    internal static unsafe SessionAllocator* GetAllocatorConst(SessionStorage* self) {
        return (SessionAllocator*)(self);
    }
    internal static unsafe uint Capacity(SessionVector* self) {
        return unchecked((uint)(self->_Myend - self->_Myfirst));
    }
    internal static unsafe uint MaxSize(PageAllocator* self, NilTag tag) {
        return 0x3fffffff;
    }
    /// <summary>
    /// Allocates page slots. The block must later go back with the same count through Deallocate or
    /// Tidy.
    /// </summary>
    internal static unsafe MetaDataPage** Allocate(PageAllocator* self, uint _Count) {
        return ((MetaDataPage**)arz(_Count, 4, true));
    }
    internal static unsafe MetaDataPage*** MyendConstRef(PageStorage* self) {
        return ((MetaDataPage***)(&self->_Myend));
    }
    internal static unsafe PageAllocator* GetAllocatorConst(PageStorage* self) {
        return (PageAllocator*)(self);
    }
    internal static unsafe uint Capacity(PageVector* self) {
        return unchecked((uint)(self->_Myend - self->_Myfirst));
    }
    internal static unsafe FileInfoAllocator* GetAllocatorConst(FileInfoProxy* self) {
        return (FileInfoAllocator*)(self);
    }
    /// <summary>
    /// Returns the same fixed limit as MaxSize, regardless of _Al.
    /// </summary>
    internal static unsafe uint TraitsMaxSize(FileInfoBufferAllocator* _Al) {
        return 0x3fffffff;
    }
    internal static unsafe FileInformation** Allocate(FileInfoBufferAllocator* self, uint _Count) {
        return ((FileInformation**)arz(_Count, 4, true));
    }
    internal static unsafe SessionAllocator* GetAllocatorConst(SessionStorageBase* self) {
        return (SessionAllocator*)(self);
    }
    internal static unsafe uint TraitsMaxSize(SessionBufferAllocator* _Al) {
        return 0x3fffffff;
    }
    internal static unsafe Session** Allocate(SessionBufferAllocator* self, uint _Count) {
        return ((Session**)arz(_Count, 4, true));
    }
    internal static unsafe PageAllocator* GetAllocatorConst(PageProxyBase* self) {
        return (PageAllocator*)(self);
    }
    internal static unsafe uint TraitsMaxSize(PageBufferAllocator* _Al) {
        return 0x3fffffff;
    }
    internal static unsafe MetaDataPage** Allocate(PageBufferAllocator* self, uint _Count) {
        return ((MetaDataPage**)arz(_Count, 4, true));
    }
    internal static unsafe uint MaxSize(FileInfoBufferAllocator* self) {
        return 0x3fffffff;
    }
    internal static unsafe uint MaxSize(SessionBufferAllocator* self) {
        return 0x3fffffff;
    }
    internal static unsafe uint MaxSize(PageBufferAllocator* self) {
        return 0x3fffffff;
    }
    /// <summary>
    /// Starts the proxy empty with all-null pointers; the tag argument only selects this overload
    /// and is not read.
    /// </summary>
    internal static unsafe FileInfoProxy* Construct(FileInfoProxy* self, std._Zero_then_variadic_args_t tag) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    /// <summary>
    /// Identity pass-through; returns its argument unchanged.
    /// </summary>
    internal static unsafe FileInformation** ForwardValue(FileInformation** _Val) {
        return (_Val);
    }
    internal static unsafe FileInformation** Unfancy(FileInformation** _Ptr) {
        return (_Ptr);
    }
    /// <summary>
    /// Copies the pointer value, not the object it refers to, into the slot. A null slot is skipped
    /// silently.
    /// </summary>
    internal static unsafe void ConstructElement(FileInfoAllocator* self, FileInformation** _Ptr, FileInformation** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    /// <summary>
    /// Behaves exactly like ConstructElement: a shallow pointer copy that skips a null slot.
    /// </summary>
    internal static unsafe void ConstructElementCopy(FileInfoAllocator* self, FileInformation** _Ptr, FileInformation** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    /// <summary>
    /// Empties the session storage base; the tag is unused.
    /// </summary>
    internal static unsafe SessionStorageBase* Construct(SessionStorageBase* self, std._Zero_then_variadic_args_t tag) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    internal static unsafe Session** ForwardValue(Session** _Val) {
        return (_Val);
    }
    internal static unsafe Session** Unfancy(Session** _Ptr) {
        return (_Ptr);
    }
    /// <summary>
    /// Writes the Session pointer into the slot only when the slot address is non-null.
    /// </summary>
    internal static unsafe void ConstructElement(SessionAllocator* self, Session** _Ptr, Session** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    internal static unsafe void ConstructElementCopy(SessionAllocator* self, Session** _Ptr, Session** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    /// <summary>
    /// Sets the page storage base to the empty all-null state.
    /// </summary>
    internal static unsafe PageProxyBase* Construct(PageProxyBase* self, std._Zero_then_variadic_args_t tag) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    internal static unsafe MetaDataPage** ForwardValue(MetaDataPage** _Val) {
        return (_Val);
    }
    internal static unsafe MetaDataPage** Unfancy(MetaDataPage** _Ptr) {
        return (_Ptr);
    }
    /// <summary>
    /// Stores the page pointer into the slot, skipping a null slot.
    /// </summary>
    internal static unsafe void ConstructElement(PageAllocator* self, MetaDataPage** _Ptr, MetaDataPage** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    internal static unsafe void ConstructElementCopy(PageAllocator* self, MetaDataPage** _Ptr, MetaDataPage** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    internal static unsafe _GUID* ForwardValue(_GUID* _Val) {
        return (_Val);
    }
    /// <summary>
    /// The three DestroyElements overloads have no body; leaving a range does not free the objects
    /// the pointers refer to.
    /// </summary>
    internal static unsafe void DestroyElements(FileInformation** _First, FileInformation** _Last, FileInfoAllocator* _Al) {
    }
    internal static unsafe void DestroyElements(Session** _First, Session** _Last, SessionAllocator* _Al) {
    }
    internal static unsafe void DestroyElements(MetaDataPage** _First, MetaDataPage** _Last, PageAllocator* _Al) {
    }
    /// <summary>
    /// Moves the used slots by byte count with memmove, so overlapping source and destination are
    /// allowed. It returns the slot just past the last one written; for example, moving 2 slots to
    /// _Ptr returns _Ptr+2. The self argument is not used.
    /// </summary>
    internal static unsafe FileInformation** MoveRange(FileInfoVector* self, FileInformation** _First, FileInformation** _Last, FileInformation** _Ptr) {
        var byteCount = unchecked((uint)((byte*)_Last - (byte*)_First));
        memmove(_Ptr, _First, byteCount);
        return (FileInformation**)((byte*)_Ptr + byteCount);
    }
    /// <summary>
    /// Same overlapping-safe slot move for session pointers; an empty range returns _Ptr unchanged.
    /// </summary>
    internal static unsafe Session** MoveRange(SessionVector* self, Session** _First, Session** _Last, Session** _Ptr) {
        var byteCount = unchecked((uint)((byte*)_Last - (byte*)_First));
        memmove(_Ptr, _First, byteCount);
        return (Session**)((byte*)_Ptr + byteCount);
    }
    /// <summary>
    /// Same overlapping-safe slot move for page pointers, returning the new end of the destination.
    /// </summary>
    internal static unsafe MetaDataPage** MoveRange(PageVector* self, MetaDataPage** _First, MetaDataPage** _Last, MetaDataPage** _Ptr) {
        var byteCount = unchecked((uint)((byte*)_Last - (byte*)_First));
        memmove(_Ptr, _First, byteCount);
        return (MetaDataPage**)((byte*)_Ptr + byteCount);
    }
    /// <summary>
    /// Puts the base in the all-null empty state expected by Tidy and Size.
    /// </summary>
    internal static unsafe ContainerBase2* Construct(ContainerBase2* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    /// <summary>
    /// The allocator carries no state to set up, so construction just returns self.
    /// </summary>
    internal static unsafe FileInfoAllocator* Construct(FileInfoAllocator* self) {
        return (self);
    }
    internal static unsafe SessionProxy* Construct(SessionProxy* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    internal static unsafe SessionAllocator* Construct(SessionAllocator* self) {
        return (self);
    }
    internal static unsafe PageProxy* Construct(PageProxy* self) {
        self->_Myfirst = null;
        self->_Mylast = null;
        self->_Myend = null;
        return (self);
    }
    internal static unsafe PageAllocator* Construct(PageAllocator* self) {
        return (self);
    }
    /// <summary>
    /// The buffer allocators have no fields to initialise and simply return self.
    /// </summary>
    internal static unsafe FileInfoBufferAllocator* Construct(FileInfoBufferAllocator* self) {
        return (self);
    }
    internal static unsafe SessionBufferAllocator* Construct(SessionBufferAllocator* self) {
        return (self);
    }
    internal static unsafe PageBufferAllocator* Construct(PageBufferAllocator* self) {
        return (self);
    }
    internal static unsafe FileInformation** ForwardForConstruct(FileInformation** _Arg) {
        return (_Arg);
    }
    /// <summary>
    /// Same null-checked shallow pointer store as the FileInfoAllocator overload.
    /// </summary>
    internal static unsafe void ConstructElement(FileInfoBufferAllocator* _Al, FileInformation** _Ptr, FileInformation** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    internal static unsafe FileInformation** ForwardForCopy(FileInformation** _Arg) {
        return (_Arg);
    }
    /// <summary>
    /// Copies the pointer into the slot when the slot address is non-null.
    /// </summary>
    internal static unsafe void ConstructElementCopy(FileInfoBufferAllocator* _Al, FileInformation** _Ptr, FileInformation** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    internal static unsafe Session** ForwardForConstruct(Session** _Arg) {
        return (_Arg);
    }
    /// <summary>
    /// Null-checked store of a Session pointer into a slot; the allocator argument is unused.
    /// </summary>
    internal static unsafe void ConstructElement(SessionBufferAllocator* _Al, Session** _Ptr, Session** value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    /// <summary>
    /// Returns the pointer unchanged.
    /// </summary>
    internal static unsafe Session** ForwardForCopy(Session** _Arg) {
        return (_Arg);
    }
}
