// Stands in for the UniWebView plug-in (an in-game web browser). There is no browser here: the
// component keeps the address or HTML it was given, and prints what it would open through
// Debug.Log.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string url;
    public bool toolBarShow;

    /// <summary>
    /// The HTML last given to LoadHTMLString; empty when the view was loaded from url.
    /// </summary>
    public string htmlString { get; private set; }

    public bool isLoaded { get; private set; }
    public bool isShown { get; private set; }

    public void Load()
    {
        htmlString = string.Empty;
        isLoaded = true;
        Debug.Log("UniWebView: load " + url);
    }

    public void LoadHTMLString(string htmlString)
    {
        this.htmlString = htmlString;
        isLoaded = true;
        Debug.Log("UniWebView: load HTML text (" + (htmlString == null ? 0 : htmlString.Length) + " characters)");
    }

    public void Show()
    {
        isShown = true;
        Debug.Log("UniWebView: show " + (string.IsNullOrEmpty(htmlString) ? url : "HTML text") + (toolBarShow ? " with tool bar" : string.Empty));
    }
}

public static class UniWebViewHelper
{
    /// <summary>
    /// The address of a file under StreamingAssets.
    /// </summary>
    public static string streamingAssetURLForPath(string path)
    {
        string root = Application.streamingAssetsPath;
        if (root.Contains("://"))
            return root + "/" + path;
        return "file://" + root + "/" + path;
    }
}
