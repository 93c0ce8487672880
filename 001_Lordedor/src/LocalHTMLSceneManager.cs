/*
 * Shows a UniWebView with its toolbar on, loading either the streaming-assets file named by
 * fileName or the raw htmlText. Both paths build the view through CreateWebView.
 */
using UnityEngine;

public class LocalHTMLSceneManager : MonoBehaviour
{
		public string fileName;
		public string htmlText;

		public void LoadFromFile ()
		{
				UniWebView uniWebView = CreateWebView ();
				uniWebView.url = UniWebViewHelper.streamingAssetURLForPath (fileName);
				uniWebView.Load ();
				uniWebView.Show ();
		}

		public void LoadFromText ()
		{
				UniWebView uniWebView = CreateWebView ();
				uniWebView.LoadHTMLString (htmlText);
				uniWebView.Show ();
		}


		private UniWebView CreateWebView ()
		{
				GameObject webObject = GameObject.Find ("WebView");
				if (webObject == null)
						webObject = new GameObject ("WebView");
				// Reuses an existing GameObject named WebView but always adds a new component to
				// it, so each load call adds one more UniWebView.
				UniWebView uniWebView = webObject.AddComponent<UniWebView> ();
				uniWebView.toolBarShow = true;
				return uniWebView;
		}
}
