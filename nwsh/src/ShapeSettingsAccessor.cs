/*
 * Exposes the visualiser's shared settings to a host program and starts or stops its rendering
 * loop. The class holds no fields of its own. Every member reads or writes a static member of
 * Module1, which is brought into scope by the using static directive, so all instances and all
 * other code using Module1 see the same values. Each setting has a get_ method that stores its
 * argument and a retrieve_ method that returns the stored value unchanged. The start and stop
 * methods always write the run flag and the stopped flag together, as opposite values. Apart from
 * those two methods, only the rainbow setter, the short-size query and the dispose pair do more
 * than a plain read or write.
 */
using System;
using static Module1;

#pragma warning disable CA1416, IDE1006, IDE0019, SYSLIB1054
/// <summary>
/// Instances are interchangeable, because every value lives in Module1. Creating, disposing or
/// discarding one changes nothing another instance reads.
/// </summary>
public class ShapeSettingsAccessor : IDisposable
{
    /// <summary>
    /// Starts the rendering loop. It marks the state as running (run flag 1, stopped flag 0) and
    /// then hands control to run_ShapeW.
    /// </summary>
    public void ShapeW_start_OW()
    {
        // Both flags are written before the call, so the running state is already stored by the
        // time run_ShapeW is entered.
        run_ShapeW_flag = 1;
        GL_ShapeW_stopped = 0;
        // This method returns only when run_ShapeW returns, so a host calling it waits on that
        // call.
        run_ShapeW();
    }

    /// <summary>
    /// Writes the opposite pair to ShapeW_start_OW (run flag 0, stopped flag 1) and calls nothing
    /// else. It therefore only changes stored values for other code to read.
    /// </summary>
    public int ShapeW_stop_OW()
    {
        run_ShapeW_flag = 0;
        GL_ShapeW_stopped = 1;
        // Always returns 1. Repeated calls are harmless and return the same result.
        return 1;
    }

    public void file_write()
    {
    }


    /// <summary>
    /// Writes only run_ShapeW_flag and leaves GL_ShapeW_stopped as it was. For example, calling
    /// ShapeW_stop_OW and then this method with 1 leaves run flag 1 and stopped flag 1 together.
    /// That combination never comes from the start and stop pair.
    /// </summary>
    public void get_run_ShapeW_flag(int a)
    {
        run_ShapeW_flag = a;
    }


    /// <summary>
    /// Returns the run flag as last written. It reads 1 after ShapeW_start_OW and 0 after
    /// ShapeW_stop_OW, unless the flag is written directly in between.
    /// </summary>
    public int retrieve_run_ShapeW_flag()
    {
        return run_ShapeW_flag;
    }


    /// <summary>
    /// Like the run flag setter, this writes only the stopped flag and does not keep the two flags
    /// opposite.
    /// </summary>
    public void get_GL_ShapeW_stopped_flag(int a)
    {
        GL_ShapeW_stopped = a;
    }


    public int retrieve_GL_ShapeW_stopped_flag()
    {
        return GL_ShapeW_stopped;
    }


    /// <summary>
    /// Accepts any int. Nothing here limits the value to 0 or 1.
    /// </summary>
    public void get_full_screen_flag105(int a)
    {
        full_screen_flag = a;
    }


    public int retrieve_full_screen_flag105()
    {
        return full_screen_flag;
    }


    /// <summary>
    /// fullscreen_switch_once is a field separate from full_screen_flag. Setting either one leaves
    /// the other unchanged.
    /// </summary>
    public void get_fullscreen_switch_once105(int a)
    {
        fullscreen_switch_once = a;
    }


    public int retrieve_fullscreen_switch_once105()
    {
        return fullscreen_switch_once;
    }


    /// <summary>
    /// Width and height are stored as given, with no check for zero or negative values. They are
    /// not linked to the window edges, so changing the width does not move GL_window_right.
    /// </summary>
    public void get_GL_screen_width(int a)
    {
        GL_screen_width = a;
    }


    public int retrieve_GL_screen_width()
    {
        return GL_screen_width;
    }


    public void get_GL_screen_height(int a)
    {
        GL_screen_height = a;
    }


    public int retrieve_GL_screen_height()
    {
        return GL_screen_height;
    }


    /// <summary>
    /// The four GL_window_ edges are independent fields. Nothing here keeps right above left or
    /// bottom below top.
    /// </summary>
    public void get_GL_window_left(int a)
    {
        GL_window_left = a;
    }


    public int retrieve_GL_window_left()
    {
        return GL_window_left;
    }


    public void get_GL_window_top(int a)
    {
        GL_window_top = a;
    }


    public int retrieve_GL_window_top()
    {
        return GL_window_top;
    }


    public void get_GL_window_right(int a)
    {
        GL_window_right = a;
    }


    public int retrieve_GL_window_right()
    {
        return GL_window_right;
    }


    public void get_GL_window_bottom(int a)
    {
        GL_window_bottom = a;
    }


    public int retrieve_GL_window_bottom()
    {
        return GL_window_bottom;
    }


    /// <summary>
    /// GL_left, GL_top, GL_right and GL_bottom form a second set of edges, apart from the
    /// GL_window_ set. Writing one set never updates the other.
    /// </summary>
    public void get_GL_left(int a)
    {
        GL_left = a;
    }


    public int retrieve_GL_left()
    {
        return GL_left;
    }


    public void get_GL_top(int a)
    {
        GL_top = a;
    }


    public int retrieve_GL_top()
    {
        return GL_top;
    }


    public void get_GL_right(int a)
    {
        GL_right = a;
    }


    public int retrieve_GL_right()
    {
        return GL_right;
    }


    public void get_GL_bottom(int a)
    {
        GL_bottom = a;
    }


    public int retrieve_GL_bottom()
    {
        return GL_bottom;
    }


    /// <summary>
    /// The value persists until it is written again. Reading it through retrieve_resetBtn_flag does
    /// not clear it.
    /// </summary>
    public void get_resetBtn_flag(int a)
    {
        resetBtn_flag = a;
    }


    public int retrieve_resetBtn_flag()
    {
        return resetBtn_flag;
    }


    /// <summary>
    /// Like every flag here, random_on_flag is a plain shared int. Whoever sets it must also reset
    /// it.
    /// </summary>
    public void get_random_on_flag(int a)
    {
        random_on_flag = a;
    }


    public int retrieve_random_on_flag()
    {
        return random_on_flag;
    }


    /// <summary>
    /// Stores start_dynamic_flag without touching any of the randomise_ flags below.
    /// </summary>
    public void get_start_dynamic_flag105(int a)
    {
        start_dynamic_flag = a;
    }


    public int retrieve_start_dynamic_flag105()
    {
        return start_dynamic_flag;
    }


    /// <summary>
    /// wiremesh_flag is independent of the draw_els_choice flags. Setting it does not change them.
    /// </summary>
    public void get_wiremesh_flag105(int a)
    {
        wiremesh_flag = a;
    }


    public int retrieve_wiremesh_flag105()
    {
        return wiremesh_flag;
    }


    /// <summary>
    /// show_render_times_flag is a plain int store, with no side effect on the capture or timing
    /// values.
    /// </summary>
    public void get_show_render_times_flag105(int a)
    {
        show_render_times_flag = a;
    }


    public int retrieve_show_render_times_flag105()
    {
        return show_render_times_flag;
    }


    /// <summary>
    /// Twelve numbered flags, draw_els_choice_flag_1 to draw_els_choice_flag_12, each have their
    /// own get and retrieve pair. Setting one never clears another, so any number of them can be
    /// non-zero at the same time.
    /// </summary>
    public void get_draw_els_choice_flag_1_105(int a)
    {
        draw_els_choice_flag_1 = a;
    }


    public int retrieve_draw_els_choice_flag_1_105()
    {
        return draw_els_choice_flag_1;
    }


    public void get_draw_els_choice_flag_2_105(int a)
    {
        draw_els_choice_flag_2 = a;
    }


    public int retrieve_draw_els_choice_flag_2_105()
    {
        return draw_els_choice_flag_2;
    }


    public void get_draw_els_choice_flag_3_105(int a)
    {
        draw_els_choice_flag_3 = a;
    }


    public int retrieve_draw_els_choice_flag_3_105()
    {
        return draw_els_choice_flag_3;
    }


    public void get_draw_els_choice_flag_4_105(int a)
    {
        draw_els_choice_flag_4 = a;
    }


    public int retrieve_draw_els_choice_flag_4_105()
    {
        return draw_els_choice_flag_4;
    }


    public void get_draw_els_choice_flag_5_105(int a)
    {
        draw_els_choice_flag_5 = a;
    }


    public int retrieve_draw_els_choice_flag_5_105()
    {
        return draw_els_choice_flag_5;
    }


    public void get_draw_els_choice_flag_6_105(int a)
    {
        draw_els_choice_flag_6 = a;
    }


    public int retrieve_draw_els_choice_flag_6_105()
    {
        return draw_els_choice_flag_6;
    }


    public void get_draw_els_choice_flag_7_105(int a)
    {
        draw_els_choice_flag_7 = a;
    }


    public int retrieve_draw_els_choice_flag_7_105()
    {
        return draw_els_choice_flag_7;
    }


    public void get_draw_els_choice_flag_8_105(int a)
    {
        draw_els_choice_flag_8 = a;
    }


    public int retrieve_draw_els_choice_flag_8_105()
    {
        return draw_els_choice_flag_8;
    }


    public void get_draw_els_choice_flag_9_105(int a)
    {
        draw_els_choice_flag_9 = a;
    }


    public int retrieve_draw_els_choice_flag_9_105()
    {
        return draw_els_choice_flag_9;
    }


    public void get_draw_els_choice_flag_10_105(int a)
    {
        draw_els_choice_flag_10 = a;
    }


    public int retrieve_draw_els_choice_flag_10_105()
    {
        return draw_els_choice_flag_10;
    }


    public void get_draw_els_choice_flag_11_105(int a)
    {
        draw_els_choice_flag_11 = a;
    }


    public int retrieve_draw_els_choice_flag_11_105()
    {
        return draw_els_choice_flag_11;
    }


    public void get_draw_els_choice_flag_12_105(int a)
    {
        draw_els_choice_flag_12 = a;
    }


    public int retrieve_draw_els_choice_flag_12_105()
    {
        return draw_els_choice_flag_12;
    }


    /// <summary>
    /// rotate_reset_flag and rotate_stop_flag are separate fields. Setting one leaves the other as
    /// it was.
    /// </summary>
    public void get_rotate_reset_flag105(int a)
    {
        rotate_reset_flag = a;
    }


    public int retrieve_rotate_reset_flag105()
    {
        return rotate_reset_flag;
    }


    public void get_rotate_stop_flag105(int a)
    {
        rotate_stop_flag = a;
    }


    public int retrieve_rotate_stop_flag105()
    {
        return rotate_stop_flag;
    }


    /// <summary>
    /// This setter pairs with retrieve_randomise_inc105_flag, whose name differs by one letter.
    /// Both use randomise_incr105_flag.
    /// </summary>
    public void get_randomise_incr105_flag(int a)
    {
        randomise_incr105_flag = a;
    }


    public int retrieve_randomise_inc105_flag()
    {
        return randomise_incr105_flag;
    }


    /// <summary>
    /// Each shape has its own randomise_ flag (cylinder, block, cone, pyramid, plane, sphere,
    /// helix, torus). They are set independently and none excludes another.
    /// </summary>
    public void get_randomise_cylinder105_flag(int a)
    {
        randomise_cylinder105_flag = a;
    }


    public int retrieve_randomise_cylinder105_flag()
    {
        return randomise_cylinder105_flag;
    }


    public void get_randomise_block105_flag(int a)
    {
        randomise_block105_flag = a;
    }


    public int retrieve_randomise_block105_flag()
    {
        return randomise_block105_flag;
    }


    public void get_randomise_cone105_flag(int a)
    {
        randomise_cone105_flag = a;
    }


    public int retrieve_randomise_cone105_flag()
    {
        return randomise_cone105_flag;
    }


    public void get_randomise_pyramid105_flag(int a)
    {
        randomise_pyramid105_flag = a;
    }


    public int retrieve_randomise_pyramid105_flag()
    {
        return randomise_pyramid105_flag;
    }


    public void get_randomise_plane105_flag(int a)
    {
        randomise_plane105_flag = a;
    }


    public int retrieve_randomise_plane105_flag()
    {
        return randomise_plane105_flag;
    }


    public void get_randomise_sphere105_flag(int a)
    {
        randomise_sphere105_flag = a;
    }


    public int retrieve_randomise_sphere105_flag()
    {
        return randomise_sphere105_flag;
    }


    public void get_randomise_helix105_flag(int a)
    {
        randomise_helix105_flag = a;
    }


    public int retrieve_randomise_helix105_flag()
    {
        return randomise_helix105_flag;
    }


    public void get_randomise_torus105_flag(int a)
    {
        randomise_torus105_flag = a;
    }


    public int retrieve_randomise_torus105_flag()
    {
        return randomise_torus105_flag;
    }


    /// <summary>
    /// Shares the randomise_ naming but touches only randomise_sincosfactor105_flag.
    /// </summary>
    public void get_randomise_sincosfactor105_flag(int a)
    {
        randomise_sincosfactor105_flag = a;
    }


    public int retrieve_randomise_sincosfactor105_flag()
    {
        return randomise_sincosfactor105_flag;
    }


    /// <summary>
    /// zvalue_adjust105_flag is stored as given.
    /// </summary>
    public void get_zvalue_adjust105_flag(int a)
    {
        zvalue_adjust105_flag = a;
    }


    public int retrieve_zvalue_adjust105_flag()
    {
        return zvalue_adjust105_flag;
    }


    /// <summary>
    /// The four knot flags (trefoil, torus, flower0, flower1) are separate fields, each with its
    /// own get and retrieve pair.
    /// </summary>
    public void get_trefoilknotdynamic_factor105_flag(int a)
    {
        trefoilknotdynamic_factor105_flag = a;
    }


    public int retrieve_trefoilknotdynamic_factor105_flag()
    {
        return trefoilknotdynamic_factor105_flag;
    }


    public void get_torusknotdynamic_factor105_flag(int a)
    {
        torusknotdynamic_factor105_flag = a;
    }


    public int retrieve_torusknotdynamic_factor105_flag()
    {
        return torusknotdynamic_factor105_flag;
    }


    public void get_flower0knotdynamic_factor105_flag(int a)
    {
        flower0knotdynamic_factor105_flag = a;
    }


    public int retrieve_flower0knotdynamic_factor105_flag()
    {
        return flower0knotdynamic_factor105_flag;
    }


    public void get_flower1knotdynamic_factor105_flag(int a)
    {
        flower1knotdynamic_factor105_flag = a;
    }


    public int retrieve_flower1knotdynamic_factor105_flag()
    {
        return flower1knotdynamic_factor105_flag;
    }


    /// <summary>
    /// Besides storing do_rainbow_flag, this setter always leaves doCheck_flag true, whatever the
    /// value of a.
    /// </summary>
    public void get_do_rainbow_flag105(int a)
    {
        do_rainbow_flag = a;
        // The branch keeps doCheck_flag when it is already true and replaces false with true. For
        // example, with doCheck_flag false and a = 0, the result is do_rainbow_flag 0 and
        // doCheck_flag true. No call through this class sets doCheck_flag back to false.
        bool flag;
        if (doCheck_flag)
        {
            flag = doCheck_flag;
        }
        else
        {
            flag = true;
        }
        doCheck_flag = flag;
    }


    public int retrieve_do_rainbow_flag105()
    {
        return do_rainbow_flag;
    }


    /// <summary>
    /// frag2_flag and liquid_flag each have their own pair and are stored independently.
    /// </summary>
    public void get_frag2_flag105(int a)
    {
        frag2_flag = a;
    }


    public int retrieve_frag2_flag105()
    {
        return frag2_flag;
    }


    public void get_liquid_flag105(int a)
    {
        liquid_flag = a;
    }


    public int retrieve_liquid_flag105()
    {
        return liquid_flag;
    }


    /// <summary>
    /// shadow_flag is a plain int store.
    /// </summary>
    public void get_shadow_flag105(int a)
    {
        shadow_flag = a;
    }


    public int retrieve_shadow_flag105()
    {
        return shadow_flag;
    }


    /// <summary>
    /// transp_flag and transp1_flag are two distinct fields. Setting one does not affect the other.
    /// </summary>
    public void get_transp_flag105(int a)
    {
        transp_flag = a;
    }


    public int retrieve_transp_flag105()
    {
        return transp_flag;
    }


    public void get_transp1_flag105(int a)
    {
        transp1_flag = a;
    }


    public int retrieve_transp1_flag105()
    {
        return transp1_flag;
    }


    /// <summary>
    /// rfri is a float. A double argument needs an explicit cast, because C# has no implicit
    /// conversion from double to float.
    /// </summary>
    public void get_rfri105(float a)
    {
        rfri = a;
    }


    public float retrieve_rfri105()
    {
        return rfri;
    }


    /// <summary>
    /// roughness_add is stored as given, with no clamping.
    /// </summary>
    public void get_roughness105_add(float a)
    {
        roughness_add = a;
    }


    public float retrieve_roughness105_add()
    {
        return roughness_add;
    }


    /// <summary>
    /// refraction_flag is separate from rfri. Enabling one does not change the other.
    /// </summary>
    public void get_refraction_flag105(int a)
    {
        refraction_flag = a;
    }


    public int retrieve_refraction_flag105()
    {
        return refraction_flag;
    }


    /// <summary>
    /// This setter pairs with retrieve_texture_flag1053, whose name has an extra digit. Both use
    /// texture_flag.
    /// </summary>
    public void get_texture_flag105(int a)
    {
        texture_flag = a;
    }


    public int retrieve_texture_flag1053()
    {
        return texture_flag;
    }


    /// <summary>
    /// texture_choice_flag is stored apart from texture_flag. Choosing a texture does not switch
    /// texturing on.
    /// </summary>
    public void get_texture_choice_flag105(int a)
    {
        texture_choice_flag = a;
    }


    public int retrieve_texture_choice_flag105()
    {
        return texture_choice_flag;
    }


    /// <summary>
    /// visibility, occlusion and opacity are floats stored as given. Nothing here bounds them, for
    /// example to 0 through 1.
    /// </summary>
    public void get_visibility105(float a)
    {
        visibility = a;
    }


    public float retrieve_visibility105()
    {
        return visibility;
    }


    public void get_occlusion105(float a)
    {
        occlusion = a;
    }


    public float retrieve_occlusion105()
    {
        return occlusion;
    }


    public void get_opacity105(float a)
    {
        opacity = a;
    }


    public float retrieve_opacity105()
    {
        return opacity;
    }


    /// <summary>
    /// wbt_flag is a plain int store.
    /// </summary>
    public void get_wbt_flag105(int a)
    {
        wbt_flag = a;
    }


    public int retrieve_wbt_flag105()
    {
        return wbt_flag;
    }


    /// <summary>
    /// skybox_105_flag and display_skybox_flag are different fields. Each needs its own call.
    /// </summary>
    public void get_skybox_105_flag(int a)
    {
        skybox_105_flag = a;
    }


    public int retrieve_skybox_105_flag()
    {
        return skybox_105_flag;
    }


    public void get_display_skybox_flag105(int a)
    {
        display_skybox_flag = a;
    }


    public int retrieve_display_skybox_flag105()
    {
        return display_skybox_flag;
    }


    /// <summary>
    /// flip_vert_onload_flag is stored as given.
    /// </summary>
    public void get_flip_vert_onload_flag105(int a)
    {
        flip_vert_onload_flag = a;
    }


    public int retrieve_flip_vert_onload_flag105()
    {
        return flip_vert_onload_flag;
    }


    /// <summary>
    /// chrom_abb_flag and chrom_abb_value are separate. Setting the value does not turn the flag
    /// on, and turning the flag on does not reset the value.
    /// </summary>
    public void get_chrom_abb_flag105(int a)
    {
        chrom_abb_flag = a;
    }


    public int retrieve_chrom_abb_flag105()
    {
        return chrom_abb_flag;
    }


    public void get_chrom_abb_value105(float a)
    {
        chrom_abb_value = a;
    }


    public float retrieve_chrom_abb_value105()
    {
        return chrom_abb_value;
    }


    /// <summary>
    /// morph_wait_flag is a plain int store.
    /// </summary>
    public void get_morph_wait_flag105(int a)
    {
        morph_wait_flag = a;
    }


    public int retrieve_morph_wait_flag105()
    {
        return morph_wait_flag;
    }


    /// <summary>
    /// reset_shapes_flag and reset_bckgnd_flag are independent. Reading them back does not clear
    /// either one.
    /// </summary>
    public void get_reset_shapes_flag105(int a)
    {
        reset_shapes_flag = a;
    }


    public int retrieve_reset_shapes_flag105()
    {
        return reset_shapes_flag;
    }


    public void get_reset_bckgnd_flag105(int a)
    {
        reset_bckgnd_flag = a;
    }


    public int retrieve_reset_bckgnd_flag105()
    {
        return reset_bckgnd_flag;
    }


    /// <summary>
    /// Stores the chosen background colour as its red, green and blue values.
    /// </summary>
    public void get_bckgnd_sel(int r, int g, int b)
    {
        bckgnd_red = r;
        bckgnd_green = g;
        bckgnd_blue = b;
    }


    /// <summary>
    /// set_shapecol_flag is stored as given.
    /// </summary>
    public void get_set_shapecol_flag105(int a)
    {
        set_shapecol_flag = a;
    }


    public int retrieve_set_shapecol_flag105()
    {
        return set_shapecol_flag;
    }


    /// <summary>
    /// Stores the chosen shape colour as its red, green and blue values.
    /// </summary>
    public void get_shapecol_sel(int r, int g, int b)
    {
        shapecol_red = r;
        shapecol_green = g;
        shapecol_blue = b;
    }


    /// <summary>
    /// play_audio_flag is independent of the capture flags further down.
    /// </summary>
    public void get_play_audio_flag105(int a)
    {
        play_audio_flag = a;
    }


    public int retrieve_play_audio_flag105()
    {
        return play_audio_flag;
    }


    /// <summary>
    /// xaudio_amplitude is a different field from audio_amplitude, which get_audio_amplitude_AI_fac
    /// sets. The two are never synchronised here.
    /// </summary>
    public void get_xaudio_amplitude(float a)
    {
        xaudio_amplitude = a;
    }


    public float retrieve_xaudio_amplitude()
    {
        return xaudio_amplitude;
    }


    /// <summary>
    /// The field keeps the 105 suffix in its own name (FFT_flag105), unlike most fields here.
    /// </summary>
    public void get_FFT_flag105(int a)
    {
        FFT_flag105 = a;
    }


    public int retrieve_FFT_flag105()
    {
        return FFT_flag105;
    }


    /// <summary>
    /// The three audio error values (msg, completed, found) are separate fields. Any order between
    /// them is kept by the callers, not by this class.
    /// </summary>
    public void get_check_audio_error_msg_flag105(int a)
    {
        check_audio_error_msg_flag105 = a;
    }


    public int retrieve_check_audio_error_msg_flag105()
    {
        return check_audio_error_msg_flag105;
    }


    public void get_check_audio_error_completed_flag105(int a)
    {
        check_audio_error_completed_flag = a;
    }


    public int retrieve_check_audio_error_completed_flag105()
    {
        return check_audio_error_completed_flag;
    }


    public void get_audio_error_msg_found_flag105(int a)
    {
        audio_error_msg_found_flag = a;
    }


    public int retrieve_audio_error_msg_found_flag105()
    {
        return audio_error_msg_found_flag;
    }


    /// <summary>
    /// audio_capture_flag and audio_capture_done_flag are written independently. Setting the first
    /// does not reset the second.
    /// </summary>
    public void get_audio_capture_flag105(int a)
    {
        audio_capture_flag = a;
    }


    public int retrieve_audio_capture_flag105()
    {
        return audio_capture_flag;
    }


    public void get_audio_capture_done_flag105(int a)
    {
        audio_capture_done_flag = a;
    }


    public int retrieve_audio_capture_done_flag105()
    {
        return audio_capture_done_flag;
    }


    /// <summary>
    /// max_total_capt_time is a float stored with no range check.
    /// </summary>
    public void get_max_total_capt_time105(float a)
    {
        max_total_capt_time = a;
    }


    public float retrieve_max_total_capt_time105()
    {
        return max_total_capt_time;
    }


    /// <summary>
    /// audio_capture_count_reset_flag is a plain int store.
    /// </summary>
    public void get_audio_capture_count_reset_flag105(int a)
    {
        audio_capture_count_reset_flag = a;
    }


    public int retrieve_audio_capture_count_reset_flag105()
    {
        return audio_capture_count_reset_flag;
    }


    /// <summary>
    /// frame_capture_flag is independent of the audio capture flags.
    /// </summary>
    public void get_frame_capture_flag105(int a)
    {
        frame_capture_flag = a;
    }


    public int retrieve_frame_capture_flag105()
    {
        return frame_capture_flag;
    }


    /// <summary>
    /// Setting the reset flag does not zero frame_capture_count. That count is only changed here by
    /// get_frame_capture_count.
    /// </summary>
    public void get_frame_capture_count_reset_flag105(int a)
    {
        frame_capture_count_reset_flag = a;
    }


    public int retrieve_frame_capture_count_reset_flag105()
    {
        return frame_capture_count_reset_flag;
    }


    /// <summary>
    /// Writes the count directly, for example 0, and bypasses frame_capture_count_reset_flag.
    /// </summary>
    public void get_frame_capture_count(int a)
    {
        frame_capture_count = a;
    }


    public int retrieve_frame_capture_count()
    {
        return frame_capture_count;
    }


    /// <summary>
    /// framecapture_time_duration is a float stored as given.
    /// </summary>
    public void get_framecapture_time_duration105(float a)
    {
        framecapture_time_duration = a;
    }


    public float retrieve_framecapture_time_duration105()
    {
        return framecapture_time_duration;
    }


    /// <summary>
    /// From here on, the AI_fac methods drop that suffix when naming their field. For example,
    /// get_cos_factor105_new_AI_fac writes cos_factor105_new. Each _new value and its _incr
    /// counterpart are separate fields set by separate calls.
    /// </summary>
    public void get_cos_factor105_new_AI_fac(float a)
    {
        cos_factor105_new = a;
    }


    public float retrieve_cos_factor105_new_AI_fac()
    {
        return cos_factor105_new;
    }


    public void get_cos_factor105_incr_AI_fac(float a)
    {
        cos_factor105_incr = a;
    }


    public float retrieve_cos_factor105_incr_AI_fac()
    {
        return cos_factor105_incr;
    }


    public void get_helix_radius105_new_AI_fac(float a)
    {
        helix_radius105_new = a;
    }


    public float retrieve_helix_radius105_new_AI_fac()
    {
        return helix_radius105_new;
    }


    public void get_helix_radius105_incr_AI_fac(float a)
    {
        helix_radius105_incr = a;
    }


    public float retrieve_helix_radius105_incr_AI_fac()
    {
        return helix_radius105_incr;
    }


    /// <summary>
    /// morph_height105_new and morph_height105_incr are ints. A float must be cast by the caller,
    /// and (int)2.7f stores 2 because the cast truncates toward zero.
    /// </summary>
    public void get_morph_height105_new_AI_fac(int a)
    {
        morph_height105_new = a;
    }


    public int retrieve_morph_height105_new_AI_fac()
    {
        return morph_height105_new;
    }


    public void get_morph_height105_incr_AI_fac(int a)
    {
        morph_height105_incr = a;
    }


    public int retrieve_morph_height105_incr_AI_fac()
    {
        return morph_height105_incr;
    }


    /// <summary>
    /// radiusx_incr_new and radiusx_incr_incr are distinct from shape_radiusx105_new and
    /// shape_radiusx105_incr further down.
    /// </summary>
    public void get_radiusx_incr_new_AI_fac(float a)
    {
        radiusx_incr_new = a;
    }


    public float retrieve_radiusx_incr_new_AI_fac()
    {
        return radiusx_incr_new;
    }


    public void get_radiusx_incr_incr_AI_fac(float a)
    {
        radiusx_incr_incr = a;
    }


    public float retrieve_radiusx_incr_incr_AI_fac()
    {
        return radiusx_incr_incr;
    }


    /// <summary>
    /// Both shape_curve_degrees105 fields are floats with no wrap to a 0 to 360 range.
    /// </summary>
    public void get_shape_curve_degrees105_new_AI_fac(float a)
    {
        shape_curve_degrees105_new = a;
    }


    public float retrieve_shape_curve_degrees105_new_AI_fac()
    {
        return shape_curve_degrees105_new;
    }


    public void get_shape_curve_degrees105_incr_AI_fac(float a)
    {
        shape_curve_degrees105_incr = a;
    }


    public float retrieve_shape_curve_degrees105_incr_AI_fac()
    {
        return shape_curve_degrees105_incr;
    }


    /// <summary>
    /// shape_height105_new and shape_height105_incr are ints, unlike the neighbouring float pairs.
    /// </summary>
    public void get_shape_height105_new_AI_fac(int a)
    {
        shape_height105_new = a;
    }


    public int retrieve_shape_height105_new_AI_fac()
    {
        return shape_height105_new;
    }


    public void get_shape_height105_incr_AI_fac(int a)
    {
        shape_height105_incr = a;
    }


    public int retrieve_shape_height105_incr_AI_fac()
    {
        return shape_height105_incr;
    }


    /// <summary>
    /// Both helix wind distance values are floats stored as given.
    /// </summary>
    public void get_shape_helix_wind_distance105_new_AI_fac(float a)
    {
        shape_helix_wind_distance105_new = a;
    }


    public float retrieve_shape_helix_wind_distance105_new_AI_fac()
    {
        return shape_helix_wind_distance105_new;
    }


    public void get_shape_helix_wind_distance105_incr_AI_fac(float a)
    {
        shape_helix_wind_distance105_incr = a;
    }


    public float retrieve_shape_helix_wind_distance105_incr_AI_fac()
    {
        return shape_helix_wind_distance105_incr;
    }


    /// <summary>
    /// shape_radius105_new pairs with shape_radius105_incr1, whose name ends in incr1 rather than
    /// incr.
    /// </summary>
    public void get_shape_radius105_new_AI_fac(float a)
    {
        shape_radius105_new = a;
    }


    public float retrieve_shape_radius105_new_AI_fac()
    {
        return shape_radius105_new;
    }


    public void get_shape_radius105_incr1_AI_fac(float a)
    {
        shape_radius105_incr1 = a;
    }


    public float retrieve_shape_radius105_incr1_AI_fac()
    {
        return shape_radius105_incr1;
    }


    /// <summary>
    /// The end value pairs with a field named shape_radius105_end_incr_incr.
    /// </summary>
    public void get_shape_radius105_end_new_AI_fac(float a)
    {
        shape_radius105_end_new = a;
    }


    public float retrieve_shape_radius105_end_new_AI_fac()
    {
        return shape_radius105_end_new;
    }


    public void get_shape_radius105_end_incr_incr_AI_fac(float a)
    {
        shape_radius105_end_incr_incr = a;
    }


    public float retrieve_shape_radius105_end_incr_incr_AI_fac()
    {
        return shape_radius105_end_incr_incr;
    }


    /// <summary>
    /// Both frequency values are ints, so a fractional frequency is truncated by the caller's cast.
    /// </summary>
    public void get_shape_radius105_frequency_new_AI_fac(int a)
    {
        shape_radius105_frequency_new = a;
    }


    public int retrieve_shape_radius105_frequency_new_AI_fac()
    {
        return shape_radius105_frequency_new;
    }


    public void get_shape_radius105_frequency_incr_AI_fac(int a)
    {
        shape_radius105_frequency_incr = a;
    }


    public int retrieve_shape_radius105_frequency_incr_AI_fac()
    {
        return shape_radius105_frequency_incr;
    }


    /// <summary>
    /// shape_radius105_small_new and shape_radius105_small_incr are floats.
    /// </summary>
    public void get_shape_radius105_small_new_AI_fac(float a)
    {
        shape_radius105_small_new = a;
    }


    public float retrieve_shape_radius105_small_new_AI_fac()
    {
        return shape_radius105_small_new;
    }


    public void get_shape_radius105_small_incr_AI_fac(float a)
    {
        shape_radius105_small_incr = a;
    }


    public float retrieve_shape_radius105_small_incr_AI_fac()
    {
        return shape_radius105_small_incr;
    }


    /// <summary>
    /// The sphere pair is stored separately from the other shape_radius105 values.
    /// </summary>
    public void get_shape_radius105_sphere_incr_fac_new_AI_fac(float a)
    {
        shape_radius105_sphere_incr_fac_new = a;
    }


    public float retrieve_shape_radius105_sphere_incr_fac_new_AI_fac()
    {
        return shape_radius105_sphere_incr_fac_new;
    }


    public void get_shape_radius105_sphere_incr_fac_incr_AI_fac(float a)
    {
        shape_radius105_sphere_incr_fac_incr = a;
    }


    public float retrieve_shape_radius105_sphere_incr_fac_incr_AI_fac()
    {
        return shape_radius105_sphere_incr_fac_incr;
    }


    /// <summary>
    /// The x, y and z radii each have their own new and incr fields. Setting one axis leaves the
    /// other two unchanged.
    /// </summary>
    public void get_shape_radiusx105_new_AI_fac(float a)
    {
        shape_radiusx105_new = a;
    }


    public float retrieve_shape_radiusx105_new_AI_fac()
    {
        return shape_radiusx105_new;
    }


    public void get_shape_radiusx105_incr_AI_fac(float a)
    {
        shape_radiusx105_incr = a;
    }


    public float retrieve_shape_radiusx105_incr_AI_fac()
    {
        return shape_radiusx105_incr;
    }


    public void get_shape_radiusy105_new_AI_fac(float a)
    {
        shape_radiusy105_new = a;
    }


    public float retrieve_shape_radiusy105_new_AI_fac()
    {
        return shape_radiusy105_new;
    }


    public void get_shape_radiusy105_incr_AI_fac(float a)
    {
        shape_radiusy105_incr = a;
    }


    public float retrieve_shape_radiusy105_incr_AI_fac()
    {
        return shape_radiusy105_incr;
    }


    public void get_shape_radiusz105_new_AI_fac(float a)
    {
        shape_radiusz105_new = a;
    }


    public float retrieve_shape_radiusz105_new_AI_fac()
    {
        return shape_radiusz105_new;
    }


    public void get_shape_radiusz105_incr_AI_fac(float a)
    {
        shape_radiusz105_incr = a;
    }


    public float retrieve_shape_radiusz105_incr_AI_fac()
    {
        return shape_radiusz105_incr;
    }


    /// <summary>
    /// The twist degrees are floats with no wrapping.
    /// </summary>
    public void get_shape_twist_degrees105_new_AI_fac(float a)
    {
        shape_twist_degrees105_new = a;
    }


    public float retrieve_shape_twist_degrees105_new_AI_fac()
    {
        return shape_twist_degrees105_new;
    }


    public void get_shape_twist_degrees105_incr_AI_fac(float a)
    {
        shape_twist_degrees105_incr = a;
    }


    public float retrieve_shape_twist_degrees105_incr_AI_fac()
    {
        return shape_twist_degrees105_incr;
    }


    /// <summary>
    /// The left and right gains have their own fields but share the single audio_gain105_incr
    /// field.
    /// </summary>
    public void get_audio_gain105_left_AI_fac(float a)
    {
        audio_gain105_left = a;
    }


    public float retrieve_audio_gain105_left_AI_fac()
    {
        return audio_gain105_left;
    }


    /// <summary>
    /// Writing this increment affects the value shared by the left and right gains.
    /// </summary>
    public void get_audio_gain105_incr_AI_fac(float a)
    {
        audio_gain105_incr = a;
    }


    public float retrieve_audio_gain105_incr_AI_fac()
    {
        return audio_gain105_incr;
    }


    /// <summary>
    /// audio_gain105_right is stored apart from the left gain.
    /// </summary>
    public void get_audio_gain105_right_AI_fac(float a)
    {
        audio_gain105_right = a;
    }


    public float retrieve_audio_gain105_right_AI_fac()
    {
        return audio_gain105_right;
    }


    /// <summary>
    /// audio_rad and audio_rot each pair with an _incr field of their own.
    /// </summary>
    public void get_audio_rad_AI_fac(float a)
    {
        audio_rad = a;
    }


    public float retrieve_audio_rad_AI_fac()
    {
        return audio_rad;
    }


    public void get_audio_rad_incr_AI_fac(float a)
    {
        audio_rad_incr = a;
    }


    public float retrieve_audio_rad_incr_AI_fac()
    {
        return audio_rad_incr;
    }


    public void get_audio_rot_AI_fac(float a)
    {
        audio_rot = a;
    }


    public float retrieve_audio_rot_AI_fac()
    {
        return audio_rot;
    }


    public void get_audio_rot_incr_AI_fac(float a)
    {
        audio_rot_incr = a;
    }


    public float retrieve_audio_rot_incr_AI_fac()
    {
        return audio_rot_incr;
    }


    /// <summary>
    /// audio_amplitude and audio_amplitude_incr are floats, separate from xaudio_amplitude.
    /// </summary>
    public void get_audio_amplitude_AI_fac(float a)
    {
        audio_amplitude = a;
    }


    public float retrieve_audio_amplitude_AI_fac()
    {
        return audio_amplitude;
    }


    public void get_audio_amplitude_incr_AI_fac(float a)
    {
        audio_amplitude_incr = a;
    }


    public float retrieve_audio_amplitude_incr_AI_fac()
    {
        return audio_amplitude_incr;
    }


    /// <summary>
    /// audio_frequency and audio_frequency_incr are floats, unlike the int shape_radius105
    /// frequency fields.
    /// </summary>
    public void get_audio_frequency_AI_fac(float a)
    {
        audio_frequency = a;
    }


    public float retrieve_audio_frequency_AI_fac()
    {
        return audio_frequency;
    }


    public void get_audio_frequency_incr_AI_fac(float a)
    {
        audio_frequency_incr = a;
    }


    public float retrieve_audio_frequency_incr_AI_fac()
    {
        return audio_frequency_incr;
    }


    /// <summary>
    /// audio_sample_rate and audio_sample_rate_incr are ints stored as given.
    /// </summary>
    public void get_audio_sample_rate_AI_fac(int a)
    {
        audio_sample_rate = a;
    }


    public int retrieve_audio_sample_rate_AI_fac()
    {
        return audio_sample_rate;
    }


    public void get_audio_sample_rate_incr_AI_fac(int a)
    {
        audio_sample_rate_incr = a;
    }


    public int retrieve_audio_sample_rate_incr_AI_fac()
    {
        return audio_sample_rate_incr;
    }


    /// <summary>
    /// The field shape_height1051 is separate from shape_height105_new and shape_height105_incr.
    /// </summary>
    public void get_shape_height105_1(int a)
    {
        shape_height1051 = a;
    }


    public int retrieve_shape_height105_1()
    {
        return shape_height1051;
    }


    /// <summary>
    /// shape_time_sync_flag is a plain int store.
    /// </summary>
    public void get_shape_time_sync_flag(int a)
    {
        shape_time_sync_flag = a;
    }


    public int retrieve_shape_time_sync_flag()
    {
        return shape_time_sync_flag;
    }


    /// <summary>
    /// sizeof(short) is fixed by C# at 2, so this always returns 2 on every platform.
    /// </summary>
    public int retrieve_size_short()
    {
        return sizeof(short);
    }


    /// <summary>
    /// Does nothing. Because the class has no fields, there is nothing of its own to release, and a
    /// derived class can override this to add cleanup.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
    }


    /// <summary>
    /// Disposing leaves every Module1 value as it was, so settings and the running state outlive
    /// the instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        // This class declares no finalizer, so the call only matters when a derived class adds
        // one.
        GC.SuppressFinalize(this);
    }
}
