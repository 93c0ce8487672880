using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// The game's view of the device: app version, launch parameters, network and device facts, and
/// leaving the app. On Android the facts come from the current activity through
/// AndroidJavaObject; where the Java side gives nothing, the engine's own values are used.
/// </summary>
public static class GalvelioPlugin
{
    private const string UNITY_PLAYER = "com.unity3d.player.UnityPlayer";

    /// <summary>
    /// The version name from the GalvelioEnvironment settings, or the engine's when it is empty.
    /// </summary>
    public static string GetAppVersion()
    {
        string version = GalvelioEnvironment.Instance.Version;
        if (string.IsNullOrEmpty(version))
        {
            version = Application.version;
        }
        return version;
    }

    /// <summary>
    /// The Android bundle version code from the GalvelioEnvironment settings.
    /// </summary>
    public static int GetVersionCode()
    {
        return GalvelioEnvironment.Instance.AndroidBundleVersionCode;
    }

    /// <summary>
    /// The address the app was opened with (the launch intent's data), or empty. Never null.
    /// </summary>
    public static string GetOpenURL()
    {
        string url = null;
        using (AndroidJavaObject intent = GetLaunchIntent())
        {
            if (intent != null)
            {
                url = intent.Call<string>("getDataString");
            }
        }

        return url ?? string.Empty;
    }

    /// <summary>
    /// A parameter the app was launched with (an extra of the launch intent), or empty.
    /// </summary>
    public static string GetExecParam(string key)
    {
        string value = null;
        using (AndroidJavaObject intent = GetLaunchIntent())
        {
            if (intent != null)
            {
                value = intent.Call<string>("getStringExtra", key);
            }
        }
        return value ?? string.Empty;
    }

    /// <summary>
    /// The first IPv4 address of a working network interface other than loopback, or
    /// "127.0.0.1" when there is none. Sequence compares it over time to notice a network change.
    /// </summary>
    public static string GetIPAddress()
    {
        try
        {
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus != OperationalStatus.Up ||
                    networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }

                foreach (UnicastIPAddressInformation address in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        return address.Address.ToString();
                    }
                }
            }
        }
        catch (NetworkInformationException)
        {
        }
        return "127.0.0.1";
    }

    public static string GetDeviceName()
    {
        return SystemInfo.deviceName;
    }

    /// <summary>
    /// { network type, operator id (MCC+MNC) }, or null when the operator is not known, in which
    /// case the caller sends neither.
    /// </summary>
    public static string[] GetCarrierIdentifier()
    {
        string networkOperator = null;
        using (AndroidJavaObject activity = GetCurrentActivity())
        {
            if (activity != null)
            {
                using (AndroidJavaObject telephony = activity.Call<AndroidJavaObject>("getSystemService", "phone"))
                {
                    if (telephony != null)
                    {
                        networkOperator = telephony.Call<string>("getNetworkOperator");
                    }
                }
            }
        }

        if (string.IsNullOrEmpty(networkOperator))
        {
            return null;
        }

        string networkType = Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ? "wifi" : "mobile";
        return new string[] { networkType, networkOperator };
    }

    /// <summary>
    /// The name of the device's first Google account, or empty.
    /// </summary>
    public static string GetDefaultMarketEmail()
    {
        using (AndroidJavaObject activity = GetCurrentActivity())
        {
            if (activity == null)
            {
                return string.Empty;
            }

            using (AndroidJavaClass accountManagerClass = new AndroidJavaClass("android.accounts.AccountManager"))
            using (AndroidJavaObject accountManager = accountManagerClass.CallStatic<AndroidJavaObject>("get", activity))
            {
                if (accountManager == null)
                {
                    return string.Empty;
                }

                AndroidJavaObject[] accounts = accountManager.Call<AndroidJavaObject[]>("getAccountsByType", "com.google");
                if (accounts == null || accounts.Length == 0 || accounts[0] == null)
                {
                    return string.Empty;
                }
                return accounts[0].Get<string>("name") ?? string.Empty;
            }
        }
    }

    public static bool IsOnline()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    /// <summary>
    /// True when the device carries an su binary in one of the places a rooting tool puts it.
    /// </summary>
    public static bool IsRooting()
    {
        string[] suPaths =
        {
            "/system/bin/su",
            "/system/xbin/su",
            "/sbin/su",
            "/system/app/Superuser.apk",
        };

        foreach (string path in suPaths)
        {
            if (File.Exists(path))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Closes every activity of the app's task, then ends the player.
    /// </summary>
    public static void AppFinishAffinity()
    {
        using (AndroidJavaObject activity = GetCurrentActivity())
        {
            if (activity != null)
            {
                activity.Call("finishAffinity");
            }
        }
        Application.Quit();
    }

    public static void QuitApp()
    {
        Application.Quit();
    }

    private static AndroidJavaObject GetCurrentActivity()
    {
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass(UNITY_PLAYER))
        {
            return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    private static AndroidJavaObject GetLaunchIntent()
    {
        using (AndroidJavaObject activity = GetCurrentActivity())
        {
            if (activity == null)
            {
                return null;
            }
            return activity.Call<AndroidJavaObject>("getIntent");
        }
    }
}
