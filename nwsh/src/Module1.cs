/*
 * Holds the program's shared tuning state and the small routines built around it. set_start_values
 * loads starting values into the static fields, and the many one-line copy methods then pass
 * selected values on to other fields, so those copies see the defaults only if set_start_values has
 * already run. key_down polls the keyboard and mouse_button_callback records mouse presses as
 * flags. eeo and the ees/eet/eeu functions compute positions and curve terms, and
 * remove_minimize_box/disable_close_item change the Win32 window controls. The rest are pointer-
 * level helpers over native string, stream-buffer and growable-array layouts, each reading and
 * writing fields at fixed byte offsets of the object passed as self.
 */
using System;

internal partial class Module1
{
    /// <summary>
    /// Sets the count to six per bvt unit, using unsigned arithmetic; for example, bvt = 100 gives
    /// bvw = 600.
    /// </summary>
    internal static void dxa()
    {
        Module1.bvw = Module1.bvt * 6U;
    }

    /// <summary>
    /// Copies the product from dxa, so dxa must run first or bql receives a stale bvw.
    /// </summary>
    internal static void dxb()
    {
        Module1.bql = Module1.bvw;
    }

    internal unsafe static bool light_frag_first_less(_light_frag* left, _light_frag* right) =>
        left->first < right->first;

    internal unsafe static bool light_frag_second_less(_light_frag* left, _light_frag* right) =>
        left->second < right->second;

    /// <summary>
    /// Each one-liner that follows copies the current value of a source field into a target, and
    /// several targets share one source (ceo feeds cds, bqr and chs); with set_start_values's
    /// defaults, ceo gives 2 and chr gives 1.
    /// </summary>
    internal static void dxl() { Module1.cds = Module1.ceo; }
    internal static void dxm() { Module1.bqr = Module1.ceo; }
    internal static void dxn() { Module1.chs = Module1.ceo; }
    internal static void dxo() { Module1.cen = Module1.chr; }
    internal static void dxp() { Module1.ckp = Module1.chr; }
    internal static void dxq() { Module1.cgc = Module1.chr; }
    internal static void dxr() { Module1.cld = Module1.cey; }
    internal static void dxs() { Module1.cbu = Module1.cey; }
    internal static void dxt() { Module1.bzm = Module1.cey; }
    internal static void dxu() { Module1.bwe = Module1.bxf; }
    internal static void dxv() { Module1.bqu = Module1.bwi; }
    internal static void dxw() { Module1.bsa = Module1.bwi; }
    internal static void dxx() { Module1.cpr = Module1.bwi; }
    internal static void dxy() { Module1.byi = Module1.cea; }
    internal static void dxz() { Module1.bmw = Module1.cea; }
    internal static void dya() { Module1.bqn = Module1.cea; }
    internal static void dyb() { Module1.bzq = Module1.cea; }
    internal static void dyc() { Module1.cfh = Module1.cbe; }
    internal static void dyd() { Module1.cal = Module1.cbe; }
    internal static void dye() { Module1.coc = Module1.cfp; }
    internal static void dyf() { Module1.ciy = Module1.cfp; }
    internal static void dyg() { Module1.cmb = Module1.cfp; }
    internal static void dyh() { Module1.ckl = Module1.cfp; }
    /// <summary>
    /// With set_start_values's default cjz = 6 this gives bnc = 144; any cjz above 150 makes bnc
    /// negative.
    /// </summary>
    internal static void dyi() { Module1.bnc = 150 - Module1.cjz; }
    internal static void dyj() { Module1.byz = Module1.cha; }
    internal static void dyk() { Module1.cbm = Module1.cha; }
    internal static void dyl() { Module1.boa = Module1.cha; }
    internal static void dym() { Module1.cnb = Module1.cha; }
    internal static void dyn() { Module1.cmp = Module1.bwh; }
    internal static void dyo() { Module1.bun = Module1.bte; }
    internal static void dyp() { Module1.bzy = Module1.bte; }
    internal static void dyq() { Module1.bsq = Module1.byy; }
    internal static void dyr() { Module1.cfs = Module1.byy; }
    internal static void dys() { Module1.bxv = Module1.byy; }
    internal static void dyt() { Module1.cif = Module1.buv; }
    internal static void dyu() { Module1.byl = Module1.buv; }
    internal static void dyv() { Module1.bxg = Module1.buv; }
    internal static void dyw() { Module1.cah = Module1.cec; }
    internal static void dyx() { Module1.cko = Module1.bps; }
    internal static void dyy() { Module1.cki = Module1.bps; }
    internal static void dyz() { Module1.bna = Module1.bps; }
    internal static void dza() { Module1.cjo = Module1.bzj; }
    internal static void dzb() { Module1.bsg = Module1.cas; }
    internal static void dzc() { Module1.brt = Module1.cas; }
    internal static void dzd() { Module1.bsu = Module1.cas; }
    internal static void dze() { Module1.cnt = Module1.bow; }
    internal static void dzf() { Module1.bul = Module1.ckn; }
    internal static void dzg() { Module1.cck = Module1.ckn; }
    internal static void dzh() { Module1.cji = Module1.ckn; }
    internal static void dzi() { Module1.chl = Module1.cao; }
    internal static void dzj() { Module1.coz = Module1.cao; }
    internal static void dzk() { Module1.cgn = Module1.cao; }
    internal static void dzl() { Module1.cdb = Module1.btg; }
    internal static void dzm() { Module1.bxj = Module1.btg; }
    internal static void dzn() { Module1.cev = Module1.btg; }
    internal static void dzo() { Module1.bmt = Module1.cot; }
    internal static void dzp() { Module1.cfy = Module1.cot; }
    internal static void dzq() { Module1.bud = Module1.cot; }
    internal static void dzr() { Module1.cjn = Module1.bvy; }
    internal static void dzs() { Module1.cia = Module1.cez; }
    internal static void dzt() { Module1.bqg = Module1.clb; }
    internal static void dzu() { Module1.cgt = Module1.cdn; }
    internal static void dzv() { Module1.ccc = Module1.cdn; }
    internal static void dzw() { Module1.bzp = Module1.cdn; }
    internal static void dzx() { Module1.cla = Module1.bzi; }
    internal static void dzy() { Module1.cac = Module1.bzi; }
    internal static void dzz() { Module1.bou = Module1.bzi; }
    internal static void eaa() { Module1.brz = Module1.bsr; }
    internal static void eab() { Module1.buo = Module1.bsr; }
    internal static void eac() { Module1.cgs = Module1.bsr; }
    internal static void ead() { Module1.bry = Module1.bom; }
    internal static void eae() { Module1.bmy = Module1.cpd; }
    internal static void eaf() { Module1.bpc = Module1.cpd; }
    internal static void eag() { Module1.cet = Module1.cpd; }
    internal static void eah() { Module1.cbs = Module1.bqi; }
    internal static void eai() { Module1.buf = Module1.cih; }
    internal static void eaj() { Module1.cel = Module1.cih; }
    internal static void eak() { Module1.byw = Module1.cih; }
    internal static void eal() { Module1.ceb = Module1.bpf; }
    internal static void eam() { Module1.cna = Module1.bpf; }
    internal static void ean() { Module1.bts = Module1.bpf; }
    internal static void eao() { Module1.brs = Module1.bya; }
    internal static void eap() { Module1.cak = Module1.bya; }
    internal static void eaq() { Module1.bnn = Module1.bya; }
    internal static void ear() { Module1.bnt = Module1.ckx; }
    internal static void eas() { Module1.cim = Module1.ckx; }
    internal static void eat() { Module1.cdj = Module1.ckx; }
    internal static void eau() { Module1.bst = Module1.btj; }
    internal static void eav() { Module1.bol = Module1.btj; }
    internal static void eaw() { Module1.cpw = Module1.btj; }
    internal static void eax() { Module1.bxz = Module1.cga; }
    internal static void eay() { Module1.cbi = Module1.cga; }
    internal static void eaz() { Module1.bsm = Module1.cga; }
    internal static void eba() { Module1.clg = Module1.caf; }
    internal static void ebb() { Module1.btd = Module1.caf; }
    internal static void ebc() { Module1.bxc = Module1.caf; }
    internal static void ebd() { Module1.cgv = Module1.brp; }
    internal static void ebe() { Module1.cgl = Module1.brp; }
    internal static void ebf() { Module1.byk = Module1.brp; }
    internal static void ebg() { Module1.cft = Module1.cbb; }
    internal static void ebh() { Module1.bxo = Module1.cbb; }
    internal static void ebi() { Module1.cpc = Module1.cbb; }
    internal static void ebj() { Module1.cfg = Module1.cfj; }
    internal static void ebk() { Module1.bxb = Module1.cfj; }
    internal static void ebl() { Module1.cig = Module1.cfj; }
    internal static void ebm() { Module1.cff = Module1.bpl; }
    internal static void ebn() { Module1.cda = Module1.bpl; }
    internal static void ebo() { Module1.bra = Module1.bpl; }
    internal static void ebp() { Module1.bvm = Module1.chq; }
    internal static void ebq() { Module1.cek = Module1.chq; }
    internal static void ebr() { Module1.cob = Module1.chq; }
    internal static void ebs() { Module1.cjm = Module1.cmn; }
    internal static void ebt() { Module1.cpf = Module1.cmn; }
    internal static void ebu() { Module1.bod = Module1.cmn; }
    internal static void ebv() { Module1.byc = Module1.clw; }
    internal static void ebw() { Module1.bnq = Module1.clw; }
    internal static void ebx() { Module1.cmd = Module1.clw; }
    internal static void ecx() { Module1.cjd = Module1.bzf; }
    internal static void ecy() { Module1.clo = Module1.ccm; }
    internal static void ecz() { Module1.car = Module1.cge; }
    internal static void edf() { Module1.bxn = Module1.bwb; }
    internal static void edg() { Module1.bwm = Module1.bzx; }
    internal static void edh() { Module1.ces = Module1.bur; }
    internal static void edi() { Module1.bvi = Module1.byp; }
    internal static void edj() { Module1.ckf = Module1.bwl; }
    internal static void edk() { Module1.bne = Module1.chu; }
    /// <summary>
    /// Converts ctz to float before halving, so an odd value keeps its fraction; for example, 801
    /// gives 400.5.
    /// </summary>
    internal static void edp() { Module1.cer = (float)Module1.ctz * 0.5f; }
    internal static void edq() { Module1.brf = (float)Module1.bof * 0.5f; }
    internal static void eds() { Module1.ccn = Module1.cee; }
    internal static void edt() { Module1.cdr = Module1.cee; }
    /// <summary>
    /// Sets cbh the same way edp sets cer; edv and edw copy cbh, so they only see this value after
    /// edu has run.
    /// </summary>
    internal static void edu() { Module1.cbh = (float)Module1.ctz * 0.5f; }
    internal static void edv() { Module1.bvx = Module1.cbh; }
    internal static void edw() { Module1.cju = Module1.cbh; }

    /// <summary>
    /// Clears the run flag and raises the stopped flag in one step; the return value is always 1.
    /// </summary>
    internal static int stop_ShapeW()
    {
        Module1.run_ShapeW_flag = 0;
        Module1.GL_ShapeW_stopped = 1;
        return 1;
    }

    internal static bool key_down(int key) =>
        (Module1.GetAsyncKeyState(key) >> 15 & 1) > 0;

    internal static void eed() { }

    /// <summary>
    /// Button 0 (left) with action 1 (a press) sets left_button_pressed and clears
    /// right_button_pressed, and a button 1 (right) press does the reverse, so this method never
    /// leaves both flags raised. Releases and other buttons change nothing.
    /// </summary>
    internal unsafe static void mouse_button_callback(GLFWwindow* window, int button, int action, int mods)
    {
        if (button == 0)
        {
            if (action == 1)
            {
                Module1.left_button_pressed = true;
                Module1.right_button_pressed = false;
            }
        }
        else if (button == 1 && action == 1)
        {
            Module1.right_button_pressed = true;
            Module1.left_button_pressed = false;
        }
    }

    /// <summary>
    /// Writes the float nearest 4/3, the same ratio that eeo divides by.
    /// </summary>
    internal unsafe static void een(float* aspect) => *aspect = 1.33333337f;

    /// <summary>
    /// Fills result with start_point moved back by the given offsets plus one extra equal amount on
    /// x and y; z is copied unchanged.
    /// </summary>
    internal unsafe static glm.gz* eeo(glm.gz* result, float x_offset, float y_offset, glm.gz* start_point)
    {
        // fit prepares result before its three floats are overwritten below.
        Module1.fit(result);
        Module1.GetSystemMetrics(32);
        Module1.GetSystemMetrics(4);
        // Takes half the sum of ccm and cge and divides it by 4/3; for example, ccm = 400 and cge
        // = 400 give 400 / 1.3333 = 300.
        float offsetX = (float)(((double)Module1.ccm + (double)Module1.cge) * 0.5 / 1.3333333730697632);
        // The same extra shift is used for y, so both axes move by an equal amount on top of their
        // own offsets.
        float offsetY = offsetX;
        *(float*)result = (float)((double)*(float*)start_point - (double)x_offset - offsetX);
        *(float*)((nint)result + (nint)4) = (float)((double)*(float*)((nint)start_point + (nint)4) - (double)y_offset - offsetY);
        *(float*)((nint)result + (nint)8) = *(float*)((nint)start_point + (nint)8);
        return result;
    }

    /// <summary>
    /// Returns the difference of two cosines: one of (d + twist) / bqp, the other of
    /// sin(extenddynamic_factor) * d / bqp. At d = 0 this reduces to cos(twist / bqp) - 1, which is
    /// 0 when the twist is 0.
    /// </summary>
    internal static float ees(int d, float shape_twist_degrees105, float h_adjust, float extenddynamic_factor) =>
        (float)((double)(float)Math.Cos((double)(float)(((double)(float)d + (double)shape_twist_degrees105) / Module1.bqp)) - (double)(float)Math.Cos((double)(float)((double)(float)Math.Sin((double)extenddynamic_factor) * (double)(float)d / Module1.bqp)));

    /// <summary>
    /// Sine counterpart of ees, with cos(extenddynamic_factor) as the inner factor; at d = 0 the
    /// second term vanishes and the result is sin(twist / bqp).
    /// </summary>
    internal static float eet(int d, float shape_twist_degrees105, float h_adjust, float extenddynamic_factor) =>
        (float)((double)(float)Math.Sin((double)(float)(((double)(float)d + (double)shape_twist_degrees105) / Module1.bqp)) - (double)(float)Math.Sin((double)(float)((double)(float)Math.Cos((double)extenddynamic_factor) * (double)(float)d / Module1.bqp)));

    /// <summary>
    /// Returns a single sine whose argument is scaled by sin(extenddynamic_factor), so a factor of
    /// 0 gives 0 for every d.
    /// </summary>
    internal static float eeu(int d, float shape_twist_degrees105, float h_adjust, float extenddynamic_factor) =>
        (float)Math.Sin((double)(float)(((double)(float)d + (double)shape_twist_degrees105) * (float)Math.Sin((double)extenddynamic_factor) / Module1.bqp));

    /// <summary>
    /// Re-running this restores every field listed here, including the sources that the copy
    /// methods read. Fields it never sets, such as bvt, ctz and cee, keep whatever they held.
    /// </summary>
    internal static void set_start_values()
    {
        Module1.cpy = 1;
        Module1.cox = true;
        Module1.cbk = 2f;
        Module1.bux = 0;
        Module1.cis = false;
        Module1.cpb = 0U;
        Module1.ckd = 0U;
        Module1.bwc = 4;
        Module1.ceo = 2f;
        Module1.cjz = 6;
        Module1.chr = 1f;
        Module1.cfb = 0.0002f;
        Module1.cey = 0f;
        Module1.ccx = 0f;
        Module1.bxf = 0.7f;
        Module1.cap = 0.2f;
        Module1.bwi = 1.24f;
        Module1.bzl = 0;
        Module1.buh = 0;
        Module1.cea = 5;
        Module1.cbe = 20;
        Module1.cfp = 0;
        Module1.ckc = 0;
        Module1.cpq = 0;
        Module1.cha = 0f;
        Module1.bwh = 0.01f;
        Module1.bww = 0;
        Module1.bzd = false;
        Module1.bte = 0f;
        Module1.byy = 0f;
        Module1.buv = 0f;
        Module1.bps = 0f;
        Module1.cas = 0f;
        Module1.cnf = 200f;
        Module1.bwv = false;
        Module1.bpv = false;
        Module1.cmx = false;
        Module1.bpn = false;
        Module1.cgf = 0f;
        Module1.cay = 0f;
        Module1.com = 0f;
        Module1.cmw = 0f;
        Module1.cfv = 0f;
        Module1.cfu = 0f;
        Module1.ckn = 1f;
        Module1.cao = 1f;
        Module1.bwg = 0;
        Module1.cdo = 0;
        Module1.btg = 0;
        Module1.bxl = 0;
        Module1.cno = 0;
        Module1.cot = 45f;
        Module1.bvy = 0f;
        Module1.cez = 0f;
        Module1.clb = 0f;
        Module1.cpz = 0;
        Module1.cdn = 0f;
        Module1.bzi = 0f;
        Module1.bye = 330;
        Module1.btu = 225;
        Module1.ckz = 90;
        Module1.cgm = 140;
        Module1.cjx = 120;
        Module1.cpa = 180;
        Module1.bqj = 160;
        Module1.cfo = 175;
        Module1.cix = 100;
        Module1.ckb = 3;
        Module1.bqm = 1;
        Module1.cfn = 0f;
        Module1.bsr = 0f;
        Module1.cme = 0;
        Module1.clc = 0;
        Module1.cmj = 0;
        Module1.ckv = 0;
        Module1.bpz = true;
        Module1.cbj = true;
        Module1.bxi = true;
        Module1.bot = true;
        Module1.cgw = 0f;
        Module1.cor = 0.001f;
        Module1.bpq = true;
        Module1.can = 0;
        Module1.cgr = 0;
        Module1.btt = 0;
        Module1.cfr = 0;
        Module1.cem = 0;
        Module1.byr = 0;
        Module1.ciw = 0;
        Module1.byd = 0;
        Module1.buk = 0;
        Module1.cny = 0;
        Module1.byq = 10;
        Module1.bom = 2;
        Module1.brx = true;
        Module1.cpd = 0.004f;
        Module1.clz = 0.0001f;
        Module1.cip = true;
        Module1.cin = true;
        Module1.bqi = 2;
        Module1.bty = true;
        Module1.cih = 0.003f;
        Module1.cmv = 0.0001f;
        Module1.bvb = true;
        Module1.cjr = true;
        Module1.bpf = 0.007f;
        Module1.cky = 0.0001f;
        Module1.cli = true;
        Module1.cpo = true;
        Module1.bya = 0.008f;
        Module1.clp = 0.0001f;
        Module1.cjh = true;
        Module1.chv = true;
        Module1.ckx = 0.009f;
        Module1.bpp = 0.0001f;
        Module1.cbd = true;
        Module1.cqc = true;
        Module1.btj = 0.8f;
        Module1.bus = 0.01f;
        Module1.cfe = true;
        Module1.brg = true;
        Module1.ccl = true;
        Module1.cga = 0.003f;
        Module1.ccj = 0.0001f;
        Module1.chi = true;
        Module1.cjp = true;
        Module1.caf = 0.003f;
        Module1.cbr = 0.0001f;
        Module1.bvn = true;
        Module1.clx = true;
        Module1.brp = 0.006f;
        Module1.bwq = 0.0001f;
        Module1.byv = true;
        Module1.ccb = true;
        Module1.cbb = 0.006f;
        Module1.col = 0.0001f;
        Module1.boy = true;
        Module1.btp = true;
        Module1.cls = 1;
        Module1.cam = true;
        Module1.cfj = 0.006f;
        Module1.cjf = 0.0001f;
        Module1.cnn = true;
        Module1.ccw = true;
        Module1.bpl = 0.07f;
        Module1.cfi = 0.001f;
        Module1.clr = true;
        Module1.cdu = true;
        Module1.chq = 0.0045f;
        Module1.cje = 0.0001f;
        Module1.cil = true;
        Module1.cnd = true;
        Module1.cmn = 0.02f;
        Module1.cnz = 0.001f;
        Module1.bta = true;
        Module1.cdf = true;
        Module1.clw = 0.5f;
        Module1.brn = 0.01f;
        Module1.chp = true;
        Module1.bwa = true;
    }

    internal unsafe static void remove_minimize_box(HWND__* hWnd) =>
        Module1.SetWindowLongW(hWnd, -16, Module1.GetWindowLongW(hWnd, -16) & -131073);

    internal unsafe static void disable_close_item(HWND__* hWnd) =>
        Module1.EnableMenuItem(Module1.GetSystemMenu(hWnd, 0), 61536U, 3U);

    internal static void efe() { }

    /// <summary>
    /// Works on the member at byte offset 120 of self: eie runs on it first, then fhc runs on the
    /// same address viewed as std.ib.
    /// </summary>
    internal unsafe static void efg(std.hl* self)
    {
        std.hl* member = (std.hl*)((nint)self + (nint)120);
        Module1.eie(member);
        Module1.fhc((std.ib*)member);
    }

    /// <summary>
    /// The size (offset 16) and capacity (offset 20) fields are zeroed so eiu starts from an empty
    /// state. eip then copies _Right from position 0 with count uint.MaxValue, which takes the rest
    /// of the string.
    /// </summary>
    internal unsafe static std.fy* efh(std.fy* self, std.fy* _Right)
    {
        *(int*)((nint)self + (nint)16) = 0;
        *(int*)((nint)self + (nint)20) = 0;
        Module1.eiu(self, false, 0U);
        Module1.eip(self, _Right, 0U, uint.MaxValue);
        return self;
    }

    /// <summary>
    /// Same zeroing and eiu call as the copy form, with nothing added afterwards, leaving an empty
    /// string.
    /// </summary>
    internal unsafe static std.fy* efh(std.fy* self)
    {
        *(int*)((nint)self + (nint)16) = 0;
        *(int*)((nint)self + (nint)20) = 0;
        Module1.eiu(self, false, 0U);
        return self;
    }

    /// <summary>
    /// Builds the string from a null-terminated byte sequence, measuring it before copying.
    /// </summary>
    internal unsafe static std.fy* efh(std.fy* self, sbyte* _Ptr)
    {
        *(int*)((nint)self + (nint)16) = 0;
        *(int*)((nint)self + (nint)20) = 0;
        Module1.eiu(self, false, 0U);
        uint length = 0U;
        // The loop stops at the first zero byte, so "abc" gives length 3; an empty string skips
        // the loop and keeps length 0.
        if (*_Ptr != 0)
        {
            sbyte* end = _Ptr;
            do
            {
                end++;
            }
            while (*end != 0);
            length = (uint)(int)((nint)end - (nint)_Ptr);
        }
        Module1.eip(self, _Ptr, length);
        return self;
    }

    /// <summary>
    /// Same empty start as efh's copy form, but the contents come in through ein.
    /// </summary>
    internal unsafe static std.fy* fko(std.fy* self, std.fy* _Right)
    {
        *(int*)((nint)self + (nint)16) = 0;
        *(int*)((nint)self + (nint)20) = 0;
        Module1.eiu(self, false, 0U);
        Module1.ein(self, _Right);
        return self;
    }

    internal unsafe static std.fy* efi(std.fy* self, std.fy* _Right)
    {
        // The self-check stops eiu from running on the source before ein reads from it.
        if (self != _Right)
        {
            Module1.eiu(self, true, 0U);
            Module1.ein(self, _Right);
        }
        return self;
    }

    /// <summary>
    /// Passes true to eiu, unlike the constructors, which pass false on freshly zeroed fields.
    /// </summary>
    internal unsafe static void efj(std.fy* self) => Module1.eiu(self, true, 0U);

    /// <summary>
    /// Replaces the contents with all of _Right through eip; assigning a string to itself does
    /// nothing.
    /// </summary>
    internal unsafe static std.fy* fkp(std.fy* self, std.fy* _Right)
    {
        if (self != _Right)
            Module1.eip(self, _Right, 0U, uint.MaxValue);
        return self;
    }

    /// <summary>
    /// Measures _Ptr the same way the constructor does and returns whatever eip returns.
    /// </summary>
    internal unsafe static std.fy* efi(std.fy* self, sbyte* _Ptr)
    {
        uint length = 0U;
        if (*_Ptr != 0)
        {
            sbyte* end = _Ptr;
            do
            {
                end++;
            }
            while (*end != 0);
            length = (uint)(int)((nint)end - (nint)_Ptr);
        }
        return Module1.eip(self, _Ptr, length);
    }

    /// <summary>
    /// Hands all of _Right to eio: start position 0, count uint.MaxValue.
    /// </summary>
    internal unsafe static std.fy* efk(std.fy* self, std.fy* _Right) => Module1.eio(self, _Right, 0U, uint.MaxValue);

    /// <summary>
    /// Compares the whole string with a C string: _Ptr is measured, and this side's range runs from
    /// 0 to the current size at offset 16.
    /// </summary>
    internal unsafe static int efm(std.fy* self, sbyte* _Ptr)
    {
        uint length = 0U;
        if (*_Ptr != 0)
        {
            sbyte* end = _Ptr;
            do
            {
                end++;
            }
            while (*end != 0);
            length = (uint)(int)((nint)end - (nint)_Ptr);
        }
        return Module1.efm(self, 0U, (uint)*(int*)((nint)self + (nint)16), _Ptr, length);
    }

    /// <summary>
    /// The first, last and end pointers (offsets 0, 4, 8) are zeroed so ejd sees an empty array
    /// before filling in _Count copies of *_Val.
    /// </summary>
    internal unsafe static std.im* efn(std.im* self, uint _Count, uint* _Val)
    {
        *(int*)self = 0;
        *(int*)((nint)self + (nint)4) = 0;
        *(int*)((nint)self + (nint)8) = 0;
        Module1.ejd(self, _Count, _Val);
        return self;
    }

    /// <summary>
    /// Appends one 4-byte element. The array keeps its first element at offset 0, one past its last
    /// element at offset 4, and the end of its storage at offset 8.
    /// </summary>
    internal unsafe static void efo(std.im* self, uint* _Val)
    {
        uint* last = (uint*)*(int*)((nint)self + (nint)4);
        // _Val may point into this array's own storage, and growing with ejg can move that
        // storage, so its position is saved as an index first.
        if (_Val < last && (uint*)*(int*)self <= _Val)
        {
            // Dividing the byte distance by 4 gives the index; for example, _Val at first + 12
            // gives index 3.
            nint index = ((nint)_Val - *(int*)self) >> 2;
            // The array is full when last equals the end of storage, and ejg then makes room for
            // one more element.
            if (last == (uint*)*(int*)((nint)self + (nint)8))
                Module1.ejg(self, 1U);
            // Rebuilds the source pointer from the first pointer, which ejg may have changed.
            uint* source = (uint*)(index * 4 + *(int*)self);
            uint* slot = (uint*)*(int*)((nint)self + (nint)4);
            bool constructed = false;
            try
            {
                if (slot != null)
                    *slot = *source;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)slot, (void*)slot);
            }
            *(int*)((nint)self + (nint)4) += 4;
        }
        else
        {
            // Here _Val lies outside the array, so it stays valid across ejg and is read directly.
            if (last == (uint*)*(int*)((nint)self + (nint)8))
                Module1.ejg(self, 1U);
            uint* slot = (uint*)*(int*)((nint)self + (nint)4);
            bool constructed = false;
            try
            {
                if (slot != null)
                    *slot = *_Val;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)slot, (void*)slot);
            }
            *(int*)((nint)self + (nint)4) += 4;
        }
    }

    internal unsafe static void efp(std.im* self) => Module1.ejh(self);
    /// <summary>
    /// Gives the element count from the pointer difference; a 16-byte span gives 4.
    /// </summary>
    internal unsafe static uint efq(std.im* self) => (uint)((*(int*)((nint)self + (nint)4) - *(int*)self) >> 2);
    /// <summary>
    /// Returns the address of element _Pos without a range check, so callers must keep _Pos below
    /// efq's count.
    /// </summary>
    internal unsafe static uint* efr(std.im* self, uint _Pos) => (uint*)((int)(_Pos * 4U) + *(int*)self);

    /// <summary>
    /// Same append as efo, except the branch for an outside value writes the element without the
    /// guarded block.
    /// </summary>
    internal unsafe static void fkq(std.im* self, uint* _Val)
    {
        uint* last = (uint*)*(int*)((nint)self + (nint)4);
        // Same aliasing guard as efo: the index is saved before ejg can move the storage.
        if (_Val < last && (uint*)*(int*)self <= _Val)
        {
            nint index = ((nint)_Val - *(int*)self) >> 2;
            if (last == (uint*)*(int*)((nint)self + (nint)8))
                Module1.ejg(self, 1U);
            uint* source = (uint*)(index * 4 + *(int*)self);
            uint* slot = (uint*)*(int*)((nint)self + (nint)4);
            bool constructed = false;
            try
            {
                if (slot != null)
                    *slot = *source;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)slot, (void*)slot);
            }
            *(int*)((nint)self + (nint)4) += 4;
        }
        else
        {
            if (last == (uint*)*(int*)((nint)self + (nint)8))
                Module1.ejg(self, 1U);
            uint* slot = (uint*)*(int*)((nint)self + (nint)4);
            if (slot != null)
                *slot = *_Val;
            *(int*)((nint)self + (nint)4) += 4;
        }
    }

    /// <summary>
    /// After fgs, last is reset to first, so the size drops to 0 while the end-of-storage pointer,
    /// and with it the capacity, is kept.
    /// </summary>
    internal unsafe static void efs(std.im* self)
    {
        Module1.fgs((std._Container_base0*)self);
        *(int*)((nint)self + (nint)4) = *(int*)self;
    }

    internal unsafe static void eft(std.gj* self) => Module1.ejo(self, true, 0U);

    /// <summary>
    /// Forwards _Newstr to fku on the member at byte offset 4.
    /// </summary>
    internal unsafe static void fkr(std.hj* self, std.fy* _Newstr) => Module1.fku((std.jh*)((nint)self + (nint)4), _Newstr);

    /// <summary>
    /// Putback needs a non-null current position above fhq's lower bound, and one of three cases:
    /// _Meta is -1, _Meta equals the byte just before the position, or mode bit 2 at offset 60 is
    /// clear.
    /// </summary>
    internal unsafe static int efz(std.jh* self, int _Meta)
    {
        if (Module1.fhr((std.ht*)self) != null && Module1.fhr((std.ht*)self) > Module1.fhq((std.ht*)self)
            && (-1 == _Meta || (sbyte)_Meta == *(sbyte*)((nint)Module1.fhr((std.ht*)self) - 1) || (*(int*)((nint)self + (nint)60) & 2) == 0))
        {
            // Steps the position back one byte; a real character is then stored there, so when bit
            // 2 is clear a different byte can replace the buffered one.
            Module1.fhv((std.ht*)self, -1);
            if (-1 != _Meta)
                *Module1.fhr((std.ht*)self) = (sbyte)_Meta;
            // -1 is reported as 0, so a successful putback without a character is not read as the
            // -1 failure result.
            return _Meta == -1 ? 0 : _Meta;
        }
        return -1;
    }

    /// <summary>
    /// Returns the byte at the current position without moving past it, or -1 when no byte can be
    /// made available.
    /// </summary>
    internal unsafe static int ega(std.jh* self)
    {
        if (Module1.fhr((std.ht*)self) == null)
            return -1;
        // The byte is widened through byte, so 0xFF returns 255 and cannot be confused with -1.
        if (Module1.fhr((std.ht*)self) < Module1.fhu((std.ht*)self))
            return (int)(byte)*Module1.fhr((std.ht*)self);
        // When mode bit 4 is clear and fht gives a non-null pointer, bytes written past the read
        // limit can be made readable.
        if ((*(int*)((nint)self + (nint)60) & 4) == 0 && Module1.fht((std.ht*)self) != null
            && (Module1.fht((std.ht*)self) > Module1.fhr((std.ht*)self) || (sbyte*)*(int*)((nint)self + (nint)56) > Module1.fhr((std.ht*)self)))
        {
            // Offset 56 records the highest position reached; it is raised to fht's pointer when
            // that is further, so the read limit never shrinks.
            if ((sbyte*)*(int*)((nint)self + (nint)56) < Module1.fht((std.ht*)self))
                *(int*)((nint)self + (nint)56) = (int)Module1.fht((std.ht*)self);
            // fhw resets the read area to run from fhq's pointer up to that high mark, keeping the
            // current position.
            Module1.fhw((std.ht*)self, Module1.fhq((std.ht*)self), Module1.fhr((std.ht*)self), (sbyte*)*(int*)((nint)self + (nint)56));
            return (int)(byte)*Module1.fhr((std.ht*)self);
        }
        return -1;
    }

    /// <summary>
    /// Returns the address of the member at byte offset 16 of self.
    /// </summary>
    internal unsafe static std.ji* egi(std.hg* self) => (std.ji*)((nint)self + (nint)16);

    internal unsafe static bool egj(std.hg* self) => *(int*)((nint)self + (nint)96) != 0;

    /// <summary>
    /// Locks the C file stored at offset 80 and does nothing when none is attached; ego is the
    /// matching unlock, and calls to the two must be paired.
    /// </summary>
    internal unsafe static void egn(std.ji* self)
    {
        uint file = (uint)*(int*)((nint)self + (nint)80);
        if (file != 0U)
            Module1._lock_file((_iobuf*)file);
    }

    internal unsafe static void ego(std.ji* self)
    {
        uint file = (uint)*(int*)((nint)self + (nint)80);
        if (file != 0U)
            Module1._unlock_file((_iobuf*)file);
    }

    /// <summary>
    /// Tries first to step back within the buffer when the byte before the position matches or
    /// _Meta is -1, and falls back to the attached file otherwise.
    /// </summary>
    internal unsafe static int egq(std.ji* self, int _Meta)
    {
        if (Module1.fhr((std.ht*)self) != null && Module1.fhq((std.ht*)self) < Module1.fhr((std.ht*)self)
            && (-1 == _Meta || (byte)*(sbyte*)((nint)Module1.fhr((std.ht*)self) - 1) == _Meta))
        {
            Module1.fhy((std.ht*)self);
            return _Meta == -1 ? 0 : _Meta;
        }
        uint file = (uint)*(int*)((nint)self + (nint)80);
        // Only a real character can be pushed back to a file, so -1 fails here unless the
        // in-buffer step above succeeded.
        if (file != 0U && -1 != _Meta)
        {
            // Offset 64 holds the conversion facet that egx stores; when it is zero, ungetc on the
            // C file is used directly.
            if (*(int*)((nint)self + (nint)64) == 0)
            {
                if (Module1.ungetc((byte)_Meta, (_iobuf*)file) != -1)
                    return _Meta;
            }
            // Otherwise the character goes into a one-byte slot at offset 68 and eke points the
            // buffer at it. If the position is already that slot, the slot is in use and the call
            // fails.
            sbyte* putback = (sbyte*)((nint)self + (nint)68);
            if (Module1.fhr((std.ht*)self) != putback)
            {
                *putback = (sbyte)_Meta;
                Module1.eke(self);
                return _Meta;
            }
        }
        return -1;
    }

    /// <summary>
    /// Changes the attached C file's buffering; returns self on success, and null when no file is
    /// attached or setvbuf fails.
    /// </summary>
    internal unsafe static std.ht* egv(std.ji* self, sbyte* _Buffer, long _Count)
    {
        uint file = (uint)*(int*)((nint)self + (nint)80);
        if (file != 0U)
        {
            // A null buffer with count 0 selects C runtime mode 4, unbuffered; any other input
            // uses mode 0, full buffering.
            int mode = _Buffer == null && _Count == 0L ? 4 : 0;
            if (Module1.setvbuf((_iobuf*)file, _Buffer, mode, (uint)_Count) == 0)
            {
                // After setvbuf succeeds, eka re-initializes the buffer's pointers for the same
                // file.
                Module1.eka(self, (_iobuf*)*(int*)((nint)self + (nint)80), std.ji._Initfl._Openfl);
                return (std.ht*)self;
            }
        }
        return null;
    }

    /// <summary>
    /// Gets a facet from _Loc through etj. When fgv reports true, offset 64 is cleared so egq uses
    /// ungetc directly; otherwise the facet is stored there and fil is called.
    /// </summary>
    internal unsafe static void egx(std.ji* self, std.locale* _Loc)
    {
        std.hs* facet = Module1.etj(_Loc);
        if (Module1.fgv((std.codecvt_base*)facet))
        {
            *(int*)((nint)self + (nint)64) = 0;
        }
        else
        {
            *(int*)((nint)self + (nint)64) = (int)facet;
            Module1.fil((std.ht*)self);
        }
    }

    /// <summary>
    /// Sets the int at offset 4996 to -1, then eni seeds the state from _X0 with multiplier
    /// 1812433253.
    /// </summary>
    internal unsafe static std.jk* egz(std.jk* self, uint _X0)
    {
        *(int*)((nint)self + (nint)4996) = -1;
        Module1.eni((std.kr*)self, _X0, 1812433253U);
        return self;
    }

    /// <summary>
    /// Same empty-then-fill construction as efn, here making _Count copies of a _light_frag through
    /// ekg.
    /// </summary>
    internal unsafe static std.jl* eha(std.jl* self, uint _Count, _light_frag* _Val)
    {
        *(int*)self = 0;
        *(int*)((nint)self + (nint)4) = 0;
        *(int*)((nint)self + (nint)8) = 0;
        Module1.ekg(self, _Count, _Val);
        return self;
    }

    internal unsafe static void ehb(std.jl* self) => Module1.ekh(self);

    /// <summary>
    /// Same pattern for 16-byte glm.jn elements, filled by ekk.
    /// </summary>
    internal unsafe static std.jm* ehc(std.jm* self, uint _Count, glm.jn* _Val)
    {
        *(int*)self = 0;
        *(int*)((nint)self + (nint)4) = 0;
        *(int*)((nint)self + (nint)8) = 0;
        Module1.ekk(self, _Count, _Val);
        return self;
    }

    /// <summary>
    /// Appends a 16-byte element following efo's steps: the index is saved before ekn can move the
    /// storage, and fiq writes the new element.
    /// </summary>
    internal unsafe static void ehd(std.jm* self, glm.jn* _Val)
    {
        glm.jn* last = (glm.jn*)*(int*)((nint)self + (nint)4);
        if (_Val < last && (glm.jn*)*(int*)self <= _Val)
        {
            // Shifting right by 4 divides the byte distance by 16; for example, first + 48 gives
            // index 3.
            nint index = ((nint)_Val - *(int*)self) >> 4;
            if (last == (glm.jn*)*(int*)((nint)self + (nint)8))
                Module1.ekn(self, 1U);
            glm.jn* source = (glm.jn*)(index * 16 + *(int*)self);
            glm.jn* slot = (glm.jn*)*(int*)((nint)self + (nint)4);
            bool constructed = false;
            try
            {
                if (slot != null)
                    Module1.fiq(slot, source);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)slot, (void*)slot);
            }
            *(int*)((nint)self + (nint)4) += 16;
        }
        else
        {
            // _Val lies outside the array, so it stays valid across ekn and is passed to fiq as
            // is.
            if (last == (glm.jn*)*(int*)((nint)self + (nint)8))
                Module1.ekn(self, 1U);
            glm.jn* slot = (glm.jn*)*(int*)((nint)self + (nint)4);
            bool constructed = false;
            try
            {
                if (slot != null)
                    Module1.fiq(slot, _Val);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)slot, (void*)slot);
            }
            *(int*)((nint)self + (nint)4) += 16;
        }
    }

    internal unsafe static void ehe(std.jm* self) => Module1.eko(self);
    /// <summary>
    /// Gives the element count with a 16-byte stride; a 64-byte span gives 4.
    /// </summary>
    internal unsafe static uint ehf(std.jm* self) => (uint)((*(int*)((nint)self + (nint)4) - *(int*)self) >> 4);
    /// <summary>
    /// Returns the address of element _Pos without a range check, so callers must keep _Pos below
    /// ehf's count.
    /// </summary>
    internal unsafe static glm.jn* ehg(std.jm* self, uint _Pos) => (glm.jn*)((int)(_Pos * 16U) + *(int*)self);

    /// <summary>
    /// Empties the array the same way efs does, keeping its storage.
    /// </summary>
    internal unsafe static void ehh(std.jm* self)
    {
        Module1.fgs((std._Container_base0*)self);
        *(int*)((nint)self + (nint)4) = *(int*)self;
    }

    /// <summary>
    /// Same empty-then-fill construction for 8-byte glm.jt elements, filled by ekt.
    /// </summary>
    internal unsafe static std.js* ehi(std.js* self, uint _Count, glm.jt* _Val)
    {
        *(int*)self = 0;
        *(int*)((nint)self + (nint)4) = 0;
        *(int*)((nint)self + (nint)8) = 0;
        Module1.ekt(self, _Count, _Val);
        return self;
    }

    /// <summary>
    /// Appends an 8-byte element with the same steps, using ekw to grow and fio to write.
    /// </summary>
    internal unsafe static void ehj(std.js* self, glm.jt* _Val)
    {
        glm.jt* last = (glm.jt*)*(int*)((nint)self + (nint)4);
        if (_Val < last && (glm.jt*)*(int*)self <= _Val)
        {
            // Shifting right by 3 divides the byte distance by 8; for example, first + 24 gives
            // index 3.
            nint index = ((nint)_Val - *(int*)self) >> 3;
            if (last == (glm.jt*)*(int*)((nint)self + (nint)8))
                Module1.ekw(self, 1U);
            glm.jt* source = (glm.jt*)(index * 8 + *(int*)self);
            glm.jt* slot = (glm.jt*)*(int*)((nint)self + (nint)4);
            bool constructed = false;
            try
            {
                if (slot != null)
                    Module1.fio(slot, source);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)slot, (void*)slot);
            }
            *(int*)((nint)self + (nint)4) += 8;
        }
        else
        {
            if (last == (glm.jt*)*(int*)((nint)self + (nint)8))
                Module1.ekw(self, 1U);
            glm.jt* slot = (glm.jt*)*(int*)((nint)self + (nint)4);
            bool constructed = false;
            try
            {
                if (slot != null)
                    Module1.fio(slot, _Val);
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    Module1.delete((void*)slot, (void*)slot);
            }
            *(int*)((nint)self + (nint)4) += 8;
        }
    }

    internal unsafe static void ehk(std.js* self) => Module1.ekx(self);
    /// <summary>
    /// Gives the element count with an 8-byte stride; a 32-byte span gives 4.
    /// </summary>
    internal unsafe static uint ehl(std.js* self) => (uint)((*(int*)((nint)self + (nint)4) - *(int*)self) >> 3);
    /// <summary>
    /// Returns the address of element _Pos without a range check, so callers must keep _Pos below
    /// ehl's count.
    /// </summary>
    internal unsafe static glm.jt* ehm(std.js* self, uint _Pos) => (glm.jt*)((int)(_Pos * 8U) + *(int*)self);

    /// <summary>
    /// Resets last to first after fgs, so the size becomes 0 while capacity is kept.
    /// </summary>
    internal unsafe static void ehn(std.js* self)
    {
        Module1.fgs((std._Container_base0*)self);
        *(int*)((nint)self + (nint)4) = *(int*)self;
    }
}
