// Stands in for the Microsoft C++ standard library and C runtime, which cannot be had here:
// a plain stand-in over the (32-bit) layouts the decompiled code reads.
using System;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Each type here is an empty struct, unlike the library's classes, which have members; the
    /// code uses these types only as pointer targets and reads their fields through the fixed
    /// offsets noted below.
    /// </summary>
    internal struct @string { } internal struct wstring { } internal struct _String_iterator { }
    internal struct _String_const_iterator { } internal struct _String_iterator_base { }
    internal struct streambuf { } internal struct stringbuf { } internal struct ios { } internal struct ostringstream { }
    internal struct ostream { internal struct _Sentry_base { } internal struct sentry { } }
    internal struct ios_base { internal struct failure { } } internal struct locale { }
    internal struct map { } internal struct _Tree { } internal struct _Tree_val { } internal struct _Tree_nod { internal struct _Node { } }
    internal struct _Tree_iterator { } internal struct _Tree_const_iterator { } internal struct _Tree_unchecked_const_iterator { }
    internal struct _Tree_iterator_base { } internal struct pair { } internal struct _Pair_base { }
    internal struct allocator { } internal struct allocator_char { } internal struct allocator_wchar_t { }
    internal struct allocator_node { } internal struct allocator_proxy { } internal struct allocator_pair { }
    internal struct _Bool_struct { } internal struct _Container_base { } internal struct _Container_base12 { }
    internal struct _Container_proxy { } internal struct _Exception_ptr { } internal struct _Iterator_base12 { }
    internal struct exception { } internal struct runtime_error { } internal struct system_error { }
}

// Layouts: proxy: container +0, first iterator +4. Iterator base: proxy +0, next +4, node +8.
// Container base: proxy +0. streambuf, chosen here: eback +8, gptr +16, egptr +24, pptr +32.
internal partial class Module1
{
    // std::basic_string::npos
    internal const uint npos = uint.MaxValue;

    // memcpy
    internal unsafe static void* memcpy(void* d, void* s, uint n) { Buffer.MemoryCopy(s, d, n, n); return d; }
    // memmove
    internal unsafe static void* memmove(void* d, void* s, uint n) { Buffer.MemoryCopy(s, d, n, n); return d; }

    // memset
    internal unsafe static void* memset(void* d, int c, uint n)
    {
        for (uint i = 0; i < n; i++) ((byte*)d)[i] = (byte)c;
        return d;
    }

    // strlen
    internal unsafe static uint strlen(sbyte* s)
    {
        uint n = 0;
        while (s[n] != 0) n++;
        return n;
    }

    // operator delete
    internal unsafe static void delete(void* p) { if (p != null) Marshal.FreeHGlobal((nint)p); }
    // __ExceptionPtrCopy: exception_ptr is two 4-byte words
    internal unsafe static void __ExceptionPtrCopy(void* dst, void* src) { memcpy(dst, src, 8U); }

    // std::_Iterator_base12::operator= (adopt right's container)
    internal unsafe static void AssignIteratorBase(std._Iterator_base12* h, std._Iterator_base12* right)
    {
        void* p = *(void**)right;
        if (*(void**)h == p) return;
        OrphanIterator(h);
        if (p == null) return;
        *(void**)h = p;
        *(void**)((nint)h + 4) = *(void**)((nint)p + 4);
        *(void**)((nint)p + 4) = h;
    }

    // std::_Iterator_base12::~_Iterator_base12 (_Orphan_me)
    internal unsafe static void OrphanIterator(std._Iterator_base12* h)
    {
        void* p = *(void**)h;
        if (p == null) return;
        void** next = (void**)((nint)p + 4);
        while (*next != null && *next != h) next = (void**)((nint)(*next) + 4);
        if (*next != null) *next = *(void**)((nint)h + 4);
        *(void**)h = null;
    }

    // std::_Container_base12::~_Container_base12 (_Orphan_all)
    internal unsafe static void OrphanAllIterators(std._Container_base12* h)
    {
        void* p = *(void**)h;
        if (p == null) return;
        for (void* it = *(void**)((nint)p + 4); it != null; it = *(void**)((nint)it + 4)) *(int*)it = 0;
        *(void**)((nint)p + 4) = null;
    }

    // std::_Tree::_Orphan_ptr (node 0 = all but end)
    internal unsafe static void OrphanTreeIterators(std._Tree* h, std._Tree* cont, int node)
    {
        void* p = *(void**)cont;
        if (p == null) return;
        void* head = *(void**)((nint)cont + 8);
        void** next = (void**)((nint)p + 4);
        while (*next != null)
        {
            void* it = *next;
            void* at = *(void**)((nint)it + 8);
            if (at == head || (node != 0 && (int)(nint)at != node)) next = (void**)((nint)it + 4);
            else { *next = *(void**)((nint)it + 4); *(void**)it = null; }
        }
    }

    // std::basic_string<char>::_Eos
    internal unsafe static void SetNarrowStringLength(std.@string* h, uint size) { *(uint*)((nint)h + 20) = size; NarrowStringData(h)[size] = 0; }
    // std::basic_string<wchar_t>::_Eos
    internal unsafe static void SetWideStringLength(std.wstring* h, uint size) { *(uint*)((nint)h + 20) = size; WideStringBuffer(h)[size] = '\0'; }
    // std::basic_string<wchar_t>::_Xran
    internal unsafe static void ThrowOutOfRange(std.wstring* h) { throw new ArgumentOutOfRangeException("_Off"); }
    // std::basic_string<wchar_t>::_Xlen
    internal unsafe static void ThrowLengthError(std.wstring* h) { throw new InvalidOperationException("string too long"); }

    // std::basic_string<wchar_t>::_Copy (grow, keeping oldLen chars)
    internal unsafe static void ReallocateWideString(std.wstring* h, uint size, uint oldLen)
    {
        // The stub's new capacity is just size | 7, whereas the library's _Copy can grow the
        // capacity by half of the old one and checks max_size.
        uint cap = size | 7U;
        char* buf = AllocateWideStorage(cap + 1U, 0);
        if (0 < oldLen) WideCopy(buf, WideStringData(h), oldLen);
        if (8U <= *(uint*)((nint)h + 24)) delete(*(void**)((nint)h + 4));
        *(char**)((nint)h + 4) = buf;
        *(uint*)((nint)h + 24) = cap;
        SetWideStringLength(h, oldLen);
    }

    // std::_Allocate<wchar_t>
    internal unsafe static char* AllocateWideStorage(uint count, int _) { return (char*)Marshal.AllocHGlobal((nint)count * 2); }

    // std::_Allocate<std::_Container_proxy>
    internal unsafe static std._Container_proxy* AllocateProxyStorage(uint count, int _)
    {
        return (std._Container_proxy*)Marshal.AllocHGlobal((nint)count * 2 * sizeof(nint));
    }

    // std::allocator<std::_Container_proxy>::construct
    internal unsafe static void AllocatorConstruct(std.allocator_proxy* h, std._Container_proxy* dest, std._Container_proxy* src)
    {
        *(void**)dest = *(void**)src;
        *(void**)((nint)dest + 4) = *(void**)((nint)src + 4);
    }

    // std::_Tree::~_Tree
    internal unsafe static void DestroyTree(std._Tree* h) { ClearTree(h); delete(*(void**)((nint)h + 8)); }

    // std::_String_const_iterator copy constructor
    internal unsafe static std._String_const_iterator* CopyStringConstIterator(std._String_const_iterator* h, std._String_const_iterator* other)
    {
        ConstructIteratorBase((std._Iterator_base12*)h, (std._Iterator_base12*)other);
        *(void**)((nint)h + 8) = *(void**)((nint)other + 8);
        return h;
    }

    // std::_Tree_unchecked_const_iterator(_Nodeptr, const _Mytree*)
    internal unsafe static std._Tree_unchecked_const_iterator* ConstructTreeUncheckedIterator(std._Tree_unchecked_const_iterator* h, std._Tree_nod._Node* node, std._Tree_val* tree)
    {
        ConstructIteratorBase((std._Iterator_base12*)h);
        // _Adopt: the tree's proxy word is at +0, as in an iterator
        if (tree != null) AssignIteratorBase((std._Iterator_base12*)h, (std._Iterator_base12*)tree);
        *(std._Tree_nod._Node**)((nint)h + 8) = node;
        return h;
    }

    // std::_Tree_const_iterator::operator==
    internal unsafe static bool TreeIteratorEqual(std._Tree_const_iterator* h, std._Tree_const_iterator* right) { return *(void**)((nint)h + 8) == *(void**)((nint)right + 8); }
    // std::_Tree_iterator::operator->
    internal unsafe static std.pair* TreeIteratorValue(std._Tree_iterator* h) { return NodeValue(*(std._Tree_nod._Node**)((nint)h + 8)); }

    // std::basic_string<char>::assign(const char*)
    internal unsafe static std.@string* NarrowStringAssign(std.@string* h, sbyte* s)
    {
        uint n = strlen(s);
        if (*(uint*)((nint)h + 24) < n)
        {
            // As in the wide copy, the new capacity is only n | 15, with no half-again growth and
            // no length_error check as in the library; the old text is not copied because it is
            // overwritten at once.
            uint cap = n | 15U;
            sbyte* buf = (sbyte*)Marshal.AllocHGlobal((nint)cap + 1);
            memcpy(buf, s, n);
            if (16U <= *(uint*)((nint)h + 24)) delete(*(void**)((nint)h + 4));
            *(sbyte**)((nint)h + 4) = buf;
            *(uint*)((nint)h + 24) = cap;
        }
        else memmove(NarrowStringData(h), s, n);
        SetNarrowStringLength(h, n);
        return h;
    }

    // std::basic_streambuf::eback
    internal unsafe static sbyte* eback(std.streambuf* h) { return *(sbyte**)((nint)h + 8); }
    // std::basic_streambuf::gptr
    internal unsafe static sbyte* gptr(std.streambuf* h) { return *(sbyte**)((nint)h + 16); }
    // std::basic_streambuf::egptr
    internal unsafe static sbyte* egptr(std.streambuf* h) { return *(sbyte**)((nint)h + 24); }
    // std::basic_streambuf::pptr
    internal unsafe static sbyte* pptr(std.streambuf* h) { return *(sbyte**)((nint)h + 32); }

    // std::basic_streambuf::setg
    internal unsafe static void setg(std.streambuf* h, sbyte* first, sbyte* next, int last)
    {
        *(sbyte**)((nint)h + 8) = first;
        *(sbyte**)((nint)h + 16) = next;
        *(sbyte**)((nint)h + 24) = (sbyte*)(nint)last;
    }

    // std::basic_ostringstream::~basic_ostringstream
    internal unsafe static void DestroyOstringstream(std.ostringstream* h) { }
    // std::basic_ios::~basic_ios
    internal unsafe static void DestroyIos(std.ios* h) { }
    // std::exception::~exception
    internal unsafe static void DestroyException(std.exception* h) { }
    // std::locale::facet::_Incref
    internal unsafe static void IncrefFacet(int facet) { }
    // std::basic_ostream::_Sentry_base::~_Sentry_base
    internal unsafe static void DestroySentryBase(std.ostream._Sentry_base* h) { }
}
