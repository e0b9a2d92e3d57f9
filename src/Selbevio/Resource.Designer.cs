#pragma warning disable 1591

namespace Selbevio {
	
	
	/// <summary>
	///  Selbevio.Resource
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		/// <summary>
		///  Selbevio.Resource+Animation
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Animation {
			
			/// <summary>
			///  AAPT resource value: 0x7f04000a
			/// </summary>
			public const int abc_slide_in_bottom = 2130968586;
			
			/// <summary>
			///  AAPT resource value: 0x7f04000b
			/// </summary>
			public const int abc_slide_out_bottom = 2130968587;
			
			/// <summary>
			///  AAPT resource value: 0x7f040000
			/// </summary>
			public const int activity_slide_down = 2130968576;
			
			/// <summary>
			///  AAPT resource value: 0x7f040001
			/// </summary>
			public const int activity_slide_up = 2130968577;
			
			/// <summary>
			///  AAPT resource value: 0x7f040002
			/// </summary>
			public const int noop = 2130968578;
			
			/// <summary>
			///  AAPT resource value: 0x7f04000c
			/// </summary>
			public const int progress_rotate = 2130968588;
			
			/// <summary>
			///  AAPT resource value: 0x7f04000d
			/// </summary>
			public const int push_down_out = 2130968589;
			
			/// <summary>
			///  AAPT resource value: 0x7f040003
			/// </summary>
			public const int rotate_center_infinite = 2130968579;
			
			/// <summary>
			///  AAPT resource value: 0x7f040004
			/// </summary>
			public const int slide_in_left = 2130968580;
			
			/// <summary>
			///  AAPT resource value: 0x7f040005
			/// </summary>
			public const int slide_in_right = 2130968581;
			
			/// <summary>
			///  AAPT resource value: 0x7f040006
			/// </summary>
			public const int slide_in_up = 2130968582;
			
			/// <summary>
			///  AAPT resource value: 0x7f040007
			/// </summary>
			public const int slide_out_down = 2130968583;
			
			/// <summary>
			///  AAPT resource value: 0x7f040008
			/// </summary>
			public const int slide_out_left = 2130968584;
			
			/// <summary>
			///  AAPT resource value: 0x7f040009
			/// </summary>
			public const int slide_out_right = 2130968585;
			
			private Animation() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Attribute
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Attribute {
			
			private Attribute() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Color
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Color {
			
			/// <summary>
			///  AAPT resource value: 0x7f06000b
			/// </summary>
			public const int activity_background = 2131099659;
			
			/// <summary>
			///  AAPT resource value: 0x7f060003
			/// </summary>
			public const int disabled_text = 2131099651;
			
			/// <summary>
			///  AAPT resource value: 0x7f060005
			/// </summary>
			public const int empty_primary_color = 2131099653;
			
			/// <summary>
			///  AAPT resource value: 0x7f060006
			/// </summary>
			public const int empty_secondary_color = 2131099654;
			
			/// <summary>
			///  AAPT resource value: 0x7f060013
			/// </summary>
			public const int explicit_list_enable_color = 2131099667;
			
			/// <summary>
			///  AAPT resource value: 0x7f060000
			/// </summary>
			public const int focused = 2131099648;
			
			/// <summary>
			///  AAPT resource value: 0x7f060018
			/// </summary>
			public const int focused_text = 2131099672;
			
			/// <summary>
			///  AAPT resource value: 0x7f060012
			/// </summary>
			public const int grey_button_text_disabled = 2131099666;
			
			/// <summary>
			///  AAPT resource value: 0x7f060011
			/// </summary>
			public const int grey_button_text_enabled = 2131099665;
			
			/// <summary>
			///  AAPT resource value: 0x7f060004
			/// </summary>
			public const int hint_text = 2131099652;
			
			/// <summary>
			///  AAPT resource value: 0x7f06000c
			/// </summary>
			public const int intro_dark_background = 2131099660;
			
			/// <summary>
			///  AAPT resource value: 0x7f06000e
			/// </summary>
			public const int intro_text_dark = 2131099662;
			
			/// <summary>
			///  AAPT resource value: 0x7f06000f
			/// </summary>
			public const int intro_text_light = 2131099663;
			
			/// <summary>
			///  AAPT resource value: 0x7f060019
			/// </summary>
			public const int list_background = 2131099673;
			
			/// <summary>
			///  AAPT resource value: 0x7f06000a
			/// </summary>
			public const int oi_background = 2131099658;
			
			/// <summary>
			///  AAPT resource value: 0x7f060014
			/// </summary>
			public const int player_primary_list_enable_color = 2131099668;
			
			/// <summary>
			///  AAPT resource value: 0x7f060015
			/// </summary>
			public const int primary_list_enable_color = 2131099669;
			
			/// <summary>
			///  AAPT resource value: 0x7f060009
			/// </summary>
			public const int selbevio_background = 2131099657;
			
			/// <summary>
			///  AAPT resource value: 0x7f060016
			/// </summary>
			public const int secondary_list_enable_color = 2131099670;
			
			/// <summary>
			///  AAPT resource value: 0x7f060001
			/// </summary>
			public const int selected = 2131099649;
			
			/// <summary>
			///  AAPT resource value: 0x7f060010
			/// </summary>
			public const int signin_progress_text = 2131099664;
			
			/// <summary>
			///  AAPT resource value: 0x7f06000d
			/// </summary>
			public const int signup_table_background = 2131099661;
			
			/// <summary>
			///  AAPT resource value: 0x7f060017
			/// </summary>
			public const int tertiary_list_enable_color = 2131099671;
			
			/// <summary>
			///  AAPT resource value: 0x7f06001a
			/// </summary>
			public const int text = 2131099674;
			
			/// <summary>
			///  AAPT resource value: 0x7f060002
			/// </summary>
			public const int transparent = 2131099650;
			
			/// <summary>
			///  AAPT resource value: 0x7f060007
			/// </summary>
			public const int user_text_focused = 2131099655;
			
			/// <summary>
			///  AAPT resource value: 0x7f060008
			/// </summary>
			public const int user_text_unfocused = 2131099656;
			
			private Color() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Dimension
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Dimension {
			
			/// <summary>
			///  AAPT resource value: 0x7f07000b
			/// </summary>
			public const int abc_action_bar_default_padding = 2131165195;
			
			/// <summary>
			///  AAPT resource value: 0x7f070002
			/// </summary>
			public const int context_menu_header_icon = 2131165186;
			
			/// <summary>
			///  AAPT resource value: 0x7f070003
			/// </summary>
			public const int list_item_icon = 2131165187;
			
			/// <summary>
			///  AAPT resource value: 0x7f07000a
			/// </summary>
			public const int nav_bar_text_button_padding = 2131165194;
			
			/// <summary>
			///  AAPT resource value: 0x7f070008
			/// </summary>
			public const int player_controls_padding = 2131165192;
			
			/// <summary>
			///  AAPT resource value: 0x7f070006
			/// </summary>
			public const int player_details_text_size = 2131165190;
			
			/// <summary>
			///  AAPT resource value: 0x7f070007
			/// </summary>
			public const int player_seek_padding = 2131165191;
			
			/// <summary>
			///  AAPT resource value: 0x7f070009
			/// </summary>
			public const int player_skip_margin = 2131165193;
			
			/// <summary>
			///  AAPT resource value: 0x7f070001
			/// </summary>
			public const int player_widget_album_art = 2131165185;
			
			/// <summary>
			///  AAPT resource value: 0x7f07000c
			/// </summary>
			public const int player_widget_artwork_size = 2131165196;
			
			/// <summary>
			///  AAPT resource value: 0x7f070000
			/// </summary>
			public const int player_widget_margin = 2131165184;
			
			/// <summary>
			///  AAPT resource value: 0x7f070005
			/// </summary>
			public const int springboard_marginBottom = 2131165189;
			
			/// <summary>
			///  AAPT resource value: 0x7f070004
			/// </summary>
			public const int springboard_marginTop = 2131165188;
			
			private Dimension() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Drawable
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Drawable {
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a2
			/// </summary>
			public const int action_bar_background = 2130837666;
			
			/// <summary>
			///  AAPT resource value: 0x7f020000
			/// </summary>
			public const int action_button_check = 2130837504;
			
			/// <summary>
			///  AAPT resource value: 0x7f020001
			/// </summary>
			public const int action_button_plus = 2130837505;
			
			/// <summary>
			///  AAPT resource value: 0x7f020002
			/// </summary>
			public const int action_button_synced = 2130837506;
			
			/// <summary>
			///  AAPT resource value: 0x7f020003
			/// </summary>
			public const int action_button_syncing = 2130837507;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a3
			/// </summary>
			public const int actionbar_background = 2130837667;
			
			/// <summary>
			///  AAPT resource value: 0x7f020004
			/// </summary>
			public const int album_shadow = 2130837508;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a4
			/// </summary>
			public const int astromech = 2130837668;
			
			/// <summary>
			///  AAPT resource value: 0x7f020005
			/// </summary>
			public const int avatar_shadow = 2130837509;
			
			/// <summary>
			///  AAPT resource value: 0x7f020006
			/// </summary>
			public const int blue_button = 2130837510;
			
			/// <summary>
			///  AAPT resource value: 0x7f020007
			/// </summary>
			public const int borderless_nav_bar_button = 2130837511;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a5
			/// </summary>
			public const int btn_action_added_selector = 2130837669;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a6
			/// </summary>
			public const int btn_action_subscribed_selector = 2130837670;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a7
			/// </summary>
			public const int btn_action_unadded_selector = 2130837671;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a8
			/// </summary>
			public const int btn_action_unavailable_selector = 2130837672;
			
			/// <summary>
			///  AAPT resource value: 0x7f020008
			/// </summary>
			public const int capsule_button_blue = 2130837512;
			
			/// <summary>
			///  AAPT resource value: 0x7f020009
			/// </summary>
			public const int capsule_button_blue_disabled = 2130837513;
			
			/// <summary>
			///  AAPT resource value: 0x7f02000a
			/// </summary>
			public const int capsule_button_blue_focused = 2130837514;
			
			/// <summary>
			///  AAPT resource value: 0x7f02000b
			/// </summary>
			public const int capsule_button_blue_pressed = 2130837515;
			
			/// <summary>
			///  AAPT resource value: 0x7f02000c
			/// </summary>
			public const int capsule_button_grey = 2130837516;
			
			/// <summary>
			///  AAPT resource value: 0x7f02000d
			/// </summary>
			public const int capsule_button_grey_disabled = 2130837517;
			
			/// <summary>
			///  AAPT resource value: 0x7f02000e
			/// </summary>
			public const int capsule_button_grey_focused = 2130837518;
			
			/// <summary>
			///  AAPT resource value: 0x7f02000f
			/// </summary>
			public const int capsule_button_grey_pressed = 2130837519;
			
			/// <summary>
			///  AAPT resource value: 0x7f020010
			/// </summary>
			public const int capsule_button_orange = 2130837520;
			
			/// <summary>
			///  AAPT resource value: 0x7f020011
			/// </summary>
			public const int capsule_button_orange_disabled = 2130837521;
			
			/// <summary>
			///  AAPT resource value: 0x7f020012
			/// </summary>
			public const int capsule_button_orange_focused = 2130837522;
			
			/// <summary>
			///  AAPT resource value: 0x7f020013
			/// </summary>
			public const int capsule_button_orange_pressed = 2130837523;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a9
			/// </summary>
			public const int collection_off = 2130837673;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200aa
			/// </summary>
			public const int collection_on = 2130837674;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200ab
			/// </summary>
			public const int downloaded = 2130837675;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200ac
			/// </summary>
			public const int friends_activity_off = 2130837676;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200ad
			/// </summary>
			public const int friends_activity_on = 2130837677;
			
			/// <summary>
			///  AAPT resource value: 0x7f020014
			/// </summary>
			public const int grey_button = 2130837524;
			
			/// <summary>
			///  AAPT resource value: 0x7f020015
			/// </summary>
			public const int grey_button_text = 2130837525;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200ae
			/// </summary>
			public const int header_button_blue = 2130837678;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200af
			/// </summary>
			public const int header_button_gray = 2130837679;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b0
			/// </summary>
			public const int header_button_security = 2130837680;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b1
			/// </summary>
			public const int header_button_white = 2130837681;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b2
			/// </summary>
			public const int header_radio_button = 2130837682;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b3
			/// </summary>
			public const int heavy_off = 2130837683;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b4
			/// </summary>
			public const int heavy_on = 2130837684;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b5
			/// </summary>
			public const int history_off = 2130837685;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b6
			/// </summary>
			public const int history_on = 2130837686;
			
			/// <summary>
			///  AAPT resource value: 0x7f020016
			/// </summary>
			public const int home_activity_offline = 2130837526;
			
			/// <summary>
			///  AAPT resource value: 0x7f020017
			/// </summary>
			public const int home_activity_online = 2130837527;
			
			/// <summary>
			///  AAPT resource value: 0x7f020018
			/// </summary>
			public const int home_button_focused = 2130837528;
			
			/// <summary>
			///  AAPT resource value: 0x7f020019
			/// </summary>
			public const int home_button_pressed = 2130837529;
			
			/// <summary>
			///  AAPT resource value: 0x7f02001a
			/// </summary>
			public const int home_collection_offline = 2130837530;
			
			/// <summary>
			///  AAPT resource value: 0x7f02001b
			/// </summary>
			public const int home_collection_online = 2130837531;
			
			/// <summary>
			///  AAPT resource value: 0x7f02001c
			/// </summary>
			public const int home_heavy_rotation_offline = 2130837532;
			
			/// <summary>
			///  AAPT resource value: 0x7f02001d
			/// </summary>
			public const int home_heavy_rotation_online = 2130837533;
			
			/// <summary>
			///  AAPT resource value: 0x7f02001e
			/// </summary>
			public const int home_history_offline = 2130837534;
			
			/// <summary>
			///  AAPT resource value: 0x7f02001f
			/// </summary>
			public const int home_history_online = 2130837535;
			
			/// <summary>
			///  AAPT resource value: 0x7f020020
			/// </summary>
			public const int home_new_releases_offline = 2130837536;
			
			/// <summary>
			///  AAPT resource value: 0x7f020021
			/// </summary>
			public const int home_new_releases_online = 2130837537;
			
			/// <summary>
			///  AAPT resource value: 0x7f020022
			/// </summary>
			public const int home_playlists_offline = 2130837538;
			
			/// <summary>
			///  AAPT resource value: 0x7f020023
			/// </summary>
			public const int home_playlists_online = 2130837539;
			
			/// <summary>
			///  AAPT resource value: 0x7f020024
			/// </summary>
			public const int home_queue_offline = 2130837540;
			
			/// <summary>
			///  AAPT resource value: 0x7f020025
			/// </summary>
			public const int home_queue_online = 2130837541;
			
			/// <summary>
			///  AAPT resource value: 0x7f020026
			/// </summary>
			public const int home_recommended_offline = 2130837542;
			
			/// <summary>
			///  AAPT resource value: 0x7f020027
			/// </summary>
			public const int home_recommended_online = 2130837543;
			
			/// <summary>
			///  AAPT resource value: 0x7f020028
			/// </summary>
			public const int home_top_charts_offline = 2130837544;
			
			/// <summary>
			///  AAPT resource value: 0x7f020029
			/// </summary>
			public const int home_top_charts_online = 2130837545;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b7
			/// </summary>
			public const int ic_media_pause = 2130837687;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b8
			/// </summary>
			public const int ic_media_play = 2130837688;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200b9
			/// </summary>
			public const int ic_repeat_all_light = 2130837689;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200ba
			/// </summary>
			public const int ic_repeat_off_light = 2130837690;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200bb
			/// </summary>
			public const int ic_repeat_track_light = 2130837691;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200bc
			/// </summary>
			public const int ic_shuffle_off_light = 2130837692;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200bd
			/// </summary>
			public const int ic_shuffle_on_light = 2130837693;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200be
			/// </summary>
			public const int icon_refresh = 2130837694;
			
			/// <summary>
			///  AAPT resource value: 0x7f02002a
			/// </summary>
			public const int intro_icon_1 = 2130837546;
			
			/// <summary>
			///  AAPT resource value: 0x7f02002b
			/// </summary>
			public const int intro_icon_2 = 2130837547;
			
			/// <summary>
			///  AAPT resource value: 0x7f02002c
			/// </summary>
			public const int intro_icon_3 = 2130837548;
			
			/// <summary>
			///  AAPT resource value: 0x7f02002d
			/// </summary>
			public const int intro_oi_selbevio = 2130837549;
			
			/// <summary>
			///  AAPT resource value: 0x7f02002e
			/// </summary>
			public const int intro_phone = 2130837550;
			
			/// <summary>
			///  AAPT resource value: 0x7f02002f
			/// </summary>
			public const int intro_selbevio = 2130837551;
			
			/// <summary>
			///  AAPT resource value: 0x7f020030
			/// </summary>
			public const int intro_table = 2130837552;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200bf
			/// </summary>
			public const int list_item_background = 2130837695;
			
			/// <summary>
			///  AAPT resource value: 0x7f020031
			/// </summary>
			public const int list_selector = 2130837553;
			
			/// <summary>
			///  AAPT resource value: 0x7f020032
			/// </summary>
			public const int list_selector_background_focus = 2130837554;
			
			/// <summary>
			///  AAPT resource value: 0x7f020033
			/// </summary>
			public const int list_selector_background_pressed = 2130837555;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c0
			/// </summary>
			public const int logo = 2130837696;
			
			/// <summary>
			///  AAPT resource value: 0x7f020034
			/// </summary>
			public const int menu_home = 2130837556;
			
			/// <summary>
			///  AAPT resource value: 0x7f020035
			/// </summary>
			public const int menu_reload = 2130837557;
			
			/// <summary>
			///  AAPT resource value: 0x7f020036
			/// </summary>
			public const int menu_search = 2130837558;
			
			/// <summary>
			///  AAPT resource value: 0x7f020037
			/// </summary>
			public const int menu_settings = 2130837559;
			
			/// <summary>
			///  AAPT resource value: 0x7f020038
			/// </summary>
			public const int menu_station = 2130837560;
			
			/// <summary>
			///  AAPT resource value: 0x7f020039
			/// </summary>
			public const int menu_sync = 2130837561;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c1
			/// </summary>
			public const int missing_album = 2130837697;
			
			/// <summary>
			///  AAPT resource value: 0x7f02003a
			/// </summary>
			public const int nav_bar_bg_offline = 2130837562;
			
			/// <summary>
			///  AAPT resource value: 0x7f02003b
			/// </summary>
			public const int nav_bar_button_solid = 2130837563;
			
			/// <summary>
			///  AAPT resource value: 0x7f02003c
			/// </summary>
			public const int nav_bar_button_solid_disabled = 2130837564;
			
			/// <summary>
			///  AAPT resource value: 0x7f02003d
			/// </summary>
			public const int nav_bar_button_solid_focused = 2130837565;
			
			/// <summary>
			///  AAPT resource value: 0x7f02003e
			/// </summary>
			public const int nav_bar_button_solid_pressed = 2130837566;
			
			/// <summary>
			///  AAPT resource value: 0x7f02003f
			/// </summary>
			public const int nav_bar_button_translucent = 2130837567;
			
			/// <summary>
			///  AAPT resource value: 0x7f020040
			/// </summary>
			public const int nav_bar_button_translucent_disabled = 2130837568;
			
			/// <summary>
			///  AAPT resource value: 0x7f020041
			/// </summary>
			public const int nav_bar_button_translucent_focused = 2130837569;
			
			/// <summary>
			///  AAPT resource value: 0x7f020042
			/// </summary>
			public const int nav_bar_button_translucent_pressed = 2130837570;
			
			/// <summary>
			///  AAPT resource value: 0x7f020043
			/// </summary>
			public const int nav_bar_reload_button = 2130837571;
			
			/// <summary>
			///  AAPT resource value: 0x7f020044
			/// </summary>
			public const int nav_bar_search_button = 2130837572;
			
			/// <summary>
			///  AAPT resource value: 0x7f020045
			/// </summary>
			public const int nav_bar_search_offline_button = 2130837573;
			
			/// <summary>
			///  AAPT resource value: 0x7f020046
			/// </summary>
			public const int nav_bar_station_button = 2130837574;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c2
			/// </summary>
			public const int new_off = 2130837698;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c3
			/// </summary>
			public const int new_on = 2130837699;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c4
			/// </summary>
			public const int notification_intro_artwork_image = 2130837700;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c5
			/// </summary>
			public const int notification_sync_icon = 2130837701;
			
			/// <summary>
			///  AAPT resource value: 0x7f020047
			/// </summary>
			public const int now_playing_icon = 2130837575;
			
			/// <summary>
			///  AAPT resource value: 0x7f020048
			/// </summary>
			public const int options_button = 2130837576;
			
			/// <summary>
			///  AAPT resource value: 0x7f020049
			/// </summary>
			public const int options_button_default = 2130837577;
			
			/// <summary>
			///  AAPT resource value: 0x7f02004a
			/// </summary>
			public const int options_button_focused = 2130837578;
			
			/// <summary>
			///  AAPT resource value: 0x7f02004b
			/// </summary>
			public const int options_button_pressed = 2130837579;
			
			/// <summary>
			///  AAPT resource value: 0x7f02004c
			/// </summary>
			public const int orange_button = 2130837580;
			
			/// <summary>
			///  AAPT resource value: 0x7f02004d
			/// </summary>
			public const int placeholder = 2130837581;
			
			/// <summary>
			///  AAPT resource value: 0x7f02004e
			/// </summary>
			public const int player_bar_bg = 2130837582;
			
			/// <summary>
			///  AAPT resource value: 0x7f02004f
			/// </summary>
			public const int player_collapse_button = 2130837583;
			
			/// <summary>
			///  AAPT resource value: 0x7f020050
			/// </summary>
			public const int player_expand_button = 2130837584;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c6
			/// </summary>
			public const int player_list_item_background = 2130837702;
			
			/// <summary>
			///  AAPT resource value: 0x7f020051
			/// </summary>
			public const int player_list_selector = 2130837585;
			
			/// <summary>
			///  AAPT resource value: 0x7f020052
			/// </summary>
			public const int player_list_selector_background_focus = 2130837586;
			
			/// <summary>
			///  AAPT resource value: 0x7f020053
			/// </summary>
			public const int player_list_selector_background_pressed = 2130837587;
			
			/// <summary>
			///  AAPT resource value: 0x7f020054
			/// </summary>
			public const int player_next = 2130837588;
			
			/// <summary>
			///  AAPT resource value: 0x7f020055
			/// </summary>
			public const int player_next_button = 2130837589;
			
			/// <summary>
			///  AAPT resource value: 0x7f020056
			/// </summary>
			public const int player_next_button_disabled = 2130837590;
			
			/// <summary>
			///  AAPT resource value: 0x7f020057
			/// </summary>
			public const int player_next_button_focused = 2130837591;
			
			/// <summary>
			///  AAPT resource value: 0x7f020058
			/// </summary>
			public const int player_next_button_pressed = 2130837592;
			
			/// <summary>
			///  AAPT resource value: 0x7f020059
			/// </summary>
			public const int player_pause = 2130837593;
			
			/// <summary>
			///  AAPT resource value: 0x7f02005a
			/// </summary>
			public const int player_pause_button = 2130837594;
			
			/// <summary>
			///  AAPT resource value: 0x7f02005b
			/// </summary>
			public const int player_pause_button_disabled = 2130837595;
			
			/// <summary>
			///  AAPT resource value: 0x7f02005c
			/// </summary>
			public const int player_pause_button_focused = 2130837596;
			
			/// <summary>
			///  AAPT resource value: 0x7f02005d
			/// </summary>
			public const int player_pause_button_pressed = 2130837597;
			
			/// <summary>
			///  AAPT resource value: 0x7f02005e
			/// </summary>
			public const int player_play = 2130837598;
			
			/// <summary>
			///  AAPT resource value: 0x7f02005f
			/// </summary>
			public const int player_play_button = 2130837599;
			
			/// <summary>
			///  AAPT resource value: 0x7f020060
			/// </summary>
			public const int player_play_button_disabled = 2130837600;
			
			/// <summary>
			///  AAPT resource value: 0x7f020061
			/// </summary>
			public const int player_play_button_focused = 2130837601;
			
			/// <summary>
			///  AAPT resource value: 0x7f020062
			/// </summary>
			public const int player_play_button_pressed = 2130837602;
			
			/// <summary>
			///  AAPT resource value: 0x7f020063
			/// </summary>
			public const int player_prev = 2130837603;
			
			/// <summary>
			///  AAPT resource value: 0x7f020064
			/// </summary>
			public const int player_prev_button = 2130837604;
			
			/// <summary>
			///  AAPT resource value: 0x7f020065
			/// </summary>
			public const int player_prev_button_disabled = 2130837605;
			
			/// <summary>
			///  AAPT resource value: 0x7f020066
			/// </summary>
			public const int player_prev_button_focused = 2130837606;
			
			/// <summary>
			///  AAPT resource value: 0x7f020067
			/// </summary>
			public const int player_prev_button_pressed = 2130837607;
			
			/// <summary>
			///  AAPT resource value: 0x7f020068
			/// </summary>
			public const int player_progress_filled = 2130837608;
			
			/// <summary>
			///  AAPT resource value: 0x7f020069
			/// </summary>
			public const int player_progress_secondary_filled = 2130837609;
			
			/// <summary>
			///  AAPT resource value: 0x7f02006a
			/// </summary>
			public const int player_progress_thumb = 2130837610;
			
			/// <summary>
			///  AAPT resource value: 0x7f02006b
			/// </summary>
			public const int player_progress_unfilled = 2130837611;
			
			/// <summary>
			///  AAPT resource value: 0x7f02006c
			/// </summary>
			public const int player_repeat_all = 2130837612;
			
			/// <summary>
			///  AAPT resource value: 0x7f02006d
			/// </summary>
			public const int player_repeat_off = 2130837613;
			
			/// <summary>
			///  AAPT resource value: 0x7f02006e
			/// </summary>
			public const int player_repeat_one = 2130837614;
			
			/// <summary>
			///  AAPT resource value: 0x7f02006f
			/// </summary>
			public const int player_shuffle_off = 2130837615;
			
			/// <summary>
			///  AAPT resource value: 0x7f020070
			/// </summary>
			public const int player_shuffle_on = 2130837616;
			
			/// <summary>
			///  AAPT resource value: 0x7f020071
			/// </summary>
			public const int player_tracklist_button = 2130837617;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c7
			/// </summary>
			public const int player_widget_button_pause = 2130837703;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c8
			/// </summary>
			public const int player_widget_button_play = 2130837704;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200c9
			/// </summary>
			public const int playlists_off = 2130837705;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200ca
			/// </summary>
			public const int playlists_on = 2130837706;
			
			/// <summary>
			///  AAPT resource value: 0x7f020072
			/// </summary>
			public const int progress_medium_white = 2130837618;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200cb
			/// </summary>
			public const int queue_off = 2130837707;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200cc
			/// </summary>
			public const int queue_on = 2130837708;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200cd
			/// </summary>
			public const int recommended_off = 2130837709;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200ce
			/// </summary>
			public const int recommended_on = 2130837710;
			
			/// <summary>
			///  AAPT resource value: 0x7f020073
			/// </summary>
			public const int reload_nav_bar_button = 2130837619;
			
			/// <summary>
			///  AAPT resource value: 0x7f020074
			/// </summary>
			public const int reload_nav_bar_button_focused = 2130837620;
			
			/// <summary>
			///  AAPT resource value: 0x7f020075
			/// </summary>
			public const int reload_nav_bar_button_pressed = 2130837621;
			
			/// <summary>
			///  AAPT resource value: 0x7f020076
			/// </summary>
			public const int rounded_corners_border = 2130837622;
			
			/// <summary>
			///  AAPT resource value: 0x7f020077
			/// </summary>
			public const int scope_select_arrow = 2130837623;
			
			/// <summary>
			///  AAPT resource value: 0x7f020078
			/// </summary>
			public const int search_input_icon = 2130837624;
			
			/// <summary>
			///  AAPT resource value: 0x7f020079
			/// </summary>
			public const int search_nav_bar_button = 2130837625;
			
			/// <summary>
			///  AAPT resource value: 0x7f02007a
			/// </summary>
			public const int search_nav_bar_button_focused = 2130837626;
			
			/// <summary>
			///  AAPT resource value: 0x7f02007b
			/// </summary>
			public const int search_nav_bar_button_pressed = 2130837627;
			
			/// <summary>
			///  AAPT resource value: 0x7f02007c
			/// </summary>
			public const int seekbar_progress = 2130837628;
			
			/// <summary>
			///  AAPT resource value: 0x7f02007d
			/// </summary>
			public const int seekbar_progress_bg = 2130837629;
			
			/// <summary>
			///  AAPT resource value: 0x7f02007e
			/// </summary>
			public const int seekbar_progress_secondary_bg = 2130837630;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200cf
			/// </summary>
			public const int seekbar_thumb = 2130837711;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200d0
			/// </summary>
			public const int server_setup_bg = 2130837712;
			
			/// <summary>
			///  AAPT resource value: 0x7f02007f
			/// </summary>
			public const int signup_envelope = 2130837631;
			
			/// <summary>
			///  AAPT resource value: 0x7f020080
			/// </summary>
			public const int solid_nav_bar_button = 2130837632;
			
			/// <summary>
			///  AAPT resource value: 0x7f020081
			/// </summary>
			public const int spinner = 2130837633;
			
			/// <summary>
			///  AAPT resource value: 0x7f020082
			/// </summary>
			public const int springboard_button = 2130837634;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200d1
			/// </summary>
			public const int stat_notify_player = 2130837713;
			
			/// <summary>
			///  AAPT resource value: 0x7f020083
			/// </summary>
			public const int status_paused = 2130837635;
			
			/// <summary>
			///  AAPT resource value: 0x7f020084
			/// </summary>
			public const int status_play = 2130837636;
			
			/// <summary>
			///  AAPT resource value: 0x7f020085
			/// </summary>
			public const int status_sync = 2130837637;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200d2
			/// </summary>
			public const int sync_complete = 2130837714;
			
			/// <summary>
			///  AAPT resource value: 0x7f020086
			/// </summary>
			public const int sync_progress = 2130837638;
			
			/// <summary>
			///  AAPT resource value: 0x7f020087
			/// </summary>
			public const int sync_progress_bg = 2130837639;
			
			/// <summary>
			///  AAPT resource value: 0x7f020088
			/// </summary>
			public const int sync_progress_filled = 2130837640;
			
			/// <summary>
			///  AAPT resource value: 0x7f020089
			/// </summary>
			public const int synced_icon = 2130837641;
			
			/// <summary>
			///  AAPT resource value: 0x7f02008a
			/// </summary>
			public const int text_cursor = 2130837642;
			
			/// <summary>
			///  AAPT resource value: 0x7f02008b
			/// </summary>
			public const int text_input = 2130837643;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200d3
			/// </summary>
			public const int theme_oi_header_background = 2130837715;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200d4
			/// </summary>
			public const int theme_oi_header_logo = 2130837716;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200d5
			/// </summary>
			public const int theme_oi_intro_logo = 2130837717;
			
			/// <summary>
			///  AAPT resource value: 0x7f02008c
			/// </summary>
			public const int theme_oi_launch_image = 2130837644;
			
			/// <summary>
			///  AAPT resource value: 0x7f02008d
			/// </summary>
			public const int theme_oi_launcher_icon = 2130837645;
			
			/// <summary>
			///  AAPT resource value: 0x7f02008e
			/// </summary>
			public const int theme_oi_nav_bar_background = 2130837646;
			
			/// <summary>
			///  AAPT resource value: 0x7f02008f
			/// </summary>
			public const int theme_oi_nav_bar_bg_online = 2130837647;
			
			/// <summary>
			///  AAPT resource value: 0x7f020090
			/// </summary>
			public const int theme_oi_nav_bar_logo = 2130837648;
			
			/// <summary>
			///  AAPT resource value: 0x7f020091
			/// </summary>
			public const int theme_oi_nav_bar_logo_offline = 2130837649;
			
			/// <summary>
			///  AAPT resource value: 0x7f020092
			/// </summary>
			public const int theme_oi_nav_bar_logo_online = 2130837650;
			
			/// <summary>
			///  AAPT resource value: 0x7f020093
			/// </summary>
			public const int theme_oi_player_widget_preview = 2130837651;
			
			/// <summary>
			///  AAPT resource value: 0x7f020094
			/// </summary>
			public const int theme_oi_splash = 2130837652;
			
			/// <summary>
			///  AAPT resource value: 0x7f020095
			/// </summary>
			public const int theme_selbevio_launch_image = 2130837653;
			
			/// <summary>
			///  AAPT resource value: 0x7f020096
			/// </summary>
			public const int theme_selbevio_launcher_icon = 2130837654;
			
			/// <summary>
			///  AAPT resource value: 0x7f020097
			/// </summary>
			public const int theme_selbevio_nav_bar_background = 2130837655;
			
			/// <summary>
			///  AAPT resource value: 0x7f020098
			/// </summary>
			public const int theme_selbevio_nav_bar_bg_online = 2130837656;
			
			/// <summary>
			///  AAPT resource value: 0x7f020099
			/// </summary>
			public const int theme_selbevio_nav_bar_logo = 2130837657;
			
			/// <summary>
			///  AAPT resource value: 0x7f02009a
			/// </summary>
			public const int theme_selbevio_nav_bar_logo_offline = 2130837658;
			
			/// <summary>
			///  AAPT resource value: 0x7f02009b
			/// </summary>
			public const int theme_selbevio_nav_bar_logo_online = 2130837659;
			
			/// <summary>
			///  AAPT resource value: 0x7f02009c
			/// </summary>
			public const int theme_selbevio_player_widget_preview = 2130837660;
			
			/// <summary>
			///  AAPT resource value: 0x7f02009d
			/// </summary>
			public const int theme_selbevio_splash = 2130837661;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200d6
			/// </summary>
			public const int top_charts_off = 2130837718;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200d7
			/// </summary>
			public const int top_charts_on = 2130837719;
			
			/// <summary>
			///  AAPT resource value: 0x7f02009e
			/// </summary>
			public const int translucent_nav_bar_button = 2130837662;
			
			/// <summary>
			///  AAPT resource value: 0x7f02009f
			/// </summary>
			public const int user_rounded_rect = 2130837663;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a0
			/// </summary>
			public const int warning_icon = 2130837664;
			
			/// <summary>
			///  AAPT resource value: 0x7f0200a1
			/// </summary>
			public const int widget_bkg = 2130837665;
			
			private Drawable() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Id
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Id {
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0010
			/// </summary>
			public const int Intro_SubscriptionExtraInfoText = 2131492880;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0011
			/// </summary>
			public const int Intro_TrySelbevioButton = 2131492881;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0015
			/// </summary>
			public const int Intro_icon_1 = 2131492885;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0017
			/// </summary>
			public const int Intro_icon_2 = 2131492887;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0019
			/// </summary>
			public const int Intro_icon_3 = 2131492889;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0016
			/// </summary>
			public const int Intro_list_title_1 = 2131492886;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0018
			/// </summary>
			public const int Intro_list_title_2 = 2131492888;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c001a
			/// </summary>
			public const int Intro_list_title_3 = 2131492890;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c003b
			/// </summary>
			public const int OAuth_AllowButton = 2131492923;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c003a
			/// </summary>
			public const int OAuth_DenyButton = 2131492922;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0032
			/// </summary>
			public const int OAuth_Flipper = 2131492914;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0037
			/// </summary>
			public const int OAuth_OnlyAllow = 2131492919;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0039
			/// </summary>
			public const int OAuth_RevokeText = 2131492921;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0035
			/// </summary>
			public const int OAuth_SignedInAs = 2131492917;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0036
			/// </summary>
			public const int OAuth_SignedInAsName = 2131492918;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0034
			/// </summary>
			public const int OAuth_TitleWarning = 2131492916;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0033
			/// </summary>
			public const int OAuth_WarningIcon = 2131492915;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0038
			/// </summary>
			public const int OAuth_WarningIconHidden = 2131492920;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0071
			/// </summary>
			public const int SignIn_Button = 2131492977;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c006f
			/// </summary>
			public const int SignIn_Email = 2131492975;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0070
			/// </summary>
			public const int SignIn_Password = 2131492976;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0072
			/// </summary>
			public const int SignIn_ProgressIndicator = 2131492978;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0082
			/// </summary>
			public const int SignUpRegistration_BirthdateButton = 2131492994;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c007e
			/// </summary>
			public const int SignUpRegistration_Confirm = 2131492990;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0087
			/// </summary>
			public const int SignUpRegistration_FinePrintWebView = 2131492999;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c007b
			/// </summary>
			public const int SignUpRegistration_FirstName = 2131492987;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c007a
			/// </summary>
			public const int SignUpRegistration_Flipper = 2131492986;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0081
			/// </summary>
			public const int SignUpRegistration_GenderButton = 2131492993;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0085
			/// </summary>
			public const int SignUpRegistration_GiftCardRadioButton = 2131492997;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c007c
			/// </summary>
			public const int SignUpRegistration_LastName = 2131492988;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c007f
			/// </summary>
			public const int SignUpRegistration_Location = 2131492991;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c007d
			/// </summary>
			public const int SignUpRegistration_Password = 2131492989;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0086
			/// </summary>
			public const int SignUpRegistration_SaveButton = 2131492998;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0083
			/// </summary>
			public const int SignUpRegistration_SyrafenRadioGroup = 2131492995;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0084
			/// </summary>
			public const int SignUpRegistration_TryFreeRadioButton = 2131492996;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0080
			/// </summary>
			public const int SignUpRegistration_Username = 2131492992;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0078
			/// </summary>
			public const int SignUp_DoneButton = 2131492984;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0079
			/// </summary>
			public const int SignUp_EditEmailButton = 2131492985;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0074
			/// </summary>
			public const int SignUp_Email = 2131492980;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0077
			/// </summary>
			public const int SignUp_EmailDescr = 2131492983;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0073
			/// </summary>
			public const int SignUp_Flipper = 2131492979;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0076
			/// </summary>
			public const int SignUp_ProgressIndicator = 2131492982;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0075
			/// </summary>
			public const int SignUp_VerifyButton = 2131492981;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ab
			/// </summary>
			public const int WebAlertView_Flipper = 2131493035;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ac
			/// </summary>
			public const int WebAlertView_Webview = 2131493036;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0054
			/// </summary>
			public const int Widget_Artwork = 2131492948;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0051
			/// </summary>
			public const int Widget_Controls = 2131492945;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0055
			/// </summary>
			public const int Widget_Info = 2131492949;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0097
			/// </summary>
			public const int Widget_Logo = 2131493015;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0053
			/// </summary>
			public const int Widget_PlayPauseButton = 2131492947;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0052
			/// </summary>
			public const int Widget_SkipNextButton = 2131492946;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0059
			/// </summary>
			public const int account_email = 2131492953;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0057
			/// </summary>
			public const int account_type = 2131492951;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0058
			/// </summary>
			public const int account_type_subtitle = 2131492952;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0022
			/// </summary>
			public const int action_button = 2131492898;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c008c
			/// </summary>
			public const int activity_item = 2131493004;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c0
			/// </summary>
			public const int activity_stream = 2131493056;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c1
			/// </summary>
			public const int album_art = 2131493057;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c2
			/// </summary>
			public const int album_name_songinfo_text = 2131493058;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c3
			/// </summary>
			public const int allow_button = 2131493059;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c4
			/// </summary>
			public const int artist_name_songinfo = 2131493060;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c5
			/// </summary>
			public const int artist_name_text = 2131493061;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c6
			/// </summary>
			public const int artwork = 2131493062;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0065
			/// </summary>
			public const int auto_sync_item_title = 2131492965;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c7
			/// </summary>
			public const int auto_sync_option = 2131493063;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ad
			/// </summary>
			public const int auto_sync_option_always = 2131493037;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00af
			/// </summary>
			public const int auto_sync_option_never = 2131493039;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ae
			/// </summary>
			public const int auto_sync_option_wifi_only = 2131493038;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0067
			/// </summary>
			public const int auto_sync_options_button = 2131492967;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0066
			/// </summary>
			public const int auto_sync_status = 2131492966;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c8
			/// </summary>
			public const int birthdate_button = 2131493064;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0092
			/// </summary>
			public const int bottom_layout = 2131493010;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00c9
			/// </summary>
			public const int button = 2131493065;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ca
			/// </summary>
			public const int button_flipper = 2131493066;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00cb
			/// </summary>
			public const int button_next = 2131493067;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00cc
			/// </summary>
			public const int button_play_pause = 2131493068;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0050
			/// </summary>
			public const int collapse_player = 2131492944;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00cd
			/// </summary>
			public const int collection = 2131493069;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0088
			/// </summary>
			public const int collection_item = 2131493000;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c006e
			/// </summary>
			public const int company_address = 2131492974;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ce
			/// </summary>
			public const int confirm = 2131493070;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c005f
			/// </summary>
			public const int connection_item_title = 2131492959;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0060
			/// </summary>
			public const int connection_status = 2131492960;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00cf
			/// </summary>
			public const int content = 2131493071;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c003d
			/// </summary>
			public const int controls_container = 2131492925;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c006d
			/// </summary>
			public const int copyright_info = 2131492973;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d0
			/// </summary>
			public const int current_time_text = 2131493072;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0095
			/// </summary>
			public const int currently_syncing = 2131493013;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d1
			/// </summary>
			public const int deny_button = 2131493073;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c003c
			/// </summary>
			public const int detail_container = 2131492924;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0012
			/// </summary>
			public const int dev_server_options = 2131492882;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d2
			/// </summary>
			public const int done_button = 2131493074;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d3
			/// </summary>
			public const int dont_sync_automatically = 2131493075;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d4
			/// </summary>
			public const int edit_button = 2131493076;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b2
			/// </summary>
			public const int elite_tools_add_gorilla = 2131493042;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b0
			/// </summary>
			public const int elite_tools_device_info = 2131493040;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b1
			/// </summary>
			public const int elite_tools_dump_stuff = 2131493041;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b7
			/// </summary>
			public const int elite_tools_kill_all = 2131493047;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b5
			/// </summary>
			public const int elite_tools_kill_background = 2131493045;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b6
			/// </summary>
			public const int elite_tools_kill_foreground = 2131493046;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b3
			/// </summary>
			public const int elite_tools_play_13_gross_farts = 2131493043;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b4
			/// </summary>
			public const int elite_tools_play_billy_madison = 2131493044;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d5
			/// </summary>
			public const int email = 2131493077;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d6
			/// </summary>
			public const int email_descr = 2131493078;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c001e
			/// </summary>
			public const int empty_primary = 2131492894;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c001f
			/// </summary>
			public const int empty_secondary = 2131492895;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0020
			/// </summary>
			public const int error_primary = 2131492896;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0021
			/// </summary>
			public const int error_retry_button = 2131492897;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0025
			/// </summary>
			public const int explicitmarker = 2131492901;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d7
			/// </summary>
			public const int fine_print_webview = 2131493079;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d8
			/// </summary>
			public const int first_name = 2131493080;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a1
			/// </summary>
			public const int follow_button = 2131493025;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a7
			/// </summary>
			public const int followers_layout = 2131493031;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a8
			/// </summary>
			public const int followers_text = 2131493032;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a9
			/// </summary>
			public const int following_layout = 2131493033;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00aa
			/// </summary>
			public const int following_text = 2131493034;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a2
			/// </summary>
			public const int follows_text = 2131493026;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0001
			/// </summary>
			public const int footer = 2131492865;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00d9
			/// </summary>
			public const int gender_button = 2131493081;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c005d
			/// </summary>
			public const int gift_card_button = 2131492957;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c005e
			/// </summary>
			public const int gift_card_progress_indicator = 2131492958;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0000
			/// </summary>
			public const int header = 2131492864;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00da
			/// </summary>
			public const int headerArrow = 2131493082;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00db
			/// </summary>
			public const int header_button = 2131493083;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0004
			/// </summary>
			public const int header_button_middle = 2131492868;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0005
			/// </summary>
			public const int header_button_right = 2131492869;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00dc
			/// </summary>
			public const int header_primary = 2131493084;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00dd
			/// </summary>
			public const int header_secondary = 2131493085;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00de
			/// </summary>
			public const int header_view = 2131493086;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00df
			/// </summary>
			public const int heavyRotation = 2131493087;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c008b
			/// </summary>
			public const int heavy_rotation_item = 2131493003;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e0
			/// </summary>
			public const int help_center = 2131493088;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0068
			/// </summary>
			public const int help_item_container = 2131492968;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e1
			/// </summary>
			public const int high_quality_option = 2131493089;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00bd
			/// </summary>
			public const int high_quality_stream_option_always = 2131493053;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00bf
			/// </summary>
			public const int high_quality_stream_option_disabled = 2131493055;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00be
			/// </summary>
			public const int high_quality_stream_option_wifi_only = 2131493054;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e2
			/// </summary>
			public const int history = 2131493090;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c008d
			/// </summary>
			public const int history_item = 2131493005;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e3
			/// </summary>
			public const int ib_action = 2131493091;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0094
			/// </summary>
			public const int icon = 2131493012;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0009
			/// </summary>
			public const int image = 2131492873;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c000e
			/// </summary>
			public const int intro_phone_image = 2131492878;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c000f
			/// </summary>
			public const int intro_title_description = 2131492879;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c000c
			/// </summary>
			public const int intro_view = 2131492876;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a0
			/// </summary>
			public const int item_view = 2131493024;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e4
			/// </summary>
			public const int iv_image = 2131493092;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e5
			/// </summary>
			public const int label_artist = 2131493093;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e6
			/// </summary>
			public const int label_title = 2131493094;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e7
			/// </summary>
			public const int last_name = 2131493095;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e8
			/// </summary>
			public const int layout = 2131493096;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0006
			/// </summary>
			public const int layout_flipper = 2131492870;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00e9
			/// </summary>
			public const int licensing_message = 2131493097;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0008
			/// </summary>
			public const int list = 2131492872;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c001c
			/// </summary>
			public const int list_header = 2131492892;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c001b
			/// </summary>
			public const int list_layout = 2131492891;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0007
			/// </summary>
			public const int list_progress = 2131492871;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ea
			/// </summary>
			public const int list_view = 2131493098;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c001d
			/// </summary>
			public const int list_wrapper = 2131492893;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00eb
			/// </summary>
			public const int ll_primary_container = 2131493099;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c002a
			/// </summary>
			public const int loading = 2131492906;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ec
			/// </summary>
			public const int loading_indicator = 2131493100;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ed
			/// </summary>
			public const int location = 2131493101;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0002
			/// </summary>
			public const int logo = 2131492866;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ee
			/// </summary>
			public const int loop_button = 2131493102;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ef
			/// </summary>
			public const int main_view_flipper = 2131493103;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f0
			/// </summary>
			public const int menu_search = 2131493104;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b8
			/// </summary>
			public const int menuitem_home = 2131493048;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00b9
			/// </summary>
			public const int menuitem_search = 2131493049;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00bc
			/// </summary>
			public const int menuitem_search_view = 2131493052;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ba
			/// </summary>
			public const int menuitem_settings = 2131493050;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00bb
			/// </summary>
			public const int menuitem_sync = 2131493051;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c002c
			/// </summary>
			public const int message = 2131492908;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0023
			/// </summary>
			public const int metadata_container = 2131492899;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0028
			/// </summary>
			public const int more_by_artist_button = 2131492904;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f1
			/// </summary>
			public const int newReleases = 2131493105;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c008e
			/// </summary>
			public const int new_releases_item = 2131493006;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f2
			/// </summary>
			public const int next_button = 2131493106;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f3
			/// </summary>
			public const int no_content_message = 2131493107;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c002d
			/// </summary>
			public const int no_storage = 2131492909;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c003e
			/// </summary>
			public const int nowPlaying_Artwork = 2131492926;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c004a
			/// </summary>
			public const int nowPlaying_CurrentTime = 2131492938;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c004b
			/// </summary>
			public const int nowPlaying_RemainingTime = 2131492939;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0049
			/// </summary>
			public const int nowPlaying_nextButton = 2131492937;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0047
			/// </summary>
			public const int nowPlaying_playButton = 2131492935;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0046
			/// </summary>
			public const int nowPlaying_prevButton = 2131492934;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c002e
			/// </summary>
			public const int now_playing_icon = 2131492910;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0031
			/// </summary>
			public const int now_playing_primary_text = 2131492913;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0030
			/// </summary>
			public const int now_playing_secondary_text = 2131492912;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f4
			/// </summary>
			public const int off = 2131493108;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f5
			/// </summary>
			public const int on_wifi_and_cellular = 2131493109;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f6
			/// </summary>
			public const int on_wifi_only = 2131493110;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f7
			/// </summary>
			public const int password = 2131493111;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f8
			/// </summary>
			public const int pb_progress = 2131493112;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00f9
			/// </summary>
			public const int play_button = 2131493113;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0044
			/// </summary>
			public const int player_controls_container = 2131492932;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c002f
			/// </summary>
			public const int player_expand_icon = 2131492911;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0040
			/// </summary>
			public const int player_footer = 2131492928;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00fa
			/// </summary>
			public const int playlists = 2131493114;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0089
			/// </summary>
			public const int playlists_item = 2131493001;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a5
			/// </summary>
			public const int playlists_layout = 2131493029;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a6
			/// </summary>
			public const int playlists_text = 2131493030;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00fb
			/// </summary>
			public const int previous_button = 2131493115;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c000a
			/// </summary>
			public const int primary = 2131492874;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0024
			/// </summary>
			public const int primary_container = 2131492900;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00fc
			/// </summary>
			public const int primary_text = 2131493116;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00fd
			/// </summary>
			public const int privacy_policy = 2131493117;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c006a
			/// </summary>
			public const int privacy_policy_item_container = 2131492970;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c002b
			/// </summary>
			public const int progress = 2131492907;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0026
			/// </summary>
			public const int progress_bar = 2131492902;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00fe
			/// </summary>
			public const int progress_image = 2131493118;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00ff
			/// </summary>
			public const int progress_progress = 2131493119;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0100
			/// </summary>
			public const int progress_text = 2131493120;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0101
			/// </summary>
			public const int queue = 2131493121;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c008a
			/// </summary>
			public const int queue_item = 2131493002;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0102
			/// </summary>
			public const int radio_group = 2131493122;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0103
			/// </summary>
			public const int recommended = 2131493123;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0090
			/// </summary>
			public const int recommended_item = 2131493008;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0104
			/// </summary>
			public const int remaining_time_text = 2131493124;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0045
			/// </summary>
			public const int repeat_mode = 2131492933;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c009e
			/// </summary>
			public const int review_text = 2131493022;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0105
			/// </summary>
			public const int save_button = 2131493125;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0106
			/// </summary>
			public const int scope_button = 2131493126;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c000b
			/// </summary>
			public const int secondary = 2131492875;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0107
			/// </summary>
			public const int secondary_text = 2131493127;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c004c
			/// </summary>
			public const int seek_bar = 2131492940;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0056
			/// </summary>
			public const int settings_container = 2131492950;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0048
			/// </summary>
			public const int shuffle = 2131492936;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0108
			/// </summary>
			public const int shuffle_button = 2131493128;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0029
			/// </summary>
			public const int shuffle_image = 2131492905;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c000d
			/// </summary>
			public const int sign_in_button = 2131492877;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0109
			/// </summary>
			public const int signin_button = 2131493129;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c010a
			/// </summary>
			public const int signin_email = 2131493130;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c010b
			/// </summary>
			public const int signin_password = 2131493131;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c010c
			/// </summary>
			public const int signin_progress = 2131493132;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c010d
			/// </summary>
			public const int signup_email = 2131493133;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c010e
			/// </summary>
			public const int signup_progress = 2131493134;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0041
			/// </summary>
			public const int songinfo_primary_text = 2131492929;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0042
			/// </summary>
			public const int songinfo_secondary_text = 2131492930;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0043
			/// </summary>
			public const int songinfo_tertiary_text = 2131492931;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a3
			/// </summary>
			public const int songs_layout = 2131493027;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c00a4
			/// </summary>
			public const int songs_text = 2131493028;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c010f
			/// </summary>
			public const int source_actions_click_target = 2131493135;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c003f
			/// </summary>
			public const int source_list_container = 2131492927;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0099
			/// </summary>
			public const int source_scroller = 2131493017;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c009a
			/// </summary>
			public const int sources_container = 2131493018;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0110
			/// </summary>
			public const int speed_dial_button = 2131493136;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0062
			/// </summary>
			public const int stream_quality_item_title = 2131492962;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0063
			/// </summary>
			public const int stream_quality_status = 2131492963;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0064
			/// </summary>
			public const int streaming_options_button = 2131492964;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c006b
			/// </summary>
			public const int submit_log_button = 2131492971;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c006c
			/// </summary>
			public const int submit_log_progress_indicator = 2131492972;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c005a
			/// </summary>
			public const int subscribe_button = 2131492954;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c005b
			/// </summary>
			public const int subscribe_progress_indicator = 2131492955;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0111
			/// </summary>
			public const int subscription_extra_info = 2131493137;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c005c
			/// </summary>
			public const int subscription_fine_print = 2131492956;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0112
			/// </summary>
			public const int sync_automatically = 2131493138;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0093
			/// </summary>
			public const int sync_button = 2131493011;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0091
			/// </summary>
			public const int sync_manager_layout = 2131493009;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0113
			/// </summary>
			public const int sync_only_on_wifi = 2131493139;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0096
			/// </summary>
			public const int sync_progress_bar = 2131493014;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0114
			/// </summary>
			public const int syrafen_gift_card_option = 2131493140;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0115
			/// </summary>
			public const int syrafen_radio_group = 2131493141;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0116
			/// </summary>
			public const int syrafen_subscribe_option = 2131493142;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0117
			/// </summary>
			public const int terms_of_service = 2131493143;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0069
			/// </summary>
			public const int terms_of_service_item_container = 2131492969;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0027
			/// </summary>
			public const int tertiary = 2131492903;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0118
			/// </summary>
			public const int text_container = 2131493144;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0119
			/// </summary>
			public const int text_four = 2131493145;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c011a
			/// </summary>
			public const int text_one = 2131493146;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c011b
			/// </summary>
			public const int text_three = 2131493147;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c011c
			/// </summary>
			public const int text_two = 2131493148;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0003
			/// </summary>
			public const int title = 2131492867;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c004f
			/// </summary>
			public const int toggle_artwork = 2131492943;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c011d
			/// </summary>
			public const int toggle_connection = 2131493149;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0061
			/// </summary>
			public const int toggle_connection_button = 2131492961;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c004e
			/// </summary>
			public const int toggle_detail = 2131492942;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c004d
			/// </summary>
			public const int toggle_detail_container = 2131492941;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c011e
			/// </summary>
			public const int toggle_view = 2131493150;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c011f
			/// </summary>
			public const int top_charts = 2131493151;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c008f
			/// </summary>
			public const int top_charts_item = 2131493007;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0120
			/// </summary>
			public const int track_name_songinfo_text = 2131493152;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0121
			/// </summary>
			public const int track_name_text = 2131493153;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0122
			/// </summary>
			public const int try_selbevio_button = 2131493154;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0123
			/// </summary>
			public const int tv_explicit = 2131493155;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0124
			/// </summary>
			public const int tv_primary = 2131493156;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0125
			/// </summary>
			public const int tv_secondary = 2131493157;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0126
			/// </summary>
			public const int tv_tertiary = 2131493158;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c009c
			/// </summary>
			public const int update_text = 2131493020;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0127
			/// </summary>
			public const int use_dev_server = 2131493159;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0014
			/// </summary>
			public const int use_dev_server_button = 2131492884;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0128
			/// </summary>
			public const int use_prod_server = 2131493160;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0013
			/// </summary>
			public const int use_production_server_button = 2131492883;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c009b
			/// </summary>
			public const int user_icon = 2131493019;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0098
			/// </summary>
			public const int user_icon_container = 2131493016;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c0129
			/// </summary>
			public const int user_item = 2131493161;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c009f
			/// </summary>
			public const int user_layout = 2131493023;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c012a
			/// </summary>
			public const int username = 2131493162;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c012b
			/// </summary>
			public const int verify_button = 2131493163;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c012c
			/// </summary>
			public const int view_flipper = 2131493164;
			
			/// <summary>
			///  AAPT resource value: 0x7f0c009d
			/// </summary>
			public const int when = 2131493021;
			
			private Id() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Integer
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Integer {
			
			/// <summary>
			///  AAPT resource value: 0x7f080001
			/// </summary>
			public const int grid_columns = 2131230721;
			
			/// <summary>
			///  AAPT resource value: 0x7f080000
			/// </summary>
			public const int heavy_rotation_columns = 2131230720;
			
			private Integer() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Layout
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Layout {
			
			/// <summary>
			///  AAPT resource value: 0x7f03002c
			/// </summary>
			public const int SimpleDropdownItem = 2130903084;
			
			/// <summary>
			///  AAPT resource value: 0x7f030000
			/// </summary>
			public const int action_bar_scope = 2130903040;
			
			/// <summary>
			///  AAPT resource value: 0x7f03002d
			/// </summary>
			public const int activitystream_update_review = 2130903085;
			
			/// <summary>
			///  AAPT resource value: 0x7f03002e
			/// </summary>
			public const int activitystream_update_text = 2130903086;
			
			/// <summary>
			///  AAPT resource value: 0x7f03002f
			/// </summary>
			public const int activitystream_update_trackpals = 2130903087;
			
			/// <summary>
			///  AAPT resource value: 0x7f030030
			/// </summary>
			public const int all_shuffle = 2130903088;
			
			/// <summary>
			///  AAPT resource value: 0x7f030031
			/// </summary>
			public const int browse_header = 2130903089;
			
			/// <summary>
			///  AAPT resource value: 0x7f030001
			/// </summary>
			public const int global_views = 2130903041;
			
			/// <summary>
			///  AAPT resource value: 0x7f030002
			/// </summary>
			public const int header = 2130903042;
			
			/// <summary>
			///  AAPT resource value: 0x7f030032
			/// </summary>
			public const int header_view = 2130903090;
			
			/// <summary>
			///  AAPT resource value: 0x7f030003
			/// </summary>
			public const int heavy_rotation = 2130903043;
			
			/// <summary>
			///  AAPT resource value: 0x7f030004
			/// </summary>
			public const int heavy_rotation_list_item = 2130903044;
			
			/// <summary>
			///  AAPT resource value: 0x7f030033
			/// </summary>
			public const int intro = 2130903091;
			
			/// <summary>
			///  AAPT resource value: 0x7f030005
			/// </summary>
			public const int intro_view = 2130903045;
			
			/// <summary>
			///  AAPT resource value: 0x7f030006
			/// </summary>
			public const int item_separator = 2130903046;
			
			/// <summary>
			///  AAPT resource value: 0x7f030007
			/// </summary>
			public const int list = 2130903047;
			
			/// <summary>
			///  AAPT resource value: 0x7f030008
			/// </summary>
			public const int list_empty = 2130903048;
			
			/// <summary>
			///  AAPT resource value: 0x7f030009
			/// </summary>
			public const int list_error = 2130903049;
			
			/// <summary>
			///  AAPT resource value: 0x7f03000a
			/// </summary>
			public const int list_item = 2130903050;
			
			/// <summary>
			///  AAPT resource value: 0x7f030034
			/// </summary>
			public const int list_item_header = 2130903092;
			
			/// <summary>
			///  AAPT resource value: 0x7f03000b
			/// </summary>
			public const int list_item_more_by_artist = 2130903051;
			
			/// <summary>
			///  AAPT resource value: 0x7f030035
			/// </summary>
			public const int list_item_more_view = 2130903093;
			
			/// <summary>
			///  AAPT resource value: 0x7f03000c
			/// </summary>
			public const int list_item_shuffle = 2130903052;
			
			/// <summary>
			///  AAPT resource value: 0x7f030036
			/// </summary>
			public const int list_item_view = 2130903094;
			
			/// <summary>
			///  AAPT resource value: 0x7f03000d
			/// </summary>
			public const int list_loading = 2130903053;
			
			/// <summary>
			///  AAPT resource value: 0x7f03000e
			/// </summary>
			public const int list_no_storage = 2130903054;
			
			/// <summary>
			///  AAPT resource value: 0x7f03000f
			/// </summary>
			public const int list_section_header = 2130903055;
			
			/// <summary>
			///  AAPT resource value: 0x7f030037
			/// </summary>
			public const int listview_footer_plain = 2130903095;
			
			/// <summary>
			///  AAPT resource value: 0x7f030038
			/// </summary>
			public const int listview_grid = 2130903096;
			
			/// <summary>
			///  AAPT resource value: 0x7f030010
			/// </summary>
			public const int loading = 2130903056;
			
			/// <summary>
			///  AAPT resource value: 0x7f030039
			/// </summary>
			public const int new_playlist_item = 2130903097;
			
			/// <summary>
			///  AAPT resource value: 0x7f03003a
			/// </summary>
			public const int notification_sync_progress = 2130903098;
			
			/// <summary>
			///  AAPT resource value: 0x7f030011
			/// </summary>
			public const int now_playing_footer = 2130903057;
			
			/// <summary>
			///  AAPT resource value: 0x7f030012
			/// </summary>
			public const int oauth_authorization = 2130903058;
			
			/// <summary>
			///  AAPT resource value: 0x7f030013
			/// </summary>
			public const int player = 2130903059;
			
			/// <summary>
			///  AAPT resource value: 0x7f03003b
			/// </summary>
			public const int player_activity = 2130903099;
			
			/// <summary>
			///  AAPT resource value: 0x7f030014
			/// </summary>
			public const int player_artwork = 2130903060;
			
			/// <summary>
			///  AAPT resource value: 0x7f030015
			/// </summary>
			public const int player_controls = 2130903061;
			
			/// <summary>
			///  AAPT resource value: 0x7f030016
			/// </summary>
			public const int player_footer = 2130903062;
			
			/// <summary>
			///  AAPT resource value: 0x7f030017
			/// </summary>
			public const int player_list_item = 2130903063;
			
			/// <summary>
			///  AAPT resource value: 0x7f03003c
			/// </summary>
			public const int player_listitem_header = 2130903100;
			
			/// <summary>
			///  AAPT resource value: 0x7f030018
			/// </summary>
			public const int player_source_list_header = 2130903064;
			
			/// <summary>
			///  AAPT resource value: 0x7f030019
			/// </summary>
			public const int player_widget_controls = 2130903065;
			
			/// <summary>
			///  AAPT resource value: 0x7f03001a
			/// </summary>
			public const int settings = 2130903066;
			
			/// <summary>
			///  AAPT resource value: 0x7f03001b
			/// </summary>
			public const int show_more_list_item = 2130903067;
			
			/// <summary>
			///  AAPT resource value: 0x7f03001c
			/// </summary>
			public const int sign_in = 2130903068;
			
			/// <summary>
			///  AAPT resource value: 0x7f03001d
			/// </summary>
			public const int sign_up = 2130903069;
			
			/// <summary>
			///  AAPT resource value: 0x7f03001e
			/// </summary>
			public const int sign_up_registration = 2130903070;
			
			/// <summary>
			///  AAPT resource value: 0x7f03003d
			/// </summary>
			public const int sign_up_registration_fragment = 2130903101;
			
			/// <summary>
			///  AAPT resource value: 0x7f03003e
			/// </summary>
			public const int signin = 2130903102;
			
			/// <summary>
			///  AAPT resource value: 0x7f03003f
			/// </summary>
			public const int signup = 2130903103;
			
			/// <summary>
			///  AAPT resource value: 0x7f03001f
			/// </summary>
			public const int simple_list_item = 2130903071;
			
			/// <summary>
			///  AAPT resource value: 0x7f030020
			/// </summary>
			public const int source_list_header = 2130903072;
			
			/// <summary>
			///  AAPT resource value: 0x7f030021
			/// </summary>
			public const int springboard = 2130903073;
			
			/// <summary>
			///  AAPT resource value: 0x7f030040
			/// </summary>
			public const int sync_list = 2130903104;
			
			/// <summary>
			///  AAPT resource value: 0x7f030022
			/// </summary>
			public const int sync_manager = 2130903074;
			
			/// <summary>
			///  AAPT resource value: 0x7f030023
			/// </summary>
			public const int sync_progress_notification = 2130903075;
			
			/// <summary>
			///  AAPT resource value: 0x7f030024
			/// </summary>
			public const int theme_oi_player_widget = 2130903076;
			
			/// <summary>
			///  AAPT resource value: 0x7f030025
			/// </summary>
			public const int theme_selbevio_player_widget = 2130903077;
			
			/// <summary>
			///  AAPT resource value: 0x7f030026
			/// </summary>
			public const int update_item_add_to_collection = 2130903078;
			
			/// <summary>
			///  AAPT resource value: 0x7f030027
			/// </summary>
			public const int update_item_base = 2130903079;
			
			/// <summary>
			///  AAPT resource value: 0x7f030028
			/// </summary>
			public const int update_item_review = 2130903080;
			
			/// <summary>
			///  AAPT resource value: 0x7f030029
			/// </summary>
			public const int update_item_simple = 2130903081;
			
			/// <summary>
			///  AAPT resource value: 0x7f03002a
			/// </summary>
			public const int user_header = 2130903082;
			
			/// <summary>
			///  AAPT resource value: 0x7f03002b
			/// </summary>
			public const int web_alert_view = 2130903083;
			
			private Layout() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Menu
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Menu {
			
			/// <summary>
			///  AAPT resource value: 0x7f0b0004
			/// </summary>
			public const int auto_sync_menu = 2131427332;
			
			/// <summary>
			///  AAPT resource value: 0x7f0b0000
			/// </summary>
			public const int auto_sync_options = 2131427328;
			
			/// <summary>
			///  AAPT resource value: 0x7f0b0001
			/// </summary>
			public const int elite_tools_menu = 2131427329;
			
			/// <summary>
			///  AAPT resource value: 0x7f0b0005
			/// </summary>
			public const int high_quality_menu = 2131427333;
			
			/// <summary>
			///  AAPT resource value: 0x7f0b0002
			/// </summary>
			public const int main = 2131427330;
			
			/// <summary>
			///  AAPT resource value: 0x7f0b0003
			/// </summary>
			public const int stream_quality_options = 2131427331;
			
			private Menu() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+String
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class String {
			
			/// <summary>
			///  AAPT resource value: 0x7f090060
			/// </summary>
			public const int Vernacular_P0_123012537done = 2131296352;
			
			/// <summary>
			///  AAPT resource value: 0x7f090061
			/// </summary>
			public const int Vernacular_P0_123012539s = 2131296353;
			
			/// <summary>
			///  AAPT resource value: 0x7f090064
			/// </summary>
			public const int Vernacular_P0_123012539sCollection = 2131296356;
			
			/// <summary>
			///  AAPT resource value: 0x7f090067
			/// </summary>
			public const int Vernacular_P0_123012539sHeavyRotation = 2131296359;
			
			/// <summary>
			///  AAPT resource value: 0x7f09006a
			/// </summary>
			public const int Vernacular_P0_123012539sHistory = 2131296362;
			
			/// <summary>
			///  AAPT resource value: 0x7f09006d
			/// </summary>
			public const int Vernacular_P0_123012539sPlaylists = 2131296365;
			
			/// <summary>
			///  AAPT resource value: 0x7f090070
			/// </summary>
			public const int Vernacular_P0_123012539sQueue = 2131296368;
			
			/// <summary>
			///  AAPT resource value: 0x7f090076
			/// </summary>
			public const int Vernacular_P0_123012539sRecentActivity = 2131296374;
			
			/// <summary>
			///  AAPT resource value: 0x7f090073
			/// </summary>
			public const int Vernacular_P0_123012539squeueisempty46 = 2131296371;
			
			/// <summary>
			///  AAPT resource value: 0x7f09008b
			/// </summary>
			public const int Vernacular_P0_1230125Follows = 2131296395;
			
			/// <summary>
			///  AAPT resource value: 0x7f09007b
			/// </summary>
			public const int Vernacular_P0_1230125album = 2131296379;
			
			/// <summary>
			///  AAPT resource value: 0x7f09007d
			/// </summary>
			public const int Vernacular_P0_1230125albumfound = 2131296381;
			
			/// <summary>
			///  AAPT resource value: 0x7f09007f
			/// </summary>
			public const int Vernacular_P0_1230125artistfound = 2131296383;
			
			/// <summary>
			///  AAPT resource value: 0x7f090081
			/// </summary>
			public const int Vernacular_P0_1230125dayago = 2131296385;
			
			/// <summary>
			///  AAPT resource value: 0x7f090083
			/// </summary>
			public const int Vernacular_P0_1230125dayofsubscriptioncreditremaining = 2131296387;
			
			/// <summary>
			///  AAPT resource value: 0x7f090085
			/// </summary>
			public const int Vernacular_P0_1230125doesn39thaveacollection46 = 2131296389;
			
			/// <summary>
			///  AAPT resource value: 0x7f090088
			/// </summary>
			public const int Vernacular_P0_1230125doesn39thaveanyplaylists46 = 2131296392;
			
			/// <summary>
			///  AAPT resource value: 0x7f09008c
			/// </summary>
			public const int Vernacular_P0_1230125followsyou = 2131296396;
			
			/// <summary>
			///  AAPT resource value: 0x7f09008d
			/// </summary>
			public const int Vernacular_P0_1230125hasn39tplayedanymusic46 = 2131296397;
			
			/// <summary>
			///  AAPT resource value: 0x7f090090
			/// </summary>
			public const int Vernacular_P0_1230125hasnoactivity46 = 2131296400;
			
			/// <summary>
			///  AAPT resource value: 0x7f090093
			/// </summary>
			public const int Vernacular_P0_1230125hasnofollowers46 = 2131296403;
			
			/// <summary>
			///  AAPT resource value: 0x7f090096
			/// </summary>
			public const int Vernacular_P0_1230125hourago = 2131296406;
			
			/// <summary>
			///  AAPT resource value: 0x7f090098
			/// </summary>
			public const int Vernacular_P0_1230125isn39tfollowinganybody46 = 2131296408;
			
			/// <summary>
			///  AAPT resource value: 0x7f09009b
			/// </summary>
			public const int Vernacular_P0_1230125itemfound = 2131296411;
			
			/// <summary>
			///  AAPT resource value: 0x7f09009d
			/// </summary>
			public const int Vernacular_P0_1230125joined91product_name9346 = 2131296413;
			
			/// <summary>
			///  AAPT resource value: 0x7f09009e
			/// </summary>
			public const int Vernacular_P0_1230125minuteago = 2131296414;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a0
			/// </summary>
			public const int Vernacular_P0_1230125monthago = 2131296416;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a2
			/// </summary>
			public const int Vernacular_P0_1230125personfound = 2131296418;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a4
			/// </summary>
			public const int Vernacular_P0_1230125playlistfound = 2131296420;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a6
			/// </summary>
			public const int Vernacular_P0_1230125reviewedanalbum46 = 2131296422;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a7
			/// </summary>
			public const int Vernacular_P0_1230125reviewedanartist46 = 2131296423;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a8
			/// </summary>
			public const int Vernacular_P0_1230125reviewedaplaylist46 = 2131296424;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a9
			/// </summary>
			public const int Vernacular_P0_1230125reviewedasong46 = 2131296425;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900aa
			/// </summary>
			public const int Vernacular_P0_1230125secondago = 2131296426;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ac
			/// </summary>
			public const int Vernacular_P0_1230125song = 2131296428;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ae
			/// </summary>
			public const int Vernacular_P0_1230125songfound = 2131296430;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b0
			/// </summary>
			public const int Vernacular_P0_1230125startedfollowing123112546 = 2131296432;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b1
			/// </summary>
			public const int Vernacular_P0_1230125subscribedto91product_name9346 = 2131296433;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b6
			/// </summary>
			public const int Vernacular_P0_1230125weekago = 2131296438;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b8
			/// </summary>
			public const int Vernacular_P0_3740strong41Tryfreefor30days463740endStrong41369469947month43salestaxbilledtoyourTELUSaccountwhenfreetrialends46Cancelanytime46 = 2131296440;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b9
			/// </summary>
			public const int Vernacular_P0_3740strong41Usegiftcard463740endStrong41Entercodeonnextscreen46 = 2131296441;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900bc
			/// </summary>
			public const int Vernacular_P0_91product_name93PlaybackStopped33 = 2131296444;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900bd
			/// </summary>
			public const int Vernacular_P0_91product_name93Unlimited = 2131296445;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900be
			/// </summary>
			public const int Vernacular_P0_91product_name93Web = 2131296446;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ba
			/// </summary>
			public const int Vernacular_P0_91product_name93isnotaccessibleatthistime44checkthatyouhaveanetworkconnectionandtryagain46 = 2131296442;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900bb
			/// </summary>
			public const int Vernacular_P0_91product_name93issyncingyourmusic = 2131296443;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900bf
			/// </summary>
			public const int Vernacular_P0_About = 2131296447;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c0
			/// </summary>
			public const int Vernacular_P0_Accept = 2131296448;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c1
			/// </summary>
			public const int Vernacular_P0_Account = 2131296449;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c2
			/// </summary>
			public const int Vernacular_P0_Account47TrialExpired = 2131296450;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c3
			/// </summary>
			public const int Vernacular_P0_Activity = 2131296451;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c4
			/// </summary>
			public const int Vernacular_P0_AddtoCollection = 2131296452;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c5
			/// </summary>
			public const int Vernacular_P0_AddtoPlaylist = 2131296453;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c6
			/// </summary>
			public const int Vernacular_P0_AlbumList = 2131296454;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c7
			/// </summary>
			public const int Vernacular_P0_Albums = 2131296455;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c8
			/// </summary>
			public const int Vernacular_P0_Alibraryofmillions46 = 2131296456;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ca
			/// </summary>
			public const int Vernacular_P0_AllPlaylists = 2131296458;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900cb
			/// </summary>
			public const int Vernacular_P0_AllSongs = 2131296459;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900c9
			/// </summary>
			public const int Vernacular_P0_Allow = 2131296457;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900cc
			/// </summary>
			public const int Vernacular_P0_Always = 2131296460;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900cd
			/// </summary>
			public const int Vernacular_P0_Anerroroccurred = 2131296461;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ce
			/// </summary>
			public const int Vernacular_P0_Anerroroccurred44pleasetryagain46 = 2131296462;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900cf
			/// </summary>
			public const int Vernacular_P0_Anerroroccurredwhileregistering46Pleasere45enteryouremailaddress = 2131296463;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d0
			/// </summary>
			public const int Vernacular_P0_Anetworkconnectionisneeded46Goonline63 = 2131296464;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d1
			/// </summary>
			public const int Vernacular_P0_Anewversionof91product_name93isavailablefromtheMarketplace46Wouldyouliketoupdatenow63 = 2131296465;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d2
			/// </summary>
			public const int Vernacular_P0_Anewversionof91product_name93isavailablefromtheMarketplaceandmustbeinstalledinorderfor91product_name93tocontinueworking46 = 2131296466;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d3
			/// </summary>
			public const int Vernacular_P0_ArtistDetails = 2131296467;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d4
			/// </summary>
			public const int Vernacular_P0_Artists = 2131296468;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d5
			/// </summary>
			public const int Vernacular_P0_Artists44albums44songs44andpeople = 2131296469;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d6
			/// </summary>
			public const int Vernacular_P0_Atleast3characters = 2131296470;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d7
			/// </summary>
			public const int Vernacular_P0_Atleast6characters = 2131296471;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d8
			/// </summary>
			public const int Vernacular_P0_AuthorizeApp = 2131296472;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900d9
			/// </summary>
			public const int Vernacular_P0_AutoSyncingDisabled = 2131296473;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900da
			/// </summary>
			public const int Vernacular_P0_BeginSync = 2131296474;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900db
			/// </summary>
			public const int Vernacular_P0_BytappingSaveyouconfirmthatyouagreetothe = 2131296475;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900dc
			/// </summary>
			public const int Vernacular_P0_Can39tSyncWhilePlaying = 2131296476;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900dd
			/// </summary>
			public const int Vernacular_P0_Cancel = 2131296477;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900df
			/// </summary>
			public const int Vernacular_P0_CheckNow = 2131296479;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900de
			/// </summary>
			public const int Vernacular_P0_CheckingforSongs464646 = 2131296478;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e0
			/// </summary>
			public const int Vernacular_P0_ChooseaPlaylist = 2131296480;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e1
			/// </summary>
			public const int Vernacular_P0_City44StateorCountry = 2131296481;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e2
			/// </summary>
			public const int Vernacular_P0_Code = 2131296482;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e3
			/// </summary>
			public const int Vernacular_P0_Collaborations = 2131296483;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e4
			/// </summary>
			public const int Vernacular_P0_Collectandshare46 = 2131296484;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e5
			/// </summary>
			public const int Vernacular_P0_Collection = 2131296485;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e6
			/// </summary>
			public const int Vernacular_P0_Compilations = 2131296486;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e7
			/// </summary>
			public const int Vernacular_P0_Complimentarysubscription45EndsToday33 = 2131296487;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e8
			/// </summary>
			public const int Vernacular_P0_Complimentarysubscription45EndsTomorrow33 = 2131296488;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900e9
			/// </summary>
			public const int Vernacular_P0_Confirm = 2131296489;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ea
			/// </summary>
			public const int Vernacular_P0_Connection = 2131296490;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900eb
			/// </summary>
			public const int Vernacular_P0_Continue = 2131296491;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ec
			/// </summary>
			public const int Vernacular_P0_Copyright1692012Selbevio44Inc46 = 2131296492;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ed
			/// </summary>
			public const int Vernacular_P0_Couldn39tloadcontent46 = 2131296493;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ee
			/// </summary>
			public const int Vernacular_P0_Couldnotfind1230125 = 2131296494;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ef
			/// </summary>
			public const int Vernacular_P0_Deny = 2131296495;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f0
			/// </summary>
			public const int Vernacular_P0_Discovernewmusic46 = 2131296496;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f1
			/// </summary>
			public const int Vernacular_P0_Dismiss = 2131296497;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f2
			/// </summary>
			public const int Vernacular_P0_Done = 2131296498;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f3
			/// </summary>
			public const int Vernacular_P0_EditAddressorRe45send = 2131296499;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f4
			/// </summary>
			public const int Vernacular_P0_Email = 2131296500;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f5
			/// </summary>
			public const int Vernacular_P0_Empty = 2131296501;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f6
			/// </summary>
			public const int Vernacular_P0_Enterpasswordagain = 2131296502;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f7
			/// </summary>
			public const int Vernacular_P0_Error = 2131296503;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f8
			/// </summary>
			public const int Vernacular_P0_Everyone = 2131296504;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900f9
			/// </summary>
			public const int Vernacular_P0_Explicit = 2131296505;
			
			/// <summary>
			///  AAPT resource value: 0x7f090063
			/// </summary>
			public const int Vernacular_P0_F_123012539s = 2131296355;
			
			/// <summary>
			///  AAPT resource value: 0x7f090066
			/// </summary>
			public const int Vernacular_P0_F_123012539sCollection = 2131296358;
			
			/// <summary>
			///  AAPT resource value: 0x7f090069
			/// </summary>
			public const int Vernacular_P0_F_123012539sHeavyRotation = 2131296361;
			
			/// <summary>
			///  AAPT resource value: 0x7f09006c
			/// </summary>
			public const int Vernacular_P0_F_123012539sHistory = 2131296364;
			
			/// <summary>
			///  AAPT resource value: 0x7f09006f
			/// </summary>
			public const int Vernacular_P0_F_123012539sPlaylists = 2131296367;
			
			/// <summary>
			///  AAPT resource value: 0x7f090072
			/// </summary>
			public const int Vernacular_P0_F_123012539sQueue = 2131296370;
			
			/// <summary>
			///  AAPT resource value: 0x7f090078
			/// </summary>
			public const int Vernacular_P0_F_123012539sRecentActivity = 2131296376;
			
			/// <summary>
			///  AAPT resource value: 0x7f090075
			/// </summary>
			public const int Vernacular_P0_F_123012539squeueisempty46 = 2131296373;
			
			/// <summary>
			///  AAPT resource value: 0x7f090079
			/// </summary>
			public const int Vernacular_P0_F_1230125addedsomemusictohercollection46 = 2131296377;
			
			/// <summary>
			///  AAPT resource value: 0x7f090087
			/// </summary>
			public const int Vernacular_P0_F_1230125doesn39thaveacollection46 = 2131296391;
			
			/// <summary>
			///  AAPT resource value: 0x7f09008a
			/// </summary>
			public const int Vernacular_P0_F_1230125doesn39thaveanyplaylists46 = 2131296394;
			
			/// <summary>
			///  AAPT resource value: 0x7f09008f
			/// </summary>
			public const int Vernacular_P0_F_1230125hasn39tplayedanymusic46 = 2131296399;
			
			/// <summary>
			///  AAPT resource value: 0x7f090092
			/// </summary>
			public const int Vernacular_P0_F_1230125hasnoactivity46 = 2131296402;
			
			/// <summary>
			///  AAPT resource value: 0x7f090095
			/// </summary>
			public const int Vernacular_P0_F_1230125hasnofollowers46 = 2131296405;
			
			/// <summary>
			///  AAPT resource value: 0x7f09009a
			/// </summary>
			public const int Vernacular_P0_F_1230125isn39tfollowinganybody46 = 2131296410;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b2
			/// </summary>
			public const int Vernacular_P0_F_1230125syncedsomemusictoher91product_name93mobileapp46 = 2131296434;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b4
			/// </summary>
			public const int Vernacular_P0_F_1230125updatedherplaylist46 = 2131296436;
			
			/// <summary>
			///  AAPT resource value: 0x7f09012b
			/// </summary>
			public const int Vernacular_P0_F_Nobodyisfollowingyou46 = 2131296555;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a3
			/// </summary>
			public const int Vernacular_P0_F_Wedon39thaveanyrecommendationsfor123012546 = 2131296675;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a6
			/// </summary>
			public const int Vernacular_P0_F_Wedon39thaveanyrecommendationsforyou46 = 2131296678;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b0
			/// </summary>
			public const int Vernacular_P0_F_Youaren39tfollowinganybody46 = 2131296688;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b6
			/// </summary>
			public const int Vernacular_P0_F_Youdon39thaveacollection46 = 2131296694;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b9
			/// </summary>
			public const int Vernacular_P0_F_Youdon39thaveanyactivity46 = 2131296697;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901bc
			/// </summary>
			public const int Vernacular_P0_F_Youdon39thaveanyofflineplaylists46 = 2131296700;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901bf
			/// </summary>
			public const int Vernacular_P0_F_Youdon39thaveanyplaylists46 = 2131296703;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c4
			/// </summary>
			public const int Vernacular_P0_F_Youhaven39tplayedanymusic46 = 2131296708;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c7
			/// </summary>
			public const int Vernacular_P0_F_Youhaven39tsyncedanysongstoplayoffline46 = 2131296711;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901dc
			/// </summary>
			public const int Vernacular_P0_F_Yourqueueisempty46 = 2131296732;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901e0
			/// </summary>
			public const int Vernacular_P0_F_Yoursearchhadnoresults46 = 2131296736;
			
			/// <summary>
			///  AAPT resource value: 0x7f090197
			/// </summary>
			public const int Vernacular_P0_F_updated123012539splaylist46 = 2131296663;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900fa
			/// </summary>
			public const int Vernacular_P0_Failedtocreateaccount581230125 = 2131296506;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900fb
			/// </summary>
			public const int Vernacular_P0_Failedtogetapplicationmetadata44aborting464646 = 2131296507;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900fc
			/// </summary>
			public const int Vernacular_P0_Female = 2131296508;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900fd
			/// </summary>
			public const int Vernacular_P0_First = 2131296509;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900fe
			/// </summary>
			public const int Vernacular_P0_FirstName = 2131296510;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ff
			/// </summary>
			public const int Vernacular_P0_Follow = 2131296511;
			
			/// <summary>
			///  AAPT resource value: 0x7f090100
			/// </summary>
			public const int Vernacular_P0_Followers = 2131296512;
			
			/// <summary>
			///  AAPT resource value: 0x7f090101
			/// </summary>
			public const int Vernacular_P0_Followfriends44tastemakers44andtheartiststhemselves46 = 2131296513;
			
			/// <summary>
			///  AAPT resource value: 0x7f090102
			/// </summary>
			public const int Vernacular_P0_Following = 2131296514;
			
			/// <summary>
			///  AAPT resource value: 0x7f090103
			/// </summary>
			public const int Vernacular_P0_Following1230125 = 2131296515;
			
			/// <summary>
			///  AAPT resource value: 0x7f090104
			/// </summary>
			public const int Vernacular_P0_Free30daytrialwhenaddingyourTELUSaccount45oruseagiftcard46 = 2131296516;
			
			/// <summary>
			///  AAPT resource value: 0x7f090105
			/// </summary>
			public const int Vernacular_P0_FreeTrial = 2131296517;
			
			/// <summary>
			///  AAPT resource value: 0x7f090106
			/// </summary>
			public const int Vernacular_P0_Frommassivehits44toraregemsandcultclassics46 = 2131296518;
			
			/// <summary>
			///  AAPT resource value: 0x7f090107
			/// </summary>
			public const int Vernacular_P0_Get91product_name93UnlimitedSubscription = 2131296519;
			
			/// <summary>
			///  AAPT resource value: 0x7f090108
			/// </summary>
			public const int Vernacular_P0_GoOffline = 2131296520;
			
			/// <summary>
			///  AAPT resource value: 0x7f090109
			/// </summary>
			public const int Vernacular_P0_GoOnline = 2131296521;
			
			/// <summary>
			///  AAPT resource value: 0x7f09010a
			/// </summary>
			public const int Vernacular_P0_GoOnline63 = 2131296522;
			
			/// <summary>
			///  AAPT resource value: 0x7f09010b
			/// </summary>
			public const int Vernacular_P0_HeavyRotation = 2131296523;
			
			/// <summary>
			///  AAPT resource value: 0x7f09010c
			/// </summary>
			public const int Vernacular_P0_Help = 2131296524;
			
			/// <summary>
			///  AAPT resource value: 0x7f09010d
			/// </summary>
			public const int Vernacular_P0_History = 2131296525;
			
			/// <summary>
			///  AAPT resource value: 0x7f09010e
			/// </summary>
			public const int Vernacular_P0_Home = 2131296526;
			
			/// <summary>
			///  AAPT resource value: 0x7f09010f
			/// </summary>
			public const int Vernacular_P0_Iacceptthe91product_name93termsofservice46 = 2131296527;
			
			/// <summary>
			///  AAPT resource value: 0x7f090110
			/// </summary>
			public const int Vernacular_P0_Initializing = 2131296528;
			
			/// <summary>
			///  AAPT resource value: 0x7f090111
			/// </summary>
			public const int Vernacular_P0_Introduction = 2131296529;
			
			/// <summary>
			///  AAPT resource value: 0x7f090112
			/// </summary>
			public const int Vernacular_P0_Invalidconfirmationcode33 = 2131296530;
			
			/// <summary>
			///  AAPT resource value: 0x7f090113
			/// </summary>
			public const int Vernacular_P0_Invalidstreamfor1230125 = 2131296531;
			
			/// <summary>
			///  AAPT resource value: 0x7f090114
			/// </summary>
			public const int Vernacular_P0_Justnow = 2131296532;
			
			/// <summary>
			///  AAPT resource value: 0x7f090115
			/// </summary>
			public const int Vernacular_P0_Keepfavoritescloseathandandsharemusicyoulove46 = 2131296533;
			
			/// <summary>
			///  AAPT resource value: 0x7f090116
			/// </summary>
			public const int Vernacular_P0_Last = 2131296534;
			
			/// <summary>
			///  AAPT resource value: 0x7f090119
			/// </summary>
			public const int Vernacular_P0_LastName = 2131296537;
			
			/// <summary>
			///  AAPT resource value: 0x7f09011a
			/// </summary>
			public const int Vernacular_P0_LastWeek = 2131296538;
			
			/// <summary>
			///  AAPT resource value: 0x7f090117
			/// </summary>
			public const int Vernacular_P0_Lastchecked581230125 = 2131296535;
			
			/// <summary>
			///  AAPT resource value: 0x7f090118
			/// </summary>
			public const int Vernacular_P0_Lastchecked58never = 2131296536;
			
			/// <summary>
			///  AAPT resource value: 0x7f09011b
			/// </summary>
			public const int Vernacular_P0_Loading464646 = 2131296539;
			
			/// <summary>
			///  AAPT resource value: 0x7f09011c
			/// </summary>
			public const int Vernacular_P0_Location = 2131296540;
			
			/// <summary>
			///  AAPT resource value: 0x7f09011d
			/// </summary>
			public const int Vernacular_P0_Loginfailed = 2131296541;
			
			/// <summary>
			///  AAPT resource value: 0x7f090062
			/// </summary>
			public const int Vernacular_P0_M_123012539s = 2131296354;
			
			/// <summary>
			///  AAPT resource value: 0x7f090065
			/// </summary>
			public const int Vernacular_P0_M_123012539sCollection = 2131296357;
			
			/// <summary>
			///  AAPT resource value: 0x7f090068
			/// </summary>
			public const int Vernacular_P0_M_123012539sHeavyRotation = 2131296360;
			
			/// <summary>
			///  AAPT resource value: 0x7f09006b
			/// </summary>
			public const int Vernacular_P0_M_123012539sHistory = 2131296363;
			
			/// <summary>
			///  AAPT resource value: 0x7f09006e
			/// </summary>
			public const int Vernacular_P0_M_123012539sPlaylists = 2131296366;
			
			/// <summary>
			///  AAPT resource value: 0x7f090071
			/// </summary>
			public const int Vernacular_P0_M_123012539sQueue = 2131296369;
			
			/// <summary>
			///  AAPT resource value: 0x7f090077
			/// </summary>
			public const int Vernacular_P0_M_123012539sRecentActivity = 2131296375;
			
			/// <summary>
			///  AAPT resource value: 0x7f090074
			/// </summary>
			public const int Vernacular_P0_M_123012539squeueisempty46 = 2131296372;
			
			/// <summary>
			///  AAPT resource value: 0x7f09007a
			/// </summary>
			public const int Vernacular_P0_M_1230125addedsomemusictohiscollection46 = 2131296378;
			
			/// <summary>
			///  AAPT resource value: 0x7f090086
			/// </summary>
			public const int Vernacular_P0_M_1230125doesn39thaveacollection46 = 2131296390;
			
			/// <summary>
			///  AAPT resource value: 0x7f090089
			/// </summary>
			public const int Vernacular_P0_M_1230125doesn39thaveanyplaylists46 = 2131296393;
			
			/// <summary>
			///  AAPT resource value: 0x7f09008e
			/// </summary>
			public const int Vernacular_P0_M_1230125hasn39tplayedanymusic46 = 2131296398;
			
			/// <summary>
			///  AAPT resource value: 0x7f090091
			/// </summary>
			public const int Vernacular_P0_M_1230125hasnoactivity46 = 2131296401;
			
			/// <summary>
			///  AAPT resource value: 0x7f090094
			/// </summary>
			public const int Vernacular_P0_M_1230125hasnofollowers46 = 2131296404;
			
			/// <summary>
			///  AAPT resource value: 0x7f090099
			/// </summary>
			public const int Vernacular_P0_M_1230125isn39tfollowinganybody46 = 2131296409;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b3
			/// </summary>
			public const int Vernacular_P0_M_1230125syncedsomemusictohis91product_name93mobileapp46 = 2131296435;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b5
			/// </summary>
			public const int Vernacular_P0_M_1230125updatedhisplaylist46 = 2131296437;
			
			/// <summary>
			///  AAPT resource value: 0x7f09012a
			/// </summary>
			public const int Vernacular_P0_M_Nobodyisfollowingyou46 = 2131296554;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a2
			/// </summary>
			public const int Vernacular_P0_M_Wedon39thaveanyrecommendationsfor123012546 = 2131296674;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a5
			/// </summary>
			public const int Vernacular_P0_M_Wedon39thaveanyrecommendationsforyou46 = 2131296677;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901af
			/// </summary>
			public const int Vernacular_P0_M_Youaren39tfollowinganybody46 = 2131296687;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b5
			/// </summary>
			public const int Vernacular_P0_M_Youdon39thaveacollection46 = 2131296693;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b8
			/// </summary>
			public const int Vernacular_P0_M_Youdon39thaveanyactivity46 = 2131296696;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901bb
			/// </summary>
			public const int Vernacular_P0_M_Youdon39thaveanyofflineplaylists46 = 2131296699;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901be
			/// </summary>
			public const int Vernacular_P0_M_Youdon39thaveanyplaylists46 = 2131296702;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c3
			/// </summary>
			public const int Vernacular_P0_M_Youhaven39tplayedanymusic46 = 2131296707;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c6
			/// </summary>
			public const int Vernacular_P0_M_Youhaven39tsyncedanysongstoplayoffline46 = 2131296710;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901db
			/// </summary>
			public const int Vernacular_P0_M_Yourqueueisempty46 = 2131296731;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901df
			/// </summary>
			public const int Vernacular_P0_M_Yoursearchhadnoresults46 = 2131296735;
			
			/// <summary>
			///  AAPT resource value: 0x7f090196
			/// </summary>
			public const int Vernacular_P0_M_updated123012539splaylist46 = 2131296662;
			
			/// <summary>
			///  AAPT resource value: 0x7f09011e
			/// </summary>
			public const int Vernacular_P0_Male = 2131296542;
			
			/// <summary>
			///  AAPT resource value: 0x7f09011f
			/// </summary>
			public const int Vernacular_P0_MediaPlayererrorfor1230125 = 2131296543;
			
			/// <summary>
			///  AAPT resource value: 0x7f090120
			/// </summary>
			public const int Vernacular_P0_Millionsofsongs46On45demand4692nNoads46 = 2131296544;
			
			/// <summary>
			///  AAPT resource value: 0x7f090121
			/// </summary>
			public const int Vernacular_P0_More1230125 = 2131296545;
			
			/// <summary>
			///  AAPT resource value: 0x7f090122
			/// </summary>
			public const int Vernacular_P0_Music92neverywhere46 = 2131296546;
			
			/// <summary>
			///  AAPT resource value: 0x7f090123
			/// </summary>
			public const int Vernacular_P0_Network = 2131296547;
			
			/// <summary>
			///  AAPT resource value: 0x7f090124
			/// </summary>
			public const int Vernacular_P0_Networkerrorplaying1230125 = 2131296548;
			
			/// <summary>
			///  AAPT resource value: 0x7f090125
			/// </summary>
			public const int Vernacular_P0_Never = 2131296549;
			
			/// <summary>
			///  AAPT resource value: 0x7f090126
			/// </summary>
			public const int Vernacular_P0_NewPlaylist = 2131296550;
			
			/// <summary>
			///  AAPT resource value: 0x7f090127
			/// </summary>
			public const int Vernacular_P0_NewPlaylist464646 = 2131296551;
			
			/// <summary>
			///  AAPT resource value: 0x7f090128
			/// </summary>
			public const int Vernacular_P0_NewReleases = 2131296552;
			
			/// <summary>
			///  AAPT resource value: 0x7f090129
			/// </summary>
			public const int Vernacular_P0_Nobodyisfollowingyou46 = 2131296553;
			
			/// <summary>
			///  AAPT resource value: 0x7f09012c
			/// </summary>
			public const int Vernacular_P0_NoMobileAccess = 2131296556;
			
			/// <summary>
			///  AAPT resource value: 0x7f09012d
			/// </summary>
			public const int Vernacular_P0_NoNetworkConnection = 2131296557;
			
			/// <summary>
			///  AAPT resource value: 0x7f09012f
			/// </summary>
			public const int Vernacular_P0_NoStorageAvailable = 2131296559;
			
			/// <summary>
			///  AAPT resource value: 0x7f09012e
			/// </summary>
			public const int Vernacular_P0_Nosongstosync = 2131296558;
			
			/// <summary>
			///  AAPT resource value: 0x7f090131
			/// </summary>
			public const int Vernacular_P0_NotNow = 2131296561;
			
			/// <summary>
			///  AAPT resource value: 0x7f090130
			/// </summary>
			public const int Vernacular_P0_Notallowedtoplay1230125 = 2131296560;
			
			/// <summary>
			///  AAPT resource value: 0x7f090132
			/// </summary>
			public const int Vernacular_P0_NowPlaying = 2131296562;
			
			/// <summary>
			///  AAPT resource value: 0x7f090135
			/// </summary>
			public const int Vernacular_P0_OK = 2131296565;
			
			/// <summary>
			///  AAPT resource value: 0x7f090133
			/// </summary>
			public const int Vernacular_P0_Offline = 2131296563;
			
			/// <summary>
			///  AAPT resource value: 0x7f090134
			/// </summary>
			public const int Vernacular_P0_Offline58Nonetworkavailable = 2131296564;
			
			/// <summary>
			///  AAPT resource value: 0x7f090136
			/// </summary>
			public const int Vernacular_P0_Online = 2131296566;
			
			/// <summary>
			///  AAPT resource value: 0x7f090137
			/// </summary>
			public const int Vernacular_P0_Password = 2131296567;
			
			/// <summary>
			///  AAPT resource value: 0x7f090139
			/// </summary>
			public const int Vernacular_P0_PauseSync = 2131296569;
			
			/// <summary>
			///  AAPT resource value: 0x7f090138
			/// </summary>
			public const int Vernacular_P0_Paused = 2131296568;
			
			/// <summary>
			///  AAPT resource value: 0x7f09013a
			/// </summary>
			public const int Vernacular_P0_PaymentTerms = 2131296570;
			
			/// <summary>
			///  AAPT resource value: 0x7f09013b
			/// </summary>
			public const int Vernacular_P0_People = 2131296571;
			
			/// <summary>
			///  AAPT resource value: 0x7f09013c
			/// </summary>
			public const int Vernacular_P0_Playlists = 2131296572;
			
			/// <summary>
			///  AAPT resource value: 0x7f09013d
			/// </summary>
			public const int Vernacular_P0_Pleasecheckyouremail46 = 2131296573;
			
			/// <summary>
			///  AAPT resource value: 0x7f09013e
			/// </summary>
			public const int Vernacular_P0_Pleaseenteryouremailaddress46 = 2131296574;
			
			/// <summary>
			///  AAPT resource value: 0x7f09013f
			/// </summary>
			public const int Vernacular_P0_Pleaseexplainyourproblem46 = 2131296575;
			
			/// <summary>
			///  AAPT resource value: 0x7f090140
			/// </summary>
			public const int Vernacular_P0_Popularon91product_name93 = 2131296576;
			
			/// <summary>
			///  AAPT resource value: 0x7f090141
			/// </summary>
			public const int Vernacular_P0_PrivacyPolicy = 2131296577;
			
			/// <summary>
			///  AAPT resource value: 0x7f090142
			/// </summary>
			public const int Vernacular_P0_Queue = 2131296578;
			
			/// <summary>
			///  AAPT resource value: 0x7f090143
			/// </summary>
			public const int Vernacular_P0_Queueupmusictoplaylaterusing91product_name93ontheweb46 = 2131296579;
			
			/// <summary>
			///  AAPT resource value: 0x7f090144
			/// </summary>
			public const int Vernacular_P0_Quit = 2131296580;
			
			/// <summary>
			///  AAPT resource value: 0x7f090145
			/// </summary>
			public const int Vernacular_P0_RecentActivity = 2131296581;
			
			/// <summary>
			///  AAPT resource value: 0x7f090146
			/// </summary>
			public const int Vernacular_P0_Recommendations = 2131296582;
			
			/// <summary>
			///  AAPT resource value: 0x7f090147
			/// </summary>
			public const int Vernacular_P0_Recommended = 2131296583;
			
			/// <summary>
			///  AAPT resource value: 0x7f090148
			/// </summary>
			public const int Vernacular_P0_Redeem = 2131296584;
			
			/// <summary>
			///  AAPT resource value: 0x7f090149
			/// </summary>
			public const int Vernacular_P0_RedeemGiftCard = 2131296585;
			
			/// <summary>
			///  AAPT resource value: 0x7f09014a
			/// </summary>
			public const int Vernacular_P0_Registerforyourfreetrial = 2131296586;
			
			/// <summary>
			///  AAPT resource value: 0x7f09014b
			/// </summary>
			public const int Vernacular_P0_Registration = 2131296587;
			
			/// <summary>
			///  AAPT resource value: 0x7f09014c
			/// </summary>
			public const int Vernacular_P0_RemovefromCollection = 2131296588;
			
			/// <summary>
			///  AAPT resource value: 0x7f09014d
			/// </summary>
			public const int Vernacular_P0_RemovefromMobile = 2131296589;
			
			/// <summary>
			///  AAPT resource value: 0x7f09014e
			/// </summary>
			public const int Vernacular_P0_RemovefromthisPlaylist = 2131296590;
			
			/// <summary>
			///  AAPT resource value: 0x7f09014f
			/// </summary>
			public const int Vernacular_P0_RequiredUpdateAvailable = 2131296591;
			
			/// <summary>
			///  AAPT resource value: 0x7f090150
			/// </summary>
			public const int Vernacular_P0_Resultsfor34123012534 = 2131296592;
			
			/// <summary>
			///  AAPT resource value: 0x7f090151
			/// </summary>
			public const int Vernacular_P0_ResumeSync = 2131296593;
			
			/// <summary>
			///  AAPT resource value: 0x7f090152
			/// </summary>
			public const int Vernacular_P0_Retry = 2131296594;
			
			/// <summary>
			///  AAPT resource value: 0x7f090153
			/// </summary>
			public const int Vernacular_P0_Save = 2131296595;
			
			/// <summary>
			///  AAPT resource value: 0x7f090154
			/// </summary>
			public const int Vernacular_P0_Search = 2131296596;
			
			/// <summary>
			///  AAPT resource value: 0x7f090155
			/// </summary>
			public const int Vernacular_P0_Searchforaplaylist44orstartonebyfindingasongtoaddandusingthe43button46 = 2131296597;
			
			/// <summary>
			///  AAPT resource value: 0x7f090156
			/// </summary>
			public const int Vernacular_P0_Searchformusic44andaddittoyourcollectionusingthe43buttons46 = 2131296598;
			
			/// <summary>
			///  AAPT resource value: 0x7f090157
			/// </summary>
			public const int Vernacular_P0_Searchformusicorplayliststoaddtoyourcollection46 = 2131296599;
			
			/// <summary>
			///  AAPT resource value: 0x7f090158
			/// </summary>
			public const int Vernacular_P0_SelectyourBirthdate = 2131296600;
			
			/// <summary>
			///  AAPT resource value: 0x7f090159
			/// </summary>
			public const int Vernacular_P0_SelectyourGender = 2131296601;
			
			/// <summary>
			///  AAPT resource value: 0x7f09015a
			/// </summary>
			public const int Vernacular_P0_Settings = 2131296602;
			
			/// <summary>
			///  AAPT resource value: 0x7f09015b
			/// </summary>
			public const int Vernacular_P0_Show = 2131296603;
			
			/// <summary>
			///  AAPT resource value: 0x7f09015c
			/// </summary>
			public const int Vernacular_P0_Showmorealbums = 2131296604;
			
			/// <summary>
			///  AAPT resource value: 0x7f09015d
			/// </summary>
			public const int Vernacular_P0_Showmoreartists = 2131296605;
			
			/// <summary>
			///  AAPT resource value: 0x7f09015e
			/// </summary>
			public const int Vernacular_P0_Showmoreitems = 2131296606;
			
			/// <summary>
			///  AAPT resource value: 0x7f09015f
			/// </summary>
			public const int Vernacular_P0_Showmorepeople = 2131296607;
			
			/// <summary>
			///  AAPT resource value: 0x7f090160
			/// </summary>
			public const int Vernacular_P0_Showmoreplaylists = 2131296608;
			
			/// <summary>
			///  AAPT resource value: 0x7f090161
			/// </summary>
			public const int Vernacular_P0_Showmoresongs = 2131296609;
			
			/// <summary>
			///  AAPT resource value: 0x7f090162
			/// </summary>
			public const int Vernacular_P0_Shuffle = 2131296610;
			
			/// <summary>
			///  AAPT resource value: 0x7f090163
			/// </summary>
			public const int Vernacular_P0_SignIn = 2131296611;
			
			/// <summary>
			///  AAPT resource value: 0x7f090165
			/// </summary>
			public const int Vernacular_P0_SignUp = 2131296613;
			
			/// <summary>
			///  AAPT resource value: 0x7f090166
			/// </summary>
			public const int Vernacular_P0_SignUp40Step1230125of341 = 2131296614;
			
			/// <summary>
			///  AAPT resource value: 0x7f090164
			/// </summary>
			public const int Vernacular_P0_Signingin464646 = 2131296612;
			
			/// <summary>
			///  AAPT resource value: 0x7f090167
			/// </summary>
			public const int Vernacular_P0_Similarto1230125 = 2131296615;
			
			/// <summary>
			///  AAPT resource value: 0x7f090168
			/// </summary>
			public const int Vernacular_P0_Songs = 2131296616;
			
			/// <summary>
			///  AAPT resource value: 0x7f090169
			/// </summary>
			public const int Vernacular_P0_Source = 2131296617;
			
			/// <summary>
			///  AAPT resource value: 0x7f09016b
			/// </summary>
			public const int Vernacular_P0_StartTrial = 2131296619;
			
			/// <summary>
			///  AAPT resource value: 0x7f09016a
			/// </summary>
			public const int Vernacular_P0_Startingsync464646 = 2131296618;
			
			/// <summary>
			///  AAPT resource value: 0x7f09016c
			/// </summary>
			public const int Vernacular_P0_StreamHigh45QualityAudio = 2131296620;
			
			/// <summary>
			///  AAPT resource value: 0x7f09016d
			/// </summary>
			public const int Vernacular_P0_SubmitLog = 2131296621;
			
			/// <summary>
			///  AAPT resource value: 0x7f09016e
			/// </summary>
			public const int Vernacular_P0_Subscribe = 2131296622;
			
			/// <summary>
			///  AAPT resource value: 0x7f09016f
			/// </summary>
			public const int Vernacular_P0_Subscribed = 2131296623;
			
			/// <summary>
			///  AAPT resource value: 0x7f090170
			/// </summary>
			public const int Vernacular_P0_SubscribeNow = 2131296624;
			
			/// <summary>
			///  AAPT resource value: 0x7f090171
			/// </summary>
			public const int Vernacular_P0_Sync = 2131296625;
			
			/// <summary>
			///  AAPT resource value: 0x7f090172
			/// </summary>
			public const int Vernacular_P0_SyncAutomatically = 2131296626;
			
			/// <summary>
			///  AAPT resource value: 0x7f090173
			/// </summary>
			public const int Vernacular_P0_Synccomplete = 2131296627;
			
			/// <summary>
			///  AAPT resource value: 0x7f090174
			/// </summary>
			public const int Vernacular_P0_Synced1230125song = 2131296628;
			
			/// <summary>
			///  AAPT resource value: 0x7f090176
			/// </summary>
			public const int Vernacular_P0_SyncedOnly = 2131296630;
			
			/// <summary>
			///  AAPT resource value: 0x7f090177
			/// </summary>
			public const int Vernacular_P0_Syncing = 2131296631;
			
			/// <summary>
			///  AAPT resource value: 0x7f090178
			/// </summary>
			public const int Vernacular_P0_Syncing1230125 = 2131296632;
			
			/// <summary>
			///  AAPT resource value: 0x7f090179
			/// </summary>
			public const int Vernacular_P0_Syncing1230125song = 2131296633;
			
			/// <summary>
			///  AAPT resource value: 0x7f09017b
			/// </summary>
			public const int Vernacular_P0_SynctoMobile = 2131296635;
			
			/// <summary>
			///  AAPT resource value: 0x7f09017c
			/// </summary>
			public const int Vernacular_P0_TermsofService = 2131296636;
			
			/// <summary>
			///  AAPT resource value: 0x7f09017d
			/// </summary>
			public const int Vernacular_P0_ThankYou33 = 2131296637;
			
			/// <summary>
			///  AAPT resource value: 0x7f09017e
			/// </summary>
			public const int Vernacular_P0_Thankyouforhelpingustroubleshootandimprove91product_name9346 = 2131296638;
			
			/// <summary>
			///  AAPT resource value: 0x7f09017f
			/// </summary>
			public const int Vernacular_P0_Theapplication34123012534wouldliketoaccessyour91product_name93account46 = 2131296639;
			
			/// <summary>
			///  AAPT resource value: 0x7f090180
			/// </summary>
			public const int Vernacular_P0_Themusicwillnotbere45synced44butisbeingconvertedtoanewformat46Text45onlyinformationwillbere45synced46 = 2131296640;
			
			/// <summary>
			///  AAPT resource value: 0x7f090181
			/// </summary>
			public const int Vernacular_P0_Thepasswordsyouentereddidnotmatch46 = 2131296641;
			
			/// <summary>
			///  AAPT resource value: 0x7f090182
			/// </summary>
			public const int Vernacular_P0_Thepasswordyouenteredistooshort46 = 2131296642;
			
			/// <summary>
			///  AAPT resource value: 0x7f090183
			/// </summary>
			public const int Vernacular_P0_ThisWeek = 2131296643;
			
			/// <summary>
			///  AAPT resource value: 0x7f090184
			/// </summary>
			public const int Vernacular_P0_Title = 2131296644;
			
			/// <summary>
			///  AAPT resource value: 0x7f090185
			/// </summary>
			public const int Vernacular_P0_TopAlbums = 2131296645;
			
			/// <summary>
			///  AAPT resource value: 0x7f090186
			/// </summary>
			public const int Vernacular_P0_TopCharts = 2131296646;
			
			/// <summary>
			///  AAPT resource value: 0x7f090187
			/// </summary>
			public const int Vernacular_P0_TopSongs = 2131296647;
			
			/// <summary>
			///  AAPT resource value: 0x7f090188
			/// </summary>
			public const int Vernacular_P0_Trial451230125daysremaining = 2131296648;
			
			/// <summary>
			///  AAPT resource value: 0x7f090189
			/// </summary>
			public const int Vernacular_P0_Trial45EndsToday = 2131296649;
			
			/// <summary>
			///  AAPT resource value: 0x7f09018a
			/// </summary>
			public const int Vernacular_P0_Trial45EndsTomorrow = 2131296650;
			
			/// <summary>
			///  AAPT resource value: 0x7f09018b
			/// </summary>
			public const int Vernacular_P0_Try91product_name93forFree = 2131296651;
			
			/// <summary>
			///  AAPT resource value: 0x7f09018c
			/// </summary>
			public const int Vernacular_P0_TwoWeeksAgo = 2131296652;
			
			/// <summary>
			///  AAPT resource value: 0x7f09018d
			/// </summary>
			public const int Vernacular_P0_Unabletosync1230125song = 2131296653;
			
			/// <summary>
			///  AAPT resource value: 0x7f09018f
			/// </summary>
			public const int Vernacular_P0_Unfollow = 2131296655;
			
			/// <summary>
			///  AAPT resource value: 0x7f090190
			/// </summary>
			public const int Vernacular_P0_Unknown = 2131296656;
			
			/// <summary>
			///  AAPT resource value: 0x7f090191
			/// </summary>
			public const int Vernacular_P0_Unknownplaybackerrorfor1230125 = 2131296657;
			
			/// <summary>
			///  AAPT resource value: 0x7f090192
			/// </summary>
			public const int Vernacular_P0_Unplugyourphonefromyourcomputerorturnoffmassstorageinordertouseofflineplayback46 = 2131296658;
			
			/// <summary>
			///  AAPT resource value: 0x7f090193
			/// </summary>
			public const int Vernacular_P0_Update = 2131296659;
			
			/// <summary>
			///  AAPT resource value: 0x7f090194
			/// </summary>
			public const int Vernacular_P0_UpdateAvailable = 2131296660;
			
			/// <summary>
			///  AAPT resource value: 0x7f090198
			/// </summary>
			public const int Vernacular_P0_UpdatingSyncedMusic = 2131296664;
			
			/// <summary>
			///  AAPT resource value: 0x7f090199
			/// </summary>
			public const int Vernacular_P0_Upgrade = 2131296665;
			
			/// <summary>
			///  AAPT resource value: 0x7f09019a
			/// </summary>
			public const int Vernacular_P0_UpgradeNow = 2131296666;
			
			/// <summary>
			///  AAPT resource value: 0x7f09019b
			/// </summary>
			public const int Vernacular_P0_User = 2131296667;
			
			/// <summary>
			///  AAPT resource value: 0x7f09019c
			/// </summary>
			public const int Vernacular_P0_Username = 2131296668;
			
			/// <summary>
			///  AAPT resource value: 0x7f09019d
			/// </summary>
			public const int Vernacular_P0_UsersList = 2131296669;
			
			/// <summary>
			///  AAPT resource value: 0x7f09019e
			/// </summary>
			public const int Vernacular_P0_Version1230125 = 2131296670;
			
			/// <summary>
			///  AAPT resource value: 0x7f09019f
			/// </summary>
			public const int Vernacular_P0_Waitingtosync1230125song = 2131296671;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a1
			/// </summary>
			public const int Vernacular_P0_Wedon39thaveanyrecommendationsfor123012546 = 2131296673;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a4
			/// </summary>
			public const int Vernacular_P0_Wedon39thaveanyrecommendationsforyou46 = 2131296676;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a7
			/// </summary>
			public const int Vernacular_P0_Wejustsentamessageto1230125withalinktofinishsigningup46 = 2131296679;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a8
			/// </summary>
			public const int Vernacular_P0_Welcometo91product_name93 = 2131296680;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a9
			/// </summary>
			public const int Vernacular_P0_Wewillfirstsendamessagetoverifytheaddressyouprovide46Clickthelinkinthemessagetofinishsigningup46Youcandothisfromyourcomputerormobiledevice46 = 2131296681;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901aa
			/// </summary>
			public const int Vernacular_P0_Wi45FiConnectionNeeded = 2131296682;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901ab
			/// </summary>
			public const int Vernacular_P0_Wi45FiOnly = 2131296683;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901ac
			/// </summary>
			public const int Vernacular_P0_You = 2131296684;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901ae
			/// </summary>
			public const int Vernacular_P0_Youaren39tfollowinganybody46 = 2131296686;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b1
			/// </summary>
			public const int Vernacular_P0_Youarenowsubscribedto91product_name93Unlimited33Enjoythemusic33 = 2131296689;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b2
			/// </summary>
			public const int Vernacular_P0_Youaresignedinto91product_name93as58 = 2131296690;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b3
			/// </summary>
			public const int Vernacular_P0_Youcanredeemyourgiftcardnow46 = 2131296691;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b4
			/// </summary>
			public const int Vernacular_P0_Youdon39thaveacollection46 = 2131296692;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901b7
			/// </summary>
			public const int Vernacular_P0_Youdon39thaveanyactivity46 = 2131296695;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901ba
			/// </summary>
			public const int Vernacular_P0_Youdon39thaveanyofflineplaylists46 = 2131296698;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901bd
			/// </summary>
			public const int Vernacular_P0_Youdon39thaveanyplaylists46 = 2131296701;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c0
			/// </summary>
			public const int Vernacular_P0_Youhavebeenloggedoutasourtokenhasexpired46 = 2131296704;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c1
			/// </summary>
			public const int Vernacular_P0_Youhavebeenloggedoutbecauseyoustartedplayingfromanotherlocation46Youcanresumefromthislocationbylogginginagain46 = 2131296705;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c2
			/// </summary>
			public const int Vernacular_P0_Youhaven39tplayedanymusic46 = 2131296706;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c5
			/// </summary>
			public const int Vernacular_P0_Youhaven39tsyncedanysongstoplayoffline46 = 2131296709;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c8
			/// </summary>
			public const int Vernacular_P0_YoumayrevokeaccessatanytimebyvisitingyourSettingspageat1091website_url9310 = 2131296712;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901c9
			/// </summary>
			public const int Vernacular_P0_Youmustacceptthetermsofserviceinordertousethe91product_name93service46 = 2131296713;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901ca
			/// </summary>
			public const int Vernacular_P0_Youmustenteryouremailaddress = 2131296714;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901cb
			/// </summary>
			public const int Vernacular_P0_Youmustenteryouremailaddressandpassword46 = 2131296715;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901cc
			/// </summary>
			public const int Vernacular_P0_Youmustfilloutalloftheformfields46 = 2131296716;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901cd
			/// </summary>
			public const int Vernacular_P0_Youmusthavean91product_name93Unlimitedsubscriptioninordertousethemobileapps46Youcurrentlyhavean91product_name93Websubscription46Youcancontinuetousethemobileapponlytolistento30secondpreviewclips46Pleaseupgradeyoursubscriptiontousethemobileapp39sfullfeatures46 = 2131296717;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d1
			/// </summary>
			public const int Vernacular_P0_YourDeviceisFull = 2131296721;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d7
			/// </summary>
			public const int Vernacular_P0_YourNetwork = 2131296727;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901ce
			/// </summary>
			public const int Vernacular_P0_Yourbirthdatewillnotbevisibletothepublic46 = 2131296718;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901cf
			/// </summary>
			public const int Vernacular_P0_Yourcomplimentarysubscriptioncreditendstoday46Visit91website_url93fromyourcomputerformoreinformation44orsubscribenow33 = 2131296719;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d0
			/// </summary>
			public const int Vernacular_P0_Yourcomplimentarysubscriptioncreditendstomorrow46Visit91website_url93fromyourcomputerformoreinformation44orsubscribenow33 = 2131296720;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d2
			/// </summary>
			public const int Vernacular_P0_Yourfreetrialends123012546Visit91website_url93fromyourcomputerformoreinformation44orsubscribenow33 = 2131296722;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d3
			/// </summary>
			public const int Vernacular_P0_Yourfreetrialendstomorrow46Visit91website_url93fromyourcomputerformoreinformation44orsubscribenow33 = 2131296723;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d4
			/// </summary>
			public const int Vernacular_P0_Yourfreetrialisendingtoday46Visit91website_url93fromyourcomputerformoreinformation44orsubscribenow33 = 2131296724;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d5
			/// </summary>
			public const int Vernacular_P0_Yourheavyrotationisaselectionofyourtopalbums46 = 2131296725;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d6
			/// </summary>
			public const int Vernacular_P0_Yourmusicispausedbecauseyoustartedplayingfromanotherlocation46 = 2131296726;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d8
			/// </summary>
			public const int Vernacular_P0_Yournetwork39sactivityisbasedonpeopleyoufollow46 = 2131296728;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901d9
			/// </summary>
			public const int Vernacular_P0_Yournetwork39sheavyrotationisaselectionofyourfriends39topalbums46 = 2131296729;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901da
			/// </summary>
			public const int Vernacular_P0_Yourqueueisempty46 = 2131296730;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901dd
			/// </summary>
			public const int Vernacular_P0_Yours = 2131296733;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901de
			/// </summary>
			public const int Vernacular_P0_Yoursearchhadnoresults46 = 2131296734;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901e1
			/// </summary>
			public const int Vernacular_P0_Yourtrialof91product_name93mobileaccessstartsnow46Enjoyunlimitedmusiconyourmobiledevices46 = 2131296737;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901e2
			/// </summary>
			public const int Vernacular_P0_Yourusernamewillbeusedinthepubliclinktoyourprofile46Youcanalwayschangeitlater46 = 2131296738;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901e3
			/// </summary>
			public const int Vernacular_P0_Youshouldonlyallowapplicationsthatyoutrusttoaccessyour91product_name93account46 = 2131296739;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901e4
			/// </summary>
			public const int Vernacular_P0_Youstartedplayingmusicelsewhere46 = 2131296740;
			
			/// <summary>
			///  AAPT resource value: 0x7f090195
			/// </summary>
			public const int Vernacular_P0_updated123012539splaylist46 = 2131296661;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901ad
			/// </summary>
			public const int Vernacular_P0_you64example46com = 2131296685;
			
			/// <summary>
			///  AAPT resource value: 0x7f09007c
			/// </summary>
			public const int Vernacular_P1_1230125album = 2131296380;
			
			/// <summary>
			///  AAPT resource value: 0x7f09007e
			/// </summary>
			public const int Vernacular_P1_1230125albumfound = 2131296382;
			
			/// <summary>
			///  AAPT resource value: 0x7f090080
			/// </summary>
			public const int Vernacular_P1_1230125artistfound = 2131296384;
			
			/// <summary>
			///  AAPT resource value: 0x7f090082
			/// </summary>
			public const int Vernacular_P1_1230125dayago = 2131296386;
			
			/// <summary>
			///  AAPT resource value: 0x7f090084
			/// </summary>
			public const int Vernacular_P1_1230125dayofsubscriptioncreditremaining = 2131296388;
			
			/// <summary>
			///  AAPT resource value: 0x7f090097
			/// </summary>
			public const int Vernacular_P1_1230125hourago = 2131296407;
			
			/// <summary>
			///  AAPT resource value: 0x7f09009c
			/// </summary>
			public const int Vernacular_P1_1230125itemfound = 2131296412;
			
			/// <summary>
			///  AAPT resource value: 0x7f09009f
			/// </summary>
			public const int Vernacular_P1_1230125minuteago = 2131296415;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a1
			/// </summary>
			public const int Vernacular_P1_1230125monthago = 2131296417;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a3
			/// </summary>
			public const int Vernacular_P1_1230125personfound = 2131296419;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900a5
			/// </summary>
			public const int Vernacular_P1_1230125playlistfound = 2131296421;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ab
			/// </summary>
			public const int Vernacular_P1_1230125secondago = 2131296427;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900ad
			/// </summary>
			public const int Vernacular_P1_1230125song = 2131296429;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900af
			/// </summary>
			public const int Vernacular_P1_1230125songfound = 2131296431;
			
			/// <summary>
			///  AAPT resource value: 0x7f0900b7
			/// </summary>
			public const int Vernacular_P1_1230125weekago = 2131296439;
			
			/// <summary>
			///  AAPT resource value: 0x7f090175
			/// </summary>
			public const int Vernacular_P1_Synced1230125song = 2131296629;
			
			/// <summary>
			///  AAPT resource value: 0x7f09017a
			/// </summary>
			public const int Vernacular_P1_Syncing1230125song = 2131296634;
			
			/// <summary>
			///  AAPT resource value: 0x7f09018e
			/// </summary>
			public const int Vernacular_P1_Unabletosync1230125song = 2131296654;
			
			/// <summary>
			///  AAPT resource value: 0x7f0901a0
			/// </summary>
			public const int Vernacular_P1_Waitingtosync1230125song = 2131296672;
			
			/// <summary>
			///  AAPT resource value: 0x7f09004e
			/// </summary>
			public const int about_section_header = 2131296334;
			
			/// <summary>
			///  AAPT resource value: 0x7f09004b
			/// </summary>
			public const int account_section_header = 2131296331;
			
			/// <summary>
			///  AAPT resource value: 0x7f090005
			/// </summary>
			public const int activity = 2131296261;
			
			/// <summary>
			///  AAPT resource value: 0x7f090017
			/// </summary>
			public const int add_to_playlist = 2131296279;
			
			/// <summary>
			///  AAPT resource value: 0x7f090009
			/// </summary>
			public const int album_list = 2131296265;
			
			/// <summary>
			///  AAPT resource value: 0x7f090023
			/// </summary>
			public const int allow = 2131296291;
			
			/// <summary>
			///  AAPT resource value: 0x7f090051
			/// </summary>
			public const int always = 2131296337;
			
			/// <summary>
			///  AAPT resource value: 0x7f09000a
			/// </summary>
			public const int artist_details = 2131296266;
			
			/// <summary>
			///  AAPT resource value: 0x7f09000c
			/// </summary>
			public const int authorize_app = 2131296268;
			
			/// <summary>
			///  AAPT resource value: 0x7f090042
			/// </summary>
			public const int birthdate_button = 2131296322;
			
			/// <summary>
			///  AAPT resource value: 0x7f090043
			/// </summary>
			public const int birthdate_desc = 2131296323;
			
			/// <summary>
			///  AAPT resource value: 0x7f090000
			/// </summary>
			public const int collection = 2131296256;
			
			/// <summary>
			///  AAPT resource value: 0x7f09003a
			/// </summary>
			public const int confirm = 2131296314;
			
			/// <summary>
			///  AAPT resource value: 0x7f09003b
			/// </summary>
			public const int confirm_hint = 2131296315;
			
			/// <summary>
			///  AAPT resource value: 0x7f09004f
			/// </summary>
			public const int connection = 2131296335;
			
			/// <summary>
			///  AAPT resource value: 0x7f09001e
			/// </summary>
			public const int continue_text = 2131296286;
			
			/// <summary>
			///  AAPT resource value: 0x7f09005c
			/// </summary>
			public const int couldnt_load_content = 2131296348;
			
			/// <summary>
			///  AAPT resource value: 0x7f090022
			/// </summary>
			public const int deny = 2131296290;
			
			/// <summary>
			///  AAPT resource value: 0x7f090018
			/// </summary>
			public const int done = 2131296280;
			
			/// <summary>
			///  AAPT resource value: 0x7f09001b
			/// </summary>
			public const int email = 2131296283;
			
			/// <summary>
			///  AAPT resource value: 0x7f090015
			/// </summary>
			public const int empty = 2131296277;
			
			/// <summary>
			///  AAPT resource value: 0x7f090019
			/// </summary>
			public const int error = 2131296281;
			
			/// <summary>
			///  AAPT resource value: 0x7f09002f
			/// </summary>
			public const int example_email_address = 2131296303;
			
			/// <summary>
			///  AAPT resource value: 0x7f090035
			/// </summary>
			public const int first_name = 2131296309;
			
			/// <summary>
			///  AAPT resource value: 0x7f090036
			/// </summary>
			public const int first_name_hint = 2131296310;
			
			/// <summary>
			///  AAPT resource value: 0x7f090020
			/// </summary>
			public const int followers = 2131296288;
			
			/// <summary>
			///  AAPT resource value: 0x7f090021
			/// </summary>
			public const int following = 2131296289;
			
			/// <summary>
			///  AAPT resource value: 0x7f090041
			/// </summary>
			public const int gender_button = 2131296321;
			
			/// <summary>
			///  AAPT resource value: 0x7f090004
			/// </summary>
			public const int heavy_rotation = 2131296260;
			
			/// <summary>
			///  AAPT resource value: 0x7f090057
			/// </summary>
			public const int help = 2131296343;
			
			/// <summary>
			///  AAPT resource value: 0x7f090006
			/// </summary>
			public const int history = 2131296262;
			
			/// <summary>
			///  AAPT resource value: 0x7f090046
			/// </summary>
			public const int home = 2131296326;
			
			/// <summary>
			///  AAPT resource value: 0x7f090029
			/// </summary>
			public const int intro_list_desc_1 = 2131296297;
			
			/// <summary>
			///  AAPT resource value: 0x7f09002b
			/// </summary>
			public const int intro_list_desc_2 = 2131296299;
			
			/// <summary>
			///  AAPT resource value: 0x7f09002d
			/// </summary>
			public const int intro_list_desc_3 = 2131296301;
			
			/// <summary>
			///  AAPT resource value: 0x7f090028
			/// </summary>
			public const int intro_list_title_1 = 2131296296;
			
			/// <summary>
			///  AAPT resource value: 0x7f09002a
			/// </summary>
			public const int intro_list_title_2 = 2131296298;
			
			/// <summary>
			///  AAPT resource value: 0x7f09002c
			/// </summary>
			public const int intro_list_title_3 = 2131296300;
			
			/// <summary>
			///  AAPT resource value: 0x7f090027
			/// </summary>
			public const int intro_view_description = 2131296295;
			
			/// <summary>
			///  AAPT resource value: 0x7f090026
			/// </summary>
			public const int intro_view_title = 2131296294;
			
			/// <summary>
			///  AAPT resource value: 0x7f09000b
			/// </summary>
			public const int introduction = 2131296267;
			
			/// <summary>
			///  AAPT resource value: 0x7f090037
			/// </summary>
			public const int last_name = 2131296311;
			
			/// <summary>
			///  AAPT resource value: 0x7f090038
			/// </summary>
			public const int last_name_hint = 2131296312;
			
			/// <summary>
			///  AAPT resource value: 0x7f09001d
			/// </summary>
			public const int loading = 2131296285;
			
			/// <summary>
			///  AAPT resource value: 0x7f09003c
			/// </summary>
			public const int location = 2131296316;
			
			/// <summary>
			///  AAPT resource value: 0x7f09003d
			/// </summary>
			public const int location_hint = 2131296317;
			
			/// <summary>
			///  AAPT resource value: 0x7f09001a
			/// </summary>
			public const int login = 2131296282;
			
			/// <summary>
			///  AAPT resource value: 0x7f09002e
			/// </summary>
			public const int login_in_progress = 2131296302;
			
			/// <summary>
			///  AAPT resource value: 0x7f090049
			/// </summary>
			public const int menuitem_search = 2131296329;
			
			/// <summary>
			///  AAPT resource value: 0x7f090047
			/// </summary>
			public const int menuitem_settings = 2131296327;
			
			/// <summary>
			///  AAPT resource value: 0x7f090048
			/// </summary>
			public const int menuitem_sync = 2131296328;
			
			/// <summary>
			///  AAPT resource value: 0x7f09004c
			/// </summary>
			public const int network_section_header = 2131296332;
			
			/// <summary>
			///  AAPT resource value: 0x7f090052
			/// </summary>
			public const int never = 2131296338;
			
			/// <summary>
			///  AAPT resource value: 0x7f090007
			/// </summary>
			public const int new_releases = 2131296263;
			
			/// <summary>
			///  AAPT resource value: 0x7f090025
			/// </summary>
			public const int no_external_storage = 2131296293;
			
			/// <summary>
			///  AAPT resource value: 0x7f09001f
			/// </summary>
			public const int now_playing = 2131296287;
			
			/// <summary>
			///  AAPT resource value: 0x7f09005f
			/// </summary>
			public const int oi_selbevio = 2131296351;
			
			/// <summary>
			///  AAPT resource value: 0x7f09001c
			/// </summary>
			public const int password = 2131296284;
			
			/// <summary>
			///  AAPT resource value: 0x7f090039
			/// </summary>
			public const int password_hint = 2131296313;
			
			/// <summary>
			///  AAPT resource value: 0x7f090002
			/// </summary>
			public const int playlists = 2131296258;
			
			/// <summary>
			///  AAPT resource value: 0x7f090056
			/// </summary>
			public const int privacy_policy = 2131296342;
			
			/// <summary>
			///  AAPT resource value: 0x7f090003
			/// </summary>
			public const int queue = 2131296259;
			
			/// <summary>
			///  AAPT resource value: 0x7f09005e
			/// </summary>
			public const int selbevio = 2131296350;
			
			/// <summary>
			///  AAPT resource value: 0x7f09000e
			/// </summary>
			public const int recommendations = 2131296270;
			
			/// <summary>
			///  AAPT resource value: 0x7f09000d
			/// </summary>
			public const int recommended = 2131296269;
			
			/// <summary>
			///  AAPT resource value: 0x7f090058
			/// </summary>
			public const int redeem_gift_card = 2131296344;
			
			/// <summary>
			///  AAPT resource value: 0x7f090011
			/// </summary>
			public const int registration = 2131296273;
			
			/// <summary>
			///  AAPT resource value: 0x7f09005d
			/// </summary>
			public const int retry = 2131296349;
			
			/// <summary>
			///  AAPT resource value: 0x7f090044
			/// </summary>
			public const int save = 2131296324;
			
			/// <summary>
			///  AAPT resource value: 0x7f09005a
			/// </summary>
			public const int search_hint = 2131296346;
			
			/// <summary>
			///  AAPT resource value: 0x7f09005b
			/// </summary>
			public const int search_settings_description = 2131296347;
			
			/// <summary>
			///  AAPT resource value: 0x7f09004a
			/// </summary>
			public const int settings_title = 2131296330;
			
			/// <summary>
			///  AAPT resource value: 0x7f090024
			/// </summary>
			public const int shuffle = 2131296292;
			
			/// <summary>
			///  AAPT resource value: 0x7f09000f
			/// </summary>
			public const int sign_in = 2131296271;
			
			/// <summary>
			///  AAPT resource value: 0x7f090010
			/// </summary>
			public const int sign_up = 2131296272;
			
			/// <summary>
			///  AAPT resource value: 0x7f090033
			/// </summary>
			public const int sign_up_edit_address = 2131296307;
			
			/// <summary>
			///  AAPT resource value: 0x7f090032
			/// </summary>
			public const int sign_up_please_check_email = 2131296306;
			
			/// <summary>
			///  AAPT resource value: 0x7f090034
			/// </summary>
			public const int sign_up_registration_title = 2131296308;
			
			/// <summary>
			///  AAPT resource value: 0x7f090031
			/// </summary>
			public const int sign_up_verify_text = 2131296305;
			
			/// <summary>
			///  AAPT resource value: 0x7f090030
			/// </summary>
			public const int sign_up_verify_title = 2131296304;
			
			/// <summary>
			///  AAPT resource value: 0x7f090001
			/// </summary>
			public const int songs = 2131296257;
			
			/// <summary>
			///  AAPT resource value: 0x7f090012
			/// </summary>
			public const int source = 2131296274;
			
			/// <summary>
			///  AAPT resource value: 0x7f090045
			/// </summary>
			public const int starting_sync = 2131296325;
			
			/// <summary>
			///  AAPT resource value: 0x7f090050
			/// </summary>
			public const int stream_high_quality = 2131296336;
			
			/// <summary>
			///  AAPT resource value: 0x7f090059
			/// </summary>
			public const int submit_log = 2131296345;
			
			/// <summary>
			///  AAPT resource value: 0x7f090016
			/// </summary>
			public const int sync = 2131296278;
			
			/// <summary>
			///  AAPT resource value: 0x7f090054
			/// </summary>
			public const int sync_automatically = 2131296340;
			
			/// <summary>
			///  AAPT resource value: 0x7f09004d
			/// </summary>
			public const int sync_section_header = 2131296333;
			
			/// <summary>
			///  AAPT resource value: 0x7f090055
			/// </summary>
			public const int terms_of_service = 2131296341;
			
			/// <summary>
			///  AAPT resource value: 0x7f090008
			/// </summary>
			public const int top_charts = 2131296264;
			
			/// <summary>
			///  AAPT resource value: 0x7f090013
			/// </summary>
			public const int user = 2131296275;
			
			/// <summary>
			///  AAPT resource value: 0x7f09003e
			/// </summary>
			public const int username = 2131296318;
			
			/// <summary>
			///  AAPT resource value: 0x7f090040
			/// </summary>
			public const int username_desc = 2131296320;
			
			/// <summary>
			///  AAPT resource value: 0x7f09003f
			/// </summary>
			public const int username_hint = 2131296319;
			
			/// <summary>
			///  AAPT resource value: 0x7f090014
			/// </summary>
			public const int users_list = 2131296276;
			
			/// <summary>
			///  AAPT resource value: 0x7f090053
			/// </summary>
			public const int wifi_only = 2131296339;
			
			private String() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Style
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Style {
			
			/// <summary>
			///  AAPT resource value: 0x7f0a002e
			/// </summary>
			public const int ActionButtonStyle = 2131361838;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a003e
			/// </summary>
			public const int ActivityStreamTitleStyle = 2131361854;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0040
			/// </summary>
			public const int ActivityStreamUserLinkStyle = 2131361856;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a003f
			/// </summary>
			public const int ActivityStreamWhenStyle = 2131361855;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a001e
			/// </summary>
			public const int AlbumShadowBackgroundStyle = 2131361822;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0047
			/// </summary>
			public const int HeavyRotation_columns = 2131361863;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0035
			/// </summary>
			public const int IntroListContainer = 2131361845;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0038
			/// </summary>
			public const int IntroListDescription = 2131361848;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0036
			/// </summary>
			public const int IntroListIcon = 2131361846;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0037
			/// </summary>
			public const int IntroListTitle = 2131361847;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0012
			/// </summary>
			public const int ListEmptyLayoutStyle = 2131361810;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0014
			/// </summary>
			public const int ListEmptyPrimaryTextStyle = 2131361812;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0015
			/// </summary>
			public const int ListEmptySecondaryTextStyle = 2131361813;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0013
			/// </summary>
			public const int ListEmptyTextStyle = 2131361811;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0018
			/// </summary>
			public const int ListItemExplicitStyle = 2131361816;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0017
			/// </summary>
			public const int ListItemNotAvailableStyle = 2131361815;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0019
			/// </summary>
			public const int ListItemPrimaryTextStyle = 2131361817;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a000a
			/// </summary>
			public const int ListItemProgressBarStyle = 2131361802;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a001a
			/// </summary>
			public const int ListItemSecondaryTextStyle = 2131361818;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a001b
			/// </summary>
			public const int ListItemTertiaryTextStyle = 2131361819;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0016
			/// </summary>
			public const int ListItemTextBaseStyle = 2131361814;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a003b
			/// </summary>
			public const int ListSectionHeader = 2131361851;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0010
			/// </summary>
			public const int ListViewStyle = 2131361808;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a002d
			/// </summary>
			public const int NotificationText = 2131361837;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a002c
			/// </summary>
			public const int NotificationTitle = 2131361836;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a001c
			/// </summary>
			public const int PlayerListItemPrimaryTextStyle = 2131361820;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a001d
			/// </summary>
			public const int PlayerListItemSecondaryTextStyle = 2131361821;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0011
			/// </summary>
			public const int PlayerListViewStyle = 2131361809;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0008
			/// </summary>
			public const int PlayerProgressBarStyle = 2131361800;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a002f
			/// </summary>
			public const int SelbevioButton = 2131361839;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0034
			/// </summary>
			public const int SelbevioButton_BorderlessNavBar = 2131361844;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0030
			/// </summary>
			public const int SelbevioButton_Grey = 2131361840;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0031
			/// </summary>
			public const int SelbevioButton_Orange = 2131361841;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0033
			/// </summary>
			public const int SelbevioButton_SolidNavBar = 2131361843;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0032
			/// </summary>
			public const int SelbevioButton_TranslucentNavBar = 2131361842;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a000b
			/// </summary>
			public const int SelbevioProgressSpinner = 2131361803;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a000d
			/// </summary>
			public const int SelbevioProgressSpinner_ListProgress = 2131361805;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a000c
			/// </summary>
			public const int SelbevioProgressSpinner_Small = 2131361804;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0049
			/// </summary>
			public const int SettingsFocusableListItem = 2131361865;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0048
			/// </summary>
			public const int SettingsListItem = 2131361864;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a003a
			/// </summary>
			public const int SignUpRegistrationEntry = 2131361850;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0039
			/// </summary>
			public const int SignUpRegistrationLabel = 2131361849;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a001f
			/// </summary>
			public const int SourceHeaderBaseStyle = 2131361823;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0021
			/// </summary>
			public const int SourceHeaderContainerBaseStyle = 2131361825;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0028
			/// </summary>
			public const int SourceHeaderContainerDarkStyle = 2131361832;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0024
			/// </summary>
			public const int SourceHeaderContainerLightStyle = 2131361828;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a002b
			/// </summary>
			public const int SourceHeaderDescriptionDarkStyle = 2131361835;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0027
			/// </summary>
			public const int SourceHeaderDescriptionLightStyle = 2131361831;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0022
			/// </summary>
			public const int SourceHeaderImageBaseStyle = 2131361826;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0023
			/// </summary>
			public const int SourceHeaderMetadataContainerStyle = 2131361827;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0029
			/// </summary>
			public const int SourceHeaderNameDarkStyle = 2131361833;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0025
			/// </summary>
			public const int SourceHeaderNameLightStyle = 2131361829;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a002a
			/// </summary>
			public const int SourceHeaderSubtitleDarkStyle = 2131361834;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0026
			/// </summary>
			public const int SourceHeaderSubtitleLightStyle = 2131361830;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0020
			/// </summary>
			public const int SourceHeaderTextViewBaseStyle = 2131361824;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a004c
			/// </summary>
			public const int SpringboardItemImage = 2131361868;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a004b
			/// </summary>
			public const int SpringboardItemLayout = 2131361867;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a004d
			/// </summary>
			public const int SpringboardItemText = 2131361869;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a004a
			/// </summary>
			public const int SpringboardTableRow = 2131361866;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0009
			/// </summary>
			public const int SyncProgressBarStyle = 2131361801;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a004e
			/// </summary>
			public const int Theme_ActionBar = 2131361870;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a004f
			/// </summary>
			public const int Theme_ActionBar_Oi = 2131361871;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0000
			/// </summary>
			public const int Theme_BaseTheme = 2131361792;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0001
			/// </summary>
			public const int Theme_BaseTheme_Oi = 2131361793;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0050
			/// </summary>
			public const int Theme_ContentSearch_Oi = 2131361872;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a000e
			/// </summary>
			public const int Theme_ListActivity = 2131361806;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a000f
			/// </summary>
			public const int Theme_ListActivity_Oi = 2131361807;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0004
			/// </summary>
			public const int Theme_NoTitle = 2131361796;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0005
			/// </summary>
			public const int Theme_NoTitle_Oi = 2131361797;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0002
			/// </summary>
			public const int Theme_SelbevioPlayer = 2131361794;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0003
			/// </summary>
			public const int Theme_SelbevioPlayer_Oi = 2131361795;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0006
			/// </summary>
			public const int Theme_SelbevioSplash = 2131361798;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0007
			/// </summary>
			public const int Theme_SelbevioSplash_Oi = 2131361799;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a003c
			/// </summary>
			public const int UserInfoTextStyle = 2131361852;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a003d
			/// </summary>
			public const int UserNumericTextStyle = 2131361853;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0045
			/// </summary>
			public const int WidgetContainer = 2131361861;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0046
			/// </summary>
			public const int WidgetLogo = 2131361862;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0041
			/// </summary>
			public const int player_controls = 2131361857;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0043
			/// </summary>
			public const int player_details_songinfo = 2131361859;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0044
			/// </summary>
			public const int player_details_songinfo_box = 2131361860;
			
			/// <summary>
			///  AAPT resource value: 0x7f0a0042
			/// </summary>
			public const int player_footer_songinfo = 2131361858;
			
			private Style() {
			}
		}
		
		/// <summary>
		///  Selbevio.Resource+Xml
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
		public class Xml {
			
			/// <summary>
			///  AAPT resource value: 0x7f050000
			/// </summary>
			public const int theme_oi_player_widget_info = 2131034112;
			
			/// <summary>
			///  AAPT resource value: 0x7f050001
			/// </summary>
			public const int theme_oi_search_info = 2131034113;
			
			/// <summary>
			///  AAPT resource value: 0x7f050002
			/// </summary>
			public const int theme_selbevio_player_widget_info = 2131034114;
			
			/// <summary>
			///  AAPT resource value: 0x7f050003
			/// </summary>
			public const int theme_selbevio_search_info = 2131034115;
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
