/*
 * The AI engine behind MainWindow.cuO, computed on the CPU. A node matrix of n_rows x n_cols nodes:
 * the top row and left column are the input border, the bottom row and right column the output
 * border, the rest the inner matrix. Input regions 1/2/3 (video, audio, keyboard) set the values of
 * their border nodes from e_rows x e_cols element slices; inner nodes average themselves with the
 * nodes linking into them for conn_depth rounds; output regions 1/2/3 read their inner sources.
 * Setters are named get_X (the engine gets a value), getters retrieve_X; element writes out of range
 * are dropped and element reads out of range return 0. error_flag 1 means OK, other values are codes.
 * Engine files (.osai) are written and read with a BinaryWriter/BinaryReader.
 */
using System;
using System.IO;

public class cuOpsOutWrapper : IDisposable
{
    /// <summary>
    /// Scale for the engine's short range: inputs are clamped to 0..32766, affinities run from 0 to
    /// 32766, and output values are rescaled onto 0..32766 before shifting and capping.
    /// </summary>
    const int SHORT_RANGE_HALF = 32766;

    // Settings as the app sends them. The announced array sizes, percentages, keep_ratio, keyboard_on,
    // display flag and the per-cycle counters are stored only: the engine sizes its own buffers from
    // the region sizes at create.
    int n_rows, n_cols, e_rows, e_cols, num_connections, conn_depth, matrix_node_offset, low, high;
    uint bmp_array_size, bmp_array1_size, bmp_array1_size_aff, audio_in_array_size, audio_out_array_size, regionnode_array_length;
    uint input_region1_size, input_region2_size, input_region3_size, output_region1_size, output_region2_size, node_number;
    int output_region3_size, ir1_perc, ir2_perc, ir3_perc;
    int input_region1, input_region2, input_region3, output_region1, output_region2;
    int keep_ratio_flag, keyboard_on_flag, matrix_sectioned_flag, push_affinity_flag, node_type_flag, reset_conn_flag, reset_node_type_flag;
    int cast_limit_flag, min_aff_val, repeat_factor, repeat_factor_input, repeat_factor_output;
    int right_shift, rightleft_flag, input_val_fac, matrix_nodes_display_flag;
    int cycle_complete, matrix_total_node_count, matrix_node_count, matrix_row_count, matrix_col_count;
    short keynum;

    // Status.
    int error_flag = 1, matrix_defined, ferror_flag;
    /// <summary>
    /// Volatile because retrieve_stopped_flag and the app's stop/exit writes happen outside the
    /// lock, while an operation holding the lock is running on another thread.
    /// </summary>
    volatile int stop_flag, exit_flag, busy;
    uint num_cycles;
    ulong tree_node_count;
    /// <summary>
    /// Both start empty, so read and write return early until a name has been sent.
    /// </summary>
    char[] aifilename = new char[0], aifileheader = new char[0];
    /// <summary>
    /// Empty until a file is read, so retrieve_from_parameter_array returns 0 for any index before
    /// that.
    /// </summary>
    int[] parameterArray = new int[0];

    // The matrix. values: one per node (row-major); aff/types: one per inner node; links: per node, the
    // inner targets of an input node, the sources of an inner node or of an output node; back: per inner
    // node, every node linking into it.
    readonly object sync = new object();
    /// <summary>
    /// Reseeded on every create, so equal settings draw the same link layout and random picks each
    /// time.
    /// </summary>
    Random rng;
    /// <summary>
    /// border is the node count of each border, e.g. 4 x 5 nodes gives 5 + 4 - 2 = 7 input and 7
    /// output nodes; the region sizes are clamped to it in Allocate.
    /// </summary>
    int N, I, border, ir1, ir2, ir3, or1, or2, or3;
    /// <summary>
    /// inBorder/outBorder map a border position p to its full node index: top row then left column,
    /// and bottom row then right column.
    /// </summary>
    int[] values, aff, inBorder, outBorder;
    short[] types;
    /// <summary>
    /// links is indexed by full node index, back by inner index; only CreateBackConnectors fills
    /// back.
    /// </summary>
    int[][] links, back;
    short[] bmp_in, audio_in, bmp_out1, bmp_out1_aff, audio_out, regionnode;
    uint[] copy, copy_aff;
    short[] copy_type;
    /// <summary>
    /// Non-null only between a successful read and the first input run, a zero cycle count or the
    /// next read.
    /// </summary>
    Loaded loaded;

    /// <summary>
    /// p holds the 16 parameters in the order write_aiengine_dll writes them, so p[0], p[1], p[2],
    /// p[3], p[6] and p[15] are rows, cols, element rows, element cols, connections and cycle
    /// count.
    /// </summary>
    class Loaded { public int[] p; public int[] values, aff; public short[] types; public int[][] links; }

    // ---- setters ----
    public void get_n_rows(int v) { n_rows = v; }
    public void get_n_cols(int v) { n_cols = v; }
    public void get_e_rows(int v) { e_rows = v; }
    public void get_e_cols(int v) { e_cols = v; }
    public void get_num_connections(int v) { num_connections = v; }
    public void get_conn_depth(int v) { conn_depth = v; }
    public void get_matrix_node_offset(int v) { matrix_node_offset = v; }
    public void get_low(int v) { low = v; }
    public void get_high(int v) { high = v; }
    public void get_bmp_array_size(uint v) { bmp_array_size = v; }
    public void get_bmp_array1_size(uint v) { bmp_array1_size = v; }
    public void get_bmp_array1_size_aff(uint v) { bmp_array1_size_aff = v; }
    public void get_audio_in_array_size(uint v) { audio_in_array_size = v; }
    public void get_audio_out_array_size(uint v) { audio_out_array_size = v; }
    public void get_bmp_out_regionnode_array_length(uint v) { regionnode_array_length = v; }
    public void get_input_region1_size(uint v) { input_region1_size = v; }
    public void get_input_region2_size(uint v) { input_region2_size = v; }
    public void get_input_region3_size(uint v) { input_region3_size = v; }
    public void get_output_region1_size(uint v) { output_region1_size = v; }
    public void get_output_region2_size(uint v) { output_region2_size = v; }
    public void get_output_region3_size(int v) { output_region3_size = v; }
    public void get_ir1_perc(int v) { ir1_perc = v; }
    public void get_ir2_perc(int v) { ir2_perc = v; }
    public void get_ir3_perc(int v) { ir3_perc = v; }
    public void get_input_region1(int v) { input_region1 = v; }
    public void get_input_region2(int v) { input_region2 = v; }
    public void get_input_region3(int v) { input_region3 = v; }
    public void get_output_region1(int v) { output_region1 = v; }
    public void get_output_region2(int v) { output_region2 = v; }
    public void get_keep_ratio_flag(int v) { keep_ratio_flag = v; }
    public void get_keyboard_on_flag(int v) { keyboard_on_flag = v; }
    public void get_matrix_sectioned_flag(int v) { matrix_sectioned_flag = v; }
    public void get_push_affinity_flag(int v) { push_affinity_flag = v; }
    public void get_node_type_flag(int v) { node_type_flag = v; }
    public void get_node_number(uint v) { node_number = v; }
    public void get_reset_conn_flag(int v) { reset_conn_flag = v; }
    public void get_reset_node_type_flag(int v) { reset_node_type_flag = v; }
    public void get_cast_limit_flag(int v) { cast_limit_flag = v; }
    public void get_min_aff_val(int v) { min_aff_val = v; }
    public void get_repeatfactor(int v) { repeat_factor = v; }
    public void get_repeatfactorinput(int v) { repeat_factor_input = v; }
    public void get_repeatfactoroutput(int v) { repeat_factor_output = v; }
    public void get_right_shift(int v) { right_shift = v; }
    public void get_rightleft_flag(int v) { rightleft_flag = v; }
    public void get_input_val_fac(int v) { input_val_fac = v; }
    public void get_matrix_nodes_display_flag(int v) { matrix_nodes_display_flag = v; }
    public void get_keynum(short v) { keynum = v; }
    public void get_cycle_complete(int v) { cycle_complete = v; }
    public void get_matrix_total_node_count(int v) { matrix_total_node_count = v; }
    public void get_matrix_node_count(int v) { matrix_node_count = v; }
    public void get_matrix_row_count(int v) { matrix_row_count = v; }
    public void get_matrix_col_count(int v) { matrix_col_count = v; }
    public void get_error_flag(int v) { error_flag = v; }
    public void get_stop_flag(int v) { stop_flag = v; }
    public void get_exit_flag(int v) { exit_flag = v; }
    /// <summary>
    /// Zeroing the count drops a loaded file matrix, so the next create builds a fresh one.
    /// </summary>
    public void get_num_cycles_count(uint v) { num_cycles = v; if (v == 0) { loaded = null; } }

    // The name and header arrive one char at a time in ascending index order; index 0 starts anew.
    public void get_aifilename(char c, int i) { aifilename = PutChar(aifilename, c, i); }
    public void get_aifileheader(char c, int i) { aifileheader = PutChar(aifileheader, c, i); }

    /// <summary>
    /// A negative index is ignored; a skipped index leaves a '\0' from Array.Resize. Sending 'a' at
    /// 0 then 'b' at 2 gives a, '\0', b.
    /// </summary>
    static char[] PutChar(char[] a, char c, int i)
    {
        if (i < 0) { return a; }
        if (i == 0) { a = new char[0]; }
        if (i >= a.Length) { Array.Resize(ref a, i + 1); }
        a[i] = c;
        return a;
    }

    // ---- getters ----
    public int retrieve_error_flag() { return error_flag; }
    public int retrieve_matrix_defined() { return matrix_defined; }
    public int retrieve_ferror_flag() { return ferror_flag; }
    /// <summary>
    /// Reads busy without the lock, so it answers while an operation is running; a caller only
    /// waiting for the lock does not count as busy.
    /// </summary>
    public int retrieve_stopped_flag() { return busy == 0 ? 1 : 0; }
    public uint retrieve_num_cycles_count() { return num_cycles; }
    public ulong retrieve_tree_node_count() { return tree_node_count; }

    public int retrieve_cycle_ok_flag()
    {
        return matrix_defined == 1 && error_flag == 1 && stop_flag == 0 && exit_flag == 0 ? 1 : 0;
    }

    public uint retrieve_output_region1_size()
    {
        // The conditional widens both sides to long. Before a matrix exists it reports the
        // announced size, afterwards the size clamped to the border; 0 becomes 1 either way.
        return (uint)Math.Max(1L, matrix_defined == 1 ? or1 : output_region1_size);
    }

    /// <summary>
    /// The local copy keeps the bounds check and the read on one array even if a read swaps
    /// parameterArray meanwhile.
    /// </summary>
    public int retrieve_from_parameter_array(int i) { int[] a = parameterArray; return i >= 0 && i < a.Length ? a[i] : 0; }

    // ---- element in / out ----
    public void receive_bmp_in_array(int i, short v) { Put(bmp_in, i, v); }
    public void receive_audio_in_array(int i, short v) { Put(audio_in, i, v); }

    /// <summary>
    /// With no matrix the buffers are null, so writes are dropped rather than throwing.
    /// </summary>
    static void Put(short[] a, int i, short v)
    {
        if (a != null && i >= 0 && i < a.Length) { a[i] = v; }
    }

    /// <summary>
    /// A long index lets the uint indices of the getters compare against Length without wrapping.
    /// </summary>
    static short Get(short[] a, long i) { return a != null && i >= 0 && i < a.Length ? a[i] : (short)0; }
    static uint Get(uint[] a, int i) { return a != null && i >= 0 && i < a.Length ? a[i] : 0u; }

    public short retrieve_from_bmp_out_array1(uint i) { return Get(bmp_out1, i); }
    public short retrieve_from_bmp_out_array1_aff(uint i) { return Get(bmp_out1_aff, i); }
    public short retrieve_from_audio_out_array(int i) { return Get(audio_out, i); }
    public short retrieve_from_bmp_out_regionnode_array(uint i) { return Get(regionnode, i); }
    public uint retrieve_NodeMatrix_copy_array(int i) { return Get(copy, i); }
    public uint retrieve_NodeMatrix_copy_array_aff(int i) { return Get(copy_aff, i); }
    public short retrieve_NodeMatrix_copy_array_type(int i) { return Get(copy_type, i); }

    // ---- operations ----
    // Builds the matrix (or takes the one read from a file when its dimensions match, until the first
    // run uses it or the count is zeroed: the app creates again when it starts the engine). Codes: 114 bad
    // sizes or createInNodes, 117 createConnectors, 118 createOutNodes, 116 createBackConnectors,
    // 250 allocation failure.
    public void create_node_matrix_dll(int n_rows, int n_cols, int e_rows, int e_cols, int num_connections, int conn_depth)
    {
        Locked(() =>
        {
            // Freeing first means any early return or failure below leaves matrix_defined at 0.
            FreeMatrix();
            this.n_rows = n_rows; this.n_cols = n_cols; this.e_rows = e_rows; this.e_cols = e_cols;
            this.num_connections = num_connections; this.conn_depth = conn_depth;
            // Fewer than 3 rows or columns leaves no inner node, and every link draw needs at
            // least one.
            if (n_rows < 3 || n_cols < 3 || e_rows < 1 || e_cols < 1 || num_connections < 1 || conn_depth < 1) { error_flag = 114; return; }
            // Tracks the phase so the general catch reports where it failed; an OverflowException
            // from the checked sizes in Allocate still reports 114.
            int step = 114;
            try
            {
                Allocate();
                rng = new Random(unchecked(((((n_rows * 31 + n_cols) * 31 + e_rows) * 31 + e_cols) * 31 + num_connections) * 31
                    + conn_depth * 7 + matrix_node_offset * 3 + matrix_sectioned_flag));
                Loaded f = loaded;
                // Only rows, cols, element sizes and connection count are compared; the file's
                // conn_depth, offset and region sizes are not, and the loaded arrays are used as
                // they are.
                if (f != null && f.p[0] == n_rows && f.p[1] == n_cols && f.p[2] == e_rows && f.p[3] == e_cols && f.p[6] == num_connections)
                {
                    values = f.values; aff = f.aff; types = f.types; links = f.links; num_cycles = (uint)f.p[15];
                }
                else
                {
                    CreateInNodes();
                    step = 117; CreateConnectors();
                    step = 118; CreateOutNodes();
                }
                // Runs in both paths because the file does not store back lists.
                step = 116; CreateBackConnectors();
                error_flag = 1;
                matrix_defined = 1;
            }
            catch (OutOfMemoryException) { FreeMatrix(); error_flag = 250; }
            catch (Exception) { FreeMatrix(); error_flag = step; }
        });
    }

    public void free_node_matrix_dll(int n_rows, int n_cols, int e_rows)
    {
        // The arguments are not used; the sizes kept from create decide nothing here either.
        Locked(FreeMatrix);
    }

    // Sets the values of the input nodes of every enabled input region from its buffer (region 3: the key).
    public void MatrixOps_input_dll()
    {
        Locked(() =>
        {
            if (matrix_defined != 1) { error_flag = 1008; return; }
            // The first input run ends the window in which a create can take the file's matrix.
            loaded = null;
            // Regions sit end to end along the input border: region 1 from position 0, region 2
            // from ir1, region 3 from ir1 + ir2; the keyboard region uses repeat_factor, the
            // others repeat_factor_input.
            if (input_region1 == 1) { InputRegion(0, ir1, bmp_in, repeat_factor_input); }
            if (input_region2 == 1) { InputRegion(ir1, ir2, audio_in, repeat_factor_input); }
            if (input_region3 == 1) { InputRegion(ir1 + ir2, ir3, null, repeat_factor); }
        });
    }

    // conn_depth rounds over the inner matrix, then affinities, outputs, node types and the copies.
    public void MatrixOps_inner_output_dll()
    {
        Locked(() =>
        {
            if (matrix_defined != 1) { error_flag = 1008; return; }
            // Only inner links are redrawn; input and output links stay, and back must be rebuilt
            // since it copies the inner links.
            if (reset_conn_flag == 1) { CreateConnectors(); CreateBackConnectors(); }
            ulong visits = 0;
            // At least 1, so the output rescale never divides by zero when high <= low.
            double range = Math.Max(1, high - low);
            // Each round writes into next and copies afterwards, so every node reads the previous
            // round's values and loop order does not matter.
            int[] next = new int[I];
            for (int d = 0; d < conn_depth; d++)
            {
                for (int i = 0; i < I; i++)
                {
                    int self = InnerFull(i);
                    // With weights 1, a node at 100 with back links at 200 and 300 becomes (100 +
                    // 200 + 300) / 3 = 200; Math.Round rounds halves to even.
                    double w = Weight(self), sum = values[self] * w, wsum = w;
                    foreach (int s in back[i]) { w = Weight(s); sum += values[s] * w; wsum += w; visits++; }
                    next[i] = (int)Math.Round(sum / wsum);
                }
                for (int i = 0; i < I; i++) { values[InnerFull(i)] = next[i]; }
            }
            // min_aff_val is a percentage of the scale; 10 gives 10 * 32766 / 100 = 3276 as the
            // lowest affinity.
            int floor = min_aff_val * SHORT_RANGE_HALF / 100;
            double[] dev = new double[I];
            double maxDev = 0;
            for (int i = 0; i < I; i++)
            {
                int v = values[InnerFull(i)];
                double mean = v;
                // Deviation uses the unweighted mean of the back links; a node with none has
                // deviation 0.
                if (back[i].Length > 0) { mean = 0; foreach (int s in back[i]) { mean += values[s]; } mean /= back[i].Length; }
                dev[i] = Math.Abs(v - mean);
                maxDev = Math.Max(maxDev, dev[i]);
            }
            for (int i = 0; i < I; i++)
            {
                // Affinity falls linearly with deviation: with maxDev 50, a deviation of 10 gives
                // round(32766 * 0.8) = 26213, the largest deviation gives 0 before the floor, and
                // all nodes get 32766 when no node deviates.
                int a = maxDev == 0 ? SHORT_RANGE_HALF : (int)Math.Round(SHORT_RANGE_HALF * (1 - dev[i] / maxDev));
                aff[i] = Math.Max(floor, Math.Max(0, a));
            }
            // Outputs runs after the affinities are updated, so bmp_out1_aff carries this cycle's
            // values.
            Outputs(range, ref visits);
            if (reset_node_type_flag == 1) { Array.Clear(types); }
            if (node_type_flag == 1)
            {
                int[] order = new int[I];
                for (int i = 0; i < I; i++) { order[i] = i; }
                Array.Sort(order, (x, y) => aff[x] != aff[y] ? aff[y].CompareTo(aff[x]) : x.CompareTo(y));
                // Ranks run by affinity, highest first, ties by lower index; with node_number 3
                // the top three become type 2, the next three type 1, the rest 0. 2L keeps 2 *
                // node_number from wrapping.
                for (int k = 0; k < I; k++) { types[order[k]] = (short)(k < node_number ? 2 : k < 2L * node_number ? 1 : 0); }
            }
            for (int i = 0; i < I; i++) { copy[i] = (uint)values[InnerFull(i)]; copy_aff[i] = (uint)aff[i]; copy_type[i] = types[i]; }
            // Counts back-link reads over all rounds plus output source reads of this call only.
            tree_node_count = visits;
            num_cycles++;
        });
    }

    // One code per node: 0 inner, 1/2/3 input region, 4/5/6 output region (while enabled), 7 other
    // border node, 8 inner fed by input nodes, 9 inner feeding output nodes, 10 both.
    public void get_noderegions_NodeMatrix_dll()
    {
        Locked(() =>
        {
            if (matrix_defined != 1) { return; }
            // Sized by the length the app announced; nodes whose index falls past it get no code.
            short[] map = new short[regionnode_array_length];
            bool[] fromIn = new bool[N], toOut = new bool[N];
            // Every border position is scanned, enabled region or not, so fed/feeding marks do not
            // depend on the region switches.
            for (int p = 0; p < border; p++)
            {
                foreach (int t in links[inBorder[p]]) { fromIn[t] = true; }
                foreach (int s in links[outBorder[p]]) { toOut[s] = true; }
            }
            for (int i = 0; i < I; i++)
            {
                int n = InnerFull(i);
                // Inner, input and output nodes together cover each node once: (r-2)(c-2) +
                // 2(r+c-2) = r*c.
                if (n < map.Length) { map[n] = (short)(fromIn[n] && toOut[n] ? 10 : toOut[n] ? 9 : fromIn[n] ? 8 : 0); }
            }
            // Output region 3 counts as always enabled.
            int[] inOn = { input_region1, input_region2, input_region3 }, outOn = { output_region1, output_region2, 1 };
            for (int p = 0; p < border; p++)
            {
                int r = Region(p, ir1, ir2, ir3);
                if (inBorder[p] < map.Length) { map[inBorder[p]] = (short)(r > 0 && inOn[r - 1] == 1 ? r : 7); }
                r = Region(p, or1, or2, or3);
                if (outBorder[p] < map.Length) { map[outBorder[p]] = (short)(r > 0 && outOn[r - 1] == 1 ? r + 3 : 7); }
            }
            // A new array replaces the old one, so a reader sees either the old map or the
            // complete new one.
            regionnode = map;
        });
    }

    // Engine file: header string, the 16 parameters, values, affinities, types, links.
    public void write_aiengine_dll()
    {
        Locked(() =>
        {
            // Stays 0 unless the whole file is written; a missing matrix, an empty name or any
            // exception leaves it at 0.
            ferror_flag = 0;
            if (matrix_defined != 1 || aifilename.Length == 0) { return; }
            try
            {
                // FileMode.Create truncates an existing file; the header is written with
                // BinaryWriter's length-prefixed string, then little-endian ints and shorts.
                using (BinaryWriter w = new BinaryWriter(File.Open(new string(aifilename), FileMode.Create)))
                {
                    w.Write(new string(aifileheader));
                    foreach (int v in new int[] { n_rows, n_cols, e_rows, e_cols, low, high, num_connections, conn_depth, matrix_node_offset,
                        ir1, ir2, ir3, or1, or2, or3, (int)num_cycles }) { w.Write(v); }
                    foreach (int v in values) { w.Write(v); }
                    foreach (int v in aff) { w.Write(v); }
                    foreach (short v in types) { w.Write(v); }
                    foreach (int[] l in links) { w.Write(l.Length); foreach (int v in l) { w.Write(v); } }
                }
                ferror_flag = 1;
            }
            catch (Exception) { }
        });
    }

    // Reads an engine file with the same header; its parameters become retrievable and the next create
    // with matching dimensions takes its matrix.
    public void read_aiengine_dll()
    {
        Locked(() =>
        {
            ferror_flag = 0;
            if (aifilename.Length == 0) { return; }
            try
            {
                using (BinaryReader r = new BinaryReader(File.OpenRead(new string(aifilename))))
                {
                    // A header mismatch returns with ferror_flag 0 and leaves any earlier loaded
                    // matrix in place.
                    if (r.ReadString() != new string(aifileheader)) { return; }
                    Loaded f = new Loaded { p = new int[16] };
                    for (int i = 0; i < f.p.Length; i++) { f.p[i] = r.ReadInt32(); }
                    // Array sizes come from the file's own rows and columns, not from the current
                    // settings.
                    int n = f.p[0] * f.p[1], inner = (f.p[0] - 2) * (f.p[1] - 2);
                    f.values = new int[n]; f.aff = new int[inner]; f.types = new short[inner]; f.links = new int[n][];
                    for (int i = 0; i < n; i++) { f.values[i] = r.ReadInt32(); }
                    for (int i = 0; i < inner; i++) { f.aff[i] = r.ReadInt32(); }
                    for (int i = 0; i < inner; i++) { f.types[i] = r.ReadInt16(); }
                    for (int i = 0; i < n; i++)
                    {
                        f.links[i] = new int[r.ReadInt32()];
                        for (int k = 0; k < f.links[i].Length; k++) { f.links[i][k] = r.ReadInt32(); }
                    }
                    // Set only after every array is read, so a short or broken file changes
                    // nothing.
                    loaded = f;
                    parameterArray = f.p;
                    ferror_flag = 1;
                }
            }
            catch (Exception) { }
        });
    }

    // ---- matrix internals (called under the lock) ----
    void Locked(Action op)
    {
        lock (sync)
        {
            // Set inside the lock and cleared in finally, so a throwing operation still reports
            // stopped afterwards.
            busy = 1;
            try { op(); }
            finally { busy = 0; }
        }
    }

    void Allocate()
    {
        // checked makes oversized dimensions throw instead of wrapping into a small array.
        N = checked(n_rows * n_cols);
        I = checked((n_rows - 2) * (n_cols - 2));
        border = n_rows + n_cols - 2;
        int E = checked(e_rows * e_cols);
        // Regions are filled in order from what is left: border 10 with sizes 6, 6, 6 gives 6, 4
        // and 0.
        ir1 = Clamp(input_region1_size, border); ir2 = Clamp(input_region2_size, border - ir1); ir3 = Clamp(input_region3_size, border - ir1 - ir2);
        or1 = Clamp(output_region1_size, border); or2 = Clamp(output_region2_size, border - or1); or3 = Clamp(output_region3_size, border - or1 - or2);
        inBorder = new int[border];
        outBorder = new int[border];
        // For 4 x 5 nodes, inBorder is 0..4, 5, 10 and outBorder is 15..19, 9, 14.
        for (int c = 0; c < n_cols; c++) { inBorder[c] = c; outBorder[c] = (n_rows - 1) * n_cols + c; }
        for (int r = 1; r < n_rows - 1; r++) { inBorder[n_cols + r - 1] = r * n_cols; outBorder[n_cols + r - 1] = r * n_cols + n_cols - 1; }
        values = new int[N];
        // Every node, border included, starts at low.
        Array.Fill(values, low);
        aff = new int[I];
        types = new short[I];
        links = new int[N][];
        // Each input node owns one E-element slice, so the input buffers hold region size times E
        // elements.
        bmp_in = new short[checked(ir1 * E)];
        audio_in = new short[checked(ir2 * E)];
        bmp_out1 = new short[or1];
        bmp_out1_aff = new short[or1];
        audio_out = new short[or2];
        copy = new uint[I];
        copy_aff = new uint[I];
        copy_type = new short[I];
    }

    void FreeMatrix()
    {
        // Clearing the flag makes the operations refuse with 1008 or return; null buffers make
        // element writes drop and reads return 0. loaded and rng are kept.
        matrix_defined = 0;
        values = aff = inBorder = outBorder = null;
        types = bmp_in = audio_in = bmp_out1 = bmp_out1_aff = audio_out = regionnode = copy_type = null;
        links = back = null;
        copy = copy_aff = null;
        N = I = border = 0;
    }

    /// <summary>
    /// Only output_region3_size can be negative; it becomes 0. Clamp(12, 7) is 7.
    /// </summary>
    static int Clamp(long size, int max) { return (int)Math.Max(0, Math.Min(size, max)); }

    /// <summary>
    /// With sizes 3, 2, 1, positions 0-2 give 1, 3-4 give 2, 5 gives 3 and 6 onwards 0.
    /// </summary>
    static int Region(int p, int s1, int s2, int s3) { return p < s1 ? 1 : p < s1 + s2 ? 2 : p < s1 + s2 + s3 ? 3 : 0; }

    /// <summary>
    /// Maps the row-major inner index to the full index past the border: with 5 columns, inner 4 is
    /// row 2, column 2, full 12; InnerIndex inverts it and is valid only for inner nodes.
    /// </summary>
    int InnerFull(int i) { return (i / (n_cols - 2) + 1) * n_cols + i % (n_cols - 2) + 1; }

    int InnerIndex(int full) { return (full / n_cols - 1) * (n_cols - 2) + full % n_cols - 1; }

    bool IsInner(int full) { int r = full / n_cols, c = full % n_cols; return r > 0 && r < n_rows - 1 && c > 0 && c < n_cols - 1; }

    /// <summary>
    /// Adding 1 keeps a zero affinity at weight 1, so the weight sum stays positive; border nodes
    /// weigh 32767.
    /// </summary>
    double Weight(int full) { return push_affinity_flag == 1 ? (IsInner(full) ? aff[InnerIndex(full)] : SHORT_RANGE_HALF) + 1 : 1; }

    /// <summary>
    /// rng.Next(Reach(span)) gives an offset of 0..Reach-1; an offset of 0 or less still allows 1
    /// row or column.
    /// </summary>
    int Reach(int span) { return Math.Max(1, Math.Min(matrix_node_offset, span)); }

    // createInNodes: top-row nodes link within matrix_node_offset rows, left-column nodes within that many columns.
    void CreateInNodes()
    {
        for (int p = 0; p < border; p++)
        {
            int[] l = links[inBorder[p]] = new int[num_connections];
            for (int k = 0; k < l.Length; k++)
            {
                // With offset 2, a top-row node links into inner rows 1 or 2 and any inner column;
                // a left-column node into inner columns 1 or 2 and any inner row.
                l[k] = p < n_cols ? (1 + rng.Next(Reach(n_rows - 2))) * n_cols + 1 + rng.Next(n_cols - 2)
                                  : (1 + rng.Next(n_rows - 2)) * n_cols + 1 + rng.Next(Reach(n_cols - 2));
            }
        }
    }

    // createOutNodes: bottom-row nodes take sources within matrix_node_offset rows, right-column nodes within that many columns.
    void CreateOutNodes()
    {
        for (int p = 0; p < border; p++)
        {
            int[] l = links[outBorder[p]] = new int[num_connections];
            for (int k = 0; k < l.Length; k++)
            {
                // Mirrors CreateInNodes from the far side: sources count back from row n_rows-2 or
                // column n_cols-2.
                l[k] = p < n_cols ? (n_rows - 2 - rng.Next(Reach(n_rows - 2))) * n_cols + 1 + rng.Next(n_cols - 2)
                                  : (1 + rng.Next(n_rows - 2)) * n_cols + n_cols - 2 - rng.Next(Reach(n_cols - 2));
            }
        }
    }

    // createConnectors: inner sources from the node's own quarter or the quarters above or left of it when
    // sectioned, else from anywhere inside.
    void CreateConnectors()
    {
        // midR and midC are the first row and column of the lower and right halves; 10 rows give 8
        // inner rows and midR 5.
        int midR = 1 + (n_rows - 2) / 2, midC = 1 + (n_cols - 2) / 2;
        for (int i = 0; i < I; i++)
        {
            int self = InnerFull(i), r = self / n_cols, c = self % n_cols;
            int r1 = n_rows - 1, c1 = n_cols - 1;
            if (matrix_sectioned_flag == 1)
            {
                // Next's upper bound is exclusive, so an upper-half node draws rows 1..midR-1
                // while a lower-half node keeps all inner rows.
                if (r < midR) { r1 = midR; }
                if (c < midC) { c1 = midC; }
            }
            int[] l = links[self] = new int[num_connections];
            for (int k = 0; k < l.Length; k++)
            {
                do { l[k] = rng.Next(1, r1) * n_cols + rng.Next(1, c1); }
                while (l[k] == self && (r1 - 1) * (c1 - 1) > 1);
            }
        }
    }

    // createBackConnectors: per inner node, the input nodes that target it and its inner sources.
    void CreateBackConnectors()
    {
        var lists = new System.Collections.Generic.List<int>[I];
        // Each list starts with the node's own inner sources; the input nodes aiming at it are
        // added next. Duplicates stay and count twice in the averages.
        for (int i = 0; i < I; i++) { lists[i] = new System.Collections.Generic.List<int>(links[InnerFull(i)]); }
        foreach (int p in inBorder)
        {
            foreach (int t in links[p]) { lists[InnerIndex(t)].Add(p); }
        }
        back = new int[I][];
        for (int i = 0; i < I; i++) { back[i] = lists[i].ToArray(); }
    }

    // Node j of a region reads elements [j*E, (j+1)*E) of buf (null: the key value), clamped to 0..32766.
    void InputRegion(int start, int size, short[] buf, int repeat)
    {
        int E = e_rows * e_cols;
        for (int j = 0; j < size; j++)
        {
            // With repeat above 1, that many elements are picked at random with replacement
            // instead of reading all E.
            int n = repeat > 1 ? repeat : E;
            double sum = 0;
            for (int k = 0; k < n; k++)
            {
                int v = buf == null ? keynum : buf[j * E + (repeat > 1 ? rng.Next(E) : k)];
                sum += Math.Clamp(v, 0, SHORT_RANGE_HALF);
            }
            // The mean maps 0..32766 onto low..high: with low 0 and high 100, a mean of 16383
            // gives 50.
            values[inBorder[start + j]] = low + (int)Math.Round(sum / n * (high - low) / SHORT_RANGE_HALF);
        }
    }

    // Output node = mean of its sources (region 3: repeat_factor_output random picks); regions 1 and 2
    // go to bmp_out_array1(_aff) and audio_out_array, shifted, divided and clamped to the cast range.
    void Outputs(double range, ref ulong visits)
    {
        // Flags 3 and 4 end up at 32766 through the cap below; only flags 1 and 2 limit further.
        int cast = cast_limit_flag == 1 ? 254 : cast_limit_flag == 2 ? 255 : cast_limit_flag == 3 ? 65534 : cast_limit_flag == 4 ? 65535 : SHORT_RANGE_HALF;
        // An input_val_fac of 0 is treated as 1 so the division below is defined.
        int cap = Math.Min(cast, SHORT_RANGE_HALF), fac = input_val_fac == 0 ? 1 : input_val_fac;
        for (int p = 0; p < border; p++)
        {
            int full = outBorder[p], region = Region(p, or1, or2, or3);
            int[] src = links[full];
            bool pick = region == 3 && repeat_factor_output > 1;
            int n = pick ? repeat_factor_output : src.Length;
            double sum = 0, asum = 0;
            for (int k = 0; k < n; k++)
            {
                int s = pick ? src[rng.Next(src.Length)] : src[k];
                sum += values[s];
                // Output sources are inner nodes by construction, so InnerIndex is valid here.
                asum += aff[InnerIndex(s)];
                visits++;
            }
            double mean = sum / n;
            values[full] = (int)Math.Round(mean);
            // With low 0 and range 100, a mean of 50 gives 16383; right_shift 2 with
            // rightleft_flag 1 then gives 4095.
            long x = (long)Math.Round((mean - low) * SHORT_RANGE_HALF / range);
            if (rightleft_flag == 1) { x >>= right_shift; } else if (rightleft_flag == 2) { x <<= right_shift; }
            short o = (short)Math.Clamp(x / fac, 0, cap);
            // Region 1 starts at position 0 and region 2 at or1, so p and p - or1 are indices
            // within each output array; region 3 only updates node values.
            if (region == 1 && output_region1 == 1) { bmp_out1[p] = o; bmp_out1_aff[p] = (short)Math.Round(asum / n); }
            if (region == 2 && output_region2 == 1) { audio_out[p - or1] = o; }
        }
    }

    private void CleanUpManagedResources()
    {
        this.CleanUpUnManagedResources();
    }

    private void CleanUpUnManagedResources()
    {
        // Takes the lock so disposal cannot free arrays while an operation is running.
        lock (sync) { FreeMatrix(); }
    }

    // Following code adheres to the Dispose pattern

    ~cuOpsOutWrapper()
    {
        this.Dispose(false);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.CleanUpManagedResources();
        }
        else
        {
            this.CleanUpUnManagedResources();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        // Both paths already freed the matrix, so the finalizer has nothing left to do.
        GC.SuppressFinalize(this);
    }

}
