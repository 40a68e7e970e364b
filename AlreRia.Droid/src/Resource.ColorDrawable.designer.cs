namespace AlreRia.Droid {
    
    
    public partial class Resource {
        public class Color {
            public const int colorActivated = 2131034112;
            
            public const int sector_bad = 2131034113;
            
            public const int sector_ok = 2131034114;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public class Drawable {
            public const int abc_ab_share_pack_mtrl_alpha = 2131165190;
            
            public const int abc_action_bar_item_background_material = 2131165191;
            
            public const int abc_btn_borderless_material = 2131165192;
            
            public const int abc_btn_check_material = 2131165193;
            
            public const int abc_btn_check_to_on_mtrl_000 = 2131165194;
            
            public const int abc_btn_check_to_on_mtrl_015 = 2131165195;
            
            public const int abc_btn_colored_material = 2131165196;
            
            public const int abc_btn_default_mtrl_shape = 2131165197;
            
            public const int abc_btn_radio_material = 2131165198;
            
            public const int abc_btn_radio_to_on_mtrl_000 = 2131165199;
            
            public const int abc_btn_radio_to_on_mtrl_015 = 2131165200;
            
            public const int abc_btn_switch_to_on_mtrl_00001 = 2131165201;
            
            public const int abc_btn_switch_to_on_mtrl_00012 = 2131165202;
            
            public const int abc_cab_background_internal_bg = 2131165203;
            
            public const int abc_cab_background_top_material = 2131165204;
            
            public const int abc_cab_background_top_mtrl_alpha = 2131165205;
            
            public const int abc_control_background_material = 2131165206;
            
            public const int abc_dialog_material_background = 2131165207;
            
            public const int abc_edit_text_material = 2131165208;
            
            public const int abc_ic_ab_back_material = 2131165209;
            
            public const int abc_ic_arrow_drop_right_black_24dp = 2131165210;
            
            public const int abc_ic_clear_material = 2131165211;
            
            public const int abc_ic_commit_search_api_mtrl_alpha = 2131165212;
            
            public const int abc_ic_go_search_api_material = 2131165213;
            
            public const int abc_ic_menu_copy_mtrl_am_alpha = 2131165214;
            
            public const int abc_ic_menu_cut_mtrl_alpha = 2131165215;
            
            public const int abc_ic_menu_overflow_material = 2131165216;
            
            public const int abc_ic_menu_paste_mtrl_am_alpha = 2131165217;
            
            public const int abc_ic_menu_selectall_mtrl_alpha = 2131165218;
            
            public const int abc_ic_menu_share_mtrl_alpha = 2131165219;
            
            public const int abc_ic_search_api_material = 2131165220;
            
            public const int abc_ic_star_black_16dp = 2131165221;
            
            public const int abc_ic_star_black_36dp = 2131165222;
            
            public const int abc_ic_star_black_48dp = 2131165223;
            
            public const int abc_ic_star_half_black_16dp = 2131165224;
            
            public const int abc_ic_star_half_black_36dp = 2131165225;
            
            public const int abc_ic_star_half_black_48dp = 2131165226;
            
            public const int abc_ic_voice_search_api_material = 2131165227;
            
            public const int abc_item_background_holo_dark = 2131165228;
            
            public const int abc_item_background_holo_light = 2131165229;
            
            public const int abc_list_divider_mtrl_alpha = 2131165230;
            
            public const int abc_list_focused_holo = 2131165231;
            
            public const int abc_list_longpressed_holo = 2131165232;
            
            public const int abc_list_pressed_holo_dark = 2131165233;
            
            public const int abc_list_pressed_holo_light = 2131165234;
            
            public const int abc_list_selector_background_transition_holo_dark = 2131165235;
            
            public const int abc_list_selector_background_transition_holo_light = 2131165236;
            
            public const int abc_list_selector_disabled_holo_dark = 2131165237;
            
            public const int abc_list_selector_disabled_holo_light = 2131165238;
            
            public const int abc_list_selector_holo_dark = 2131165239;
            
            public const int abc_list_selector_holo_light = 2131165240;
            
            public const int abc_menu_hardkey_panel_mtrl_mult = 2131165241;
            
            public const int abc_popup_background_mtrl_mult = 2131165242;
            
            public const int abc_ratingbar_indicator_material = 2131165243;
            
            public const int abc_ratingbar_material = 2131165244;
            
            public const int abc_ratingbar_small_material = 2131165245;
            
            public const int abc_scrubber_control_off_mtrl_alpha = 2131165246;
            
            public const int abc_scrubber_control_to_pressed_mtrl_000 = 2131165247;
            
            public const int abc_scrubber_control_to_pressed_mtrl_005 = 2131165248;
            
            public const int abc_scrubber_primary_mtrl_alpha = 2131165249;
            
            public const int abc_scrubber_track_mtrl_alpha = 2131165250;
            
            public const int abc_seekbar_thumb_material = 2131165251;
            
            public const int abc_seekbar_tick_mark_material = 2131165252;
            
            public const int abc_seekbar_track_material = 2131165253;
            
            public const int abc_spinner_mtrl_am_alpha = 2131165254;
            
            public const int abc_spinner_textfield_background_material = 2131165255;
            
            public const int abc_switch_thumb_material = 2131165256;
            
            public const int abc_switch_track_mtrl_alpha = 2131165257;
            
            public const int abc_tab_indicator_material = 2131165258;
            
            public const int abc_tab_indicator_mtrl_alpha = 2131165259;
            
            public const int abc_textfield_activated_mtrl_alpha = 2131165267;
            
            public const int abc_textfield_default_mtrl_alpha = 2131165268;
            
            public const int abc_textfield_search_activated_mtrl_alpha = 2131165269;
            
            public const int abc_textfield_search_default_mtrl_alpha = 2131165270;
            
            public const int abc_textfield_search_material = 2131165271;
            
            public const int abc_text_cursor_material = 2131165260;
            
            public const int abc_text_select_handle_left_mtrl_dark = 2131165261;
            
            public const int abc_text_select_handle_left_mtrl_light = 2131165262;
            
            public const int abc_text_select_handle_middle_mtrl_dark = 2131165263;
            
            public const int abc_text_select_handle_middle_mtrl_light = 2131165264;
            
            public const int abc_text_select_handle_right_mtrl_dark = 2131165265;
            
            public const int abc_text_select_handle_right_mtrl_light = 2131165266;
            
            public const int abc_vector_test = 2131165272;
            
            public const int activated_status_green_bg = 2131165273;
            
            public const int activated_status_grey_bg = 2131165274;
            
            public const int akitaprofile1 = 2131165275;
            
            public const int akitaprofile3 = 2131165276;
            
            public const int alert_number_bg = 2131165277;
            
            public const int avd_hide_password = 2131165278;
            
            public const int avd_show_password = 2131165279;
            
            public const int baseline3d_rotation24px = 2131165280;
            
            public const int baselinealarm24px = 2131165281;
            
            public const int bg_alert_critical = 2131165282;
            
            public const int bg_alert_high = 2131165283;
            
            public const int bg_alert_low = 2131165284;
            
            public const int bg_alert_mid = 2131165285;
            
            public const int bg_off = 2131165286;
            
            public const int bg_on = 2131165287;
            
            public const int btn_facebook_normal = 2131165288;
            
            public const int btn_orange_normal = 2131165289;
            
            public const int btn_orange_normal_small = 2131165290;
            
            public const int button_background = 2131165291;
            
            public const int button_bg = 2131165292;
            
            public const int camera_black_24 = 2131165293;
            
            public const int Circle = 2131165294;
            
            public const int common_full_open_on_phone = 2131165362;
            
            public const int common_google_signin_btn_icon_dark = 2131165363;
            
            public const int common_google_signin_btn_icon_dark_focused = 2131165364;
            
            public const int common_google_signin_btn_icon_dark_normal = 2131165365;
            
            public const int common_google_signin_btn_icon_dark_normal_background = 2131165366;
            
            public const int common_google_signin_btn_icon_disabled = 2131165367;
            
            public const int common_google_signin_btn_icon_light = 2131165368;
            
            public const int common_google_signin_btn_icon_light_focused = 2131165369;
            
            public const int common_google_signin_btn_icon_light_normal = 2131165370;
            
            public const int common_google_signin_btn_icon_light_normal_background = 2131165371;
            
            public const int common_google_signin_btn_text_dark = 2131165372;
            
            public const int common_google_signin_btn_text_dark_focused = 2131165373;
            
            public const int common_google_signin_btn_text_dark_normal = 2131165374;
            
            public const int common_google_signin_btn_text_dark_normal_background = 2131165375;
            
            public const int common_google_signin_btn_text_disabled = 2131165376;
            
            public const int common_google_signin_btn_text_light = 2131165377;
            
            public const int common_google_signin_btn_text_light_focused = 2131165378;
            
            public const int common_google_signin_btn_text_light_normal = 2131165379;
            
            public const int common_google_signin_btn_text_light_normal_background = 2131165380;
            
            public const int com_facebook_auth_dialog_background = 2131165295;
            
            public const int com_facebook_auth_dialog_cancel_background = 2131165296;
            
            public const int com_facebook_auth_dialog_header_background = 2131165297;
            
            public const int com_facebook_button_background = 2131165298;
            
            public const int com_facebook_button_icon = 2131165299;
            
            public const int com_facebook_button_icon_blue = 2131165300;
            
            public const int com_facebook_button_icon_white = 2131165301;
            
            public const int com_facebook_button_like_background = 2131165302;
            
            public const int com_facebook_button_like_icon_selected = 2131165303;
            
            public const int com_facebook_button_login_silver_background = 2131165304;
            
            public const int com_facebook_button_send_background = 2131165305;
            
            public const int com_facebook_button_send_icon_blue = 2131165306;
            
            public const int com_facebook_button_send_icon_white = 2131165307;
            
            public const int com_facebook_close = 2131165308;
            
            public const int com_facebook_favicon_blue = 2131165309;
            
            public const int com_facebook_profile_picture_blank_portrait = 2131165310;
            
            public const int com_facebook_profile_picture_blank_square = 2131165311;
            
            public const int com_facebook_send_button_icon = 2131165312;
            
            public const int com_facebook_tooltip_black_background = 2131165313;
            
            public const int com_facebook_tooltip_black_bottomnub = 2131165314;
            
            public const int com_facebook_tooltip_black_topnub = 2131165315;
            
            public const int com_facebook_tooltip_black_xout = 2131165316;
            
            public const int com_facebook_tooltip_blue_background = 2131165317;
            
            public const int com_facebook_tooltip_blue_bottomnub = 2131165318;
            
            public const int com_facebook_tooltip_blue_topnub = 2131165319;
            
            public const int com_facebook_tooltip_blue_xout = 2131165320;
            
            public const int com_mixpanel_android_arrowleft = 2131165321;
            
            public const int com_mixpanel_android_arrowleft_faded = 2131165322;
            
            public const int com_mixpanel_android_arrowleft_insets = 2131165323;
            
            public const int com_mixpanel_android_arrowleft_states = 2131165324;
            
            public const int com_mixpanel_android_arrowright = 2131165325;
            
            public const int com_mixpanel_android_arrowright_faded = 2131165326;
            
            public const int com_mixpanel_android_arrowright_insets = 2131165327;
            
            public const int com_mixpanel_android_arrowright_states = 2131165328;
            
            public const int com_mixpanel_android_checkmark = 2131165329;
            
            public const int com_mixpanel_android_checkmark_states = 2131165330;
            
            public const int com_mixpanel_android_choice_first_states = 2131165331;
            
            public const int com_mixpanel_android_choice_last_states = 2131165332;
            
            public const int com_mixpanel_android_choice_middle_states = 2131165333;
            
            public const int com_mixpanel_android_close = 2131165334;
            
            public const int com_mixpanel_android_cta_button = 2131165335;
            
            public const int com_mixpanel_android_cta_button_highlight = 2131165336;
            
            public const int com_mixpanel_android_ic_bell = 2131165337;
            
            public const int com_mixpanel_android_ic_clipboard_checkmark = 2131165338;
            
            public const int com_mixpanel_android_ic_coin = 2131165339;
            
            public const int com_mixpanel_android_ic_flag = 2131165340;
            
            public const int com_mixpanel_android_ic_gear = 2131165341;
            
            public const int com_mixpanel_android_ic_inbox = 2131165342;
            
            public const int com_mixpanel_android_ic_megaphone = 2131165343;
            
            public const int com_mixpanel_android_ic_phone = 2131165344;
            
            public const int com_mixpanel_android_ic_rocket = 2131165345;
            
            public const int com_mixpanel_android_ic_sale_tag = 2131165346;
            
            public const int com_mixpanel_android_ic_sync = 2131165347;
            
            public const int com_mixpanel_android_ic_trophy = 2131165348;
            
            public const int com_mixpanel_android_ic_vip = 2131165349;
            
            public const int com_mixpanel_android_ic_warning = 2131165350;
            
            public const int com_mixpanel_android_logo = 2131165351;
            
            public const int com_mixpanel_android_nocolor_list = 2131165352;
            
            public const int com_mixpanel_android_rounded_bottom = 2131165353;
            
            public const int com_mixpanel_android_rounded_bottom_selected = 2131165354;
            
            public const int com_mixpanel_android_rounded_top = 2131165355;
            
            public const int com_mixpanel_android_rounded_top_selected = 2131165356;
            
            public const int com_mixpanel_android_square = 2131165357;
            
            public const int com_mixpanel_android_square_dropshadow = 2131165358;
            
            public const int com_mixpanel_android_square_nodropshadow = 2131165359;
            
            public const int com_mixpanel_android_square_selected = 2131165360;
            
            public const int com_mixpanel_android_text_answer_border = 2131165361;
            
            public const int design_bottom_navigation_item_background = 2131165381;
            
            public const int design_fab_background = 2131165382;
            
            public const int design_ic_visibility = 2131165383;
            
            public const int design_ic_visibility_off = 2131165384;
            
            public const int design_password_eye = 2131165385;
            
            public const int design_snackbar_background = 2131165386;
            
            public const int dislike = 2131165387;
            
            public const int emptyGex = 2131165389;
            
            public const int empty_star = 2131165388;
            
            public const int eye = 2131165390;
            
            public const int folder_upload = 2131165391;
            
            public const int frame1 = 2131165392;
            
            public const int frame10 = 2131165393;
            
            public const int frame11 = 2131165394;
            
            public const int frame12 = 2131165395;
            
            public const int frame2 = 2131165396;
            
            public const int frame3 = 2131165397;
            
            public const int frame4 = 2131165398;
            
            public const int frame5 = 2131165399;
            
            public const int frame6 = 2131165400;
            
            public const int frame7 = 2131165401;
            
            public const int frame8 = 2131165402;
            
            public const int frame9 = 2131165403;
            
            public const int googleg_disabled_color_18 = 2131165404;
            
            public const int googleg_standard_color_18 = 2131165405;
            
            public const int gradient_text = 2131165406;
            
            public const int header_divider = 2131165407;
            
            public const int Icon = 2131165514;
            
            public const int ic_active = 2131165408;
            
            public const int ic_add_service = 2131165409;
            
            public const int ic_add_service_large = 2131165410;
            
            public const int ic_attention = 2131165411;
            
            public const int ic_call = 2131165412;
            
            public const int ic_call_support = 2131165413;
            
            public const int ic_change_account = 2131165414;
            
            public const int ic_change_sp = 2131165415;
            
            public const int ic_change_wifi_parameters = 2131165416;
            
            public const int ic_check = 2131165417;
            
            public const int ic_connect = 2131165418;
            
            public const int ic_delete_white_24dp = 2131165419;
            
            public const int ic_enable = 2131165420;
            
            public const int ic_enable_device_large = 2131165421;
            
            public const int ic_green_akita = 2131165422;
            
            public const int ic_help_24 = 2131165423;
            
            public const int ic_AlreRia_device_1 = 2131165424;
            
            public const int ic_AlreRia_device_2 = 2131165425;
            
            public const int ic_AlreRia_device_2_large = 2131165426;
            
            public const int ic_alreria_without_slogan = 2131165427;
            
            public const int ic_info = 2131165428;
            
            public const int ic_IoT_device_akita = 2131165429;
            
            public const int ic_IoT_device_desktop = 2131165430;
            
            public const int ic_IoT_device_iot = 2131165431;
            
            public const int ic_IoT_device_laptop = 2131165432;
            
            public const int ic_IoT_device_multimedia = 2131165433;
            
            public const int ic_IoT_device_nas = 2131165434;
            
            public const int ic_IoT_device_networking = 2131165435;
            
            public const int ic_IoT_device_phone = 2131165436;
            
            public const int ic_IoT_device_printer = 2131165437;
            
            public const int ic_IoT_device_router = 2131165438;
            
            public const int ic_IoT_device_tablet = 2131165439;
            
            public const int ic_IoT_device_tv = 2131165440;
            
            public const int ic_IoT_device_unknown = 2131165441;
            
            public const int ic_IoT_device_video = 2131165442;
            
            public const int ic_launcher = 2131165443;
            
            public const int ic_light_bulb = 2131165444;
            
            public const int ic_macaddress = 2131165445;
            
            public const int ic_menu_alerts = 2131165446;
            
            public const int ic_menu_call = 2131165447;
            
            public const int ic_menu_connect = 2131165448;
            
            public const int ic_menu_devices = 2131165449;
            
            public const int ic_money = 2131165450;
            
            public const int ic_not_protected = 2131165451;
            
            public const int ic_nowifi = 2131165452;
            
            public const int ic_orange_akita = 2131165453;
            
            public const int ic_orange_calendar = 2131165454;
            
            public const int ic_orange_card = 2131165455;
            
            public const int ic_orange_card_memory = 2131165456;
            
            public const int ic_orange_CPU = 2131165457;
            
            public const int ic_orange_edit = 2131165458;
            
            public const int ic_orange_edit_logout = 2131165459;
            
            public const int ic_orange_email_address = 2131165460;
            
            public const int ic_orange_expire = 2131165461;
            
            public const int ic_orange_free_memory = 2131165462;
            
            public const int ic_orange_info = 2131165463;
            
            public const int ic_orange_ip_address = 2131165464;
            
            public const int ic_orange_launch = 2131165465;
            
            public const int ic_orange_mac = 2131165466;
            
            public const int ic_orange_notification = 2131165467;
            
            public const int ic_orange_number = 2131165468;
            
            public const int ic_orange_password = 2131165469;
            
            public const int ic_orange_refresh = 2131165470;
            
            public const int ic_orange_settings = 2131165471;
            
            public const int ic_orange_status = 2131165472;
            
            public const int ic_orange_storage = 2131165473;
            
            public const int ic_orange_subscription = 2131165474;
            
            public const int ic_orange_subscription_small = 2131165475;
            
            public const int ic_orange_user = 2131165476;
            
            public const int ic_orange_wifi = 2131165477;
            
            public const int ic_password = 2131165478;
            
            public const int ic_phone_no_white_24dp = 2131165479;
            
            public const int ic_phone_white_24dp = 2131165480;
            
            public const int ic_popup_attention_green = 2131165481;
            
            public const int ic_popup_attention_red = 2131165482;
            
            public const int ic_popup_check_green = 2131165483;
            
            public const int ic_popup_check_red = 2131165484;
            
            public const int ic_popup_wifi = 2131165485;
            
            public const int ic_popup_wifi_password = 2131165486;
            
            public const int ic_protected = 2131165487;
            
            public const int ic_question = 2131165488;
            
            public const int ic_scanner = 2131165489;
            
            public const int ic_search = 2131165490;
            
            public const int ic_service_logo = 2131165491;
            
            public const int ic_subscribe_status_false = 2131165492;
            
            public const int ic_subscribe_status_ok = 2131165493;
            
            public const int ic_subscription = 2131165494;
            
            public const int ic_success = 2131165495;
            
            public const int ic_tb_allert_normal = 2131165496;
            
            public const int ic_tb_allert_pressed = 2131165497;
            
            public const int ic_tb_phone_normal = 2131165498;
            
            public const int ic_tb_phone_pressed = 2131165499;
            
            public const int ic_tb_profile_normal = 2131165500;
            
            public const int ic_tb_profile_pressed = 2131165501;
            
            public const int ic_tb_settings_normal = 2131165502;
            
            public const int ic_tb_settings_pressed = 2131165503;
            
            public const int ic_unionpay = 2131165504;
            
            public const int ic_username = 2131165506;
            
            public const int ic_user_default = 2131165505;
            
            public const int ic_visibility_off_white_24dp = 2131165507;
            
            public const int ic_wifi = 2131165508;
            
            public const int ic_wifi_1 = 2131165509;
            
            public const int ic_wifi_2 = 2131165510;
            
            public const int ic_wifi_3 = 2131165511;
            
            public const int ic_wifi_4 = 2131165512;
            
            public const int ic_wire = 2131165513;
            
            public const int img_akita_bg = 2131165515;
            
            public const int img_background = 2131165516;
            
            public const int img_bg_homepage_not_protected = 2131165517;
            
            public const int img_bg_homepage_protected = 2131165518;
            
            public const int img_light_off = 2131165519;
            
            public const int img_light_on = 2131165520;
            
            public const int img_logo_normal = 2131165521;
            
            public const int img_logo_small = 2131165522;
            
            public const int img_tab_1 = 2131165523;
            
            public const int img_tab_2 = 2131165524;
            
            public const int img_tab_3 = 2131165525;
            
            public const int info_black_36 = 2131165526;
            
            public const int Learn1 = 2131165527;
            
            public const int Learn2 = 2131165528;
            
            public const int LifX = 2131165529;
            
            public const int Light = 2131165530;
            
            public const int like = 2131165531;
            
            public const int logo_bg = 2131165532;
            
            public const int message_bg = 2131165533;
            
            public const int messenger_bubble_large_blue = 2131165534;
            
            public const int messenger_bubble_large_white = 2131165535;
            
            public const int messenger_bubble_small_blue = 2131165536;
            
            public const int messenger_bubble_small_white = 2131165537;
            
            public const int messenger_button_blue_bg_round = 2131165538;
            
            public const int messenger_button_blue_bg_selector = 2131165539;
            
            public const int messenger_button_send_round_shadow = 2131165540;
            
            public const int messenger_button_white_bg_round = 2131165541;
            
            public const int messenger_button_white_bg_selector = 2131165542;
            
            public const int more_vert_white_24 = 2131165543;
            
            public const int navigation_empty_icon = 2131165544;
            
            public const int notification_action_background = 2131165545;
            
            public const int notification_bg = 2131165546;
            
            public const int notification_bg_low = 2131165547;
            
            public const int notification_bg_low_normal = 2131165548;
            
            public const int notification_bg_low_pressed = 2131165549;
            
            public const int notification_bg_normal = 2131165550;
            
            public const int notification_bg_normal_pressed = 2131165551;
            
            public const int notification_icon_background = 2131165552;
            
            public const int notification_template_icon_bg = 2131165553;
            
            public const int notification_template_icon_low_bg = 2131165554;
            
            public const int notification_tile_bg = 2131165555;
            
            public const int notify_panel_notification_icon_bg = 2131165556;
            
            public const int phone_24 = 2131165557;
            
            public const int Plume = 2131165558;
            
            public const int power = 2131165559;
            
            public const int profile_photo_default = 2131165560;
            
            public const int round_refresh_black_36 = 2131165561;
            
            public const int skip_button_bg = 2131165562;
            
            public const int spinner = 2131165563;
            
            public const int splash = 2131165564;
            
            public const int sq_button_bg = 2131165565;
            
            public const int star_full = 2131165566;
            
            public const int star_white = 2131165567;
            
            public const int svgloader = 2131165568;
            
            public const int swap = 2131165569;
            
            public const int switch_bg_oF = 2131165570;
            
            public const int switch_bg_on = 2131165571;
            
            public const int switch_btn = 2131165572;
            
            public const int tb_step_1_normal = 2131165573;
            
            public const int tb_step_1_selected = 2131165574;
            
            public const int tb_step_2_normal = 2131165575;
            
            public const int tb_step_2_selected = 2131165576;
            
            public const int tb_step_3_normal = 2131165577;
            
            public const int tb_step_3_selected = 2131165578;
            
            public const int tooltip_frame_dark = 2131165579;
            
            public const int tooltip_frame_light = 2131165580;
            
            public const int triangle_top_center = 2131165581;
            
            public const int wifi_24 = 2131165582;
            
            public const int agreeToSwitchEUL = 2131165583;
            
            public const int disagreeToSwitchEUL = 2131165584;
            
            public const int gray_star = 2131165585;
            
            public const int intro_1 = 2131165586;
            
            public const int intro_2 = 2131165587;
            
            public const int noti = 2131165588;
            
            public const int spend_points_first = 2131165589;
            
            public const int spend_points_other = 2131165590;
            
            public const int swoff = 2131165591;
            
            public const int swon = 2131165592;
            
            public const int track = 2131165593;
            
            public const int trackOff = 2131165594;
            
            public const int yellow_star = 2131165595;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
    }
}
