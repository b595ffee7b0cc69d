#pragma warning disable 1591

namespace BLE_AFCI {
	
	
	/// <summary>
	///  Declaração de acesso para os tipos R do recurso
	/// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public static void UpdateIdValues() {
        }

        public Resource() {
        }

		/// <summary>
		///  Global attributes
		/// </summary>
		public class Attribute {
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}

		/// <summary>
		///  Graphic
		/// </summary>
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int button02 = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int button03 = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int Icon = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int icon_1 = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int search = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int shape = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int clr_normal = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int clr_pressed = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int rounded = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int roundedred = 2130837513;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}

		/// <summary>
		///  Resource id
		/// </summary>
		public class Id {
			
			// aapt resource value: 0x7f050049
			public const int LinearLayout_one = 2131034185;
			
			// aapt resource value: 0x7f050047
			public const int NVLayout = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int ProgressBar = 2131034184;
			
			// aapt resource value: 0x7f050004
			public const int ScanButton = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int box_device = 2131034117;
			
			// aapt resource value: 0x7f050065
			public const int btn10 = 2131034213;
			
			// aapt resource value: 0x7f050075
			public const int btn11 = 2131034229;
			
			// aapt resource value: 0x7f050068
			public const int btn13 = 2131034216;
			
			// aapt resource value: 0x7f050074
			public const int btn14 = 2131034228;
			
			// aapt resource value: 0x7f05006f
			public const int btn15 = 2131034223;
			
			// aapt resource value: 0x7f050070
			public const int btn16 = 2131034224;
			
			// aapt resource value: 0x7f050071
			public const int btn17 = 2131034225;
			
			// aapt resource value: 0x7f050072
			public const int btn18 = 2131034226;
			
			// aapt resource value: 0x7f05006d
			public const int btn19 = 2131034221;
			
			// aapt resource value: 0x7f05006a
			public const int btn20 = 2131034218;
			
			// aapt resource value: 0x7f05006b
			public const int btn21 = 2131034219;
			
			// aapt resource value: 0x7f05002b
			public const int btn_10 = 2131034155;
			
			// aapt resource value: 0x7f05003c
			public const int btn_11 = 2131034172;
			
			// aapt resource value: 0x7f05002e
			public const int btn_13 = 2131034158;
			
			// aapt resource value: 0x7f05003a
			public const int btn_14 = 2131034170;
			
			// aapt resource value: 0x7f050034
			public const int btn_15 = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int btn_16 = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int btn_17 = 2131034166;
			
			// aapt resource value: 0x7f050037
			public const int btn_18 = 2131034167;
			
			// aapt resource value: 0x7f05003b
			public const int btn_19 = 2131034171;
			
			// aapt resource value: 0x7f050031
			public const int btn_20 = 2131034161;
			
			// aapt resource value: 0x7f050032
			public const int btn_21 = 2131034162;
			
			// aapt resource value: 0x7f05003e
			public const int btn_K1 = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int btn_K2 = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int btn_K3 = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int btn_K4 = 2131034177;
			
			// aapt resource value: 0x7f050043
			public const int btn_K5 = 2131034179;
			
			// aapt resource value: 0x7f050044
			public const int btn_K6 = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int btn_K7 = 2131034181;
			
			// aapt resource value: 0x7f050046
			public const int btn_RETURN = 2131034182;
			
			// aapt resource value: 0x7f050039
			public const int btn_f2 = 2131034169;
			
			// aapt resource value: 0x7f050000
			public const int head = 2131034112;
			
			// aapt resource value: 0x7f050003
			public const int insearch = 2131034115;
			
			// aapt resource value: 0x7f05007c
			public const int k1 = 2131034236;
			
			// aapt resource value: 0x7f05007d
			public const int k2 = 2131034237;
			
			// aapt resource value: 0x7f05007f
			public const int k3 = 2131034239;
			
			// aapt resource value: 0x7f050080
			public const int k4 = 2131034240;
			
			// aapt resource value: 0x7f050082
			public const int k5 = 2131034242;
			
			// aapt resource value: 0x7f050084
			public const int k6 = 2131034244;
			
			// aapt resource value: 0x7f050086
			public const int k7 = 2131034246;
			
			// aapt resource value: 0x7f050073
			public const int l5 = 2131034227;
			
			// aapt resource value: 0x7f050002
			public const int loading_indicator = 2131034114;
			
			// aapt resource value: 0x7f050088
			public const int r = 2131034248;
			
			// aapt resource value: 0x7f050069
			public const int row0 = 2131034217;
			
			// aapt resource value: 0x7f05006c
			public const int row0o = 2131034220;
			
			// aapt resource value: 0x7f05006e
			public const int row1 = 2131034222;
			
			// aapt resource value: 0x7f05007b
			public const int row1o = 2131034235;
			
			// aapt resource value: 0x7f05007e
			public const int row2o = 2131034238;
			
			// aapt resource value: 0x7f050081
			public const int row3o = 2131034241;
			
			// aapt resource value: 0x7f050083
			public const int row4o = 2131034243;
			
			// aapt resource value: 0x7f050085
			public const int row5o = 2131034245;
			
			// aapt resource value: 0x7f050087
			public const int row6o = 2131034247;
			
			// aapt resource value: 0x7f050076
			public const int rowo = 2131034230;
			
			// aapt resource value: 0x7f05005a
			public const int rowx1 = 2131034202;
			
			// aapt resource value: 0x7f05005d
			public const int rowx2 = 2131034205;
			
			// aapt resource value: 0x7f050060
			public const int rowx3 = 2131034208;
			
			// aapt resource value: 0x7f050063
			public const int rowx4 = 2131034211;
			
			// aapt resource value: 0x7f050066
			public const int rowx5 = 2131034214;
			
			// aapt resource value: 0x7f05004a
			public const int t0 = 2131034186;
			
			// aapt resource value: 0x7f05004b
			public const int t1 = 2131034187;
			
			// aapt resource value: 0x7f050054
			public const int t10 = 2131034196;
			
			// aapt resource value: 0x7f050055
			public const int t11 = 2131034197;
			
			// aapt resource value: 0x7f050056
			public const int t12 = 2131034198;
			
			// aapt resource value: 0x7f050057
			public const int t13 = 2131034199;
			
			// aapt resource value: 0x7f050058
			public const int t14 = 2131034200;
			
			// aapt resource value: 0x7f050059
			public const int t15 = 2131034201;
			
			// aapt resource value: 0x7f05004c
			public const int t2 = 2131034188;
			
			// aapt resource value: 0x7f05004d
			public const int t3 = 2131034189;
			
			// aapt resource value: 0x7f05004e
			public const int t4 = 2131034190;
			
			// aapt resource value: 0x7f05004f
			public const int t5 = 2131034191;
			
			// aapt resource value: 0x7f050050
			public const int t6 = 2131034192;
			
			// aapt resource value: 0x7f050051
			public const int t7 = 2131034193;
			
			// aapt resource value: 0x7f050052
			public const int t8 = 2131034194;
			
			// aapt resource value: 0x7f050053
			public const int t9 = 2131034195;
			
			// aapt resource value: 0x7f050007
			public const int tableLayout1 = 2131034119;
			
			// aapt resource value: 0x7f050006
			public const int table_device = 2131034118;
			
			// aapt resource value: 0x7f050038
			public const int tr_buttonbottom1 = 2131034168;
			
			// aapt resource value: 0x7f05003d
			public const int tr_f2_01 = 2131034173;
			
			// aapt resource value: 0x7f050042
			public const int tr_f2_02 = 2131034178;
			
			// aapt resource value: 0x7f05002f
			public const int tr_mode_1 = 2131034159;
			
			// aapt resource value: 0x7f050033
			public const int tr_mode_2 = 2131034163;
			
			// aapt resource value: 0x7f050021
			public const int tr_view_01 = 2131034145;
			
			// aapt resource value: 0x7f050024
			public const int tr_view_02 = 2131034148;
			
			// aapt resource value: 0x7f050027
			public const int tr_view_03 = 2131034151;
			
			// aapt resource value: 0x7f050029
			public const int tr_view_04 = 2131034153;
			
			// aapt resource value: 0x7f05002c
			public const int tr_view_05 = 2131034156;
			
			// aapt resource value: 0x7f050008
			public const int tr_view_f2_01 = 2131034120;
			
			// aapt resource value: 0x7f05000d
			public const int tr_view_f2_01_bottom = 2131034125;
			
			// aapt resource value: 0x7f05000e
			public const int tr_view_f2_02 = 2131034126;
			
			// aapt resource value: 0x7f050013
			public const int tr_view_f2_02_bottom = 2131034131;
			
			// aapt resource value: 0x7f050014
			public const int tr_view_f2_03 = 2131034132;
			
			// aapt resource value: 0x7f050019
			public const int tr_view_f2_03_bottom = 2131034137;
			
			// aapt resource value: 0x7f05001a
			public const int tr_view_f2_04 = 2131034138;
			
			// aapt resource value: 0x7f05001f
			public const int tr_view_f2_04_bottom = 2131034143;
			
			// aapt resource value: 0x7f050020
			public const int tr_view_f2_05 = 2131034144;
			
			// aapt resource value: 0x7f05002d
			public const int tv_Fault = 2131034157;
			
			// aapt resource value: 0x7f050023
			public const int tv_I = 2131034147;
			
			// aapt resource value: 0x7f05002a
			public const int tv_Leakage = 2131034154;
			
			// aapt resource value: 0x7f050025
			public const int tv_PI = 2131034149;
			
			// aapt resource value: 0x7f050028
			public const int tv_Power = 2131034152;
			
			// aapt resource value: 0x7f050026
			public const int tv_T = 2131034150;
			
			// aapt resource value: 0x7f050022
			public const int tv_V = 2131034146;
			
			// aapt resource value: 0x7f050009
			public const int tv_f2_byte0 = 2131034121;
			
			// aapt resource value: 0x7f05000a
			public const int tv_f2_byte1 = 2131034122;
			
			// aapt resource value: 0x7f050017
			public const int tv_f2_byte10 = 2131034135;
			
			// aapt resource value: 0x7f050018
			public const int tv_f2_byte11 = 2131034136;
			
			// aapt resource value: 0x7f05001b
			public const int tv_f2_byte12 = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public const int tv_f2_byte13 = 2131034140;
			
			// aapt resource value: 0x7f05001d
			public const int tv_f2_byte14 = 2131034141;
			
			// aapt resource value: 0x7f05001e
			public const int tv_f2_byte15 = 2131034142;
			
			// aapt resource value: 0x7f05000b
			public const int tv_f2_byte2 = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int tv_f2_byte3 = 2131034124;
			
			// aapt resource value: 0x7f05000f
			public const int tv_f2_byte4 = 2131034127;
			
			// aapt resource value: 0x7f050010
			public const int tv_f2_byte5 = 2131034128;
			
			// aapt resource value: 0x7f050011
			public const int tv_f2_byte6 = 2131034129;
			
			// aapt resource value: 0x7f050012
			public const int tv_f2_byte7 = 2131034130;
			
			// aapt resource value: 0x7f050015
			public const int tv_f2_byte8 = 2131034133;
			
			// aapt resource value: 0x7f050016
			public const int tv_f2_byte9 = 2131034134;
			
			// aapt resource value: 0x7f050030
			public const int tv_learning = 2131034160;
			
			// aapt resource value: 0x7f050001
			public const int tv_title = 2131034113;
			
			// aapt resource value: 0x7f05005b
			public const int v1 = 2131034203;
			
			// aapt resource value: 0x7f050064
			public const int v12 = 2131034212;
			
			// aapt resource value: 0x7f050067
			public const int v15 = 2131034215;
			
			// aapt resource value: 0x7f05005c
			public const int v2 = 2131034204;
			
			// aapt resource value: 0x7f05005e
			public const int v4 = 2131034206;
			
			// aapt resource value: 0x7f05005f
			public const int v5 = 2131034207;
			
			// aapt resource value: 0x7f050061
			public const int v7 = 2131034209;
			
			// aapt resource value: 0x7f050062
			public const int v9 = 2131034210;
			
			// aapt resource value: 0x7f050078
			public const int xc = 2131034232;
			
			// aapt resource value: 0x7f050079
			public const int xe = 2131034233;
			
			// aapt resource value: 0x7f050077
			public const int xk = 2131034231;
			
			// aapt resource value: 0x7f05007a
			public const int xz = 2131034234;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}

		/// <summary>
		///  Design
		/// </summary>
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int Main = 2130903040;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}

		/// <summary>
		///  Strings
		/// </summary>
		public class String {
			
			// aapt resource value: 0x7f040001
			public const int app_name = 2130968577;
			
			// aapt resource value: 0x7f040000
			public const int hello = 2130968576;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
