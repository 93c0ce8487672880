/*
 * Downloads game configuration JSON inside Unity coroutines, turns it into GameConfig entries kept
 * per integer key in configGame, and serves typed lookups over those entries. Both download
 * coroutines poll a WWW request against a frame-counted timeout, pick a subtree of the decoded
 * Hashtable, and hand it to ParseJsonConfig or ParseJsonConfigPMCR, which run DigestObject on a
 * fresh GameConfig and store it. The GetGameConfig overloads read the keyvalue map of a stored
 * entry, so a download or ParseConfig has to finish before lookups return anything but defaults.
 * IsType and IsTerminal classify decoded JSON values by runtime type name.
 */
using DataPool;
using Procurios.Public;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DrareVo.Common;

public partial class GalvelioConfig : NmSingleton<GalvelioConfig>
{
    public enum ConfigIdentifier
    {
        APPLICATION_INFORMATION = 10000000,
        URL = 10000001,
        GAMESERVERS = 10000010,
        CONNECTION_INFORMATION = 10000011,
        ASSETBUNDLE_INFORMATION = 10000100,
    }

    // key = Defined Platform IOS:0/ANDROID:1, Game SSN=0xxxxx
    private Dictionary<int, GameConfig> configGame = new Dictionary<int, GameConfig>();

    public GalvelioConfig()
    {
    }

    /// <summary>
    /// Returns the dictionary object itself, so a caller that edits it changes what every
    /// GetGameConfig overload sees.
    /// </summary>
    public Dictionary<int, GameConfig> ConfigGame
    {
        get
        {
            return configGame;
        }
    }

    /// <summary>
    /// After clearing, every lookup returns its default until a config is parsed again.
    /// </summary>
    public void ClearConfig()
    {
        if (configGame != null)
        {
            configGame.Clear();
        }
    }

    /// <summary>
    /// Coroutine that loads the config for one ssn and reports the result through callback. The
    /// response must decode to a Hashtable, and only its "facebook" member is parsed and stored
    /// under ssn.
    /// </summary>
    public IEnumerator ReadConfigFromCDN(int ssn, string url, float timeout, Action<bool> callback)
    {
        var handler = this;

        GameConfig objRet = null;
        // The cache check comes before the URL check, so an ssn already loaded succeeds even with
        // an empty url.
        if (handler.configGame.TryGetValue(ssn, out objRet))
        {
            // 이미 읽어 들여간 경우라면 캐릭 데이타를 먼저 보낸다.
            callback(true);
            yield break;
        }
        else
        {
            if (string.IsNullOrEmpty(url))
            {
                if (callback != null)
                {
                    callback(false);
                    yield break;
                }
            }
        }

        WWW www = new WWW(url);
        // fCurrent drops by each frame's deltaTime; e.g. a timeout of 3 at 60 frames per second
        // allows about 180 frames before the request is abandoned with false.
        float fCurrent = timeout;
        while (!www.isDone)
        {
            yield return null;
            fCurrent -= Time.deltaTime;
            if (fCurrent <= 0)
            {
                if (!www.isDone)
                {
                    if (callback != null)
                    {
                        callback(false);
                        yield break;
                    }
                }
            }
        }

        if (null == www.error)
        {
            // ssn 에 해당하는 GameConfig 정보를 얻는다.
            var table = (Hashtable)JSON.JsonDecode(www.text);
            if (handler.ParseJsonConfig(ssn, table["facebook"]))
            {
                if (callback != null)
                {
                    callback(true);
                }
            }
            else if (callback != null)
            {
                callback(false);
            }
        }
        else
        {
            if (callback != null)
            {
                callback(false);
            }
        }
    }

    /// <summary>
    /// Coroutine that fills slot 0 with the current platform's config and then copies three
    /// recognized entries into ContentsInfo. Each failure sends a user-facing message to
    /// exceptionCallback and ends the coroutine; doneCallback runs only after parsing and the key
    /// scan complete.
    /// </summary>
    public IEnumerator ReadConfigFromConfigJsonCDN(string url, float timeout, Action doneCallback, Action<string> exceptionCallback)
    {
        var handler = this;
        GameConfig gameConfig = null;

        if (string.IsNullOrEmpty(url))
        {
            if (exceptionCallback != null)
            {
                exceptionCallback("게임 설정 파일을 찾을 수 없습니다.");
            }
            yield break;
        }

        float fCurrent = timeout;

        // The "p" value is ServerDate.GetNowToString(), a 14-digit time, so the requested URL
        // changes from one second of that clock to the next.
        string fullUrl = url + "?p=" + ServerDate.GetNowToString();
        WWW www = new WWW(fullUrl);
        while (!www.isDone)
        {
            yield return null;
            fCurrent -= Time.deltaTime;
            if (fCurrent <= 0)
            {
                if (!www.isDone)
                {
                    if (exceptionCallback != null)
                    {
                        exceptionCallback("네트워크가 불안정합니다.");
                    }
                    yield break;
                }
            }
        }

        if (null == www.error)
        {
            Hashtable table = (Hashtable)JSON.JsonDecode(www.text);

            // 클라이언트의 경우 Platform 변수에 값이 채워진 상태여야 한다.
            string platform = ClientInfo.Instance.Platform;

            // 플랫폼에 따른 필터를 결정한다.
            string strPlatHashMaprKey = null;

            // Only platform codes "M" and "P" map to a section ("android" and "pc"); any other
            // code leaves the key null and ends with an unsupported-platform message.
            switch (platform)
            {
                case "M":
                    strPlatHashMaprKey = "android";
                    break;
                case "P":
                    strPlatHashMaprKey = "pc";
                    break;
            }

            if (strPlatHashMaprKey == null)
            {
                if (exceptionCallback != null)
                {
                    exceptionCallback("지원되지 않는 플랫폼입니다.");
                }
                yield break;
            }

            if (!table.ContainsKey(strPlatHashMaprKey))
            {
                if (exceptionCallback != null)
                {
                    exceptionCallback("플랫폼 설정을 찾지 못했습니다.");
                }
                yield break;
            }

            Hashtable inner = (Hashtable)table[strPlatHashMaprKey];

            // ParseJsonConfigPMCR stores its result under key 0, which is why the lookup below
            // reads key 0.
            if (false == handler.ParseJsonConfigPMCR(0, inner))
            {
                if (exceptionCallback != null)
                {
                    exceptionCallback("설정 정보를 찾을 수 없습니다.");
                }

                yield break;
            }

            handler.configGame.TryGetValue(0, out gameConfig);

            foreach (KeyValuePair<string, string> pair in gameConfig.keyvalue)
            {
                if ("url.pokerchip_shop_param" == pair.Key)
                {
                    // Splits "package?query" into two parts; e.g. "a.b.c?x=1" sets packageName
                    // "a.b.c" and intentParam "?x=1", putting back the '?' that Split removed. A
                    // value with no '?' or with more than one leaves the fields as they were.
                    string[] intentInfo = pair.Value.Split('?');
                    if (2 == intentInfo.Length)
                    {
                        ContentsInfo.Instance.pokerChipShopByPass.packageName = intentInfo[0];
                        ContentsInfo.Instance.pokerChipShopByPass.intentParam = "?" + intentInfo[1];
                    }
                }
                else if ("url.pokerchip_class_param" == pair.Key)
                {
                    string[] intentInfo = pair.Value.Split('?');
                    if (2 == intentInfo.Length)
                    {
                        ContentsInfo.Instance.pokerChipShopByPass.intentClassParam = "?" + intentInfo[1];
                    }
                }
				else if( "url.product_end_data" == pair.Key )
				{
					// Only the part count matters: exactly one '|' sets both product-end flags,
					// and the text of the two parts is not read.
					string[] intentInfo = pair.Value.Split('|');
					if( 2 == intentInfo.Length )
					{
						ContentsInfo.Instance.productEndData.isNoticeStart = false;
						ContentsInfo.Instance.productEndData.isProductEnd = true;
					}
				}
            }

            if (doneCallback != null)
            {
                doneCallback();
            }
        }
        else
        {
            if (exceptionCallback != null)
            {
                exceptionCallback("서버 연결이 되지 않습니다.\r\n게임을 종료합니다.");
            }
        }
    }

    /// <summary>
    /// False when _value is not a key of _table or when parsing that member fails, otherwise true.
    /// </summary>
    private bool ParseOneOfTheConfigJsonColumn(Hashtable _table, ConfigIdentifier _id, string _value)
    {
        if (!_table.ContainsKey(_value))
            return false;
        if (!ParseJsonConfigPMCR((int)_id, _table[_value]))
            return false;
        return true;
    }

    /// <summary>
    /// 주어진 json 텍스트를 파싱해서 GalvelioConfig 를 구성한다.
    /// </summary>
    /// <param name="ssn">SSN.</param>
    /// <param name="table">table.</param>
    public bool ParseJsonConfig(int ssn, object table)
    {
        // A new GameConfig is built on every call, so a successful parse replaces the earlier
        // entry for ssn instead of merging into it. An exception while digesting is swallowed and
        // reported as false, and the earlier entry stays in place.
        GameConfig gameConfig = new GameConfig();
        try
        {
            DigestObject(gameConfig, table, string.Empty);
            if (gameConfig != null)
            {
                configGame[ssn] = gameConfig;
                return true;
            }
        }
        catch (Exception ex)
        {
        }

        return false;
    }

    /// <summary>
    /// Same flow as ParseJsonConfig, but the result is always stored under key 0, whatever
    /// configIdentifier is.
    /// </summary>
    public bool ParseJsonConfigPMCR( int configIdentifier, object table)
    {
        GameConfig gameConfig = new GameConfig();
        try
        {
            DigestObject(gameConfig, table, string.Empty);
            if (gameConfig != null)
            {
                configGame[0] = gameConfig;
                return true;
            }
        }
        catch (Exception ex)
        {
        }
        
        return false;
    }

    /// <summary>
    /// 주어진 텍스트를 파싱해서 galvelio config를 구성한다.
    /// </summary>
    /// <param name="ssn">SSN.</param>
    /// <param name="text">Text.</param>
    public bool ParseConfig(int ssn, string text)
    {
        // Parses the whole decoded text under ssn, not just a "facebook" member as
        // ReadConfigFromCDN does.
        object table = JSON.JsonDecode(text);
        return ParseJsonConfig(ssn, table);
    }

    /// <summary>
    /// ssn 값이 0 인 것의 GameConfig 를 구하는 유틸이다.
    /// </summary>
    /// <returns>The game config.</returns>
    /// <param name="key">Key.</param>
    public string GetGameConfig(string key)
    {
        const int DEFAULT_SSN = 0;
        return GetGameConfig(DEFAULT_SSN, key, string.Empty);
    }

    public string GetGameConfig(string key, string default_value)
    {
        const int DEFAULT_SSN = 0;
        return GetGameConfig(DEFAULT_SSN, key, default_value);
    }

    /// <summary>
    /// Returns default_value when the key is missing, empty or not an int; e.g. "42" gives 42,
    /// while "4.2" gives default_value.
    /// </summary>
    public int GetGameConfig(string key, int default_value)
    {
        const int DEFAULT_SSN = 0;
        string result = GetGameConfig(DEFAULT_SSN, key, string.Empty);
        if (string.IsNullOrEmpty(result))
        {
            return default_value;
        }

        int value;
        if (int.TryParse(result, out value))
        {
            return value;
        }
        else
        {
            return default_value;
        }
    }

    /// <summary>
    /// bool.TryParse accepts "true" or "false" in any case, which matches the lowercase text
    /// IsTerminal produces for booleans; "1" or "yes" give default_value.
    /// </summary>
    public bool GetGameConfig(string key, bool default_value)
    {
        const int DEFAULT_SSN = 0;
        string result = GetGameConfig(DEFAULT_SSN, key, string.Empty);
        if (string.IsNullOrEmpty(result))
        {
            return default_value;
        }

        bool value;
        if (bool.TryParse(result, out value))
        {
            return value;
        }
        else
        {
            return default_value;
        }
    }

    /// <summary>
    /// Gets the game config.
    /// </summary>
    /// <returns>The game config.</returns>
    /// <param name="ssn">Ssn.</param>
    /// <param name="key">Key.</param>
    public string GetGameConfig(int ssn, string key)
    {
        return GetGameConfig(ssn, key, string.Empty);
    }

    /// <summary>
    /// The key is lowercased first, so "URL.Foo" finds an entry stored as "url.foo". defaultValue
    /// comes back when ssn has no entry or that entry lacks the key.
    /// </summary>
    public string GetGameConfig(int ssn, string key, string defaultValue)
    {
        // key 들은 모두 소문자로 관리한다.
        key = key.ToLower();

        GameConfig gameConfig = null;
        if (!configGame.TryGetValue(ssn, out gameConfig))
        {
            return defaultValue;
        }

        string value = string.Empty;
        if (gameConfig != null && gameConfig.keyvalue.TryGetValue(key, out value))
        {
            return value;
        }

        return defaultValue;
    }

    /// <summary>
    /// For a non-empty value, arr is replaced by the split parts and true is returned; e.g.
    /// "a,b,,c" split on ',' gives four elements, one of them empty. Otherwise arr keeps what was
    /// passed in and false is returned.
    /// </summary>
    public bool GetGameConfig(string key, ref string[] arr, char delimit)
    {
        string value = GetGameConfig(key);
        if (!string.IsNullOrEmpty(value))
        {
            arr = value.Split(delimit);
            return true;
        }

        return false;
    }

    private void Log(string key, string value)
    {
    }

    /// <summary>
    /// Compares the full runtime type name, such as "System.String", ignoring case.
    /// </summary>
    private bool IsType(object obj, string type)
    {
        return String.Equals(obj.GetType().ToString(), type, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Strings, doubles, 32-bit ints and booleans count as terminal values, with booleans written
    /// in lowercase. valueToString is written only if it is non-null on entry, so a caller passing
    /// null gets just the classification. Other values, such as a Hashtable, return false.
    /// </summary>
    private bool IsTerminal(object obj, ref string valueToString)
    {
        if (IsType(obj, "System.String") ||
            IsType(obj, "System.Double") ||
            IsType(obj, "System.Int32"))
        {
            if (valueToString != null)
                valueToString = obj.ToString();

            return true;
        }

        if (IsType(obj, "System.Boolean"))
        {
            if (valueToString != null)
                valueToString = obj.ToString().ToLower();

            return true;
        }

        return false;
    }
}
