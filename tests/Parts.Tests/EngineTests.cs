/*
 * Tests the node-matrix engine wrapper from the outside. Configure pushes the size, region and
 * range settings through the get_ setters and then builds the matrix. Cycle feeds constant video
 * and audio samples and runs the input operation, then the inner/output operation. Outputs reads
 * both output regions back as one array. The same constants are used everywhere, so engines
 * configured alike can be compared value by value. Results are read back through the error flag: 1
 * after a good create, 114 for bad sizes, 1008 when there is no matrix.
 */
using System.IO;
using System.Linq;

// The AI engine (cuOpsOutWrapper) driven as MainWindow does: get_aiEngine_settings, create, the run loop.
public class EngineTests
{
    const int R = 8, E = 2, CONN = 3, DEPTH = 3;
    /// <summary>
    /// INNER counts the non-border cells: with R = 8 it is 6 × 6 = 36, the index range used for the
    /// NodeMatrix copy arrays below.
    /// </summary>
    const int IR1 = 4, IR2 = 3, OR1 = 4, OR2 = 3, INNER = (R - 2) * (R - 2);

    /// <summary>
    /// Passing e re-sends every setting to an existing engine, which the reset and file tests need
    /// so that a rebuild gets identical dimensions; create_node_matrix_dll comes last, after all
    /// the settings it depends on.
    /// </summary>
    static cuOpsOutWrapper Configure(int conn = CONN, cuOpsOutWrapper e = null)
    {
        e ??= new cuOpsOutWrapper();
        e.get_input_region1(1); e.get_input_region2(1); e.get_output_region1(1); e.get_output_region2(1);
        e.get_bmp_array1_size(OR1); e.get_bmp_array1_size_aff(OR1);
        e.get_audio_in_array_size(IR2); e.get_audio_out_array_size(OR2);
        e.get_input_region1_size(IR1); e.get_input_region2_size(IR2); e.get_input_region3_size(0);
        e.get_output_region1_size(OR1); e.get_output_region2_size(OR2); e.get_output_region3_size(1);
        // One region code per cell, R * R = 64, read back as r * R + c in
        // RegionCodes_FollowEnabledRegions.
        e.get_bmp_out_regionnode_array_length(R * R);
        e.get_bmp_array_size(IR1);
        // The flag is preset to 1 so that any other value read afterwards comes from the create.
        e.get_error_flag(1);
        e.get_n_rows(R); e.get_n_cols(R); e.get_e_rows(E); e.get_e_cols(E);
        e.get_num_connections(conn); e.get_matrix_node_offset(2); e.get_conn_depth(DEPTH);
        // low is 1, which is the value every node of a freshly built matrix holds in the last file
        // test.
        e.get_low(1); e.get_high(32767); e.get_stop_flag(0);
        e.create_node_matrix_dll(R, R, E, E, conn, DEPTH);
        return e;
    }

    // Reset as MainWindow.StartResetSave sends it: matrix sections on (the program's default), create,
    // count zeroed.
    static cuOpsOutWrapper Reset(cuOpsOutWrapper e)
    {
        // Set before Configure so that the create inside it sees the flag.
        e.get_matrix_sectioned_flag(1);
        Configure(e: e);
        e.get_num_cycles_count(0);
        return e;
    }

    // One run-loop cycle: video and audio inputs, input op, inner/output op.
    static void Cycle(cuOpsOutWrapper e, short video, short audio)
    {
        // Each input spans size × E × E samples: 4 × 2 × 2 = 16 video and 3 × 2 × 2 = 12 audio,
        // all set to one value.
        for (int i = 0; i < IR1 * E * E; i++) e.receive_bmp_in_array(i, video);
        for (int i = 0; i < IR2 * E * E; i++) e.receive_audio_in_array(i, audio);
        e.MatrixOps_input_dll();
        e.MatrixOps_inner_output_dll();
    }

    /// <summary>
    /// Seven values: the first OR1 = 4 come from output region 1, the other 3 from the audio
    /// outputs, so Take(OR1) keeps only the video part.
    /// </summary>
    static int[] Outputs(cuOpsOutWrapper e) =>
        Enumerable.Range(0, OR1).Select(i => (int)e.retrieve_from_bmp_out_array1((uint)i))
        .Concat(Enumerable.Range(0, OR2).Select(i => (int)e.retrieve_from_audio_out_array(i))).ToArray();

    [Fact]
    public void RunJob_OutputsFollowTheInputs()
    {
        var e = Configure();
        Assert.Equal(1, e.retrieve_error_flag());
        Assert.Equal(1, e.retrieve_matrix_defined());
        Assert.Equal(1, e.retrieve_cycle_ok_flag());
        Assert.Equal((uint)OR1, e.retrieve_output_region1_size());

        // One quiet, four loud and four quiet cycles make the 9 that retrieve_num_cycles_count
        // must report.
        Cycle(e, 0, 0);
        int[] quiet = Outputs(e);
        for (int c = 0; c < 4; c++) Cycle(e, 32766, 20000);
        int[] loud = Outputs(e);
        for (int c = 0; c < 4; c++) Cycle(e, 0, 0);
        int[] quietAgain = Outputs(e);

        Assert.Equal(1, e.retrieve_error_flag());
        Assert.True(loud.Sum() > quiet.Sum() && loud.Sum() > quietAgain.Sum());
        Assert.True(loud.All(v => v >= 0 && v <= 32766));
        Assert.Equal(9u, e.retrieve_num_cycles_count());
        Assert.True(e.retrieve_tree_node_count() > 0);
        // At least one inner node must have risen above low (1), so the inputs reached the matrix.
        Assert.Contains(Enumerable.Range(0, INNER), i => e.retrieve_NodeMatrix_copy_array(i) > 1);
        Assert.Equal(1, e.retrieve_stopped_flag());
        // Raising the stop flag must clear cycle_ok, the check the run loop stops on.
        e.get_stop_flag(1);
        Assert.Equal(0, e.retrieve_cycle_ok_flag());
        e.Dispose();

        // After Reset, with video only, two different frames give two different pictures.
        var dark = Reset(Configure()); var bright = Reset(Configure());
        // Input region 2 is switched off, so only the video frames (0 or 32766) separate the two
        // engines.
        dark.get_input_region2(0); bright.get_input_region2(0);
        for (int c = 0; c < 4; c++) { Cycle(dark, 0, 0); Cycle(bright, 32766, 0); }
        Assert.NotEqual(Outputs(dark).Take(OR1), Outputs(bright).Take(OR1));
    }

    [Fact]
    public void Errors_BadSizes114_NoMatrix1008()
    {
        // With zero connections the create reports 114 and defines no matrix.
        var e = Configure(conn: 0);
        Assert.Equal(114, e.retrieve_error_flag());
        Assert.Equal(0, e.retrieve_matrix_defined());
        // The flag is reset to 1 before each operation, so each 1008 comes from that call alone.
        e.get_error_flag(1);
        e.MatrixOps_input_dll();
        Assert.Equal(1008, e.retrieve_error_flag());
        e.get_error_flag(1);
        e.MatrixOps_inner_output_dll();
        Assert.Equal(1008, e.retrieve_error_flag());

        var f = Configure();
        // Freeing also clears matrix_defined, so the operation afterwards fails as if no matrix
        // had been built.
        f.free_node_matrix_dll(R, R, E);
        Assert.Equal(0, f.retrieve_matrix_defined());
        f.MatrixOps_inner_output_dll();
        Assert.Equal(1008, f.retrieve_error_flag());
    }

    [Fact]
    public void OutputRules_ShiftCastLimitAndNodeTypes()
    {
        // Same configuration gives the same matrix, so three engines differ only in the output rules.
        var plain = Configure(); var shifted = Configure(); var capped = Configure();
        // A right shift of 2 must divide every output by 4, for example 1000 becomes 250.
        shifted.get_rightleft_flag(1); shifted.get_right_shift(2);
        // The cast limit caps outputs at 254; the assertion that p.Max() > 254 ensures the cap
        // actually bites.
        capped.get_cast_limit_flag(1);
        // node_number 5 must mark exactly 5 inner nodes as type 2 and 5 as type 1, with every
        // type-2 affinity at or above every type-1 affinity.
        capped.get_node_type_flag(1); capped.get_node_number(5);
        foreach (var e in new[] { plain, shifted, capped }) { Cycle(e, 32766, 32766); Cycle(e, 32766, 32766); }

        int[] p = Outputs(plain), s = Outputs(shifted), c = Outputs(capped);
        Assert.True(p.Max() > 254);
        Assert.Equal(p.Select(v => v >> 2), s);
        Assert.Equal(p.Select(v => System.Math.Min(v, 254)), c);

        short[] types = Enumerable.Range(0, INNER).Select(capped.retrieve_NodeMatrix_copy_array_type).ToArray();
        uint[] aff = Enumerable.Range(0, INNER).Select(capped.retrieve_NodeMatrix_copy_array_aff).ToArray();
        Assert.Equal(5, types.Count(t => t == 2));
        Assert.Equal(5, types.Count(t => t == 1));
        Assert.True(aff.Max() - aff.Min() > 16383);   // affinities spread over the range
        Assert.True(Enumerable.Range(0, INNER).Where(i => types[i] == 2).Min(i => aff[i])
            >= Enumerable.Range(0, INNER).Where(i => types[i] == 1).Max(i => aff[i]));
    }

    [Fact]
    public void RegionCodes_FollowEnabledRegions()
    {
        var e = Configure();
        e.get_input_region2(0);
        e.get_noderegions_NodeMatrix_dll();
        // Row 0 is the input border and row R - 1 the output border; the output regions take
        // columns 0–3, 4–6 and 7 (4 + 3 + 1 = 8 = R).
        short Code(int r, int c) => e.retrieve_from_bmp_out_regionnode_array((uint)(r * R + c));

        Assert.Equal(1, Code(0, 0));                 // input border position 0: region 1
        Assert.Equal(7, Code(0, IR1));               // region 2, switched off
        Assert.Equal(4, Code(R - 1, 0));             // output region 1
        Assert.Equal(5, Code(R - 1, OR1));           // output region 2
        Assert.Equal(6, Code(R - 1, R - 1));         // output region 3 (size 1)
        Assert.Equal(7, Code(1, R - 1));             // output border past region 3
        var inner = Enumerable.Range(1, R - 2).SelectMany(r => Enumerable.Range(1, R - 2).Select(c => (int)Code(r, c))).ToArray();
        // Inner cells may carry only 0, 8, 9 or 10, and both the 8 and the 9 kinds must appear,
        // with 10 counting toward either.
        Assert.All(inner, v => Assert.Contains(v, new[] { 0, 8, 9, 10 }));
        Assert.Contains(inner, v => v == 8 || v == 10);
        Assert.Contains(inner, v => v == 9 || v == 10);
    }

    /// <summary>
    /// Hands a string over one character at a time with its index, the form the filename and header
    /// setters take.
    /// </summary>
    static void Send(string s, System.Action<char, int> put) { for (int i = 0; i < s.Length; i++) put(s[i], i); }

    [Fact]
    public void EngineFile_WriteThenReadRestoresMatrix()
    {
        // A unique temp name keeps concurrent runs from sharing the file.
        string path = Path.Combine(Path.GetTempPath(), "engine_test_" + System.Guid.NewGuid() + ".osai");
        var e = Configure();
        for (int c = 0; c < 3; c++) Cycle(e, 30000, 1000);
        Send(path, e.get_aifilename); Send("AIENGINE", e.get_aifileheader);
        e.write_aiengine_dll();
        Assert.Equal(1, e.retrieve_ferror_flag());

        var r = new cuOpsOutWrapper();
        Send(path, r.get_aifilename); Send("OTHER", r.get_aifileheader);
        r.read_aiengine_dll();
        // A file whose header differs from the one set must be refused (ferror 0); the same engine
        // then reads it once the header matches.
        Assert.Equal(0, r.retrieve_ferror_flag());
        Send("AIENGINE", r.get_aifileheader);
        r.read_aiengine_dll();
        Assert.Equal(1, r.retrieve_ferror_flag());
        // The parameter order is rows, columns, E rows, E cols, low, high, connections, depth,
        // node offset, the three input sizes and the three output sizes, then a final 3.
        Assert.Equal(new[] { R, R, E, E, 1, 32767, CONN, DEPTH, 2, IR1, IR2, 0, OR1, OR2, 1, 3 },
            Enumerable.Range(0, 16).Select(r.retrieve_from_parameter_array));

        // The creates with these dimensions before the first run (Load, then Start) take the read
        // matrix: it continues as the written one, unlike a freshly built matrix.
        Configure(e: r);
        // Called twice, mirroring Load then Start; both creates must keep the read matrix and its
        // cycle count of 3.
        Configure(e: r);
        var fresh = Configure();
        Assert.Equal(3u, r.retrieve_num_cycles_count());
        // After one silent cycle, the restored engine must match the writer exactly and differ
        // from a freshly built engine.
        foreach (var x in new[] { e, r, fresh }) Cycle(x, 0, 0);
        uint[] Copy(cuOpsOutWrapper x) => Enumerable.Range(0, INNER).Select(x.retrieve_NodeMatrix_copy_array).ToArray();
        Assert.Equal(Outputs(e), Outputs(r));
        Assert.Equal(Copy(e), Copy(r));
        Assert.NotEqual(Copy(e), Copy(fresh));

        // Load then Reset, and Load, Start (video and audio off: no input op), Stop, Reset: the next
        // Start builds a fresh matrix, every node at low and the count at 0.
        foreach (bool ran in new[] { false, true })
        {
            var l = new cuOpsOutWrapper();
            Send(path, l.get_aifilename); Send("AIENGINE", l.get_aifileheader);
            l.read_aiengine_dll();
            // The count is forced to 3 so the assertion after Reset shows that it was zeroed.
            Configure(e: l); l.get_num_cycles_count(3);
            if (ran) { Configure(e: l); l.MatrixOps_inner_output_dll(); }
            Reset(l);
            Configure(e: l);
            Assert.Equal(0u, l.retrieve_num_cycles_count());
            // With no inputs fed, every inner node must still hold low (1), so the loaded matrix
            // was discarded.
            l.MatrixOps_inner_output_dll();
            Assert.All(Copy(l), v => Assert.Equal(1u, v));
        }
        File.Delete(path);

        // This engine was never configured, so it has no matrix and no header, and writing it must
        // report 0.
        var none = new cuOpsOutWrapper();
        Send(path, none.get_aifilename);
        none.write_aiengine_dll();
        Assert.Equal(0, none.retrieve_ferror_flag());
    }
}
