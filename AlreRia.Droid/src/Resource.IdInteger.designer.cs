#pragma warning disable 1591

namespace AlreRia.Droid
{
	public partial class Resource
	{
		
		public class Id
		{
			
			public const int action0 = 2131230765;
			
			public const int actions = 2131230783;
			
			public const int action_bar = 2131230766;
			
			public const int action_bar_activity_content = 2131230767;
			
			public const int action_bar_container = 2131230768;
			
			public const int action_bar_root = 2131230769;
			
			public const int action_bar_spinner = 2131230770;
			
			public const int action_bar_subtitle = 2131230771;
			
			public const int action_bar_title = 2131230772;
			
			public const int action_container = 2131230773;
			
			public const int action_context_bar = 2131230774;
			
			public const int action_divider = 2131230775;
			
			public const int action_image = 2131230776;
			
			public const int action_menu_divider = 2131230777;
			
			public const int action_menu_presenter = 2131230778;
			
			public const int action_mode_bar = 2131230779;
			
			public const int action_mode_bar_stub = 2131230780;
			
			public const int action_mode_close_button = 2131230781;
			
			public const int action_text = 2131230782;
			
			public const int activity_chooser_view_content = 2131230784;
			
			public const int add = 2131230785;
			
			public const int adjust_height = 2131230786;
			
			public const int adjust_width = 2131230787;
			
			public const int alertMessageTextView = 2131230788;
			
			public const int alertTitle = 2131230789;
			
			public const int all = 2131230790;
			
			public const int ALT = 2131230720;
			
			public const int always = 2131230791;
			
			public const int android_pay = 2131230792;
			
			public const int android_pay_dark = 2131230793;
			
			public const int android_pay_light = 2131230794;
			
			public const int android_pay_light_with_border = 2131230795;
			
			public const int async = 2131230796;
			
			public const int auto = 2131230797;
			
			public const int automatic = 2131230798;
			
			public const int beginning = 2131230799;
			
			public const int blocking = 2131230800;
			
			public const int book_now = 2131230801;
			
			public const int bottom = 2131230802;
			
			public const int box_count = 2131230803;
			
			public const int btnContinue = 2131230804;
			
			public const int btnEarn = 2131230805;
			
			public const int btnEmpty1 = 2131230806;
			
			public const int btnFix = 2131230807;
			
			public const int btnFixLan = 2131230808;
			
			public const int btnFree = 2131230809;
			
			public const int btnIgnore = 2131230810;
			
			public const int btnNext = 2131230811;
			
			public const int btnPremium = 2131230812;
			
			public const int btnPrev = 2131230813;
			
			public const int btnRefresh = 2131230814;
			
			public const int btnRescan = 2131230815;
			
			public const int btnSave = 2131230816;
			
			public const int btnShow = 2131230817;
			
			public const int btnSignUp = 2131230818;
			
			public const int btnStandart = 2131230819;
			
			public const int btnTitle = 2131230820;
			
			public const int btnUsePoints = 2131230821;
			
			public const int button = 2131230822;
			
			public const int buttonClear = 2131230823;
			
			public const int buttonContinue = 2131230824;
			
			public const int buttonCustomFbLogin = 2131230825;
			
			public const int buttonFacebookLogin = 2131230826;
			
			public const int buttonForgotPassword = 2131230827;
			
			public const int buttonIgnore = 2131230828;
			
			public const int buttonLogin = 2131230829;
			
			public const int buttonNextStep = 2131230830;
			
			public const int buttonPanel = 2131230831;
			
			public const int buttonSolve = 2131230832;
			
			public const int buyButton = 2131230833;
			
			public const int buy_now = 2131230834;
			
			public const int buy_with = 2131230835;
			
			public const int buy_with_google = 2131230836;
			
			public const int cancel_action = 2131230837;
			
			public const int cancel_button = 2131230838;
			
			public const int center = 2131230839;
			
			public const int center_horizontal = 2131230840;
			
			public const int center_vertical = 2131230841;
			
			public const int checkbox = 2131230843;
			
			public const int checkWifi = 2131230842;
			
			public const int chronometer = 2131230844;
			
			public const int classic = 2131230845;
			
			public const int clip_horizontal = 2131230846;
			
			public const int clip_vertical = 2131230847;
			
			public const int collapseActionView = 2131230848;
			
			public const int com_facebook_body_frame = 2131230849;
			
			public const int com_facebook_button_xout = 2131230850;
			
			public const int com_facebook_device_auth_instructions = 2131230851;
			
			public const int com_facebook_fragment_container = 2131230852;
			
			public const int com_facebook_login_activity_progress_bar = 2131230853;
			
			public const int com_facebook_tooltip_bubble_view_bottom_pointer = 2131230854;
			
			public const int com_facebook_tooltip_bubble_view_text_body = 2131230855;
			
			public const int com_facebook_tooltip_bubble_view_top_pointer = 2131230856;
			
			public const int com_mixpanel_android_activity_survey_id = 2131230857;
			
			public const int com_mixpanel_android_button_exit = 2131230858;
			
			public const int com_mixpanel_android_button_exit_wrapper = 2131230859;
			
			public const int com_mixpanel_android_button_next = 2131230860;
			
			public const int com_mixpanel_android_button_previous = 2131230861;
			
			public const int com_mixpanel_android_multiple_choice_answer_text = 2131230862;
			
			public const int com_mixpanel_android_notification_bottom_wrapper = 2131230863;
			
			public const int com_mixpanel_android_notification_button = 2131230864;
			
			public const int com_mixpanel_android_notification_gradient = 2131230865;
			
			public const int com_mixpanel_android_notification_image = 2131230866;
			
			public const int com_mixpanel_android_notification_subtext = 2131230867;
			
			public const int com_mixpanel_android_notification_title = 2131230868;
			
			public const int com_mixpanel_android_progress_text = 2131230869;
			
			public const int com_mixpanel_android_question_card_holder = 2131230870;
			
			public const int confirmation_code = 2131230871;
			
			public const int container = 2131230872;
			
			public const int contentFrame = 2131230873;
			
			public const int contentPanel = 2131230874;
			
			public const int coordinator = 2131230875;
			
			public const int CTRL = 2131230721;
			
			public const int custom = 2131230876;
			
			public const int customPanel = 2131230877;
			
			public const int dark = 2131230878;
			
			public const int decor_content_parent = 2131230879;
			
			public const int default_activity_button = 2131230880;
			
			public const int design_bottom_sheet = 2131230881;
			
			public const int design_menu_item_action_area = 2131230882;
			
			public const int design_menu_item_action_area_stub = 2131230883;
			
			public const int design_menu_item_text = 2131230884;
			
			public const int design_navigation_view = 2131230885;
			
			public const int disableHome = 2131230886;
			
			public const int display_always = 2131230887;
			
			public const int donate_with = 2131230888;
			
			public const int donate_with_google = 2131230889;
			
			public const int edConfirm = 2131230890;
			
			public const int edEmail = 2131230891;
			
			public const int editTextConfirmPassword = 2131230895;
			
			public const int editTextEmail = 2131230896;
			
			public const int editTextNewPassword = 2131230897;
			
			public const int editTextOldPassword = 2131230898;
			
			public const int editTextOptionalMacAdress = 2131230899;
			
			public const int editTextPassword = 2131230900;
			
			public const int editTextUserName = 2131230901;
			
			public const int edit_query = 2131230902;
			
			public const int edMacAdress = 2131230892;
			
			public const int edName = 2131230893;
			
			public const int edPassword = 2131230894;
			
			public const int Empty1 = 2131230722;
			
			public const int Empty2 = 2131230723;
			
			public const int Empty3 = 2131230724;
			
			public const int end = 2131230903;
			
			public const int endDate = 2131230904;
			
			public const int end_padder = 2131230905;
			
			public const int enterAlways = 2131230906;
			
			public const int enterAlwaysCollapsed = 2131230907;
			
			public const int eulaWebView = 2131230908;
			
			public const int exitUntilCollapsed = 2131230909;
			
			public const int expand_activities_button = 2131230910;
			
			public const int expanded_menu = 2131230911;
			
			public const int fill = 2131230912;
			
			public const int fill_horizontal = 2131230913;
			
			public const int fill_vertical = 2131230914;
			
			public const int @fixed = 2131230915;
			
			public const int forever = 2131230916;
			
			public const int FrameLayoutAlertRiskLevelParent = 2131230726;
			
			public const int FrameLayoutFacebookLogin = 2131230727;
			
			public const int FrameLayoutIotDeviceTypeParent = 2131230728;
			
			public const int FrameLayoutOnOffStatusAlreriaDevice = 2131230729;
			
			public const int frCounter = 2131230917;
			
			public const int FUNCTION = 2131230725;
			
			public const int ghost_view = 2131230918;
			
			public const int glHeader = 2131230919;
			
			public const int google_wallet_classic = 2131230920;
			
			public const int google_wallet_grayscale = 2131230921;
			
			public const int google_wallet_monochrome = 2131230922;
			
			public const int grayscale = 2131230923;
			
			public const int holo_dark = 2131230924;
			
			public const int holo_light = 2131230925;
			
			public const int home = 2131230926;
			
			public const int homeAsUp = 2131230927;
			
			public const int hybrid = 2131230928;
			
			public const int icon = 2131230929;
			
			public const int icon_group = 2131230930;
			
			public const int icon_only = 2131230931;
			
			public const int ifRoom = 2131230932;
			
			public const int image = 2131230933;
			
			public const int imageView1 = 2131230934;
			
			public const int imageViewChangeWifiParameters = 2131230935;
			
			public const int imageViewCountAlerts = 2131230936;
			
			public const int imageViewDeviceIcon = 2131230937;
			
			public const int imageViewAlreRiaDeviceState = 2131230938;
			
			public const int imageViewILogDate = 2131230939;
			
			public const int imageViewLogCpuUsage = 2131230940;
			
			public const int imageViewLogFreeDisk = 2131230941;
			
			public const int imageViewLogFreeFlash = 2131230942;
			
			public const int imageViewLogFreeMemory = 2131230943;
			
			public const int imageViewLogId = 2131230944;
			
			public const int imageViewLogIpAddress = 2131230945;
			
			public const int imageViewLogMacAddress = 2131230946;
			
			public const int imageViewLogVersion = 2131230947;
			
			public const int imageViewLogWifi = 2131230948;
			
			public const int imageViewOptionalMacAdress = 2131230949;
			
			public const int imageViewPasswordIcon = 2131230950;
			
			public const int imageViewProfilePhoto = 2131230951;
			
			public const int imageViewStatusCircle = 2131230952;
			
			public const int imageViewUserIcon = 2131230953;
			
			public const int imageViewWifiSignalLevel = 2131230954;
			
			public const int imgAkita = 2131230955;
			
			public const int imgBrand = 2131230956;
			
			public const int imgCallSupport = 2131230957;
			
			public const int imgCamera = 2131230958;
			
			public const int imgDislike = 2131230959;
			
			public const int imgHexa = 2131230960;
			
			public const int imgID = 2131230961;
			
			public const int imgLan = 2131230962;
			
			public const int imgLearn = 2131230963;
			
			public const int imgLike = 2131230964;
			
			public const int imgProtectedStatus = 2131230965;
			
			public const int imgSpecAkita = 2131230966;
			
			public const int imgWifi = 2131230967;
			
			public const int info = 2131230968;
			
			public const int inline = 2131230969;
			
			public const int italic = 2131230970;
			
			public const int item_touch_helper_previous_elevation = 2131230971;
			
			public const int large = 2131230972;
			
			public const int largeLabel = 2131230973;
			
			public const int lblCritical = 2131230974;
			
			public const int left = 2131230975;
			
			public const int light = 2131230976;
			
			public const int Line1 = 2131230730;
			
			public const int line1 = 2131230977;
			
			public const int Line2 = 2131230731;
			
			public const int line3 = 2131230978;
			
			public const int Line3 = 2131230732;
			
			public const int Line4 = 2131230733;
			
			public const int Line5 = 2131230734;
			
			public const int linearLayout1 = 2131230979;
			
			public const int linearLayout2 = 2131230980;
			
			public const int linearLayout3 = 2131230981;
			
			public const int linearLayout4 = 2131230982;
			
			public const int linearLayoutAbout = 2131230983;
			
			public const int linearLayoutAlertsContainer = 2131230984;
			
			public const int linearLayoutBottomActions = 2131230985;
			
			public const int linearLayoutBottomContainer = 2131230986;
			
			public const int linearLayoutCenter = 2131230987;
			
			public const int linearLayoutCenterMiddle = 2131230988;
			
			public const int linearLayoutChangeProvider = 2131230989;
			
			public const int linearLayoutChangeUsername = 2131230990;
			
			public const int linearLayoutConfirmPassword = 2131230991;
			
			public const int linearLayoutAlreRiaDevicesContainer = 2131230992;
			
			public const int linearLayoutIotDevicesContainer = 2131230993;
			
			public const int linearLayoutItemCpuUsage = 2131230994;
			
			public const int linearLayoutItemDate = 2131230995;
			
			public const int linearLayoutItemFreeDisk = 2131230996;
			
			public const int linearLayoutItemFreeFlash = 2131230997;
			
			public const int linearLayoutItemFreeMemory = 2131230998;
			
			public const int linearLayoutItemId = 2131230999;
			
			public const int linearLayoutItemIpAddress = 2131231000;
			
			public const int linearLayoutItemMacAddress = 2131231001;
			
			public const int linearLayoutItemVersion = 2131231002;
			
			public const int linearLayoutItemWifi = 2131231003;
			
			public const int linearLayoutLastTimeOnline = 2131231004;
			
			public const int LinearLayoutLeft = 2131230736;
			
			public const int linearLayoutLogout = 2131231005;
			
			public const int linearLayoutNewPassword = 2131231006;
			
			public const int linearLayoutOldPassword = 2131231007;
			
			public const int LinearLayoutParent = 2131230737;
			
			public const int linearLayoutParent = 2131231008;
			
			public const int linearLayoutParentForTextIconStatus = 2131231009;
			
			public const int linearLayoutProfileItem = 2131231010;
			
			public const int linearLayoutProfileTop = 2131231011;
			
			public const int linearLayoutRight = 2131231012;
			
			public const int linearLayoutStatus = 2131231013;
			
			public const int linearLayoutStatusConnection = 2131231014;
			
			public const int linearLayoutTimeAndActivatedStatus = 2131231015;
			
			public const int linearLayoutTopRightContainer = 2131231016;
			
			public const int linearLayoutUserInfo = 2131231017;
			
			public const int linearLayoutWifiItem = 2131231018;
			
			public const int LineCenterInParent = 2131230735;
			
			public const int list = 2131231019;
			
			public const int List = 2131230738;
			
			public const int list2 = 2131231020;
			
			public const int list3 = 2131231021;
			
			public const int listMode = 2131231022;
			
			public const int list_item = 2131231023;
			
			public const int llAccount = 2131231024;
			
			public const int llActivity = 2131231025;
			
			public const int llButton = 2131231026;
			
			public const int llButton1 = 2131231027;
			
			public const int llButton2 = 2131231028;
			
			public const int llcheckWifi = 2131231039;
			
			public const int llConfirm = 2131231029;
			
			public const int llData = 2131231030;
			
			public const int llEmail = 2131231031;
			
			public const int llLoader = 2131231032;
			
			public const int llLocation = 2131231033;
			
			public const int llName = 2131231034;
			
			public const int llPassword = 2131231035;
			
			public const int llSubscription = 2131231036;
			
			public const int llSubscriptionFL = 2131231037;
			
			public const int llSubscriptionST = 2131231038;
			
			public const int loader = 2131231040;
			
			public const int logo_only = 2131231041;
			
			public const int masked = 2131231042;
			
			public const int match_parent = 2131231043;
			
			public const int media_actions = 2131231044;
			
			public const int menu1 = 2131231045;
			
			public const int menu2 = 2131231046;
			
			public const int message = 2131231047;
			
			public const int messenger_send_button = 2131231048;
			
			public const int META = 2131230739;
			
			public const int middle = 2131231049;
			
			public const int mini = 2131231050;
			
			public const int monochrome = 2131231051;
			
			public const int multiply = 2131231052;
			
			public const int MvvmCrossTagId = 2131230740;
			
			public const int MvxBindingTagUnique = 2131230741;
			
			public const int MvxListView = 2131230742;
			
			public const int MvxListViewRisks1 = 2131230743;
			
			public const int MvxListViewRisks2 = 2131230744;
			
			public const int MvxListViewRisks3 = 2131230745;
			
			public const int MvxListViewRisks4 = 2131230746;
			
			public const int navigation_header_container = 2131231053;
			
			public const int never = 2131231054;
			
			public const int never_display = 2131231055;
			
			public const int none = 2131231056;
			
			public const int normal = 2131231057;
			
			public const int Note = 2131230747;
			
			public const int Note1 = 2131230748;
			
			public const int Note2 = 2131230749;
			
			public const int Note3 = 2131230750;
			
			public const int notification_background = 2131231058;
			
			public const int notification_main_column = 2131231059;
			
			public const int notification_main_column_container = 2131231060;
			
			public const int open_graph = 2131231061;
			
			public const int page = 2131231062;
			
			public const int parallax = 2131231063;
			
			public const int parentPanel = 2131231064;
			
			public const int parent_matrix = 2131231065;
			
			public const int pin = 2131231066;
			
			public const int production = 2131231067;
			
			public const int progress_bar = 2131231068;
			
			public const int progress_circular = 2131231069;
			
			public const int progress_horizontal = 2131231070;
			
			public const int radio = 2131231071;
			
			public const int recyclerView = 2131231072;
			
			public const int relativeLayoutBottom = 2131231073;
			
			public const int RelativeLayoutConnectingView = 2131230751;
			
			public const int RelativeLayoutFacebookLogin = 2131230752;
			
			public const int RelativeLayoutHomeParent = 2131230753;
			
			public const int RelativeLayoutMenuNavigationButtons = 2131230754;
			
			public const int relativeLayoutMiddle = 2131231074;
			
			public const int RelativeLayoutParent = 2131230755;
			
			public const int RelativeLayoutParentSerialNumber = 2131230756;
			
			public const int relativeLayoutTop = 2131231075;
			
			public const int RelativeLayoutTopSerialNumber = 2131230757;
			
			public const int right = 2131231076;
			
			public const int right_icon = 2131231077;
			
			public const int right_side = 2131231078;
			
			public const int riskPb = 2131231079;
			
			public const int rlContent = 2131231080;
			
			public const int rlCurrent = 2131231081;
			
			public const int rlEul = 2131231082;
			
			public const int RlLogoImageView = 2131230758;
			
			public const int rlOld = 2131231083;
			
			public const int rlSubscription = 2131231084;
			
			public const int rlWaranty = 2131231085;
			
			public const int rlWebView = 2131231086;
			
			public const int sandbox = 2131231087;
			
			public const int satellite = 2131231088;
			
			public const int save_image_matrix = 2131231089;
			
			public const int save_non_transition_alpha = 2131231090;
			
			public const int save_scale_type = 2131231091;
			
			public const int screen = 2131231092;
			
			public const int scroll = 2131231093;
			
			public const int scrollable = 2131231098;
			
			public const int scrollIndicatorDown = 2131231094;
			
			public const int scrollIndicatorUp = 2131231095;
			
			public const int scrollView = 2131231096;
			
			public const int scrollView1 = 2131231097;
			
			public const int search_badge = 2131231099;
			
			public const int search_bar = 2131231100;
			
			public const int search_button = 2131231101;
			
			public const int search_close_btn = 2131231102;
			
			public const int search_edit_frame = 2131231103;
			
			public const int search_go_btn = 2131231104;
			
			public const int search_mag_icon = 2131231105;
			
			public const int search_plate = 2131231106;
			
			public const int search_src_text = 2131231107;
			
			public const int search_voice_btn = 2131231108;
			
			public const int selectionDetails = 2131231110;
			
			public const int select_dialog_listview = 2131231109;
			
			public const int serviceProvider = 2131231111;
			
			public const int SHIFT = 2131230759;
			
			public const int shortcut = 2131231112;
			
			public const int showCustom = 2131231113;
			
			public const int showHome = 2131231114;
			
			public const int showTitle = 2131231115;
			
			public const int slide = 2131231116;
			
			public const int small = 2131231117;
			
			public const int smallLabel = 2131231118;
			
			public const int snackbar_action = 2131231119;
			
			public const int snackbar_text = 2131231120;
			
			public const int snap = 2131231121;
			
			public const int spacer = 2131231122;
			
			public const int spinner = 2131231123;
			
			public const int SplashAlreRiaTextView = 2131230761;
			
			public const int SplashLogoImageView = 2131230762;
			
			public const int SplashServiceTextView = 2131230763;
			
			public const int SplashSmartHomeAsTextView = 2131230764;
			
			public const int split_action_bar = 2131231124;
			
			public const int src_atop = 2131231125;
			
			public const int src_in = 2131231126;
			
			public const int src_over = 2131231127;
			
			public const int standard = 2131231128;
			
			public const int star1 = 2131231129;
			
			public const int star10 = 2131231130;
			
			public const int star2 = 2131231131;
			
			public const int star3 = 2131231132;
			
			public const int star4 = 2131231133;
			
			public const int star5 = 2131231134;
			
			public const int star6 = 2131231135;
			
			public const int star7 = 2131231136;
			
			public const int star8 = 2131231137;
			
			public const int star9 = 2131231138;
			
			public const int start = 2131231139;
			
			public const int startDate = 2131231140;
			
			public const int status = 2131231141;
			
			public const int status_bar_latest_event_content = 2131231142;
			
			public const int strict_sandbox = 2131231143;
			
			public const int submenuarrow = 2131231144;
			
			public const int submit_area = 2131231145;
			
			public const int swEul = 2131231146;
			
			public const int swithNotificationSignup = 2131231147;
			
			public const int SYM = 2131230760;
			
			public const int tab1 = 2131231148;
			
			public const int tab2 = 2131231149;
			
			public const int tab3 = 2131231150;
			
			public const int tabhost = 2131231152;
			
			public const int tabMode = 2131231151;
			
			public const int tabs1 = 2131231153;
			
			public const int tag_transition_group = 2131231154;
			
			public const int tcLine1 = 2131231155;
			
			public const int terrain = 2131231156;
			
			public const int test = 2131231157;
			
			public const int text = 2131231158;
			
			public const int text2 = 2131231159;
			
			public const int textinput_counter = 2131231223;
			
			public const int textinput_error = 2131231224;
			
			public const int textSpacerNoButtons = 2131231160;
			
			public const int textSpacerNoTitle = 2131231161;
			
			public const int textView1 = 2131231162;
			
			public const int textView2 = 2131231163;
			
			public const int textViewAkita = 2131231164;
			
			public const int textViewAlertRiskLevelIcon = 2131231165;
			
			public const int textViewAlertRiskLevelText = 2131231166;
			
			public const int textViewAppVersion = 2131231167;
			
			public const int textViewAppVersion34411 = 2131231168;
			
			public const int textViewAppVersion3442 = 2131231169;
			
			public const int textViewConfirmPassword = 2131231170;
			
			public const int textViewDevice = 2131231171;
			
			public const int textViewDeviceNumber = 2131231172;
			
			public const int textViewEmail = 2131231173;
			
			public const int textViewEnableConnecting = 2131231174;
			
			public const int textViewAlreRiaDeviceConnecting = 2131231176;
			
			public const int textViewAlreRiaDeviceState = 2131231177;
			
			public const int textViewAlreRiaHome = 2131231175;
			
			public const int textViewIotDevicesCount = 2131231178;
			
			public const int textViewIotDevicesText = 2131231179;
			
			public const int textViewIotDevicesTextBelow = 2131231180;
			
			public const int textViewLastTime = 2131231181;
			
			public const int textViewLogCpuUsage = 2131231182;
			
			public const int textViewLogCpuUsageString = 2131231183;
			
			public const int textViewLogDate = 2131231184;
			
			public const int textViewLogDateString = 2131231185;
			
			public const int textViewLogFreeDisk = 2131231186;
			
			public const int textViewLogFreeDiskSrting = 2131231187;
			
			public const int textViewLogFreeFlash = 2131231188;
			
			public const int textViewLogFreeFlashString = 2131231189;
			
			public const int textViewLogFreeMemory = 2131231190;
			
			public const int textViewLogFreeMemoryString = 2131231191;
			
			public const int textViewLogId = 2131231192;
			
			public const int textViewLogIdString = 2131231193;
			
			public const int textViewLogIpAddress = 2131231194;
			
			public const int textViewLogIpAddressString = 2131231195;
			
			public const int textViewLogMacAddress = 2131231196;
			
			public const int textViewLogMacAddressString = 2131231197;
			
			public const int textViewLogs = 2131231202;
			
			public const int textViewLogVersion = 2131231198;
			
			public const int textViewLogVersionString = 2131231199;
			
			public const int textViewLogWifi = 2131231200;
			
			public const int textViewLogWifiString = 2131231201;
			
			public const int textViewMacAdress = 2131231203;
			
			public const int textViewMessage1 = 2131231204;
			
			public const int textViewMessage2 = 2131231205;
			
			public const int textViewMessage3 = 2131231206;
			
			public const int textViewMessage4 = 2131231207;
			
			public const int textViewMessageButton1 = 2131231208;
			
			public const int textViewMessageButton2 = 2131231209;
			
			public const int textViewMyAccountText = 2131231210;
			
			public const int textViewName = 2131231211;
			
			public const int textViewNewPassword = 2131231212;
			
			public const int textViewOldPassword = 2131231213;
			
			public const int textViewPassword = 2131231214;
			
			public const int textViewProtectedStatus = 2131231215;
			
			public const int textViewSerialNumberText = 2131231216;
			
			public const int textViewServiceText = 2131231217;
			
			public const int textViewTextUserName = 2131231218;
			
			public const int textViewTime = 2131231219;
			
			public const int textViewWasConnected = 2131231220;
			
			public const int textViewWifiMacAdress = 2131231221;
			
			public const int text_input_password_toggle = 2131231222;
			
			public const int time = 2131231225;
			
			public const int title = 2131231226;
			
			public const int titleDividerNoCustom = 2131231227;
			
			public const int title_template = 2131231228;
			
			public const int toolbar_actionbar = 2131231229;
			
			public const int top = 2131231230;
			
			public const int topPanel = 2131231231;
			
			public const int touch_outside = 2131231232;
			
			public const int transition_current_scene = 2131231233;
			
			public const int transition_layout_save = 2131231234;
			
			public const int transition_position = 2131231235;
			
			public const int transition_scene_layoutid_cache = 2131231236;
			
			public const int transition_transform = 2131231237;
			
			public const int tvAvtivity = 2131231238;
			
			public const int tvBenefit = 2131231240;
			
			public const int tvBrand = 2131231241;
			
			public const int tvBSSID = 2131231239;
			
			public const int tvConfirm = 2131231242;
			
			public const int tvDate = 2131231243;
			
			public const int tvEmail = 2131231244;
			
			public const int tvEmpyPassword = 2131231245;
			
			public const int tvEul = 2131231246;
			
			public const int tvEul2 = 2131231247;
			
			public const int tvID = 2131231248;
			
			public const int tvIp = 2131231249;
			
			public const int tvLearnPro = 2131231250;
			
			public const int tvLearnStandard = 2131231251;
			
			public const int tvLovation = 2131231252;
			
			public const int tvLoyalty = 2131231253;
			
			public const int tvMessage = 2131231254;
			
			public const int tvName = 2131231255;
			
			public const int tvPassword = 2131231256;
			
			public const int tvPoint = 2131231257;
			
			public const int tvQrcode = 2131231258;
			
			public const int tvReady = 2131231259;
			
			public const int tvSerialNumber = 2131231260;
			
			public const int tvState = 2131231261;
			
			public const int tvWifi = 2131231262;
			
			public const int txtAkita = 2131231263;
			
			public const int txtAlerts = 2131231264;
			
			public const int txtBenefit = 2131231265;
			
			public const int txtContentH = 2131231266;
			
			public const int txtContentW = 2131231267;
			
			public const int txtCritical = 2131231268;
			
			public const int txtCur = 2131231269;
			
			public const int txtDescription = 2131231270;
			
			public const int txtDeviceName = 2131231271;
			
			public const int txtEarn = 2131231272;
			
			public const int txtEmpty = 2131231273;
			
			public const int txtIP = 2131231274;
			
			public const int txtLan = 2131231276;
			
			public const int txtLanSignal = 2131231277;
			
			public const int txtLearn = 2131231278;
			
			public const int txtLoader = 2131231279;
			
			public const int txtLP = 2131231275;
			
			public const int txtName = 2131231280;
			
			public const int txtNum = 2131231281;
			
			public const int txtPrivacy = 2131231282;
			
			public const int txtPurchase = 2131231283;
			
			public const int txtTask = 2131231284;
			
			public const int txtTerms = 2131231285;
			
			public const int txtTest = 2131231286;
			
			public const int txtUse = 2131231287;
			
			public const int txtViewLogIdString = 2131231288;
			
			public const int txtWifi = 2131231289;
			
			public const int uniform = 2131231290;
			
			public const int unknown = 2131231291;
			
			public const int up = 2131231292;
			
			public const int useLogo = 2131231293;
			
			public const int videoView = 2131231294;
			
			public const int view_offset_helper = 2131231295;
			
			public const int visible = 2131231296;
			
			public const int webView = 2131231297;
			
			public const int wide = 2131231298;
			
			public const int withText = 2131231299;
			
			public const int wrap_content = 2131231300;
			
			public const int ActiveList = 2131231301;
			
			public const int ArchiveList = 2131231302;
			
			public const int EulIIReadAnAgreeLink = 2131231303;
			
			public const int EulLink = 2131231304;
			
			public const int EulaSwitch = 2131231305;
			
			public const int FAQ = 2131231306;
			
			public const int LanSetup = 2131231307;
			
			public const int LoginButton = 2131231308;
			
			public const int LoginEmailButton = 2131231309;
			
			public const int NewWifiValue = 2131231310;
			
			public const int NoData = 2131231311;
			
			public const int NoteOnPrivacy = 2131231312;
			
			public const int OldWifiValue = 2131231313;
			
			public const int SignUpButton = 2131231314;
			
			public const int SpendLoyalitylistView = 2131231315;
			
			public const int SpinnerImage = 2131231316;
			
			public const int Status = 2131231317;
			
			public const int TextConnectWiFi = 2131231318;
			
			public const int TextLink = 2131231319;
			
			public const int Trademark = 2131231320;
			
			public const int WifiSetup = 2131231321;
			
			public const int auditText = 2131231322;
			
			public const int bOpen = 2131231323;
			
			public const int backgroundTop = 2131231324;
			
			public const int bandwidth = 2131231325;
			
			public const int bandwidth_label = 2131231326;
			
			public const int barCode = 2131231327;
			
			public const int benefit = 2131231328;
			
			public const int bottomLayout = 2131231329;
			
			public const int btChangePassword = 2131231330;
			
			public const int btnArchive = 2131231331;
			
			public const int btnArchiveRisk = 2131231332;
			
			public const int btnOneTime = 2131231333;
			
			public const int btnSkip = 2131231334;
			
			public const int btnStandard = 2131231335;
			
			public const int checkBox = 2131231336;
			
			public const int currentPlanText = 2131231337;
			
			public const int currentPointText = 2131231338;
			
			public const int customtabhost = 2131231339;
			
			public const int data_text_2 = 2131231340;
			
			public const int debugView = 2131231341;
			
			public const int description_text = 2131231342;
			
			public const int done_button = 2131231343;
			
			public const int earnPointsButton = 2131231344;
			
			public const int editTextUsername = 2131231345;
			
			public const int edittextEmail = 2131231346;
			
			public const int edittextPassword = 2131231347;
			
			public const int etAkitaNumber = 2131231348;
			
			public const int etAkitaPassword = 2131231349;
			
			public const int etAkitaPassword2 = 2131231350;
			
			public const int etEmail = 2131231351;
			
			public const int eulAgreeswitch = 2131231352;
			
			public const int fbViewButton = 2131231353;
			
			public const int first_list = 2131231354;
			
			public const int gexaView = 2131231355;
			
			public const int horizontal_recycler_view = 2131231356;
			
			public const int iconCountryFlag = 2131231357;
			
			public const int imageView = 2131231358;
			
			public const int imageView10 = 2131231359;
			
			public const int imageView11 = 2131231360;
			
			public const int imageView12 = 2131231361;
			
			public const int imageView38 = 2131231362;
			
			public const int imageView4 = 2131231363;
			
			public const int imageView5 = 2131231364;
			
			public const int imageView6 = 2131231365;
			
			public const int imageView7 = 2131231366;
			
			public const int imageView8 = 2131231367;
			
			public const int imageView9 = 2131231368;
			
			public const int imgProfile = 2131231369;
			
			public const int imvRefresh = 2131231370;
			
			public const int ivBack = 2131231371;
			
			public const int linearAccount = 2131231372;
			
			public const int list_empty = 2131231373;
			
			public const int loginWithEmail = 2131231374;
			
			public const int logo = 2131231375;
			
			public const int main_toolbar = 2131231376;
			
			public const int nextButton = 2131231377;
			
			public const int noDevices = 2131231378;
			
			public const int outsideView = 2131231379;
			
			public const int points_for_redeem = 2131231380;
			
			public const int popup_menu_name_your_iot = 2131231381;
			
			public const int popup_menu_rename = 2131231382;
			
			public const int pushNotifSwitch = 2131231383;
			
			public const int redeemButton = 2131231384;
			
			public const int refresh_btn = 2131231385;
			
			public const int refresh_icon = 2131231386;
			
			public const int rescan_icon = 2131231387;
			
			public const int resetPasswordRL = 2131231388;
			
			public const int second_list = 2131231389;
			
			public const int service_list = 2131231390;
			
			public const int skipStepButton = 2131231391;
			
			public const int spinnerReceiver = 2131231392;
			
			public const int tabArchived = 2131231393;
			
			public const int tabBandwith = 2131231394;
			
			public const int tabLayout = 2131231395;
			
			public const int tabSecured = 2131231396;
			
			public const int task_text = 2131231397;
			
			public const int termsLayout = 2131231398;
			
			public const int textOneTimeBay = 2131231399;
			
			public const int textView13 = 2131231400;
			
			public const int textView23 = 2131231401;
			
			public const int third_list = 2131231402;
			
			public const int titile_text = 2131231403;
			
			public const int titleText = 2131231404;
			
			public const int toolBart = 2131231405;
			
			public const int toolbar = 2131231406;
			
			public const int toolbarTitle = 2131231407;
			
			public const int toolbar_title = 2131231408;
			
			public const int tvPoints = 2131231409;
			
			public const int tv_risks_empty_active = 2131231410;
			
			public const int tv_risks_empty_archive = 2131231411;
			
			public const int tv_risks_empty_ignored = 2131231412;
			
			public const int tv_title = 2131231413;
			
			public const int txtMessage = 2131231414;
			
			public const int txtNoRiskView = 2131231415;
			
			public const int txtWizardText = 2131231416;
			
			public const int webView1 = 2131231417;
			
			public const int wellcomeTitle = 2131231418;
			
			public const int btnMyAlerts = 2131231500;
			
			public const int btnMyDevices = 2131231501;
			
			public const int btnIotDevices = 2131231502;
			
			public const int btnProfile = 2131231503;
			
			public const int btnLoyalty = 2131231504;
			
			public const int btnAkitaStatus = 2131231505;
			
			public const int btnCallProvider = 2131231506;
			
			public const int btnSubscription = 2131231507;
			
			public const int btnActivateDevice = 2131231508;
			
			public const int btnManual = 2131231600;
			
			public const int txtHigh = 2131231750;
			
			public const int txtMedium = 2131231751;
			
			public const int edLink = 2131231700;
			
			public const int imgFile = 2131231701;
			
			public const int tvFile = 2131231702;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public class Integer
		{
			
			public const int abc_config_activityDefaultDur = 2131296256;
			
			public const int abc_config_activityShortDur = 2131296257;
			
			public const int app_bar_elevation_anim_duration = 2131296258;
			
			public const int bottom_sheet_slide_duration = 2131296259;
			
			public const int cancel_button_image_alpha = 2131296260;
			
			public const int config_tooltipAnimTime = 2131296261;
			
			public const int design_snackbar_text_max_lines = 2131296262;
			
			public const int google_play_services_version = 2131296263;
			
			public const int hide_password_duration = 2131296264;
			
			public const int show_password_duration = 2131296265;
			
			public const int status_bar_notification_info_maxnum = 2131296266;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
	}
}
#pragma warning restore 1591
