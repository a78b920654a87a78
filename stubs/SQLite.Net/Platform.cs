// Stand-in for the platform parts of the SQLite.Net-PCL package (SQLite.Net.Interop.ISQLitePlatform
// and the SQLite.Net.Platform.XamarinAndroid package): the stand-in connection works on
// Mono.Data.Sqlite, so the platform object carries nothing.
namespace SQLite.Net.Interop
{
    public interface ISQLitePlatform
    {
    }
}

namespace SQLite.Net.Platform.XamarinAndroid
{
    public class SQLitePlatformAndroid : SQLite.Net.Interop.ISQLitePlatform
    {
    }

    /// <summary>
    /// The package's resource ids; the app's Resource.Designer.cs assigns them.
    /// </summary>
    public partial class Resource
    {
        public partial class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}
