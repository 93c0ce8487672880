/*
 * Holds one environment's settings, tagged with a NameEnum. ConnectionSvrAddress turns
 * ConnectionSvrHostName into an address through GalvelioEnvironment's DNS lookup.
 */
using UnityEngine;


[System.Serializable]
public class EnvironmentValue
{
    public NameEnum Name;

    public string FacebookAppName = string.Empty;
    public string ConfigURL = string.Empty;
    public string APIHost = string.Empty;
    public string PrefsPostfix = string.Empty;
    public string GoogleAnalyticsTrackingCode = string.Empty;

    public enum NameEnum
    {
        Real = 0,
        Dev = 1,
        QA = 2,
        Review = 3,
        LocalTest = 4
    }

    public EnvironmentValue(NameEnum name)
    {
        this.Name = name;
    }

    public string ConnectionSvrHostName = string.Empty;
    /// <summary>
    /// Nothing is cached, so each read runs a fresh DNS query and returns an empty string when the
    /// lookup gives back no addresses.
    /// </summary>
    public string ConnectionSvrAddress {
        get {
            return GalvelioEnvironment.GetAddressByHostName(ConnectionSvrHostName);
        }
    }
}
