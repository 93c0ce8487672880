/*
 * Renders a camera's view into a 512x512 render texture that a UITexture displays; the texture is
 * created in Awake and released and destroyed in OnDestroy.
 */
using UnityEngine;

public class EmoticonSprite : MonoBehaviour 
{
	[SerializeField] Camera			randerCamera = null;
	[SerializeField] UITexture		texture = null;
	[SerializeField] int			positionIndex = 0;
	
	RenderTexture		renderTexture;

	public int PositionIndex
	{
		set 
		{
			positionIndex = value;
			// Each index shifts the camera by one screen width on local x, so index 2 at a
			// 1080-pixel width puts it at 2160.
			if (randerCamera != null)			randerCamera.transform.localPosition = new Vector3(positionIndex * Screen.width, 0.0f, 0.0f);
		}

	}
	
	// Use this for initialization
	void Awake () 
	{
        renderTexture = new RenderTexture(512, 512, 24);
		renderTexture.Create();
		
		if (texture != null)
		{
			texture.mainTexture = renderTexture;
			texture.enabled = true;
		}
		
		if (randerCamera != null)
		{
			randerCamera.targetTexture = renderTexture;
			randerCamera.enabled = true;
			randerCamera.transform.localPosition = new Vector3(positionIndex * Screen.width, 0.0f, 0.0f);
        }
    }

	void OnDestroy ()
	{
		if (renderTexture != null)
		{
			renderTexture.Release();
			Destroy(renderTexture);
		}
	}
}
