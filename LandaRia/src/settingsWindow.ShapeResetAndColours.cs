/*
 * Handles the settings-window controls for shape randomisation, shape reset, background and shape
 * colours, and texture choice. Each handler first writes a shared field on MainWindow. It then
 * passes the new value through the matching get_ method of MainWindow.nsh, but only when nsh
 * exists, so the shared fields keep the chosen state even while nsh is null. The reset button
 * switches between two states: one press saves the randomise flags into this window's _tmp fields
 * and clears their boxes, and the next press restores and resends them. The colour handlers keep a
 * float colour and a component triple in step and rewrite the whole colour file after each change.
 * The texture handler picks the texture and skybox numbers from whichever texture radio button is
 * checked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using System.Windows.Interop;
using System.Drawing;
using Xceed.Wpf.Toolkit;
using System.IO;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>
    public partial class settingsWindow : Window
    {

              /// <summary>
              /// Clears the flower0 randomise flag and raises morph_wait_flag105, so nsh gets both
              /// the new flag and the wait signal. reset_shapes_settW also reaches this handler
              /// when it unchecks a checked flower0 box, which is why it saves the flag before
              /// clearing the boxes.
              /// </summary>
              private void randomiseFlower0KnotDynamic105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.flower0knotdynamic_factor105_flag = 0;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_flower0knotdynamic_factor105_flag(MainWindow.flower0knotdynamic_factor105_flag);

                // The morph wait flag is set to 1 whether the box is checked or unchecked; only
                // the randomise flag itself differs between the two handlers.
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }

        }

        /// <summary>
        /// Sets the flower1 randomise flag to 1 and raises morph_wait_flag105. It also runs when
        /// resetShapes105Btn_Click re-checks this box after a reset, so the restored flag is sent
        /// both here and in that method's final block.
        /// </summary>
        private void randomiseFlower1KnotDynamic105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.flower1knotdynamic_factor105_flag = 1;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_flower1knotdynamic_factor105_flag(MainWindow.flower1knotdynamic_factor105_flag);

                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }

        }

        /// <summary>
        /// Mirror of the Checked handler above: it stores 0 instead of 1 and still raises
        /// morph_wait_flag105.
        /// </summary>
        private void randomiseFlower1KnotDynamic105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.flower1knotdynamic_factor105_flag = 0;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_flower1knotdynamic_factor105_flag(MainWindow.flower1knotdynamic_factor105_flag);

                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }

        }



        /// <summary>
        /// Sets the shared shape time-sync flag to 1 or 0 to match the box. Unlike the randomise
        /// handlers, it sends no morph wait signal.
        /// </summary>
        private void shapeSyncTime105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.shape_time_sync_flag = 1;
            if (MainWindow.nsh != null)    MainWindow.nsh.get_shape_time_sync_flag(MainWindow.shape_time_sync_flag);
        }

        private void shapeSyncTime105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.shape_time_sync_flag = 0;
            if (MainWindow.nsh != null)    MainWindow.nsh.get_shape_time_sync_flag(MainWindow.shape_time_sync_flag);
        }




        /// <summary>
        /// First half of the reset toggle: it raises the reset flag, saves every randomise flag,
        /// then unchecks all eleven randomise boxes. The saved _tmp fields belong to this window
        /// and are read back only by the second branch of resetShapes105Btn_Click.
        /// </summary>
        private void reset_shapes_settW()
        {
            // The reset flag must be 1 before the button handler next runs, because that handler
            // uses the value to decide which branch to take.
            MainWindow.reset_shapes_flag105 = 1;
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_reset_shapes_flag105(MainWindow.reset_shapes_flag105);
                MainWindow.morph_wait_flag105 = 1;
                MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
            }


            // The snapshot has to come before the boxes are unchecked. Unchecking a checked box
            // fires its Unchecked handler, and the flower ones shown here set the shared flag to
            // 0, which would otherwise be saved as off.
            randomise_cylinder105_flag_tmp = MainWindow.randomise_cylinder105_flag;
            randomise_block105_flag_tmp = MainWindow.randomise_block105_flag;
            randomise_cone105_flag_tmp = MainWindow.randomise_cone105_flag;
            randomise_plane105_tmp = MainWindow.randomise_plane105_flag;
            randomise_sphere105_tmp = MainWindow.randomise_sphere105_flag;
            randomise_helix105_tmp = MainWindow.randomise_helix105_flag;
            randomise_pyramid105_tmp = MainWindow.randomise_pyramid105_flag;
            torusknotdynamic_factor105_flag_tmp = MainWindow.torusknotdynamic_factor105_flag;
            trefoilknotdynamic_factor105_flag_tmp = MainWindow.trefoilknotdynamic_factor105_flag;
            flower0knotdynamic_factor105_flag_tmp = MainWindow.flower0knotdynamic_factor105_flag;
            flower1knotdynamic_factor105_flag_tmp = MainWindow.flower1knotdynamic_factor105_flag;

            // Setting IsChecked to false raises Unchecked only for boxes that were checked, so a
            // flag that was already 0 produces no handler call.
            randomiseCylinder105ChBx.IsChecked = false;
            randomiseBlock105ChBx.IsChecked = false;
            randomiseCone105ChBx.IsChecked = false;
            randomisePlane105ChBx.IsChecked = false;
            randomiseSphere105ChBx.IsChecked = false;
            randomiseHelix105ChBx.IsChecked = false;
            randomisePyramid105ChBx.IsChecked = false;
            randomiseTorusKnotDynamic105ChBx.IsChecked = false;
            randomiseTrefoilKnotDynamic105ChBx.IsChecked = false;
            randomiseFlower0KnotDynamic105ChBx.IsChecked = false;
            randomiseFlower1KnotDynamic105ChBx.IsChecked = false;



        }


        /// <summary>
        /// Toggles on the current reset flag: 0 starts a reset, and 1 ends it and restores the
        /// saved randomise choices. Any other value matches neither branch, so the click changes
        /// nothing. The button text shows the action the next click will perform.
        /// </summary>
        private void resetShapes105Btn_Click(object sender, RoutedEventArgs e)
        {
            // Reset state off: the label changes to offer turning it off, and the actual work is
            // done in reset_shapes_settW.
            if (MainWindow.reset_shapes_flag105 == 0)
            {
                resetShapes105Btn.Content = "Reset OFF";
                reset_shapes_settW();
            }
            else if (MainWindow.reset_shapes_flag105 == 1)
            {
                // Reset state on: clears the reset flag, tells nsh with another morph wait signal,
                // then puts back the randomise flags saved at reset time.
                resetShapes105Btn.Content = "Reset shapes";

                MainWindow.reset_shapes_flag105 = 0;
                if (MainWindow.nsh != null)
                {
                    MainWindow.nsh.get_reset_shapes_flag105(MainWindow.reset_shapes_flag105);
                    MainWindow.morph_wait_flag105 = 1;
                    MainWindow.nsh.get_morph_wait_flag105(MainWindow.morph_wait_flag105);
                }


                // Copies the saved values straight into the shared flags. Example: if cylinder and
                // sphere were 1 before the reset and everything else was 0, those two flags become
                // 1 again and the others stay 0.
                MainWindow.randomise_cylinder105_flag = randomise_cylinder105_flag_tmp;
                MainWindow.randomise_block105_flag = randomise_block105_flag_tmp;
                MainWindow.randomise_cone105_flag = randomise_cone105_flag_tmp;
                MainWindow.randomise_plane105_flag = randomise_plane105_tmp;
                MainWindow.randomise_sphere105_flag = randomise_sphere105_tmp;
                MainWindow.randomise_helix105_flag = randomise_helix105_tmp;
                MainWindow.randomise_pyramid105_flag = randomise_pyramid105_tmp;
                MainWindow.torusknotdynamic_factor105_flag = torusknotdynamic_factor105_flag_tmp;
                MainWindow.trefoilknotdynamic_factor105_flag = trefoilknotdynamic_factor105_flag_tmp;
                MainWindow.flower0knotdynamic_factor105_flag = flower0knotdynamic_factor105_flag_tmp;
                MainWindow.flower1knotdynamic_factor105_flag = flower1knotdynamic_factor105_flag_tmp;



                // Only boxes whose restored flag is 1 are checked again. The others were already
                // unchecked by the reset, so they need no change. Checking a box fires its Checked
                // handler, which for the flower boxes shown also raises morph_wait_flag105.
                if (MainWindow.randomise_cylinder105_flag == 1)
                {
                    randomiseCylinder105ChBx.IsChecked = true;
                }
                if (MainWindow.randomise_block105_flag == 1)
                {
                    randomiseBlock105ChBx.IsChecked = true;
                }
                if (MainWindow.randomise_cone105_flag == 1)
                {
                    randomiseCone105ChBx.IsChecked = true;
                }
                if (MainWindow.randomise_plane105_flag == 1)
                {
                    randomisePlane105ChBx.IsChecked = true;
                }
                if (MainWindow.randomise_sphere105_flag == 1)
                {
                    randomiseSphere105ChBx.IsChecked = true;
                }
                if (MainWindow.randomise_helix105_flag == 1)
                {
                    randomiseHelix105ChBx.IsChecked = true;
                }
                if (MainWindow.randomise_pyramid105_flag == 1)
                {
                    randomisePyramid105ChBx.IsChecked = true;
                }
                if (MainWindow.torusknotdynamic_factor105_flag == 1)
                {
                    randomiseTorusKnotDynamic105ChBx.IsChecked = true;
                }
                if (MainWindow.trefoilknotdynamic_factor105_flag == 1)
                {
                    randomiseTrefoilKnotDynamic105ChBx.IsChecked = true;
                }
                if (MainWindow.flower0knotdynamic_factor105_flag == 1)
                {
                    randomiseFlower0KnotDynamic105ChBx.IsChecked = true;
                }
                if (MainWindow.flower1knotdynamic_factor105_flag == 1)
                {
                    randomiseFlower1KnotDynamic105ChBx.IsChecked = true;
                }



                   // Every restored flag is sent explicitly, including the zeros, so nsh receives
                   // the full set even for boxes whose Checked handler did not run. nsh is tested
                   // again on each line before its call.
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_randomise_cylinder105_flag(MainWindow.randomise_cylinder105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_randomise_block105_flag(MainWindow.randomise_block105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_randomise_cone105_flag(MainWindow.randomise_cone105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_randomise_pyramid105_flag(MainWindow.randomise_pyramid105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_randomise_plane105_flag(MainWindow.randomise_plane105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_randomise_sphere105_flag(MainWindow.randomise_sphere105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_randomise_helix105_flag(MainWindow.randomise_helix105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_torusknotdynamic_factor105_flag(MainWindow.torusknotdynamic_factor105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_trefoilknotdynamic_factor105_flag(MainWindow.trefoilknotdynamic_factor105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_flower0knotdynamic_factor105_flag(MainWindow.flower0knotdynamic_factor105_flag);
                   if (MainWindow.nsh != null)   MainWindow.nsh.get_flower1knotdynamic_factor105_flag(MainWindow.flower1knotdynamic_factor105_flag);

            }


        }



        /// <summary>
        /// Turns the rainbow flag on or off to match the box and forwards it; no other state is
        /// touched.
        /// </summary>
        private void doRainbow105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.do_rainbow_flag105 = 1;
            if (MainWindow.nsh != null)    MainWindow.nsh.get_do_rainbow_flag105(MainWindow.do_rainbow_flag105);
        }

        private void doRainbow105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.do_rainbow_flag105 = 0;
            if (MainWindow.nsh != null)    MainWindow.nsh.get_do_rainbow_flag105(MainWindow.do_rainbow_flag105);
        }


        /// <summary>
        /// Same pattern for frag2_flag105: 1 when checked, 0 when unchecked, forwarded when nsh
        /// exists.
        /// </summary>
        private void frag2_flag105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.frag2_flag105 = 1;
            if (MainWindow.nsh != null)   MainWindow.nsh.get_frag2_flag105(MainWindow.frag2_flag105);
        }

        private void frag2_flag105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.frag2_flag105 = 0;
            if (MainWindow.nsh != null)    MainWindow.nsh.get_frag2_flag105(MainWindow.frag2_flag105);
        }




        /// <summary>
        /// Selects the default background. The target flag becomes 0, so
        /// PClrPckerBckgnd_SelectedColorChanged ignores picker changes. A reset request is sent,
        /// and the stored custom components are still written to file so they are not lost.
        /// </summary>
        private void defbackground105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            PClrPckerBckgnd.IsEnabled = true;

            // The value 0 here, and 1 in the custom handler, is the same value written into the
            // file and tested by the picker handler.
            MainWindow.colour_bckgndtarget_flag = 0;
            MainWindow.reset_bckgnd_flag105 = 1;
            if (MainWindow.nsh != null)    MainWindow.nsh.get_reset_bckgnd_flag105(MainWindow.reset_bckgnd_flag105);
            // FileMode.Create replaces any existing file. The layout is header, target flag, then
            // the three components from bckgnd_colour_tmp, and every writer in this file uses that
            // same order.
            using (BinaryWriter writer = new BinaryWriter(File.Open(MainWindow.file_path_name_bckgndcolour, FileMode.Create)))
            {
                writer.Write(MainWindow.file_header_bckgndcolour);
                writer.Write(MainWindow.colour_bckgndtarget_flag);
                writer.Write(MainWindow.bckgnd_colour_tmp[0]);
                writer.Write(MainWindow.bckgnd_colour_tmp[1]);
                writer.Write(MainWindow.bckgnd_colour_tmp[2]);
            }



            // The swatch shows the current bckgnd_colour, which this handler does not change. The
            // picker is then disabled, so the user cannot edit the colour while the default is
            // selected.
            PClrPckerBckgnd.Background = colourvec_to_brush(MainWindow.bckgnd_colour, 1.0f);
            PClrPckerBckgnd.IsEnabled = false;
        }

        /// <summary>
        /// Selects the custom background: flag 1 lets picker changes through, the saved components
        /// are sent to nsh and to the file, and bckgnd_colour is rebuilt from those components so
        /// the swatch shows the saved custom colour.
        /// </summary>
        private void custombackground105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            PClrPckerBckgnd.IsEnabled = true;
            // The flag must be 1 before any picker event arrives; with 0 the SelectedColorChanged
            // handler returns without doing anything.
            MainWindow.colour_bckgndtarget_flag = 1;
            if (MainWindow.nsh != null)    MainWindow.nsh.get_bckgnd_sel(MainWindow.bckgnd_colour_tmp[0], MainWindow.bckgnd_colour_tmp[1], MainWindow.bckgnd_colour_tmp[2]);
            using (BinaryWriter writer = new BinaryWriter(File.Open(MainWindow.file_path_name_bckgndcolour, FileMode.Create)))
            {
                writer.Write(MainWindow.file_header_bckgndcolour);
                writer.Write(MainWindow.colour_bckgndtarget_flag);
                writer.Write(MainWindow.bckgnd_colour_tmp[0]);
                writer.Write(MainWindow.bckgnd_colour_tmp[1]);
                writer.Write(MainWindow.bckgnd_colour_tmp[2]);
            }
            // Rebuilds the float colour from the saved components with colour_int_to_float, the
            // counterpart of colour_float_to_int in the picker handler, so both forms describe the
            // same colour.
            MainWindow.bckgnd_colour.red = MainWindow.colour_int_to_float(MainWindow.bckgnd_colour_tmp[0]);
            MainWindow.bckgnd_colour.green = MainWindow.colour_int_to_float(MainWindow.bckgnd_colour_tmp[1]);
            MainWindow.bckgnd_colour.blue = MainWindow.colour_int_to_float(MainWindow.bckgnd_colour_tmp[2]);
            PClrPckerBckgnd.Background = colourvec_to_brush(MainWindow.bckgnd_colour, 1.0f);
        }

        /// <summary>
        /// Runs on every picker change but acts only in custom mode (flag 1). It converts the
        /// picked colour's R, G and B bytes to floats, then turns those floats into the component
        /// triple used by nsh and by the file.
        /// </summary>
        private void PClrPckerBckgnd_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            if (MainWindow.colour_bckgndtarget_flag == 1)
            {
                // Casts the nullable SelectedColor directly to Color; the picker's value is read
                // from the control rather than from e.NewValue.
                MainWindow.bckgnd_clr_P = (System.Windows.Media.Color)PClrPckerBckgnd.SelectedColor;
                MainWindow.bckgnd_colour.red = MainWindow.byte_to_float(MainWindow.bckgnd_clr_P.R);
                MainWindow.bckgnd_colour.green = MainWindow.byte_to_float(MainWindow.bckgnd_clr_P.G);
                MainWindow.bckgnd_colour.blue = MainWindow.byte_to_float(MainWindow.bckgnd_clr_P.B);
                PClrPckerBckgnd.Background = colourvec_to_brush(MainWindow.bckgnd_colour, 1.0f);
                // The triple is derived from the floats just computed, not from the bytes, so the
                // file and nsh receive the float values after colour_float_to_int.
                MainWindow.bckgnd_colour_tmp[0] = MainWindow.colour_float_to_int(MainWindow.bckgnd_colour.red);
                MainWindow.bckgnd_colour_tmp[1] = MainWindow.colour_float_to_int(MainWindow.bckgnd_colour.green);
                MainWindow.bckgnd_colour_tmp[2] = MainWindow.colour_float_to_int(MainWindow.bckgnd_colour.blue);
                // nsh gets the new components before the file is written; the file is rewritten on
                // every colour change while the picker is dragged.
                if (MainWindow.nsh != null) MainWindow.nsh.get_bckgnd_sel(MainWindow.bckgnd_colour_tmp[0], MainWindow.bckgnd_colour_tmp[1], MainWindow.bckgnd_colour_tmp[2]);
                using (BinaryWriter writer = new BinaryWriter(File.Open(MainWindow.file_path_name_bckgndcolour, FileMode.Create)))
                {
                    writer.Write(MainWindow.file_header_bckgndcolour);
                    writer.Write(MainWindow.colour_bckgndtarget_flag);
                    writer.Write(MainWindow.bckgnd_colour_tmp[0]);
                    writer.Write(MainWindow.bckgnd_colour_tmp[1]);
                    writer.Write(MainWindow.bckgnd_colour_tmp[2]);
                }

            }
        }

        /// <summary>
        /// Selects the default shape colour. The shape target flag uses 2 for default and 3 for
        /// custom, unlike the 0/1 pair used for the background, and set_shapecol_flag105 0 tells
        /// nsh not to use the custom colour.
        /// </summary>
        private void defshape105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            PClrPckerShape.IsEnabled = true;
            MainWindow.colour_shapetarget_flag = 2;
            MainWindow.set_shapecol_flag105 = 0;
            if (MainWindow.nsh != null)   MainWindow.nsh.get_set_shapecol_flag105(MainWindow.set_shapecol_flag105);
            // Same file layout as the background file, with the shape header and shape_colour_tmp.
            // The saved custom components are kept even in default mode.
            using (BinaryWriter writer = new BinaryWriter(File.Open(MainWindow.file_path_name_shapecolour, FileMode.Create)))
            {
                writer.Write(MainWindow.file_header_shapecolour);
                writer.Write(MainWindow.colour_shapetarget_flag);
                writer.Write(MainWindow.shape_colour_tmp[0]);
                writer.Write(MainWindow.shape_colour_tmp[1]);
                writer.Write(MainWindow.shape_colour_tmp[2]);
            }

            // Shows the current shape_colour on the swatch, then disables the picker; with the
            // flag at 2 the picker handler would ignore changes anyway.
            PClrPckerShape.Background = colourvec_to_brush(MainWindow.shape_colour, 1.0f);
            PClrPckerShape.IsEnabled = false;
        }

        /// <summary>
        /// Selects the custom shape colour: flag 3 enables picker handling, set_shapecol_flag105 1
        /// and the saved components go to nsh, and shape_colour is rebuilt so the swatch matches.
        /// </summary>
        private void customshape105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            PClrPckerShape.IsEnabled = true;
            MainWindow.colour_shapetarget_flag = 3;
            MainWindow.set_shapecol_flag105 = 1;
            // Both the on flag and the colour are sent under a single nsh check, so nsh receives
            // the flag before the components.
            if (MainWindow.nsh != null)
            {
                MainWindow.nsh.get_set_shapecol_flag105(MainWindow.set_shapecol_flag105);
                MainWindow.nsh.get_shapecol_sel(MainWindow.shape_colour_tmp[0], MainWindow.shape_colour_tmp[1], MainWindow.shape_colour_tmp[2]);
            }
            using (BinaryWriter writer = new BinaryWriter(File.Open(MainWindow.file_path_name_shapecolour, FileMode.Create)))
            {
                writer.Write(MainWindow.file_header_shapecolour);
                writer.Write(MainWindow.colour_shapetarget_flag);
                writer.Write(MainWindow.shape_colour_tmp[0]);
                writer.Write(MainWindow.shape_colour_tmp[1]);
                writer.Write(MainWindow.shape_colour_tmp[2]);
            }
            MainWindow.shape_colour.red = MainWindow.colour_int_to_float(MainWindow.shape_colour_tmp[0]);
            MainWindow.shape_colour.green = MainWindow.colour_int_to_float(MainWindow.shape_colour_tmp[1]);
            MainWindow.shape_colour.blue = MainWindow.colour_int_to_float(MainWindow.shape_colour_tmp[2]);
            PClrPckerShape.Background = colourvec_to_brush(MainWindow.shape_colour, 1.0f);
        }

        /// <summary>
        /// Shape counterpart of the background picker handler. It acts only when the shape target
        /// flag is 3, and it follows the same steps: bytes to floats, swatch, floats to components,
        /// nsh, then the file.
        /// </summary>
        private void PClrPckerShape_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<System.Windows.Media.Color?> e)
        {
            if (MainWindow.colour_shapetarget_flag == 3)
            {
                MainWindow.shape_clr_P = (System.Windows.Media.Color)PClrPckerShape.SelectedColor;
                MainWindow.shape_colour.red = MainWindow.byte_to_float(MainWindow.shape_clr_P.R);
                MainWindow.shape_colour.green = MainWindow.byte_to_float(MainWindow.shape_clr_P.G);
                MainWindow.shape_colour.blue = MainWindow.byte_to_float(MainWindow.shape_clr_P.B);
                PClrPckerShape.Background = colourvec_to_brush(MainWindow.shape_colour, 1.0f);
                // The components are derived from the float colour, which keeps shape_colour_tmp
                // in step with what customshape105RBtn_Checked later converts back with
                // colour_int_to_float.
                MainWindow.shape_colour_tmp[0] = MainWindow.colour_float_to_int(MainWindow.shape_colour.red);
                MainWindow.shape_colour_tmp[1] = MainWindow.colour_float_to_int(MainWindow.shape_colour.green);
                MainWindow.shape_colour_tmp[2] = MainWindow.colour_float_to_int(MainWindow.shape_colour.blue);
                if (MainWindow.nsh != null) MainWindow.nsh.get_shapecol_sel(MainWindow.shape_colour_tmp[0], MainWindow.shape_colour_tmp[1], MainWindow.shape_colour_tmp[2]);


                // The target flag written here is always 3, because this block runs only in custom
                // mode.
                using (BinaryWriter writer = new BinaryWriter(File.Open(MainWindow.file_path_name_shapecolour, FileMode.Create)))
                {
                    writer.Write(MainWindow.file_header_shapecolour);
                    writer.Write(MainWindow.colour_shapetarget_flag);
                    writer.Write(MainWindow.shape_colour_tmp[0]);
                    writer.Write(MainWindow.shape_colour_tmp[1]);
                    writer.Write(MainWindow.shape_colour_tmp[2]);
                }


            }

        }



        /// <summary>
        /// Turns texturing on and then applies the settings of whichever texture radio button is
        /// checked. Each button's block is a separate if, so every block whose button is checked
        /// runs, in this order. The t7/t11 block works on chromatic aberration and the skybox.
        /// </summary>
        private void texture105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.texture_flag105 = 1;
            if (MainWindow.nsh != null)    MainWindow.nsh.get_texture_flag105(MainWindow.texture_flag105);
            saveTexture105Btn.IsEnabled = true;
            activateTexture105Btn.IsEnabled = true;
            // Restores the last texture choice from texture_choice_flag105_cur before any branch
            // runs. If no listed button is checked, this restored choice and the current rfri105
            // stay in force.
            MainWindow.texture_choice_flag105 = MainWindow.texture_choice_flag105_cur;
            if (MainWindow.nsh != null)     MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
            // The slider takes rfri105, and the text box is filled from the slider rather than
            // from rfri105. WPF coerces a Slider's Value into its Minimum to Maximum range, so the
            // box shows the value after that coercion.
            if (MainWindow.nsh != null)     MainWindow.nsh.get_rfri105(MainWindow.rfri105);
            specularValues105_Sld.Value = MainWindow.rfri105;
            specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();

            chromAbb105ChBx.IsEnabled = true;

            // Each texture block sets a texture number and a skybox number and saves both in their
            // _cur fields. It resets visibility and opacity to their _org values, clears the
            // enhance option, sets display_skybox_flag105 to 0 and enables the chromatic
            // aberration box.
            if (t0_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 0;
                if (MainWindow.nsh != null)   MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;

                // Visibility and opacity return to their _org values each time a texture is
                // applied, so earlier adjustments do not carry over.
                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)    MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                // The specular value goes back to rfri105_init_value, and the slider and text box
                // are refreshed to match.
                MainWindow.rfri105 = MainWindow.rfri105_init_value;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();

                // Unchecking the enhance box and zeroing texture_choice_flag105_add ensures that
                // choosing a base texture starts without the added texture option.
                texEnhance105ChBx.IsChecked = false;
                MainWindow.texture_choice_flag105_add = 0;

                // Texture 0 uses skybox 1, and the _cur copy keeps the skybox for later restores.
                // Skybox display is set to 0 here even though a skybox number is chosen.
                MainWindow.skybox_105_flag = 1;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;

                MainWindow.display_skybox_flag105 = 0;
                if (MainWindow.nsh != null)    MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);

                chromAbb105ChBx.IsEnabled = true;

            };

            // t2 maps to texture number 3 with skybox 2, so the radio button index and the texture
            // number differ.
            if (t2_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 3;
                if (MainWindow.nsh != null)   MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;

                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)      MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                MainWindow.rfri105 = MainWindow.rfri105_init_value;
                if (MainWindow.nsh != null)      MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();

                texEnhance105ChBx.IsChecked = false;
                MainWindow.texture_choice_flag105_add = 0;

                MainWindow.skybox_105_flag = 2;
                if (MainWindow.nsh != null)      MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;

                MainWindow.display_skybox_flag105 = 0;
                if (MainWindow.nsh != null)    MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);

                chromAbb105ChBx.IsEnabled = true;

            };

            // t4 maps to texture number 4 with skybox 3.
            if (t4_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 4;
                if (MainWindow.nsh != null)    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;

                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)      MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)      MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                MainWindow.rfri105 = MainWindow.rfri105_init_value;
                if (MainWindow.nsh != null)      MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();

                texEnhance105ChBx.IsChecked = false;
                MainWindow.texture_choice_flag105_add = 0;

                MainWindow.skybox_105_flag = 3;
                if (MainWindow.nsh != null)   MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;

                MainWindow.display_skybox_flag105 = 0;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);

                chromAbb105ChBx.IsEnabled = true;


            };

            // t5 maps to texture number 13 with skybox 4. Unlike the three blocks above, it leaves
            // rfri105 and the specular slider at the values set before the branches.
            if (t5_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 13;
                if (MainWindow.nsh != null)    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;

                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)    MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)    MainWindow.nsh.get_opacity105(MainWindow.opacity105);

                texEnhance105ChBx.IsChecked = false;
                MainWindow.texture_choice_flag105_add = 0;

                MainWindow.skybox_105_flag = 4;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;

                MainWindow.display_skybox_flag105 = 0;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);

                chromAbb105ChBx.IsEnabled = true;

            };

            // t7 or t11 sets no texture number, so the choice restored from
            // texture_choice_flag105_cur stays in force. This block turns chromatic aberration off
            // and restores its original value.
            if (t7_105RBtn.IsChecked == true || t11_105RBtn.IsChecked == true)
            {
                MainWindow.chrom_abb_flag105 = 0;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
                MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value105_org;
                if (MainWindow.nsh != null)  MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
                chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();
                // The chromatic aberration box is unchecked and disabled for these choices; the
                // other texture blocks enable it again.
                chromAbb105ChBx.IsChecked = false;
                chromAbb105ChBx.IsEnabled = false;

                // Skybox 0 is used with these two choices, and it is saved in skybox_105_flag_cur
                // like the other skybox numbers.
                MainWindow.skybox_105_flag = 0;
                if (MainWindow.nsh != null)     MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
            }

        }



    }
}
