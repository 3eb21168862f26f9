/*
 * Opens a webcam through AForge's DirectShow wrapper and turns each frame into a display image in
 * MainWindow's shared picture box. Start lists the video input devices and compares their names
 * with the list MainWindow keeps. It may show a selection window, then opens the chosen device and
 * subscribes video_NewFrame. Each frame is either cloned straight into the picture box (bypass
 * mode) or resized into bitmap1 and handed to process_bitmap on the WPF dispatcher thread.
 * process_bitmap copies the pixels into MainWindow.bmp_in_array1, then draws one of several
 * node-matrix views onto bitmap2 according to MainWindow's static display flags. Stop saves the
 * current device selection to a file and stops the device; most state here is static and shared
 * with MainWindow.
 */
using AForge.Video;
using AForge.Video.DirectShow;

using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Forms;

namespace LandaRia
{
    /// <summary>
    /// The ToolboxBitmap attribute takes the control's toolbox icon from the embedded CAMERA.ICO
    /// resource. The Designer attribute names its designer type by a string, so that type is
    /// resolved by name only when a design surface loads the control.
    /// </summary>
    [ToolboxBitmap(typeof(WebCamCapture), "CAMERA.ICO")]
    [System.ComponentModel.Designer("Sytem.Windows.Forms.Design.ParentControlDesigner,System.Design", typeof(System.ComponentModel.Design.IDesigner))]//This is to give the Designer a visual user control.
    public class WebCamCapture : System.Windows.Forms.UserControl
    {        
        //constants are all specified in vfw.h and I just included ones I thought I'd need.

        [DllImport("avicap32.dll", EntryPoint = "capGetDriverDescriptionA")]
        protected static extern bool capGetDriverDescriptionA(short wDriverIndex, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszName, int cbName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpszVer, int cbVer);

        /// <summary>
        /// Window handles are declared as 32-bit int throughout these imports, so a handle returned
        /// by capCreateCaptureWindowA is passed back into SendMessage unchanged, together with one
        /// of the WM_CAP_* codes below.
        /// </summary>
        [DllImport("user32", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// Creates an avicap32 capture window as a child of hwndParent at the given position and
        /// size, and returns its handle, or zero if the window could not be created.
        /// </summary>
        [DllImport("avicap32.dll", EntryPoint = "capCreateCaptureWindowA")]
        public static extern int capCreateCaptureWindowA(string lpszWindowName, int dwStyle, int X, int Y, int nWidth, int nHeight, int hwndParent, int nID);

        /// <summary>
        /// OpenClipboard, EmptyClipboard and CloseClipboard are meant to be called in that order;
        /// the clipboard stays held by the opening window until CloseClipboard runs.
        /// </summary>
        [DllImport("user32", EntryPoint = "OpenClipboard")]
        public static extern int OpenClipboard(int hWnd);

        [DllImport("user32", EntryPoint = "EmptyClipboard")]
        public static extern int EmptyClipboard();

        [DllImport("user32", EntryPoint = "CloseClipboard")]
        public static extern int CloseClipboard();

        /// Declare the event subscriber's default return type (this delegate is responsible for the ImageCaptured event handling)     
        /// <param name="source"></param>
        /// <param name="e"></param>
        public delegate void WebCamEventHandler(Object source, WebcamEventArgs e);

        /// <summary>
        /// Raised by process_bitmap after drawing a frame in display modes 2, 3, 9 and 7, with
        /// frameArgs carrying a fresh thumbnail of bitmap2. The call has no null check and sits
        /// inside process_bitmap's try block, so a handler should be attached before frames arrive.
        /// </summary>
        public event WebCamEventHandler ImageCaptured;
        /// <summary>
        /// Instance list of DirectShow video input devices, rebuilt by Start each time it runs. Its
        /// index order is the order used for MainWindow.videoDevices_list and for
        /// webcam_select_index.
        /// </summary>
        public FilterInfoCollection videoDevices;
        /// <summary>
        /// Static, so every WebCamCapture instance shares one running device. Start replaces it,
        /// Stop calls Stop on it, and CloseVideoSource sets it back to null.
        /// </summary>
        public static VideoCaptureDevice videoSource;
        /// <summary>
        /// Designer container created in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private int mCapHwnd;
        private ulong m_FrameNumber;

        /// <summary>
        /// Handler in the ImageCaptured signature that copies the event's image into the main
        /// window's static picture box. The image the box showed before is not disposed here.
        /// </summary>
        void WebCamCapture_ImageCaptured(Object source, WebcamEventArgs e)
        {
            LandaRia.MainWindow.pictureBox1.Image = e.WebCamImage;
        }

        // constructor
        public WebCamCapture()
        {
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WebCamCapture";
            this.Load += new System.EventHandler(this.WebCamCapture_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The finalizer runs on the finalizer thread and calls Stop. Stop catches its own
        /// exceptions, so the finalizer does not throw. If webcam_started_flag is still set, Stop
        /// also rewrites the webcam selection file from here.
        /// </summary>
        ~WebCamCapture()
        {
            //trap and ignore all errors but do process them     
            Stop();
        }

        /// <summary>
        /// Per-instance interval in milliseconds, backed by m_TimeToCapture_milliseconds, with a
        /// default of 100.
        /// </summary>
        public int TimeToCapture_milliseconds
        {
            get { return m_TimeToCapture_milliseconds; }
            set { m_TimeToCapture_milliseconds = value; }
        }

        /// <summary>
        /// Backed by the static m_Height, so setting it on one instance changes the value seen by
        /// every instance.
        /// </summary>
        public int CaptureHeight
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        /// <summary>
        /// Backed by the static m_Width; like CaptureHeight, it is shared by every instance.
        /// </summary>
        public int CaptureWidth
        {
            get { return m_Width; }
            set { m_Width = value; }
        }


        #region "Local Constants and variables"

        /// <summary>
        /// Window-message base value. The capture message codes below are written as absolute
        /// numbers above it; for example, WM_CAP_CONNECT is 1034, which is WM_USER + 10.
        /// </summary>
        public const int WM_USER = 1024;
        public const int WM_CAP_CONNECT = 1034;
        public const int WM_CAP_DISCONNECT = 1035;
        public const int WM_CAP_GET_FRAME = 1084;
        public const int WM_CAP_COPY = 1054;
        /// <summary>
        /// WM_CAP_START equals WM_USER itself, the start of the range the other WM_CAP_* codes are
        /// counted from.
        /// </summary>
        public const int WM_CAP_START = WM_USER;
        public const int WM_CAP_DLG_VIDEOFORMAT = 1065;
        public const int WM_CAP_DLG_VIDEOSOURCE = 1066;
        public const int WM_CAP_DLG_VIDEODISPLAY = 1067;
        public const int WM_CAP_GET_VIDEOFORMAT = 1068;
        public const int WM_CAP_SET_VIDEOFORMAT = 1069;
        public const int WM_CAP_DLG_VIDEOCOMPRESSION = 1070;
        public const int WM_CAP_SET_PREVIEW = 1074;
        /// <summary>
        /// Same double value as Math.PI.
        /// </summary>
        private const double PI = 3.141592653589793;

        /// <summary>
        /// Instance backing field for TimeToCapture_milliseconds.
        /// </summary>
        private int m_TimeToCapture_milliseconds = 100;

        static int gc_counter = 0;
        static int gc_counter_max = 40;

        /// <summary>
        /// Static initializers copy MainWindow.VI_WIDTH and VI_HEIGHT once, when the type is first
        /// initialized. CaptureWidth and CaptureHeight change only these copies, never the
        /// MainWindow values.
        /// </summary>
        static int m_Width = LandaRia.MainWindow.VI_WIDTH;
        static int m_Height = LandaRia.MainWindow.VI_HEIGHT;

        /// <summary>
        /// bitmap1 is replaced with a new resized frame by video_NewFrame on every frame. bitmap2
        /// is the canvas that graphBmp draws node cells on, and its thumbnails go out through
        /// ImageCaptured.
        /// </summary>
        static Bitmap bitmap1 = new Bitmap(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
        static Bitmap bitmap2 = new Bitmap(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
        static Bitmap bitmap3 = new Bitmap(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
        static Bitmap bitmap4 = new Bitmap(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
       
        /// <summary>
        /// Shared buffers. bmp_in_tmp holds one 24-bit frame at 3 bytes per pixel; a 4 by 2 frame,
        /// for example, would need 24 bytes.
        /// </summary>
        public static byte[] byte_array2 = new byte[LandaRia.MainWindow.INT_BYTES];
        public static byte[] byte_array3 = new byte[LandaRia.MainWindow.INT_BYTES];
        public static byte[] bmp_in_tmp = new byte[MainWindow.VI_WIDTH * MainWindow.VI_HEIGHT * 3];

        public static  byte[] byte_array4;
        public static  short[] bmp_out_array_copy_short;

        private long curMem;
        private long prevMem;

        public  int bmp_px_count;
        /// <summary>
        /// Alpha written into bmpBrush before each cell is filled: 254 in the gridded layouts of
        /// modes 2 and 3, 255 in the other layouts.
        /// </summary>
        public byte alpha;
        public  int webcam_width;
        public int webcam_height;
        public static string zzz = "";
        /// <summary>
        /// One args object is reused for every ImageCaptured call. Each frame replaces its
        /// WebCamImage with a new thumbnail, and the previous thumbnail is not disposed here.
        /// </summary>
        private WebcamEventArgs frameArgs = new WebcamEventArgs();
        /// <summary>
        /// One brush reused for every filled rectangle. process_bitmap sets it to dark gray at the
        /// start of each frame, then changes its colour per cell.
        /// </summary>
        SolidBrush bmpBrush = new SolidBrush(System.Drawing.Color.Red);
        /// <summary>
        /// Static Graphics bound to bitmap2. It is created lazily on the first process_bitmap call
        /// and reused for every later frame.
        /// </summary>
        static System.Drawing.Graphics graphBmp;
        private string dll_msg = "";

        /// <summary>
        /// Amplitude, frequency, sample-rate and size settings kept as public statics. Of these,
        /// the code here reads only _size, in normal_to_s16.
        /// </summary>
        public static int MAXAMPLITUDE_8 = 127;
        public static int MAXAMPLITUDE_16 = 32767;

        public static int MINAMPLITUDE_8 = 0;
        public static int MINAMPLITUDE_16 = -32760;

        public static double MAXFREQUENCY = 15000;
        public static double MINFREQUENCY = 0;

        public static int sample_rate_org = 44100;
        /// <summary>
        /// Static field initializers run in textual order, so sample_rate_org must stay above the
        /// two fields copied from it; otherwise they would be initialized from its default of 0.
        /// </summary>
        public static int sample_rate = sample_rate_org;
        public static int sample_rate_viaAI = sample_rate_org;

        public static double frequency = 1000;

        public static int amplitude = 980;
        /// <summary>
        /// Depends on amplitude being declared above it; with the lines swapped, amplitude_org
        /// would take the default 0 instead of 980.
        /// </summary>
        public static int amplitude_org = amplitude;
        public static int _size_org = 16384;
        
        /// <summary>
        /// Copies _size_org, so it starts at 16384. The same declaration-order rule as for the
        /// sample rates applies.
        /// </summary>
        public static int _size = _size_org;
        public static int _size_viaAI = 100;

        //use for audio_SampleRequested
        public static int amp_tmp = 0;

        public static int audio_ok_flag = 0;
        public static int audio_ok_flagviaAI = 0;

        public static int arraybyte=0;

        private static int count_limit_low = 250;
        /// <summary>
        /// Starts equal to count_limit_low, 250, which must stay declared above it.
        /// </summary>
        private static int count_limit = count_limit_low;
       
        #endregion

        /// <summary>
        /// Empty handler; InitializeComponent attaches it to the control's Load event.
        /// </summary>
        void WebCamCapture_Load(System.Object sender, System.EventArgs e)
        {
        }

        #region button events

        /// <summary>
        /// Sets ar[0] through ar[length-1] to zero. A length of zero or less leaves the array
        /// untouched, and a length above ar.Length throws IndexOutOfRangeException when the loop
        /// reaches the end of the array.
        /// </summary>
        public static void init_byte_array(byte[] ar, int length)
        {
            for (int i = 0; i < length; i++)
            {
                ar[i] = 0;
            }
        }

        /// <summary>
        /// Writes val into the first length elements, with the same bounds rules as
        /// init_byte_array.
        /// </summary>
        public static void fill_byte_array(byte[] ar, int length, byte val)
        {
            for (int i = 0; i < length; i++)
            {
                ar[i] = val;
            }
        }

        /// <summary>
        /// Counts how many of the first length elements equal val. For example, {0, 5, 0} with
        /// length 3 and val 0 gives 2, and with length 2 gives 1.
        /// </summary>
        public static int count_byte_array(byte[] ar, int length, byte val)
        {
            int count = 0;
            for (int i = 0; i < length; i++)
            {
                if (ar[i] == val)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Moves d from the range −1..1 onto 0..1, scales by 127, then subtracts the shared static
        /// _size (16384 by default) before the byte cast. For example, d = 0 becomes 0.5, then
        /// 63.5, then 63.5 − 16384.
        /// </summary>
        private byte normal_to_s16(double d)
        {
            d = (d + 1) / 2;
            return (byte)((d * 127) - _size);
        }

        #endregion

        #region Codecs and classes (AI and image procesing)



        /// <summary>
        /// Copies the VI_WIDTH by VI_HEIGHT region of image into MainWindow.bmp_in_array1, three
        /// bytes per pixel, with no row padding. The image must be at least that size, or LockBits
        /// throws. The target array must hold VI_WIDTH × VI_HEIGHT × 3 bytes. The method disposes
        /// image, so the caller must not use it afterwards.
        /// </summary>
        public unsafe void processImage_rev(Bitmap image) // reverse operation
        {
            // lock bitmap data
            System.Drawing.Imaging.BitmapData lockedData =
                image.LockBits(new Rectangle(0, 0, LandaRia.MainWindow.VI_WIDTH, LandaRia.MainWindow.VI_HEIGHT),
                System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Write position in the packed output; it advances by 3 per pixel and never resets.
            int index = 0;

            // Cleared for the length of the copy, so code that checks bmp_ok_flag can tell the
            // shared array is only partly written.
            LandaRia.MainWindow.bmp_ok_flag = false;

            // process locked bitmap data
            byte* pointer = (byte*)lockedData.Scan0;

            for (int r = 0; r < lockedData.Height; r++)
            {
                for (int j = 0; j < lockedData.Width; j++)
                {
                    // In a Format24bppRgb buffer each pixel is stored blue, green, red in memory,
                    // so the packed array keeps that order: index holds blue, index + 1 green and
                    // index + 2 red.
                    LandaRia.MainWindow.bmp_in_array1[index] = *pointer;
                    LandaRia.MainWindow.bmp_in_array1[index + 1] = pointer[1];
                    LandaRia.MainWindow.bmp_in_array1[index + 2] = pointer[2];
                    pointer += 3;
                    index += 3;
                }
                // Rows in the locked buffer are padded so that Stride is a multiple of 4. With a
                // width of 5, for example, a row holds 15 bytes of pixels and a Stride of 16, so
                // one padding byte is skipped here.
                pointer += lockedData.Stride - (lockedData.Width * 3);
            }

            image.UnlockBits(lockedData);
            // The caller's bitmap is disposed once its pixels are copied out.
            image.Dispose();
            // do not update image !!!!!!!!! (could cause infinite loops w/ memory issues)

            LandaRia.MainWindow.bmp_ok_flag = true;
        }

        /// <summary>
        /// General form of processImage_rev: it copies the whole image, whatever its size, into the
        /// given array as packed triplets and disposes the image afterwards. When the array is
        /// smaller than the pixel data, writes start again from the beginning of the array.
        /// </summary>
        public static unsafe void processImage_rev_gen(Bitmap image, byte[] array) // reverse operation
        {
            // lock bitmap data
            System.Drawing.Imaging.BitmapData lockedData =
                image.LockBits(new Rectangle(0, 0, image.Width, image.Height),
                System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            int index = 0;
            LandaRia.MainWindow.bmp_ok_flag = false;
            // process locked bitmap data
            byte* pointer = (byte*)lockedData.Scan0;

            for (int r = 0; r < lockedData.Height; r++)
            {
                for (int j = 0; j < lockedData.Width; j++)
                {
                    // Writes only while a whole triplet fits before the last three slots. For a
                    // 12-byte array, pixels land at indexes 0, 3 and 6; the pixel at index 9 is
                    // skipped, so slots 9 to 11 are never written.
                    if (index < array.Length - 3)
                    {
                        array[index] = *pointer;
                        array[index + 1] = pointer[1];
                        array[index + 2] = pointer[2];

                    }
                    pointer += 3;
                    index += 3;

                    // emergency out, don't know why this needed
                    if (index >= array.Length)
                    {
                        // Continuing that 12-byte example over 6 pixels: after the skipped pixel
                        // the index reaches 12 and resets to 0, so pixels 4 and 5 overwrite slots
                        // 0 and 3. Pixels from the end of the image land over those from its
                        // start.
                        index = 0;
                    }
                }
                pointer += lockedData.Stride - (lockedData.Width * 3);
            }

            image.UnlockBits(lockedData);
            image.Dispose();
            // do not update image !!!!!!!!! (could cause infinite loops w/ memory issues)
            LandaRia.MainWindow.bmp_ok_flag = true;
        }

        // summarise pixelated view w/ fraction
        public static unsafe void processImage_rev_red(Bitmap image, byte[] rarray, int fraction) // reverse operation
        {
            // lock bitmap data
            System.Drawing.Imaging.BitmapData lockedData =
                image.LockBits(new Rectangle(0, 0, MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT),
                System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Reduces the VI_WIDTH by VI_HEIGHT region to averages. Channel sums build up pixel by
            // pixel, and each time fraction_cnt reaches a multiple of fraction the averages are
            // written to rarray as one triplet and the sums start again. A fraction of 0 makes the
            // modulo throw DivideByZeroException. The image is disposed at the end.
            int index = 0;
            int fraction_cnt = 0, cnt_area = 0;
            LandaRia.MainWindow.bmp_ok_flag = false;

            // Hold the most recent averages; each one is recomputed before it is written.
            byte FRED = 1, FGREEN = 1, FBLUE = 1;
            int sum_blue = 0, sum_green = 0, sum_red = 0;
            // process locked bitmap data
            byte* pointer = (byte*)lockedData.Scan0;

            for (int r = 0; r < lockedData.Height; r++)
            {
                for (int j = 0; j < lockedData.Width; j++)
                {
                    sum_red += *pointer;
                    sum_green += pointer[1];
                    sum_blue += pointer[2];
                    pointer += 3;
                    fraction_cnt++;
                    // Counts the pixels actually summed since the last output. It is not reset at
                    // row ends, so a run of pixels can span two rows.
                    cnt_area++;
                    // process a checksum from the fraction
                    if (fraction_cnt % fraction == 0)
                    {
                        // Integer average of the run, for example (10 + 20 + 31) / 3 = 20. The
                        // division uses cnt_area, which can differ from fraction when a run
                        // crosses a row end.
                        FRED = (byte)(sum_red / cnt_area);
                        if (FRED < 0) { FRED = 0; }
                        FGREEN = (byte)(sum_green / cnt_area);
                        if (FGREEN < 0) { FGREEN = 0; }
                        FBLUE = (byte)(sum_blue / cnt_area);
                        if (FBLUE < 0) { FBLUE = 0; }
                        
                        sum_red = 0;
                        sum_green = 0;
                        sum_blue = 0;
                        cnt_area = 0;
                        // fill simplified output with results
                        if (index < rarray.Length - 3)
                        {
                            rarray[index] = FRED;
                            rarray[index + 1] = FGREEN;
                            rarray[index + 2] = FBLUE;
                            index += 3;

                        }
                        // emergency out, don't know why this needed
                        if (index > rarray.Length - 3)
                        {
                            // Once index passes Length − 3 it is pinned there, and the guard above
                            // then fails for every later run, so further averages are dropped.
                            index = rarray.Length - 3;
                        } 

                        
                    }// if (fraction_cnt % fraction == 0)
                }//   for (int j = 0; j < lockedData.Width; j++)
                // Skips the row padding so the pointer starts the next row.
                pointer += lockedData.Stride - (lockedData.Width * 3);

                // The run counter restarts each row at Stride rather than at 0, so the run
                // boundaries in the next row depend on Stride modulo fraction. Example with width
                // 3, fraction 2 and Stride 12: row 0 emits after pixel 1, pixel 2 is left over,
                // and row 1 then emits at its pixel 1, averaging three pixels (cnt_area 3).
                fraction_cnt = lockedData.Stride;
            }//   for (int r = 0; r < lockedData.Height; r++)

            image.UnlockBits(lockedData);
            image.Dispose();
            // do not update image !!!!!!!!! (could cause infinite loops w/ memory issues)
            LandaRia.MainWindow.bmp_ok_flag = true;

        }

        // return bitmap from simplified data
        public static unsafe Bitmap processImage_red(Bitmap image, byte[] rarray, int fraction) // reverse operation
        {
            // Expands reduced data back to full size. Each rarray triplet is painted over fraction
            // consecutive pixels into a new 24-bit bitmap of image's size, using the same
            // Stride-based counter restart as processImage_rev_red so the runs line up. Only
            // image's Width and Height are read; it is neither locked nor disposed. The caller
            // owns the returned bitmap.
            Bitmap bmpOut = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            System.Drawing.Imaging.BitmapData bmpOutData = bmpOut.LockBits(new Rectangle(0, 0, bmpOut.Width, bmpOut.Height),
                System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // Cleared while the output is written and set again before returning.
            LandaRia.MainWindow.bmp_ok_flag = false;
            int index = 0;
            int fraction_cnt = 0;

            // process locked bitmap data
            byte* pointer = (byte*)bmpOutData.Scan0;

            for (int r = 0; r < bmpOutData.Height; r++)
            {
                for (int j = 0; j < bmpOutData.Width; j++)
                {
                    *pointer = rarray[index];
                    pointer[1] = rarray[index + 1];
                    pointer[2] = rarray[index + 2];
                    pointer += 3;
                    fraction_cnt++;
                    // fill simplified output with results
                    if (fraction_cnt % fraction == 0)
                    {
                        // Moves on to the next stored triplet after every fraction pixels.
                        index += 3;
                        // emergency out, don't know why this needed
                        if (index > rarray.Length - 3)
                        {
                            // Pinned at the last triplet, so every pixel past the end of the data
                            // repeats the final colour instead of reading outside rarray.
                            index = rarray.Length - 3;
                        } 
                    }
                }
                pointer += bmpOutData.Stride - (bmpOutData.Width * 3);
                // Same row restart as in processImage_rev_red. Changing it in only one of the two
                // methods would shift the expanded runs against the reduced ones.
                fraction_cnt = bmpOutData.Stride;
            }

            bmpOut.UnlockBits(bmpOutData);
            LandaRia.MainWindow.bmp_ok_flag = true;

            return bmpOut;
        }

        /// <summary>
        /// Builds a new gray 24-bit bitmap from image. Each output pixel gets the integer mean of
        /// the source pixel's three bytes in all three channels; for example, 30, 60 and 90 give
        /// 60. The source is unlocked but not disposed, and the caller owns the result.
        /// </summary>
        public unsafe Bitmap processImage_mono(Bitmap image) 
        {
            // lock bitmap data
            Bitmap bmpOut = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            System.Drawing.Imaging.BitmapData bmpData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            System.Drawing.Imaging.BitmapData bmpOutData = bmpOut.LockBits(new Rectangle(0, 0, bmpOut.Width, bmpOut.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // process locked bitmap data
            int mono_val = 0;
            byte* pointer = (byte*)bmpData.Scan0;
            byte* outpointer = (byte*)bmpOutData.Scan0;

            for (int r = 0; r < bmpData.Height; r++)
            {
                for (int j = 0; j < bmpData.Width; j++)
                {
                    mono_val = (*pointer + pointer[1] + pointer[2]) / 3;

                    *outpointer = (byte)mono_val;
                    outpointer[1] = (byte)mono_val;
                    outpointer[2] = (byte)mono_val;
                    pointer += 3;
                    outpointer += 3;
                }
                pointer += bmpData.Stride - (bmpData.Width * 3);
                // The source padding step is also used for the output. Both bitmaps are 24-bit
                // with the same width, so their Strides are equal.
                outpointer += bmpData.Stride - (bmpData.Width * 3);
            }
            bmpOut.UnlockBits(bmpOutData);
            image.UnlockBits(bmpData);

            return bmpOut;
        }


        /// <summary>
        /// Combines image with array into a new 24-bit bitmap, with d_flag choosing how. Mode 0
        /// adds a separate array byte to each channel. Mode 1 adds one byte to all three channels.
        /// Modes 2 to 7 pass each channel and one shared array byte to an adjust_colour_* helper.
        /// Any other d_flag leaves the output pixels as the new bitmap was created.
        /// </summary>
        public unsafe Bitmap processImage(Bitmap image, byte[] array, int d_flag) // reverse operation
        {
            // lock bitmap data
            Bitmap bmpOut = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            System.Drawing.Imaging.BitmapData bmpData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            System.Drawing.Imaging.BitmapData bmpOutData = bmpOut.LockBits(new Rectangle(0, 0, bmpOut.Width, bmpOut.Height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // process locked bitmap data
            int index = 0;
            byte* pointer = (byte*)bmpData.Scan0;
            byte* outpointer = (byte*)bmpOutData.Scan0;

            for (int r = 0; r < bmpData.Height; r++)
            {
                for (int j = 0; j < bmpData.Width; j++)
                {
                    // Mode 0 consumes three array bytes per pixel: two increments here plus the
                    // one at the end of the loop. Sums are cast to byte in the default unchecked
                    // context and so wrap; 200 + 100 gives 44.
                    if (d_flag == 0)
                    {
                        *outpointer = (byte)((*pointer + array[index]));
                        index++;
                        outpointer[1] = (byte)((pointer[1] + array[index]));
                        index++;
                        outpointer[2] = (byte)((pointer[2] + array[index]));
                    }

                    // Mode 1 adds the same array byte to blue, green and red, and consumes one
                    // byte per pixel, with the same wrap-around as mode 0.
                    if (d_flag == 1)
                    {
                        *outpointer = (byte)((*pointer + array[index]));
                        outpointer[1] = (byte)((pointer[1] + array[index]));
                        outpointer[2] = (byte)((pointer[2] + array[index]));
                    }

                    // Modes 2 to 7 use a single array byte per pixel as the reference value for
                    // all three channels. They differ only in the helper called: linear, percent,
                    // sine, cosine, tangent or tangent of sinh.
                    if (d_flag == 2)
                    {
                        *outpointer = adjust_colour_linear(*pointer, array[index]);
                        outpointer[1] = adjust_colour_linear(pointer[1], array[index]);
                        outpointer[2] = adjust_colour_linear(pointer[2], array[index]);
                    }

                    if (d_flag == 3)
                    {
                        *outpointer = adjust_colour_percent(*pointer, array[index]);
                        outpointer[1] = adjust_colour_percent(pointer[1], array[index]);
                        outpointer[2] = adjust_colour_percent(pointer[2], array[index]);
                    }

                    if (d_flag == 4)
                    {
                        *outpointer = adjust_colour_sin(*pointer, array[index]);
                        outpointer[1] = adjust_colour_sin(pointer[1], array[index]);
                        outpointer[2] = adjust_colour_sin(pointer[2], array[index]);
                    }

                    if (d_flag == 5)
                    {
                        *outpointer = adjust_colour_cos(*pointer, array[index]);
                        outpointer[1] = adjust_colour_cos(pointer[1], array[index]);
                        outpointer[2] = adjust_colour_cos(pointer[2], array[index]);
                    }

                    if (d_flag == 6)
                    {
                        *outpointer = adjust_colour_tan(*pointer, array[index]);
                        outpointer[1] = adjust_colour_tan(pointer[1], array[index]);
                        outpointer[2] = adjust_colour_tan(pointer[2], array[index]);
                    }

                    if (d_flag == 7)
                    {
                        *outpointer = adjust_colour_tansinh(*pointer, array[index]);
                        outpointer[1] = adjust_colour_tansinh(pointer[1], array[index]);
                        outpointer[2] = adjust_colour_tansinh(pointer[2], array[index]);
                    }

                    pointer += 3;
                    outpointer += 3;
                    // One increment per pixel. In mode 0 this is the third of the three
                    // increments.
                    index++;

                    // emergency out, don't know why this needed
                    if (index >= array.Length)
                    {
                        // The array is reused cyclically. With 4 bytes in mode 1, for example, six
                        // pixels read bytes 0, 1, 2, 3, 0 and 1.
                        index = 0;
                    }
                }
                pointer += bmpData.Stride - (bmpData.Width * 3);
                outpointer += bmpData.Stride - (bmpData.Width * 3);
            }
            bmpOut.UnlockBits(bmpOutData);
            image.UnlockBits(bmpData);

            return bmpOut;
        }
        
        // large areas ai processing
        public unsafe Bitmap processImageAI(Bitmap image, byte[] array, int d_flag, int fraction) // reverse operation
        {
            // lock bitmap data
            Bitmap bmpOut = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            // Only d_flag 1 changes the output; any other value leaves the new bitmap as created.
            // Each channel becomes channel × 255 / array byte, with the divisor floored at 1 and
            // the result capped at 255. For a channel value of 100: array byte 200 gives 127,
            // array byte 50 gives 255 (510 capped), and array byte 0 is treated as 1 and also
            // gives 255.
            System.Drawing.Imaging.BitmapData bmpData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), 
                System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            System.Drawing.Imaging.BitmapData bmpOutData = bmpOut.LockBits(new Rectangle(0, 0, bmpOut.Width, bmpOut.Height), 
                System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            // process locked bitmap data
            int index = 3;
            byte* pointer = (byte*)bmpData.Scan0;
            byte* outpointer = (byte*)bmpOutData.Scan0;

            for (int r = 0; r < bmpOutData.Height; r++)
            {
                for (int j = 0; j < bmpOutData.Width; j++)
                {

                    if (d_flag == 1)
                    {
                        *outpointer = (byte)Math.Min(255, *pointer * 255 / Math.Max(1, (int)array[index])); //
                        outpointer[1] = (byte)Math.Min(255, pointer[1] * 255 / Math.Max(1, (int)array[index + 1])); //
                        outpointer[2] = (byte)Math.Min(255, pointer[2] * 255 / Math.Max(1, (int)array[index + 2])); //
                    }                   

                    pointer += 3;
                    outpointer += 3;
                    // Three array bytes per pixel, one divisor for each channel.
                    index += 3;

                    // emergency out, don't know why this needed
                    if (index >= array.Length)
                    {
                        index = 3;
                    }
                }
                pointer += bmpData.Stride - (bmpData.Width * 3);
                outpointer += bmpData.Stride - (bmpData.Width * 3);
            }
            bmpOut.UnlockBits(bmpOutData);
            image.UnlockBits(bmpData);

            return bmpOut;
        }



        /// <summary>
        /// Keeps org_val when both values are equal. Otherwise the absolute difference is used as
        /// an angle in radians, and org_val is multiplied by its tangent when org_val is larger, or
        /// divided by it when org_val is smaller. For example, with org_val 10: in_val 9 gives 10 ×
        /// 1.557, cast to 15, and in_val 11 gives 10 / 1.557, cast to 6.
        /// </summary>
        private byte adjust_colour_tan(byte org_val, byte in_val)
        {
            byte out_val = 0, in_val_tmp = 0;
            if (org_val == in_val)
            {
                out_val = org_val;
            }
            if (org_val > in_val)
            {
                in_val_tmp = (byte)(org_val - in_val);
                out_val = (byte)((org_val) * Math.Tan(in_val_tmp));
            }
            if (org_val < in_val)
            {
                in_val_tmp = (byte)(in_val - org_val);
                out_val = (byte)((org_val) / Math.Tan(in_val_tmp));
            }
            return out_val;
        }

        /// <summary>
        /// Same scheme as adjust_colour_tan, but the angle is sinh of the difference. A difference
        /// of 1 gives sinh 1.175 and tan 2.394, so org_val 10 becomes 23 above in_val and 4 below
        /// it.
        /// </summary>
        private byte adjust_colour_tansinh(byte org_val, byte in_val)
        {
            byte out_val = 0, in_val_tmp = 0;
            if (org_val == in_val)
            {
                out_val = org_val;
            }
            if (org_val > in_val)
            {
                in_val_tmp = (byte)(org_val - in_val);
                out_val = (byte)((org_val) * Math.Tan(Math.Sinh(in_val_tmp)));
            }
            if (org_val < in_val)
            {
                in_val_tmp = (byte)(in_val - org_val);
                out_val = (byte)((org_val) / Math.Tan(Math.Sinh(in_val_tmp)));
            }
            return out_val;
        }

        /// <summary>
        /// Passes in_val through MainWindow.Deg2Rad and sinh, multiplies by 1000, and then takes
        /// the tangent before the byte cast. The original pixel value plays no part.
        /// </summary>
        private byte adjust_colour_tansinh_rad_val(byte in_val)
        {
            byte out_val = 0;
            out_val = (byte)(Math.Tan(Math.Sinh(MainWindow.Deg2Rad(in_val)) * 1000));
            return out_val;
        }

      
        /// <summary>
        /// Cosine version of the same scheme: org_val × cos(difference) when org_val is above
        /// in_val, org_val / cos(difference) when it is below. With a difference of 1 (cos 0.540),
        /// org_val 10 becomes 5 or 18.
        /// </summary>
        private byte adjust_colour_cos(byte org_val, byte in_val)
        {
            byte out_val = 0, in_val_tmp = 0;
            if (org_val == in_val)
            {
                out_val = org_val;
            }
            if (org_val > in_val)
            {
                in_val_tmp = (byte)(org_val - in_val);
                out_val = (byte)((org_val) * Math.Cos(in_val_tmp));
            }
            if (org_val < in_val)
            {
                in_val_tmp = (byte)(in_val - org_val);
                out_val = (byte)((org_val) / Math.Cos(in_val_tmp));
            }
            return out_val;
        }

        /// <summary>
        /// Scales the cosine of in_val, taken as radians, by 1000 before the byte cast.
        /// </summary>
        private byte adjust_colour_cos_val(byte in_val)
        {
            byte out_val = 0;
            out_val = (byte)(Math.Cos(in_val) * 1000);
            return out_val;
        }

        /// <summary>
        /// Hyperbolic-cosine version. cosh is at least 1, so the division branch never raises the
        /// value and the multiplication branch never lowers it. With a difference of 1 (cosh
        /// 1.543), org_val 10 becomes 15 above in_val and 6 below it.
        /// </summary>
        private byte adjust_colour_cosh(byte org_val, byte in_val)
        {
            byte out_val = 0, in_val_tmp = 0;
            if (org_val == in_val)
            {
                out_val = org_val;
            }
            if (org_val > in_val)
            {
                in_val_tmp = (byte)(org_val - in_val);
                out_val = (byte)((org_val) * Math.Cosh(in_val_tmp));
            }
            if (org_val < in_val)
            {
                in_val_tmp = (byte)(in_val - org_val);
                out_val = (byte)((org_val) / Math.Cosh(in_val_tmp));
            }
            return out_val;
        }

        /// <summary>
        /// Scales cosh of in_val by 1000 before the byte cast.
        /// </summary>
        private byte adjust_colour_cosh_val(byte in_val)
        {
            byte out_val = 0;
            out_val = (byte)(Math.Cosh(in_val) * 1000);
            return out_val;
        }

        /// <summary>
        /// Sine version. With a difference of 1 (sin 0.841), org_val 10 becomes 8 when above in_val
        /// and 11 when below it.
        /// </summary>
        private byte adjust_colour_sin(byte org_val, byte in_val)
        {
            byte out_val = 0, in_val_tmp = 0;
            if (org_val == in_val)
            {
                out_val = org_val;
            }
            if (org_val > in_val)
            {
                in_val_tmp = (byte)(org_val - in_val);
                out_val = (byte)((org_val) * Math.Sin(in_val_tmp));
            }
            if (org_val < in_val)
            {
                in_val_tmp = (byte)(in_val - org_val);
                out_val = (byte)((org_val) / Math.Sin(in_val_tmp));
            }
            return out_val;
        }

      

        /// <summary>
        /// Scales the sine of in_val, taken as radians, by 1000 before the byte cast.
        /// </summary>
        private byte adjust_colour_sin_val(byte in_val)
        {
            byte out_val = 0;
            out_val = (byte)(Math.Sin(in_val) * 1000);
            return out_val;
        }

        /// <summary>
        /// Reads the difference as a percentage of org_val, in integer arithmetic. A larger org_val
        /// is reduced by that share and a smaller one is increased by it. For example, 200 against
        /// 150 gives 200 − 100 = 100, and 100 against 150 gives 100 + 50 = 150. The int result
        /// wraps into the byte cast.
        /// </summary>
        private byte adjust_colour_percent(byte org_val, byte in_val) 
        {
            byte out_val = 0, in_val_tmp = 0;
            if (org_val == in_val)
            {
                out_val = org_val;
            }
            if (org_val > in_val)
            {
                in_val_tmp = (byte)(org_val - in_val);
                out_val = (byte)((org_val) - org_val * in_val_tmp / 100);
            }
            if (org_val < in_val)
            {
                in_val_tmp = (byte)(in_val - org_val);
                out_val = (byte)((org_val) + org_val * in_val_tmp / 100);
            }
            return out_val;
        }

        /// <summary>
        /// Moves org_val halfway toward in_val, rounding the half-step down, so the result always
        /// stays between the two values. For example, 100 against 51 gives 100 − 24 = 76, and 51
        /// against 100 gives 75.
        /// </summary>
        private byte adjust_colour_linear(byte org_val, byte in_val)  
        {
            byte out_val = 0, in_val_tmp = 0;
            if (org_val == in_val)
            {
                out_val = org_val;
            }
            if (org_val > in_val)
            {
                in_val_tmp = (byte)((org_val - in_val) / 2);
                out_val = (byte)(org_val - in_val_tmp);
            }
            if (org_val < in_val)
            {
                in_val_tmp = (byte)((in_val - org_val) / 2);
                out_val = (byte)(org_val + in_val_tmp);
            }
            return out_val;
        }

      
        /// <summary>
        /// Renders one frame on the WPF dispatcher thread, called from video_NewFrame through
        /// Dispatcher.Invoke. It clears bitmap2 and copies bitmap1's pixels into
        /// MainWindow.bmp_in_array1, which also disposes bitmap1. It then tests MainWindow's
        /// display flags in sequence; each branch lays out a grid of node cells, asks MainWindow
        /// for geometry if needed, fills coloured rectangles and publishes the result.
        /// </summary>
        private void process_bitmap()
        {
                // Marks video as running for MainWindow before any checks, so it is set even on
                // frames that end in the error branch.
                MainWindow.videoOnFlag = true;
                graphBmp ??= System.Drawing.Graphics.FromImage(bitmap2);
                // Color.FromArgb with three arguments is fully opaque, so each frame starts from a
                // solid dark-gray background that hides the previous frame's cells.
                bmpBrush.Color = System.Drawing.Color.FromArgb(60, 60, 60);
                graphBmp.FillRectangle(bmpBrush, 0, 0, MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);

                // bitmap1 is null only before the first frame; exit_flag nonzero also routes to
                // the error branch below.
                if (bitmap1 != null && MainWindow.exit_flag == 0)
                {
                    MainWindow.video_error_flag = false;
                    try
                    {
                        if (!MainWindow.bypass_ai_flag)
                        {
                            // Copies the frame into the shared input array and disposes bitmap1.
                            // bitmap1 then stays disposed until video_NewFrame stores the next
                            // frame.
                            processImage_rev_gen(bitmap1, MainWindow.bmp_in_array1);

                            // Forces a full garbage collection on every processed frame.
                            GC.Collect(); // <-- emergency memory clear
                            
                                // Mode 2 with nodes display 10: values from bmp_out_array1 are
                                // drawn as cells, coloured by distr_val_to_rgb in the gridded
                                // layout and by the colour spectrum bitmap in the plain layout.
                                if (MainWindow.matrix_display_flag == 2 && MainWindow.matrix_nodes_display_flag == 10 && MainWindow.node_type_flag == 0) // Alpha and Giratory mod combi
                                {
                                    byte red_color = 0, green_color = 0, blue_color = 0;
                                // Both arrays must exist, although only bmp_out_array1 is read in
                                // this branch.
                                if (MainWindow.bmp_out_array1 != null && MainWindow.bmp_out_array1_1 != null)
                                {
                                    // Takes the current picture-box size as the cell limit for
                                    // this frame.
                                    MainWindow.picturebox_size_new = MainWindow.picturebox_size;

                                    if (MainWindow.grid_on_flag)
                                    {
                                        // The geometry calls fill in MainWindow's node_area_*
                                        // sizes and offsets. They are skipped while
                                        // node_area_tuned_flag is set, so the last computed values
                                        // are kept.
                                        if (!MainWindow.node_area_tuned_flag)
                                        {
                                            // radio 2 gridded node geometry calcs

                                            #region radio_2_gridded_note_geometry_calcs
                                            MainWindow.radioBtn2_grid_calcs();
                                            #endregion
                                        }// !MainWindow.node_area_tuned_flag

                                        #region radio_2_gridded_image_proc

                                        // Row-major cell counter. It advances for every grid
                                        // position, including skipped ones, so cell k always maps
                                        // to row k / node_area_multiple and column k %
                                        // node_area_multiple.
                                        int nodeIndex = 0;
                                        for (int row = 0; row < MainWindow.node_area_multiple; row++)
                                        {
                                            for (int col = 0; col < MainWindow.node_area_multiple; col++)
                                            {
                                                // Cells beyond the picture-box size or the data
                                                // length are skipped. exit_flag is checked per cell,
                                                // so a shutdown can stop drawing partway through a
                                                // frame.
                                                if (nodeIndex < MainWindow.picturebox_size_new && nodeIndex < MainWindow.bmp_out_array1.Length && MainWindow.exit_flag == 0)
                                                {
                                                    alpha = 254;
                                                    // Turns the node value into red, green and blue
                                                    // through the ref parameters.
                                                    MainWindow.distr_val_to_rgb(MainWindow.bmp_out_array1[nodeIndex], ref red_color, ref green_color, ref blue_color);
                                                    bmpBrush.Color = System.Drawing.Color.FromArgb(alpha, red_color, green_color, blue_color);
                                                    // The gridded layout steps one pixel further than
                                                    // the cell size in each direction, leaving 1-pixel
                                                    // gaps as grid lines. For example, with a cell width
                                                    // of 8 and offset 2, column 3 starts at 3 × 9 + 2 =
                                                    // 29, against 26 without the grid.
                                                    graphBmp.FillRectangle(bmpBrush, col * (MainWindow.node_area_width + 1) + MainWindow.offset_width, row * (MainWindow.node_area_height + 1) + MainWindow.offset_height,
                                                        MainWindow.node_area_width, MainWindow.node_area_height);
                                                }
                                                nodeIndex++;
                                            }//for (int col = 0; col < MainWindow.node_area_multiple; col++)
                                        }//for (int row = 0; row < MainWindow.node_area_multiple; row++)
                                        #endregion
                                    }
                                    else
                                    {
                                        if (!MainWindow.node_area_tuned_flag)
                                        {
                                            // radio 2 nogridded note geometry calcs

                                            #region radio_2_nogridded_note_geometry_calcs
                                            MainWindow.radioBtn2_nogrid_calcs();
                                            #endregion
                                        }// !MainWindow.node_area_tuned_flag

                                        #region radio_2_nogridded_image_proc

                                        // The plain layout uses separate row and column counts,
                                        // node_area_multiple_height and node_area_multiple_width,
                                        // instead of one square count.
                                        int nodeIndex = 0;
                                        for (int row = 0; row < MainWindow.node_area_multiple_height; row++)
                                        {
                                            for (int col = 0; col < MainWindow.node_area_multiple_width; col++)
                                            {
                                                if (nodeIndex < MainWindow.picturebox_size_new && nodeIndex < MainWindow.bmp_out_array1.Length && MainWindow.exit_flag == 0)
                                                {
                                                    alpha = 255;
                                                    // bmp_colSp supplies the colour spectrum that node
                                                    // values are mapped onto, using SHORT_RANGE_HALF as
                                                    // the range parameter.
                                                    if(MainWindow.bmp_colSp != null)
                                                    {
                                                        System.Drawing.Color nodeColour = default(System.Drawing.Color);
                                                        MainWindow.distr_val_to_colspectrum_rgb(MainWindow.bmp_out_array1[nodeIndex], ref nodeColour, MainWindow.SHORT_RANGE_HALF, MainWindow.bmp_colSp);
                                                        bmpBrush.Color = nodeColour;

                                                        graphBmp.FillRectangle(bmpBrush, col * MainWindow.node_area_width + MainWindow.offset_width, row * MainWindow.node_area_height + MainWindow.offset_height,
                                                            MainWindow.node_area_width, MainWindow.node_area_height);
                                                    }// if(MainWindow.bmp_colSp != null)
                                                    else
                                                    {
                                                        // The check sits inside the cell loop, so while
                                                        // bmp_colSp is null this modal box appears once for
                                                        // each cell.
                                                        System.Windows.MessageBox.Show("No Bitmap found!");
                                                    }// else => if (MainWindow.bmp_colSp != null)
                                                    
                                                }
                                                nodeIndex++;
                                            }//for (int col = 0; col < MainWindow.node_area_multiple_width; col++)
                                        }//for (int row = 0; row < MainWindow.node_area_multiple_height; row++)

                                        #endregion
                                    }// else => if (MainWindow.grid_on_flag)

                                }//if (MainWindow.bmp_out_array1 != null && MainWindow.bmp_out_array1_1 != null)

                                // A new thumbnail at full VI size, so event handlers get their own
                                // image and never share the bitmap2 that the next frame redraws.
                                frameArgs.WebCamImage = bitmap2.GetThumbnailImage(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT, null, IntPtr.Zero);
                                // Mode 2 publishes only through the event; it does not assign
                                // pictureBox1 directly.
                                ImageCaptured(this, frameArgs);
                            }// if (MainWindow.matrix_display_flag == 2 && MainWindow.matrix_nodes_display_flag == 10 && MainWindow.node_type_flag == 0)

                            // Same drawing as the branch above, but the node values come from
                            // bmp_out_array1_aff.
                            if (MainWindow.matrix_display_flag == 2 && MainWindow.matrix_nodes_display_flag == 11 && MainWindow.node_type_flag == 0) // Alpha and Affective mod combi
                            {
                                byte red_color = 0, green_color = 0, blue_color = 0;
                                if (MainWindow.bmp_out_array1_aff != null)
                                {
                                    MainWindow.picturebox_size_new = MainWindow.picturebox_size;

                                    if (MainWindow.grid_on_flag)
                                    {
                                        if (!MainWindow.node_area_tuned_flag)
                                        {
                                            // radio 2 gridded node geometry calcs

                                            #region radio_2_gridded_note_geometry_calcs
                                            MainWindow.radioBtn2_grid_calcs();
                                            #endregion
                                        }// !MainWindow.node_area_tuned_flag

                                        #region radio_2_gridded_image_proc

                                        int nodeIndex = 0;
                                        for (int row = 0; row < MainWindow.node_area_multiple; row++)
                                        {
                                            for (int col = 0; col < MainWindow.node_area_multiple; col++)
                                            {
                                                // Bound by the length of the affective array instead
                                                // of bmp_out_array1.
                                                if (nodeIndex < MainWindow.picturebox_size_new && nodeIndex < MainWindow.bmp_out_array1_aff.Length && MainWindow.exit_flag == 0)
                                                {
                                                    alpha = 254;
                                                    MainWindow.distr_val_to_rgb(MainWindow.bmp_out_array1_aff[nodeIndex], ref red_color, ref green_color, ref blue_color);
                                                    bmpBrush.Color = System.Drawing.Color.FromArgb(alpha, red_color, green_color, blue_color);
                                                    graphBmp.FillRectangle(bmpBrush, col * (MainWindow.node_area_width + 1) + MainWindow.offset_width, row * (MainWindow.node_area_height + 1) + MainWindow.offset_height,
                                                        MainWindow.node_area_width, MainWindow.node_area_height);
                                                }
                                                nodeIndex++;
                                            }//for (int col = 0; col < MainWindow.node_area_multiple; col++)
                                        }//for (int row = 0; row < MainWindow.node_area_multiple; row++)
                                        #endregion
                                    }
                                    else
                                    {
                                        if (!MainWindow.node_area_tuned_flag)
                                        {
                                            // radio 2 nogridded note geometry calcs

                                            #region radio_2_nogridded_note_geometry_calcs
                                            MainWindow.radioBtn2_nogrid_calcs();
                                            #endregion
                                        }// !MainWindow.node_area_tuned_flag

                                        #region radio_2_nogridded_image_proc

                                        int nodeIndex = 0;
                                        for (int row = 0; row < MainWindow.node_area_multiple_height; row++)
                                        {
                                            for (int col = 0; col < MainWindow.node_area_multiple_width; col++)
                                            {
                                                if (nodeIndex < MainWindow.picturebox_size_new && nodeIndex < MainWindow.bmp_out_array1_aff.Length && MainWindow.exit_flag == 0)
                                                {
                                                    alpha = 255;
                                                    if (MainWindow.bmp_colSp != null)
                                                    {
                                                        System.Drawing.Color nodeColour = default(System.Drawing.Color);
                                                        MainWindow.distr_val_to_colspectrum_rgb(MainWindow.bmp_out_array1_aff[nodeIndex], ref nodeColour, MainWindow.SHORT_RANGE_HALF, MainWindow.bmp_colSp);
                                                        bmpBrush.Color = nodeColour;
                                                        graphBmp.FillRectangle(bmpBrush, col * MainWindow.node_area_width + MainWindow.offset_width, row * MainWindow.node_area_height + MainWindow.offset_height,
                                                            MainWindow.node_area_width, MainWindow.node_area_height);
                                                    }// if (MainWindow.bmp_colSp != null)
                                                    else
                                                    {
                                                        System.Windows.MessageBox.Show("No Bitmap found!");
                                                    }// else => if (MainWindow.bmp_colSp != null)

                                                }
                                                nodeIndex++;
                                            }//for (int col = 0; col < MainWindow.node_area_multiple_width; col++)
                                        }//for (int row = 0; row < MainWindow.node_area_multiple_height; row++)

                                        #endregion
                                    }// else => if (MainWindow.grid_on_flag)

                                }//if (MainWindow.bmp_out_array1_aff != null)

                                frameArgs.WebCamImage = bitmap2.GetThumbnailImage(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT, null, IntPtr.Zero);
                                ImageCaptured(this, frameArgs);
                            }// if (MainWindow.matrix_display_flag == 2 && MainWindow.matrix_nodes_display_flag == 11 && MainWindow.node_type_flag == 0)

                            // Mode 3 with nodes display 10 draws bmp_nodematrix_copy values
                            // through the colour spectrum. Afterwards it both raises ImageCaptured
                            // and assigns the thumbnail to pictureBox1 itself.
                            if (MainWindow.matrix_display_flag == 3 && MainWindow.matrix_nodes_display_flag == 10 && MainWindow.node_type_flag == 0) // Alpha and giratory mode combi ('red')
                            {
                                if (MainWindow.bmp_nodematrix_copy_red != null && MainWindow.bmp_nodematrix_copy != null)
                                {
                                    MainWindow.picturebox_size_new = MainWindow.picturebox_size;
                                    #region radio_3_image_proc

                                    int ctri = 0;

                                    if (MainWindow.exit_flag == 0)
                                    {
                                        if (MainWindow.grid_on_flag)
                                        {
                                            if (!MainWindow.node_area_tuned_flag)
                                            {
                                                            // radio 3 gridded note geometry calcs

                                                #region radio_3_gridded_note_geometry_calcs
                                                MainWindow.radioBtn3_grid_calcs();
                                                #endregion
                                            }// !MainWindow.node_area_tuned_flag

                                            
                                            for (int rgi = 0; rgi < MainWindow.node_area_multiple; rgi++)
                                            {
                                                for (int ci = 0; ci < MainWindow.node_area_multiple; ci++)
                                                {
                                                    // In the gridded layout the bound allows 10 cells
                                                    // past innermatrix_array_length, and colours use
                                                    // high_num_end as the range. Cells are placed at ci
                                                    // × node_area_width, without the extra pixel the
                                                    // mode-2 grid adds.
                                                    if (ctri < MainWindow.picturebox_size_new && ctri < MainWindow.innermatrix_array_length + 10 && MainWindow.exit_flag == 0)
                                                    {
                                                        alpha = 254;
                                                        if (MainWindow.bmp_colSp != null)
                                                        {
                                                            System.Drawing.Color nodeColour = default(System.Drawing.Color);
                                                            MainWindow.distr_val_to_colspectrum_rgb((int)MainWindow.bmp_nodematrix_copy[ctri], ref nodeColour, MainWindow.high_num_end, MainWindow.bmp_colSp);
                                                            bmpBrush.Color = nodeColour;
                                                            graphBmp.FillRectangle(bmpBrush, ci * MainWindow.node_area_width + MainWindow.offset_width, rgi * MainWindow.node_area_height + MainWindow.offset_height,
                                                                MainWindow.node_area_width, MainWindow.node_area_height);
                                                        }// if(MainWindow.bmp_colSp != null)
                                                        else
                                                        {
                                                            System.Windows.MessageBox.Show("No Bitmap found!");
                                                        }// else => if (MainWindow.bmp_colSp != null)
                                                    }
                                                    ctri++;
                                                }//for (int ci = 0; ci < MainWindow.node_area_multiple; ci++)
                                            }//for (int rgi = 0; rgi < MainWindow.node_area_multiple; rgi++)
                                        }
                                        else
                                        {
                                            if (!MainWindow.node_area_tuned_flag)
                                            {
                                                            // radio 3 nogridded note geometry calcs

                                                #region radio_3_nogridded_note_geometry_calcs
                                                MainWindow.radioBtn3_nogrid_calcs();
                                                #endregion
                                            }// !MainWindow.node_area_tuned_flag

                                            // radio 3 nogridded image proc
                                            for (int rgi = 0; rgi < MainWindow.node_area_multiple; rgi++)
                                            {
                                                for (int ci = 0; ci < MainWindow.node_area_multiple; ci++)
                                                {
                                                    // The plain layout bounds cells at exactly
                                                    // innermatrix_array_length and uses SHORT_RANGE_HALF
                                                    // for the colour range.
                                                    if (ctri < MainWindow.picturebox_size_new && ctri < MainWindow.innermatrix_array_length && MainWindow.exit_flag == 0)
                                                    {
                                                        alpha = 255;
                                                        if (MainWindow.bmp_colSp != null)
                                                        {
                                                            System.Drawing.Color nodeColour = default(System.Drawing.Color);
                                                            MainWindow.distr_val_to_colspectrum_rgb((int)MainWindow.bmp_nodematrix_copy[ctri], ref nodeColour, MainWindow.SHORT_RANGE_HALF, MainWindow.bmp_colSp);
                                                            bmpBrush.Color = nodeColour;
                                                            graphBmp.FillRectangle(bmpBrush, ci * MainWindow.node_area_width + MainWindow.offset_width, rgi * MainWindow.node_area_height + MainWindow.offset_height,
                                                                MainWindow.node_area_width, MainWindow.node_area_height);
                                                        }// if(MainWindow.bmp_colSp != null)
                                                        else
                                                        {
                                                            System.Windows.MessageBox.Show("No Bitmap found!");
                                                        }// else => if (MainWindow.bmp_colSp != null)

                                                    }
                                                    ctri++;
                                                }//for (int ci = 0; ci < MainWindow.node_area_multiple; ci++)
                                            }//for (int rgi = 0; rgi < MainWindow.node_area_multiple; rgi++)
                                            
                                        }// else => if (MainWindow.grid_on_flag)
                                    }//if (MainWindow.exit_flag == 0)
                                   
                                    #endregion
                                }//if (bmp_nodematrix_copy_red != null && bmp_nodematrix_copy != null)
                                frameArgs.WebCamImage = bitmap2.GetThumbnailImage(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT, null, IntPtr.Zero);
                                ImageCaptured(this, frameArgs);
                                // After the event, the box gets the same thumbnail object the
                                // handlers received.
                                MainWindow.pictureBox1.Image = frameArgs.WebCamImage;
                            }// if (MainWindow.matrix_display_flag == 3 && MainWindow.matrix_nodes_display_flag == 10 && MainWindow.node_type_flag == 0)

                            // Affective version of mode 3, reading bmp_nodematrix_copy_aff. It
                            // draws only when the grid is off; with the grid on, the frame shows
                            // just the gray background, yet the thumbnail is still published.
                            if (MainWindow.matrix_display_flag == 3 && MainWindow.matrix_nodes_display_flag == 11 && MainWindow.node_type_flag == 0) // Alpha and affective mode combi ('red')
                            {
                                if (MainWindow.bmp_nodematrix_copy_red != null && MainWindow.bmp_nodematrix_copy_aff != null)
                                {
                                    MainWindow.picturebox_size_new = MainWindow.picturebox_size;
                                    #region radio_3_image_proc

                                    int ctri = 0;

                                    if (MainWindow.exit_flag == 0 && !MainWindow.grid_on_flag)
                                    {
                                            if (!MainWindow.node_area_tuned_flag)
                                            {
                                                // radio 3 nogridded note geometry calcs

                                                #region radio_3_nogridded_note_geometry_calcs
                                                MainWindow.radioBtn3_nogrid_calcs();
                                                #endregion
                                            }// !MainWindow.node_area_tuned_flag

                                            // radio 3 nogridded image proc
                                            for (int rgi = 0; rgi < MainWindow.node_area_multiple; rgi++)
                                            {
                                                for (int ci = 0; ci < MainWindow.node_area_multiple; ci++)
                                                {
                                                    // Bound by innermatrix_array_length_aff, the length
                                                    // that belongs to the affective matrix.
                                                    if (ctri < MainWindow.picturebox_size_new && ctri < MainWindow.innermatrix_array_length_aff && MainWindow.exit_flag == 0)
                                                    {
                                                        alpha = 255;
                                                        if (MainWindow.bmp_colSp != null)
                                                        {
                                                            System.Drawing.Color nodeColour = default(System.Drawing.Color);
                                                            MainWindow.distr_val_to_colspectrum_rgb((int)MainWindow.bmp_nodematrix_copy_aff[ctri], ref nodeColour, MainWindow.SHORT_RANGE_HALF, MainWindow.bmp_colSp);
                                                            bmpBrush.Color = nodeColour;
                                                            graphBmp.FillRectangle(bmpBrush, ci * MainWindow.node_area_width + MainWindow.offset_width, rgi * MainWindow.node_area_height + MainWindow.offset_height,
                                                                MainWindow.node_area_width, MainWindow.node_area_height);
                                                        }// if(MainWindow.bmp_colSp != null)
                                                        else
                                                        {
                                                            System.Windows.MessageBox.Show("No Bitmap found!");
                                                        }// else => if (MainWindow.bmp_colSp != null)

                                                    }
                                                    ctri++;
                                                }//for (int ci = 0; ci < MainWindow.node_area_multiple; ci++)
                                            }//for (int rgi = 0; rgi < MainWindow.node_area_multiple; rgi++)

                                    }//if (MainWindow.exit_flag == 0 && !MainWindow.grid_on_flag)

                                    #endregion
                                }//if (bmp_nodematrix_copy_red != null && bmp_nodematrix_copy_aff != null)
                                frameArgs.WebCamImage = bitmap2.GetThumbnailImage(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT, null, IntPtr.Zero);
                                ImageCaptured(this, frameArgs);
                                MainWindow.pictureBox1.Image = frameArgs.WebCamImage;
                            }// if (MainWindow.matrix_display_flag == 3 && MainWindow.matrix_nodes_display_flag == 11 && MainWindow.node_type_flag == 0)



                            // Type display: each node of bmp_nodematrix_copy_type is drawn as a
                            // solid cell coloured by its type code. Like mode 3 affective, it
                            // draws only without the grid.
                            if (MainWindow.matrix_display_flag == 9 && MainWindow.node_type_flag == 1) // type mode no feed but circles ('black/red')
                            {
                                // Declared outside the loops, so a type code other than 0, 1 or 2
                                // keeps the colour of the previous cell. Such a code in the first
                                // cell draws black.
                                byte red_color = 0, green_color = 0, blue_color = 0;

                                if (MainWindow.bmp_nodematrix_copy_type != null)
                                {
                                    MainWindow.picturebox_size_new = MainWindow.picturebox_size;
                                    #region radio_9_image_proc

                                    int ctri = 0;

                                    if (MainWindow.exit_flag == 0 && !MainWindow.grid_on_flag)
                                    {
                                            if (!MainWindow.node_area_tuned_flag)
                                            {
                                                // radio 9 nogridded note geometry calcs

                                                #region radio_9_nogridded_note_geometry_calcs
                                                MainWindow.node_type_nogrid_calcs();
                                                #endregion
                                            }// !MainWindow.node_area_tuned_flag

                                            // radio 9 nogridded image proc
                                            for (int i = 0; i < MainWindow.node_area_multiple; i++)
                                            {
                                                for (int j = 0; j < MainWindow.node_area_multiple; j++)
                                                {
                                                    if (ctri < MainWindow.picturebox_size_new && ctri < MainWindow.innermatrix_array_length && MainWindow.exit_flag == 0)
                                                    {
                                                        alpha = 255;
                                                        // Type 0 is gray, 1 is red and 2 is orange.
                                                        if (MainWindow.bmp_nodematrix_copy_type[ctri] == 0)
                                                        {
                                                            red_color = 150;
                                                            green_color = 150;
                                                            blue_color = 150;
                                                        }
                                                        else if (MainWindow.bmp_nodematrix_copy_type[ctri] == 1)
                                                        {
                                                            red_color = 255;
                                                            green_color = 0;
                                                            blue_color = 0;
                                                        }
                                                        else if (MainWindow.bmp_nodematrix_copy_type[ctri] == 2)
                                                        {
                                                            red_color = 255;
                                                            green_color = 170;
                                                            blue_color = 0;
                                                        }
                                                            
                                                        bmpBrush.Color = System.Drawing.Color.FromArgb(alpha, red_color, green_color, blue_color);
                                                        graphBmp.FillRectangle(bmpBrush, j  * MainWindow.node_area_width + MainWindow.offset_width, i  * MainWindow.node_area_height + MainWindow.offset_height,
                                                                MainWindow.node_area_width, MainWindow.node_area_height);

                                                    }
                                                    ctri++;
                                                }//for (int j = 0; j < MainWindow.node_area_multiple; j++)
                                            }//for (int i = 0; i < MainWindow.node_area_multiple; i++)

                                    }//if (MainWindow.exit_flag == 0 && !MainWindow.grid_on_flag)

                                    #endregion
                                }// if (MainWindow.bmp_nodematrix_copy_type != null)

                                frameArgs.WebCamImage = bitmap2.GetThumbnailImage(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT, null, IntPtr.Zero);
                                ImageCaptured(this, frameArgs);
                                MainWindow.pictureBox1.Image = frameArgs.WebCamImage;

                            }



                            // >> beg display raw matrix

                            if (MainWindow.matrix_display_flag == 7 && MainWindow.node_type_flag == 0) // no feed but circles ('black/red') mixed with node region types
                            {
                                // As in the type display, these carry over between cells, so
                                // unlisted region codes repeat the previous cell's colour, or
                                // black for the first cell.
                                byte red_color = 0, green_color = 0, blue_color = 0;

                                if (MainWindow.bmp_out_regionnode_array != null)
                                {
                                    MainWindow.picturebox_size_new = MainWindow.picturebox_size;
                                    #region radio_7_image_proc
                                    if (MainWindow.exit_flag == 0)
                                    {
                                        if (MainWindow.grid_on_flag)
                                        {
                                            if (!MainWindow.node_area_tuned_flag)
                                            {
                                                // radio 7 gridded node geometry calcs

                                                #region radio_7_gridded_note_geometry_calcs
                                                MainWindow.radioBtn7_grid_calcs();
                                                #endregion
                                            }// !MainWindow.node_area_tuned_flag

                                            // Region cells are bounded by
                                            // bmp_out_regionnode_array_length rather than by the
                                            // array's own Length.
                                            int ctr1 = 0;
                                            // radio 7 gridded image proc
                                            for (int i = 0; i < MainWindow.node_area_multiple; i++)
                                            {
                                                for (int j = 0; j < MainWindow.node_area_multiple; j++)
                                                {
                                                    if (ctr1 < MainWindow.picturebox_size_new && ctr1 < MainWindow.bmp_out_regionnode_array_length && MainWindow.exit_flag == 0)
                                                    {
                                                        alpha = 255;

                                                        // Region codes are coloured in pairs and groups: 1
                                                        // and 4 red; 2 and 5 blue; 3, 6 and 7 gray; 8
                                                        // orange; 9 light blue; 10 near white; 0 white.
                                                        if (MainWindow.bmp_out_regionnode_array[ctr1] == 1 || MainWindow.bmp_out_regionnode_array[ctr1] == 4)
                                                        {
                                                            red_color = 255;
                                                            green_color = 0;
                                                            blue_color = 0;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 2 || MainWindow.bmp_out_regionnode_array[ctr1] == 5)
                                                        {
                                                            red_color = 0;
                                                            green_color = 0;
                                                            blue_color = 255;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 3 || MainWindow.bmp_out_regionnode_array[ctr1] == 6 || MainWindow.bmp_out_regionnode_array[ctr1] == 7)
                                                        {
                                                            red_color = 150;
                                                            green_color = 150;
                                                            blue_color = 150;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 8)
                                                        {
                                                            red_color = 255;
                                                            green_color = 170;
                                                            blue_color = 0;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 9)
                                                        {
                                                            red_color = 0;
                                                            green_color = 200;
                                                            blue_color = 255;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 10)
                                                        {
                                                            red_color = 250;
                                                            green_color = 250;
                                                            blue_color = 250;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 0)
                                                        {
                                                            red_color = 255;
                                                            green_color = 255;
                                                            blue_color = 255;
                                                        }

                                                        bmpBrush.Color = System.Drawing.Color.FromArgb(alpha, red_color, green_color, blue_color);
                                                        // The gridded layout uses the +1 pixel spacing, as
                                                        // in mode 2.
                                                        graphBmp.FillRectangle(bmpBrush, j * (MainWindow.node_area_width+1) + MainWindow.offset_width, i * (MainWindow.node_area_height+1) + MainWindow.offset_height,
                                                                MainWindow.node_area_width, MainWindow.node_area_height);
                                                    }
                                                    ctr1++;
                                                }//for (int j = 0; j < MainWindow.node_area_multiple; j++)
                                            }//for (int i = 0; i < MainWindow.node_area_multiple; i++)
                                        }
                                        else// no grid
                                        {
                                            if (!MainWindow.node_area_tuned_flag)
                                            {
                                                // radio 7 nogridded node geometry calcs

                                                #region radio_7_nogridded_note_geometry_calcs
                                                MainWindow.radioBtn7_nogrid_calcs();
                                                #endregion
                                            }// !MainWindow.node_area_tuned_flag

                                            int ctr1 = 0;
                                            // radio 7 nogridded image proc
                                            for (int i = 0; i < MainWindow.node_area_multiple; i++)
                                            {
                                                for (int j = 0; j < MainWindow.node_area_multiple; j++)
                                                {
                                                    if (ctr1 < MainWindow.picturebox_size_new && ctr1 < MainWindow.bmp_out_regionnode_array_length && MainWindow.exit_flag == 0)
                                                    {
                                                        alpha = 255;

                                                        if (MainWindow.bmp_out_regionnode_array[ctr1] == 1 || MainWindow.bmp_out_regionnode_array[ctr1] == 4)
                                                        {
                                                            red_color = 255;
                                                            green_color = 0;
                                                            blue_color = 0;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 2 || MainWindow.bmp_out_regionnode_array[ctr1] == 5)
                                                        {
                                                            red_color = 0;
                                                            green_color = 0;
                                                            blue_color = 255;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 3 || MainWindow.bmp_out_regionnode_array[ctr1] == 6 || MainWindow.bmp_out_regionnode_array[ctr1] == 7)
                                                        {
                                                            red_color = 150;
                                                            green_color = 150;
                                                            blue_color = 150;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 8)
                                                        {
                                                            red_color = 255;
                                                            green_color = 170;
                                                            blue_color = 0;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 9)
                                                        {
                                                            red_color = 0;
                                                            green_color = 200;
                                                            blue_color = 255;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 10)
                                                        {
                                                            // In the plain layout code 10 is drawn at 200 gray,
                                                            // against 250 in the gridded layout.
                                                            red_color = 200;
                                                            green_color = 200;
                                                            blue_color = 200;
                                                        }
                                                        else if (MainWindow.bmp_out_regionnode_array[ctr1] == 0)
                                                        {
                                                            red_color = 255;
                                                            green_color = 255;
                                                            blue_color = 255;
                                                        }

                                                        bmpBrush.Color = System.Drawing.Color.FromArgb(alpha, red_color, green_color, blue_color);
                                                        graphBmp.FillRectangle(bmpBrush, j * MainWindow.node_area_width +MainWindow.offset_width, i * MainWindow.node_area_height + MainWindow.offset_height,
                                                                MainWindow.node_area_width, MainWindow.node_area_height);
                                                    }
                                                    ctr1++;
                                                }//for (int j = 0; j < MainWindow.node_area_multiple; j++)
                                            }//for (int i = 0; i < MainWindow.node_area_multiple; i++)
                                        }// else => if (MainWindow.grid_on_flag)

                                    }//if (MainWindow.exit_flag == 0)

                                    #endregion
                                }// if (MainWindow.bmp_out_regionnode_array != null)

                                frameArgs.WebCamImage = bitmap2.GetThumbnailImage(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT, null, IntPtr.Zero);
                                ImageCaptured(this, frameArgs);
                                MainWindow.pictureBox1.Image = frameArgs.WebCamImage;
                                
                            }

                            // the following are basic blank_grid and vid_org output displays:
                            if (MainWindow.matrix_display_flag == 4 && MainWindow.node_type_flag == 0) // blank grid + bmp_out_array
                            {
                                // get bitmap from original output data, (bugfix - bitmap processing sometimes fails to render by ptr and copy succeeds)
                                MainWindow.pictureBox1.Image = CopyDataToBitmap_byte(MainWindow.bmp_in_array1, MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
                            }// if (MainWindow.matrix_display_flag == 4 && MainWindow.node_type_flag == 0)

                            // Mode 8 overlays node values on a reduced copy of the camera image.
                            // It needs both input arrays, a reduction factor above 1, and bmp_area
                            // larger than the node count.
                            if (MainWindow.matrix_display_flag == 8 && MainWindow.node_type_flag == 0 &&
                                MainWindow.bmp_in_array1 != null && MainWindow.bmp_in_array1_red != null
                                && MainWindow.bmp_matrix_fraction > 1 && MainWindow.bmp_out_array1 != null
                                && MainWindow.bmp_area > MainWindow.bmp_out_array1.Length) // blank grid + bmp_out_array
                            {
                                // Number of pixels in the packed input, at three bytes per pixel.
                                int length1 = MainWindow.bmp_in_array1.Length / 3;
                                // Pixels per node, minus one. For example, 1000 pixels over 100
                                // nodes gives 1000 / 100 − 1 = 9; the branch continues only when
                                // this is above 1.
                                int fraction = length1 / MainWindow.bmp_out_array1.Length - 1;

                                if (fraction > 1)
                                {
                                    // One byte per pixel, holding the node value converted into
                                    // the byte range.
                                    byte[] byteArray1 = new byte[length1];
                                    int iterCtr = 0;
                                    int iterCtr1 = 0;

                                    for (int i = 0; i < length1; i++)
                                    {
                                        // Wraps the node index back to 0 once every node has been
                                        // used.
                                        if (iterCtr >= MainWindow.bmp_out_array1.Length)
                                        {
                                            iterCtr = 0;
                                        }
                                        byteArray1[i] = (byte)MainWindow.val_to_rgb_range_extended_int(MainWindow.high_num_end, MainWindow.BYTE_RANGE, MainWindow.bmp_out_array1[iterCtr]);

                                        // Advances at i = 0, 9, 18, … for a fraction of 9. Node 0
                                        // therefore fills only byte 0, and each later node fills
                                        // nine bytes, e.g. node 1 covers bytes 1 to 9.
                                        if (iterCtr1 % fraction == 0)
                                        {
                                            iterCtr++;
                                        }

                                        iterCtr1++;
                                    }

                                    // Rebuilds a bitmap from the packed input, shrinks it by
                                    // bmp_matrix_fraction, and applies processImageAI using
                                    // matrix_display_proc_flag as its mode. It then scales the
                                    // result back up by the same factor and stretches it into the
                                    // picture box.
                                    Bitmap imgd1 = CopyDataToBitmap_byte(MainWindow.bmp_in_array1, MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
                                    Bitmap imgd2 = (Bitmap)resizeImage(imgd1, MainWindow.VI_WIDTH / MainWindow.bmp_matrix_fraction, MainWindow.VI_HEIGHT / MainWindow.bmp_matrix_fraction);
                                    Bitmap imgd3 = processImageAI(imgd2, byteArray1, MainWindow.matrix_display_proc_flag, MainWindow.bmp_matrix_fraction);
                                    MainWindow.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
                                    MainWindow.pictureBox1.Image = upsizeImage(imgd3, MainWindow.bmp_matrix_fraction);
                                    // The two intermediate bitmaps are disposed here; the upscaled
                                    // image now belongs to the picture box.
                                    imgd1.Dispose();
                                    imgd2.Dispose();

                                    GC.Collect();

                                }//if (fraction > 1)

                            }// if (MainWindow.matrix_display_flag == 8 && MainWindow.node_type_flag == 0)
                            
                        }// if (!MainWindow.bypass_ai_flag)

                    }// try
                    catch
                    {
                        // Any exception in rendering ends the frame early. The error flag stays
                        // false, so the stream keeps running and the next frame starts fresh.
                        MainWindow.video_error_flag = false;
                    }

               }
                else
                {
                    // Reached when no frame has arrived yet or when exit_flag is nonzero. It shows
                    // a modal error, stops the camera through Stop, and marks the video as failed.
                    errorDialogWindow a = new errorDialogWindow();  a.msgLabel.Text = "Video error:\nno processing\nof video stream";    a.ShowDialog();
                    Stop();
                    MainWindow.video_error_flag = true;
                    GC.Collect();
                }
        }

        #endregion

        #region image usefull methods

        /// <summary>
        /// Returns a new bitmap scale times larger in each dimension, with the source drawn into it
        /// using bilinear interpolation from (1, 1). The top row and left column stay blank. For
        /// example, an 80 by 60 source at scale 4 gives 320 by 240 with the image drawn 319 by 239.
        /// A scale of 0 makes the Bitmap constructor throw ArgumentException.
        /// </summary>
        public static Image upsizeImage(Image imgToResize, int scale)
        {
            int sourceWidth = imgToResize.Width * scale;
            int sourceHeight = imgToResize.Height * scale;

            Bitmap b = new Bitmap(sourceWidth, sourceHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.DrawImage(imgToResize, 1, 1, sourceWidth - 1, sourceHeight - 1);
            g.Dispose();
            return b;
        }

        /// <summary>
        /// Fits the image inside width by height while keeping its aspect ratio, using the smaller
        /// of the two ratios for both axes. For example, 640 by 480 into 320 by 320 uses ratio 0.5
        /// and gives 320 by 240. The draw starts at (1, 1), so the top row and left column stay
        /// blank.
        /// </summary>
        public static Bitmap downsizeImage_bmp(Bitmap imgToResize, int width, int height)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)width / (float)sourceWidth);
            nPercentH = ((float)height / (float)sourceHeight);

            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
            }
            else
            {
                nPercent = nPercentW;
            }

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 1, 1, destWidth, destHeight);
            g.Dispose();
            return b;
        }

        /// <summary>
        /// Stretches the image to width by height without keeping the aspect ratio: in both
        /// branches the width uses the width ratio and the height uses the height ratio. For
        /// example, 320 by 240 to 80 by 60 gives 80 by 60.
        /// </summary>
        public static Image resizeImage(Image imgToResize, int width, int height)
        {
            int destWidth = 0, destHeight = 0;
            try
            {
                int sourceWidth = imgToResize.Width;
                int sourceHeight = imgToResize.Height;

                float nPercent = 0;
                float nPercentW = 0;
                float nPercentH = 0;

                nPercentW = ((float)width / (float)sourceWidth);
                nPercentH = ((float)height / (float)sourceHeight);

                if (nPercentH < nPercentW)
                {
                    nPercent = nPercentH;
                    destWidth = (int)(sourceWidth * nPercentW);
                    destHeight = (int)(sourceHeight * nPercentH);
                }
                else
                {
                    nPercent = nPercentW;
                    destWidth = (int)(sourceWidth * nPercent);
                    destHeight = (int)(sourceHeight * nPercentH);
                }


                Bitmap b = new Bitmap(destWidth, destHeight);
                Graphics g = Graphics.FromImage(b);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
                g.Dispose();
                return b;
            }
            catch
            {
                // Any exception, including a zero target size, shows this modal message and
                // returns a blank VI-sized bitmap, so callers always receive an image.
                errorDialogWindow a = new errorDialogWindow();
                a.msgLabel.Text = "Error:\nOut of memory.";
                a.ShowDialog();

                return new Bitmap(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT);
            }
        }// public Image resizeImage(Image imgToResize, int width, int height) {
        #endregion
        // special AForge EventHandler

        void video_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            // AForge raises NewFrame on its capture thread. In AI mode the frame goes through
            // process_bitmap; in bypass mode it goes straight into the picture box.
            if (!MainWindow.bypass_ai_flag)
            {
                #region ai_path
                try
                {
                    // The clone gives this handler its own copy of the frame to resize and then
                    // dispose.
                    Bitmap image = (Bitmap)eventArgs.Frame.Clone();

                    // Replaces the static bitmap1 with a VI-sized copy. The previous bitmap1 is
                    // not disposed here; process_bitmap disposes each one it copies.
                    bitmap1 = new Bitmap(image, new System.Drawing.Size(MainWindow.VI_WIDTH, MainWindow.VI_HEIGHT));
                    image.Dispose();

                    // Invoke is synchronous, so this handler does not return until process_bitmap
                    // has finished on the UI thread. Rendering and drawing on graphBmp and bitmap2
                    // therefore happen only on that thread.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            process_bitmap();
                        }


                    ));
                }
                catch
                {

                }
                #endregion
            }
            else
            {
                #region interactive display path
                // The old image is disposed only after the new frame is in place, so the box never
                // holds a disposed image.
                Image ImagetoDispose = LandaRia.MainWindow.pictureBox1.Image;
                LandaRia.MainWindow.pictureBox1.Image = (Bitmap)eventArgs.Frame.Clone(); //<--Update your delegate with the new VideoCapture Frame
                ImagetoDispose.Dispose();
                #endregion
            }
        }

        //subroutine to Start and set up web cam stream
        public void Start(ulong FrameNum)
        {
            // Start stops any running capture first. It then lists devices, picks one either
            // directly from the saved index or through webcamSelectWindow, and starts it with
            // video_NewFrame attached. Any exception, such as webcam_select_index being out of
            // range for the current device list, lands in the catch at the end.
            try
            {
                // Stop also saves the selection file if a capture was running, so a restart writes
                // the old selection before the device list is read again.
                Stop();//<-- Stop everything

                //<-- Connect to the driver and get info
                
                videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                LandaRia.MainWindow.webcam_count = videoDevices.Count;

                // With no video device, the user chooses between exiting and carrying on without a
                // camera.
                if (LandaRia.MainWindow.webcam_count == 0)
                {
                    choiceDialogWindow a = new choiceDialogWindow();
                    a.msgLabel.Content = "Error wc1: No webcam driver\nfound.\n\nClick CANCEL or\nClick OK to exit program";
                    a.Visibility = Visibility.Visible;
                    a.label1.Foreground = System.Windows.Media.Brushes.OrangeRed;
                    a.ShowDialog();

                    // An ok_flag of 0 or more ends the process with exit code 0. Otherwise Start
                    // returns without opening any device.
                    if (choiceDialogWindow.ok_flag >= 0)
                    {
                        System.Environment.Exit(0);
                    }
                    
                }
                else
                {
                    #region webcam_selection
                    // The device set counts as unchanged only if every current device name matches
                    // the stored name at the same index. A stored list that is too short also
                    // marks it as changed.
                    LandaRia.MainWindow.webcam_same_flag = true;
                    for (int i = 0; i < LandaRia.MainWindow.webcam_count; i++)
                    {
                        //check to see if webcam set changed
                        if (i >= LandaRia.MainWindow.videoDevices_list.Count || videoDevices[i].Name != LandaRia.MainWindow.videoDevices_list[i])
                        {
                            //no same webcam conditions apply
                            LandaRia.MainWindow.webcam_same_flag = false;
                        }
                    }

                    // The saved index is reused without asking only when the names match, the
                    // device count equals the previous count, and the select-once flag is set.
                    if (LandaRia.MainWindow.webcam_same_flag && LandaRia.MainWindow.webcam_count_prev == LandaRia.MainWindow.webcam_count)
                    {
                        if (LandaRia.MainWindow.webcam_select_once_flag == true)
                        {
                            LandaRia.MainWindow.webcam_count_prev = LandaRia.MainWindow.webcam_count;
                            // Opens the device by its moniker string; Start then begins capture,
                            // and frames arrive in video_NewFrame.
                            videoSource = new VideoCaptureDevice(videoDevices[LandaRia.MainWindow.webcam_select_index].MonikerString);//<--extract the videoSource from the videoDevices
                            videoSource.NewFrame += new NewFrameEventHandler(video_NewFrame);//<-- if found, create new frames
                            videoSource.Start();
                            LandaRia.MainWindow.webcam_started_flag = true;
                        }
                        else
                        {
                            // Rebuilds the stored name list and the parallel index list from the
                            // current devices, so the selection window and the saved file see the
                            // same order as videoDevices.
                            LandaRia.MainWindow.videoDevices_list.Clear(); //<-- control contents cleared
                                                                           //<-- Load names into control 
                            LandaRia.MainWindow.videoDevices_index_list.Clear();// <-- just clear contents
                            for (int i = 0; i < LandaRia.MainWindow.webcam_count; i++)
                            {
                                LandaRia.MainWindow.videoDevices_list.Add(videoDevices[i].Name);
                                LandaRia.MainWindow.videoDevices_index_list.Add(i);
                            }

                            // A new selection window is shown modally, so webcam_select_index is
                            // read after the user chooses. An existing window is only activated
                            // without waiting, so the current index is used at once.
                            if (LandaRia.MainWindow.wcSWin == null)
                            {
                                LandaRia.MainWindow.wcSWin = new webcamSelectWindow();
                                LandaRia.MainWindow.wcSWin.ShowDialog();
                            }
                            else if (LandaRia.MainWindow.wcSWin != null)
                            {
                                if (!LandaRia.MainWindow.wcSWin.IsActive)
                                {
                                    LandaRia.MainWindow.wcSWin.Activate();
                                }
                            }

                            // Records the count for the next Start to compare against.
                            LandaRia.MainWindow.webcam_count_prev = LandaRia.MainWindow.webcam_count;
                            videoSource = new VideoCaptureDevice(videoDevices[LandaRia.MainWindow.webcam_select_index].MonikerString);//<--extract the videoSource from the videoDevices
                            videoSource.NewFrame += new NewFrameEventHandler(video_NewFrame);//<-- if found, create new frames
                            videoSource.Start();
                            LandaRia.MainWindow.webcam_started_flag = true;
                        }

                    }// end MAINWINDOW.webcam_same ...
                    else
                    {
                        // Changed device set: the lists are rebuilt and the user is asked to
                        // choose, as in the path above.
                        LandaRia.MainWindow.videoDevices_list.Clear(); //<-- control contents cleared
                                                                       //<-- Load names into control 
                        LandaRia.MainWindow.videoDevices_index_list.Clear();// <-- just clear contents
                        for (int i = 0; i < LandaRia.MainWindow.webcam_count; i++)
                        {
                            LandaRia.MainWindow.videoDevices_list.Add(videoDevices[i].Name);
                            LandaRia.MainWindow.videoDevices_index_list.Add(i);
                        }
                        if (LandaRia.MainWindow.wcSWin == null)
                        {
                            LandaRia.MainWindow.wcSWin = new webcamSelectWindow();
                            LandaRia.MainWindow.wcSWin.ShowDialog();
                        }
                        else if (LandaRia.MainWindow.wcSWin != null)
                        {
                            if (!LandaRia.MainWindow.wcSWin.IsActive)
                            {
                                LandaRia.MainWindow.wcSWin.Activate();
                            }
                        }

                        LandaRia.MainWindow.webcam_count_prev = LandaRia.MainWindow.webcam_count;
                        videoSource = new VideoCaptureDevice(videoDevices[LandaRia.MainWindow.webcam_select_index].MonikerString);//<--extract the videoSource from the videoDevices
                        videoSource.NewFrame += new NewFrameEventHandler(video_NewFrame);//<-- if found, create new frames
                        videoSource.Start();
                        LandaRia.MainWindow.webcam_started_flag = true;
                    }

                    #endregion
                }
            }
            catch
            {
                // Sets no_webcam_flag, tells the user, and stops whatever was started.
                LandaRia.MainWindow.no_webcam_flag = true;
                errorDialogWindow a = new errorDialogWindow();
                a.msgLabel.Text = "No video:\nPlease check your webcam\nOR: Restart Octam with\nconnected webcam/s";
                a.ShowDialog();

                Stop();
            }

        }// public void Start(ulong FrameNum)

        // function to convert short array into bitmap
        public System.Drawing.Bitmap CopyDataToBitmap_short(short[] data, int width, int height)
        {
            //Here create the Bitmap to the know height, width and format
            Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            //Create a BitmapData and Lock all pixels to be written 
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                                 System.Drawing.Imaging.ImageLockMode.WriteOnly, bmp.PixelFormat);

            //Copy the data from the short array into BitmapData.Scan0
            System.Runtime.InteropServices.Marshal.Copy(data, 0, bmpData.Scan0, data.Length);

            //Unlock the pixels
            bmp.UnlockBits(bmpData);

            // The returned bitmap holds the shorts copied raw into its pixel buffer. Marshal.Copy
            // writes data.Length shorts, which is twice that many bytes. For example, a 4 by 2
            // bitmap has a Stride of 12 and a 24-byte buffer, which 12 shorts fill exactly.
            return bmp;
        }

        /// <summary>
        /// Copies data as one block into the bitmap's buffer, with no per-row handling. Rows line
        /// up only when width × 3 is a multiple of 4, so that Stride equals width × 3. data.Length
        /// must not exceed Stride × height.
        /// </summary>
        public static Bitmap CopyDataToBitmap_byte(byte[] data, int width, int height)
        {
            //Here create the Bitmap to the know height, width and format
            Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            //Create a BitmapData and Lock all pixels to be written 
            System.Drawing.Imaging.BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                                 System.Drawing.Imaging.ImageLockMode.WriteOnly, bmp.PixelFormat);

            //Copy the data from the byte array into BitmapData.Scan0
            System.Runtime.InteropServices.Marshal.Copy(data, 0, bmpData.Scan0, data.Length);

            //Unlock the pixels
            bmp.UnlockBits(bmpData);

            return bmp;
        }//static public Bitmap CopyDataToBitmap_byte(byte[] data, int width, int height)

        // convert array of ints into array of bytes (without size checks!)
        public void int_to_byte_array(int[] iarray, byte[] barray)
        {
            // Keeps only the low byte of each int, so 300 becomes 44 and −1 becomes 255. barray
            // must be at least as long as iarray.
            for (int i = 0; i < iarray.Length; i++)
            {
                barray[i] = (byte)iarray[i];
            }
        }// public void int_to_byte_array(int[] iarray, byte[] barray)

        public void CloseVideoSource()
        {
            // Acts only on a running device. SignalToStop asks the capture thread to end without
            // waiting for it. The static reference is then cleared, and DoEvents pumps pending
            // Windows Forms messages.
            if (videoSource != null)
                if (videoSource.IsRunning)
                {
                    videoSource.SignalToStop();
                    videoSource = null;
                    System.Windows.Forms.Application.DoEvents();

                }
        }//public void CloseVideoSource()

        //subroutine to completely stop the web cam stream
        public void Stop()
        {
            // If a capture was started, Stop first saves the selection. It then stops the device,
            // clears the device list and resets webcam_started_flag. Before any device exists,
            // videoSource is null, so videoSource.Stop() throws and the outer catch ends Stop
            // quietly.
            try
            {
                if (LandaRia.MainWindow.webcam_started_flag)
                {
                    try
                    {
                        // FileMode.Create replaces any existing file. BinaryWriter writes the
                        // header, then the device count, each name as a length-prefixed string,
                        // the selected index and the select-once flag, in that order; whatever
                        // reads the file must use the same order.
                        using (BinaryWriter writer = new BinaryWriter(File.Open(LandaRia.MainWindow.file_path_name_wcselection, FileMode.Create)))
                        {
                            writer.Write(LandaRia.MainWindow.file_header_wcselection);
                            writer.Write(LandaRia.MainWindow.webcam_count);
                            for (int i = 0; i < LandaRia.MainWindow.webcam_count; i++)
                            {
                                // Writes webcam_count names, so videoDevices_list must have at
                                // least that many entries. A shorter list throws partway through,
                                // leaving a partial file and showing the dialog below.
                                writer.Write(LandaRia.MainWindow.videoDevices_list[i]);
                            }
                            writer.Write(LandaRia.MainWindow.webcam_select_index);
                            writer.Write(LandaRia.MainWindow.webcam_select_once_flag);
                        }// using (BinaryWriter writer = new BinaryWriter(File.Open(file_path, FileMode.Create)))
                    }
                    catch
                    {
                        errorDialogWindow a = new errorDialogWindow(); a.msgLabel.Text = "Error:\r\nInvalid webcam settings file.\r\nDelete wcxssel.wccol\r\nand restart Octam."; a.ShowDialog();
                    }
                }// if (LandaRia.MainWindow.webcam_started_flag)
                // Stops the device and clears the device list. webcam_started_flag is reset only
                // if both calls succeed.
                videoSource.Stop();
                videoDevices.Clear();
                LandaRia.MainWindow.webcam_started_flag = false;
            }
            catch
            {

            }
        }
    }//public class WebCamCapture : System.Windows.Forms.UserControl
}//
