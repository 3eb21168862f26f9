/*
 * Tears down and resets the main window, stores the resize choice, switches tooltips on and off,
 * and starts or stops the shape window that runs through nsh. The settings files share one layout:
 * a BinaryWriter string header followed by Int32 values. On reading, the values are taken only
 * when the header string matches; otherwise the fields keep what they held. The run button toggles
 * on run_ShapeW_flag, which is read back from nsh on every click. On start it loads or centres the
 * window position, pushes colour and shape flags to nsh, then runs nsh.ShapeW_start_OW on a
 * background thread; on stop it saves the position first and then stops the loop. clear_all undoes
 * the whole setup, and check_resizing reads back what the resize checkbox handlers write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading;
using System.Timers;
using System.Runtime;
//WPF name space
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
//xceed
using Xceed.Wpf.Toolkit;
using Xctk=Xceed.Wpf.Toolkit;
//WinForm namespace
using Drawing=System.Drawing;
//webcamera imports
using LandaRia;
using WinFormControls = System.Windows.Forms;

namespace LandaRia
{
        public partial class MainWindow : System.Windows.Window
        {
        /// <summary>
        /// Returns true when this process is 64-bit, or when it is a 32-bit process under WOW64,
        /// which happens only on 64-bit Windows. IntPtr.Size is 8 in a 64-bit process and 4 in a
        /// 32-bit one, so only the 4-byte case needs the system query below.
        /// </summary>
        public static bool Is64BitOperatingSystem() {
        // Check if this process is natively 64-bit
        if (IntPtr.Size == 8){
        // 64-bit programs run only on 64-bit
        return true;
        }
        // 32-bit programs run on both 32-bit and 64-bit Windows
        // Detect whether the current process is a 32-bit process being emulated on a 64-bit system..
        bool isWow64;
        // The && chain short-circuits left to right. IsWow64Process is called only once kernel32
        // is known to export it, so no missing entry point is looked up. The call must also
        // succeed and set isWow64 true for the result to be true.
        return DoesWin32MethodExist("kernel32.dll", "IsWow64Process") && IsWow64Process(GetCurrentProcess(), out isWow64) && isWow64;
        }

        /// <summary>
        /// Reports whether a module already loaded in this process exports the named function,
        /// without loading the module or calling the function.
        /// </summary>
        private static bool DoesWin32MethodExist(string moduleName, string methodName) {
        // GetModuleHandle looks only among modules already mapped into the process and returns
        // zero when the module is not among them, so an unloaded module counts as missing.
        IntPtr moduleHandle = GetModuleHandle(moduleName);
        if (moduleHandle == IntPtr.Zero)  {
        return false;
        }
        // GetProcAddress returns zero when the export is absent, so any non-zero address means the
        // named function exists in that module.
        return GetProcAddress(moduleHandle, methodName) != IntPtr.Zero;
        }

        /// <summary>
        /// Returns the GUI to its pre-initialisation state. It closes the child windows, signals
        /// cuO and frees its node matrix, stops the shape loop, webcam and audio, hides every
        /// description control, and re-applies the webcam capture settings.
        /// </summary>
        private void clear_all()  {
        //if whole of INIT GUI not activated, clear all decsription labels etc
        if (seW != null)  {
        seW.Close();
        }

        if (grW != null)  {
        grW.Close();
        }

        if (cuO != null)  {
        //CUDA,free everything
        cuO.get_stop_flag(1);
        cuO.get_exit_flag(1);
        cuO.free_node_matrix_dll(n_rows, n_cols, e_rows);
        }

        if (nsh!=null) {
        // run_ShapeW_flag is refreshed from nsh rather than taken from the field, and the stop
        // call is made only when nsh reports 1.
        run_ShapeW_flag=nsh.retrieve_run_ShapeW_flag(); // tells whether OpenGL part of the program still running
        if (run_ShapeW_flag == 1) {
        nsh.ShapeW_stop_OW() ;
        }
        }

        if (listen_flag == true) {
        // Clearing listen_flag_prev stops runShapeWorldBtn_Click from invoking listenBtn the next
        // time the shape window starts or stops.
        listen_flag_prev=false;
        ik_audio_stop=false;
        }

        // The webcam is stopped only when videoOnFlag says capture is on, while recplay_exit on
        // ikAudioInterrecplay is called on every reset.
        if (videoOnFlag == true)  {
        WebCamCap.Stop();
        }

        ikAudioInterrecplay.recplay_exit();

        if (listen_flag == true) {
        listen_flag_prev=false;
        ik_audio_stop=false;
        }

        speakLbl.Visibility = Visibility.Hidden;
        listenBtn.Visibility = Visibility.Hidden;
        graphBtn.Visibility = Visibility.Hidden;

        // Opacity is a double where anything at or above 1 draws fully opaque, so 100 gives each
        // label full opacity again before it is hidden, and a label shown later appears at full
        // strength.
        label1.Opacity = 100;
        label1.Visibility = Visibility.Hidden;
        label2.Opacity = 100;
        label2.Visibility = Visibility.Hidden;
        label2_CUDA.Opacity = 100;
        label2_CUDA.Visibility = Visibility.Hidden;
        label2_1.Opacity = 100;
        label2_1.Visibility = Visibility.Hidden;
        label2_2.Opacity = 100;
        label2_2.Visibility = Visibility.Hidden;
        label22.Opacity = 100;
        label22.Visibility = Visibility.Hidden;
        label22_1.Opacity = 100;
        label22_1.Visibility = Visibility.Hidden;
        label22_2.Opacity = 100;
        label22_2.Visibility = Visibility.Hidden;
        label3.Opacity = 100;
        label3.Visibility = Visibility.Hidden;
        label3_1.Opacity = 100;
        label3_1.Visibility = Visibility.Hidden;
        label3_2.Opacity = 100;
        label3_2.Visibility = Visibility.Hidden;
        label3_3.Opacity = 100;
        label3_3.Visibility = Visibility.Hidden;
        label4.Opacity = 100;
        label4.Visibility = Visibility.Hidden;
        label4_1.Opacity = 100;
        label4_1.Visibility = Visibility.Hidden;
        label4_2.Opacity = 100;
        label4_2.Visibility = Visibility.Hidden;
        label5.Opacity = 100;
        label5.Visibility = Visibility.Hidden;
        label5_1.Opacity = 100;
        label5_1.Visibility = Visibility.Hidden;
        label5_2.Opacity = 100;
        label5_2.Visibility = Visibility.Hidden;
        label6.Opacity = 100;
        label6.Visibility = Visibility.Hidden;
        label7.Opacity = 100;
        label7.Visibility = Visibility.Hidden;
        label8.Opacity = 100;
        label8.Visibility = Visibility.Hidden;
        label9.Opacity = 100;
        label9.Visibility = Visibility.Hidden;
        label9_1.Opacity = 100;
        label9_1.Visibility = Visibility.Hidden;
        matrixDefLabel.Opacity = 100;
        matrixDefLabel.Visibility = Visibility.Hidden;
        totalNodesLabel.Opacity = 100;
        totalNodesLabel.Visibility = Visibility.Hidden;
        totalNodesNoLabel.Opacity = 100;
        totalNodesNoLabel.Visibility = Visibility.Hidden;
        aiengCycleLabel.Opacity = 100;
        aiengCycleLabel.Visibility = Visibility.Hidden;
        aiengCycleNoLabel.Opacity = 100;
        aiengCycleNoLabel.Visibility = Visibility.Hidden;
        labelop1.Opacity = 100;
        labelop1.Visibility = Visibility.Hidden;
        labelop2.Opacity = 100;
        labelop2.Visibility = Visibility.Hidden;
        labelop2_1.Opacity = 100;
        labelop2_1.Visibility = Visibility.Hidden;

        // fillerLabel2 is the one control made visible here; every other control in this block is
        // hidden.
        fillerLabel2.Visibility = Visibility.Visible;

        AIEngDisplayLbl.Visibility = Visibility.Hidden;
        AIEngDisplayradioBtn1.Visibility = Visibility.Hidden;
        AIEngDisplayradioBtn2.Visibility = Visibility.Hidden;
        AIEngDisplayradioBtn3.Visibility = Visibility.Hidden;
        AIEngDisplayradioBtn7.Visibility = Visibility.Hidden;
        // The radio groups go back to their default choices: AIEngDisplayradioBtn1 in one group
        // and radioButton2 in the other.
        AIEngDisplayradioBtn1.IsChecked = true;
        AIEngDisplayradioBtn1.IsChecked = true;

        colourSpectrumLbl.Visibility = Visibility.Hidden;
        colourSequTxtLbl.Visibility = Visibility.Hidden;

        webcamLabel.Opacity = 100;
        webcamLabel.Visibility = Visibility.Hidden;
        audioLabel.Opacity = 100;
        audioLabel.Visibility = Visibility.Hidden;
        radioButton1.Visibility = Visibility.Hidden;
        radioButton2.Visibility = Visibility.Hidden;
        radioButton2.IsChecked = true;
        videoOpsChBx.Visibility= Visibility.Hidden;
        audioOpsChBx.Visibility= Visibility.Hidden;
        keyBOnChBx.Visibility= Visibility.Hidden;
        keypress1TxtBl.Visibility=Visibility.Hidden;
        keypress2TxtBl.Visibility=Visibility.Hidden;
        keypress3TxtBl.Visibility=Visibility.Hidden;
        keypress4TxtBl.Visibility=Visibility.Hidden;
        selectOnceChBx.Visibility=Visibility.Hidden;

        shapesLabel.Opacity = 100;
        shapesLabel.Visibility = Visibility.Hidden;
        runShapeWorldBtn.Opacity = 100;
        runShapeWorldBtn.Visibility = Visibility.Hidden;
        resetShapeWorldBtn.Opacity = 100;
        resetShapeWorldBtn.Visibility = Visibility.Hidden;
        hotkeyLBl.Visibility =  Visibility.Hidden;
        keyBLabel.Opacity = 100;
        keyBLabel.Visibility = Visibility.Hidden;

        error_flag = 1;
        memtest_error_flag = 1;
        settings_error_flag = 1;
        error_flag3 = 1;

        //webcam, used for displaying video capture camera used in video input mode
        //made 'global' so that its accessible in GUI
        pictureBox1.BorderStyle=WinFormControls.BorderStyle.Fixed3D;
        pictureBox1.SizeMode=WinFormControls.PictureBoxSizeMode.StretchImage;
        wFpictureBox1.Child=pictureBox1;

        wFpictureBox1.Visibility = Visibility.Hidden;

        // The capture size comes from VI_HEIGHT and VI_WIDTH, while location and size only place
        // the control. ImageCaptured is routed to WebCamCapture_ImageCaptured, with a capture
        // interval of 100.
        WebCamCap.CaptureHeight = VI_HEIGHT;
        WebCamCap.CaptureWidth = VI_WIDTH;
        WebCamCap.Location=new Drawing.Point(17,17);
        WebCamCap.Name = "WebCamCapture";
        WebCamCap.Size = new Drawing.Size(342, 252);
        WebCamCap.TabIndex = 0;
        WebCamCap.TimeToCapture_milliseconds = 100;
        WebCamCap.ImageCaptured -= WebCamCapture_ImageCaptured;
        WebCamCap.ImageCaptured += new WebCamCapture.WebCamEventHandler(WebCamCapture_ImageCaptured);

        // The start button label is restored, including its F5 hint.
        startButton.Content="Start"+" F5";
        }


        //-----------------------------------------------
        //resize with quality selection i.e. secondary image processing
        //-----------------------------------------------
        private void selectReSizeChBx_Checked(object sender, RoutedEventArgs e) {
        // Mode 2 is set in memory before the write. If the write fails, resize_mode stays 2 for
        // this session while the file keeps its old content.
        resize_mode=2;

        BinaryWriter bw = null;

        try {
                // Create a file to write to.
        using (bw = new BinaryWriter(File.Open(file_path_name_resizeselection, FileMode.Create))) {
        bw.Write(file_header_resizeselection);
        bw.Write(resize_mode);
        }
        }
        catch {
        errorDialogWindow errorW=new errorDialogWindow();
        string msg="Error:"+"\r\n"+"Invalid resize settings file."+"\r\n"+"Delete resssel"+".rescol"+"\r\n"+"and restart Sylero.";
        errorW.msgLabel.Text=msg;
        errorW.ShowDialog();

        return;
        }
        }


        private void selectReSizeChBx_Unchecked(object sender, RoutedEventArgs e) {
        // Same write as the checked handler but with mode 0, so the file follows the current
        // checkbox state.
        resize_mode=0;

        BinaryWriter bw = null;

        try {
                // Create a file to write to.
        using (bw = new BinaryWriter(File.Open(file_path_name_resizeselection, FileMode.Create))) {
        bw.Write(file_header_resizeselection);
        bw.Write(resize_mode);
        }
        }
        catch {
        errorDialogWindow errorW=new errorDialogWindow();
        string msg="Error:"+"\r\n"+"Invalid resize settings file."+"\r\n"+"Delete resssel"+".rescol"+"\r\n"+"and restart Sylero.";
        errorW.msgLabel.Text=msg;
        errorW.ShowDialog();

        return;
        }
        }

        /// <summary>
        /// Hides or shows every tooltip in this window and in an open settingsWindow. It does this
        /// by adding or removing an implicit ToolTip style, keyed by typeof(ToolTip), that sets
        /// Visibility to Collapsed. The button text names what the next click will do.
        /// </summary>
        private void tooltipsBtn_Click(object sender, RoutedEventArgs e) {
        //====================
        //https://stackoverflow.com/questions/8351435/wpf-how-to-globally-disable-all-tooltips
        var tooltipHideStyle = new Style(typeof(ToolTip));
        tooltipHideStyle.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Collapsed));
        // Sealing makes the style read-only, which lets the same instance sit in both resource
        // dictionaries.
        tooltipHideStyle.Seal();

        // isToolTipVisible keeps Add and Remove alternating. ResourceDictionary.Add throws if the
        // key is already present, while Remove on a missing key does nothing.
        if (isToolTipVisible==true) {
        this.Resources.Add(typeof(ToolTip), tooltipHideStyle);
        isToolTipVisible=false;
        // Takes the first open settingsWindow among the application's windows; when none is open,
        // only this window changes.
        var settingsW = System.Windows.Application.Current.Windows.Cast<System.Windows.Window>().FirstOrDefault(window => window is settingsWindow) as settingsWindow;
        if (settingsW!=null)
        settingsW.Resources.Add(typeof(ToolTip), tooltipHideStyle);
        isToolTipVisible=false;
        tooltipsBtn.Content="Enable tooltips";
        }
        else {
        this.Resources.Remove(typeof(ToolTip));
        isToolTipVisible=true;
        var settingsW = System.Windows.Application.Current.Windows.Cast<System.Windows.Window>().FirstOrDefault(window => window is settingsWindow) as settingsWindow;
        if (settingsW!=null)
        settingsW.Resources.Remove(typeof(ToolTip));
        isToolTipVisible=true;
        tooltipsBtn.Content="Disable tooltips";
        }
        //====================
        }
        

        /// <summary>
        /// When seW is open, copies the eleven shape flags into settingsWindow's static _tmp fields
        /// and ticks the matching checkboxes. It then pushes a reset and the same flags to nsh. A
        /// flag of 1 checks its box, while a flag of 0 leaves the box as it was, so boxes are never
        /// unticked here.
        /// </summary>
        private void reset_shapes_mainW() {
        if (seW != null) {
        //set variable before reset
        settingsWindow.randomise_cylinder105_flag_tmp = randomise_cylinder105_flag;
        settingsWindow.randomise_block105_flag_tmp = randomise_block105_flag;
        settingsWindow.randomise_cone105_flag_tmp = randomise_cone105_flag;
        settingsWindow.randomise_plane105_tmp = randomise_plane105_flag;
        settingsWindow.randomise_sphere105_tmp = randomise_sphere105_flag;
        settingsWindow.randomise_helix105_tmp = randomise_helix105_flag;
        settingsWindow.randomise_pyramid105_tmp = randomise_pyramid105_flag;
        settingsWindow.torusknotdynamic_factor105_flag_tmp = torusknotdynamic_factor105_flag;
        settingsWindow.trefoilknotdynamic_factor105_flag_tmp = trefoilknotdynamic_factor105_flag;
        settingsWindow.flower0knotdynamic_factor105_flag_tmp = flower0knotdynamic_factor105_flag;
        settingsWindow.flower1knotdynamic_factor105_flag_tmp = flower1knotdynamic_factor105_flag;

        if (randomise_cylinder105_flag == 1) {
        seW.randomiseCylinder105ChBx.IsChecked = true;
        }

        if (randomise_block105_flag == 1) {
        seW.randomiseBlock105ChBx.IsChecked = true;
        }

        if (randomise_cone105_flag == 1) {
        seW.randomiseCone105ChBx.IsChecked = true;
        }

        if (randomise_plane105_flag == 1) {
        seW.randomisePlane105ChBx.IsChecked = true;
        }

        if (randomise_sphere105_flag == 1) {
        seW.randomiseSphere105ChBx.IsChecked = true;
        }

        if (randomise_helix105_flag == 1) {
        seW.randomiseHelix105ChBx.IsChecked = true;
        }

        if (randomise_pyramid105_flag == 1) {
        seW.randomisePyramid105ChBx.IsChecked = true;
        }

        if (torusknotdynamic_factor105_flag == 1) {
        seW.randomiseTorusKnotDynamic105ChBx.IsChecked = true;
        }

        if (trefoilknotdynamic_factor105_flag == 1) {
        seW.randomiseTrefoilKnotDynamic105ChBx.IsChecked = true;
        }

        if (flower0knotdynamic_factor105_flag == 1) {
        seW.randomiseFlower0KnotDynamic105ChBx.IsChecked = true;
        }

        if (flower1knotdynamic_factor105_flag == 1) {
        seW.randomiseFlower1KnotDynamic105ChBx.IsChecked = true;
        }

        }

        //use on reset--------------------
        reset_shapes_flag105=0;

        // nsh receives reset flag 0 and morph wait 1 first, then every shape flag. With nsh null
        // nothing is sent, though reset_shapes_flag105 is still zeroed.
        if (nsh != null) {
        nsh.get_reset_shapes_flag105(reset_shapes_flag105);

        morph_wait_flag105=1;
        nsh.get_morph_wait_flag105(morph_wait_flag105);

        nsh.get_randomise_cylinder105_flag(randomise_cylinder105_flag);
        nsh.get_randomise_block105_flag(randomise_block105_flag);
        nsh.get_randomise_cone105_flag(randomise_cone105_flag);
        nsh.get_randomise_pyramid105_flag(randomise_pyramid105_flag);
        nsh.get_randomise_plane105_flag(randomise_plane105_flag);
        nsh.get_randomise_sphere105_flag(randomise_sphere105_flag);
        nsh.get_randomise_helix105_flag(randomise_helix105_flag);
        nsh.get_torusknotdynamic_factor105_flag(torusknotdynamic_factor105_flag);
        nsh.get_trefoilknotdynamic_factor105_flag(trefoilknotdynamic_factor105_flag);
        nsh.get_flower0knotdynamic_factor105_flag(flower0knotdynamic_factor105_flag);
        nsh.get_flower1knotdynamic_factor105_flag(flower1knotdynamic_factor105_flag);
        }
        }


        //for playing around with OpenGL view port/project, reposition OpenGL window
        private void runShapeWorldBtn_Click(object sender, RoutedEventArgs e) {
        // Turning Focusable off keeps this button from holding keyboard focus after the click.
        runShapeWorldBtn.Focusable = false;

        // First click only: load the stored position, or centre the window when no position file
        // exists.
        if (show_window_firsttime == false) {
        //set xywh for 1st time usage
        if (File.Exists(file_path_name_Glposition))  {
        // Open the file to read the values.
        BinaryReader br = null;

        using (br = new BinaryReader(File.Open(file_path_name_Glposition, FileMode.Open))) {
        tmp_string = br.ReadString();
        // Values are read only after the header string matches. A file with another header leaves
        // left, top, width, height and videoformat_index as they were, and those values are still
        // pushed to nsh.
        if (tmp_string == file_header_Glposition){
        GL_window_left = br.ReadInt32();
        GL_window_top = br.ReadInt32();
        GL_window_width = br.ReadInt32();
        GL_window_height = br.ReadInt32();
        videoformat_index = br.ReadInt32();
        }
        }

        if (nsh != null) {
        nsh.get_GL_window_left(GL_window_left);     // x of window top left
        nsh.get_GL_window_top(GL_window_top);      // y of window top left
        nsh.get_GL_screen_width(GL_window_width); // window width
        nsh.get_GL_screen_height(GL_window_height); // window height
        }

        // The _org pair records the loaded position, and the comparison further down saves the
        // file only when both coordinates have moved away from it.
        GL_window_left_org = GL_window_left; // just tell me what original window position is
        GL_window_top_org = GL_window_top;  // return dynamically to starting point after movement
        }
        else {
        // Centring uses integer division. On a 1920x1080 monitor with an 800x600 window, left =
        // 960 - 400 = 560 and top = 540 - 300 = 240; odd sizes round toward zero. _org and _centre
        // both start at this point.
        GL_window_left = (monitor_width / 2) - (GL_window_width / 2);     // x of window TL
        GL_window_top = (monitor_height / 2) - (GL_window_height / 2);    // y of window TL
        GL_window_left_org = GL_window_left; // just tell me what original window position is
        GL_window_top_org = GL_window_top;  // return dynamically to starting point after movement
        GL_window_left_centre = GL_window_left;
        GL_window_top_centre = GL_window_top;
        // Only left and top go to nsh here; width and height are sent on every click further down.
        if (nsh != null) {
        nsh.get_GL_window_left(GL_window_left);     // x of window top left
        nsh.get_GL_window_top(GL_window_top);      // y of window top left
        }
        }

        show_window_firsttime = true;
        
        // flip_vert_onload_flag105 is 1 only on the first click and 0 on every later one, and nsh
        // receives it each time.
        flip_vert_onload_flag105 = 1;
        if (nsh != null) {
        nsh.get_flip_vert_onload_flag105(flip_vert_onload_flag105);
        }
        
        }
        else {
        flip_vert_onload_flag105 = 0;
        if (nsh != null) {
        nsh.get_flip_vert_onload_flag105(flip_vert_onload_flag105);
        }
        }

        //starts running gl window display
        // shapes_on_flag starts false on every click and becomes true only on the start path.
        shapes_on_flag=false;

        if (nsh != null) {
        // The run and stopped flags are read back from nsh before choosing a direction, so the
        // toggle follows nsh's state rather than the button text.
        run_ShapeW_flag = nsh.retrieve_run_ShapeW_flag(); // tells whether OpenGL part of the program still running
        GL_ShapeW_stopped = nsh.retrieve_GL_ShapeW_stopped_flag();

        nsh.get_GL_screen_width(GL_window_width);
        nsh.get_GL_screen_height(GL_window_height);
        }

        // Saves only when both left and top differ from the _org pair. With _org at (560, 240), a
        // position of (600, 300) is saved and becomes the new _org, but (600, 240) is not. The
        // order is header, left, top, width, height, videoformat_index, matching the reader above.
        if ((GL_window_left != GL_window_left_org) && (GL_window_top != GL_window_top_org)) {
        if (nsh != null) {
        nsh.get_GL_window_left(GL_window_left);     // x of window top left
        nsh.get_GL_window_top(GL_window_top);      // y of window top left
        }
        GL_window_left_org = GL_window_left; // just tell me what original window position is
        GL_window_top_org = GL_window_top;  // return dynamically to starting point after movement

        BinaryWriter bw = null;

        using (bw = new BinaryWriter(File.Open(file_path_name_Glposition, FileMode.Create))) {
        bw.Write(file_header_Glposition);
        bw.Write(GL_window_left);
        bw.Write(GL_window_top);
        bw.Write(GL_window_width);
        bw.Write(GL_window_height);
        bw.Write(videoformat_index);
        }
        }

        if (run_ShapeW_flag == 0) {
        runShapeWorldBtn.Content="Stop";

        shapes_on_flag=true;
        listenBtn.IsEnabled=true;

        // reset_shapes_mainW runs before any colour or flag is sent, so nsh gets the reset and
        // morph wait values first.
        reset_shapes_mainW();

        // random_on_flag is 1 when aiRunningFlag is false and 0 when it is true; the stop path
        // sets it the same way.
        if (aiRunningFlag==false) {
        random_on_flag = 1; // for noAI video ops, CUDA random/quasirandom for pan and zoom
        if (nsh != null) {
        nsh.get_random_on_flag(random_on_flag);
        }
        }
        else {
        random_on_flag = 0; // default with AI algorithms. This is a global variable. Use OpenGL Functions to call from various classes
        if (nsh != null) {
        nsh.get_random_on_flag(random_on_flag);
        }
        }

        // ============================================
        // don't read GL window X&Y as closing doesn't resave, else randomisation disturbed as GL coord depends on X&Y
        if (GL_window_width > monitor_width) {
        if (nsh != null) {
        fullscreen_switch_once105=0; // fix exception
        nsh.get_fullscreen_switch_once105(fullscreen_switch_once105);
        full_screen_flag105 = 1; // fixes change in random appearance due to full screen !!!!
        nsh.get_full_screen_flag105(full_screen_flag105);
        }
        }
        else {
        if (nsh != null) {
        fullscreen_switch_once105=1; // fix exception
        nsh.get_fullscreen_switch_once105(fullscreen_switch_once105);
        full_screen_flag105 = 0; // fixes change in random appearance due to full screen !!!!
        nsh.get_full_screen_flag105(full_screen_flag105);
        }
        }
        // ============================================

        if (System.IO.File.Exists(file_path_name_bckgndcolour)) {
        BinaryReader br = null;
        using (br = new BinaryReader(File.Open(file_path_name_bckgndcolour, FileMode.Open))) {
        tmp_string = br.ReadString();
        if (tmp_string == file_header_bckgndcolour){
        colour_bckgndtarget_flag=br.ReadInt32();
        bckgnd_colour_tmp[0]=br.ReadInt32();
        bckgnd_colour_tmp[1]=br.ReadInt32();
        bckgnd_colour_tmp[2]=br.ReadInt32();
        }
        }
        if (colour_bckgndtarget_flag==0) {
        reset_bckgnd_flag105=1;
        if (nsh != null) {
        nsh.get_reset_bckgnd_flag105(reset_bckgnd_flag105);
        }

        }

        if (colour_bckgndtarget_flag==1) {
        if (nsh != null) {
        nsh.get_bckgnd_sel(bckgnd_colour_tmp[0],bckgnd_colour_tmp[1],bckgnd_colour_tmp[2]);
        }
        }
        }

        // The shape colour file has the same layout. Flag 2 sends set_shapecol_flag105 as 0, flag
        // 3 sends 1 followed by the three values, and any other flag sends nothing.
        if (System.IO.File.Exists(file_path_name_shapecolour)) {
        BinaryReader br = null;
        using (br = new BinaryReader(File.Open(file_path_name_shapecolour, FileMode.Open))) {
        tmp_string = br.ReadString();
        if (tmp_string == file_header_shapecolour){
        colour_shapetarget_flag=br.ReadInt32();
        shape_colour_tmp[0]=br.ReadInt32();
        shape_colour_tmp[1]=br.ReadInt32();
        shape_colour_tmp[2]=br.ReadInt32();
        }
        }

        if (colour_shapetarget_flag==2) {
        set_shapecol_flag105=0;
        if (nsh != null) {
        nsh.get_set_shapecol_flag105(set_shapecol_flag105);
        }
        }

        if (colour_shapetarget_flag==3) {
        set_shapecol_flag105=1;
        if (nsh != null) {
        nsh.get_set_shapecol_flag105(set_shapecol_flag105);
        nsh.get_shapecol_sel(shape_colour_tmp[0],shape_colour_tmp[1],shape_colour_tmp[2]);
        }
        }

        }

        // The remaining start steps, including the thread launch, run only when nsh exists; with
        // nsh null the button still reads Stop but nothing is launched.
        if (nsh != null) {
        nsh.get_randomise_cylinder105_flag(randomise_cylinder105_flag);
        nsh.get_randomise_block105_flag(randomise_block105_flag);
        nsh.get_randomise_cone105_flag(randomise_cone105_flag);
        nsh.get_randomise_pyramid105_flag(randomise_pyramid105_flag);
        nsh.get_randomise_plane105_flag(randomise_plane105_flag);
        nsh.get_randomise_sphere105_flag(randomise_sphere105_flag);
        nsh.get_randomise_helix105_flag(randomise_helix105_flag);
        nsh.get_torusknotdynamic_factor105_flag(torusknotdynamic_factor105_flag);
        nsh.get_trefoilknotdynamic_factor105_flag(trefoilknotdynamic_factor105_flag);
        nsh.get_flower0knotdynamic_factor105_flag(flower0knotdynamic_factor105_flag);
        nsh.get_flower1knotdynamic_factor105_flag(flower1knotdynamic_factor105_flag);

        nsh.get_shape_time_sync_flag(shape_time_sync_flag);

        // morph_wait_flag105 and start_dynamic_flag105 are both 1 when the loop is launched, and
        // every shape flag has been sent just before.
        morph_wait_flag105=1; // only during initialisation is morphing delayed to let realisation take effect - this flag is used
        nsh.get_morph_wait_flag105(morph_wait_flag105); // send morph_wait_flag to OpenGL Interface       

        start_dynamic_flag105=1; // flag comes on only during initial start
        nsh.get_start_dynamic_flag105(start_dynamic_flag105); // only to start
        // ShapeW_start_OW runs on its own thread, so this click returns while the shape loop keeps
        // going. IsBackground means the thread does not keep the process alive once the foreground
        // threads end.
        glTh=new Thread(()=>nsh.ShapeW_start_OW()); // runs as background thread in backgound with not much impact on main GUI
        glTh.IsBackground=true;
        glTh.Start();

        GL_started_flag=true;

        // GL_started_flag was just set true, so the two flags are read back straight after Start.
        if (GL_started_flag == true) {
        run_ShapeW_flag= nsh.retrieve_run_ShapeW_flag() ;
        GL_ShapeW_stopped= nsh.retrieve_GL_ShapeW_stopped_flag(); // wait for Glwindow fully closed before closing other threads
        }

        // When listening was on, listenBtn is pressed through its UI Automation invoke pattern.
        // This raises its Click event as a real click would, so the listen button's own handler
        // runs. The stop path does the same.
        if (listen_flag_prev==true) {
        //accessing another button button GUI
        System.Windows.Automation.Peers.ButtonAutomationPeer btnAuto = new System.Windows.Automation.Peers.ButtonAutomationPeer(listenBtn);
        System.Windows.Automation.Provider.IInvokeProvider btnInvoker = btnAuto.GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider;
        btnInvoker.Invoke();
        }
        }
        }
        else {
        // Stop path, taken only when nsh reports 1; any other run_ShapeW_flag value starts and
        // stops nothing.
        if (run_ShapeW_flag == 1 ) {
        runShapeWorldBtn.Content="Start";

        shapes_on_flag=false;
        render_time=0.0;
        if (aiRunningFlag==false) {
        random_on_flag = 1; // for noAI video ops, CUDA random/quasirandom for pan and zoom
        if (nsh != null) {
        nsh.get_random_on_flag(random_on_flag);
        }
        }
        else {
        random_on_flag = 0; // default with AI algorithms. This is a global variable. Use OpenGL Functions to call from various classes
        if (nsh != null) {
        nsh.get_random_on_flag(random_on_flag);
        }
        }

        // ============================================
        //don't read GL window X&Y as closing doesn't resave, else randomisation disturbed as GL coord depends on X&Y
        if (GL_window_width <= monitor_width) {
        //read current GL window xy for saving
        if (nsh != null) {
        GL_window_left = nsh.retrieve_GL_window_left();
        GL_window_top = nsh.retrieve_GL_window_top();
        }
        }

        BinaryWriter bw = null;

        using (bw = new BinaryWriter(File.Open(file_path_name_Glposition, FileMode.Create))) {
        bw.Write(file_header_Glposition);
        bw.Write(GL_window_left);
        bw.Write(GL_window_top);
        bw.Write(GL_window_width);
        bw.Write(GL_window_height);
        bw.Write(videoformat_index);
        }
        // ============================================

        if (nsh != null) {
        // ShapeW_stop_OW is called after the file write. listenBtn is then invoked again if
        // listening was on, and disabled, reversing the start path that enabled it.
        nsh.ShapeW_stop_OW();

        if (listen_flag_prev==true) {
        System.Windows.Automation.Peers.ButtonAutomationPeer btnAuto = new System.Windows.Automation.Peers.ButtonAutomationPeer(listenBtn);
        System.Windows.Automation.Provider.IInvokeProvider btnInvoker = btnAuto.GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider;
        btnInvoker.Invoke();
        }
        listenBtn.IsEnabled=false;

        run_ShapeW_flag= nsh.retrieve_run_ShapeW_flag() ;
        GL_ShapeW_stopped= nsh.retrieve_GL_ShapeW_stopped_flag(); // wait for Glwindow fully closed before closing other threads
        }

        // GL_started_flag goes false even when nsh is null.
        GL_started_flag=false; // only used for button toggle as Glwindow stoppage resets functionality!
        }
        }
        }

        /// <summary>
        /// Only turns off focus for resetShapeWorldBtn, so the button stops taking keyboard focus.
        /// </summary>
        private void resetShapeWorldBtn_GotFocus(object sender, EventArgs e) {
        resetShapeWorldBtn.Focusable=false;
        }

        //help / change window position (x,y) but height and width remain the same
        private void resetShapeWorldBtn_Click(object sender, RoutedEventArgs e) {
        // Recentres the shape window while keeping its width and height, tells nsh, and saves the
        // new position. When the window is wider than the monitor, only the focus setting changes.
        // The main window is minimised while this runs and set back to Normal at the end.
        resetShapeWorldBtn.Focusable=false;

        //always backs up to centre when the GL window fits on the monitor
        if (GL_window_width <= monitor_width) {
        //minimise and maximine prevents screen displacements which can happen that was observed earlier, in single monitor???
        this.WindowState=WindowState.Minimized;
        // Same centring as the first run click: 1920x1080 with 800x600 gives (560, 240). _org and
        // _centre are reset to it, so later run clicks compare against the centre.
        GL_window_left = (monitor_width / 2) - (GL_window_width / 2);     // x of window TL
        GL_window_top = (monitor_height / 2) - (GL_window_height / 2);    // y of window TL
        GL_window_left_org = GL_window_left; // just tell me what original window position is
        GL_window_top_org = GL_window_top;  // return dynamically to starting point after movement
        GL_window_left_centre = GL_window_left;
        GL_window_top_centre = GL_window_top;

        if (nsh != null) {
        nsh.get_GL_window_left(GL_window_left);
        nsh.get_GL_window_top(GL_window_top);
        }

        //if gl window already running, adjust its position on screen
        resetBtn_flag=1; // fix exception
        if (nsh != null) {
        nsh.get_resetBtn_flag(resetBtn_flag);
        }

        BinaryWriter bw = null;

        // Writes the same six-value layout that runShapeWorldBtn_Click reads on its first click.
        using (bw = new BinaryWriter(File.Open(file_path_name_Glposition, FileMode.Create))) {
        bw.Write(file_header_Glposition);
        bw.Write(GL_window_left);
        bw.Write(GL_window_top);
        bw.Write(GL_window_width);
        bw.Write(GL_window_height);
        bw.Write(videoformat_index);
        }
        
        this.WindowState=WindowState.Normal;
        }
        }//end


        //check resize setting on load time
        private void check_resizing() {
        // Loads resize_mode at load time from the file the resize checkbox handlers write. A
        // missing file or a different header leaves resize_mode unchanged. A file that cannot be
        // opened or ends too soon raises an exception, which shows a modal dialog before
        // returning.
        if (File.Exists(file_path_name_resizeselection)) {
        // Open the file to read the values.
        BinaryReader br = null;

        try {
        using (br = new BinaryReader(File.Open(file_path_name_resizeselection, FileMode.Open))) {
        tmp_string = br.ReadString();
        if (tmp_string == file_header_resizeselection){
        resize_mode = br.ReadInt32();
        }
        }
        }
        catch {
        errorDialogWindow errorW=new errorDialogWindow();
        string msg="Error:"+"\r\n"+"Invalid resize settings file."+"\r\n"+"Delete resssel"+".rescol"+"\r\n"+"and restart Sylero.";
        errorW.msgLabel.Text=msg;
        errorW.ShowDialog();

        return;
        }
        }
        }

} //end class parent
}//end namespace
