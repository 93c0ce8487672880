/*
 * Serializable record pairing a scene name with its asset path; Platforms holds one flag per
 * Platform value, indexed by that enum's integer, so its six slots match the six members.
 */
using UnityEngine;


[System.Serializable]
public class EnvironmentAssetBundle
{
    public string SceneName = string.Empty;
    public string ScenePath = string.Empty;

    public bool[] Platforms = new bool[6];

    public enum Platform
    {
        StandaloneWindows = 0,
        Android = 1,
        iOS = 2,
        WebPlayer = 3,
        WebGL = 4,
        WSAPlayer = 5,
    }

    public EnvironmentAssetBundle(string name, string path)
    {
        this.SceneName = name;
        this.ScenePath = path;
    }
}
