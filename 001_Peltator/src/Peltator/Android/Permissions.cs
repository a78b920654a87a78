/*
 * Holds 119 permission names as string constants, so callers name a permission through a field
 * instead of repeating its literal. Each value is the field's name after the android.permission.
 * prefix, except the two bookmark permissions, which carry the browser's
 * com.android.browser.permission. prefix. Being static with only const fields, the class has no
 * state and nothing to initialize.
 */
namespace Peltator.Android
{
  /// <summary>
  /// A static class with definitions from Android Manifest.permission
  /// 
  /// This file is generated!!
  /// </summary>
  public static class Permissions
  {
    /// <summary>
    /// These first eight fields run in ascending order, while from WRITE_SYNC_SETTINGS to the end
    /// they run in descending order, so a search of the list cannot rely on one sort order. A name
    /// added twice would not compile, and INTERNET or ACCESS_WIFI_STATE, for example, appear only
    /// in this group, not in the run below.
    /// </summary>
    public const string ACCESS_NETWORK_STATE = "android.permission.ACCESS_NETWORK_STATE";
    public const string ACCESS_WIFI_STATE = "android.permission.ACCESS_WIFI_STATE";
    public const string ACCOUNT_MANAGER = "android.permission.ACCOUNT_MANAGER";
    public const string BIND_DEVICE_ADMIN = "android.permission.BIND_DEVICE_ADMIN";
    /// <summary>
    /// The WiFi class checks this same permission string through the platform's
    /// Manifest.Permission.ChangeWifiState constant, not through this field, so editing the value
    /// here would not change that check.
    /// </summary>
    public const string CHANGE_WIFI_STATE = "android.permission.CHANGE_WIFI_STATE";
    public const string INTERNET = "android.permission.INTERNET";
    public const string USE_CREDENTIALS = "android.permission.USE_CREDENTIALS";
    /// <summary>
    /// As const fields, these values are copied by the compiler into each assembly that uses them;
    /// a changed value reaches those callers only after they are rebuilt.
    /// </summary>
    public const string WRITE_EXTERNAL_STORAGE = "android.permission.WRITE_EXTERNAL_STORAGE";
    /// <summary>
    /// Start of the descending run: each name sorts before the one above it, e.g.
    /// WRITE_SYNC_SETTINGS, then WRITE_SMS, then WRITE_SETTINGS, comparing character by character.
    /// </summary>
    public const string WRITE_SYNC_SETTINGS = "android.permission.WRITE_SYNC_SETTINGS";
    public const string WRITE_SMS = "android.permission.WRITE_SMS";
    public const string WRITE_SETTINGS = "android.permission.WRITE_SETTINGS";
    public const string WRITE_SECURE_SETTINGS = "android.permission.WRITE_SECURE_SETTINGS";
    public const string WRITE_OWNER_DATA = "android.permission.WRITE_OWNER_DATA";
    /// <summary>
    /// Its value lies outside the android.permission. namespace, so code that matches or strips
    /// that prefix will not handle this one or READ_HISTORY_BOOKMARKS.
    /// </summary>
    public const string WRITE_HISTORY_BOOKMARKS = "com.android.browser.permission.WRITE_HISTORY_BOOKMARKS";
    public const string WRITE_GSERVICES = "android.permission.WRITE_GSERVICES";
    public const string WRITE_CONTACTS = "android.permission.WRITE_CONTACTS";
    public const string WRITE_CALENDAR = "android.permission.WRITE_CALENDAR";
    public const string WRITE_APN_SETTINGS = "android.permission.WRITE_APN_SETTINGS";
    public const string WAKE_LOCK = "android.permission.WAKE_LOCK";
    public const string VIBRATE = "android.permission.VIBRATE";
    public const string USE_SIP = "android.permission.USE_SIP";
    public const string UPDATE_DEVICE_STATS = "android.permission.UPDATE_DEVICE_STATS";
    public const string SYSTEM_ALERT_WINDOW = "android.permission.SYSTEM_ALERT_WINDOW";
    public const string SUBSCRIBED_FEEDS_WRITE = "android.permission.SUBSCRIBED_FEEDS_WRITE";
    public const string SUBSCRIBED_FEEDS_READ = "android.permission.SUBSCRIBED_FEEDS_READ";
    public const string STATUS_BAR = "android.permission.STATUS_BAR";
    public const string SIGNAL_PERSISTENT_PROCESSES = "android.permission.SIGNAL_PERSISTENT_PROCESSES";
    public const string SET_WALLPAPER_HINTS = "android.permission.SET_WALLPAPER_HINTS";
    public const string SET_WALLPAPER = "android.permission.SET_WALLPAPER";
    public const string SET_TIME_ZONE = "android.permission.SET_TIME_ZONE";
    /// <summary>
    /// SET_TIME_ZONE sits above SET_TIME because, in a descending order, a longer name that extends
    /// another sorts first.
    /// </summary>
    public const string SET_TIME = "android.permission.SET_TIME";
    public const string SET_PROCESS_LIMIT = "android.permission.SET_PROCESS_LIMIT";
    public const string SET_PREFERRED_APPLICATIONS = "android.permission.SET_PREFERRED_APPLICATIONS";
    public const string SET_POINTER_SPEED = "android.permission.SET_POINTER_SPEED";
    public const string SET_ORIENTATION = "android.permission.SET_ORIENTATION";
    public const string SET_DEBUG_APP = "android.permission.SET_DEBUG_APP";
    public const string SET_ANIMATION_SCALE = "android.permission.SET_ANIMATION_SCALE";
    public const string SET_ALWAYS_FINISH = "android.permission.SET_ALWAYS_FINISH";
    public const string SET_ALARM = "android.permission.SET_ALARM";
    public const string SET_ACTIVITY_WATCHER = "android.permission.SET_ACTIVITY_WATCHER";
    public const string SEND_SMS = "android.permission.SEND_SMS";
    public const string RESTART_PACKAGES = "android.permission.RESTART_PACKAGES";
    public const string REORDER_TASKS = "android.permission.REORDER_TASKS";
    public const string RECORD_AUDIO = "android.permission.RECORD_AUDIO";
    public const string RECEIVE_WAP_PUSH = "android.permission.RECEIVE_WAP_PUSH";
    public const string RECEIVE_SMS = "android.permission.RECEIVE_SMS";
    public const string RECEIVE_MMS = "android.permission.RECEIVE_MMS";
    public const string RECEIVE_BOOT_COMPLETED = "android.permission.RECEIVE_BOOT_COMPLETED";
    public const string REBOOT = "android.permission.REBOOT";
    /// <summary>
    /// READ_SYNC_STATS precedes READ_SYNC_SETTINGS since, after the shared READ_SYNC_S, T sorts
    /// after E.
    /// </summary>
    public const string READ_SYNC_STATS = "android.permission.READ_SYNC_STATS";
    public const string READ_SYNC_SETTINGS = "android.permission.READ_SYNC_SETTINGS";
    public const string READ_SMS = "android.permission.READ_SMS";
    public const string READ_PHONE_STATE = "android.permission.READ_PHONE_STATE";
    public const string READ_OWNER_DATA = "android.permission.READ_OWNER_DATA";
    public const string READ_LOGS = "android.permission.READ_LOGS";
    public const string READ_INPUT_STATE = "android.permission.READ_INPUT_STATE";
    /// <summary>
    /// The second browser-prefixed value; it pairs with WRITE_HISTORY_BOOKMARKS, which sits far
    /// above it because of the descending order.
    /// </summary>
    public const string READ_HISTORY_BOOKMARKS = "com.android.browser.permission.READ_HISTORY_BOOKMARKS";
    public const string READ_FRAME_BUFFER = "android.permission.READ_FRAME_BUFFER";
    public const string READ_CONTACTS = "android.permission.READ_CONTACTS";
    public const string READ_CALENDAR = "android.permission.READ_CALENDAR";
    public const string PROCESS_OUTGOING_CALLS = "android.permission.PROCESS_OUTGOING_CALLS";
    public const string PERSISTENT_ACTIVITY = "android.permission.PERSISTENT_ACTIVITY";
    /// <summary>
    /// No two fields share a value, since each value comes from its own distinct name, so looking a
    /// value up among these fields finds at most one match.
    /// </summary>
    public const string NFC = "android.permission.NFC";
    public const string MOUNT_UNMOUNT_FILESYSTEMS = "android.permission.MOUNT_UNMOUNT_FILESYSTEMS";
    public const string MOUNT_FORMAT_FILESYSTEMS = "android.permission.MOUNT_FORMAT_FILESYSTEMS";
    public const string MODIFY_PHONE_STATE = "android.permission.MODIFY_PHONE_STATE";
    public const string MODIFY_AUDIO_SETTINGS = "android.permission.MODIFY_AUDIO_SETTINGS";
    public const string MASTER_CLEAR = "android.permission.MASTER_CLEAR";
    public const string MANAGE_APP_TOKENS = "android.permission.MANAGE_APP_TOKENS";
    public const string MANAGE_ACCOUNTS = "android.permission.MANAGE_ACCOUNTS";
    public const string KILL_BACKGROUND_PROCESSES = "android.permission.KILL_BACKGROUND_PROCESSES";
    public const string INTERNAL_SYSTEM_WINDOW = "android.permission.INTERNAL_SYSTEM_WINDOW";
    /// <summary>
    /// As compile-time constants, these fields may appear where C# requires constants, such as
    /// attribute arguments and switch case labels.
    /// </summary>
    public const string INSTALL_PACKAGES = "android.permission.INSTALL_PACKAGES";
    public const string INSTALL_LOCATION_PROVIDER = "android.permission.INSTALL_LOCATION_PROVIDER";
    public const string INJECT_EVENTS = "android.permission.INJECT_EVENTS";
    public const string HARDWARE_TEST = "android.permission.HARDWARE_TEST";
    public const string GLOBAL_SEARCH = "android.permission.GLOBAL_SEARCH";
    public const string GET_TASKS = "android.permission.GET_TASKS";
    public const string GET_PACKAGE_SIZE = "android.permission.GET_PACKAGE_SIZE";
    public const string GET_ACCOUNTS = "android.permission.GET_ACCOUNTS";
    public const string FORCE_BACK = "android.permission.FORCE_BACK";
    public const string FLASHLIGHT = "android.permission.FLASHLIGHT";
    public const string FACTORY_TEST = "android.permission.FACTORY_TEST";
    public const string EXPAND_STATUS_BAR = "android.permission.EXPAND_STATUS_BAR";
    public const string DUMP = "android.permission.DUMP";
    public const string DISABLE_KEYGUARD = "android.permission.DISABLE_KEYGUARD";
    /// <summary>
    /// The values are plain strings: nothing here checks a name against the platform, so a misspelt
    /// value would still compile.
    /// </summary>
    public const string DIAGNOSTIC = "android.permission.DIAGNOSTIC";
    public const string DEVICE_POWER = "android.permission.DEVICE_POWER";
    public const string DELETE_PACKAGES = "android.permission.DELETE_PACKAGES";
    public const string DELETE_CACHE_FILES = "android.permission.DELETE_CACHE_FILES";
    public const string CONTROL_LOCATION_UPDATES = "android.permission.CONTROL_LOCATION_UPDATES";
    public const string CLEAR_APP_USER_DATA = "android.permission.CLEAR_APP_USER_DATA";
    public const string CLEAR_APP_CACHE = "android.permission.CLEAR_APP_CACHE";
    public const string CHANGE_WIFI_MULTICAST_STATE = "android.permission.CHANGE_WIFI_MULTICAST_STATE";
    public const string CHANGE_NETWORK_STATE = "android.permission.CHANGE_NETWORK_STATE";
    public const string CHANGE_CONFIGURATION = "android.permission.CHANGE_CONFIGURATION";
    public const string CHANGE_COMPONENT_ENABLED_STATE = "android.permission.CHANGE_COMPONENT_ENABLED_STATE";
    public const string CAMERA = "android.permission.CAMERA";
    /// <summary>
    /// CALL_PHONE sits above CALL_PRIVILEGED, the only pair in the descending run where a name
    /// precedes one that sorts after it, since PR sorts after PH.
    /// </summary>
    public const string CALL_PHONE = "android.permission.CALL_PHONE";
    public const string CALL_PRIVILEGED = "android.permission.CALL_PRIVILEGED";
    public const string BROADCAST_WAP_PUSH = "android.permission.BROADCAST_WAP_PUSH";
    /// <summary>
    /// Within the BROADCAST_ group the order stays descending: WAP_PUSH, STICKY, SMS, then
    /// PACKAGE_REMOVED.
    /// </summary>
    public const string BROADCAST_STICKY = "android.permission.BROADCAST_STICKY";
    public const string BROADCAST_SMS = "android.permission.BROADCAST_SMS";
    public const string BROADCAST_PACKAGE_REMOVED = "android.permission.BROADCAST_PACKAGE_REMOVED";
    public const string BRICK = "android.permission.BRICK";
    /// <summary>
    /// BLUETOOTH_ADMIN comes before BLUETOOTH for the same reason as SET_TIME_ZONE before SET_TIME.
    /// </summary>
    public const string BLUETOOTH_ADMIN = "android.permission.BLUETOOTH_ADMIN";
    public const string BLUETOOTH = "android.permission.BLUETOOTH";
    public const string BIND_WALLPAPER = "android.permission.BIND_WALLPAPER";
    public const string BIND_REMOTEVIEWS = "android.permission.BIND_REMOTEVIEWS";
    public const string BIND_INPUT_METHOD = "android.permission.BIND_INPUT_METHOD";
    public const string BIND_APPWIDGET = "android.permission.BIND_APPWIDGET";
    public const string BATTERY_STATS = "android.permission.BATTERY_STATS";
    public const string AUTHENTICATE_ACCOUNTS = "android.permission.AUTHENTICATE_ACCOUNTS";
    /// <summary>
    /// The ACCESS_ fields end the class in descending order; the two ACCESS_ names in the first
    /// group, NETWORK_STATE and WIFI_STATE, are not repeated here.
    /// </summary>
    public const string ACCESS_SURFACE_FLINGER = "android.permission.ACCESS_SURFACE_FLINGER";
    public const string ACCESS_MOCK_LOCATION = "android.permission.ACCESS_MOCK_LOCATION";
    public const string ACCESS_LOCATION_EXTRA_COMMANDS = "android.permission.ACCESS_LOCATION_EXTRA_COMMANDS";
    public const string ACCESS_FINE_LOCATION = "android.permission.ACCESS_FINE_LOCATION";
    public const string ACCESS_COARSE_LOCATION = "android.permission.ACCESS_COARSE_LOCATION";
    /// <summary>
    /// Last field and the smallest name of the descending run; 119 fields in all, eight ascending
    /// and 111 in the descending run.
    /// </summary>
    public const string ACCESS_CHECKIN_PROPERTIES = "android.permission.ACCESS_CHECKIN_PROPERTIES";


    
  }
}
