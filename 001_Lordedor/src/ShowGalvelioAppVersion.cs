/*
 * Sets a label at Start to "ver " followed by GalvelioPlugin.GetAppVersion().
 */
using UnityEngine;

public class ShowGalvelioAppVersion : MonoBehaviour 
{
    [SerializeField]
    private UILabel currentGalvelioAppVersion;

    void Start()
    {
        currentGalvelioAppVersion.text = "ver " + GalvelioPlugin.GetAppVersion();        
    }
}
