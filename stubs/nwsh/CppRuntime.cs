/*
 * Plain stand-in for the C++ standard library internals that Module1's helpers call (string,
 * vector, stream buffer, file buffer, string buffer, random engine and locale pieces). The bodies
 * work on the layouts that Module1's comments give, with pointers kept in 32-bit ints as there:
 * strings hold a 16-byte buffer or a pointer at 0, the size at 16 and the capacity at 20;
 * vectors hold first, last and end of storage at 0, 4 and 8; stream buffers hold the start of
 * the get area at 4, the current get position at 20, the put position at 24 and the number of
 * bytes left to read at 36; file buffers keep the saved get area at 56 and 60, the conversion
 * facet at 64, the putback slot at 68, the close flag at 76 and the C file at 80.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal unsafe static void delete(void* p) => NativeMemory.Free(p);

    /// <summary>
    /// The placement form: the storage belongs to the container, so nothing is freed.
    /// </summary>
    internal unsafe static void delete(void* p, void* place) { }

    // ---- strings (cs = bytes per character: 1 for std.fy, 2 for std.gj) ----

    private unsafe static byte* strData(void* s, int cs) =>
        *(uint*)((nint)s + 20) >= 16 / cs ? (byte*)*(int*)s : (byte*)s;

    private unsafe static void strTidy(void* s, bool built, uint newsize, int cs)
    {
        uint inline = (uint)(16 / cs);
        if (built && *(uint*)((nint)s + 20) >= inline)
        {
            byte* ptr = (byte*)*(int*)s;
            Buffer.MemoryCopy(ptr, s, 16, newsize * cs);
            Module1.delete(ptr);
        }
        *(uint*)((nint)s + 20) = inline - 1;
        *(uint*)((nint)s + 16) = newsize;
        new Span<byte>((byte*)s + newsize * cs, cs).Clear();
    }

    private unsafe static void strReserve(std.fy* s, uint count)
    {
        uint cap = *(uint*)((nint)s + 20);
        if (count <= cap)
            return;
        uint newcap = count | 15U;
        byte* ptr = (byte*)NativeMemory.Alloc(newcap + 1);
        Buffer.MemoryCopy(Module1.strData(s, 1), ptr, newcap + 1, *(uint*)((nint)s + 16) + 1);
        if (cap >= 16)
            Module1.delete((void*)*(int*)s);
        *(int*)s = (int)ptr;
        *(uint*)((nint)s + 20) = newcap;
    }

    internal unsafe static void eiu(std.fy* self, bool _Built, uint _Newsize) => Module1.strTidy(self, _Built, _Newsize, 1);

    internal unsafe static void ejo(std.gj* self, bool _Built, uint _Newsize) => Module1.strTidy(self, _Built, _Newsize, 2);

    internal unsafe static std.fy* eip(std.fy* self, sbyte* _Ptr, uint _Count)
    {
        Module1.strReserve(self, _Count);
        byte* data = Module1.strData(self, 1);
        Buffer.MemoryCopy(_Ptr, data, _Count, _Count);
        data[_Count] = 0;
        *(uint*)((nint)self + 16) = _Count;
        return self;
    }

    internal unsafe static std.fy* eip(std.fy* self, std.fy* _Right, uint _Roff, uint _Count)
    {
        _Count = Math.Min(_Count, *(uint*)((nint)_Right + 16) - _Roff);
        return Module1.eip(self, (sbyte*)Module1.strData(_Right, 1) + _Roff, _Count);
    }

    /// <summary>
    /// Appends _Count characters of _Right from _Roff; _Right is read after growing, so a string
    /// may append itself.
    /// </summary>
    internal unsafe static std.fy* eio(std.fy* self, std.fy* _Right, uint _Roff, uint _Count)
    {
        _Count = Math.Min(_Count, *(uint*)((nint)_Right + 16) - _Roff);
        uint size = *(uint*)((nint)self + 16);
        Module1.strReserve(self, size + _Count);
        byte* data = Module1.strData(self, 1);
        Buffer.MemoryCopy(Module1.strData(_Right, 1) + _Roff, data + size, _Count, _Count);
        data[size + _Count] = 0;
        *(uint*)((nint)self + 16) = size + _Count;
        return self;
    }

    /// <summary>
    /// Takes over _Right's contents (its heap pointer, or a copy of its inline buffer) and leaves
    /// _Right empty.
    /// </summary>
    internal unsafe static void ein(std.fy* self, std.fy* _Right)
    {
        Buffer.MemoryCopy(_Right, self, 24, 24);
        Module1.strTidy(_Right, false, 0U, 1);
    }

    internal unsafe static int efm(std.fy* self, uint _Off, uint _N0, sbyte* _Ptr, uint _Count)
    {
        _N0 = Math.Min(_N0, *(uint*)((nint)self + 16) - _Off);
        int order = new ReadOnlySpan<byte>(Module1.strData(self, 1) + _Off, (int)_N0)
            .SequenceCompareTo(new ReadOnlySpan<byte>(_Ptr, (int)_Count));
        return Math.Sign(order);
    }

    // ---- vectors (es = element size) ----

    private unsafe static void vecGrow(void* self, uint count, int es)
    {
        int* v = (int*)self;
        uint size = (uint)((v[1] - v[0]) / es), cap = (uint)((v[2] - v[0]) / es);
        if (cap - size >= count)
            return;
        uint newcap = Math.Max(cap + cap / 2, size + count);
        byte* p = (byte*)NativeMemory.Alloc((nuint)(newcap * es));
        if (v[0] != 0)
        {
            Buffer.MemoryCopy((void*)v[0], p, newcap * es, size * es);
            Module1.delete((void*)v[0]);
        }
        v[0] = (int)p;
        v[1] = (int)(p + size * es);
        v[2] = (int)(p + newcap * es);
    }

    private unsafe static void vecFill(void* self, uint count, void* val, int es)
    {
        Module1.vecGrow(self, count, es);
        for (uint i = 0; i < count; i++)
        {
            Buffer.MemoryCopy(val, (void*)*(int*)((nint)self + 4), es, es);
            *(int*)((nint)self + 4) += es;
        }
    }

    private unsafe static void vecFree(void* self)
    {
        if (*(int*)self != 0)
            Module1.delete((void*)*(int*)self);
        new Span<int>(self, 3).Clear();
    }

    internal unsafe static void ejd(std.im* self, uint _Count, uint* _Val) => Module1.vecFill(self, _Count, _Val, 4);
    internal unsafe static void ekg(std.jl* self, uint _Count, _light_frag* _Val) => Module1.vecFill(self, _Count, _Val, sizeof(_light_frag));
    internal unsafe static void ekk(std.jm* self, uint _Count, glm.jn* _Val) => Module1.vecFill(self, _Count, _Val, 16);
    internal unsafe static void ekt(std.js* self, uint _Count, glm.jt* _Val) => Module1.vecFill(self, _Count, _Val, 8);
    internal unsafe static void ejg(std.im* self, uint _Count) => Module1.vecGrow(self, _Count, 4);
    internal unsafe static void ekn(std.jm* self, uint _Count) => Module1.vecGrow(self, _Count, 16);
    internal unsafe static void ekw(std.js* self, uint _Count) => Module1.vecGrow(self, _Count, 8);
    internal unsafe static void ejh(std.im* self) => Module1.vecFree(self);
    internal unsafe static void ekh(std.jl* self) => Module1.vecFree(self);
    internal unsafe static void eko(std.jm* self) => Module1.vecFree(self);
    internal unsafe static void ekx(std.js* self) => Module1.vecFree(self);

    /// <summary>
    /// Without iterator debugging there are no iterators to detach, so this does nothing.
    /// </summary>
    internal unsafe static void fgs(std._Container_base0* self) { }

    internal unsafe static void fio(glm.jt* slot, glm.jt* _Val) => Buffer.MemoryCopy(_Val, slot, 8, 8);
    internal unsafe static void fiq(glm.jn* slot, glm.jn* _Val) => Buffer.MemoryCopy(_Val, slot, 16, 16);
    internal unsafe static void fit(glm.gz* self) => new Span<float>(self, 3).Clear();

    // ---- stream buffers ----

    internal unsafe static sbyte* fhq(std.ht* self) => (sbyte*)*(int*)((nint)self + 4);
    internal unsafe static sbyte* fhr(std.ht* self) => (sbyte*)*(int*)((nint)self + 20);
    internal unsafe static sbyte* fht(std.ht* self) => (sbyte*)*(int*)((nint)self + 24);
    internal unsafe static sbyte* fhu(std.ht* self) => Module1.fhr(self) + *(int*)((nint)self + 36);

    internal unsafe static void fhv(std.ht* self, int _Off)
    {
        *(int*)((nint)self + 20) += _Off;
        *(int*)((nint)self + 36) -= _Off;
    }

    internal unsafe static void fhw(std.ht* self, sbyte* _First, sbyte* _Next, sbyte* _Last)
    {
        *(int*)((nint)self + 4) = (int)_First;
        *(int*)((nint)self + 20) = (int)_Next;
        *(int*)((nint)self + 36) = (int)(_Last - _Next);
    }

    internal unsafe static sbyte* fhy(std.ht* self)
    {
        Module1.fhv(self, -1);
        return Module1.fhr(self);
    }

    /// <summary>
    /// Empties the get and put areas (bytes 4 to 51).
    /// </summary>
    internal unsafe static void fil(std.ht* self) => new Span<byte>((byte*)self + 4, 48).Clear();

    /// <summary>
    /// Saves the current get area at 56 and 60 (unless it is already the putback slot) and
    /// makes the one-byte slot at 68 the get area.
    /// </summary>
    internal unsafe static void eke(std.ji* self)
    {
        sbyte* slot = (sbyte*)((nint)self + 68);
        if (Module1.fhr((std.ht*)self) != slot)
        {
            *(int*)((nint)self + 56) = (int)Module1.fhq((std.ht*)self);
            *(int*)((nint)self + 60) = (int)Module1.fhu((std.ht*)self);
        }
        Module1.fhw((std.ht*)self, slot, slot, slot + 1);
    }

    internal unsafe static void eka(std.ji* self, _iobuf* _File, std.ji._Initfl _Which)
    {
        Module1.fil((std.ht*)self);
        *(int*)((nint)self + 64) = 0;
        *(byte*)((nint)self + 69) = 0;
        *(int*)((nint)self + 72) = 0;
        *(int*)((nint)self + 76) = _Which == std.ji._Initfl._Openfl ? 1 : 0;
        *(int*)((nint)self + 80) = (int)_File;
    }

    /// <summary>
    /// Replaces the string buffer's contents with a copy of _Newstr, readable from its start; the
    /// high mark at 56 is set to its end.
    /// </summary>
    internal unsafe static void fku(std.jh* self, std.fy* _Newstr)
    {
        if (Module1.fhq((std.ht*)self) != null)
            Module1.delete(Module1.fhq((std.ht*)self));
        uint size = *(uint*)((nint)_Newstr + 16);
        sbyte* buf = size == 0U ? null : (sbyte*)NativeMemory.Alloc(size);
        Buffer.MemoryCopy(Module1.strData(_Newstr, 1), buf, size, size);
        Module1.fil((std.ht*)self);
        Module1.fhw((std.ht*)self, buf, buf, buf + size);
        *(int*)((nint)self + 56) = (int)(buf + size);
    }

    /// <summary>
    /// The stream part of a file stream's destruction: empties the buffer that the stream base
    /// (word 0) points to. fhc then detaches it.
    /// </summary>
    internal unsafe static void eie(std.hl* self)
    {
        std.ht* buffer = (std.ht*)*(int*)self;
        if (buffer != null)
            Module1.fil(buffer);
    }

    internal unsafe static void fhc(std.ib* self) => *(int*)self = 0;

    // ---- random engine and locale ----

    /// <summary>
    /// Seeds the 624-word state from _X0 and sets the index at 4992 so the next draw regenerates.
    /// </summary>
    internal unsafe static void eni(std.kr* self, uint _X0, uint _Dxor)
    {
        uint* a = (uint*)self;
        a[0] = _X0;
        for (uint i = 1; i < 624; i++)
            a[i] = _Dxor * (a[i - 1] ^ (a[i - 1] >> 30)) + i;
        *(int*)((nint)self + 4992) = 624;
    }

    /// <summary>
    /// Returns the conversion facet that the locale holds at word 0 (null when it has none).
    /// </summary>
    internal unsafe static std.hs* etj(std.locale* _Loc) => (std.hs*)*(int*)_Loc;

    /// <summary>
    /// Reports that no conversion is needed when there is no facet.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool fgv(std.codecvt_base* self) => self == null;
}
