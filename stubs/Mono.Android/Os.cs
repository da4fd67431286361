// Stand-in for the Android framework: bundles, URIs, the network and phone services.
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace Android
{
    public class Resource
    {
        public class Id
        {
            public const int Home = 16908332;
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public void PutString(string key, string value) => values[key] = value;

        public string GetString(string key) => values.GetValueOrDefault(key);

        public override string ToString() => "{" + string.Join(", ", values.Select(v => v.Key + "=" + v.Value)) + "}";
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        string text;

        // As on Android, a null string is refused.
        public static Uri Parse(string uriString) => new Uri { text = uriString ?? throw new System.ArgumentNullException(nameof(uriString)) };

        public override string ToString() => text;
    }
}

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        public WifiInfo ConnectionInfo => new WifiInfo();
    }

    // This machine's MAC address: the first interface that is up and not loopback.
    public class WifiInfo : Java.Lang.Object
    {
        /// <summary>
        /// Unlike Android, which hides the device address from apps and reports 02:00:00:00:00:00,
        /// this stub gives the host's real six-byte address and falls back to that value only when
        /// none is found.
        /// </summary>
        public string MacAddress
        {
            get
            {
                byte[] address = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.GetPhysicalAddress().GetAddressBytes())
                    .FirstOrDefault(b => b.Length == 6);
                return address == null ? "02:00:00:00:00:00" : string.Join(":", address.Select(b => b.ToString("x2")));
            }
        }
    }
}

namespace Android.Telephony
{
    /// <summary>
    /// Empty here, unlike Android's TelephonyManager, which exposes phone state.
    /// </summary>
    public class TelephonyManager : Java.Lang.Object
    {
    }
}

// Namespaces the app imports without using a type from them.
namespace Android.Runtime { internal class Marker { } }
namespace Android.Util { internal class Marker { } }
namespace Android.Webkit { internal class Marker { } }
namespace Android.Graphics { internal class Marker { } }
namespace Android.Text { internal class Marker { } }
