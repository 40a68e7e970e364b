#pragma warning disable 1591

namespace AlreRia.Droid
{
	public partial class Resource
	{
		
		public class Layout
		{
			
			// aapt resource value: 0x7f0b0000
			public const int abc_action_bar_title_item = 2131361792;

			// aapt resource value: 0x7f0b0001
			public const int abc_action_bar_up_container = 2131361793;

			// aapt resource value: 0x7f0b0002
			public const int abc_action_menu_item_layout = 2131361794;

			// aapt resource value: 0x7f0b0003
			public const int abc_action_menu_layout = 2131361795;

			// aapt resource value: 0x7f0b0004
			public const int abc_action_mode_bar = 2131361796;

			// aapt resource value: 0x7f0b0005
			public const int abc_action_mode_close_item_material = 2131361797;

			// aapt resource value: 0x7f0b0006
			public const int abc_activity_chooser_view = 2131361798;

			// aapt resource value: 0x7f0b0007
			public const int abc_activity_chooser_view_list_item = 2131361799;

			// aapt resource value: 0x7f0b0008
			public const int abc_alert_dialog_button_bar_material = 2131361800;

			// aapt resource value: 0x7f0b0009
			public const int abc_alert_dialog_material = 2131361801;

			// aapt resource value: 0x7f0b000a
			public const int abc_alert_dialog_title_material = 2131361802;

			// aapt resource value: 0x7f0b000b
			public const int abc_dialog_title_material = 2131361803;

			// aapt resource value: 0x7f0b000c
			public const int abc_expanded_menu_layout = 2131361804;

			// aapt resource value: 0x7f0b000d
			public const int abc_list_menu_item_checkbox = 2131361805;

			// aapt resource value: 0x7f0b000e
			public const int abc_list_menu_item_icon = 2131361806;

			// aapt resource value: 0x7f0b000f
			public const int abc_list_menu_item_layout = 2131361807;

			// aapt resource value: 0x7f0b0010
			public const int abc_list_menu_item_radio = 2131361808;

			// aapt resource value: 0x7f0b0011
			public const int abc_popup_menu_header_item_layout = 2131361809;

			// aapt resource value: 0x7f0b0012
			public const int abc_popup_menu_item_layout = 2131361810;

			// aapt resource value: 0x7f0b0013
			public const int abc_screen_content_include = 2131361811;

			// aapt resource value: 0x7f0b0014
			public const int abc_screen_simple = 2131361812;

			// aapt resource value: 0x7f0b0015
			public const int abc_screen_simple_overlay_action_mode = 2131361813;

			// aapt resource value: 0x7f0b0016
			public const int abc_screen_toolbar = 2131361814;

			// aapt resource value: 0x7f0b0017
			public const int abc_search_dropdown_item_icons_2line = 2131361815;

			// aapt resource value: 0x7f0b0018
			public const int abc_search_view = 2131361816;

			// aapt resource value: 0x7f0b0019
			public const int abc_select_dialog_material = 2131361817;

			// aapt resource value: 0x7f0b001a
			public const int AboutAkitaView = 2131361818;

			// aapt resource value: 0x7f0b001d
			public const int AkitaDeviceLogView = 2131361821;

			// aapt resource value: 0x7f0b001e
			public const int AkitaDevicesView = 2131361822;

			// aapt resource value: 0x7f0b001f
			public const int AkitaTrackView = 2131361823;

			// aapt resource value: 0x7f0b001b
			public const int akita_device_item_view = 2131361819;

			// aapt resource value: 0x7f0b001c
			public const int akita_track_item_view = 2131361820;

			// aapt resource value: 0x7f0b0020
			public const int AnimLoader = 2131361824;

			// aapt resource value: 0x7f0b0023
			public const int ChangeAccountInfoView = 2131361827;

			// aapt resource value: 0x7f0b0024
			public const int ChangeWifiView = 2131361828;

			// aapt resource value: 0x7f0b0021
			public const int change_vendor_paramaters_message = 2131361825;

			// aapt resource value: 0x7f0b0022
			public const int change_wi_fi_paramaters_message = 2131361826;

			// aapt resource value: 0x7f0b0025
			public const int com_facebook_activity_layout = 2131361829;

			// aapt resource value: 0x7f0b0026
			public const int com_facebook_device_auth_dialog_fragment = 2131361830;

			// aapt resource value: 0x7f0b0027
			public const int com_facebook_login_fragment = 2131361831;

			// aapt resource value: 0x7f0b0028
			public const int com_facebook_tooltip_bubble = 2131361832;

			// aapt resource value: 0x7f0b0029
			public const int com_mixpanel_android_activity_notification_full = 2131361833;

			// aapt resource value: 0x7f0b002a
			public const int com_mixpanel_android_activity_notification_mini = 2131361834;

			// aapt resource value: 0x7f0b002b
			public const int com_mixpanel_android_activity_survey = 2131361835;

			// aapt resource value: 0x7f0b002c
			public const int com_mixpanel_android_first_choice_answer = 2131361836;

			// aapt resource value: 0x7f0b002d
			public const int com_mixpanel_android_last_choice_answer = 2131361837;

			// aapt resource value: 0x7f0b002e
			public const int com_mixpanel_android_middle_choice_answer = 2131361838;

			// aapt resource value: 0x7f0b002f
			public const int com_mixpanel_android_question_card = 2131361839;

			// aapt resource value: 0x7f0b0030
			public const int ConnectingView = 2131361840;

			// aapt resource value: 0x7f0b0031
			public const int custom_message = 2131361841;

			// aapt resource value: 0x7f0b0032
			public const int design_bottom_navigation_item = 2131361842;

			// aapt resource value: 0x7f0b0033
			public const int design_bottom_sheet_dialog = 2131361843;

			// aapt resource value: 0x7f0b0034
			public const int design_layout_snackbar = 2131361844;

			// aapt resource value: 0x7f0b0035
			public const int design_layout_snackbar_include = 2131361845;

			// aapt resource value: 0x7f0b0036
			public const int design_layout_tab_icon = 2131361846;

			// aapt resource value: 0x7f0b0037
			public const int design_layout_tab_text = 2131361847;

			// aapt resource value: 0x7f0b0038
			public const int design_menu_item_action_area = 2131361848;

			// aapt resource value: 0x7f0b0039
			public const int design_navigation_item = 2131361849;

			// aapt resource value: 0x7f0b003a
			public const int design_navigation_item_header = 2131361850;

			// aapt resource value: 0x7f0b003b
			public const int design_navigation_item_separator = 2131361851;

			// aapt resource value: 0x7f0b003c
			public const int design_navigation_item_subheader = 2131361852;

			// aapt resource value: 0x7f0b003d
			public const int design_navigation_menu = 2131361853;

			// aapt resource value: 0x7f0b003e
			public const int design_navigation_menu_item = 2131361854;

			// aapt resource value: 0x7f0b003f
			public const int design_text_input_password_icon = 2131361855;

			// aapt resource value: 0x7f0b0040
			public const int DeviceConnectedView = 2131361856;

			// aapt resource value: 0x7f0b0041
			public const int DeviceSerialNumberView = 2131361857;

			// aapt resource value: 0x7f0b0043
			public const int EarnLoyalitiView = 2131361859;

			// aapt resource value: 0x7f0b0042
			public const int earnloyaliti_item_view = 2131361858;

			// aapt resource value: 0x7f0b0044
			public const int error_message = 2131361860;

			// aapt resource value: 0x7f0b0045
			public const int EulaView = 2131361861;

			// aapt resource value: 0x7f0b0046
			public const int HomeStatusView = 2131361862;

			// aapt resource value: 0x7f0b0047
			public const int HomeView = 2131361863;

			// aapt resource value: 0x7f0b0048
			public const int input_message = 2131361864;

			// aapt resource value: 0x7f0b0049
			public const int input_message_name = 2131361865;

			// aapt resource value: 0x7f0b004b
			public const int IotDevicesView = 2131361867;

			// aapt resource value: 0x7f0b004c
			public const int iotRatingItem = 2131361868;

			// aapt resource value: 0x7f0b004a
			public const int iot_device_item_view = 2131361866;

			// aapt resource value: 0x7f0b004d
			public const int LearnImageView = 2131361869;

			// aapt resource value: 0x7f0b004e
			public const int LearnVideoView = 2131361870;

			// aapt resource value: 0x7f0b004f
			public const int loader = 2131361871;

			// aapt resource value: 0x7f0b0050
			public const int LoginPageView = 2131361872;

			// aapt resource value: 0x7f0b0051
			public const int LoginWithEmailView = 2131361873;

			// aapt resource value: 0x7f0b0052
			public const int LoyaltiView = 2131361874;

			// aapt resource value: 0x7f0b0053
			public const int messenger_button_send_blue_large = 2131361875;

			// aapt resource value: 0x7f0b0054
			public const int messenger_button_send_blue_round = 2131361876;

			// aapt resource value: 0x7f0b0055
			public const int messenger_button_send_blue_small = 2131361877;

			// aapt resource value: 0x7f0b0056
			public const int messenger_button_send_white_large = 2131361878;

			// aapt resource value: 0x7f0b0057
			public const int messenger_button_send_white_round = 2131361879;

			// aapt resource value: 0x7f0b0058
			public const int messenger_button_send_white_small = 2131361880;

			// aapt resource value: 0x7f0b0059
			public const int notification_action = 2131361881;

			// aapt resource value: 0x7f0b005a
			public const int notification_action_tombstone = 2131361882;

			// aapt resource value: 0x7f0b005b
			public const int notification_media_action = 2131361883;

			// aapt resource value: 0x7f0b005c
			public const int notification_media_cancel_action = 2131361884;

			// aapt resource value: 0x7f0b005d
			public const int notification_template_big_media = 2131361885;

			// aapt resource value: 0x7f0b005e
			public const int notification_template_big_media_custom = 2131361886;

			// aapt resource value: 0x7f0b005f
			public const int notification_template_big_media_narrow = 2131361887;

			// aapt resource value: 0x7f0b0060
			public const int notification_template_big_media_narrow_custom = 2131361888;

			// aapt resource value: 0x7f0b0061
			public const int notification_template_custom_big = 2131361889;

			// aapt resource value: 0x7f0b0062
			public const int notification_template_icon_group = 2131361890;

			// aapt resource value: 0x7f0b0063
			public const int notification_template_lines_media = 2131361891;

			// aapt resource value: 0x7f0b0064
			public const int notification_template_media = 2131361892;

			// aapt resource value: 0x7f0b0065
			public const int notification_template_media_custom = 2131361893;

			// aapt resource value: 0x7f0b0066
			public const int notification_template_part_chronometer = 2131361894;

			// aapt resource value: 0x7f0b0067
			public const int notification_template_part_time = 2131361895;

			// aapt resource value: 0x7f0b0068
			public const int PasswordView = 2131361896;

			// aapt resource value: 0x7f0b0069
			public const int PrivacyPolicyView = 2131361897;

			// aapt resource value: 0x7f0b006a
			public const int ResetPasswordView = 2131361898;

			// aapt resource value: 0x7f0b006c
			public const int RisksView = 2131361900;

			// aapt resource value: 0x7f0b006b
			public const int risk_item_view = 2131361899;

			// aapt resource value: 0x7f0b006d
			public const int select_dialog_item_material = 2131361901;

			// aapt resource value: 0x7f0b006e
			public const int select_dialog_multichoice_material = 2131361902;

			// aapt resource value: 0x7f0b006f
			public const int select_dialog_singlechoice_material = 2131361903;

			// aapt resource value: 0x7f0b0071
			public const int ServiceProvidersView = 2131361905;

			// aapt resource value: 0x7f0b0070
			public const int service_provider_item_view = 2131361904;

			// aapt resource value: 0x7f0b0072
			public const int SignupView = 2131361906;

			// aapt resource value: 0x7f0b0074
			public const int SpendLoyalitiView = 2131361908;

			// aapt resource value: 0x7f0b0073
			public const int spendloyaliti_item_view = 2131361907;

			// aapt resource value: 0x7f0b0075
			public const int SplashScreen = 2131361909;

			// aapt resource value: 0x7f0b0076
			public const int success_message = 2131361910;

			// aapt resource value: 0x7f0b0077
			public const int support_simple_spinner_dropdown_item = 2131361911;

			// aapt resource value: 0x7f0b0078
			public const int toolbar = 2131361912;

			// aapt resource value: 0x7f0b0079
			public const int tooltip = 2131361913;

			// aapt resource value: 0x7f0b007a
			public const int UserProfileView = 2131361914;

			// aapt resource value: 0x7f0b007b
			public const int web_view_popup = 2131361915;

			// aapt resource value: 0x7f0b007d
			public const int WifiMonitorView = 2131361917;

			// aapt resource value: 0x7f0b007c
			public const int wifi_item_view = 2131361916;

			// aapt resource value: 0x7f0b007e
			public const int zxingscanneractivitylayout = 2131361918;

			// aapt resource value: 0x7f0b007f
			public const int zxingscannerfragmentlayout = 2131361919;

			// aapt resource value: 0x7f0a0080
			public const int ChangeAccountInfoLayout = 2131361920;

			// aapt resource value: 0x7f0a0081
			public const int ResetPassword = 2131361921;

			// aapt resource value: 0x7f0a0082
			public const int RiskLayout = 2131361922;

			// aapt resource value: 0x7f0a0083
			public const int SignUpView = 2131361923;

			// aapt resource value: 0x7f0a0084
			public const int VideoView = 2131361924;

			// aapt resource value: 0x7f0a0085
			public const int home = 2131361925;

			// aapt resource value: 0x7f0a0086
			public const int input_message_email = 2131361926;

			// aapt resource value: 0x7f0a0087
			public const int rating_iot_item = 2131361927;

			// aapt resource value: 0x7f0a0088
			public const int service_provider = 2131361928;

			// aapt resource value: 0x7f0a0089
			public const int spend_loyalty_points_item = 2131361929;

			// aapt resource value: 0x7f0a008a
			public const int task_item = 2131361930;

			// aapt resource value: 0x7f0a00c6
			public const int home_status_item_view = 2131361990;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public class Menu
		{
			
			// aapt resource value: 0x7f0c0000
			public const int popupmenu = 2131427328;

			// aapt resource value: 0x7f0b0001
			public const int popup_menu = 2131427329;
			
			static Menu()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu()
			{
			}
		}
		
		public class String
		{
			
			// aapt resource value: 0x7f0d00bb
			public const int abc_action_bar_home_description = 2131493051;

			// aapt resource value: 0x7f0d00bc
			public const int abc_action_bar_up_description = 2131493052;

			// aapt resource value: 0x7f0d00bd
			public const int abc_action_menu_overflow_description = 2131493053;

			// aapt resource value: 0x7f0d00be
			public const int abc_action_mode_done = 2131493054;

			// aapt resource value: 0x7f0d00c0
			public const int abc_activitychooserview_choose_application = 2131493056;

			// aapt resource value: 0x7f0d00bf
			public const int abc_activity_chooser_view_see_all = 2131493055;

			// aapt resource value: 0x7f0d00c1
			public const int abc_capital_off = 2131493057;

			// aapt resource value: 0x7f0d00c2
			public const int abc_capital_on = 2131493058;

			// aapt resource value: 0x7f0d00c3
			public const int abc_font_family_body_1_material = 2131493059;

			// aapt resource value: 0x7f0d00c4
			public const int abc_font_family_body_2_material = 2131493060;

			// aapt resource value: 0x7f0d00c5
			public const int abc_font_family_button_material = 2131493061;

			// aapt resource value: 0x7f0d00c6
			public const int abc_font_family_caption_material = 2131493062;

			// aapt resource value: 0x7f0d00c7
			public const int abc_font_family_display_1_material = 2131493063;

			// aapt resource value: 0x7f0d00c8
			public const int abc_font_family_display_2_material = 2131493064;

			// aapt resource value: 0x7f0d00c9
			public const int abc_font_family_display_3_material = 2131493065;

			// aapt resource value: 0x7f0d00ca
			public const int abc_font_family_display_4_material = 2131493066;

			// aapt resource value: 0x7f0d00cb
			public const int abc_font_family_headline_material = 2131493067;

			// aapt resource value: 0x7f0d00cc
			public const int abc_font_family_menu_material = 2131493068;

			// aapt resource value: 0x7f0d00cd
			public const int abc_font_family_subhead_material = 2131493069;

			// aapt resource value: 0x7f0d00ce
			public const int abc_font_family_title_material = 2131493070;

			// aapt resource value: 0x7f0d00d0
			public const int abc_searchview_description_clear = 2131493072;

			// aapt resource value: 0x7f0d00d1
			public const int abc_searchview_description_query = 2131493073;

			// aapt resource value: 0x7f0d00d2
			public const int abc_searchview_description_search = 2131493074;

			// aapt resource value: 0x7f0d00d3
			public const int abc_searchview_description_submit = 2131493075;

			// aapt resource value: 0x7f0d00d4
			public const int abc_searchview_description_voice = 2131493076;

			// aapt resource value: 0x7f0d00cf
			public const int abc_search_hint = 2131493071;

			// aapt resource value: 0x7f0d00d5
			public const int abc_shareactionprovider_share_with = 2131493077;

			// aapt resource value: 0x7f0d00d6
			public const int abc_shareactionprovider_share_with_application = 2131493078;

			// aapt resource value: 0x7f0d00d7
			public const int abc_toolbar_collapse_description = 2131493079;

			// aapt resource value: 0x7f0d0010
			public const int About_Akita = 2131492880;

			// aapt resource value: 0x7f0d0011
			public const int About_subscription = 2131492881;

			// aapt resource value: 0x7f0d0000
			public const int ACCOUNT = 2131492864;

			// aapt resource value: 0x7f0d0012
			public const int Activate_your_box = 2131492882;

			// aapt resource value: 0x7f0d0001
			public const int ACTIVATING = 2131492865;

			// aapt resource value: 0x7f0d0013
			public const int Active = 2131492883;

			// aapt resource value: 0x7f0d0014
			public const int Add_Manually = 2131492884;

			// aapt resource value: 0x7f0d0015
			public const int Add_Service = 2131492885;

			// aapt resource value: 0x7f0d0016
			public const int Advanced_Protection = 2131492886;

			// aapt resource value: 0x7f0d0017
			public const int Akita = 2131492887;

			// aapt resource value: 0x7f0d0002
			public const int ADD_AKITA = 2131492866;

			// aapt resource value: 0x7f0d0003
			public const int AKITA = 2131492867;

			// aapt resource value: 0x7f0d0004
			public const int AKITA_ACCESS_POINT = 2131492868;

			// aapt resource value: 0x7f0d0005
			public const int AKITA_AVAILABLE_ACCESS_POINTS = 2131492869;

			// aapt resource value: 0x7f0d0006
			public const int AKITA_DEVICE = 2131492870;

			// aapt resource value: 0x7f0d0018
			public const int Akita_devices = 2131492888;

			// aapt resource value: 0x7f0d0019
			public const int Akita_is_scanning_your_network = 2131492889;

			// aapt resource value: 0x7f0d001a
			public const int Akita_online = 2131492890;

			// aapt resource value: 0x7f0d00d9
			public const int appbar_scrolling_view_behavior = 2131493081;

			// aapt resource value: 0x7f0d001c
			public const int ApplicationName = 2131492892;

			// aapt resource value: 0x7f0d00d8
			public const int app_name = 2131493080;

			// aapt resource value: 0x7f0d001b
			public const int App_notifications = 2131492891;

			// aapt resource value: 0x7f0d0007
			public const int APSubscriptionLine1 = 2131492871;

			// aapt resource value: 0x7f0d0008
			public const int APSubscriptionLine2 = 2131492872;

			// aapt resource value: 0x7f0d0009
			public const int APSubscriptionLine3 = 2131492873;

			// aapt resource value: 0x7f0d000a
			public const int APSubscriptionLine4 = 2131492874;

			// aapt resource value: 0x7f0d000b
			public const int APSubscriptionLine5 = 2131492875;

			// aapt resource value: 0x7f0d000c
			public const int APSubscriptionLine6 = 2131492876;

			// aapt resource value: 0x7f0d000d
			public const int APSubscriptionLine7 = 2131492877;

			// aapt resource value: 0x7f0d000e
			public const int APSubscriptionLine8 = 2131492878;

			// aapt resource value: 0x7f0d000f
			public const int APSubscriptionLine9 = 2131492879;

			// aapt resource value: 0x7f0d001d
			public const int Archived = 2131492893;

			// aapt resource value: 0x7f0d001e
			public const int Bandwidth = 2131492894;

			// aapt resource value: 0x7f0d001f
			public const int Begin = 2131492895;

			// aapt resource value: 0x7f0d00da
			public const int bottom_sheet_behavior = 2131493082;

			// aapt resource value: 0x7f0d0020
			public const int Buy_subscription = 2131492896;

			// aapt resource value: 0x7f0d0021
			public const int CALL = 2131492897;

			// aapt resource value: 0x7f0d002b
			public const int Call_Service = 2131492907;

			// aapt resource value: 0x7f0d0022
			public const int CANCEL = 2131492898;

			// aapt resource value: 0x7f0d002c
			public const int Cancel = 2131492908;

			// aapt resource value: 0x7f0d002d
			public const int Change_account_information = 2131492909;

			// aapt resource value: 0x7f0d0023
			public const int CHANGE_PASSWORD = 2131492899;

			// aapt resource value: 0x7f0d002e
			public const int Change_password = 2131492910;

			// aapt resource value: 0x7f0d00db
			public const int channel_description = 2131493083;

			// aapt resource value: 0x7f0d00dc
			public const int channel_name = 2131493084;

			// aapt resource value: 0x7f0d00dd
			public const int character_counter_pattern = 2131493085;

			// aapt resource value: 0x7f0d0024
			public const int CLICK = 2131492900;

			// aapt resource value: 0x7f0d002f
			public const int Close = 2131492911;

			// aapt resource value: 0x7f0d00fb
			public const int common_google_play_services_enable_button = 2131493115;

			// aapt resource value: 0x7f0d00fc
			public const int common_google_play_services_enable_text = 2131493116;

			// aapt resource value: 0x7f0d00fd
			public const int common_google_play_services_enable_title = 2131493117;

			// aapt resource value: 0x7f0d00fe
			public const int common_google_play_services_install_button = 2131493118;

			// aapt resource value: 0x7f0d00ff
			public const int common_google_play_services_install_text = 2131493119;

			// aapt resource value: 0x7f0d0100
			public const int common_google_play_services_install_title = 2131493120;

			// aapt resource value: 0x7f0d0101
			public const int common_google_play_services_notification_ticker = 2131493121;

			// aapt resource value: 0x7f0d0102
			public const int common_google_play_services_unknown_issue = 2131493122;

			// aapt resource value: 0x7f0d0103
			public const int common_google_play_services_unsupported_text = 2131493123;

			// aapt resource value: 0x7f0d0104
			public const int common_google_play_services_update_button = 2131493124;

			// aapt resource value: 0x7f0d0105
			public const int common_google_play_services_update_text = 2131493125;

			// aapt resource value: 0x7f0d0106
			public const int common_google_play_services_update_title = 2131493126;

			// aapt resource value: 0x7f0d0107
			public const int common_google_play_services_updating_text = 2131493127;

			// aapt resource value: 0x7f0d0108
			public const int common_google_play_services_wear_update_text = 2131493128;

			// aapt resource value: 0x7f0d0109
			public const int common_open_on_phone = 2131493129;

			// aapt resource value: 0x7f0d010a
			public const int common_signin_button_text = 2131493130;

			// aapt resource value: 0x7f0d010b
			public const int common_signin_button_text_long = 2131493131;

			// aapt resource value: 0x7f0d00de
			public const int com_crashlytics_android_build_id = 2131493086;

			// aapt resource value: 0x7f0d00df
			public const int com_facebook_device_auth_instructions = 2131493087;

			// aapt resource value: 0x7f0d00e0
			public const int com_facebook_image_download_unknown_error = 2131493088;

			// aapt resource value: 0x7f0d00e1
			public const int com_facebook_internet_permission_error_message = 2131493089;

			// aapt resource value: 0x7f0d00e2
			public const int com_facebook_internet_permission_error_title = 2131493090;

			// aapt resource value: 0x7f0d00e3
			public const int com_facebook_like_button_liked = 2131493091;

			// aapt resource value: 0x7f0d00e4
			public const int com_facebook_like_button_not_liked = 2131493092;

			// aapt resource value: 0x7f0d00e5
			public const int com_facebook_loading = 2131493093;

			// aapt resource value: 0x7f0d00e6
			public const int com_facebook_loginview_cancel_action = 2131493094;

			// aapt resource value: 0x7f0d00eb
			public const int com_facebook_loginview_logged_in_as = 2131493099;

			// aapt resource value: 0x7f0d00ec
			public const int com_facebook_loginview_logged_in_using_facebook = 2131493100;

			// aapt resource value: 0x7f0d00e7
			public const int com_facebook_loginview_log_in_button = 2131493095;

			// aapt resource value: 0x7f0d00e8
			public const int com_facebook_loginview_log_in_button_long = 2131493096;

			// aapt resource value: 0x7f0d00e9
			public const int com_facebook_loginview_log_out_action = 2131493097;

			// aapt resource value: 0x7f0d00ea
			public const int com_facebook_loginview_log_out_button = 2131493098;

			// aapt resource value: 0x7f0d00ed
			public const int com_facebook_send_button_text = 2131493101;

			// aapt resource value: 0x7f0d00ee
			public const int com_facebook_share_button_text = 2131493102;

			// aapt resource value: 0x7f0d00ef
			public const int com_facebook_tooltip_default = 2131493103;

			// aapt resource value: 0x7f0d00f0
			public const int com_mixpanel_android_close = 2131493104;

			// aapt resource value: 0x7f0d00f1
			public const int com_mixpanel_android_done = 2131493105;

			// aapt resource value: 0x7f0d00f2
			public const int com_mixpanel_android_exit = 2131493106;

			// aapt resource value: 0x7f0d00f3
			public const int com_mixpanel_android_logo = 2131493107;

			// aapt resource value: 0x7f0d00f4
			public const int com_mixpanel_android_next = 2131493108;

			// aapt resource value: 0x7f0d00f6
			public const int com_mixpanel_android_notification_image = 2131493110;

			// aapt resource value: 0x7f0d00f5
			public const int com_mixpanel_android_no_thanks = 2131493109;

			// aapt resource value: 0x7f0d00f7
			public const int com_mixpanel_android_previous = 2131493111;

			// aapt resource value: 0x7f0d00f8
			public const int com_mixpanel_android_sure = 2131493112;

			// aapt resource value: 0x7f0d00f9
			public const int com_mixpanel_android_survey_prompt_dialog_message = 2131493113;

			// aapt resource value: 0x7f0d00fa
			public const int com_mixpanel_android_survey_prompt_dialog_title = 2131493114;

			// aapt resource value: 0x7f0d0025
			public const int CONFIRM = 2131492901;

			// aapt resource value: 0x7f0d0026
			public const int CONFIRM_NEW_PASSWORD = 2131492902;

			// aapt resource value: 0x7f0d0027
			public const int CONNECT = 2131492903;

			// aapt resource value: 0x7f0d0030
			public const int Connected = 2131492912;

			// aapt resource value: 0x7f0d0028
			public const int CONTACT = 2131492904;

			// aapt resource value: 0x7f0d0029
			public const int CONTINUE = 2131492905;

			// aapt resource value: 0x7f0d0031
			public const int Continue = 2131492913;

			// aapt resource value: 0x7f0d002a
			public const int CPU_USAGE = 2131492906;

			// aapt resource value: 0x7f0d0032
			public const int DATE = 2131492914;

			// aapt resource value: 0x7f0d0033
			public const int DEVICES = 2131492915;

			// aapt resource value: 0x7f0d0034
			public const int Device_info = 2131492916;

			// aapt resource value: 0x7f0d0035
			public const int Device_name = 2131492917;

			// aapt resource value: 0x7f0d0038
			public const int Earn = 2131492920;

			// aapt resource value: 0x7f0d0039
			public const int Earn_More = 2131492921;

			// aapt resource value: 0x7f0d003a
			public const int Earn_points = 2131492922;

			// aapt resource value: 0x7f0d0036
			public const int EMAIL = 2131492918;

			// aapt resource value: 0x7f0d0037
			public const int EMAIL_ADDRESS = 2131492919;

			// aapt resource value: 0x7f0d010c
			public const int emptyTrack = 2131493132;

			// aapt resource value: 0x7f0d003d
			public const int Enter_password_for_network = 2131492925;

			// aapt resource value: 0x7f0d010d
			public const int enter_username_hint = 2131493133;

			// aapt resource value: 0x7f0d003b
			public const int Enter_WiFi_name = 2131492923;

			// aapt resource value: 0x7f0d003c
			public const int Enter_WiFi_password = 2131492924;

			// aapt resource value: 0x7f0d003e
			public const int Error = 2131492926;

			// aapt resource value: 0x7f0d003f
			public const int Expire = 2131492927;

			// aapt resource value: 0x7f0d010e
			public const int facebook_app_id = 2131493134;

			// aapt resource value: 0x7f0d0045
			public const int Failed_to_connect = 2131492933;

			// aapt resource value: 0x7f0d0046
			public const int Firmware = 2131492934;

			// aapt resource value: 0x7f0d0040
			public const int FORGOT_PASSWORD = 2131492928;

			// aapt resource value: 0x7f0d0041
			public const int FOR_SUPPORT = 2131492929;

			// aapt resource value: 0x7f0d0042
			public const int FREE_DISK_SPACE = 2131492930;

			// aapt resource value: 0x7f0d0043
			public const int FREE_FLASH_SPACE = 2131492931;

			// aapt resource value: 0x7f0d0044
			public const int FREE_MEMORY = 2131492932;

			// aapt resource value: 0x7f0d0047
			public const int Full_Service = 2131492935;

			// aapt resource value: 0x7f0d0048
			public const int Hello = 2131492936;

			// aapt resource value: 0x7f0d010f
			public const int help_me_to_fix = 2131493135;

			// aapt resource value: 0x7f0d004b
			public const int Here_will_be_presented_active_alerts = 2131492939;

			// aapt resource value: 0x7f0d0049
			public const int Here_will_be_presented_Akitas = 2131492937;

			// aapt resource value: 0x7f0d004c
			public const int Here_will_be_presented_ignored_alerts = 2131492940;

			// aapt resource value: 0x7f0d004d
			public const int Here_will_be_presented_monitored = 2131492941;

			// aapt resource value: 0x7f0d004e
			public const int Here_will_be_presented_monitored_alerts = 2131492942;

			// aapt resource value: 0x7f0d004a
			public const int Here_will_be_presented_WiFi = 2131492938;

			// aapt resource value: 0x7f0d0110
			public const int how_can_i_fix = 2131493136;

			// aapt resource value: 0x7f0d004f
			public const int IDLE = 2131492943;

			// aapt resource value: 0x7f0d0050
			public const int ID_NUMBER = 2131492944;

			// aapt resource value: 0x7f0d0055
			public const int If_you_can_see_that_WiFi = 2131492949;

			// aapt resource value: 0x7f0d0056
			public const int If_you_see_X_near_Akita = 2131492950;

			// aapt resource value: 0x7f0d0057
			public const int Ignore = 2131492951;

			// aapt resource value: 0x7f0d0051
			public const int IGNORE = 2131492945;

			// aapt resource value: 0x7f0d0058
			public const int Ignored = 2131492952;

			// aapt resource value: 0x7f0d0059
			public const int IoT_devices = 2131492953;

			// aapt resource value: 0x7f0d0052
			public const int IP = 2131492946;

			// aapt resource value: 0x7f0d0053
			public const int IP_ADDRESS = 2131492947;

			// aapt resource value: 0x7f0d0054
			public const int I_agree_to_the = 2131492948;

			// aapt resource value: 0x7f0d005f
			public const int Learn = 2131492959;

			// aapt resource value: 0x7f0d005a
			public const int LEARN = 2131492954;

			// aapt resource value: 0x7f0d0060
			public const int Learn1 = 2131492960;

			// aapt resource value: 0x7f0d0061
			public const int Learn2 = 2131492961;

			// aapt resource value: 0x7f0d0062
			public const int LearnMore = 2131492962;

			// aapt resource value: 0x7f0d0111
			public const int link = 2131493137;

			// aapt resource value: 0x7f0d0112
			public const int linkBaseEul = 2131493138;

			// aapt resource value: 0x7f0d0113
			public const int linkEul = 2131493139;

			// aapt resource value: 0x7f0d0114
			public const int linkEul1 = 2131493140;

			// aapt resource value: 0x7f0d0115
			public const int linkEul2 = 2131493141;

			// aapt resource value: 0x7f0d0116
			public const int linkEul3 = 2131493142;

			// aapt resource value: 0x7f0d0117
			public const int linkEul4 = 2131493143;

			// aapt resource value: 0x7f0d0063
			public const int Loading = 2131492963;

			// aapt resource value: 0x7f0d005b
			public const int LOGIN = 2131492955;

			// aapt resource value: 0x7f0d0064
			public const int Login_with_email = 2131492964;

			// aapt resource value: 0x7f0d005c
			public const int LOGIN_WITH_EMAIL = 2131492956;

			// aapt resource value: 0x7f0d005d
			public const int LOGIN_WITH_FACEBOOK = 2131492957;

			// aapt resource value: 0x7f0d0065
			public const int Logout = 2131492965;

			// aapt resource value: 0x7f0d005e
			public const int LOYALTY = 2131492958;

			// aapt resource value: 0x7f0d0066
			public const int Loyalty_program = 2131492966;

			// aapt resource value: 0x7f0d0069
			public const int Mac_address = 2131492969;

			// aapt resource value: 0x7f0d0067
			public const int MAC_ADDRESS = 2131492967;

			// aapt resource value: 0x7f0d0118
			public const int messenger_send_button_text = 2131493144;

			// aapt resource value: 0x7f0d0068
			public const int MY = 2131492968;

			// aapt resource value: 0x7f0d006a
			public const int NAME = 2131492970;

			// aapt resource value: 0x7f0d006b
			public const int NEW_PASSWORD = 2131492971;

			// aapt resource value: 0x7f0d006c
			public const int NEXT = 2131492972;

			// aapt resource value: 0x7f0d006e
			public const int No = 2131492974;

			// aapt resource value: 0x7f0d0070
			public const int Not_active = 2131492976;

			// aapt resource value: 0x7f0d006f
			public const int No_internet_connection = 2131492975;

			// aapt resource value: 0x7f0d006d
			public const int NO_SUPPORT = 2131492973;

			// aapt resource value: 0x7f0d0071
			public const int OFF = 2131492977;

			// aapt resource value: 0x7f0d0074
			public const int Ok = 2131492980;

			// aapt resource value: 0x7f0d0072
			public const int OLD_PASSWORD = 2131492978;

			// aapt resource value: 0x7f0d0073
			public const int ON = 2131492979;

			// aapt resource value: 0x7f0d0075
			public const int Open_risks = 2131492981;

			// aapt resource value: 0x7f0d0076
			public const int PASSWORD = 2131492982;

			// aapt resource value: 0x7f0d007a
			public const int Password_can_not_be_empty = 2131492986;

			// aapt resource value: 0x7f0d0119
			public const int password_toggle_content_description = 2131493145;

			// aapt resource value: 0x7f0d011a
			public const int path_password_eye = 2131493146;

			// aapt resource value: 0x7f0d011b
			public const int path_password_eye_mask_strike_through = 2131493147;

			// aapt resource value: 0x7f0d011c
			public const int path_password_eye_mask_visible = 2131493148;

			// aapt resource value: 0x7f0d011d
			public const int path_password_strike_through = 2131493149;

			// aapt resource value: 0x7f0d007b
			public const int Photo_ready_for_upload = 2131492987;

			// aapt resource value: 0x7f0d007c
			public const int Please_check_your_internet_connection = 2131492988;

			// aapt resource value: 0x7f0d0077
			public const int PLEASE_ENABLE_YOUR = 2131492983;

			// aapt resource value: 0x7f0d007d
			public const int Please_enter_new_password = 2131492989;

			// aapt resource value: 0x7f0d007e
			public const int Please_enter_verification_code = 2131492990;

			// aapt resource value: 0x7f0d007f
			public const int Please_enter_your_email = 2131492991;

			// aapt resource value: 0x7f0d011e
			public const int points = 2131493150;

			// aapt resource value: 0x7f0d0078
			public const int POINTS = 2131492984;

			// aapt resource value: 0x7f0d0079
			public const int PREV = 2131492985;

			// aapt resource value: 0x7f0d0080
			public const int PrivacyPolicy = 2131492992;

			// aapt resource value: 0x7f0d011f
			public const int privacy_policy = 2131493151;

			// aapt resource value: 0x7f0d0081
			public const int Profile = 2131492993;

			// aapt resource value: 0x7f0d0120
			public const int purchase = 2131493152;

			// aapt resource value: 0x7f0d0085
			public const int Rate = 2131492997;

			// aapt resource value: 0x7f0d0086
			public const int RateTitle = 2131492998;

			// aapt resource value: 0x7f0d0087
			public const int Rename = 2131492999;

			// aapt resource value: 0x7f0d0088
			public const int Request_failed = 2131493000;

			// aapt resource value: 0x7f0d0082
			public const int RESET_PASSWORD = 2131492994;

			// aapt resource value: 0x7f0d0083
			public const int RESTORE = 2131492995;

			// aapt resource value: 0x7f0d0089
			public const int Revolutionizing_IoT_Security = 2131493001;

			// aapt resource value: 0x7f0d008a
			public const int Risks = 2131493002;

			// aapt resource value: 0x7f0d0084
			public const int RISKS = 2131492996;

			// aapt resource value: 0x7f0d008b
			public const int SAVE = 2131493003;

			// aapt resource value: 0x7f0d0094
			public const int Save = 2131493012;

			// aapt resource value: 0x7f0d0121
			public const int scanIP = 2131493153;

			// aapt resource value: 0x7f0d008c
			public const int SCAN_QR = 2131493004;

			// aapt resource value: 0x7f0d008d
			public const int SCAN_QR_CODE = 2131493005;

			// aapt resource value: 0x7f0d0122
			public const int search_menu_title = 2131493154;

			// aapt resource value: 0x7f0d0095
			public const int Secured = 2131493013;

			// aapt resource value: 0x7f0d0098
			public const int Select_a_file = 2131493016;

			// aapt resource value: 0x7f0d0096
			public const int Select_WiFi_access_point = 2131493014;

			// aapt resource value: 0x7f0d0097
			public const int Select_WiFi_network = 2131493015;

			// aapt resource value: 0x7f0d0099
			public const int Send_Feedback = 2131493017;

			// aapt resource value: 0x7f0d008e
			public const int SERIAL_NUMBER = 2131493006;

			// aapt resource value: 0x7f0d009a
			public const int Show = 2131493018;

			// aapt resource value: 0x7f0d008f
			public const int SIGN_UP = 2131493007;

			// aapt resource value: 0x7f0d009b
			public const int Sign_Up = 2131493019;

			// aapt resource value: 0x7f0d009c
			public const int Smart_Home_IoT_security = 2131493020;

			// aapt resource value: 0x7f0d0090
			public const int SN = 2131493008;

			// aapt resource value: 0x7f0d0091
			public const int SOHO_Home_dashboard = 2131493009;

			// aapt resource value: 0x7f0d009e
			public const int Solve = 2131493022;

			// aapt resource value: 0x7f0d009d
			public const int So_what = 2131493021;

			// aapt resource value: 0x7f0d009f
			public const int Status = 2131493023;

			// aapt resource value: 0x7f0d0123
			public const int status_bar_notification_info_overflow = 2131493155;

			// aapt resource value: 0x7f0d00a0
			public const int Subscription = 2131493024;

			// aapt resource value: 0x7f0d00a1
			public const int Success = 2131493025;

			// aapt resource value: 0x7f0d0124
			public const int successfully_sent = 2131493156;

			// aapt resource value: 0x7f0d0092
			public const int SUPPORT = 2131493010;

			// aapt resource value: 0x7f0d0093
			public const int SUPPORT_ONLINE = 2131493011;

			// aapt resource value: 0x7f0d00a2
			public const int System = 2131493026;

			// aapt resource value: 0x7f0d00a3
			public const int Tap_show_to_check_what_devices_using_your_bandwith = 2131493027;

			// aapt resource value: 0x7f0d00a4
			public const int Tap_show_to_present_risks = 2131493028;

			// aapt resource value: 0x7f0d00a5
			public const int TermsOfService = 2131493029;

			// aapt resource value: 0x7f0d00a6
			public const int Terms_of_service = 2131493030;

			// aapt resource value: 0x7f0d00a9
			public const int Updated_Terms_of_Use = 2131493033;

			// aapt resource value: 0x7f0d00a7
			public const int UPLOAD = 2131493031;

			// aapt resource value: 0x7f0d00aa
			public const int Upload_the_photo_of_device_sticker = 2131493034;

			// aapt resource value: 0x7f0d00a8
			public const int USERNAME = 2131493032;

			// aapt resource value: 0x7f0d00ab
			public const int Use_points = 2131493035;

			// aapt resource value: 0x7f0d00ac
			public const int Use_your_current_WiFi = 2131493036;

			// aapt resource value: 0x7f0d00ad
			public const int Use_your_points = 2131493037;

			// aapt resource value: 0x7f0d0125
			public const int valid_digits = 2131493157;

			// aapt resource value: 0x7f0d00af
			public const int Verifying = 2131493039;

			// aapt resource value: 0x7f0d00ae
			public const int VERSION = 2131493038;

			// aapt resource value: 0x7f0d00b0
			public const int Version = 2131493040;

			// aapt resource value: 0x7f0d0126
			public const int wallet_buy_button_place_holder = 2131493158;

			// aapt resource value: 0x7f0d00b2
			public const int Wan_status = 2131493042;

			// aapt resource value: 0x7f0d0127
			public const int warranty = 2131493159;

			// aapt resource value: 0x7f0d0128
			public const int what_it_is = 2131493160;

			// aapt resource value: 0x7f0d0129
			public const int wifiNote1 = 2131493161;

			// aapt resource value: 0x7f0d012a
			public const int wifiNote1_1 = 2131493162;

			// aapt resource value: 0x7f0d012b
			public const int wifiNote2 = 2131493163;

			// aapt resource value: 0x7f0d012c
			public const int wifiNote3 = 2131493164;

			// aapt resource value: 0x7f0d00b3
			public const int Wifi_signal = 2131493043;

			// aapt resource value: 0x7f0d00b1
			public const int WIFI_STRENGTH = 2131493041;

			// aapt resource value: 0x7f0d012d
			public const int wired_network_monitoring = 2131493165;

			// aapt resource value: 0x7f0d00b4
			public const int Yes = 2131493044;

			// aapt resource value: 0x7f0d00b6
			public const int Your_Akita = 2131493046;

			// aapt resource value: 0x7f0d00b7
			public const int Your_GPS_is_disabled = 2131493047;

			// aapt resource value: 0x7f0d00b8
			public const int Your_mobile_device_is_currently_not_connected_to_WiFi = 2131493048;

			// aapt resource value: 0x7f0d00b9
			public const int Your_reqiest_has_been_sent = 2131493049;

			// aapt resource value: 0x7f0d00ba
			public const int Your_request_has_been = 2131493050;

			// aapt resource value: 0x7f0d00b5
			public const int You_should_by_subscription = 2131493045;

			// aapt resource value: 0x7f0c012e
			public const int ChangeWifiViewConnectWifi = 2131493166;

			// aapt resource value: 0x7f0c012f
			public const int ChangeWifiViewNote = 2131493167;

			// aapt resource value: 0x7f0c0130
			public const int ChangeWifiViewNoteLink = 2131493168;

			// aapt resource value: 0x7f0c0131
			public const int EnterCode = 2131493169;

			// aapt resource value: 0x7f0c0132
			public const int EnterEmail = 2131493170;

			// aapt resource value: 0x7f0c0133
			public const int EnterPassword = 2131493171;

			// aapt resource value: 0x7f0c0134
			public const int GoTo_FAQ = 2131493172;

			// aapt resource value: 0x7f0c0135
			public const int HomeTrademark = 2131493173;

			// aapt resource value: 0x7f0c0136
			public const int IAccept = 2131493174;

			// aapt resource value: 0x7f0c0137
			public const int IReadAnAgree = 2131493175;

			// aapt resource value: 0x7f0c0138
			public const int IpSetUp = 2131493176;

			// aapt resource value: 0x7f0c0139
			public const int LoginHint = 2131493177;

			// aapt resource value: 0x7f0c013a
			public const int Logs = 2131493178;

			// aapt resource value: 0x7f0c013b
			public const int MsgSetFail = 2131493179;

			// aapt resource value: 0x7f0c013c
			public const int NoInternet = 2131493180;

			// aapt resource value: 0x7f0c013d
			public const int NoRiskDetected = 2131493181;

			// aapt resource value: 0x7f0c013e
			public const int ProductTrademark = 2131493182;

			// aapt resource value: 0x7f0c013f
			public const int RiskScreen = 2131493183;

			// aapt resource value: 0x7f0c0140
			public const int Step1 = 2131493184;

			// aapt resource value: 0x7f0c0141
			public const int Step2 = 2131493185;

			// aapt resource value: 0x7f0c0142
			public const int TermsOfUse = 2131493186;

			// aapt resource value: 0x7f0c0143
			public const int aboutak_title = 2131493187;

			// aapt resource value: 0x7f0c0144
			public const int active = 2131493188;

			// aapt resource value: 0x7f0c0145
			public const int alreadyText = 2131493189;

			// aapt resource value: 0x7f0c0146
			public const int archived = 2131493190;

			// aapt resource value: 0x7f0c0147
			public const int bandwidth = 2131493191;

			// aapt resource value: 0x7f0c0148
			public const int earn_points = 2131493192;

			// aapt resource value: 0x7f0c0149
			public const int edit_user_title = 2131493193;

			// aapt resource value: 0x7f0c014a
			public const int eula_title = 2131493194;

			// aapt resource value: 0x7f0c014b
			public const int ignore = 2131493195;

			// aapt resource value: 0x7f0c014c
			public const int iot_protected_device = 2131493196;

			// aapt resource value: 0x7f0c014d
			public const int learnT = 2131493197;

			// aapt resource value: 0x7f0c014e
			public const int monitored_tital = 2131493198;

			// aapt resource value: 0x7f0c014f
			public const int noRiskMessage = 2131493199;

			// aapt resource value: 0x7f0c0150
			public const int noRiskScanMessage = 2131493200;

			// aapt resource value: 0x7f0c0151
			public const int no_wifi = 2131493201;

			// aapt resource value: 0x7f0c0152
			public const int normalText = 2131493202;

			// aapt resource value: 0x7f0c0153
			public const int policy_title = 2131493203;

			// aapt resource value: 0x7f0c0154
			public const int profile_title = 2131493204;

			// aapt resource value: 0x7f0c0155
			public const int secure = 2131493205;

			// aapt resource value: 0x7f0c0156
			public const int security_report = 2131493206;

			// aapt resource value: 0x7f0c0157
			public const int select_picture = 2131493207;

			// aapt resource value: 0x7f0c0158
			public const int sign_up_toolbar = 2131493208;

			// aapt resource value: 0x7f0c0159
			public const int sssssssssssss = 2131493209;

			// aapt resource value: 0x7f0c015a
			public const int standartText = 2131493210;

			// aapt resource value: 0x7f0c015b
			public const int subscription = 2131493211;

			// aapt resource value: 0x7f0c015c
			public const int system_message = 2131493212;

			// aapt resource value: 0x7f0c015d
			public const int toolbar_loyality_program = 2131493213;

			// aapt resource value: 0x7f0c015e
			public const int use_points = 2131493214;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public class Style
		{
			
			// aapt resource value: 0x7f0d0000
			public const int AppTheme = 2131558400;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
	}
}
#pragma warning restore 1591
