internal partial class Module1
{
    /// <summary>
    /// Copies _Rhs into self through __ExceptionPtrCopy and returns self, so the result can be
    /// chained the way an assignment expression yields its left side.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std._Exception_ptr* CopyExceptionPtr(global::std._Exception_ptr* self, global::std._Exception_ptr* _Rhs)
    {
        __ExceptionPtrCopy(self, _Rhs);
        return self;
    }

    /// <summary>
    /// _Count is a number of wide characters, not bytes. wmemcpy doubles it, so 5 characters copy
    /// 10 bytes. The two ranges must not overlap; WideMove is the variant for ranges that share a
    /// buffer.
    /// </summary>
    internal static unsafe char* WideCopy(char* _First1, char* _First2, uint _Count)
    {
        char* result = global::Module1.wmemcpy(_First1, _First2, _Count);
        return result;
    }

    /// <summary>
    /// EraseWide uses this because its source and destination lie inside the same buffer. memmove,
    /// reached through wmemmove, copies correctly when the ranges overlap.
    /// </summary>
    internal static unsafe char* WideMove(char* _First1, char* _First2, uint _Count)
    {
        char* result = global::Module1.wmemmove(_First1, _First2, _Count);
        return result;
    }

    /// <summary>
    /// Copies one wide character as a raw 16-bit value.
    /// </summary>
    internal static unsafe void WideAssign(char* _Left, char* _Right)
    {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    /// <summary>
    /// Copies _Count bytes with no scaling. NarrowStringTidy uses it to pull heap text back into
    /// the inline area, which never overlaps the separate heap block.
    /// </summary>
    internal static unsafe sbyte* NarrowCopy(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* result = (sbyte*)memcpy(_First1, _First2, _Count);
        return result;
    }

    /// <summary>
    /// Copies a single narrow character.
    /// </summary>
    internal static unsafe void NarrowAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Zeroes both 4-byte words of the proxy, so it starts with no link in either slot, then
    /// returns self for chaining.
    /// </summary>
    internal static unsafe global::std._Container_proxy* ConstructContainerProxy(global::std._Container_proxy* self)
    {
        *((int*)self) = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Uses the same two-word zeroing as the proxy. The first word is the one
    /// ClearIteratorContainer clears. The second is the slot whose address GetNextIterator returns.
    /// </summary>
    internal static unsafe global::std._Iterator_base12* ConstructIteratorBase(global::std._Iterator_base12* self)
    {
        *((int*)self) = 0;
        *(int*)((nint)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Copy construction first puts self into the same zeroed state the default constructor gives,
    /// then lets AssignIteratorBase take over from _Right. Both the string and tree iterator copies
    /// reach this through CopyStringIteratorBase and CopyTreeIteratorBase.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std._Iterator_base12* ConstructIteratorBase(global::std._Iterator_base12* self, global::std._Iterator_base12* _Right)
    {
        *((int*)self) = 0;
        *(int*)((nint)self + 4) = 0;
        global::Module1.AssignIteratorBase(self, _Right);
        return self;
    }

    /// <summary>
    /// Clears only the first word. The next-iterator word at offset 4 keeps its old value.
    /// </summary>
    internal static unsafe void ClearIteratorContainer(global::std._Iterator_base12* self)
    {
        *((int*)self) = 0;
    }

    /// <summary>
    /// Returns the address of the slot at offset 4 rather than its value, so a caller can both read
    /// and relink through it.
    /// </summary>
    internal static unsafe global::std._Iterator_base12** GetNextIterator(global::std._Iterator_base12* self)
    {
        global::std._Iterator_base12** result = (global::std._Iterator_base12**)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// The allocator carries no state, so copying it only returns self. The char and wchar_t
    /// overloads and every RebindAllocator overload behave the same way.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std.allocator* CopyAllocator(global::std.allocator* self, global::std.allocator* other)
    {
        return self;
    }

    /// <summary>
    /// Teardown for these error types runs as a chain: DestroyIosFailure calls DestroySystemError,
    /// which calls DestroyRuntimeError, which ends in DestroyException. Each step only casts to its
    /// base type and adds no work of its own.
    /// </summary>
    internal static unsafe void DestroyRuntimeError(global::std.runtime_error* self)
    {
        global::Module1.DestroyException((global::std.exception*)self);
    }

    /// <summary>
    /// Copies the facet value held in the first word of _Right into self. It then calls IncrefFacet
    /// on that shared value, so the copy counts as one more holder of the same facet.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std.locale* CopyLocale(global::std.locale* self, global::std.locale* _Right)
    {
        *(int*)self = *(int*)_Right;
        global::Module1.IncrefFacet(*(int*)self);
        return self;
    }

    /// <summary>
    /// Has nothing of its own to release and passes straight on to the runtime_error step.
    /// </summary>
    internal static unsafe void DestroySystemError(global::std.system_error* self)
    {
        global::Module1.DestroyRuntimeError((global::std.runtime_error*)self);
    }

    internal static unsafe void DestroyIosFailure(global::std.ios_base.failure* self)
    {
        global::Module1.DestroySystemError((global::std.system_error*)self);
    }

    /// <summary>
    /// Ignores self and returns the static map built lazily by CEZGemPlusDLL_SampleAppMessageMap.
    /// </summary>
    internal static unsafe global::AFX_MSGMAP* GetAppMessageMap(global::CEZGemPlusDLL_SampleApp* self)
    {
        global::AFX_MSGMAP* result = global::Module1.CEZGemPlusDLL_SampleAppMessageMap();
        return result;
    }

    // WinMain with theApp
    [global::System.STAThread]
    internal static unsafe void Main()
    {
        // The application object lives on this stack frame, default-initialized, and is passed by
        // address so that InitInstance and DestroyApp act on the same instance. InitInstance's
        // return value is never read; DestroyApp runs right after it returns.
        global::CEZGemPlusDLL_SampleApp theApp = default;
        global::Module1.InitInstance(&theApp);
        global::Module1.DestroyApp(&theApp);
    }

    // CEZGemPlusDLL_SampleApp::InitInstance: the dialog, run modal; FALSE ends the application
    internal static unsafe int InitInstance(global::CEZGemPlusDLL_SampleApp* self)
    {
        // Allocates heap storage of the dialog's full size and has ConstructDialog build the
        // object there before any other use.
        global::CEZGemPlusDLL_SampleDlg* dlg = global::Module1.ConstructDialog((global::CEZGemPlusDLL_SampleDlg*)@new((uint)sizeof(global::CEZGemPlusDLL_SampleDlg)));
        // Blocks until the modal dialog closes. The dialog's result is discarded, and 102 is
        // passed through unchanged.
        global::Module1.DoModal((global::CWnd*)dlg, 102);
        // The EZGemPlus wrapper sits 184 bytes into the dialog. GemStop runs after the dialog
        // closes but before delete frees the dialog, so it still reads live memory.
        global::Module1.GemStop((EZGemPlus*)((nint)dlg + 184));
        delete(dlg);
        return 0;
    }

    // CEZGemPlusDLL_SampleApp::GetThisMessageMap: no entries of its own
    internal static unsafe global::AFX_MSGMAP* CEZGemPlusDLL_SampleAppMessageMap()
    {
        // Only the first call allocates. Every later call returns the pointer cached in
        // appMessageMap, so the map and its entry are built once per process.
        if (appMessageMap == null)
        {
            appMessageMap = (global::AFX_MSGMAP*)@new((uint)sizeof(global::AFX_MSGMAP));
            // A null base-map function leaves lookups no parent map to fall back to.
            appMessageMap->pfnGetBaseMap = null;
            // The single entry is set to its default, all-zero value, and it serves as the
            // terminating entry of an MFC message map table. That makes the table read as empty.
            appMessageMap->lpEntries = (global::AFX_MSGMAP_ENTRY*)@new((uint)sizeof(global::AFX_MSGMAP_ENTRY));
            *appMessageMap->lpEntries = default;
        }
        return appMessageMap;
    }

    /// <summary>
    /// Cache for the application's message map. It stays null until the first
    /// CEZGemPlusDLL_SampleAppMessageMap call and is never freed in the code here.
    /// </summary>
    static unsafe global::AFX_MSGMAP* appMessageMap;

    /// <summary>
    /// Casts to the CWinApp base and lets DestroyWinApp do all the teardown.
    /// </summary>
    internal static unsafe void DestroyApp(global::CEZGemPlusDLL_SampleApp* self)
    {
        global::Module1.DestroyWinApp((global::CWinApp*)self);
    }

    internal static unsafe void DestroyMap(global::std.map* self)
    {
        // A map is torn down entirely by its underlying tree.
        global::Module1.DestroyTree((global::std._Tree*)self);
    }

    /// <summary>
    /// Reads the character count at offset 20. Every wide-string helper here relies on the same
    /// layout: buffer or pointer at 4, length at 20, capacity at 24, allocator at 28.
    /// </summary>
    internal static unsafe uint WideStringLength(global::std.wstring* self)
    {
        uint result = *(uint*)((nint)self + 20);
        return result;
    }

    internal static unsafe void DestroyStringIterator(global::std._String_const_iterator* self)
    {
        // Passes string iterator destruction down to the base, which orphans the iterator.
        global::Module1.DestroyStringIteratorBase((global::std._String_iterator_base*)self);
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std._String_iterator_base* CopyStringIteratorBase(global::std._String_iterator_base* self, global::std._String_iterator_base* other)
    {
        // Copy construction goes through the shared iterator-base copy, which zeroes self before
        // assigning.
        global::Module1.ConstructIteratorBase((global::std._Iterator_base12*)self, (global::std._Iterator_base12*)other);
        return self;
    }

    internal static unsafe void DestroyStringIteratorBase(global::std._String_iterator_base* self)
    {
        global::Module1.OrphanIterator((global::std._Iterator_base12*)self);
    }

    /// <summary>
    /// Gives up any heap buffer and returns the narrow string to its inline form. When _Built is
    /// false only the capacity and length are reset. When capacity is 16 or more, the text is on
    /// the heap: the first _Newsize bytes are copied into the inline area and the block of
    /// capacity+1 bytes is freed. _Newsize must therefore fit inline, at 15 or less. Example:
    /// capacity 31 and _Newsize 0 copy nothing, free 32 bytes, and leave capacity 15 and length 0.
    /// </summary>
    internal static unsafe void NarrowStringTidy(global::std.@string* self, [System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        if (_Built == false)
        {
        }
        else if (16U <= *(uint*)((nint)self + 24))
        {
            // The heap pointer must be saved first, because the inline characters and that pointer
            // share offset 4 and the copy overwrites it.
            sbyte* buffer = *(sbyte**)((nint)self + 4);
            if (0 < _Newsize)
            {
                global::Module1.NarrowCopy((sbyte*)((nint)self + 4), buffer, _Newsize);
            }
            // count is capacity+1 to include the terminator slot, though DeallocateNarrow ignores
            // it.
            global::Module1.DeallocateNarrow((global::std.allocator_char*)((nint)self + 28), buffer, *(uint*)((nint)self + 24) + 1U);
        }
        *(uint*)((nint)self + 24) = 15U;
        // The capacity written just above is 15, the inline capacity: 16 bytes less one for the
        // terminator. The length is then set to the kept size.
        global::Module1.SetNarrowStringLength(self, _Newsize);
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std.allocator_char* CopyAllocator(global::std.allocator_char* self, global::std.allocator_char* other)
    {
        return self;
    }

    /// <summary>
    /// count is ignored; the block is released with delete.
    /// </summary>
    internal static unsafe void DeallocateNarrow(global::std.allocator_char* self, sbyte* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Replaces self with up to _Count characters of _Right, starting at _Roff. An offset past the
    /// end throws through ThrowOutOfRange. An offset equal to the length is allowed and gives an
    /// empty result.
    /// </summary>
    internal static unsafe global::std.wstring* AssignWideSubstring(global::std.wstring* self, global::std.wstring* _Right, uint _Roff, uint _Count)
    {
        if (global::Module1.WideStringLength(_Right) < _Roff)
        {
            global::Module1.ThrowOutOfRange(self);
        }
        // Clamps the count to what remains. Length 10, _Roff 3 and _Count 100 give 7, while _Count
        // 4 stays 4.
        uint count = global::Module1.WideStringLength(_Right) - _Roff;
        if (_Count < count)
        {
            count = _Count;
        }
        // Self-assignment cannot copy from the buffer it writes into, so it erases instead. The
        // tail past _Roff+count goes first and the head before _Roff second. Erasing the head
        // first would shift the tail and make the second offset wrong. Example: length 10, _Roff
        // 3, count 4 first erase from 7, leaving 7 characters, then erase 3 from 0, leaving the
        // wanted 4.
        if (self == _Right)
        {
            global::Module1.EraseWide(self, _Roff + count, npos);
            global::Module1.EraseWide(self, 0U, _Roff);
        }
        else if (global::Module1.GrowWideString(self, count, false))
        {
            // Reached only when GrowWideString returned true, so count is above 0 and the buffer
            // holds at least count characters. When count is 0, GrowWideString has already set the
            // length to 0. The source offset is multiplied by 2 because the arithmetic is in bytes
            // and each character takes 2.
            global::Module1.WideCopy(global::Module1.WideStringBuffer(self), (char*)((nint)global::Module1.WideStringData(_Right) + _Roff * 2), count);
            global::Module1.SetWideStringLength(self, count);
        }
        global::std.wstring* result = self;
        return result;
    }

    /// <summary>
    /// Works like NarrowStringTidy with an 8-character threshold: 7 wide characters plus a
    /// terminator fill the 16-byte inline area. Example: capacity 15 and _Newsize 3 copy three
    /// characters inline, free a 16-character block, and leave capacity 7 and length 3.
    /// </summary>
    internal static unsafe void WideStringTidy(global::std.wstring* self, [System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        if (_Built == false)
        {
        }
        else if (8U <= *(uint*)((nint)self + 24))
        {
            // The heap pointer is read before the inline copy overwrites offset 4.
            char* buffer = *(char**)((nint)self + 4);
            if (0 < _Newsize)
            {
                global::Module1.WideCopy((char*)((nint)self + 4), buffer, _Newsize);
            }
            global::Module1.DeallocateWide((global::std.allocator_wchar_t*)((nint)self + 28), buffer, *(uint*)((nint)self + 24) + 1U);
        }
        *(uint*)((nint)self + 24) = 7U;
        global::Module1.SetWideStringLength(self, _Newsize);
    }

    /// <summary>
    /// A capacity of 8 or more means offset 4 holds a pointer to heap text; below 8, the characters
    /// sit at offset 4 themselves. Capacity 7 returns self+4, while capacity 20 returns the pointer
    /// stored at self+4.
    /// </summary>
    internal static unsafe char* WideStringData(global::std.wstring* self)
    {
        char* result = 8U <= *(uint*)((nint)self + 24) ? *(char**)((nint)self + 4) : (char*)((nint)self + 4);
        return result;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std.allocator_wchar_t* CopyAllocator(global::std.allocator_wchar_t* self, global::std.allocator_wchar_t* other)
    {
        return self;
    }

    internal static unsafe void DestroyTreeIterator(global::std._Tree_iterator* self)
    {
        // Tree iterator destruction steps down through the const and unchecked layers to the base,
        // which orphans the iterator.
        global::Module1.DestroyTreeConstIterator((global::std._Tree_const_iterator*)self);
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std._Tree_const_iterator* CopyTreeConstIterator(global::std._Tree_const_iterator* self, global::std._Tree_const_iterator* other)
    {
        // Copying delegates to the unchecked layer's assignment, so self takes over other's node
        // and registration as that routine defines.
        global::Module1.AssignTreeUncheckedIterator((global::std._Tree_unchecked_const_iterator*)self, (global::std._Tree_unchecked_const_iterator*)other);
        return self;
    }

    internal static unsafe void DestroyTreeConstIterator(global::std._Tree_const_iterator* self)
    {
        global::Module1.DestroyTreeUncheckedIterator((global::std._Tree_unchecked_const_iterator*)self);
    }

    internal static unsafe void DestroyTreeUncheckedIterator(global::std._Tree_unchecked_const_iterator* self)
    {
        global::Module1.DestroyTreeIteratorBase((global::std._Tree_iterator_base*)self);
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std._Tree_iterator_base* CopyTreeIteratorBase(global::std._Tree_iterator_base* self, global::std._Tree_iterator_base* other)
    {
        global::Module1.ConstructIteratorBase((global::std._Iterator_base12*)self, (global::std._Iterator_base12*)other);
        return self;
    }

    internal static unsafe void DestroyTreeIteratorBase(global::std._Tree_iterator_base* self)
    {
        global::Module1.OrphanIterator((global::std._Iterator_base12*)self);
    }

    /// <summary>
    /// Makes the same choice as WideStringData with the narrow threshold of 16: capacity 15 means
    /// inline text, 16 or more means heap text.
    /// </summary>
    internal static unsafe sbyte* NarrowStringData(global::std.@string* self)
    {
        sbyte* result = 16U <= *(uint*)((nint)self + 24) ? *(sbyte**)((nint)self + 4) : (sbyte*)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// Removes up to _Count characters starting at _Off. An _Off beyond the length throws. A count
    /// that runs past the end is clamped, so passing npos erases the whole tail.
    /// </summary>
    internal static unsafe global::std.wstring* EraseWide(global::std.wstring* self, uint _Off, uint _Count)
    {
        if (*(uint*)((nint)self + 20) < _Off)
        {
            global::Module1.ThrowOutOfRange(self);
        }
        // This subtraction cannot wrap, because the check above ensures _Off is at most the
        // length.
        if (*(uint*)((nint)self + 20) - _Off < _Count)
        {
            _Count = *(uint*)((nint)self + 20) - _Off;
        }
        global::std.wstring* result;
        // A count of 0, whether requested or caused by _Off sitting at the end, leaves the string
        // unchanged.
        if (0 < _Count)
        {
            // Shifts the tail left over the gap. The ranges overlap, so a move is needed, and
            // offsets are doubled into bytes. Example: length 10, _Off 2 and _Count 3 move 5
            // characters from index 5 to index 2, and the length becomes 7.
            global::Module1.WideMove((char*)((nint)global::Module1.WideStringBuffer(self) + _Off * 2), (char*)((nint)global::Module1.WideStringBuffer(self) + _Off * 2 + _Count * 2), *(uint*)((nint)self + 20) - _Off - _Count);
            uint newSize = *(uint*)((nint)self + 20) - _Count;
            global::Module1.SetWideStringLength(self, newSize);
        }
        result = self;
        return result;
    }

    /// <summary>
    /// Makes room for _Newsize characters and reports whether anything needs copying. A size above
    /// the maximum throws. Growing past capacity reallocates. With _Trim and a target under 8, the
    /// string shrinks back to inline storage. A target of 0 otherwise just empties the string. The
    /// result is true only for a nonzero target.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool GrowWideString(global::std.wstring* self, uint _Newsize, [System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool _Trim)
    {
        if (global::Module1.WideStringMaxSize(self) < _Newsize)
        {
            global::Module1.ThrowLengthError(self);
        }
        uint keep;
        if (*(uint*)((nint)self + 24) < _Newsize)
        {
            // The current length is passed so that the existing characters survive the
            // reallocation.
            global::Module1.ReallocateWideString(self, _Newsize, *(uint*)((nint)self + 20));
        }
        else if (_Trim && _Newsize < 8U)
        {
            // Keeps the smaller of the target and the current length. Length 5 with _Newsize 3
            // keeps 3; length 2 with _Newsize 6 keeps 2.
            if (_Newsize < *(uint*)((nint)self + 20))
            {
                keep = _Newsize;
            }
            else
            {
                keep = *(uint*)((nint)self + 20);
            }
            global::Module1.WideStringTidy(self, true, keep);
        }
        else if (_Newsize == 0U)
        {
            global::Module1.SetWideStringLength(self, 0U);
        }
        // Callers such as AssignWideSubstring skip their copy when this is false.
        bool result = 0U < _Newsize ? true : false;
        return result;
    }

    /// <summary>
    /// Uses the same inline-or-heap choice as WideStringData and serves as the writable access path
    /// for copies and moves.
    /// </summary>
    internal static unsafe char* WideStringBuffer(global::std.wstring* self)
    {
        char* result = 8U <= *(uint*)((nint)self + 24) ? *(char**)((nint)self + 4) : (char*)((nint)self + 4);
        return result;
    }

    internal static unsafe void DeallocateWide(global::std.allocator_wchar_t* self, char* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// count is ignored; each node is freed with delete.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(global::std.allocator_node* self, global::std._Tree_nod._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// count is ignored; the proxy is freed with delete.
    /// </summary>
    internal static unsafe void DeallocateContainerProxy(global::std.allocator_proxy* self, global::std._Container_proxy* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Passes the count and a second argument of 0 through to AllocateProxyStorage unchanged.
    /// </summary>
    internal static unsafe global::std._Container_proxy* AllocateContainerProxy(global::std.allocator_proxy* self, uint _Count)
    {
        global::std._Container_proxy* result = global::Module1.AllocateProxyStorage(_Count, 0);
        return result;
    }

    internal static unsafe void DestroyContainerBase(global::std._Container_base* self)
    {
        // At container teardown, OrphanAllIterators detaches every iterator still registered.
        global::Module1.OrphanAllIterators((global::std._Container_base12*)self);
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe global::std._String_iterator* CopyStringIterator(global::std._String_iterator* self, global::std._String_iterator* other)
    {
        // A mutable string iterator copies exactly like its const base.
        global::Module1.CopyStringConstIterator((global::std._String_const_iterator*)self, (global::std._String_const_iterator*)other);
        return self;
    }

    internal static unsafe uint WideStringMaxSize(global::std.wstring* self)
    {
        // One slot is held back for the terminator, so an allocator maximum of 2147483647 gives
        // 2147483646. A reported maximum of 0 or 1 gives 1 instead of wrapping below zero.
        uint allocatorMax = global::Module1.WideAllocatorMaxSize((global::std.allocator_wchar_t*)((nint)self + 28));
        return allocatorMax <= 1U ? 1U : allocatorMax - 1U;
    }

    internal static unsafe void ClearTree(global::std._Tree* self)
    {
        // Empties the tree in three steps: it orphans iterators, frees every node under the root,
        // and then points root, leftmost and rightmost back at the head node, whose address is at
        // offset 8. Finally the count at offset 12 is set to 0. The nodes are freed before the
        // links are reset, because EraseSubtree starts from the current root.
        global::Module1.OrphanTreeIterators(self, self, 0);
        global::Module1.EraseSubtree(self, *global::Module1.TreeRoot(self));
        *global::Module1.TreeRoot(self) = *(global::std._Tree_nod._Node**)((nint)self + 8);
        *global::Module1.TreeLeftmost(self) = *(global::std._Tree_nod._Node**)((nint)self + 8);
        *global::Module1.TreeRightmost(self) = *(global::std._Tree_nod._Node**)((nint)self + 8);
        *(uint*)((nint)self + 12) = 0U;
    }

    internal static unsafe global::std._Tree_nod._Node** TreeLeftmost(global::std._Tree* self)
    {
        // The head node anchors the tree. Its left link holds the leftmost node, its right link
        // the rightmost, and its parent link the root, as TreeRightmost and TreeRoot also read.
        global::std._Tree_nod._Node** result = global::Module1.NodeLeft(*(global::std._Tree_nod._Node**)((nint)self + 8));
        return result;
    }

    internal static unsafe global::std._Tree_iterator* ConstructTreeIterator(global::std._Tree_iterator* self, global::std._Tree_nod._Node* _Pnode, global::std._Tree_val* _Plist)
    {
        // A mutable tree iterator is built exactly like its const base.
        global::Module1.ConstructTreeConstIterator((global::std._Tree_const_iterator*)self, _Pnode, _Plist);
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorNotEqual(global::std._Tree_const_iterator* self, global::std._Tree_const_iterator* _Right)
    {
        // The negation of TreeIteratorEqual.
        bool result = !global::Module1.TreeIteratorEqual(self, _Right) ? true : false;
        return result;
    }

    internal static unsafe char* AllocateWide(global::std.allocator_wchar_t* self, uint _Count)
    {
        // Passes the count and a 0 second argument through to AllocateWideStorage.
        char* result = global::Module1.AllocateWideStorage(_Count, 0);
        return result;
    }

    internal static unsafe uint WideAllocatorMaxSize(global::std.allocator_wchar_t* self)
    {
        // The conditional always picks 2147483647, since that constant is above 0.
        uint count = 2147483647U;
        return 0U < count ? count : 1U;
    }

    /// <summary>
    /// Frees _Rootnode and everything below it. Right subtrees are handled by recursion and left
    /// chains by the loop, so recursion depth grows only along right links. Each pass saves the
    /// left child, destroys the current node's value, frees the node and moves on to the saved
    /// child. The loop stops at the nil sentinel, which is never freed.
    /// </summary>
    internal static unsafe void EraseSubtree(global::std._Tree* self, global::std._Tree_nod._Node* _Rootnode)
    {
        global::std._Tree_nod._Node* node = _Rootnode;
        while (*global::Module1.NodeIsNil(node) == 0)
        {
            // The right subtree is cleared first, while the current node and its links are still
            // valid.
            global::Module1.EraseSubtree(self, *global::Module1.NodeRight(node));
            node = *global::Module1.NodeLeft(node);
            global::Module1.DestroyNodeValue((global::std.allocator_pair*)((nint)self + 17), global::Module1.ForwardValue(global::Module1.NodeValue(_Rootnode)));
            global::Module1.DeallocateTreeNode((global::std.allocator_node*)((nint)self + 16), _Rootnode, 1U);
            _Rootnode = node;
        }
    }

    /// <summary>
    /// Left rotation: the pivot, _Wherenode's right child, takes _Wherenode's place, and _Wherenode
    /// becomes the pivot's left child. The pivot's old left subtree moves across as _Wherenode's
    /// new right subtree. Parent links are rewritten on both sides, and the nil sentinel's parent
    /// is left untouched. In-order sequence is unchanged.
    /// </summary>
    internal static unsafe void RotateLeft(global::std._Tree* self, global::std._Tree_nod._Node* _Wherenode)
    {
        global::std._Tree_nod._Node* pivot = *global::Module1.NodeRight(_Wherenode);
        *global::Module1.NodeRight(_Wherenode) = *global::Module1.NodeLeft(pivot);
        if (*global::Module1.NodeIsNil(*global::Module1.NodeLeft(pivot)) == 0)
        {
            *global::Module1.NodeParent(*global::Module1.NodeLeft(pivot)) = _Wherenode;
        }
        *global::Module1.NodeParent(pivot) = *global::Module1.NodeParent(_Wherenode);
        // If _Wherenode was the root, the head's parent link now names the pivot. Otherwise,
        // whichever child slot of the old parent held _Wherenode now holds the pivot.
        if (_Wherenode == *global::Module1.TreeRoot(self))
        {
            *global::Module1.TreeRoot(self) = pivot;
        }
        else if (_Wherenode == *global::Module1.NodeLeft(*global::Module1.NodeParent(_Wherenode)))
        {
            *global::Module1.NodeLeft(*global::Module1.NodeParent(_Wherenode)) = pivot;
        }
        else
        {
            *global::Module1.NodeRight(*global::Module1.NodeParent(_Wherenode)) = pivot;
        }
        *global::Module1.NodeLeft(pivot) = _Wherenode;
        *global::Module1.NodeParent(_Wherenode) = pivot;
    }

    internal static unsafe global::std._Tree_nod._Node** TreeRightmost(global::std._Tree* self)
    {
        // Reads the rightmost node from the head's right link.
        global::std._Tree_nod._Node** result = global::Module1.NodeRight(*(global::std._Tree_nod._Node**)((nint)self + 8));
        return result;
    }

    internal static unsafe global::std._Tree_nod._Node** TreeRoot(global::std._Tree* self)
    {
        // The root is stored as the head node's parent link.
        global::std._Tree_nod._Node** result = global::Module1.NodeParent(*(global::std._Tree_nod._Node**)((nint)self + 8));
        return result;
    }

    /// <summary>
    /// Mirror of RotateLeft: the left child becomes the pivot, and the pivot's right subtree moves
    /// to _Wherenode's left.
    /// </summary>
    internal static unsafe void RotateRight(global::std._Tree* self, global::std._Tree_nod._Node* _Wherenode)
    {
        global::std._Tree_nod._Node* pivot = *global::Module1.NodeLeft(_Wherenode);
        *global::Module1.NodeLeft(_Wherenode) = *global::Module1.NodeRight(pivot);
        if (*global::Module1.NodeIsNil(*global::Module1.NodeRight(pivot)) == 0)
        {
            *global::Module1.NodeParent(*global::Module1.NodeRight(pivot)) = _Wherenode;
        }
        *global::Module1.NodeParent(pivot) = *global::Module1.NodeParent(_Wherenode);
        if (_Wherenode == *global::Module1.TreeRoot(self))
        {
            *global::Module1.TreeRoot(self) = pivot;
        }
        else if (_Wherenode == *global::Module1.NodeRight(*global::Module1.NodeParent(_Wherenode)))
        {
            *global::Module1.NodeRight(*global::Module1.NodeParent(_Wherenode)) = pivot;
        }
        else
        {
            *global::Module1.NodeLeft(*global::Module1.NodeParent(_Wherenode)) = pivot;
        }
        *global::Module1.NodeRight(pivot) = _Wherenode;
        *global::Module1.NodeParent(_Wherenode) = pivot;
    }

    /// <summary>
    /// Node layout as read by these accessors: left link at 0, parent at 4, right at 8, stored pair
    /// at 12, color byte at 48, nil flag at 49.
    /// </summary>
    internal static unsafe sbyte* NodeColor(global::std._Tree_nod._Node* _Pnode)
    {
        sbyte* result = (sbyte*)((nint)_Pnode + 48);
        return result;
    }

    /// <summary>
    /// A nonzero byte marks the sentinel head node. Every loop here that walks the tree stops on
    /// it.
    /// </summary>
    internal static unsafe sbyte* NodeIsNil(global::std._Tree_nod._Node* _Pnode)
    {
        sbyte* result = (sbyte*)((nint)_Pnode + 49);
        return result;
    }

    internal static unsafe global::std._Tree_nod._Node** NodeLeft(global::std._Tree_nod._Node* _Pnode)
    {
        global::std._Tree_nod._Node** result = (global::std._Tree_nod._Node**)_Pnode;
        return result;
    }

    internal static unsafe global::std._Tree_nod._Node** NodeParent(global::std._Tree_nod._Node* _Pnode)
    {
        global::std._Tree_nod._Node** result = (global::std._Tree_nod._Node**)((nint)_Pnode + 4);
        return result;
    }

    internal static unsafe global::std._Tree_nod._Node** NodeRight(global::std._Tree_nod._Node* _Pnode)
    {
        global::std._Tree_nod._Node** result = (global::std._Tree_nod._Node**)((nint)_Pnode + 8);
        return result;
    }

    internal static unsafe global::std.pair* NodeValue(global::std._Tree_nod._Node* _Pnode)
    {
        global::std.pair* result = (global::std.pair*)((nint)_Pnode + 12);
        return result;
    }

    /// <summary>
    /// Follows right links until the next one is nil, so it returns the largest node of the
    /// subtree. The caller must pass a real node.
    /// </summary>
    internal static unsafe global::std._Tree_nod._Node* SubtreeMax(global::std._Tree_nod._Node* _Pnode)
    {
        while (*global::Module1.NodeIsNil(*global::Module1.NodeRight(_Pnode)) == 0)
        {
            _Pnode = *global::Module1.NodeRight(_Pnode);
        }
        global::std._Tree_nod._Node* result = _Pnode;
        return result;
    }

    /// <summary>
    /// Returns the smallest node of the subtree. IncrementTreeIterator uses it to find the
    /// successor inside a right subtree.
    /// </summary>
    internal static unsafe global::std._Tree_nod._Node* SubtreeMin(global::std._Tree_nod._Node* _Pnode)
    {
        while (*global::Module1.NodeIsNil(*global::Module1.NodeLeft(_Pnode)) == 0)
        {
            _Pnode = *global::Module1.NodeLeft(_Pnode);
        }
        global::std._Tree_nod._Node* result = _Pnode;
        return result;
    }

    internal static unsafe global::std._Tree_const_iterator* ConstructTreeConstIterator(global::std._Tree_const_iterator* self, global::std._Tree_nod._Node* _Pnode, global::std._Tree_val* _Plist)
    {
        global::Module1.ConstructTreeUncheckedIterator((global::std._Tree_unchecked_const_iterator*)self, _Pnode, _Plist);
        return self;
    }

    internal static unsafe global::std._Tree_nod._Node* TreeIteratorNode(global::std._Tree_unchecked_const_iterator* self)
    {
        // The iterator's current node sits at offset 8; IncrementTreeIterator updates that same
        // slot.
        global::std._Tree_nod._Node* result = *(global::std._Tree_nod._Node**)((nint)self + 8);
        return result;
    }

    /// <summary>
    /// Advances to the in-order successor. At the head, which is end, the iterator stays put. If
    /// there is a right subtree, the successor is its leftmost node. Otherwise it climbs while it
    /// is its parent's right child, and the first parent reached from the left is the successor.
    /// From the largest node the climb reaches the head, so increment yields end.
    /// </summary>
    internal static unsafe global::std._Tree_unchecked_const_iterator* IncrementTreeIterator(global::std._Tree_unchecked_const_iterator* self)
    {
        global::std._Tree_nod._Node* parent;
        if (*global::Module1.NodeIsNil(*(global::std._Tree_nod._Node**)((nint)self + 8)) != 0)
        {
        }
        else if (*global::Module1.NodeIsNil(*global::Module1.NodeRight(*(global::std._Tree_nod._Node**)((nint)self + 8))) == 0)
        {
            *(global::std._Tree_nod._Node**)((nint)self + 8) = global::Module1.SubtreeMin(*global::Module1.NodeRight(*(global::std._Tree_nod._Node**)((nint)self + 8)));
        }
        else
        {
            // The loop exits either at the nil-flagged head or when arriving from a left child. In
            // both cases parent then holds the answer.
            while (true)
            {
                parent = *global::Module1.NodeParent(*(global::std._Tree_nod._Node**)((nint)self + 8));
                if (*global::Module1.NodeIsNil(parent) != 0 || *(global::std._Tree_nod._Node**)((nint)self + 8) != *global::Module1.NodeRight(parent))
                {
                    break;
                }
                *(global::std._Tree_nod._Node**)((nint)self + 8) = parent;
            }
            *(global::std._Tree_nod._Node**)((nint)self + 8) = parent;
        }
        global::std._Tree_unchecked_const_iterator* result = self;
        return result;
    }

    internal static unsafe global::std._Tree_iterator_base* ConstructTreeIteratorBase(global::std._Tree_iterator_base* self)
    {
        // Default construction is the zeroed iterator base.
        global::Module1.ConstructIteratorBase((global::std._Iterator_base12*)self);
        return self;
    }

    internal static unsafe global::std.allocator_proxy* RebindAllocator(global::std.allocator_proxy* self, global::std.allocator_char* other)
    {
        return self;
    }

    internal static unsafe void ConstructWithAllocator(global::std.allocator_proxy* _Alval, global::std._Container_proxy* _Pdest, global::std._Container_proxy* _Src)
    {
        // Forwards _Src unchanged, then passes it to AllocatorConstruct.
        global::Module1.AllocatorConstruct(_Alval, _Pdest, global::Module1.ForwardContainerProxy(_Src));
    }

    internal static unsafe void DestroyWithAllocator(global::std.allocator_proxy* _Alval, global::std._Container_proxy* _Pdest)
    {
        global::Module1.DestroyContainerProxy(_Alval, _Pdest);
    }

    internal static unsafe global::std.allocator_proxy* RebindAllocator(global::std.allocator_proxy* self, global::std.allocator_wchar_t* other)
    {
        return self;
    }

    internal static unsafe global::std.allocator_proxy* RebindAllocator(global::std.allocator_proxy* self, global::std.allocator_node* other)
    {
        return self;
    }

    /// <summary>
    /// Identity forward: returns _Val unchanged.
    /// </summary>
    internal static unsafe global::std.pair* ForwardValue(global::std.pair* _Val)
    {
        global::std.pair* result = _Val;
        return result;
    }

    internal static unsafe void DestroyNodeValue(global::std.allocator_pair* _Alval, global::std.pair* _Pdest)
    {
        // Goes through the allocator. DestroyValue ignores the allocator and runs the pair's
        // destructor.
        global::Module1.DestroyValue(_Alval, _Pdest);
    }

    internal static unsafe void DestroyValue(global::std.allocator_pair* self, global::std.pair* _Ptr)
    {
        global::Module1.DestroyPair(_Ptr);
    }

    internal static unsafe void DestroyContainerProxy(global::std.allocator_proxy* self, global::std._Container_proxy* _Ptr)
    {
        global::Module1.DestroyProxyObject(_Ptr);
    }

    internal static unsafe global::std._Container_proxy* ForwardContainerProxy(global::std._Container_proxy* _Arg)
    {
        global::std._Container_proxy* result = _Arg;
        return result;
    }

    internal static unsafe sbyte* ForwardNarrowChar(sbyte* _Arg)
    {
        sbyte* result = _Arg;
        return result;
    }

    internal static unsafe void DestroyPair(global::std.pair* _Ptr)
    {
        // Flags of 0 run the destructor but keep the storage. The node holding the pair is freed
        // separately by DeallocateTreeNode.
        global::Module1.PairDeletingDestructor(_Ptr, 0U);
    }

    internal static unsafe void DestroyProxyObject(global::std._Container_proxy* _Ptr)
    {
    }

    /// <summary>
    /// Runs the member destructors, then frees self only when bit 0 of flags is set. It returns
    /// self either way.
    /// </summary>
    internal static unsafe void* PairDeletingDestructor(global::std.pair* self, uint flags)
    {
        global::Module1.PairDestruct(self);
        if ((flags & 1U) != 0U)
        {
            delete(self);
        }
        void* result = self;
        return result;
    }

    internal static unsafe void PairDestruct(global::std.pair* self)
    {
        global::Module1.PairBaseDestruct((global::std._Pair_base*)self);
    }

    internal static unsafe void PairBaseDestruct(global::std._Pair_base* self)
    {
        // The narrow string at offset 4 of the pair gives up any heap buffer and is left empty.
        global::Module1.NarrowStringTidy((global::std.@string*)((nint)self + 4), true, 0U);
    }

    internal static unsafe uint GetApplicationRecoveryPingInterval(global::CWinApp* self)
    {
        // Returns a fixed 5000, whatever self holds.
        uint result = 5000U;
        return result;
    }

    internal static unsafe void* GetApplicationRecoveryParameter(global::CWinApp* self)
    {
        // Returns null as the recovery parameter.
        void* result = (void*)0;
        return result;
    }

    internal static unsafe uint GetApplicationRestartFlags(global::CWinApp* self)
    {
        // No restart flags are set.
        uint result = 0U;
        return result;
    }

    internal static unsafe int RestoreAutosavedFilesAtRestart(global::CWinApp* self)
    {
        // Six accessors read one flags word at offset 172, each masking a single bit and returning
        // the masked value rather than 0 or 1. With flags 0x3F this one returns 32 and
        // SupportsRestartManager returns 1, so callers should test for nonzero.
        int result = *(int*)((nint)self + 172) & 32;
        return result;
    }

    internal static unsafe int ReopenPreviousFilesAtRestart(global::CWinApp* self)
    {
        int result = *(int*)((nint)self + 172) & 16;
        return result;
    }

    internal static unsafe int SupportsAutosaveAtInterval(global::CWinApp* self)
    {
        int result = *(int*)((nint)self + 172) & 8;
        return result;
    }

    internal static unsafe int SupportsAutosaveAtRestart(global::CWinApp* self)
    {
        int result = *(int*)((nint)self + 172) & 4;
        return result;
    }

    internal static unsafe int SupportsApplicationRecovery(global::CWinApp* self)
    {
        int result = *(int*)((nint)self + 172) & 2;
        return result;
    }

    internal static unsafe int SupportsRestartManager(global::CWinApp* self)
    {
        int result = *(int*)((nint)self + 172) & 1;
        return result;
    }

    /// <summary>
    /// Placement delete: nothing was allocated, so there is nothing to free.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    /// <summary>
    /// Placement form: the size is ignored, and _Where is returned so the object is built in
    /// storage the caller supplies.
    /// </summary>
    internal static unsafe void* @new(uint size, void* _Where)
    {
        void* result = _Where;
        return result;
    }

    internal static unsafe char* wmemmove(char* _S1, char* _S2, uint _N)
    {
        // The character count becomes a byte count: n characters are n*2 bytes. memmove handles
        // overlap.
        char* result = (char*)memmove(_S1, _S2, _N * 2U);
        return result;
    }

    internal static unsafe char* wmemcpy(char* _S1, char* _S2, uint _N)
    {
        char* result = (char*)memcpy(_S1, _S2, _N * 2U);
        return result;
    }

    internal static unsafe void DestroyBoolStruct(global::std._Bool_struct* self)
    {
    }

    /// <summary>
    /// strlen counts bytes up to, but not including, the terminator.
    /// </summary>
    internal static unsafe uint NarrowLength(sbyte* _First)
    {
        uint result = strlen(_First);
        return result;
    }

    internal static unsafe sbyte* NarrowMove(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        sbyte* result = (sbyte*)memmove(_First1, _First2, _Count);
        return result;
    }

    internal static unsafe sbyte* NarrowFill(sbyte* _First, uint _Count, sbyte _Ch)
    {
        // Fills _Count bytes with _Ch through memset, which stores the value as an unsigned char.
        sbyte* result = (sbyte*)memset(_First, _Ch, _Count);
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NarrowEqual(sbyte* _Left, sbyte* _Right)
    {
        // Compares one character only, not whole strings.
        bool result = *_Left == *_Right ? true : false;
        return result;
    }

    internal static unsafe sbyte IntToNarrowChar(int* _Meta)
    {
        // Truncates to 8 bits, so 255 becomes -1.
        sbyte result = (sbyte)*_Meta;
        return result;
    }

    internal static unsafe int NarrowCharToInt(sbyte* _Ch)
    {
        // Goes through byte, so a character with all bits set reads as 255 and never collides with
        // Eof's -1.
        int result = (byte)*_Ch;
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IntTypeEqual(int* _Left, int* _Right)
    {
        bool result = *_Left == *_Right ? true : false;
        return result;
    }

    internal static unsafe int NotEof(int* _Meta)
    {
        // Returns _Meta unchanged unless it equals Eof (-1). In that case it returns 0, because
        // Eof is nonzero. So 65 gives 65 and -1 gives 0.
        int result = *_Meta != global::Module1.Eof() ? *_Meta : global::Module1.Eof() == 0 ? 1 : 0;
        return result;
    }

    internal static int Eof()
    {
        int result = -1;
        return result;
    }

    internal static unsafe void DestroySentry(global::std.ostream.sentry* self)
    {
        // Sentry teardown is handled entirely by its base.
        global::Module1.DestroySentryBase((global::std.ostream._Sentry_base*)self);
    }

    /// <summary>
    /// Stores the handle from EZGEM_CreateClass in the first 4 bytes of self. Every Gem wrapper
    /// below reads that word and passes it as its first argument, so GemConstruct must run before
    /// any of them.
    /// </summary>
    internal static unsafe EZGemPlus* GemConstruct(EZGemPlus* self)
    {
        *(int*)self = EZGEM_CreateClass();
        return self;
    }

    internal static unsafe void GemSetCallback(EZGemPlus* self, void* lpHandle)
    {
        // Registers OnEZGemPlusEvent and OnEZGemPlusMsg as the two callbacks, with lpHandle passed
        // along as the context value.
        EZGEM_SetCallback(*(int*)self, lpHandle, &OnEZGemPlusEvent, &OnEZGemPlusMsg);
    }

    internal static unsafe short GemStart(EZGemPlus* self)
    {
        // The library's result code is returned unchanged. This and the wrappers below add no
        // checks of their own.
        short result = EZGEM_Start(*(int*)self);
        return result;
    }

    internal static unsafe short GemStop(EZGemPlus* self)
    {
        // InitInstance calls this on the dialog's embedded wrapper after the dialog closes.
        short result = EZGEM_Stop(*(int*)self);
        return result;
    }

    internal static unsafe void GemSetPassiveMode(EZGemPlus* self, short bNewValue)
    {
        EZGEM_SetPassiveMode(*(int*)self, bNewValue);
    }

    internal static unsafe int GemCreateMsg(EZGemPlus* self, short nStream, short nFunction, short nWbit)
    {
        // Returns an int message id, the same type that the lMsgId parameters of the send, close
        // and add-item wrappers take.
        int result = EZGEM_CreateMsg(*(int*)self, nStream, nFunction, nWbit);
        return result;
    }

    internal static unsafe int GemCreateReplyMsg(EZGemPlus* self, int lMsgId)
    {
        // Takes an existing message id and returns the reply's id unchanged from the library.
        int result = EZGEM_CreateReplyMsg(*(int*)self, lMsgId);
        return result;
    }

    internal static unsafe short GemSendMsg(EZGemPlus* self, int lMsgId)
    {
        short result = EZGEM_SendMsg(*(int*)self, lMsgId);
        return result;
    }

    internal static unsafe short GemCloseMsg(EZGemPlus* self, int lMsgId)
    {
        short result = EZGEM_CloseMsg(*(int*)self, lMsgId);
        return result;
    }

    internal static unsafe short GemGetMsgInfo(EZGemPlus* self, int lMsgId, short* pnStream, short* pnFunction, short* pnWbit, int* plLength)
    {
        // The four output pointers go straight to the library and are not checked here.
        short result = EZGEM_GetMsgInfo(*(int*)self, lMsgId, pnStream, pnFunction, pnWbit, plLength);
        return result;
    }

    internal static unsafe void GemSetPort(EZGemPlus* self, short nNewValue)
    {
        EZGEM_SetPort(*(int*)self, nNewValue);
    }

    internal static unsafe short GemOpenListItem(EZGemPlus* self, int lMsgId)
    {
        short result = EZGEM_OpenListItem(*(int*)self, lMsgId);
        return result;
    }

    internal static unsafe short GemCloseListItem(EZGemPlus* self, int lMsgId)
    {
        short result = EZGEM_CloseListItem(*(int*)self, lMsgId);
        return result;
    }

    internal static unsafe short GemAddByteItem(EZGemPlus* self, int lMsgId, byte* pValue, int lCount)
    {
        short result = EZGEM_AddByteItem(*(int*)self, lMsgId, pValue, lCount);
        return result;
    }

    internal static unsafe short GemAddAsciiItem(EZGemPlus* self, int lMsgId, sbyte* pszValue, int lCount)
    {
        short result = EZGEM_AddAsciiItem(*(int*)self, lMsgId, pszValue, lCount);
        return result;
    }

    internal static unsafe short GemGetListItemOpen(EZGemPlus* self, int lMsgId)
    {
        short result = EZGEM_GetListItemOpen(*(int*)self, lMsgId);
        return result;
    }

    internal static unsafe void GemSetLogFile(EZGemPlus* self, sbyte* strFileName, short bLogSecsII)
    {
        EZGEM_SetLogFile(*(int*)self, strFileName, bLogSecsII);
    }

    internal static unsafe void GemSetFormatCheck(EZGemPlus* self, short bEnabled)
    {
        EZGEM_SetFormatCheck(*(int*)self, bEnabled);
    }

    internal static unsafe void GemSetFormatFile(EZGemPlus* self, sbyte* lpszFormatFile)
    {
        EZGEM_SetFormatFile(*(int*)self, lpszFormatFile);
    }

    internal static unsafe int GemAddFileBinaryItem(EZGemPlus* self, int lMsgId, sbyte* szFile)
    {
        int result = EZGEM_AddFileBinaryItem(*(int*)self, lMsgId, szFile);
        return result;
    }

    internal static unsafe short GemGetMsgQueSize(EZGemPlus* self)
    {
        short result = EZGEM_GetMsgQueSize(*(int*)self);
        return result;
    }

    internal static unsafe int GemGetListChildItem(EZGemPlus* self, int lMsgId, sbyte* sDelimiter, char** psValue, int* plLength)
    {
        // The delimiter and both output pointers pass through untouched; psValue receives a
        // pointer to wide characters.
        int result = EZGEM_GetListChildItem(*(int*)self, lMsgId, sDelimiter, psValue, plLength);
        return result;
    }

    internal static unsafe void GemSetModelName(EZGemPlus* self, sbyte* lpszModelName)
    {
        EZGEM_SetModelName(*(int*)self, lpszModelName);
    }

    internal static unsafe void GemSetSoftRev(EZGemPlus* self, sbyte* lpszSoftRev)
    {
        EZGEM_SetSoftRev(*(int*)self, lpszSoftRev);
    }

    internal static unsafe void GemGoOffline(EZGemPlus* self)
    {
        EZGEM_GoOffline(*(int*)self);
    }

    internal static unsafe void GemGoOnlineLocal(EZGemPlus* self)
    {
        EZGEM_GoOnlineLocal(*(int*)self);
    }

    internal static unsafe void GemGoOnlineRemote(EZGemPlus* self)
    {
        EZGEM_GoOnlineRemote(*(int*)self);
    }

    internal static unsafe int GemAddCEID(EZGemPlus* self, int CEID, sbyte* pszName, sbyte* pszDescription)
    {
        int result = EZGEM_AddCEID(*(int*)self, CEID, pszName, pszDescription);
        return result;
    }

    internal static unsafe int GemAddSVID(EZGemPlus* self, int SVID, sbyte* pszName, sbyte* pszFormat, sbyte* pszUnit)
    {
        int result = EZGEM_AddSVID(*(int*)self, SVID, pszName, pszFormat, pszUnit);
        return result;
    }

    internal static unsafe int GemAddDVID(EZGemPlus* self, int DVID, sbyte* pszName, sbyte* pszFormat)
    {
        int result = EZGEM_AddDVID(*(int*)self, DVID, pszName, pszFormat);
        return result;
    }

    internal static unsafe int GemAddALID(EZGemPlus* self, int ALID, sbyte* pszName, sbyte* pszALCD)
    {
        int result = EZGEM_AddALID(*(int*)self, ALID, pszName, pszALCD);
        return result;
    }

    internal static unsafe int GemAddECID(EZGemPlus* self, int ECID, sbyte* pszName, sbyte* pszUnit, sbyte* pszFormat)
    {
        int result = EZGEM_AddECID(*(int*)self, ECID, pszName, pszUnit, pszFormat);
        return result;
    }

    internal static unsafe int GemAddRemoteCommand(EZGemPlus* self, sbyte* pszCommand)
    {
        int result = EZGEM_AddRemoteCommand(*(int*)self, pszCommand);
        return result;
    }

    internal static unsafe short GemReplyRemoteCommand(EZGemPlus* self, int lMsgId, short HCACK)
    {
        short result = EZGEM_ReplyRemoteCommand(*(int*)self, lMsgId, HCACK);
        return result;
    }

    internal static unsafe short GemSendEventReport(EZGemPlus* self, int CEID)
    {
        short result = EZGEM_SendEventReport(*(int*)self, CEID);
        return result;
    }

    internal static unsafe short GemSendAlarmReport(EZGemPlus* self, int ALID, short ALCD)
    {
        // The ALID and ALCD values are forwarded as given.
        short result = EZGEM_SendAlarmReport(*(int*)self, ALID, ALCD);
        return result;
    }

    internal static unsafe int GemDisableAutoReply(EZGemPlus* self, short nStream, short nFunction)
    {
        int result = EZGEM_DisableAutoReply(*(int*)self, nStream, nFunction);
        return result;
    }

    internal static unsafe int GemSetSVIDValue(EZGemPlus* self, int SVID, sbyte* pszValue)
    {
        int result = EZGEM_SetSVIDValue(*(int*)self, SVID, pszValue);
        return result;
    }

    internal static unsafe int GemSetVIDValue(EZGemPlus* self, int VID, sbyte* pszValue)
    {
        int result = EZGEM_SetVIDValue(*(int*)self, VID, pszValue);
        return result;
    }

    internal static unsafe short GemSetECValue(EZGemPlus* self, int ECID, sbyte* pszValue)
    {
        short result = EZGEM_SetECValue(*(int*)self, ECID, pszValue);
        return result;
    }

    internal static unsafe short GemSetECRange(EZGemPlus* self, int ECID, sbyte* pszMinValue, sbyte* pszMaxValue)
    {
        short result = EZGEM_SetECRange(*(int*)self, ECID, pszMinValue, pszMaxValue);
        return result;
    }

    internal static unsafe short GemReplyHostSetECID(EZGemPlus* self, int lMsgId, short EAC)
    {
        short result = EZGEM_ReplyHostSetECID(*(int*)self, lMsgId, EAC);
        return result;
    }

    internal static unsafe int GemGetSpoolCount(EZGemPlus* self)
    {
        int result = EZGEM_GetSpoolCount(*(int*)self);
        return result;
    }

    /// <summary>
    /// Unsigned limits pass through without range checks.
    /// </summary>
    internal static unsafe void GemSetMaxSpoolCount(EZGemPlus* self, uint nMaxSpoolCount)
    {
        EZGEM_SetMaxSpoolCount(*(int*)self, nMaxSpoolCount);
    }

    internal static unsafe void GemSetMaxSpoolTransmitCount(EZGemPlus* self, uint nMaxSpoolTransmit)
    {
        EZGEM_SetMaxSpoolTransmitCount(*(int*)self, nMaxSpoolTransmit);
    }

    /// <summary>
    /// Forwards the time-format code and returns the library's int result.
    /// </summary>
    internal static unsafe int GemSetTimeFormat(EZGemPlus* self, short nTimeFormat)
    {
        int result = EZGEM_SetTimeFormat(*(int*)self, nTimeFormat);
        return result;
    }
}
