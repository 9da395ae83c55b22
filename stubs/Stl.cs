// Stands in for the Microsoft C++ standard library and C runtime, which cannot be had here:
// a plain stand-in over the (32-bit) layouts the decompiled code reads.
using System;
using System.Runtime.InteropServices;

namespace std
{
    internal struct _Bool_struct { } internal struct _Container_base12 { } internal struct _Container_proxy { }
    internal struct _Exception_ptr { } internal struct _Iterator_base12 { } internal struct df { } internal struct dh { }
    internal struct dp { internal struct _Sentry_base { } internal struct sentry { } }
    internal struct ds { } internal struct dt { } internal struct du { } internal struct dz { } internal struct eh { }
    internal struct er { } internal struct et { } internal struct eu { } internal struct ex { } internal struct exception { }
    internal struct ey { } internal struct ez { } internal struct fc { } internal struct fg { } internal struct fh { }
    internal struct fi { } internal struct fj { } internal struct fk { } internal struct fl { internal struct _Node { } }
    internal struct fm { } internal struct fn { } internal struct fo { } internal struct fp { } internal struct fq { }
    internal struct fw { } internal struct ios_base { internal struct failure { } } internal struct locale { }
    internal struct runtime_error { } internal struct system_error { }
}

// Layouts: proxy: container +0, first iterator +4. Iterator base: proxy +0, next +4, node +8.
// Container base: proxy +0. streambuf (dz), chosen here: eback +8, gptr +16, egptr +24, pptr +32.
internal partial class Module1
{
    // std::basic_string::npos
    internal const uint bsh = uint.MaxValue;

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
    internal unsafe static void gnq(std._Iterator_base12* h, std._Iterator_base12* right)
    {
        void* p = *(void**)right;
        if (*(void**)h == p) return;
        gnr(h);
        if (p == null) return;
        *(void**)h = p;
        *(void**)((nint)h + 4) = *(void**)((nint)p + 4);
        *(void**)((nint)p + 4) = h;
    }

    // std::_Iterator_base12::~_Iterator_base12 (_Orphan_me)
    internal unsafe static void gnr(std._Iterator_base12* h)
    {
        void* p = *(void**)h;
        if (p == null) return;
        void** next = (void**)((nint)p + 4);
        while (*next != null && *next != h) next = (void**)((nint)(*next) + 4);
        if (*next != null) *next = *(void**)((nint)h + 4);
        *(void**)h = null;
    }

    // std::_Container_base12::~_Container_base12 (_Orphan_all)
    internal unsafe static void hnx(std._Container_base12* h)
    {
        void* p = *(void**)h;
        if (p == null) return;
        for (void* it = *(void**)((nint)p + 4); it != null; it = *(void**)((nint)it + 4)) *(int*)it = 0;
        *(void**)((nint)p + 4) = null;
    }

    // std::_Tree::_Orphan_ptr (node 0 = all but end)
    internal unsafe static void grb(std.et* h, std.et* cont, int node)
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
    internal unsafe static void gpv(std.dh* h, uint size) { *(uint*)((nint)h + 20) = size; NarrowStringData(h)[size] = 0; }
    // std::basic_string<wchar_t>::_Eos
    internal unsafe static void gpy(std.ds* h, uint size) { *(uint*)((nint)h + 20) = size; WideStringBuffer(h)[size] = '\0'; }
    // std::basic_string<wchar_t>::_Xran
    internal unsafe static void gqa(std.ds* h) { throw new ArgumentOutOfRangeException("_Off"); }
    // std::basic_string<wchar_t>::_Xlen
    internal unsafe static void gqn(std.ds* h) { throw new InvalidOperationException("string too long"); }

    // std::basic_string<wchar_t>::_Copy (grow, keeping oldLen chars)
    internal unsafe static void gqm(std.ds* h, uint size, uint oldLen)
    {
        uint cap = size | 7U;
        char* buf = grv(cap + 1U, 0);
        if (0 < oldLen) WideCopy(buf, WideStringData(h), oldLen);
        if (8U <= *(uint*)((nint)h + 24)) delete(*(void**)((nint)h + 4));
        *(char**)((nint)h + 4) = buf;
        *(uint*)((nint)h + 24) = cap;
        gpy(h, oldLen);
    }

    // std::_Allocate<wchar_t>
    internal unsafe static char* grv(uint count, int _) { return (char*)Marshal.AllocHGlobal((nint)count * 2); }

    // std::_Allocate<std::_Container_proxy>
    internal unsafe static std._Container_proxy* grr(uint count, int _)
    {
        return (std._Container_proxy*)Marshal.AllocHGlobal((nint)count * 2 * sizeof(nint));
    }

    // std::allocator<std::_Container_proxy>::construct
    internal unsafe static void grx(std.fn* h, std._Container_proxy* dest, std._Container_proxy* src)
    {
        *(void**)dest = *(void**)src;
        *(void**)((nint)dest + 4) = *(void**)((nint)src + 4);
    }

    // std::_Tree::~_Tree
    internal unsafe static void gox(std.et* h) { ClearTree(h); delete(*(void**)((nint)h + 8)); }

    // std::_String_const_iterator copy constructor
    internal unsafe static std.ey* goy(std.ey* h, std.ey* other)
    {
        ConstructIteratorBase((std._Iterator_base12*)h, (std._Iterator_base12*)other);
        *(void**)((nint)h + 8) = *(void**)((nint)other + 8);
        return h;
    }

    // std::_Tree_unchecked_const_iterator(_Nodeptr, const _Mytree*)
    internal unsafe static std.fj* gpr(std.fj* h, std.fl._Node* node, std.fg* tree)
    {
        ConstructIteratorBase((std._Iterator_base12*)h);
        // _Adopt: the tree's proxy word is at +0, as in an iterator
        if (tree != null) gnq((std._Iterator_base12*)h, (std._Iterator_base12*)tree);
        *(std.fl._Node**)((nint)h + 8) = node;
        return h;
    }

    // std::_Tree_const_iterator::operator==
    internal unsafe static bool gqs(std.fi* h, std.fi* right) { return *(void**)((nint)h + 8) == *(void**)((nint)right + 8); }
    // std::_Tree_iterator::operator->
    internal unsafe static std.fp* hel(std.fh* h) { return NodeValue(*(std.fl._Node**)((nint)h + 8)); }

    // std::basic_string<char>::assign(const char*)
    internal unsafe static std.dh* hdz(std.dh* h, sbyte* s)
    {
        uint n = strlen(s);
        if (*(uint*)((nint)h + 24) < n)
        {
            uint cap = n | 15U;
            sbyte* buf = (sbyte*)Marshal.AllocHGlobal((nint)cap + 1);
            memcpy(buf, s, n);
            if (16U <= *(uint*)((nint)h + 24)) delete(*(void**)((nint)h + 4));
            *(sbyte**)((nint)h + 4) = buf;
            *(uint*)((nint)h + 24) = cap;
        }
        else memmove(NarrowStringData(h), s, n);
        gpv(h, n);
        return h;
    }

    // std::basic_streambuf::eback
    internal unsafe static sbyte* hpl(std.dz* h) { return *(sbyte**)((nint)h + 8); }
    // std::basic_streambuf::gptr
    internal unsafe static sbyte* hpm(std.dz* h) { return *(sbyte**)((nint)h + 16); }
    // std::basic_streambuf::egptr
    internal unsafe static sbyte* hpp(std.dz* h) { return *(sbyte**)((nint)h + 24); }
    // std::basic_streambuf::pptr
    internal unsafe static sbyte* hpo(std.dz* h) { return *(sbyte**)((nint)h + 32); }

    // std::basic_streambuf::setg
    internal unsafe static void hpr(std.dz* h, sbyte* first, sbyte* next, int last)
    {
        *(sbyte**)((nint)h + 8) = first;
        *(sbyte**)((nint)h + 16) = next;
        *(sbyte**)((nint)h + 24) = (sbyte*)(nint)last;
    }

    // std::basic_ostringstream::~basic_ostringstream
    internal unsafe static void hdk(std.dt* h) { }
    // std::basic_ios::~basic_ios
    internal unsafe static void hpg(std.eh* h) { }
    // std::exception::~exception
    internal unsafe static void hoz(std.exception* h) { }
    // std::locale::facet::_Incref
    internal unsafe static void hoa(int facet) { }
    // std::basic_ostream::_Sentry_base::~_Sentry_base
    internal unsafe static void hdi(std.dp._Sentry_base* h) { }
}
