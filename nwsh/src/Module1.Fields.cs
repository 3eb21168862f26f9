/*
 * Module1's shared state. The readable names are the settings that ShapeSettingsAccessor stores and
 * returns (run and stopped flags, screen and window geometry, shape, texture, audio and capture
 * settings, the selected background and shape colours); the short names are the tuning values that
 * set_start_values loads and the copy methods pass on. Every field is static, so all callers share
 * one value of each.
 */

#pragma warning disable CS0649
internal partial class Module1
{
    /// <summary>
    /// stop_ShapeW writes run_ShapeW_flag and GL_ShapeW_stopped together, setting them to 0 and 1.
    /// set_start_values assigns none of these ints, so each one starts at the static default of 0
    /// and is left as it is when set_start_values runs again.
    /// </summary>
    internal static int run_ShapeW_flag, GL_ShapeW_stopped, full_screen_flag,
                        fullscreen_switch_once, GL_screen_width, GL_screen_height, GL_window_left,
                        GL_window_top, GL_window_right, GL_window_bottom, GL_left, GL_top, GL_right,
                        GL_bottom, resetBtn_flag, random_on_flag, start_dynamic_flag, wiremesh_flag,
                        show_render_times_flag, draw_els_choice_flag_1, draw_els_choice_flag_2,
                        draw_els_choice_flag_3, draw_els_choice_flag_4, draw_els_choice_flag_5,
                        draw_els_choice_flag_6, draw_els_choice_flag_7, draw_els_choice_flag_8,
                        draw_els_choice_flag_9, draw_els_choice_flag_10, draw_els_choice_flag_11,
                        draw_els_choice_flag_12, rotate_reset_flag, rotate_stop_flag,
                        randomise_incr105_flag, randomise_cylinder105_flag, randomise_block105_flag,
                        randomise_cone105_flag, randomise_pyramid105_flag, randomise_plane105_flag,
                        randomise_sphere105_flag, randomise_helix105_flag, randomise_torus105_flag,
                        randomise_sincosfactor105_flag, zvalue_adjust105_flag,
                        trefoilknotdynamic_factor105_flag, torusknotdynamic_factor105_flag,
                        flower0knotdynamic_factor105_flag, flower1knotdynamic_factor105_flag,
                        do_rainbow_flag, frag2_flag, liquid_flag, shadow_flag, transp_flag,
                        transp1_flag, refraction_flag, texture_flag, texture_choice_flag, wbt_flag,
                        skybox_105_flag, display_skybox_flag, flip_vert_onload_flag, chrom_abb_flag,
                        morph_wait_flag, reset_shapes_flag, reset_bckgnd_flag, set_shapecol_flag,
                        play_audio_flag, FFT_flag105, check_audio_error_msg_flag105,
                        check_audio_error_completed_flag, audio_error_msg_found_flag,
                        audio_capture_flag, audio_capture_done_flag, audio_capture_count_reset_flag,
                        frame_capture_flag, frame_capture_count_reset_flag, frame_capture_count,
                        morph_height105_new, morph_height105_incr, shape_height105_new,
                        shape_height105_incr, shape_radius105_frequency_new,
                        shape_radius105_frequency_incr, audio_sample_rate, audio_sample_rate_incr,
                        shape_height1051, shape_time_sync_flag, bckgnd_red, bckgnd_green,
                        bckgnd_blue, shapecol_red, shapecol_green, shapecol_blue;
    /// <summary>
    /// set_start_values does not assign any of these floats either, so they begin at 0 and a reset
    /// leaves them unchanged.
    /// </summary>
    internal static float rfri, roughness_add, visibility, occlusion, opacity, chrom_abb_value,
                          xaudio_amplitude, max_total_capt_time, framecapture_time_duration,
                          cos_factor105_new, cos_factor105_incr, helix_radius105_new,
                          helix_radius105_incr, radiusx_incr_new, radiusx_incr_incr,
                          shape_curve_degrees105_new, shape_curve_degrees105_incr,
                          shape_helix_wind_distance105_new, shape_helix_wind_distance105_incr,
                          shape_radius105_new, shape_radius105_incr1, shape_radius105_end_new,
                          shape_radius105_end_incr_incr, shape_radius105_small_new,
                          shape_radius105_small_incr, shape_radius105_sphere_incr_fac_new,
                          shape_radius105_sphere_incr_fac_incr, shape_radiusx105_new,
                          shape_radiusx105_incr, shape_radiusy105_new, shape_radiusy105_incr,
                          shape_radiusz105_new, shape_radiusz105_incr, shape_twist_degrees105_new,
                          shape_twist_degrees105_incr, audio_gain105_left, audio_gain105_incr,
                          audio_gain105_right, audio_rad, audio_rad_incr, audio_rot, audio_rot_incr,
                          audio_amplitude, audio_amplitude_incr, audio_frequency,
                          audio_frequency_incr;
    internal static bool doCheck_flag;

    /// <summary>
    /// set_start_values gives most of these their starting values. cea, cbe, cfp, btg, bom and bqi
    /// are then read by the copy methods. For example, cea = 5 is passed to byi, bmw, bqn and bzq.
    /// ccm, cge, ctz and bof are not set by set_start_values. While ccm and cge are both 0, eeo
    /// adds no extra shift. While ctz is 0, edp and edu give 0.
    /// </summary>
    internal static int cpy, bux, bwc, cjz, bzl, buh, cea, cbe, cfp, ckc, cpq, bww, bwg, cdo, btg,
                        bxl, cno, cpz, bye, btu, ckz, cgm, cjx, cpa, bqj, cfo, cix, ckb, bqm, cme,
                        clc, cmj, ckv, can, cgr, btt, cfr, cem, byr, ciw, byd, buk, cny, byq, bom,
                        bqi, cls, byi, bmw, bqn, bzq, cfh, cal, coc, ciy, cmb, ckl, cdb, bxj, cev,
                        bry, cbs, bzf, cjd, ccm, clo, cge, car, bwb, bxn, bzx, bwm, bur, ces, byp,
                        bvi, bwl, ckf, chu, bne, cee, ccn, cdr, ctz, bof, bnc;
    /// <summary>
    /// set_start_values sets cpb and ckd to 0 but never sets bvt, bvw or bql. bql reflects bvt only
    /// after dxa has run and then dxb, in that order.
    /// </summary>
    internal static uint cpb, ckd, bvt, bvw, bql;
    /// <summary>
    /// Many of these are the float sources read by the copy methods. With set_start_values's
    /// values, cot = 45 reaches bmt, cfy and bud, and clw = 0.5 reaches byc, bnq and cmd. The
    /// targets keep their old values until their copy method runs. cer, brf and cbh are derived by
    /// halving, not copied.
    /// </summary>
    internal static float cbk, ceo, chr, cfb, cey, ccx, bxf, cap, bwi, cha, bwh, bte, byy, buv, bps,
                          cas, cnf, cgf, cay, com, cmw, cfv, cfu, ckn, cao, cot, bvy, cez, clb, cdn,
                          bzi, cfn, bsr, cgw, cor, cpd, clz, cih, cmv, bpf, cky, bya, clp, ckx, bpp,
                          btj, bus, cga, ccj, caf, cbr, brp, bwq, cbb, col, cfj, cjf, bpl, cfi, chq,
                          cje, cmn, cnz, clw, brn, cds, bqr, chs, cen, ckp, cgc, cld, cbu, bzm, bwe,
                          bqu, bsa, cpr, byz, cbm, boa, cnb, cmp, bun, bzy, bsq, cfs, bxv, cif, byl,
                          bxg, cec, cah, cko, cki, bna, bzj, cjo, bsg, brt, bsu, bow, cnt, bul, cck,
                          cji, chl, coz, cgn, bmt, cfy, bud, cjn, cia, bqg, cgt, ccc, bzp, cla, cac,
                          bou, brz, buo, cgs, bmy, bpc, cet, buf, cel, byw, ceb, cna, bts, brs, cak,
                          bnn, bnt, cim, cdj, bst, bol, cpw, bxz, cbi, bsm, clg, btd, bxc, cgv, cgl,
                          byk, cft, bxo, cpc, cfg, bxb, cig, cff, cda, bra, bvm, cek, cob, cjm, cpf,
                          bod, byc, bnq, cmd, cer, brf, cbh, bvx, cju;
    /// <summary>
    /// ees, eet and eeu divide by bqp, so it must be non-zero for them to return finite results.
    /// set_start_values never assigns it, which leaves it at 0.0 until it is set. With bqp at 0.0
    /// and d + twist at 0, the quotient is NaN.
    /// </summary>
    internal static double bqp;
    /// <summary>
    /// set_start_values sets most of the short-named flags to true, but it sets cis to false and
    /// also assigns bzd, bwv, bpv, cmx and bpn false. mouse_button_callback sets one button flag
    /// and clears the other on each left or right press. set_start_values does not touch either
    /// button flag, so a reset keeps the last press recorded.
    /// </summary>
    internal static bool cox, cis, bzd, bwv, bpv, cmx, bpn, bpz, cbj, bxi, bot, bpq, brx, cip, cin,
                         bty, bvb, cjr, cli, cpo, cjh, chv, cbd, cqc, cfe, brg, ccl, chi, cjp, bvn,
                         clx, byv, ccb, boy, btp, cam, cnn, ccw, clr, cdu, cil, cnd, bta, cdf, chp,
                         bwa, left_button_pressed, right_button_pressed;
}
