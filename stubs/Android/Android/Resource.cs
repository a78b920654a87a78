// Part of the stand-in for the Android framework (Mono.Android): the framework's own resources and permissions.
namespace Android
{
	/// <summary>Ids of the framework resources the code names (android.R). The stand-in numbers them itself.</summary>
	public sealed partial class Resource
	{
		public sealed class Attribute
		{
			public const int TextAppearanceLarge = 0x01010001;
			public const int TextAppearanceMedium = 0x01010002;
			public const int TextAppearanceSmall = 0x01010003;
			public const int TextSize = 0x01010004;
		}

		public sealed class Id
		{
			public const int Text1 = 0x01020001;
			public const int Text2 = 0x01020002;
			public const int List = 0x01020003;
			public const int Empty = 0x01020004;
			public const int Content = 0x01020005;
			public const int Title = 0x01020006;
			public const int Message = 0x01020007;
			public const int Button1 = 0x01020008;
			public const int Button2 = 0x01020009;
			public const int Button3 = 0x0102000a;
			public const int Custom = 0x0102000b;
			public const int Progress = 0x0102000c;
			public const int DatePicker = 0x0102000d;
			public const int TimePicker = 0x0102000e;
		}

		public sealed class Style
		{
			public const int TextAppearanceLarge = 0x01030001;
			public const int TextAppearanceMedium = 0x01030002;
			public const int TextAppearanceSmall = 0x01030003;
		}

		public sealed class String
		{
			public const int Ok = 0x01040001;
			public const int Cancel = 0x01040002;
			public const int Yes = 0x01040003;
			public const int No = 0x01040004;
		}

		public sealed class Drawable
		{
			public const int IcMenuInfoDetails = 0x01080001;
			public const int IcDialogAlert = 0x01080002;
			public const int IcDialogInfo = 0x01080003;
			public const int IcMenuDelete = 0x01080004;
		}

		public sealed class Layout
		{
			public const int SimpleListItem1 = 0x01090001;
			public const int SimpleExpandableListItem1 = 0x01090002;
			public const int SelectDialogItem = 0x01090003;
			public const int SimpleDropDownItem1Line = 0x01090004;
			public const int SimpleListItemChecked = 0x01090005;
			public const int SimpleSelectableListItem = 0x01090006;
			public const int SimpleListItemMultipleChoice = 0x01090007;
			public const int SimpleListItemSingleChoice = 0x01090008;
			public const int SimpleSpinnerItem = 0x01090009;
			public const int SimpleSpinnerDropDownItem = 0x0109000a;
			public const int SelectDialogMultichoice = 0x0109000b;
			public const int SelectDialogSingleChoice = 0x0109000c;
		}
	}

	public sealed partial class Manifest
	{
		public sealed class Permission
		{
			public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
			public const string AccessWifiState = "android.permission.ACCESS_WIFI_STATE";
			public const string ChangeWifiState = "android.permission.CHANGE_WIFI_STATE";
			public const string Internet = "android.permission.INTERNET";
			public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
		}
	}
}
