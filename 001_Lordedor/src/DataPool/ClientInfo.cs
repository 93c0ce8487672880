/*
 * Keeps client-wide state for the app: connection stage flags, lobby and review flags, an unread
 * message count, a cool time and the list of game server endpoints. ReadConnectionNSAP fills
 * parallel host, port and timeout arrays and a policy port list from GalvelioConfig. It then
 * reorders them with AdjustHostPort, using the success history that RecordSuccessHostPort keeps in
 * PlayerPrefs. SetAppInfoNSAP copies the endpoint at indexConnectionNSAP into NSAPInfo, so the
 * read has to happen first. Several setters notify an Action callback when assigned, and the last
 * game SSN is stored per user in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DrareVo.Common;
using DataPool;
using Lordedor.Protocol;

namespace DataPool{
public class ClientInfo : DrareVo.Common.NmSingleton< ClientInfo >
{
	/// <summary>
	/// Four independent connection stages, each starting at None; the constructor calls Reset, so a
	/// new instance and a reset one look the same.
	/// </summary>
	public class ClientState
	{
		public enum SessionState
		{
			None = 0,
			SessionOk,
			SessionReconnect,
			SessionDuplicate,
			SessionFail,
			SessionAuthorizeFail,
		}
		
		public enum AuthorizeState
		{
			None = 0,
			AuthorizeWait,
			Authorized,
			AuthorizeFail,
		}
		
		public enum LobbyState
		{
			None = 0,
			LobbyWait,
			LobbyIn,
			LobbyFail,			
		}
		
		public enum GameState
		{
			None = 0,
			GameWait,
			GameIn,
			GameExit,
			GameFail,			
		}
		
		public AuthorizeState authorize;
		public SessionState session;
		public LobbyState lobby;
		public GameState game;
		
		public ClientState()
		{
			Reset();
		}
		
		public void Reset()
		{
			authorize = AuthorizeState.None;
			session = SessionState.None;
			lobby = LobbyState.None;
			game = GameState.None;
		}		
	}
	
	
	int retryLoginCount = 0;
	DateTime coolTime = new DateTime();
	public Action<int> onUnreadMsgCount;
	int unreadMsgCount = 0;
	public Action<System.DateTime> OnCoolTime;
	
	public bool refillAtJoinLobby = false;
	public MoneyCurrency refillAtJoinLobbyMoneyCurrency = MoneyCurrency.Dollar;
	public bool hasForceLobbyForMaintainMoney = false;
	public bool hasLimitMoneyExceeded = false;
	public long moneyExceededByLimitMoney = 0;
	public bool IsSufficientConditionForReview = false;
	public bool isMegaWinforReviewPopup = false;
	public GALVELIOGameSSN lastGameSsn = GALVELIOGameSSN.NGSSN_LOBBY;
	
	public bool receivedPMSInspectionAnnounce = false;
	public string[] PMSInspectionContents = null;
	
	public bool hasOccuredDuplicateConnection = false;
	public bool hasOccuredDuplicateConnectionOnLoading = false;
	
	public bool pass_IntroBI_and_WaitLogin = false;
	public bool exitToLobbyForBuyItem = false;
	
	private bool startAppChange = false;
	private LinkedList< uint > popularSSNList = new LinkedList< uint >();
	
	public string[] recommendGameLinks = new string[] {
		"com.evsavo.games.newmatgo",
		"com.evsavo.games.sudda",
		"com.evsavo.games.poker",
	};
	
	public Action< bool > onPreventADLRequest = null;
	/// <summary>
	/// Starts true; the setter below notifies onPreventADLRequest on every assignment, even when
	/// the value does not change.
	/// </summary>
	private bool preventADLRequest = true;

	public ClientInfo()
	{
	}

	public ClientState clientState = new ClientState();
	
	public string PackageName
	{
		get
		{
			return "com.evsavo.lanlevio.lordedor.casino.blackjack.baccarat.slot";
		}
	}
	
	public string Platform 
	{
		get
		{
			return "M";
		}
	}
	
	public string Store 
	{
		get
		{
			return "G";
		}
	}
	
	public int ServiceType
	{
		get { return 2; }
	}

	public string DeviceInfo 
	{
		get
		{
			return GalvelioPlugin.GetDeviceName();
		}
	}
	
	public string publicIP
	{
		get
		{
			return "0.0.0.0";
		}
	}		
	
	public string DeviceUniqueID
	{
		get
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}

	public string Environment { get; set; }
	
	public int RetryLoginCount
	{
		get {return retryLoginCount;}
		set {retryLoginCount = value;}
	}
	
	public int UnreadMsgCount
	{
		get {return unreadMsgCount;}
		// Negative values are clamped to 0 before listeners are told, so setting -3 stores and
		// reports 0.
		set 
		{
			unreadMsgCount = Math.Max(value, 0);
			if(null != onUnreadMsgCount)
			{
				onUnreadMsgCount(unreadMsgCount);
			}
		}
	}
	
	public System.DateTime CoolTime
	{
		get { return coolTime; } 
		set 
		{
			coolTime = value;
			if(null != OnCoolTime)
				OnCoolTime(coolTime);
		}
	}

	public LinkedList< uint > PopularSSNList
	{
		get { return popularSSNList; }
		// Empties the old list before swapping in the new one, so code still holding the previous
		// reference sees it cleared; assigning the same list therefore leaves it empty.
		set
		{
			popularSSNList.Clear();
			popularSSNList = value;
		}
	}

	public GALVELIOGameSSN SSN
	{
		get; set;
	}

	public bool StartAppChange
	{
		get { return startAppChange; } 
		set
		{
			if ( startAppChange != value )
			{
				startAppChange = value;
			}
		}
	}

	public bool PreventADLRequest
	{
		get { return preventADLRequest; }
		set
		{
			preventADLRequest = value;
			if( null != onPreventADLRequest )
				onPreventADLRequest( value );
		}
	}

	public bool HideReconnect
	{
		get { return hideReconnect; }
		set { hideReconnect = value; }
	}

	/// <summary>
	/// The key includes the current user's USN, so each user keeps a separate last game; GetLastSSN
	/// reads the same key.
	/// </summary>
	public void SetAppInfo(GALVELIOGameSSN SSN)
	{
		PlayerPrefs.SetInt("ClientInfo.LASTSSN." + MyInfo.Instance.USN, (int)SSN);
	}

	public GALVELIOGameSSN GetLastSSN()
	{
		// Returns 0, cast to GALVELIOGameSSN, when nothing is stored for this user.
		return (GALVELIOGameSSN)PlayerPrefs.GetInt("ClientInfo.LASTSSN." + MyInfo.Instance.USN, 0);
	}

	public int indexConnectionNSAP = 0;
	public int connectTryCount = 0;

	/// <summary>
	/// If ReadConnectionNSAP has not run, the arrays are null and this yields an empty host with
	/// the default port and timeout.
	/// </summary>
	public void SetAppInfoNSAP()
	{
		string hostNSAP;
		int portNSAP;
		int timeoutNSAP;
		int[] policy_portsNSAP;
		GetConnectionHostPort(indexConnectionNSAP, out hostNSAP, out portNSAP, out timeoutNSAP, out policy_portsNSAP);

		NSAPInfo.Instance.host = hostNSAP;
		NSAPInfo.Instance.port = portNSAP;
		NSAPInfo.Instance.timeout = timeoutNSAP;
		NSAPInfo.Instance.policy_ports = policy_portsNSAP;
	}

	/// <summary>
	/// Returns 1 when the count is missing or not a number; a parsed 0 or negative value is
	/// returned as is, while ReadConnectionNSAP treats such values as the single-server case.
	/// </summary>
	public int ConnectionNSAPCount()
	{
		string nsapServers = GalvelioConfig.Instance.GetGameConfig("gameservers.count");
		int value = 0;
		if (false == string.IsNullOrEmpty(nsapServers))
		{
			if( int.TryParse(nsapServers, out value) == false )
			{
				return 1;
			}
		}
		else
		{
			return 1;
		}
		return value;
	}

	public static int DEFAULT_POLICY_PORT = 587;
	public static int DEFAULT_CONNECTION_PORT = 20001;
	public static int DEFAULT_CONNECTION_TIMEOUT = 10000;

	private bool hideReconnect = false;

	private string[] connection_hosts = null;
	private int[] connection_ports = null;
	private int[] connection_timeout = null;

	private string[] connection_policy_hosts;
	private int[] connection_policy_ports;

	/// <summary>
	/// Uses the indexed gameservers[i] keys when gameservers.count parses to a positive number,
	/// otherwise the single gameserver keys, so there is always at least one endpoint slot.
	/// </summary>
	public void ReadConnectionNSAP()
	{
		string nsapServers = GalvelioConfig.Instance.GetGameConfig("gameservers.count");
		int value = 0;
		if (false == string.IsNullOrEmpty(nsapServers) && int.TryParse(nsapServers, out value) && value > 0)
		{
			connection_hosts = new string[value];
			connection_ports = new int[value];
			connection_timeout = new int[value];

			for (int i = 0; i < value; i++)
			{
				connection_hosts[i] = GalvelioConfig.Instance.GetGameConfig(string.Format("gameservers[{0}].host", i));
				connection_ports[i] = GalvelioConfig.Instance.GetGameConfig(string.Format("gameservers[{0}].port", i), DEFAULT_CONNECTION_PORT);
				connection_timeout[i] = GalvelioConfig.Instance.GetGameConfig(string.Format("gameservers[{0}].timeout", i), DEFAULT_CONNECTION_TIMEOUT);
			}
		}
		else
		{
			string host = GalvelioConfig.Instance.GetGameConfig("gameserver.host");
			connection_hosts = new string[1] { host };
			int port = GalvelioConfig.Instance.GetGameConfig("gameserver.port", DEFAULT_CONNECTION_PORT);
			connection_ports = new int[1] { port };
			int timeout = GalvelioConfig.Instance.GetGameConfig("gameserver.timeout", DEFAULT_CONNECTION_TIMEOUT);
			connection_timeout = new int[1] { timeout };

			connection_policy_hosts = new string[1] { host };
		}

		// Policy ports are a comma-separated list defaulting to the default port; each is paired
		// with the first game host, and a non-numeric entry becomes DEFAULT_POLICY_PORT, so
		// "600,x" gives 600 and 587.
		string connection_policy_ports_string = GalvelioConfig.Instance.GetGameConfig("gameservers_policy_ports", DEFAULT_POLICY_PORT.ToString());
		string[] policy_values = connection_policy_ports_string.Split(',');

		connection_policy_hosts = new string[policy_values.Length];
		connection_policy_ports = new int[policy_values.Length];
		for(int i = 0; i<policy_values.Length; i++)
		{
			connection_policy_hosts[i] = connection_hosts[0];
			connection_policy_ports[i] = int.TryParse(policy_values[i], out connection_policy_ports[i]) ? connection_policy_ports[i] : DEFAULT_POLICY_PORT;
		}

		AdjustHostPort("success_gameserver_hostport", ref connection_hosts, ref connection_ports, ref connection_timeout);
		// Zero-filled only to satisfy AdjustHostPort's signature; the policy list has no timeouts
		// of its own.
		int[] policy_timeouts = new int[connection_policy_ports.Length];
		AdjustHostPort("success_policy_hostport", ref connection_policy_hosts, ref connection_policy_ports, ref policy_timeouts);
	}
	
	/// <summary>
	/// Reorders the three parallel arrays in place so endpoints recorded under prefkey move to the
	/// front in stored order; it does nothing when the key is absent or any array is null, and
	/// timeouts must be at least as long as hosts.
	/// </summary>
	public void AdjustHostPort(string prefkey, ref string[] hosts, ref int[] ports, ref int[] timeouts)
	{
		if (PlayerPrefs.HasKey(prefkey))
		{
			if (hosts == null)
			{
				return;
			}
			if (null == ports)
			{
				return;
			}
			if (null == timeouts)
			{
				return;
			}

			string[] array = PlayerPrefs.GetString(prefkey, string.Empty).Split(',');
			if (null == array || 0 == array.Length)
			{
				return;
			}

			// lastmatch is the next front slot to fill, and the search starts there so placed
			// entries stay put. Example: hosts a,b,c with ports 1,2,3 and stored "c,3,a,1": c
			// swaps into slot 0 giving c,b,a, then a swaps into slot 1 giving c,a,b.
			int lastmatch = 0;
			// Stored values alternate host and port, so half the length is the pair count and a
			// trailing unpaired item is ignored; a pair whose port is not a number is skipped.
			for(int i = 0; i < array.Length/2; i++)
		    {
				int strport_i = 0;
				int strtimeout_i = 0;
				if ( false == int.TryParse(array[i * 2 + 1], out strport_i) )
				{
					continue;
				}
				if (false == int.TryParse(array[i * 2 + 1], out strtimeout_i))
				{
					continue;
				}

				for(int j = lastmatch; j < hosts.Length; j++)
				{
					string mi_name = array[i * 2];
					if(mi_name == hosts[j] && strport_i == ports[j])
					{
						// Swaps the match with slot lastmatch, carrying its timeout along so each
						// timeout stays with its host and port.
						hosts[j] = hosts[lastmatch];
						ports[j] = ports[lastmatch];
						int timeout_j = timeouts[j];
						timeouts[j] = timeouts[lastmatch];

						hosts[lastmatch] = mi_name;
						ports[lastmatch] = strport_i;
						timeouts[lastmatch] = timeout_j;

						lastmatch++;
						break;
					}
				}
		    }
		}
	}

	/// <summary>
	/// An index past the end gives an empty host and the default port and timeout instead of
	/// throwing.
	/// </summary>
	private void GetConnectionHostPort(int i, out string host, out int port, out int timeout, out int[] policy_ports)
	{
		if (null != connection_hosts && i < connection_hosts.Length)
		{
			host = connection_hosts[i];
		}
		else
		{
			host = string.Empty;
		}

		if (null != connection_ports && i < connection_ports.Length)
		{
			port = connection_ports[i];
		}
		else
		{
			port = DEFAULT_CONNECTION_PORT;
		}

		if (null != connection_timeout && i < connection_timeout.Length)
		{
			timeout = connection_timeout[i];
		}
		else
		{
			timeout = DEFAULT_CONNECTION_TIMEOUT;
		}

		// Reapplies the stored policy ordering on every call, then hands out the policy port array
		// itself rather than a copy.
		int[] policy_timeouts = (null != connection_policy_ports) ? new int[connection_policy_ports.Length] : null;
		AdjustHostPort("success_policy_hostport", ref connection_policy_hosts, ref connection_policy_ports, ref policy_timeouts);
		policy_ports = connection_policy_ports;
	}

	/// <summary>
	/// Keeps a most-recent-first list of host,port pairs: a pair already present moves to the front
	/// and earlier pairs shift back one slot, while a new pair is prepended. Example: "a,1,b,2"
	/// with b,2 becomes "b,2,a,1", and with c,3 becomes "c,3,a,1,b,2".
	/// </summary>
	public void RecordSuccessHostPort(string prefkey, string host, int port)
	{
		if(PlayerPrefs.HasKey(prefkey))
		{
			string PrefsValue = PlayerPrefs.GetString(prefkey);
			// An existing but empty value is replaced by just the new pair, so the prepend below
			// never leaves a trailing comma.
			if (string.IsNullOrEmpty(PrefsValue))
			{
			    PlayerPrefs.SetString(prefkey, host + "," + port.ToString());
				return;
			}

			string[] array = PlayerPrefs.GetString(prefkey).Split(',');
			for (int i = 0; i < array.Length / 2; i++)
			{
				int arrayPrefsPort = 0;
				if( int.TryParse(array[i * 2 + 1], out arrayPrefsPort) == false )
				{
					continue;
				}

				if (host == array[i * 2] && port == arrayPrefsPort)
				{
					for (int j = i; j >= 1; j--)
					{
						array[j * 2] = array[(j - 1) * 2];
						array[j * 2 + 1] = array[(j - 1) * 2 + 1];
					}

					array[0] = host;
					array[1] = port.ToString();
					PlayerPrefs.SetString(prefkey, StrArrayToString(array));
			    	return;
				}
			}
		    
			PlayerPrefs.SetString(prefkey, host + "," + port.ToString() + "," + PrefsValue);
		}
		else
		{
			PlayerPrefs.SetString(prefkey, host + "," + port.ToString());
		}
	}
   
	/// <summary>
	/// No separator is added while the result is still empty, so leading empty elements leave no
	/// commas; a null array gives an empty string.
	/// </summary>
	public string StrArrayToString(string[] array)
	{
		string result = string.Empty;
		if (array == null)
		{
			return result;
		}

		for (int i = 0; i < array.Length; i++)
		{
			if (false == string.IsNullOrEmpty(result))
			{
				result += ",";
			}
			result += array[i];
		}
		return result;
	}
	
	/// <summary>
	/// Always returns true; no version is compared.
	/// </summary>
	public bool CheckVersion()
	{
		bool success = false;
		success = true;
		return success;
	}
}
}
