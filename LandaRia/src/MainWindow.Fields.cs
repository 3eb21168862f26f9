using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.Win32;
using Color = System.Drawing.Color;

namespace LandaRia
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region variables_etc

        public static double screen_width = 0;
        public static double screen_height = 0;

        public static double mainWin_top = 100;
        public static double mainWin_left = 100;
        public static string file_path_mainWin_position = "main100mainwin.mwin";
        public static string file_header_mainWin_position = "m100mwin";

        public static bool isToolTipVisible = true;

        private static double PI = 3.14159265359;
        private static float RGB_SHORT_RATIO = 0.00778222f;

        public static bool graphwin_on = false; //whether the graph window is on

        public static int seW_tab_index = 0;

        public static int resize_mode = 2;

        public static string file_path_name_resizeselection = "resssel.rescol";
        public static string file_header_resizeselection = "res180rssel";



        public static int SHORT_RANGE = 65534;
        public static int SHORT_RANGE_HALF = 32766;
        public static int BYTE_RANGE = 255;
        public static int BYTE_RANGE_HALF = BYTE_RANGE / 2;
        public static int BYTE_SIZE = 8;

        public static bool key_handled = false;

        //AI matrix processing start
        public static int ai_start_flag = 0;
        public static int stopped_flag = 0;
        public static int ai_stopped_flag = 0;
        public static int ai_started_flag = 0;
        public static bool ai_flagged_stop_flag = false;
        public static int ai_thread_started_flag = 0;
        public static int exit_flag = 0;
        public static int cycle_ok_flag = 0;
        //AI matrix processing end
        public static int matrix_sectioned_flag = 1;

        //affinity 
        public static int push_affinity_flag = 0;
        public static int push_affinity_flag_file = push_affinity_flag;

        public static bool started_ai_once_flag = false;

        public static bool waitWindow_on = false;//whether the settings window is on

        public static bool bypass_ai_flag = true;

        public static bool ai_on_flag = true;

        public static bool bmp_ok_flag = false;//video bitmap is ok - check

        public static bool video_error_flag = false;

        public static bool videoOnFlag = false;
        public static bool aiSetupFlag = false;
        //do webcam and BMP initialising before doing matrix engine initialisation
        //0: video setup not done
        //1: video setup done

        public static volatile bool aiRunningFlag = false;
        //0: engine not initialising
        //1: engine is initialising

        //settings save

        public static bool settings_saved_flag = true;

        public static bool no_webcam_flag = false;

        //restarting aiEngine to copy rgb values into input array

        public static bool copyFlag = true;

        public static int stop_flag_rythm = 1;

        public static bool stop_flag_triggered = false;

        //end check

        public static int matrix_defined = 0;

        public static int ai_running = 0; //for render

        public static int stopButton_flag = 0;

        public static int test_result = 0;

        public static bool commenceOpsBtn_clicked_flag = false;

        public static int error_flag = 1;
        public static int memtest_error_flag = 1;
        public static int settings_error_flag = 1;
        public static int error_flag3 = 1;

        public static int error_initarr_flag = 0;

        public static int aieng_cycle_error_flag = 1;

        public static int cudamem_error_flag = 1;

        public static bool error_found_flag = false;
        public static bool error_webcam_found_flag = false;

        public static bool cuda_exists_flag = false;

        public static int missing_files_count = 0;
        public static string missing_files_string = "";

        public static cuOpsOutWrapper cuO = new cuOpsOutWrapper();

        public static ShapeSettingsAccessor nsh = new ShapeSettingsAccessor();

        public static int SHAPE_HEIGHT105_MAX = 150;

        private static bool show_window_firsttime = false;

        //GLSHAPES
        public static int run_ShapeW_flag = 0;
        public static bool shapes_on_flag = false;
        public static bool apply_settings_flag = false;

        public static int random_on_flag = 0;

        public static int GL_ShapeW_stopped = 1;
        public static bool GL_started_flag = false;

        //run full screen shape window and reset button flag
        private static int resetBtn_flag = 0;
        public static int fullscreen_switch_once105 = 0;
        public static int full_screen_flag105 = 0;

        //video format
        public static string videoformat_string = "";
        public static int videoformat_index = 1;

        //GL_window size
        public static int GL_window_width = 640;
        public static int GL_window_height = 480;

        //GL_window right and bottom position
        public static int GL_window_right = GL_window_width;
        public static int GL_window_bottom = GL_window_height;

        //texture
        public static string file_path_name_texture = "gfxtext.gftex";
        public static string file_header_texture = "gfx963text";

        public static string file_name_texture = "";

        //background colour provider
        public static string file_path_name_bckgndcolour = "gfxbckgndcol.gfcol";
        public static string file_header_bckgndcolour = "gfx728bgcol";

        //shape colour provider
        public static string file_path_name_shapecolour = "gfxshapecol.gfcol";
        public static string file_header_shapecolour = "gfx291shcol";

        //gfxshapepos
        public static string file_path_name_Glposition = "gfx396shapewin.gfwin";
        public static string file_header_Glposition = "gfx396shwin";

        //filter names
        public static string file_path_name_AIIO = "aiiop.aiio";
        public static string file_header_AIIO = "gfx694aiio";

        public static string file_name_AIIO = "";

        //gfxvideo format index
        public static string file_path_name_videoformat_index = "gfxvidf.gfvid";
        public static string file_header_videoformat_index = "gfx403vidf";

        //post-proc filters

        //texture enhancement
        public static bool texEnhance105ChBx_checked = false;

        //chromatic aberration
        public static bool chromAbb105ChBx_checked = false;

        //roughness threshold colour gradient radiobuttons

        public static bool t0_105RBtn_checked = false;
        public static bool t2_105RBtn_checked = false;
        public static bool t4_105RBtn_checked = false;
        public static bool t5_105RBtn_checked = false;
        public static bool t7_105RBtn_checked = false;
        public static bool t11_105RBtn_checked = false;

        //datafields for various criteria

        //roughness threshold colour gradient
        public static float rfri105_selected = 0.0f;

        //chromatic aberration
        public static float chrom_abb_value105_selected = 0.0f;

        //background colours control
        public static int colour_bckgndtarget_flag = 0;
        public static int reset_bckgnd_flag105 = 0;

        //shape colours control
        public static int colour_shapetarget_flag = 0;
        public static int set_shapecol_flag105 = 0;

        //beats control
        public static int play_audio_flag105 = 0;
        public static float audio_gain105 = 2.0F;
        public static float audio_gain105_left = -audio_gain105;
        public static float audio_gain105_right = audio_gain105;

        public static int check_audio_error_msg_flag105 = 0;
        public static int audio_error_msg_found_flag105 = 0;
        public static int max_stringlength105 = 256;
        public static string audio_error_msg105 = "";
        public static int check_audio_error_completed_flag105 = 0;

        public static int audio_capture_flag105 = 0;
        public static int audio_capture_done_flag105 = 0;
        public static float max_total_capt_time105 = 2000;
        public static int audio_capture_count_reset_flag105 = 0;

        public static int frame_capture_flag105 = 0;
        public static int frame_capture_flag105_script = 0;
        public static int frame_capture_done_flag105 = 0;
        public static int frame_capture_count = 1;
        public static int frame_capture_count_reset_flag105 = 0;
        public static float framecapture_time_duration105 = max_total_capt_time105;

        //remove shapes from canvas
        public static int reset_shapes_flag105 = 0;
        public static int pausemillisecs = 400;

        //has loaded flag
        public static int has_loaded_flag = 0;

        //measuring rendering times
        public static double render_time = 0.0;
        public static int show_render_times_flag105 = 0;

        //dynamic controls
        public static int start_dynamic_flag105 = 0;
        public static int wiremesh_flag105 = 0;

        //drawn shape choice
        public static int draw_els_choice_flag_1_105 = 1;
        public static int draw_els_choice_flag_2_105 = 0;
        public static int draw_els_choice_flag_3_105 = 0;
        public static int draw_els_choice_flag_4_105 = 0;
        public static int draw_els_choice_flag_5_105 = 0;
        public static int draw_els_choice_flag_6_105 = 0;
        public static int draw_els_choice_flag_7_105 = 0;
        public static int draw_els_choice_flag_8_105 = 0;
        public static int draw_els_choice_flag_9_105 = 0;
        public static int draw_els_choice_flag_10_105 = 0;
        public static int draw_els_choice_flag_11_105 = 0;
        public static int draw_els_choice_flag_12_105 = 0;

        public static int rotate_reset_flag105 = 0;
        public static int rotate_stop_flag105 = 0;
        public static int morph_wait_flag105 = 0;

        public static int randomise_cylinder105_flag = 1;
        public static int randomise_block105_flag = 0;
        public static int randomise_cone105_flag = 0;
        public static int randomise_pyramid105_flag = 0;
        public static int randomise_plane105_flag = 0;
        public static int randomise_sphere105_flag = 0;

        public static int randomise_helix105_flag = 0;
        public static int randomise_sincosfactor105_flag = 0;
        public static int extenddynamic_factor105_flag = 0;

        public static int trefoilknotdynamic_factor105_flag = 0;
        public static int torusknotdynamic_factor105_flag = 0;
        public static int flower0knotdynamic_factor105_flag = 0;
        public static int flower1knotdynamic_factor105_flag = 0;

        public static int randomise_incr105_flag = 0;

        public static int zvalue_adjust105_flag = 1;

        public static int shape_colldetect105_flag1 = 0;
        public static int shape_colldetect105_flag2 = 0;
        public static int hook_camera_flag105 = 0;
        public static int hook_camera_up_flag105 = 1;
        public static int hook_camera_down_flag105 = 0;
        public static int hook_camera_straight_flag105 = 1;
        public static int hook_camera_startend_flag105 = 0;


        public static int do_rainbow_flag105 = 0;


        //changes to shapes' physical appearance
        public static int frag2_flag105 = 0;
        public static int frag2_flag105_org = frag2_flag105;

        public static int liquid_flag105 = 0;

        public static float visibility105 = 0.789f;
        public static float visibility105_org = visibility105;
        public static float occlusion105 = 0.529f;
        public static float occlusion105_org = occlusion105;
        public static float opacity105 = 1.0f;
        public static float opacity105_org = opacity105;

        //camera
        public static float hook_camera_up_st_zoom = -6.0f;
        public static float hook_camera_up_st_zoom_org = hook_camera_up_st_zoom;

        public static float hook_camera_down_st_zoom = 0.0f;
        public static float hook_camera_down_st_zoom_org = hook_camera_down_st_zoom;

        public static float hook_camera_up_sten_zoom = 6.0f;
        public static float hook_camera_up_sten_zoom_org = hook_camera_up_sten_zoom;

        public static float hook_camera_down_sten_zoom = -12.0f;
        public static float hook_camera_down_sten_zoom_org = hook_camera_down_sten_zoom;


        //transparency and refraction changes in AI
        public static int wbt_flag105 = 0;
        public static float rfri105 = 0.0f;
        public static float rfri105_org = rfri105;
        public static float rfri105_init_value = 0.3f;

        public static float roughness105_add = 0.0f;
        public static float roughness105_add_org = roughness105_add;

        public static int refraction_flag105 = 0;
        public static int transp_flag105 = 0;
        public static int transp1_flag105 = 0;

        //top surface
        public static int texture_flag105 = 0;
        public static int texture_choice_flag105 = 0;
        public static int texture_choice_flag105_cur = texture_choice_flag105;
        public static int texture_choice_flag105_cur_transp = texture_choice_flag105_cur;
        public static int texture_choice_flag1051 = texture_choice_flag105;
        public static int texture_choice_flag105_file = texture_choice_flag105;
        public static int texture_choice_flag105_file_read = texture_choice_flag105;
        public static int texture_choice_flag105_add = 0;
        public static int texture_choice_flag105_actual = 0;

        public static int skybox_105_flag = 0;

        public static int display_skybox_flag105 = 0;

        //select choose files dialog flip vertical state
        public static int flip_vert_onload_flag105 = 1;

        //chromatic aberration
        public static int chrom_abb_flag105 = 0;
        public static float chrom_abb_value105 = 1.0f;
        public static float chrom_abb_value105_org = chrom_abb_value105;

        public static float wave_freq_fac105_n_val = 1.4f;
        public static float wave_freq_fac105_n_val_org = wave_freq_fac105_n_val;

        public static int reset105_flag = 0;

        //begin shape AI
        public static float xaudio_amplitude = 1.0f;

        public static int shape_int_tmp0 = 0;
        public static int shape_int_tmp1 = 0;

        public static float shape_float_tmp0 = 0.0f;
        public static float shape_float_tmp1 = 0.0f;

        //trigger shape change on window change rather than time
        public static int shape_time_sync_flag = 0;

        public static int total_range_shape = SHORT_RANGE;
        public static int total_range_audio = SHORT_RANGE;
        public static int total_range_shape_add = 1;



        //*********************************************
        //adaptable parameters in Auto Intelligence visual
        //*********************************************

        //VISUAL SHAPE AI PARAMETERS BEGIN

        //cos_factor105_new
        public static float cos_factor105_new_AI_fac = 1.0f;
        public static float cos_factor105_new_AI_fac_tmp = 1.0f;
        public static float cos_factor105_new_AI_fac_prev = 1.0f;
        public static float cos_factor105_incr_AI_fac = 1.0f;
        //by doing cos_factor_incr_new_AI_fac changes, change the cos factor
        public static float cos_factor105_min = 1.0f;
        public static float cos_factor105_max = 2.0f;
        public static float cos_factor105_range = cos_factor105_max - cos_factor105_min;

        //helix_radius105_new
        public static float helix_radius105_new_AI_fac = 1.0f;
        public static float helix_radius105_new_AI_fac_tmp = 1.0f;
        public static float helix_radius105_new_AI_fac_prev = 1.0f;
        public static float helix_radius105_incr_AI_fac = 1.0f;
        //by doing helix_radius_incr_new_AI_fac changes, change the helix radius
        public static float helix_radius105_min = 0.0f;
        public static float helix_radius105_max = 10.0f;
        public static float helix_radius105_range = helix_radius105_max - helix_radius105_min;

        //shape_height105_new
        public static int shape_height105_new_AI_fac = 1;
        public static int shape_height105_new_AI_fac_tmp = 1;
        public static int shape_height105_new_AI_fac_prev = 1;
        public static int shape_height105_incr_AI_fac = 1;
        //by doing shape_height_incr_new_AI_fac changes, change the shape height
        public static int shape_height105_min = 2;
        public static int shape_height105_max = SHAPE_HEIGHT105_MAX - 2;
        public static int shape_height105_range = shape_height105_max - shape_height105_min;

        //shape_radius105_bounds = distance by which to decrement morph_height105_max from 
        //shape_height105_max when shape_height105_new changes its range
        public static int shape_radius105_bounds = 6;

        //morph_height105_new depends on shape_height105_max
        public static int morph_height105_new_AI_fac = 1;
        public static int morph_height105_new_AI_fac_tmp = 1;
        public static int morph_height105_new_AI_fac_prev = 1;
        public static int morph_height105_incr_AI_fac = 1;
        //by doing morph_height_incr_new_AI_fac changes, change the morph height
        public static int morph_height105_min = 2;
        public static int morph_height105_max = shape_height105_max - shape_radius105_bounds;
        public static int morph_height105_range = morph_height105_max - morph_height105_min;

        //radiusx_incr_new105
        public static float radiusx_incr_new_AI_fac = 1.0f;
        public static float radiusx_incr_new_AI_fac_tmp = 1.0f;
        public static float radiusx_incr_new_AI_fac_prev = 1.0f;
        public static float radiusx_incr_incr_AI_fac = 1.0f;
        //by doing radiusx_incr_incr_new_AI_fac changes, change the radius range
        public static float radiusx_incr_max_min = 0.0f;
        public static float radiusx_incr_max_max = 1.0f;
        public static float radiusx_incr_range = radiusx_incr_max_max - radiusx_incr_max_min;


        //shape_curve_degrees_new105
        public static float shape_curve_degrees105_new_AI_fac = 1.0f;
        public static float shape_curve_degrees105_new_AI_fac_tmp = 1.0f;
        public static float shape_curve_degrees105_new_AI_fac_prev = 1.0f;
        public static float shape_curve_degrees105_incr_AI_fac = 1.0f;
        //by doing shape_curve_degrees_incr_new_AI_fac changes, change the degree of shape curvature
        public static float shape_curve_degrees105_min = 100.0f;
        public static float shape_curve_degrees105_max = 500.0f;
        public static float shape_curve_degrees105_range = shape_curve_degrees105_max - shape_curve_degrees105_min;

        //shape_helix_wind_distance_new105
        public static float shape_helix_wind_distance105_new_AI_fac = 1.0f;
        public static float shape_helix_wind_distance105_new_AI_fac_tmp = 1.0f;
        public static float shape_helix_wind_distance105_new_AI_fac_prev = 1.0f;
        public static float shape_helix_wind_distance105_incr_AI_fac = 1.0f;
        //by doing shape_helix_wind_distance_incr_new_AI_fac changes, 
        //change the shape helix_wind_distance
        public static float shape_helix_wind_distance105_min = 0.0f;
        public static float shape_helix_wind_distance105_max = 125.0f;
        public static float shape_helix_wind_distance105_range = shape_helix_wind_distance105_max - shape_helix_wind_distance105_min;

        //shape_radius105_new
        public static float shape_radius105_new_AI_fac = 1.0f;
        public static float shape_radius105_new_AI_fac_tmp = 1.0f;
        public static float shape_radius105_new_AI_fac_prev = 1.0f;
        public static float shape_radius105_incr1_AI_fac = 1.0f;
        //by doing shape_radius_incr1_new_AI_fac changes, change the shape radius
        public static float shape_radius105_min = 1.0f;
        public static float shape_radius105_max = 2.5f;
        public static float shape_radius105_range = shape_radius105_max - shape_radius105_min;

        //shape_radius105_end_new
        public static float shape_radius105_end_new_AI_fac = 1.0f;
        public static float shape_radius105_end_new_AI_fac_tmp = 1.0f;
        public static float shape_radius105_end_new_AI_fac_prev = 1.0f;
        public static float shape_radius105_end_incr_AI_fac = 1.0f;
        //by doing shape_radius_end_incr_new_AI_fac changes, change the shape radius end
        public static float shape_radius105_end_min = 0.0f;
        public static float shape_radius105_end_max = 1.5f;
        public static float shape_radius105_end_range = shape_radius105_end_max - shape_radius105_end_min;

        //shape_radius105_frequency_new
        public static int shape_radius105_frequency_new_AI_fac = 1;
        public static int shape_radius105_frequency_new_AI_fac_tmp = 1;
        public static int shape_radius105_frequency_new_AI_fac_prev = 1;
        public static int shape_radius105_frequency_incr_AI_fac = 1;
        //by doing shape_radius_frequency_incr_new_AI_fac changes, change the shape radius frequency
        public static int shape_radius105_frequency_min = 3;
        public static int shape_radius105_frequency_max = 40;
        public static int shape_radius105_frequency_range = shape_radius105_frequency_max - shape_radius105_frequency_min;

        //shape_radius105_small_new
        public static float shape_radius105_small_new_AI_fac = 1.0f;
        public static float shape_radius105_small_new_AI_fac_tmp = 1.0f;
        public static float shape_radius105_small_new_AI_fac_prev = 1.0f;
        public static float shape_radius105_small_incr_AI_fac = 1.0f;
        //by doing shape_radius_small_incr_new_AI_fac changes, change the shape smaller radii
        public static float shape_radius105_small_min = -2.0f;
        public static float shape_radius105_small_max = 5.5f;
        public static float shape_radius105_small_range = shape_radius105_small_max - shape_radius105_small_min;

        //shape_radius105_sphere_incr_fac_new
        public static float shape_radius105_sphere_incr_fac_new_AI_fac = 1.0f;
        public static float shape_radius105_sphere_incr_fac_new_AI_fac_tmp = 1.0f;
        public static float shape_radius105_sphere_incr_fac_new_AI_fac_prev = 1.0f;
        public static float shape_radius105_sphere_incr_fac_incr_AI_fac = 1.0f;
        //by doing shape_radius_sphere_incr_fac_incr_new_AI_fac changes, change the sphere radius increment factor
        public static float shape_radius105_sphere_incr_fac_min = 1.25f;
        public static float shape_radius105_sphere_incr_fac_max = 3.0f;
        public static float shape_radius105_sphere_incr_fac_range = shape_radius105_sphere_incr_fac_max - shape_radius105_sphere_incr_fac_min;


        //extenddynamic_factor105 datafields
        public static float shape_radiusx105_new_AI_fac = 1.0f;
        public static float shape_radiusx105_new_AI_fac_tmp = 1.0f;
        public static float shape_radiusx105_new_AI_fac_prev = 1.0f;
        public static float shape_radiusx105_incr_AI_fac = 1.0f;
        //by doing shape_radiusx_incr_new_AI_fac changes, change the x-radius
        public static float shape_radiusx105_min = 0.0f;
        public static float shape_radiusx105_max = 10.0f;
        public static float shape_radiusx105_range = shape_radiusx105_max - shape_radiusx105_min;

        public static float shape_radiusy105_new_AI_fac = 1.0f;
        public static float shape_radiusy105_new_AI_fac_tmp = 1.0f;
        public static float shape_radiusy105_new_AI_fac_prev = 1.0f;
        public static float shape_radiusy105_incr_AI_fac = 1.0f;
        //by doing shape_radiusy_incr_new_AI_fac changes, change the y-radius
        public static float shape_radiusy105_min = 0.0f;
        public static float shape_radiusy105_max = 10.0f;
        public static float shape_radiusy105_range = shape_radiusy105_max - shape_radiusy105_min;

        public static float shape_radiusz105_new_AI_fac = 1.0f;
        public static float shape_radiusz105_new_AI_fac_tmp = 1.0f;
        public static float shape_radiusz105_new_AI_fac_prev = 1.0f;
        public static float shape_radiusz105_incr_AI_fac = 1.0f;
        //by doing shape_radiusz_incr_new_AI_fac changes, change the z-radius
        public static float shape_radiusz105_min = 0.0f;
        public static float shape_radiusz105_max = 10.0f;
        public static float shape_radiusz105_range = shape_radiusz105_max - shape_radiusz105_min;

        //knot dynamic factor
        public static float shape_twist_degrees105_new_AI_fac = 1.0f;
        public static float shape_twist_degrees105_new_AI_fac_tmp = 1.0f;
        public static float shape_twist_degrees105_new_AI_fac_prev = 1.0f;
        public static float shape_twist_degrees105_incr_AI_fac = 1.0f;
        //by changing shape_twist_degrees_incr_new_AI_fac, change the factor of twisting in the knot
        public static float shape_twist_degrees105_min = -50.0f;
        public static float shape_twist_degrees105_max = 50.0f;
        public static float shape_twist_degrees105_range = shape_twist_degrees105_max - shape_twist_degrees105_min;

        //shape_radius105_incr1_AI
        public static float shape_radius105_incr1_new_AI_fac = 1.0f;
        public static float shape_radius105_incr1_new_AI_fac_tmp = 1.0f;
        public static float shape_radius105_incr1_new_AI_fac_prev = 1.0f;
        public static float shape_radius105_incr1_incr_AI_fac = 1.0f;
        //by changing shape_radius_incr1_incr_AI_fac, 
        //change the shape radius moving distance constantly
        public static float shape_radius105_incr1_min = 0.0025f;
        public static float shape_radius105_incr1_max = 0.0035f;
        public static float shape_radius105_incr1_range = shape_radius105_incr1_max - shape_radius105_incr1_min;

        //shape_radius105_small_incr_new
        public static float shape_radius105_small_incr_new_AI_fac = 1.0f;
        public static float shape_radius105_small_incr_new_AI_fac_tmp = 1.0f;
        public static float shape_radius105_small_incr_new_AI_fac_prev = 1.0f;
        public static float shape_radius105_small_incr_incr_AI_fac = 1.0f;
        //by doing shape_radius_small_incr_incr_new_AI_fac changes, 
        //change the magnitude of the incremented smaller radii
        public static float shape_radius105_small_incr_min = 0.00005f;
        public static float shape_radius105_small_incr_max = 0.00015f;
        public static float shape_radius105_small_incr_range = shape_radius105_small_incr_max - shape_radius105_small_incr_min;

        //extenddynamic_factor105 datafields
        public static float shape_radiusx105_incr_new_AI_fac = 1.0f;
        public static float shape_radiusx105_incr_new_AI_fac_tmp = 1.0f;
        public static float shape_radiusx105_incr_new_AI_fac_prev = 1.0f;
        public static float shape_radiusx105_incr_incr_AI_fac = 1.0f;
        //by changing shape_radiusx_incr_incr_new_AI_fac, 
        //change the x-axis expanding or contracting rate
        public static float shape_radiusx105_incr_min = 0.0065f;
        public static float shape_radiusx105_incr_max = 0.0085f;
        public static float shape_radiusx105_incr_range = shape_radiusx105_incr_max - shape_radiusx105_incr_min;

        public static float shape_radiusy105_incr_new_AI_fac = 1.0f;
        public static float shape_radiusy105_incr_new_AI_fac_tmp = 1.0f;
        public static float shape_radiusy105_incr_new_AI_fac_prev = 1.0f;
        public static float shape_radiusy105_incr_incr_AI_fac = 1.0f;
        //by changing shape_radiusy_incr_incr_new_AI_fac, 
        //change the y-axis expanding or contracting rate
        public static float shape_radiusy105_incr_min = 0.0075f;
        public static float shape_radiusy105_incr_max = 0.0085f;
        public static float shape_radiusy105_incr_range = shape_radiusy105_incr_max - shape_radiusy105_incr_min;

        public static float shape_radiusz105_incr_new_AI_fac = 1.0f;
        public static float shape_radiusz105_incr_new_AI_fac_tmp = 1.0f;
        public static float shape_radiusz105_incr_new_AI_fac_prev = 1.0f;
        public static float shape_radiusz105_incr_incr_AI_fac = 1.0f;
        //by changing shape_radiusz_incr_incr_new_AI_fac, 
        //change the z-axis expanding or contracting rate
        public static float shape_radiusz105_incr_min = 0.0075f;
        public static float shape_radiusz105_incr_max = 0.0095f;
        public static float shape_radiusz105_incr_range = shape_radiusz105_incr_max - shape_radiusz105_incr_min;

        //extendedynamic_factor105 curve degrees datafields
        public static float shape_curve_degrees105_incr_new_AI_fac = 1.0f;
        public static float shape_curve_degrees105_incr_new_AI_fac_tmp = 1.0f;//for incremention of shape_curve_degrees_incr_new_AI
        public static float shape_curve_degrees105_incr_new_AI_fac_prev = 1.0f;
        public static float shape_curve_degrees105_incr_incr_AI_fac = 1.0f;
        //by doing shape_curve_degrees_incr_incr_new_AI_fac changes, 
        //change the shape curvature rate of increases or decreases
        public static float shape_curve_degrees105_incr_min = 0.75f;
        public static float shape_curve_degrees105_incr_max = 0.9f;
        public static float shape_curve_degrees105_incr_range = shape_curve_degrees105_incr_max - shape_curve_degrees105_incr_min;

        //cos_factor105_incr_new
        public static float cos_factor105_incr_new_AI_fac = 1.0f;
        public static float cos_factor105_incr_new_AI_fac_tmp = 1.0f;
        public static float cos_factor105_incr_new_AI_fac_prev = 1.0f;
        public static float cos_factor105_incr_incr_AI_fac = 1.0f;
        //by doing cos_factor_incr_incr_new_AI_fac changes, change the cos factor incr rate
        public static float cos_factor105_incr_min = 0.002f;
        public static float cos_factor105_incr_max = 0.004f;
        public static float cos_factor105_incr_range = cos_factor105_incr_max - cos_factor105_incr_min;

        //radiusx_incr_incr_new105
        public static float radiusx_incr_incr_new_AI_fac = 1.0f;
        public static float radiusx_incr_incr_new_AI_fac_tmp = 1.0f;
        public static float radiusx_incr_incr_new_AI_fac_prev = 1.0f;
        public static float radiusx_incr_incr_min = 0.005f;
        public static float radiusx_incr_incr_max = 0.007f;
        public static float radiusx_incr_incr_range = radiusx_incr_incr_max - radiusx_incr_incr_min;

        //shape_radius105_end_incr_incr_new
        public static float shape_radius105_end_incr_incr_new_AI_fac = 1.0f;
        public static float shape_radius105_end_incr_incr_new_AI_fac_tmp = 1.0f;
        public static float shape_radius105_end_incr_incr_new_AI_fac_prev = 1.0f;
        public static float shape_radius105_end_incr_incr_incr_AI_fac = 0.0001f;
        //by changing shape_radius_end_incr_incr_incr_AI_fac, 
        //change the shape radius end min/max incr calc values
        public static float shape_radius105_end_incr_incr_min = 0.005f;
        public static float shape_radius105_end_incr_incr_max = 0.007f;
        public static float shape_radius105_end_incr_incr_range = shape_radius105_end_incr_incr_max - shape_radius105_end_incr_incr_min;

        //shape_radius105_sphere_incr_fac_incr_new
        public static float shape_radius105_sphere_incr_fac_incr_new_AI_fac = 1.0f;
        public static float shape_radius105_sphere_incr_fac_incr_new_AI_fac_tmp = 1.0f;
        public static float shape_radius105_sphere_incr_fac_incr_new_AI_fac_prev = 1.0f;
        //by doing shape_radius_sphere_incr_fac_incr_new_AI_fac changes, 
        //change the sphere radius increment factor
        public static float shape_radius105_sphere_incr_fac_incr_min = 0.005f;
        public static float shape_radius105_sphere_incr_fac_incr_max = 0.007f;
        public static float shape_radius105_sphere_incr_fac_incr_range = shape_radius105_sphere_incr_fac_incr_max - shape_radius105_sphere_incr_fac_incr_min;

        //knot dynamic factor
        public static float shape_twist_degrees105_incr_new_AI_fac = 1.0f;
        public static float shape_twist_degrees105_incr_new_AI_fac_tmp = 1.0f;
        public static float shape_twist_degrees105_incr_new_AI_fac_prev = 1.0f;
        //by changing shape_twist_degrees105_incr_new_AI_fac, change the factor of twisting in the knot
        public static float shape_twist_degrees105_incr_min = 0.06f;
        public static float shape_twist_degrees105_incr_max = 0.08f;
        public static float shape_twist_degrees105_incr_range = shape_twist_degrees105_incr_max - shape_twist_degrees105_incr_min;

        //helix_radius105_incr_new
        public static float helix_radius105_incr_new_AI_fac = 1.0f;
        public static float helix_radius105_incr_new_AI_fac_tmp = 1.0f;
        public static float helix_radius105_incr_new_AI_fac_prev = 1.0f;
        //by doing helix_radius_incr_new_AI_fac changes, change the helix radius frequency
        public static float helix_radius105_incr_min = 0.006f;
        public static float helix_radius105_incr_max = 0.04f;
        public static float helix_radius105_incr_range = helix_radius105_incr_max - helix_radius105_incr_min;

        //shape_helix_wind_distance_incr_new
        public static float shape_helix_wind_distance105_incr_new_AI_fac = 1.0f;
        public static float shape_helix_wind_distance105_incr_new_AI_fac_tmp = 1.0f;
        public static float shape_helix_wind_distance105_incr_new_AI_fac_prev = 1.0f;
        //by changing shape_helix_wind_distance105_incr_new_AI_fac, 
        //change the shape helix wind distance min/max
        public static float shape_helix_wind_distance105_incr_min = 0.3f;
        public static float shape_helix_wind_distance105_incr_max = 0.7f;
        public static float shape_helix_wind_distance105_incr_range = shape_helix_wind_distance105_incr_max - shape_helix_wind_distance105_incr_min;


        //VISUAL SHAPE AI PARAMETERS END


        //if parameter shape_incr_flag value read from file has a distinctive value (!= 0), 
        //and if hence shape_incr_flag105_file_read flag is activated, implement its value.
        //This is the incremential amount of shapes to be drawn 
        //whilst dynamic eyetoy controls are active
        public static int shapes_inc_value = 1;
        public static int shapes_inc_value_org = shapes_inc_value;
        public static int shapes_inc_value_file = shapes_inc_value;

        public static float shapes_inc_value_fac = 1.0f;
        public static float shapes_inc_value_fac_file = shapes_inc_value_fac;


        //*********************************************
        //adaptable parameters in Auto Intelligence audio
        //*********************************************

        //AUDIO SHAPE AI PARAMETERS BEGIN

        //audio_gain105_right 
        public static float audio_gain105_left_AI_fac = 1.0f;
        public static float audio_gain105_left_AI_fac_tmp = 1.0f;
        public static float audio_gain105_left_AI_fac_prev = 1.0f;
        public static float audio_gain105_incr_AI_fac = 1.0f;
        //by doing audio_gain_incr_new_AI_fac changes, change the left audio gain
        //by doing audio_gain_incr_new_AI_fac changes, change the right audio gain
        public static float audio_gain105_right_AI_fac = 1.0f;
        public static float audio_gain105_right_AI_fac_tmp = 1.0f;

        //audio_radiusx
        public static float audio_rad_AI_fac = 1.0f;
        public static float audio_rad_AI_fac_tmp = 1.0f;
        public static float audio_rad_incr_AI_fac = 1.0f;
        public static float audio_rad_AI_fac_prev = 1.0f;
        //by doing audio_rad_incr_new_AI_fac changes, change the audio radii
        public static float audio_rad_AI_fac_min = 0.0f;
        public static float audio_rad_AI_fac_max = 100.0f;
        public static float audio_rad_AI_fac_range = audio_rad_AI_fac_max - audio_rad_AI_fac_min;

        //audio_rot
        public static float audio_rot_AI_fac = 1.0f;
        public static float audio_rot_AI_fac_tmp = 1.0f;
        public static float audio_rot_incr_AI_fac = 1.0f;
        public static float audio_rot_AI_fac_prev = 1.0f;
        //by doing audio_rot_incr_new_AI_fac changes, change the audio rotation
        public static float audio_rot_AI_fac_min = 1.0f;
        public static float audio_rot_AI_fac_max = 100.0f;
        public static float audio_rot_AI_fac_range = audio_rot_AI_fac_max - audio_rot_AI_fac_min;

        //audio_amplitude
        public static float audio_amplitude_AI_fac = 1.0f;
        public static float audio_amplitude_AI_fac_tmp = 1.0f;
        public static float audio_amplitude_incr_AI_fac = 1.0f;
        public static float audio_amplitude_AI_fac_prev = 1.0f;
        //by doing audio_amplitude_incr_new_AI_fac changes, change the audio amplitude
        public static float audio_amplitude_AI_fac_min = 0.02f;
        public static float audio_amplitude_AI_fac_max = 10f;
        public static float audio_amplitude_AI_fac_range = audio_amplitude_AI_fac_max - audio_amplitude_AI_fac_min;

        //audio_frequency
        public static float audio_frequency_AI_fac = 1.0f;
        public static float audio_frequency_AI_fac_tmp = 1.0f;
        public static float audio_frequency_incr_AI_fac = 1.0f;
        public static float audio_frequency_AI_fac_prev = 1.0f;
        //min/max frequency
        //by doing audio_frequency_new_AI_fac changes, change the audio frequency
        public static float audio_frequency_AI_fac_min = -300.0f;
        public static float audio_frequency_AI_fac_max = 300.0f;
        public static float audio_frequency_AI_fac_range = audio_frequency_AI_fac_max - Math.Abs(audio_frequency_AI_fac_min);

        //audio_sample_rate
        public static int audio_sample_rate_AI_fac = 1;
        public static int audio_sample_rate_AI_fac_tmp = 1;
        public static int audio_sample_rate_incr_AI_fac = 1;
        public static int audio_sample_rate_AI_fac_prev = 1;
        //by doing audio_sample_rate_incr_new_AI_fac changes, change the audio sampling rate
        public static int audio_sample_rate_AI_fac_min = 10;
        public static int audio_sample_rate_AI_fac_max = 20000;
        public static int audio_sample_rate_AI_fac_range = audio_sample_rate_AI_fac_max - audio_sample_rate_AI_fac_min;

        //AUDIO SHAPE AI PARAMETERS END

        //for keyboard response (chance to rebuild matrix)
        public static int keyboard_on_flag = 0;


        public static int min_num_shape_params = 26;
        public static int min_num_audio_params = 5;
        public static int min_num_keyB_params = 1;
        public static int min_tot_num_params = min_num_shape_params + min_num_audio_params + min_num_keyB_params;

        public static int shape_remainder = 0; //shape has precedence over audio
        public static int audio_remainder = 0; //audio remainder must be last calculation after shape remainder

        public static int single_param_shape_nodes_num = 0;
        public static int single_param_audio_nodes_num = 0;

        public static int keep_ratio_flag = 1;
        public static int keep_ratio_flag_file = keep_ratio_flag;
        //0: get ratio from matrix regions
        //1: get ratio from numbers of nodes

        //reset connections flag (between shapes and audio and keyboard - if keyboard is on)
        public static int reset_conn_flag = 0;

        //for graph rendering
        public static uint processed_nodes = 0;
        //for key press etc
        public static int key_ascii = 0;
        public static string key_ascii_str = "";

        //resolution of input grid (3 minimum, number divisible by 3)
        public static int n_rows = 141;//invalid at low 3 5 7 values
        public static int org_n_rows = n_rows;

        public static int n_cols = 141;
        public static int org_n_cols = n_cols;

        //resolution of ai rectangle (inner region)
        public static int e_rows = 10;
        public static int org_e_rows = e_rows;

        public static int e_cols = 10;
        public static int org_e_cols = e_cols;


        public static int min_e_rows = 8;
        public static int min_e_cols = 8;

        //as a result the resolution of the inner matrix becomes (n_rows - 2)*(n_cols - 2)
        public static int num_innermatrix_nodes = (n_rows - 2) * (n_cols - 2);
        public static int innermatrix_array_length = num_innermatrix_nodes;
        public static int innermatrix_array_length_aff = num_innermatrix_nodes;

        //matrix resolution from input grid 
        public static int num_matrix_nodes_max = 44100;
        //maximum nodes to display
        public static int n_rows_max = 1;


        //resolution of AI rectangle
        //number of nodes in AI (intelligence) rectangle (inner region of full matrix)
        public static int org_num_el_nodes = org_e_rows * org_e_cols;

        //number of nodes in full matrix
        //not including bmp out ornegion arrays as these :
        //A) require more processing and B) are less important (are graphical effects)
        public static int default_num_matrix_nodes = 19881;
        public static int org_num_matrix_nodes = default_num_matrix_nodes;
        //not including bmp out or region arrays as these require more processing

        //total matrix army size
        public static int total_matrix_size = default_num_matrix_nodes;
        public static int min_num_matrix_nodes = 3249;

        public static int default_num_el_nodes = min_e_rows * min_e_cols;

        public static float connectivity = 0.02f;
        public static float org_connectivity = connectivity;
        public static int num_connections = 3;
        public static int org_num_connections = num_connections;
        public static int min_num_connections = 3;
        public static float max_connectivity = 30.0f;
        //num machine word offset
        public static int matrix_node_offset = 12;
        public static int matrix_node_offset_org = matrix_node_offset;
        public static int matrix_node_offset_min = 4;
        public static int matrix_node_offset_max = 999;
        //min range (bit shifting for the connectivity int)
        public static int low_num_end = 1;
        //high range (bit shifting for the connectivity int)
        public static int high_num_end = 32767;
        public static int high_num_end_org = high_num_end;
        public static int high_num_end_min = 10;
        public static int high_num_end_max = 65535;
        public static bool cast_high_end_state127 = false;
        public static bool cast_high_end_state255 = false;
        public static bool cast_high_end_state32767 = true;
        public static bool cast_high_end_state65535 = false;

        public static int param_range = high_num_end - low_num_end; //the actual range of the two ints

        //for controlling relative number of el nodes
        public static float n_e_ratio = 0.125f;
        public static int n_rows_redux = 10;

        //connectivity depth
        public static int conn_depth = 3;
        public static int conn_depth_org = conn_depth;
        public static int conn_depth_min = 1;
        public static int conn_depth_max = 999;

        //input regions
        public static int input_region_size = 27;
        public static int min_input_region_size = input_region_size;


        //unit regions
        public static int output_region_size = 27;
        public static int min_output_region_size = output_region_size;

        public static long total_num_el_nodes_video = 0;
        public static uint total_num_el_nodes_audio = 0;
        //for ik, keyboard or lip or external inputs to matrix ai input grid ordering
        public static int input_region1 = 1;//default 0 working
        public static int input_region2 = 1;//default 1 working
        public static int input_region3 = 1;

        public static int output_region1 = 1;//default 0 working
        //output_region2 not used
        public static int output_region2 = 1;
        //works also for 0 1 2
        //this assumes 4 or 8 8-bit rgb aa colours bmp
        public static int output_region3 = 1;//default 1

        //array size according to the number of ai matrix aies
        public static uint input_region1_size = 1;
        public static uint input_region2_size = 1;
        public static uint input_region3_size = 1;

        public static uint output_region1_size = 1;
        public static uint output_region2_size = 1;
        public static int output_region3_size = 1;

        //number of times to repeat input factor during the random selection of numbers in input arrays
        public static int repeat_factor = 1;
        public static int min_repeat_factor = repeat_factor;
        public static int repeat_factor_org = repeat_factor;
        public static int repeat_factor_file = repeat_factor;

        //number of times to repeat input factor during the random selection of numbers in ir1 and ir2
        public static int repeat_factor_input = 1;
        public static int min_repeat_factor_input = repeat_factor_input;
        public static int repeat_factor_input_org = repeat_factor;
        public static int repeat_factor_input_file = repeat_factor_input;

        //number of times to repeat input factor during the random selection of numbers in output_region3
        public static int repeat_factor_output = 1;
        public static int min_repeat_factor_output = repeat_factor_output;
        public static int repeat_factor_output_org = repeat_factor;
        public static int repeat_factor_output_file = repeat_factor_output;

        //percentage of nodes per region
        //input region 1 takes the first nodes in the array, input region 2 takes the ones after etc

        public static int org_ir1_perc = 50;
        public static int ir1_perc = org_ir1_perc;
        public static int min_ir1_perc = 6;

        public static int org_ir2_perc = 49;
        public static int ir2_perc = org_ir2_perc;
        public static int min_ir2_perc = 6;

        public static int org_ir3_perc = 0;
        public static int ir3_perc = org_ir3_perc;
        public static int min_ir3_perc = 0;

        //output region1 - or1
        //bmp region takes up all the left nodes - process is as the first region output
        public static int org_or1_perc = 50;
        public static int or1_perc = org_or1_perc;
        public static int min_or1_perc = 1;


        //output region 2 takes the left nodes after that
        public static int org_or2_perc = 49;
        public static int or2_perc = org_or2_perc;
        public static int min_or2_perc = 1;

        //output region 3 - or3 or end region - takes up all the remaining bmp nodes of the left over 1% - for the processing to be done
        public static int org_or3_perc = 1;
        public static int or3_perc = org_or3_perc;
        public static int min_or3_perc = 1;

        //
        //AI MATRIX - BMP-OUT - AUDIO - GRAPH
        //

        // for array assigning
        public static int matrix_node_count = 0;
        //affinity
        public static int matrix_total_node_count = 0;
        public static int matrix_node_chunk = 1000;

        public static int matrix_row_count = 0;
        public static int matrix_col_count = 0;
        //for cycle
        public static int cycle_complete = 0;
        public static uint num_cycles_count = 0;
        public static int num_bits = 4 * BYTE_SIZE;
        public static int right_shift = 0;
        public static int right_shift_org = 0;
        public static int right_shift_file = right_shift;
        //right left shift mode flag
        public static int rightleft_flag = 1;
        public static int rightleft_flag_file = rightleft_flag;
        //for the cast input chop part
        //if bit-shifting operations cause the values to zero out
        public static int input_val_fac = 1;
        public static int input_val_fac_file = input_val_fac;
        //aff - how many channels to change

        public static int cast_limit_flag = 3;
        public static int cast_limit_flag_file = cast_limit_flag;
        public static int cast_limit_flag_1_range = 254;
        public static int cast_limit_flag_2_range = 255;
        public static int cast_limit_flag_3_range = 65534;
        public static int cast_limit_flag_4_range = 65535;

        //distribution of input data
        public static int rgb_distr_sequ_flag = 1;

        //for shape AI etc - to avoid too low values (zeroing out) due to rightleft shifting
        public static int min_aff_val = 0;
        public static int min_aff_val_file = min_aff_val;

        public static int node_type_flag = 0;
        public static int reset_node_type_flag = 0;

        //specific control of nodes
        public static bool copy_type = false;

        public static int node_number = 0;
        public static double node_number_percentage = 25.0;


        //loop counter
        public static int cc = 0;
        public static int cc_num = 0;

        //cuda on/off
        public static int cuda_on_flag = 0;

        public static ulong input_array_long_size = 0;

        //0 through 2 * input_region_size - 1
        public static int sum_c_offset1 = 0;

        public static ulong tree_node_count = 0;
        public static ulong tree_node_count_result = 0;



        //
        //DIRECT VIDEO (WEBCAM WITH NO INTERMEDIATE ARRAYS) SECTION - CAMERA INPUT - BEGIN
        //

        //video input
        public static int VI_WIDTH_VID = 640;
        public static int VI_HEIGHT_VID = 480;
        public static int VI_WIDTH = 480;
        public static int VI_HEIGHT = 360;
        public static int BI_MULT = 4;
        public static int INT_BYTES = 4;
        public static List<String> videoDevices_list = new List<string>();
        public static List<String> videoDevices_list_file = new List<string>();
        public static List<int> videoDevices_index_list = new List<int>();

        public static int webcam_count = 0;
        public static int webcam_count_prev = 0;
        public static int webcam_count_file = 0;
        public static int webcam_select_index = 0;

        public static bool webcam_select_once_flag = false;
        public static bool webcam_select_once_flag_file = false;

        public static bool webcam_started_flag = false;
        public static bool webcam_started_flag_file = false;
        public static bool webcam_same_flag = true;

        public static WebCamCapture WebCamCap = new WebCamCapture();

        public static string file_path_name_wcselection = "wcxssel.wccol";
        public static string file_header_wcselection = "wcx275wcsel";

        public static System.Windows.Forms.PictureBox pictureBox1 = new System.Windows.Forms.PictureBox();
        public static int wFpictureBox1_width = VI_WIDTH;
        public static int wFpictureBox1_height = VI_HEIGHT;

        //bmp
        public static int BMP_offset = 54;
        public static int picturebox_size = VI_HEIGHT * VI_HEIGHT;
        public static int picturebox_size_new = 0;

        public static int matrix_picbox_fraction = 1;

        public static double ratio_width_height = 0.0;
        public static int width_red = 0;
        public static int height_red = 0;
        public static int width_red_offset = 0;
        public static int height_red_offset = 0;

        //just in case direct wc takes longer than usual
        public static int directWCDuration = 100;

        //direct wc constant decrembent to display the node arrays effectively
        public static int directWC_width_decr = 0;
        public static int directWC_height_decr = 0;

        public static int matrix_display_flag = 1;
        public static int matrix_display_flag_file = matrix_display_flag;
        public static int matrix_display_flag_prev = matrix_display_flag;
        public static int matrix_nodes_display_flag = 10;
        public static int matrix_nodes_display_flag_file = matrix_nodes_display_flag;
        public static int matrix_video_feedback_flag = 0;
        public static int matrix_video_feedback_flag_file = matrix_video_feedback_flag;
        public static int matrix_display_proc_flag = 1;
        public static int matrix_display_proc_flag_file = matrix_display_proc_flag;

        public static int bmp_display_width = VI_WIDTH;
        public static int bmp_display_height = VI_HEIGHT;

        //for grid to be displayed in bmp region
        public static int matrix_noderegions_display_flag = 0;

        //VIDEO array - bitmap region full
        //this is for picturebox1 = windows forms picturebox
        public static int total_pixels = VI_WIDTH * VI_HEIGHT;
        public static int bmp_area = VI_WIDTH * VI_HEIGHT;
        public static uint bmp_array_length = (uint)bmp_area * 3;//no sign byte

        //VIDEO section
        public static int bmp_in_array1_red_length = 0;

        public static int bmp_matrix_fraction = 0;
        public static int remainder_fraction = 0;
        public static bool bmp_matrix_fraction_ok = true;

        public static uint bmp_out_array1_length = 0;
        public static uint bmp_out_array1_length_aff = 0;

        //output regions
        //bmp
        //3rd region is nr_r/rn sideways node regions
        public static uint bmp_out_regionnode_array_length = 0;

        //AIAudio 
        public static byte[] byte_array = new byte[INT_BYTES];

        //webcam video display flags (direct webcam)
        public static byte max_px_value = 255;

        //enough grid space for iteration kernel thread indexing
        public static double node_area_multiple = 0.0;
        public static double node_area_multiple_width = 0.0;
        public static double node_area_multiple_height = 0.0;

        public static bool node_area_tuned_flag = false;
        public static bool grid_on_flag = false;
        public static bool grid_on_changed_flag = false;

        //
        //DIRECT VIDEO SECTION - END
        //

        //AUDIO SECTION BEGIN
        public static int SP_SOUND_BUFFER = 2000;

        public static int MAX_SHORT_VAL = 32767;
        public static int MIN_SHORT_VAL = -32768;

        public static int audio_base_frequency = 440;
        public static float audio_AIout_frequency = audio_base_frequency;
        public static float audio_AIout_frequency_file = audio_AIout_frequency;
        public static float audio_AIout_frequency_mult = 1;
        public static float audio_AIout_frequency_mult_file = audio_AIout_frequency_mult;
        public static float audio_AIout_frequency_mult_min = 0;
        public static float audio_AIout_frequency_mult_max = 20;

        public static int wave_form_flag = 1;
        public static int wave_form_flag_file = wave_form_flag;

        //by array calculation
        public static int audio_matrix_fraction = 0; //bit shift right fraction value derived from n_rows, n_cols, audio buffer length
        public static bool directsound_flag = false;
        public static bool directsound_plusAIEng_flag = false;
        //audio connections key triggers
        public static int audio_on_flag = 0;
        public static int graphW_title_flag = 0; //flag to change graph title if graph connections either by mouse or by key changed
        public static int audio_on_extra_flag1 = 0;
        public static int audio_on_extra_flag2 = 0;
        //AIAudio wastes the initial few milisecs, thus is not suitable for speech recognition        
        public static int matrix_audio_feedback_flag = 0;
        public static int matrix_audio_feedback_flag_file = matrix_audio_feedback_flag;
        //duality of AIAudio processing or direct video or direct audio processing & feedback
        public static int webcam_plus_matrix_audio_flag = 0;

        //0: normal instream
        //1/-1: modified alternating triggerred from other events such as onMouseDown
        //2: modified fixed value triggerred from other events such as onMouseDown
        public static int mod_wave_forms_flag = 0;
        public static int mod_wave_forms_flag_do = 0;
        //dynamic buffering adjust to audio input
        //0: normal flag - no limits 
        //1: limits imposed - variable with time window and with audio length window (< 1 second)
        //2: limits imposed - variable with time window and with audio length window (~ 1 second)
        public static int audio_in_buffer_adj_flag = 0;
        public static bool shape_audio_include_flag = false;
        public static bool shape_audio_include_flag_file = shape_audio_include_flag;
        public static bool ik_audio_start = false;
        public static bool ik_audio_stop = false;
        public static bool ik_audio_rec_stop = true;
        public static bool ik_audio_in_flag = false;
        public static bool audio_in_viaAI = false;
        public static bool audio_out_viaAI = false;
        public static bool speak_flag = false;
        public static bool do_speak_flag = false;
        public static bool listen_flag = false;
        public static bool listen_flag_prev = false;
        public static bool AIAudio_on_flag = false;
        public static bool AIAudio_on_flag_file = AIAudio_on_flag;
        public static bool ikAudio_canceled = false;
        public static byte recording_time = 60;
        public static bool fftsine_flag = false;
        public static bool fftfrequ_flag = false;
        public static bool cando_audio = false;
        public static int spread_rhythm_flag = 1;
        public static int spread_rhythm_flag_file = spread_rhythm_flag;
        public static bool waveform_only_flag = false;
        public static bool waveform_only_flag_file = waveform_only_flag;
        public static int rec_flag = 0;


        //time_elapsed_total_perc: time elapsed total percentage
        //to TRADE OFF between video and audio processes
        //useful for timing - to manage the streaming of video and audio processing
        public static int time_elapsed_total_perc = 50;
        public static int time_elapsed_total_perc_file = time_elapsed_total_perc;
        public static long test_time_elapsed = 0;
        public static double time_elapsed_total = 0;
        public static double time_elapsed_total_mod = 0;
        public static double time_elapsed_cuda_total = 0;
        public static double time_elapsed_cuda_single = 0;
        public static string cycletimes_string = "";
        public static SolidColorBrush playbCanvsolidBrush = new System.Windows.Media.SolidColorBrush();
        public static SolidColorBrush playbRectStrokeBrush = new System.Windows.Media.SolidColorBrush();
        public static SolidColorBrush playbRectFillBrush = new System.Windows.Media.SolidColorBrush();
        public static System.Windows.Shapes.Rectangle playbRect = new System.Windows.Shapes.Rectangle();
        public static DispatcherTimer playbTimer = new DispatcherTimer();

        public static int test_value = 0;
        public static bool testgen_flag = false;

        public static int mem_drop = 0;
        public static int int_size = 0;
        public static int intsize = 0;
        public static int shortsize = 0;

        //AUDIO END
        //

        //AI engine file (.osai): header passed to the engine, and the file that keeps the last path
        public static string file_header = "osai512engn";
        public static string file_path_name = "osaip.osap";
        //parameters read back from a loaded AI engine file
        public static int[] parameterArray;

        //AI engine, windows and threads
        public static settingsWindow seW;
        public static graphWindow grW;
        public static webcamSelectWindow wcSWin;
        public static System.Threading.Thread glTh;
        public static System.Diagnostics.Stopwatch AIEngSw = new System.Diagnostics.Stopwatch();
        public static int stop_flag = 0;
        public static int inc_factor = 0;
        public static long total_bytes = 0;
        public static int node_size = 0;
        public static int short_size = 0;
        public static int num_matrix_nodes = 0;
        public static int num_el_nodes = 0;
        public static string tmp_string = "";

        //monitor size in pixels
        public static int monitor_width = 0;
        public static int monitor_height = 0;

        //GL window position
        public static int GL_window_left = 0;
        public static int GL_window_top = 0;
        public static int GL_window_left_org = 0;
        public static int GL_window_top_org = 0;
        public static int GL_window_left_centre = 0;
        public static int GL_window_top_centre = 0;

        //webcam devices
        public static AForge.Video.DirectShow.FilterInfoCollection videoDevices1;

        //node display geometry
        public static int node_area_width = 0;
        public static int node_area_height = 0;
        public static int offset_width = 0;
        public static int offset_height = 0;

        //colour spectrum the node displays read their colours from
        public static System.Drawing.Bitmap bmp_colSp;

        //VIDEO arrays
        public static byte[] bmp_in_array1;
        public static byte[] bmp_in_array1_1;
        public static byte[] bmp_in_array1_red;
        public static short[] bmp_in_array1_red_short;
        public static int[] cast_in_array;
        public static short[] bmp_out_array1;
        public static short[] bmp_out_array1_1;
        public static short[] bmp_out_array1_2;
        public static short[] bmp_out_array1_aff;
        public static short[] bmp_out_regionnode_array;
        public static uint[] bmp_nodematrix_copy;
        public static uint[] bmp_nodematrix_copy_aff;
        public static uint[] bmp_nodematrix_copy_red;
        public static short[] bmp_nodematrix_copy_type;
        public static System.Drawing.Bitmap bmp_tmp;

        //AUDIO arrays
        public static byte[] audio_in_buffer;
        public static uint audio_in_buffer_length = 0;
        public static byte[] audio_in_buffer_tmp;
        public static byte[] audio_in_buffer_graph;
        public static uint audio_in_buffer_graph_length = 0;
        public static short[] audio_out_buffer;
        public static uint audio_out_buffer_length = 0;
        public static byte[] audio_out_buffer_byte;
        public static byte[] audio_out_buffer_byte_webc;
        public static short[] audio_out_buffer_final;
        public static uint audio_out_buffer_final_length = 0;
        public static short[] tmp_audio_out_buffer;
        public static short[] final_sound_array;
        public static byte[] final_sound_array_byte;
        public static byte[] final_sound_array_byte_tmp;
        public static System.IO.MemoryStream mStrm;
        public static System.IO.BinaryWriter writer;
        public static SoundPlayer sp;

        //KEYBOARD arrays
        public static char[] kb_in_array;
        public static uint kb_in_array_length = 0;
        public static char[] kb_out_array;
        public static int kb_out_array_length = 0;

        //shape window settings kept between the settings window's uses
        public static int total_range_shape_add_divisor = 1;
        public static int skybox_105_flag_cur = 0;
        public static int texture_choice_flag105_add1 = 0;
        public static int chrom_abb_flag1051 = 0;
        public static float chrom_abb_value1051 = 0.0f;
        public static float rfri1051 = 0.0f;
        public static float rfri105_file = 0.0f;
        public static string file_path_AIIO = "";
        public static string file_path_texture = "";

        //background and shape colours
        public static int[] bckgnd_colour_tmp = new int[3];
        public static int[] shape_colour_tmp = new int[3];
        public static colour_float bckgnd_colour;
        public static colour_float shape_colour;
        public static System.Windows.Media.Color bckgnd_clr_P;
        public static System.Windows.Media.Color shape_clr_P;

        #endregion
    }       
}
