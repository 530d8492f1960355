// Stand-ins for the publishers' SDK names the scripts use: the channel log (YCoolSDK),
// the sheet importer's and support namespaces, and the push notification result.
namespace YCoolSDK.Channel
{
    public static class Utils
    {
        public static void Log(string message) { UnityEngine.Debug.Log(message); }
    }
}

namespace YCoolSDK
{
    public static class Sdk { }
}

namespace GoogleSheet.Core.Type
{
    public static class SheetTypes { }
}

namespace BandWagon.Supports
{
    public static class Supports { }
}

public class OSNotificationOpenedResult { }
