/*
 * Lazily loaded ScriptableObject singleton holding five EnvironmentValue sets; name_ picks which
 * set Value returns. The PlayerPrefs wrapper reads Value.PrefsPostfix from here to suffix its
 * keys, so the selected environment decides which stored values the game sees. Changes to Name and
 * disablePPMaintenanceBanner are accepted only while useVLauncher is true.
 */
using UnityEngine;
using System.Net;

public class GalvelioEnvironment : ScriptableObject
{
    public bool useVLauncher;

    /// <summary>
    /// Resources.Load looks up this name, so the asset has to sit in a Resources folder under it.
    /// </summary>
    private const string assetName = "GalvelioEnvironment";
    private const string assetPath = "GALVELIO/Environment/Resources";

    private static GalvelioEnvironment instance;

    private bool resetMembership;
    public bool ResetMembership { get { return resetMembership; } set {
        } }

    /// <summary>
    /// postFix에 해당하는 Player Key만 삭제시킵니다.
    /// </summary>
    public void DeletePlayerPrefs(string postfix)
    {
        // Null or empty falls back to the current environment's PrefsPostfix, so an empty argument
        // cannot target keys stored without a suffix.
        if (string.IsNullOrEmpty(postfix))
            postfix = Instance.Value.PrefsPostfix;

        // This overload appends the given postfix directly instead of the cached
        // PlayerPrefs.Postfix, so another environment's keys can be cleared; for example, postfix
        // "_QA" removes "FirstBuy_QA".
        PlayerPrefs.DeleteKey("Membership.GalvelioAccessToken", postfix);
        PlayerPrefs.DeleteKey("Membership.NonGuestPlayed", postfix);
        PlayerPrefs.DeleteKey("Membership.SeastarPlayed", postfix);
        PlayerPrefs.DeleteKey("RunDailyBonusDate", postfix);
        PlayerPrefs.DeleteKey("ShowDailyBonus", postfix);
        PlayerPrefs.DeleteKey("ShowNBUPopup", postfix);
        PlayerPrefs.DeleteKey("FirstBuy", postfix);
        PlayerPrefs.DeleteKey("ClickFBLike", postfix);
        PlayerPrefs.DeleteKey("PauseTime", postfix);
    }

    private bool deletePlayerPrefsAll;
    /// <summary>
    /// 모든 Player Key를 삭제시킵니다.
    /// </summary>
    public bool DeletePlayerPrefsAll { get { return deletePlayerPrefsAll; } set {
            // True wipes every stored key for every postfix; false does nothing. The backing field
            // is never assigned, so the getter keeps returning false.
            if(value)
                PlayerPrefs.DeleteAll();
        }
    }

    [SerializeField]
    private string version = string.Empty;
    public string Version
    {
        get { return version; }
        set {
            // Writing only on change avoids calling DirtyEditor when the same version is assigned
            // again.
            if(version != value) {
                version = value;
                DirtyEditor();
            }
        }
    }

    [SerializeField]
    private int androidBundleVersionCode;
    public int AndroidBundleVersionCode { get { return androidBundleVersionCode; } set {
        } }

    private string androidKeyStore = string.Empty;
    public string AndroidKeyStore { get { return androidKeyStore; } set {
        } }

    [SerializeField]
    private bool useLogView;
    public bool UseLogView { get { return useLogView; } set {
        } }

    [SerializeField]
    private bool useLogServer;
    public bool UseLogServer { get { return useLogServer; } set {
        } }

    [SerializeField]
    private string logServerHost = string.Empty;
    public string LogServerHost { get { return logServerHost; } set {
        } }

    [SerializeField]
    private int logServerPort;
    public int LogServerPort { get { return logServerPort; } set {
        } }

    [SerializeField]
    private bool isVelrovoPlatform;
    public bool IsVelrovoPlatform { get { return isVelrovoPlatform; } set {
        } }

    [SerializeField]
    private EnvironmentValue.NameEnum name_;
    public EnvironmentValue.NameEnum Name
    {
        get { return name_; }
        set {
            // With useVLauncher off the assignment is dropped, and Value keeps returning the
            // previously selected set.
            if(name_ != value && useVLauncher) {
                name_ = value;
                DirtyEditor();
            }
        }
    }

    public EnvironmentValue Real = new EnvironmentValue(EnvironmentValue.NameEnum.Real);
    public EnvironmentValue Dev = new EnvironmentValue(EnvironmentValue.NameEnum.Dev);
    public EnvironmentValue QA = new EnvironmentValue(EnvironmentValue.NameEnum.QA);
    public EnvironmentValue Review = new EnvironmentValue(EnvironmentValue.NameEnum.Review);
    public EnvironmentValue LocalTest = new EnvironmentValue(EnvironmentValue.NameEnum.LocalTest);

    [SerializeField]
    private string customOpenURL = string.Empty;
    /// <summary>
    /// The getter returns an empty string whatever the serialized customOpenURL holds.
    /// </summary>
    public string CustomOpenURL { get { return string.Empty; } set {
        } }

    public string CustomPushData { get; set; }

    private bool disablePPMaintenanceBanner_;
    public bool disablePPMaintenanceBanner { get { return disablePPMaintenanceBanner_; } set {
            // Stored only while useVLauncher is true; otherwise the flag keeps its current value.
            if (useVLauncher) { disablePPMaintenanceBanner_ = value; }
        }
    }

    /// <summary>
    /// Default scene list; each entry starts with all Platforms flags false, and a serialized
    /// asset's data replaces these defaults when loaded.
    /// </summary>
    [SerializeField]
    public EnvironmentAssetBundle[] AssetBundles = new EnvironmentAssetBundle[]
	{
        new EnvironmentAssetBundle("Intro", "Assets/GALVELIO/Lobby/Scenes/intro.unity"),
        new EnvironmentAssetBundle("Lobby", "Assets/GALVELIO/Lobby/Scenes/lobby.unity"),
        new EnvironmentAssetBundle("Loading", "Assets/GALVELIO/Common//Scenes/loading.unity"),

        new EnvironmentAssetBundle("BlackjackMulti", "Assets/GALVELIO/Game/BlackjackMulti/Scenes/BlackjackMulti.unity"),
        new EnvironmentAssetBundle("Baccarat", "Assets/GALVELIO/Game/Baccarat/Scenes/Baccarat.unity"),

        new EnvironmentAssetBundle("MACHINE-A0000", "Assets/GALVELIO/Game/SlotMachine/TYPE.A00/MACHINE.A0000/Scenes/MACHINE-A0000.unity"),
        new EnvironmentAssetBundle("MACHINE-A0001", "Assets/GALVELIO/Game/SlotMachine/TYPE.A00/MACHINE.A0001/Scenes/MACHINE-A0001.unity"),
        new EnvironmentAssetBundle("MACHINE-A0002", "Assets/GALVELIO/Game/SlotMachine/TYPE.A00/MACHINE.A0002/Scenes/MACHINE-A0002.unity"),
        new EnvironmentAssetBundle("MACHINE-A0003", "Assets/GALVELIO/Game/SlotMachine/TYPE.A00/MACHINE.A0003/Scenes/MACHINE-A0003.unity"),

        new EnvironmentAssetBundle("MACHINE-C0000", "Assets/GALVELIO/Game/SlotMachine/TYPE.C00/MACHINE.C0000/Scenes/MACHINE-C0000.unity"),
    };

    public static GalvelioEnvironment Instance
    {
        get
        {
            // Unity's overloaded equality also treats a destroyed instance as null, so the asset
            // is loaded again in that case.
            if(instance == null)
            {
                instance = Resources.Load(assetName) as GalvelioEnvironment;
                // When no asset is found a fresh in-memory instance with field defaults is
                // created, so callers never receive null and get Real selected.
                if(instance == null) {
                    instance = CreateInstance<GalvelioEnvironment>();
                }
            }
            return instance;
        }
    }

    public EnvironmentValue Value {
        get {
            // Maps name_ to the matching field; a value outside the enum falls back to Real.
            switch(name_) {
                case EnvironmentValue.NameEnum.Real: return Real;
                case EnvironmentValue.NameEnum.Dev: return Dev;
                case EnvironmentValue.NameEnum.QA: return QA;
                case EnvironmentValue.NameEnum.Review: return Review;
                case EnvironmentValue.NameEnum.LocalTest: return LocalTest;
            }
            return Real;
        }
    }

    public void DirtyEditor() {
    }

    /// <summary>
    /// HostName으로부터 IP Address를 가져옴
    /// </summary>
    public static string GetAddressByHostName(string hostName)
    {
        string ip = string.Empty;

        // Blocking lookup that throws on a null host name; the first address returned is used,
        // whichever family it belongs to.
        IPAddress[] ips = Dns.GetHostAddresses(hostName);
        if(ips.Length > 0) {
            ip = ips[0].ToString();
        }

        return ip;
    }
}
