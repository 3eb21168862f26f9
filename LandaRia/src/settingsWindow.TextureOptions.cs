/*
 * Handles the 105 set of texture controls in the settings window by copying each choice into
 * static fields on MainWindow and, when MainWindow.nsh is not null, passing the same value to its
 * matching get_ method. Six radio buttons each pick a texture choice code and a skybox flag. The
 * enhance check box overrides that code with 6, and the chromatic aberration and specular controls
 * adjust values on top of the chosen texture. The _cur fields remember the last code, so
 * unchecking the enhance or chromatic aberration boxes can send it again. Many handlers set
 * IsChecked or a slider Value on other controls, which in WPF raises those controls' own handlers
 * in this file, so one click can run several handlers in turn.
 */
using Microsoft.Win32;
using System;
using System.IO.Ports;
using System.Timers;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using System.Xaml;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for settingsWindow.xaml
    /// </summary>

    public partial class settingsWindow : Window
    {
        /// <summary>
        /// Turns texturing off for 105 and returns every related value to its _org baseline or to
        /// zero. Each static field is written first and then sent to nsh, so the field keeps the
        /// setting even when nsh is null. The chromatic aberration box is enabled again here,
        /// because the t7 and t11 handlers disable it.
        /// </summary>
        private void texture105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            // A zero texture flag disables the save and activate buttons below, so a texture
            // cannot be saved or activated while texturing is off.
            MainWindow.texture_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_flag105(MainWindow.texture_flag105);
            saveTexture105Btn.IsEnabled = false;
            activateTexture105Btn.IsEnabled = false;
            MainWindow.transp_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_transp_flag105(MainWindow.transp_flag105);
            // Visibility, opacity and rfri105 are restored from their _org copies rather than set
            // to fixed numbers, so the baseline is whatever MainWindow stored there.
            MainWindow.visibility105 = MainWindow.visibility105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_visibility105(MainWindow.visibility105);
            MainWindow.transp1_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_transp1_flag105(MainWindow.transp1_flag105);
            MainWindow.opacity105 = MainWindow.opacity105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_opacity105(MainWindow.opacity105);
            MainWindow.rfri105 = MainWindow.rfri105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_rfri105(MainWindow.rfri105);
            // Setting the slider raises specularValues105_Sld_ValueChanged when the value actually
            // changes. That handler writes the slider value, clamped to its -20 to 20 range, back
            // into rfri105 and roughness105_add. The text box therefore shows the slider's value,
            // not the raw _org value.
            specularValues105_Sld.Value = MainWindow.rfri105;
            specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            chromAbb105ChBx.IsEnabled = true;
            MainWindow.skybox_105_flag = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
            // The _cur copy keeps the skybox flag just sent, here 0.
            MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
            MainWindow.chrom_abb_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
            MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
            // The text box is updated before the box is unchecked. If the box was checked,
            // unchecking it runs chromAbb105ChBx_Unchecked, which resends the reset chromatic
            // aberration values and resends texture_choice_flag105 from
            // texture_choice_flag105_cur.
            chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();
            chromAbb105ChBx.IsChecked = false;
        }

        /// <summary>
        /// Switches 105 to the enhanced texture by sending choice code 6 in place of the code of
        /// the selected radio button. The radio button's own choice is not stored anywhere here.
        /// Unchecking relies on reading which radio button is still checked.
        /// </summary>
        private void texEnhance105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.texEnhance105ChBx_checked = true;

            // The same code goes into the _add and _cur fields. chromAbb105ChBx_Unchecked
            // therefore restores 6, not the radio button's code, while enhancement is on.
            MainWindow.texture_choice_flag105 = 6;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
            MainWindow.texture_choice_flag105_add = 6;
            MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
            MainWindow.visibility105 = MainWindow.visibility105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_visibility105(MainWindow.visibility105);
            MainWindow.opacity105 = MainWindow.opacity105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_opacity105(MainWindow.opacity105);
        }

        /// <summary>
        /// Gives up enhancement by re-sending the code of whichever radio button is checked. The
        /// codes are t0 0, t2 3, t4 4, t5 13, t7 7 and t11 11. This repeats the matching radio
        /// handler's choice, visibility and opacity steps, but not its rfri105 or radio flag steps.
        /// If no radio button is checked, no branch runs and only the two enhance flags are
        /// cleared.
        /// </summary>
        private void texEnhance105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {
            MainWindow.texEnhance105ChBx_checked = false;
            // This flag belongs to the settings window itself, unlike the MainWindow flag cleared
            // just above.
            texEnhance105ChBx_ischecked = false;

            // The radio buttons are tested in a fixed order, and only the first checked one is
            // used.
            if (t0_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 0;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                // The box is already unchecked when this handler runs, so setting IsChecked to
                // false again raises no second Unchecked event.
                texEnhance105ChBx.IsChecked = false;

                MainWindow.texture_choice_flag105_add = 0;
                // Each of the first four branches sends its own skybox flag: t0 1, t2 2, t4 3 and
                // t5 4. Each also sends 0 for display_skybox_flag105.
                MainWindow.skybox_105_flag = 1;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
                MainWindow.display_skybox_flag105 = 0;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);
            }
            else if (t2_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 3;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                texEnhance105ChBx.IsChecked = false;

                MainWindow.texture_choice_flag105_add = 0;
                MainWindow.skybox_105_flag = 2;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
                MainWindow.display_skybox_flag105 = 0;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);
            }
            else if (t4_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 4;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                texEnhance105ChBx.IsChecked = false;

                MainWindow.texture_choice_flag105_add = 0;
                MainWindow.skybox_105_flag = 3;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
                MainWindow.display_skybox_flag105 = 0;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);
            }
            else if (t5_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 13;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                texEnhance105ChBx.IsChecked = false;

                MainWindow.texture_choice_flag105_add = 0;
                MainWindow.skybox_105_flag = 4;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
                MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
                MainWindow.display_skybox_flag105 = 0;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);
            }
            else if (t7_105RBtn.IsChecked == true)
            {
                // Unlike the branches above, the t7 and t11 branches leave the skybox flags and
                // _add unchanged. Instead they reset chromatic aberration to its _org value and
                // disable its check box.
                MainWindow.texture_choice_flag105 = 7;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                MainWindow.chrom_abb_flag105 = 0;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
                MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
                chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();
                // If the box was checked, unchecking it runs chromAbb105ChBx_Unchecked, which
                // resends texture_choice_flag105_cur, here 7. Disabling the box afterwards stops
                // the user from checking it again while t7 is selected.
                chromAbb105ChBx.IsChecked = false;
                chromAbb105ChBx.IsEnabled = false;
            }
            else if (t11_105RBtn.IsChecked == true)
            {
                MainWindow.texture_choice_flag105 = 11;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
                MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
                MainWindow.visibility105 = MainWindow.visibility105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_visibility105(MainWindow.visibility105);
                MainWindow.opacity105 = MainWindow.opacity105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_opacity105(MainWindow.opacity105);
                MainWindow.chrom_abb_flag105 = 0;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
                MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
                chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();
                chromAbb105ChBx.IsChecked = false;
                chromAbb105ChBx.IsEnabled = false;
            }

        }

        /// <summary>
        /// Selects texture choice 0 and skybox flag 1. t2, t4 and t5 follow the same steps with
        /// codes 3, 4 and 13 and skybox flags 2, 3 and 4. Visibility and opacity return to _org.
        /// rfri105 is set from rfri105_init_value when texturing is on and from rfri105_org when it
        /// is off. Chromatic aberration is left as it is but enabled.
        /// </summary>
        private void t0_105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            // The six MainWindow radio flags are set so that only the selected one is true, giving
            // a record of the selection outside the window.
            MainWindow.t0_105RBtn_checked = true;
            MainWindow.t2_105RBtn_checked = false;
            MainWindow.t4_105RBtn_checked = false;
            MainWindow.t5_105RBtn_checked = false;
            MainWindow.t7_105RBtn_checked = false;
            MainWindow.t11_105RBtn_checked = false;
            // The code is copied to _actual, _file and _cur. _file receives the literal 0, which
            // equals the code, and _cur is what the uncheck handlers later restore.
            MainWindow.texture_choice_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
            MainWindow.texture_choice_flag105_actual = MainWindow.texture_choice_flag105;
            MainWindow.texture_choice_flag105_file = 0;
            MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
            MainWindow.visibility105 = MainWindow.visibility105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_visibility105(MainWindow.visibility105);
            MainWindow.opacity105 = MainWindow.opacity105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_opacity105(MainWindow.opacity105);
            // IsChecked is a nullable bool, so comparing with true treats null (indeterminate) as
            // unchecked and takes the _org branch.
            if (texture105ChBx.IsChecked == true)
            {
                MainWindow.rfri105 = MainWindow.rfri105_init_value;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                // Assigning the slider raises specularValues105_Sld_ValueChanged only when the
                // value changes. That handler sets rfri105 to the clamped slider value and sends
                // roughness105_add. If the slider already held this value, roughness105_add is not
                // resent here.
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            }
            else
            {
                MainWindow.rfri105 = MainWindow.rfri105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            }
            // Unchecking enhance runs texEnhance105ChBx_Unchecked if the box was checked. Because
            // this radio button is already checked, that handler resends the same choice and
            // skybox values as this one.
            texEnhance105ChBx.IsChecked = false;
            // _add is zeroed here directly, since the Unchecked handler above runs only when the
            // box was checked.
            MainWindow.texture_choice_flag105_add = 0;
            MainWindow.skybox_105_flag = 1;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
            MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
            // display_skybox_flag105 is sent as 0 for every radio choice in this file.
            MainWindow.display_skybox_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);
            // Chromatic aberration is enabled again in case a t7 or t11 selection had disabled it.
            chromAbb105ChBx.IsEnabled = true;
        }
        /// <summary>
        /// Same steps as t0_105RBtn_Checked, with choice code 3 and skybox flag 2.
        /// </summary>
        private void t2_105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.t0_105RBtn_checked = false;
            MainWindow.t2_105RBtn_checked = true;
            MainWindow.t4_105RBtn_checked = false;
            MainWindow.t5_105RBtn_checked = false;
            MainWindow.t7_105RBtn_checked = false;
            MainWindow.t11_105RBtn_checked = false;
            // The t2 button maps to code 3, not 2, and _file below gets the same 3.
            MainWindow.texture_choice_flag105 = 3;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
            MainWindow.texture_choice_flag105_actual = MainWindow.texture_choice_flag105;
            MainWindow.texture_choice_flag105_file = 3;
            MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
            MainWindow.visibility105 = MainWindow.visibility105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_visibility105(MainWindow.visibility105);
            MainWindow.opacity105 = MainWindow.opacity105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_opacity105(MainWindow.opacity105);
            if (texture105ChBx.IsChecked == true)
            {
                MainWindow.rfri105 = MainWindow.rfri105_init_value;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            }
            else
            {
                MainWindow.rfri105 = MainWindow.rfri105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            }
            texEnhance105ChBx.IsChecked = false;
            MainWindow.texture_choice_flag105_add = 0;
            MainWindow.skybox_105_flag = 2;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
            MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
            MainWindow.display_skybox_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);
            chromAbb105ChBx.IsEnabled = true;
        }
        /// <summary>
        /// Same steps as t0_105RBtn_Checked, with choice code 4 and skybox flag 3.
        /// </summary>
        private void t4_105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.t0_105RBtn_checked = false;
            MainWindow.t2_105RBtn_checked = false;
            MainWindow.t4_105RBtn_checked = true;
            MainWindow.t5_105RBtn_checked = false;
            MainWindow.t7_105RBtn_checked = false;
            MainWindow.t11_105RBtn_checked = false;
            MainWindow.texture_choice_flag105 = 4;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
            MainWindow.texture_choice_flag105_actual = MainWindow.texture_choice_flag105;
            MainWindow.texture_choice_flag105_file = 4;
            MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
            MainWindow.visibility105 = MainWindow.visibility105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_visibility105(MainWindow.visibility105);
            MainWindow.opacity105 = MainWindow.opacity105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_opacity105(MainWindow.opacity105);
            if (texture105ChBx.IsChecked == true)
            {
                MainWindow.rfri105 = MainWindow.rfri105_init_value;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            }
            else
            {
                MainWindow.rfri105 = MainWindow.rfri105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            }
            texEnhance105ChBx.IsChecked = false;
            MainWindow.texture_choice_flag105_add = 0;
            MainWindow.skybox_105_flag = 3;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
            MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
            MainWindow.display_skybox_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);
            chromAbb105ChBx.IsEnabled = true;
        }
     
        /// <summary>
        /// Same steps as t0_105RBtn_Checked, with choice code 13 and skybox flag 4. The button name
        /// ends in 5, but the code sent is 13.
        /// </summary>
        private void t5_105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.t0_105RBtn_checked = false;
            MainWindow.t2_105RBtn_checked = false;
            MainWindow.t4_105RBtn_checked = false;
            MainWindow.t5_105RBtn_checked = true;
            MainWindow.t7_105RBtn_checked = false;
            MainWindow.t11_105RBtn_checked = false;
            MainWindow.texture_choice_flag105 = 13;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
            MainWindow.texture_choice_flag105_actual = MainWindow.texture_choice_flag105;
            MainWindow.texture_choice_flag105_file = 13;
            MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
            MainWindow.visibility105 = MainWindow.visibility105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_visibility105(MainWindow.visibility105);
            MainWindow.opacity105 = MainWindow.opacity105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_opacity105(MainWindow.opacity105);
            if (texture105ChBx.IsChecked == true)
            {
                MainWindow.rfri105 = MainWindow.rfri105_init_value;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            }
            else
            {
                MainWindow.rfri105 = MainWindow.rfri105_org;
                if (MainWindow.nsh != null)
                    MainWindow.nsh.get_rfri105(MainWindow.rfri105);
                specularValues105_Sld.Value = MainWindow.rfri105;
                specularValues105TxtBx.Text = specularValues105_Sld.Value.ToString();
            }
            texEnhance105ChBx.IsChecked = false;
            MainWindow.texture_choice_flag105_add = 0;
            MainWindow.skybox_105_flag = 4;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
            MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
            MainWindow.display_skybox_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_display_skybox_flag105(MainWindow.display_skybox_flag105);
            chromAbb105ChBx.IsEnabled = true;
        }

        /// <summary>
        /// Selects choice code 7 and turns chromatic aberration off for it. It resets the value to
        /// _org, unchecks the box and disables it. The skybox flag becomes 0, but
        /// display_skybox_flag105 is not sent. Unlike t0 to t5, it leaves rfri105 and the specular
        /// slider unchanged.
        /// </summary>
        private void t7_105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.t0_105RBtn_checked = false;
            MainWindow.t2_105RBtn_checked = false;
            MainWindow.t4_105RBtn_checked = false;
            MainWindow.t5_105RBtn_checked = false;
            MainWindow.t7_105RBtn_checked = true;
            MainWindow.t11_105RBtn_checked = false;
            MainWindow.texture_choice_flag105 = 7;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
            MainWindow.texture_choice_flag105_actual = MainWindow.texture_choice_flag105;
            MainWindow.texture_choice_flag105_file = 7;
            MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
            MainWindow.visibility105 = MainWindow.visibility105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_visibility105(MainWindow.visibility105);
            MainWindow.opacity105 = MainWindow.opacity105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_opacity105(MainWindow.opacity105);
            texEnhance105ChBx.IsChecked = false;
            MainWindow.texture_choice_flag105_add = 0;
            // The flag and value are reset before the box is unchecked. chromAbb105ChBx_Unchecked,
            // when it fires, then resends the same reset values and restores
            // texture_choice_flag105 from _cur, which already holds 7.
            MainWindow.chrom_abb_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
            MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
            chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();
            chromAbb105ChBx.IsChecked = false;
            chromAbb105ChBx.IsEnabled = false;
            // Skybox flag 0 matches the value texture105ChBx_Unchecked sends when texturing is
            // turned off.
            MainWindow.skybox_105_flag = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
            MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
        }
        /// <summary>
        /// Same steps as t7_105RBtn_Checked, with choice code 11. Chromatic aberration is switched
        /// off and disabled, and the skybox flag is set to 0.
        /// </summary>
        private void t11_105RBtn_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.t0_105RBtn_checked = false;
            MainWindow.t2_105RBtn_checked = false;
            MainWindow.t4_105RBtn_checked = false;
            MainWindow.t5_105RBtn_checked = false;
            MainWindow.t7_105RBtn_checked = false;
            MainWindow.t11_105RBtn_checked = true;
            MainWindow.texture_choice_flag105 = 11;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
            MainWindow.texture_choice_flag105_actual = MainWindow.texture_choice_flag105;
            MainWindow.texture_choice_flag105_file = 11;
            MainWindow.texture_choice_flag105_cur = MainWindow.texture_choice_flag105;
            MainWindow.visibility105 = MainWindow.visibility105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_visibility105(MainWindow.visibility105);
            MainWindow.opacity105 = MainWindow.opacity105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_opacity105(MainWindow.opacity105);
            texEnhance105ChBx.IsChecked = false;
            MainWindow.texture_choice_flag105_add = 0;
            MainWindow.chrom_abb_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
            MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
            chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();
            chromAbb105ChBx.IsChecked = false;
            chromAbb105ChBx.IsEnabled = false;
            MainWindow.skybox_105_flag = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_skybox_105_flag(MainWindow.skybox_105_flag);
            MainWindow.skybox_105_flag_cur = MainWindow.skybox_105_flag;
        }

        /// <summary>
        /// Turns chromatic aberration on by sending flag 1. The current chrom_abb_value105 stays as
        /// it is, and the texture choice code is not changed here.
        /// </summary>
        private void chromAbb105ChBx_Checked(object sender, RoutedEventArgs e)
        {
            MainWindow.chromAbb105ChBx_checked = true;
            MainWindow.chrom_abb_flag105 = 1;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
        }

        /// <summary>
        /// Turns chromatic aberration off by sending flag 0 and resetting the value and its text
        /// box to _org. It then resends texture_choice_flag105 from texture_choice_flag105_cur. For
        /// example, after t11 that is 11, and while enhancement is on it is 6.
        /// </summary>
        private void chromAbb105ChBx_Unchecked(object sender, RoutedEventArgs e)
        {

            MainWindow.chromAbb105ChBx_checked = false;
            MainWindow.chrom_abb_flag105 = 0;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_flag105(MainWindow.chrom_abb_flag105);
            MainWindow.chrom_abb_value105 = MainWindow.chrom_abb_value105_org;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
            chromAbb105TxtBx.Text = MainWindow.chrom_abb_value105.ToString();
            // This handler also runs when other handlers set IsChecked to false. The code it
            // resends is the one those handlers just stored in _cur.
            MainWindow.texture_choice_flag105 = MainWindow.texture_choice_flag105_cur;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_texture_choice_flag105(MainWindow.texture_choice_flag105);
        }

        /// <summary>
        /// Takes the specular slider's value as both rfri105 and roughness105_add and sends both to
        /// nsh. It runs for user drags and for every code path in this file that assigns the
        /// slider's Value. The text box is not updated here; callers set it themselves.
        /// </summary>
        private void specularValues105_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            System.Windows.Controls.Slider slider = sender as System.Windows.Controls.Slider;
            double sliderVal = 0;
            // The range is reapplied on every change. WPF clamps Value to the range, so an
            // assigned value of, for example, 25 ends up as 20 once Maximum is 20.
            slider.Maximum = 20.0f;
            slider.Minimum = -20.0f;
            sliderVal = slider.Value;

            MainWindow.rfri105 = (float)sliderVal;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_rfri105(MainWindow.rfri105);
            // rfri1051 keeps a plain copy of the value without sending it to nsh.
            MainWindow.rfri1051 = MainWindow.rfri105;
            // roughness105_add receives the same slider value as rfri105. Moving the slider to -3,
            // for example, sends -3 for both.
            MainWindow.roughness105_add = (float)sliderVal;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_roughness105_add(MainWindow.roughness105_add);
        }


        /// <summary>
        /// Resets the specular value to zero, updating the text box first and the slider second.
        /// </summary>
        private void specularValues105Btn_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.rfri105 = 0.00f;
            specularValues105TxtBx.Text = MainWindow.rfri105.ToString();
            // nsh receives the zero only through specularValues105_Sld_ValueChanged. That handler
            // fires when the slider was not already at 0, and it then also sets roughness105_add
            // to 0.
            specularValues105_Sld.Value = MainWindow.rfri105;
            MainWindow.rfri1051 = MainWindow.rfri105;
        }


        /// <summary>
        /// Sends the chromatic aberration slider value, clamped to 0 to 10, as chrom_abb_value105.
        /// The on/off flag is left as the check box set it, and the text box is not updated here.
        /// </summary>
        private void chromAbb105_Sld_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            System.Windows.Controls.Slider slider = sender as System.Windows.Controls.Slider;
            slider.Maximum = 10.0;
            slider.Minimum = 0;

            MainWindow.chrom_abb_value105 = (float)slider.Value;
            if (MainWindow.nsh != null)
                MainWindow.nsh.get_chrom_abb_value105(MainWindow.chrom_abb_value105);
        }
    }
}
