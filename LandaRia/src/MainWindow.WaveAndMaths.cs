/*
 * Turns a short sample array into a mono 16-bit PCM WAV image held in a MemoryStream, hands it to
 * a SoundPlayer, and can also keep a byte copy of the samples for a graph view. audio_from_AIEng
 * sizes the output from the elapsed-time fields and passes a new array to init_wave_array_short.
 * It can then layer the input samples on top through map_short_audioarray, and it writes the RIFF
 * header followed by the samples. Most of the other members are static helpers. They scale values
 * between ranges, find extremes and averages, shrink arrays by averaging groups, stretch arrays by
 * repeating elements, and map numbers to colours. Several helpers read static flag fields such as
 * keyboard_on_flag, cast_limit_flag, rgb_distr_sequ_flag and the matrix display flags, so their
 * results depend on that shared state as well as on their arguments.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Drawing.Imaging;
using System.Diagnostics.Eventing;
using System.Windows.Media.Effects;
using System.Windows.Interop;
using System.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Markup;
using Xceed.Wpf.Toolkit;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Rebuilds the sound from scratch on each call and replaces the mStrm, writer, sp and
        /// final_sound_array fields. Output is produced only when the computed sample count exceeds
        /// sound_array.Length; otherwise the call only stops the current player and leaves the new
        /// stream empty. A wave_form_flag of 0 writes the generated wave alone. Any other value may
        /// add sound_array on top of it, depending on waveform_only_flag and spread_rhythm_flag.
        /// </summary>
        private void audio_from_AIEng(short[] sound_array, int wave_form_flag)
        {
            mStrm = new MemoryStream();
            writer = new BinaryWriter(mStrm);
            mStrm.Flush();

            // Halts the previous player before sp is reassigned below, since after that the field
            // no longer refers to it.
            if (sp != null) //stop sounds that are currently played
            {
                sp.Stop();
            }

            // wave形にするヘッダを作成
            int FMT_Chank_Size = 16;  //FMTチャンクのサイズは通常16固定
            // The 8-byte header that every chunk carries (4-byte id plus 4-byte size) is counted
            // twice in riff_chunk_size, once for the fmt chunk and once for the data chunk.
            int chunk_header_size = 8; //chunk id and chunk size, 4 bytes each
            // These locals must stay Int16. BinaryWriter.Write picks its overload by type, so they
            // are written as the 2-byte fields the fmt chunk expects, while the int values are
            // written as 4 bytes.
            Int16 FmtID = 1;     //PCM=1 固定らしい
            Int16 channel_num = 1;   //モノラルは1，ステレオなら2
            Int16 bits_per_sample = 16;
            int riff_id_size = 4;
            // Bytes per sample frame are channels times bytes per sample, e.g. 1 * (16 / 8) = 2
            // when BYTE_SIZE is 8.
            Int16 BlockSize = (Int16)(channel_num * (bits_per_sample / BYTE_SIZE)); // BYTEあたりの割合
            int sampleRate = WebCamCapture.sample_rate_viaAI;
            // max_dur is time_elapsed_total_perc percent of time_elapsed_total, truncated to int;
            // e.g. a total of 2000 and a percentage of 25 give 500.
            int max_dur = (int)(time_elapsed_total / 100 * time_elapsed_total_perc);
            int byte_rate = 1;
            int moved_samplerate = 1;
            int data_chunk_size = 1;
            int riff_chunk_size = 1;
            int data_len = 1;
            int sample_rate_curr_factor = 1;
            int sample_rate = sampleRate;
            int my_sample_rate = sample_rate;
            double mul_ = 1.0;

            //sample rate * n_channels
            byte_rate = my_sample_rate * BlockSize;
            // data_len sets the duration ratio below and, in the wave form branch, can replace the
            // rate handed to the wave helpers.
            data_len = (int)time_elapsed_total;
            moved_samplerate = sampleRate;

            //determine the multiplier based on max time_elapsed_total
            //we want to fill the whole audio array within a desired audio duration, regardless of the time_, sample rate that the matrix algorithm applies
            if (max_dur > 0)
            {
                // mul_ is a whole-number multiplier that stretches the sample count so that
                // data_len fits into max_dur: data_len 1000 with max_dur 300 gives ceil(3.33) = 4.
                // When max_dur is 0 or less, the multiplier stays 1.0.
                mul_ = System.Math.Ceiling(data_len / (double)max_dur);
            }
            // Ceiling yields whole numbers, so this triggers only when the ratio is 0 or negative,
            // e.g. data_len 0. The 0.1 floor then keeps a tenth of the rate (8000 becomes 800)
            // instead of zero samples.
            if (mul_ < 0.1)
            {
                mul_ = 0.1;
            }
            // Output sample count is the base rate times the multiplier: a rate of 8000 with mul_
            // 4 gives 32000 samples.
            moved_samplerate = (int)(moved_samplerate * mul_);
            // The data size is 2 bytes per sample, so 32000 samples give 64000 bytes. The RIFF
            // size is 4 + 8 + 16 + 8 + data = 36 + data, here 64036; it leaves out the 8 bytes of
            // the RIFF id and its size field.
            data_chunk_size = moved_samplerate * BlockSize;
            //size of the final file
            riff_chunk_size = riff_id_size + chunk_header_size + FMT_Chank_Size + chunk_header_size + data_chunk_size;

            // The output must be longer than the input; when it is not, nothing is written or
            // played.
            if (moved_samplerate > sound_array.Length)
            {
                if (wave_form_flag == 0)
                {
                    my_sample_rate = sampleRate;
                    data_chunk_size = moved_samplerate * BlockSize;
                    riff_chunk_size = riff_id_size + chunk_header_size + FMT_Chank_Size + chunk_header_size + data_chunk_size;

                    // In this branch sound_array is never read; only its length decided entry
                    // above.
                    final_sound_array = new short[moved_samplerate];
                    // Here the wave helper receives the same rate that the header declares.
                    init_wave_array_short(final_sound_array, sample_rate, audio_AIout_frequency, channel_num, wave_form_flag);

                    // The header is 44 bytes: 12 for the RIFF part, 24 for the fmt chunk and 8 for
                    // the data chunk header, with the samples following directly. BinaryWriter
                    // writes little-endian, as the RIFF format requires.
                    writer.Write(0x46464952); //RIFF
                    writer.Write(riff_chunk_size);
                    writer.Write(0x45564157); //WAVE 
                    writer.Write(0x20746d66); //fmt
                    //size of the remaining part of the fmt chunk (from here on)
                    writer.Write(FMT_Chank_Size);
                    //format ID; PCM linear quantization = 1
                    writer.Write(FmtID);
                    //output 1 == mono or 2 == stereo
                    writer.Write(channel_num);
                    // The declared rate stays sampleRate whatever mul_ is, so the multiplier
                    // lengthens playback time: 32000 samples at 8000 per second last four seconds.
                    writer.Write(my_sample_rate);
                    // byte_rate is rate times BlockSize, which keeps it consistent with the
                    // declared rate.
                    writer.Write(byte_rate);
                    writer.Write(BlockSize);
                    writer.Write(bits_per_sample);   //Bit数
                    writer.Write(0x61746164); //data
                    writer.Write(data_chunk_size); //data chank size
                    // Each short is written as 2 little-endian bytes, so the payload is exactly
                    // data_chunk_size bytes long.
                    for (int i = 0; i < final_sound_array.Length; i++)
                    {
                        writer.Write(final_sound_array[i]);
                    }
                    // Rewinds the stream so the player reads from the header; after the writes the
                    // position sits at the end.
                    mStrm.Seek(0, System.IO.SeekOrigin.Begin);
                    sp = new System.Media.SoundPlayer(mStrm);
                    // The player is created whether or not AIAudio_on_flag is set, so sp always
                    // refers to the latest sound and the Stop at the start of the next call
                    // reaches it.
                    if (AIAudio_on_flag == true)
                    {
                        sp.Play();
                    }


                    writer.Close();
                }
                else
                {
                    //fill the final array with wave forms!
                    final_sound_array = new short[moved_samplerate];

                    //overwrite
                    if (waveform_only_flag == true)
                    {
                        // When only the wave form is wanted, the helpers get the real sampleRate.
                        // Otherwise they get data_len, so the generated wave and the mapping's
                        // phase step are computed against the elapsed-time value rather than the
                        // header rate.
                        sample_rate = sampleRate;
                    }
                    else
                    {
                        sample_rate = data_len;
                    }

                    // This must run before the mapping, because map_short_audioarray adds onto
                    // whatever this call leaves in the new array.
                    init_wave_array_short(final_sound_array, sample_rate, audio_AIout_frequency, channel_num, wave_form_flag);

                    if (spread_rhythm_flag == 1)
                    {
                        // The repeat count for spreading is floor(output length / input length),
                        // e.g. 32000 / 3000 gives 10. This branch requires a longer output, so the
                        // count is at least 1; in the other spread modes it stays 1.
                        sample_rate_curr_factor = (int)System.Math.Floor((double)final_sound_array.Length / (double)sound_array.Length);
                    }
                    if (waveform_only_flag == false)
                    {
                        map_short_audioarray(sound_array, final_sound_array, sample_rate_curr_factor, spread_rhythm_flag, audio_AIout_frequency, sample_rate);
                    }

                    writer.Write(0x46464952); //RIFF
                    writer.Write(riff_chunk_size);
                    writer.Write(0x45564157); //WAVE 
                    writer.Write(0x20746d66); //fmt
                    //size of the remaining part of the fmt chunk (from here on)
                    writer.Write(FMT_Chank_Size);
                    //format ID; PCM linear quantization = 1
                    writer.Write(FmtID);
                    //output 1 == mono or 2 == stereo
                    writer.Write(channel_num);
                    writer.Write(my_sample_rate);
                    //sample rate * n_channles
                    writer.Write(byte_rate);
                    writer.Write(BlockSize);
                    writer.Write(bits_per_sample);   //Bit数
                    writer.Write(0x61746164); //data
                    writer.Write(data_chunk_size); //data chank size
                    for (int i = 0; i < final_sound_array.Length; i++)
                    {
                        writer.Write(final_sound_array[i]);
                    }
                    mStrm.Seek(0, System.IO.SeekOrigin.Begin);
                    sp = new System.Media.SoundPlayer(mStrm);
                    if (AIAudio_on_flag == true)
                    {
                        sp.Play();
                    }
                    writer.Close();

                    //reduce from short 2 byte to byte 1 byte ranges
                    if (graphwin_on && final_sound_array != null && mod_wave_forms_flag == 1)
                    {
                        if (mod_wave_forms_flag_do == 0)
                        {
                            final_sound_array_byte = new byte[final_sound_array.Length];
                            for (int i = 0; i < final_sound_array_byte.Length; i++)
                            {
                                // Adding 32768 shifts a signed sample into 0..65535, and the shift
                                // keeps its top 8 bits: -32768 gives 0, 0 gives 128 and 32767
                                // gives 255.
                                final_sound_array_byte[i] = (byte)((final_sound_array[i] + 32768) >> 8);
                            }
                            mod_wave_forms_flag_do = 1;
                        }
                    }
                }
            }
        }

        #region maths & arrays
        public static void set_short_audioarray_to_zero(short[] array)
        {
            for(int i=0; i < array.Length; i++)
            {
                array[i] = 0;
            }
        }
        //map the matrix 1D audio to the final wave form using sine as the vehicular wave 
        public static void map_short_audioarray(short[] sarray, short[] tarray, int fraction, int spread_rhythm_flag, float frequency, int sample_rate)
        {
            // Adds sarray into tarray in place and keeps tarray's existing content. phase_step is
            // radians per sample, e.g. frequency 440 at rate 8000 gives about 0.3456. The sine
            // uses the source index j_ and lies within -1..1, so it moves each term by at most one
            // unit before the short cast truncates toward zero. The += result is narrowed back to
            // short, which wraps past the 16-bit range in an unchecked context. Spread modes other
            // than 1 and 2 leave tarray unchanged.
            double two_pi = 2 * Math.PI;
            double phase_step = frequency * two_pi / sample_rate;
            int j_ = 0;
            int i_ = 0;

            // Mode 1 repeats each source sample. Because c starts at 0, the first sample covers
            // fraction+1 targets and each later one covers fraction targets: with fraction 2 the
            // pattern is s0,s0,s0,s1,s1,s2,s2 and so on. Targets after the last source sample are
            // left unchanged.
            if (spread_rhythm_flag == 1)
            {
                int c = 0;
                for (; i_ < tarray.Length; i_++)
                {
                    if (j_ < sarray.Length)
                    {
                        tarray[i_] += (short)((sarray[j_]) + Math.Sin(phase_step * j_));
                    }
                    if (c == fraction)
                    {
                        c = 0;
                        j_++;
                    }
                    c++;
                }
            }
            // Mode 2 walks the source one-to-one in cycles. When the source runs out, that target
            // position gets nothing and j_ restarts and is incremented to 1, so later passes begin
            // at s1. A 3-sample source gives s0,s1,s2,(unchanged),s1,s2,(unchanged),s1, and so on.
            if (spread_rhythm_flag == 2)
            {
                while (i_ < tarray.Length)
                {
                    if (j_ < sarray.Length)
                    {
                        tarray[i_] += (short)((sarray[j_]) + Math.Sin(phase_step * j_));
                    }
                    else
                    {
                        j_ = 0;
                    }
                    i_++;
                    j_++;
                }
            }
        }
        /// <summary>
        /// calcs the total number of bytes that make up all nodes in the matrix
        /// </summary>
        /// <param name="n_rows"></param>
        /// <param name="e_rows"></param>
        /// <param name="node_size"></param>
        /// <param name="short_size"></param>
        /// <returns></returns>
        private uint calc_total_node_matrix(int n_rows, int e_rows, int node_size, int short_size)
        {
            // Sums the byte size of each block in turn: n_rows² float nodes of node_size bytes,
            // n_rows² × org_e_rows² shorts for node waves, border and inner connection lists, and
            // then three int tables. The wave term reads the org_e_rows field.
            int num_connections_local = num_connections;
            uint total_size_of_nodes = 0;

            //nodes that collect floats
            total_size_of_nodes = (uint)(node_size * n_rows * n_rows);
            //nodes that collect short waves
            total_size_of_nodes += (uint)(short_size * n_rows * n_rows * org_e_rows * org_e_rows);

            // Also stores n_rows² in num_matrix_nodes as a side effect of sizing.
            num_matrix_nodes = n_rows * n_rows;
            //connectivity between inner matrix nodes; upper bound of inner connectivity
            num_connections_local = (int)(((float)(n_rows - 2) * (float)(n_rows - 2)) / 100.0f * connectivity);
            // The connection count is connectivity percent of the (n_rows-2)² inner nodes,
            // truncated, and raised to min_num_connections when lower; e.g. n_rows 12 with
            // connectivity 5 gives 100 / 100 * 5 = 5.
            if (num_connections_local < min_num_connections)
            {
                num_connections_local = min_num_connections;
            }
            // The border term is 2 × connections shorts for each of 2 × n_rows positions: with 5
            // connections, n_rows 12 and a short_size of 2 this is 2 * (10 * 24) = 480 bytes.
            total_size_of_nodes += (uint)(short_size * ((2 * num_connections_local) * (n_rows * 2)));
            // The inner term is 2 × connections shorts per inner node: in the same example, 2 * (2
            // * 100 * 5) = 2000 bytes.
            total_size_of_nodes += (uint)(short_size * ((2 * ((n_rows - 2) * (n_rows - 2) * num_connections_local))));
            // The last three terms are tables sized from bmp_array_length, num_innermatrix_nodes
            // and n_rows, counted in INT_BYTES units for the first and 4-byte units for the other
            // two.
            total_size_of_nodes += (uint)(INT_BYTES * bmp_array_length * 4 * 3);
            total_size_of_nodes += (uint)(4 * num_innermatrix_nodes * 3 * 3);
            total_size_of_nodes += (uint)(4 * n_rows * n_rows * 3);

            return total_size_of_nodes;
        }
        /// <summary>
        /// variant of calc_total_node_matrix, used in load_all_matrices to load n_rows and e_rows num_connections bmp_array_length etc.
        /// </summary>
        /// <param name="node_size"></param>
        /// <param name="short_size"></param>
        /// <returns></returns>
        private uint calc_total_node_matrix_loaded(int node_size, int short_size)
        {
            // Follows the layout of calc_total_node_matrix but takes its dimensions from
            // parameterArray. [0]×[1] replaces n_rows², [2]×[3] replaces org_e_rows², and [6] is
            // used directly as the connection count with no min_num_connections floor. Only the
            // border connection term is added, and the last two table terms still use the current
            // n_rows and num_innermatrix_nodes fields, so parameterArray must be filled before the
            // call.
            int num_connections_local = num_connections;
            uint total_size_of_nodes = 0;

            //nodes that collect floats
            total_size_of_nodes = (uint)(node_size * parameterArray[0] * parameterArray[1]);
            //nodes that collect short waves
            total_size_of_nodes += (uint)(short_size * parameterArray[0] * parameterArray[1] * parameterArray[2] * parameterArray[3]);

            // Also sets num_matrix_nodes, here to parameterArray[0] × parameterArray[1].
            num_matrix_nodes = parameterArray[0] * parameterArray[1];
            //connectivity between inner matrix nodes; upper bound of inner connectivity
            num_connections_local = parameterArray[6];
            total_size_of_nodes += (uint)(short_size * ((2 * num_connections_local) * (parameterArray[0] * 2)));
            total_size_of_nodes += (uint)(INT_BYTES * bmp_array_length * 4 * 3);
            total_size_of_nodes += (uint)(4 * num_innermatrix_nodes * 3 * 3);
            total_size_of_nodes += (uint)(4 * n_rows * n_rows * 3);

            return total_size_of_nodes;
        }
        /// <summary>
        /// useful for applying any range to any value
        /// </summary>
        /// <param name="source_range">range</param>
        /// <param name="target_range">range</param>
        /// <param name="val">value</param>
        /// <returns>applied value</returns>
        public static int apply_to_range_int(int source_range, int target_range, int val)
        {
            int ret = 0;
            // The product is formed in int and then floored in double, so negatives round down:
            // with target 255 and source 10, val 5 gives 127, and val -5 gives floor(-127.5) =
            // -128, where plain integer division would give -127.
            ret = (int)(Math.Floor((double)(val * target_range) / (double)source_range));

            return ret;
        }
        public static float apply_to_range_float(float source_range, float target_range, float val)
        {
            float ret = 0;
            // Straight proportional scaling with no offset or clamping; a source_range of 0 gives
            // infinity or NaN rather than an exception, as float division does.
            ret = val * target_range / source_range;

            return ret;
        }
        /// <summary>
        /// use this method only for phase/real positive and imaginary negative values
        /// </summary>
        /// <param name="source_range"></param>
        /// <param name="target_range"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static float apply_to_range_float_negs(float source_range, float target_range, float target_min, float val)
        {
            float ret = 0;
            // Scales the value and then shifts it by target_min: with source 2, target 10 and
            // target_min -5, val 0 gives -5, val 1 gives 0 and val 2 gives 5.
            ret = val * target_range / source_range;
            ret = target_min + ret;

            return ret;
        }
        /// <summary>
        /// use this method only for phase/real positive and imaginary negative values
        /// </summary>
        /// <param name="source_range"></param>
        /// <param name="target_range"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int apply_to_range_int_posneg(int source_range, int target_range, int target_min, int source_val)
        {
            int ret = 0;
            double ret_dbl = 0d;
            double val_dbl = 0;
            double abs_of_val = 0;
            double source_range_extended_dbl = source_range;
            double target_range_dbl = target_range;

            // Returns 0, with target_min not added, when source_range is 0 or less. For a negative
            // input the source range grows by |val|, which keeps the ratio below 1, and the
            // absolute value is taken, so negatives also land above target_min. With source 100,
            // target 50 and target_min 10, val 100 gives 60 and val -100 gives 10 + 25 = 35. The
            // final cast truncates toward zero.
            if(source_range > 0)
            {
                val_dbl = source_val;
                if (val_dbl < 0)
                {
                    abs_of_val = Math.Abs(val_dbl);
                    source_range_extended_dbl = source_range_extended_dbl + abs_of_val;
                    ret_dbl = val_dbl * target_range_dbl / source_range_extended_dbl;
                    ret_dbl = target_min + Math.Abs(ret_dbl);
                }
                else
                {
                    ret_dbl = val_dbl * target_range_dbl / source_range_extended_dbl;
                    ret_dbl = target_min + Math.Abs(ret_dbl);
                }
            }
            ret = (int)ret_dbl;

            return ret;
        }
        public static short apply_to_range_int16(int source_range, int target_range, int val)
        {
            short ret = 0;
            // Works in two stages. It first floors val×target/source to one of target_range steps,
            // then scales that step to SHORT_RANGE_HALF. With source 10, target 4 and val 3, the
            // step is floor(12/10) = 1 and the result is floor(SHORT_RANGE_HALF / 4), so the
            // output is quantised into target_range levels.
            ret = (short)(Math.Floor((Math.Floor((double)(val * target_range) / (double)(source_range))) * SHORT_RANGE_HALF / (double)(target_range)));

            return ret;
        }
        public static int get_remainder(int dividend, int divisor)
        {
            int ret = 0;
            // C# % keeps the dividend's sign, so -7 % 3 is -1, not 2. A divisor of 0 throws
            // DivideByZeroException.
            ret = dividend % divisor;

            return ret;
        }
        public static double Deg2Rad(double deg)
        {
            // deg / (180 / PI) equals deg * PI / 180, so 90 gives PI / 2.
            return deg / (180 / PI);
        }
        public static int gcd(int a, int b)
        {
            // Euclid's method by remainders: the larger value is replaced by larger mod smaller
            // until one of them is 0. For gcd(12, 18), b becomes 6, then a becomes 0, and 6 is
            // returned. gcd(0, b) returns b, and gcd(0, 0) returns 0.
            while (a != 0 && b != 0)
            {
                if (a > b)
                    a %= b;
                else
                    b %= a;
            }
            if (a == 0)
                return b;// or return a+b;
            else
                return a;//since the other is zero.
        }

        /// <summary>
        /// workaround to close a wpf program before it is done 
        /// </summary>
        public void DoEvents()
        {
            // Runs a nested dispatcher loop on the current thread until a Background-priority
            // callback clears Continue. Background ranks below input and render priorities, so
            // pending work at those priorities is processed first, and the window can repaint and
            // respond in the middle of a long method. Passing true lets the frame also end when
            // the dispatcher is asked to shut down.
            DispatcherFrame frame = new DispatcherFrame(true);
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new System.Threading.SendOrPostCallback(delegate (object arg)
            {
                var f = arg as DispatcherFrame;
                f.Continue = false;
            }
            ), frame);
            Dispatcher.PushFrame(frame);
        }
        /// <summary>
        /// pause for milliseconds (not in s, ex: Pause(1000); = 1 sec
        /// needs DoEvents();
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <returns></returns>
        public static DateTime Pause(int milliseconds)
        {
            // Busy-waits by polling DateTime.Now, which keeps the calling thread fully occupied;
            // on the UI thread nothing else runs unless DoEvents is called separately. TimeSpan
            // normalises the value, so 1500 ms becomes 1.5 s. A zero or negative value exits after
            // one check. The loop ends once now passes end, and the method returns the time at
            // exit.
            DateTime now = DateTime.Now; 
            TimeSpan period = new TimeSpan(0, 0, 0, 0, milliseconds);
            DateTime end = now.Add(period);

            while (end >= now)
            {
                now = DateTime.Now;
            }

            return DateTime.Now;
        }
        public static int get_squares_downwards(int num)
        {
            int a = 0;

            // Largest perfect square not above num: 20 gives 16 and 16 gives 16.
            a = (int)Math.Floor(Math.Sqrt(num));
            a = a * a;

            return a;
        }
        public static int get_squares_upwards(int num)
        {
            int a = 0;

            // Smallest perfect square not below num: 20 gives 25.
            a = (int)Math.Ceiling(Math.Sqrt(num));
            a = a * a;

            return a;
        }

        public static void init_byte_array(byte[] ar, int length)
        {
            // Zeroes only the first length entries. A length larger than ar.Length throws
            // IndexOutOfRangeException, and a smaller one leaves the rest untouched.
            for (int i = 0; i < length; i++)
            {
                ar[i] = 0;
            }
        }
        public static int get_min_3(int a, int b, int c)
        {
            int r = 0;

            // Takes the smaller of a and b. c is considered only when the static keyboard_on_flag
            // is 1: (4, 7, 2) gives 2 with the flag at 1 and 4 otherwise.
            if (a < b)
            {
                r = a;
            }
            else
            {
                r = b;
            }
            if (keyboard_on_flag == 1)
            {
                if (r > c)
                {
                    r = c;
                }
            }

            return r;
        }
        /// <summary>
        /// short array maxima and minima
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static void get_min_max_short(ref int min, ref int max, short[] ar)
        {
            // min and max are seeds as well as outputs. max starts at the passed value and only
            // grows, so a seed of 100 with {5} stays 100. min ignores its seed: at the first
            // element it is reset to the running max and then compared with that element. A max
            // seed of 0 with {-5, 3} gives min -5 and max 3. An empty array leaves both unchanged.
            bool first = true;
            int min_l = min;
            int max_l = max;
            for (int i = 0; i < ar.Length; i++)
            {
                if (ar[i] > max_l)
                {
                    max_l = ar[i];
                }
                if (first)
                {
                    min_l = max_l;
                    first = false;
                }
                if (ar[i] < min_l)
                {
                    min_l = ar[i];
                }
            }
            min = min_l;
            max = max_l;
        }
        /// <summary>
        /// byte[] values are mostly of interest, since they are pixel based and the 255 limit will mostly apply to pixel values
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public static void get_min_max_byte(ref int min, ref int max, byte[] ar)
        {
            // Uses the same seeding rules as get_min_max_short, so a max seed above every byte is
            // returned unchanged.
            bool first = true;
            int min_l = min;
            int max_l = max;
            for (int i = 0; i < ar.Length; i++)
            {
                if (ar[i] > max_l)
                {
                    max_l = ar[i];
                }
                if (first)
                {
                    min_l = max_l;
                    first = false;
                }
                if (ar[i] < min_l)
                {
                    min_l = ar[i];
                }
            }

            min = min_l;
            max = max_l;
        }
        public static void get_min_max_int(ref int min, ref int max, int[] ar)
        {
            // Uses the same seeding rules as get_min_max_short.
            bool first = true;
            int min_l = min;
            int max_l = max;
            for (int i = 0; i < ar.Length; i++)
            {
                if (ar[i] > max_l)
                {
                    max_l = ar[i];
                }
                if (first)
                {
                    min_l = max_l;
                    first = false;
                }
                if (ar[i] < min_l)
                {
                    min_l = ar[i];
                }
            }
            min = min_l;
            max = max_l;
        }

        public static int get_average_byte(byte[] ar)
        {
            // Integer mean truncated toward zero: {1, 2} gives 1. An empty array throws
            // DivideByZeroException.
            int sum = 0;
            int ret = 0;

            for (int i = 0; i < ar.Length; i++)
            {
                sum = sum + Math.Abs((int)ar[i]);

            }
            ret = sum / ar.Length;

            return ret;
        }
        public static float byte_to_float(byte val)
        {
            // Maps 0..255 onto 0..1, so 255 gives 1.0.
            return val / 255f;
        }
        public static byte float_to_byte(float val)
        {
            // Truncates rather than rounds: 0.5 gives 127.5, stored as 127.
            return (byte)(val * 255f);
        }
        /// <summary>
        /// casting accomplished by dividing by rgb_range
        /// </summary>
        /// <param name="col_value">value to transform into a color</param>
        /// <returns></returns>
        public static float colour_int_to_float(int col_value)
        {
            int rgb_range = BYTE_RANGE;
            float ret = 0;

            // Divides by BYTE_RANGE. colour_float_to_int multiplies back by the same range but
            // truncates toward zero.
            ret = (float)col_value / (float)rgb_range;

            return ret;
        }
        public static int colour_float_to_int(float col_value)
        {
            int rgb_range = BYTE_RANGE;
            int ret = 0;

            ret = (int)(col_value * rgb_range);

            return ret;
        }
        /// <summary>
        /// casting accomplished by multiplying by rgb_range index of _s
        /// </summary>
        /// <param name="col_value">value to transform into a color</param>
        /// <returns></returns>
        public static int val_to_rgb_range(int col_value)
        {
            int ret = 0;

            // The product with RGB_SHORT_RATIO is truncated toward zero.
            ret = (int)(RGB_SHORT_RATIO * col_value);

            return ret;
        }
        public static int apply_to_range(int target_range, int source_range, int val)
        {
            int ret = 0;

            // Takes target before source, the reverse of apply_to_range_int. Integer arithmetic
            // truncates toward zero, so -5 * 255 / 10 gives -127, and a source_range of 0 throws
            // DivideByZeroException.
            ret = val * target_range / source_range;

            return ret;
        }
        public static void distr_val_to_colspectrum_rgb(int val, ref System.Drawing.Color col_bmp, int source_range, Bitmap bmp)
        {
            int ret = 0;
            int target_range = bmp.Width;
            int pixel_row = 3;//to choose a range far from (0, 0, 0) aa=0, bb=0, cc=0, dd=0 

            // The column is val scaled from source_range onto the bitmap width in integer
            // arithmetic: val 50, source 100 and width 200 give column 100. Results are clamped
            // from above to the last column, and the row is fixed at 3.
            ret = val * target_range / source_range;
            if (ret > bmp.Width - 1)
            {
                ret = bmp.Width - 1;
            }

            // && binds tighter than ||, so this reads as (display 2 and nodes 11) or (display 3
            // and nodes 11). In those modes the bitmap is mirrored, read and mirrored back, so
            // column ret of the flipped image is column Width-1-ret of the original, and bmp ends
            // unchanged. Both paths lock the bits only around the single GetPixel.
            if (matrix_display_flag == 2 && matrix_nodes_display_flag == 11 || matrix_display_flag == 3 && matrix_nodes_display_flag == 11)
            {
                bmp.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
        
                LockBitmap lck_bmp = new LockBitmap(bmp);
                lck_bmp.LockBits();
                col_bmp = lck_bmp.GetPixel(ret, pixel_row);
                lck_bmp.UnlockBits();

                bmp.RotateFlip(System.Drawing.RotateFlipType.RotateNoneFlipX);
            }
            else
            {
                LockBitmap lck_bmp = new LockBitmap(bmp);
                lck_bmp.LockBits();
                col_bmp = lck_bmp.GetPixel(ret, pixel_row);
                lck_bmp.UnlockBits();
            }
        }
        public static void distr_val_to_rgb(int val, ref byte r_val, ref byte g_val, ref byte b_val)
        {
            int ret = 0;
            int rgb_range = BYTE_RANGE * 3;
            int rgb_max = BYTE_RANGE;

            // ret scales val from the range selected by cast_limit_flag (1 to 4) onto
            // 0..3×BYTE_RANGE; any other flag value leaves ret at 0.
            if (cast_limit_flag == 1)
            {
                ret = apply_to_range(rgb_range, cast_limit_flag_1_range, val);
            }
            if (cast_limit_flag == 2)
            {
                ret = apply_to_range(rgb_range, cast_limit_flag_2_range, val);
            }
            if (cast_limit_flag == 3)
            {
                ret = apply_to_range(rgb_range, cast_limit_flag_3_range, val);
            }
            if (cast_limit_flag == 4)
            {
                ret = apply_to_range(rgb_range, cast_limit_flag_4_range, val);
            }

            // Fills the channels one after another, red first, then green, then blue: ret =
            // BYTE_RANGE + 10 gives r = BYTE_RANGE, g = 10 and b = 0. Any rgb_distr_sequ_flag
            // value other than 1 to 3 leaves all three refs untouched.
            if (rgb_distr_sequ_flag == 1)
            {
                if (ret <= rgb_max)
                {
                    r_val = (byte)ret;
                    g_val = 0;
                    b_val = 0;
                }
                else
                {
                    if (ret <= rgb_max * 2)
                    {
                        r_val = (byte)rgb_max;
                        g_val = (byte)(ret - rgb_max);
                        b_val = 0;
                    }
                    else
                    {
                        r_val = (byte)rgb_max;
                        g_val = (byte)rgb_max;
                        b_val = (byte)(ret - rgb_max * 2);
                    }
                }
            }
            // Fills in the order blue, green, red.
            if (rgb_distr_sequ_flag == 2)
            {
                if (ret <= rgb_max)
                {
                    b_val = (byte)ret;
                    g_val = 0;
                    r_val = 0;
                }
                else
                {
                    if (ret <= rgb_max * 2)
                    {
                        b_val = (byte)rgb_max;
                        g_val = (byte)(ret - rgb_max);
                        r_val = 0;
                    }
                    else
                    {
                        b_val = (byte)rgb_max;
                        g_val = (byte)rgb_max;
                        r_val = (byte)(ret - rgb_max * 2);
                    }
                }
            }
            // Fills in the order blue, red, green.
            if (rgb_distr_sequ_flag == 3)
            {
                if (ret <= rgb_max)
                {
                    b_val = (byte)ret;
                    r_val = 0;
                    g_val = 0;
                }
                else
                {
                    if (ret <= rgb_max * 2)
                    {
                        b_val = (byte)rgb_max;
                        r_val = (byte)(ret - rgb_max);
                        g_val = 0;
                    }
                    else
                    {
                        b_val = (byte)rgb_max;
                        r_val = (byte)rgb_max;
                        g_val = (byte)(ret - rgb_max * 2);
                    }
                }
            }
        }

        public static int val_to_rgb_range_extended_int(int source_range, int target_range, int val)
        {
            int ret = 1;
            // Centres the output on target/2: the result is start + val×target/source, clamped to
            // 1..target. With source 100 and target 10, val -20 gives 5 - 2 = 3, val 60 gives 11
            // clamped to 10, and val -60 gives -1 raised to 1. Negative inputs land below the
            // midpoint instead of cancelling positive ones.
            int start = (int)Math.Floor((double)target_range / 2);
            double fraction_ = (double)target_range / (double)source_range;
            ret = (int)(val * fraction_);

            ret = start + ret;
            if (ret < 1)
            {
                ret = 1;
            }
            if (ret > target_range)
            {
                ret = target_range;
            }
            return ret;
        }
        public static UInt32 val_to_rgb_range_extended_UInt32(int source_range, int target_range, UInt32 val)
        {
            UInt32 ret = 1;
            // Because val is unsigned, results never fall below the midpoint: with source 100 and
            // target 10, val 20 gives 5 + 2 = 7. The upper clamp still caps the result at
            // target_range.
            UInt32 start = (UInt32)Math.Floor((double)target_range / 2);
            double fraction_ = (double)target_range / (double)source_range;
            ret = (UInt32)(val * fraction_);

            ret = start + ret;
            if (ret < 1)
            {
                ret = 1;
            }
            if (ret > target_range)
            {
                ret = (UInt32)target_range;
            }
            return ret;
        }
        /// <summary>
        /// sumerizing alg, extended and negative value balanced through val_to_rgb_range_extendend_int
        /// </summary>
        /// <param name="larray"></param>
        /// <param name="rarray"></param>
        /// <param name="fraction"></param>
        public static void reduce_short_array(short[] larray, short[] rarray, int fraction)
        {
            // Averages each run of fraction inputs after moving each value into 1..BYTE_RANGE
            // through val_to_rgb_range_extended_int, so rarray receives values in that range. With
            // fraction 4 and 10 inputs, rarray[0] and rarray[1] come from inputs 0–3 and 4–7, and
            // the last 2 inputs are dropped. Once rarray is full no further writes happen. A
            // fraction of 0 throws DivideByZeroException at the %.
            int i_ = 0;
            int j_ = 0;
            int c = 0;
            int sum_value = 0;

            for (; i_ < larray.Length; i_++)
            {
                //balance it into a range, where the old values are preserved and not overwritten by new highly positive and highly negative values which leveled the old out to 0
                //better nuance the sound!
                sum_value = sum_value + val_to_rgb_range_extended_int(SHORT_RANGE, BYTE_RANGE, larray[i_]);
                c++;
                if (((i_ + 1) % fraction) == 0 && j_ < rarray.Length)
                {
                    if (c > 0)
                    {
                        rarray[j_] = (short)Math.Floor((double)sum_value / (double)c);
                    }
                    sum_value = 0;
                    c = 0;
                    j_++;
                }
            }
        }
        public static void reduce_UInt32_array(UInt32[] larray, UInt32[] rarray, int fraction)
        {
            // Uses the same run averaging as reduce_short_array for UInt32 values; each term is at
            // or above the midpoint, and the sum is kept in UInt32.
            int i_ = 0;
            int j_ = 0;
            int c = 0;
            UInt32 sum_value = 0;

            for (; i_ < larray.Length; i_++)
            {
                //balance it into a range, where the old values are preserved and not overwritten by new highly positive and highly negative values which leveled the old out to 0
                //better nuance the sound!
                sum_value = sum_value + val_to_rgb_range_extended_UInt32(SHORT_RANGE, BYTE_RANGE, larray[i_]);
                c++;
                if (((i_ + 1) % fraction) == 0 && j_ < rarray.Length)
                {
                    if (c > 0)
                    {
                        rarray[j_] = (UInt32)Math.Floor((double)sum_value / (double)c);
                    }
                    sum_value = 0;
                    c = 0;
                    j_++;
                }
            }
        }
        public static void reduce_byte_array(byte[] larray, byte[] rarray, int fraction)
        {
            // Reads larray as consecutive 3-byte groups and averages each of the three positions
            // separately over fraction groups, writing one 3-byte result per run. Fraction 2 over
            // 12 bytes fills rarray[0..2] from groups 0–1 and rarray[3..5] from groups 2–3.
            // Trailing bytes that don't make a full group, and a final incomplete run, are
            // dropped.
            int i1_ = 0;
            int j_ = 0;
            int c = 0;
            int c1 = 0;
            int v1 = 1;
            int v2 = 1;
            int v3 = 1;
            UInt32 m1 = 0;
            UInt32 m2 = 0;
            UInt32 m3 = 0;

            for (; i1_ <= larray.Length - 3;)
            {
                m1 = m1 + larray[i1_];
                m2 = m2 + larray[i1_ + 1];
                m3 = m3 + larray[i1_ + 2];
                i1_ = i1_ + 3;
                c++;
                c1++;
                if (c1 == fraction)
                {
                    if (c > 0)
                    {
                        v1 = (int)m1 / c;
                        if (v1 < 0)
                        {
                            v1 = 0;
                        }
                        v2 = (int)(m2 / c);
                        if (v2 < 0)
                        {
                            v2 = 0;
                        }
                        v3 = (int)(m3 / c);
                        if (v3 < 0)
                        {
                            v3 = 0;
                        }
                        if (j_ <= rarray.Length - 3)
                        {
                            rarray[j_] = (byte)v1;
                            rarray[j_ + 1] = (byte)v2;
                            rarray[j_ + 2] = (byte)v3;
                        }

                        m1 = 0;
                        m2 = 0;
                        m3 = 0;
                    }
                    c = 0;
                    c1 = 0;
                    j_ = j_ + 3;
                }
                // Once j_ reaches the last triple it is pinned there, so further runs overwrite
                // rarray's final three bytes, and those bytes end up with the average of the last
                // complete run.
                if (j_ >= rarray.Length - 3)
                {
                    j_ = rarray.Length - 3;
                }
            }
        }
        /// <summary>
        /// Single-channel form: each run of fraction bytes becomes one output byte. Fraction 3 over
        /// {3,6,9,1,2,3} gives {6, 2}. Because j_ is pinned at the final index, runs beyond
        /// rarray's length keep overwriting its last byte, and a trailing partial run is dropped.
        /// </summary>
        public static void reduce_byte_array_audio(byte[] larray, byte[] rarray, int fraction)
        {
            int i1_ = 0;
            int j_ = 0;
            int c = 0;
            int c1 = 0;
            int v1 = 1;
            UInt32 m1 = 0;

            for (; i1_ < larray.Length;)
            {
                m1 = m1 + larray[i1_];
                i1_ = i1_ + 1;
                c++;
                c1++;
                if (c1 == fraction)
                {
                    if (c > 0)
                    {
                        v1 = (int)m1 / c;
                        if (v1 < 0)
                        {
                            v1 = 0;
                        }
                        if (j_ < rarray.Length)
                        {
                            rarray[j_] = (byte)v1;
                        }

                        m1 = 0;
                    }
                    c = 0;
                    c1 = 0;
                    j_ = j_ + 1;
                }
                if (j_ >= rarray.Length)
                {
                    j_ = rarray.Length - 1;
                }
            }
        }
        /// <summary>
        /// Adds each run average onto rarray instead of replacing it. The added amount is cut to
        /// BYTE_RANGE - rarray[j_], so the sum stops at BYTE_RANGE. With the pinned index, surplus
        /// runs keep adding to the last byte until it reaches BYTE_RANGE.
        /// </summary>
        public static void reduce_byte_array_audio_comb(byte[] larray, byte[] rarray, int fraction)
        {
            int i1_ = 0;
            int j_ = 0;
            int c = 0;
            int c1 = 0;
            int v1 = 1;
            byte v1_1 = 0;
            UInt32 m1 = 0;

            for (; i1_ < larray.Length;)
            {
                m1 = m1 + larray[i1_];
                i1_ = i1_ + 1;
                c++;
                c1++;
                if (c1 == fraction)
                {
                    if (c > 0)
                    {
                        v1 = (int)m1 / c;
                        if (v1 < 0)
                        {
                            v1 = 0;
                        }
                        if (j_ < rarray.Length)
                        {
                            v1_1 = (byte)v1;
                            if (rarray[j_] + v1_1 > BYTE_RANGE)
                            {
                                v1_1 = (byte)(BYTE_RANGE - rarray[j_]);
                            }

                            rarray[j_] += v1_1;
                        }

                        m1 = 0;
                    }
                    c = 0;
                    c1 = 0;
                    j_ = j_ + 1;
                }
                if (j_ >= rarray.Length)
                {
                    j_ = rarray.Length - 1;
                }
            }
        }
        /// <summary>
        /// Stretches by repetition with the same counter as spread mode 1 of map_short_audioarray.
        /// The first source byte fills fraction+1 slots and each later byte fills fraction slots:
        /// fraction 2 with {a, b} into 6 slots gives a,a,a,b,b and leaves the last slot unchanged.
        /// </summary>
        public static void enlarge_byte_arrays(byte[] sarray, byte[] larray, int fraction)
        {
            int i1_ = 0;
            int j_ = 0;
            int c = 0;

            for (; i1_ < larray.Length; i1_++)
            {
                if (j_ < sarray.Length)
                {
                    larray[i1_] = sarray[j_];
                }

                if (c == fraction)
                {
                    c = 0;
                    j_ = j_ + 1;
                }
                c++;

            }
        }
        /// <summary>
        /// Uses the same stretching, but each byte is added on top of the existing one. The added
        /// amount is capped so the sum stops at BYTE_RANGE.
        /// </summary>
        public static void enlarge_byte_arrays_comb(byte[] sarray, byte[] larray, int fraction)
        {
            int i1_ = 0;
            int j_ = 0;
            int c = 0;
            byte v1 = 0;

            for (; i1_ < larray.Length; i1_++)
            {
                if (j_ < sarray.Length)
                {
                    v1 = sarray[j_];
                    if (larray[i1_] + v1 > BYTE_RANGE)
                    {
                        v1 = (byte)(BYTE_RANGE - larray[i1_]);
                    }
                    larray[i1_] += v1;
                }

                if (c == fraction)
                {
                    c = 0;
                    j_ = j_ + 1;
                }
                c++;

            }
        }
        /// <summary>
        /// Uses the same stretching. Each int is first scaled from SHORT_RANGE_HALF onto BYTE_RANGE
        /// by apply_to_range_int, which floors, and then cast to byte.
        /// </summary>
        public static void enlarge_int_byte_array(int[] sarray, byte[] larray, int fraction)
        {
            int i1_ = 0;
            int j_ = 0;
            int c = 0;

            for (; i1_ < larray.Length; i1_++)
            {
                if (j_ < sarray.Length)
                {
                    larray[i1_] = (byte)apply_to_range_int(SHORT_RANGE_HALF, BYTE_RANGE, sarray[j_]);
                }

                if (c == fraction)
                {
                    c = 0;
                    j_ = j_ + 1;
                }
                c++;

            }
        }
        public static int copy_short_array(short[] oarray, short[] carray)
        {
            int ret = 0;
            // Copies only when carray is at least as long as oarray. It returns the count copied,
            // which is oarray.Length, or 0 when carray is shorter, in which case nothing is
            // copied. Elements of carray beyond oarray.Length keep their old values.
            if (oarray.Length <= carray.Length)
            {
                for (int i = 0; i < oarray.Length; i++)
                {
                    if (i < oarray.Length)
                    {
                        carray[i] = oarray[i];
                        ret++;
                    }
                    else
                    {
                        carray[i] = 0;
                    }
                }
            }

            return ret;
        }
        public static int copy_UInt32_array(UInt32[] oarray, UInt32[] carray)
        {
            int ret = 0;
            // Follows the same length rule and return value as copy_short_array.
            if (oarray.Length <= carray.Length)
            {
                for (int i = 0; i < oarray.Length; i++)
                {
                    if (i < oarray.Length)
                    {
                        carray[i] = oarray[i];
                        ret++;
                    }
                    else
                    {
                        carray[i] = 0;
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// returns the sum of all nodes in a general tree structure of i_ aryness and i_ edges
        /// </summary>
        /// <param name="aryness">branches per subnode, multiplies</param>
        /// <param name="edge">downward</param>
        /// <returns></returns>
        public static decimal get_num_tree_nodes(int aryness, int edge)
        {
            decimal ret;
            ret = 0;

            try
            {
                // Geometric series: a tree with edge+1 levels holds (a^(edge+1) - 1) / (a - 1)
                // nodes, e.g. aryness 2 and edge 3 give 15. Aryness 1 is handled separately as
                // edge+1. The value is computed in double and converted to decimal; a result
                // beyond decimal range makes that conversion throw OverflowException, which the
                // catch turns into 0.
                ret = aryness == 1 ? edge + 1 : (decimal)((Math.Pow(aryness, edge + 1) - 1) / (aryness - 1));
            }
            catch
            {
                ret = 0;
            }

            return ret;
        }

        /// <summary>
        /// does it convert to pixels
        /// </summary>
        private void get_screen_dimensions()
        {
            // Converts the primary screen size from WPF device-independent units to physical
            // pixels, using the x and y scale factors of the main window's TransformToDevice: 1280
            // units at 150% scaling become 1920 pixels. The main window must already be connected
            // to a presentation source, because FromVisual returns null before then.
            Window win_ = System.Windows.Application.Current.MainWindow;
            PresentationSource source_ = PresentationSource.FromVisual(win_);
            System.Windows.Media.Matrix m_ = source_.CompositionTarget.TransformToDevice;
            double dpix_ = m_.M11;
            double dpiy_ = m_.M22;

            screen_width = System.Windows.SystemParameters.PrimaryScreenWidth * dpix_;
            screen_height = System.Windows.SystemParameters.PrimaryScreenHeight * dpiy_;
        }
        #endregion
    }
}
