/// <summary>
/// Contract with a single method, OnLoadImage, which receives an image url string.
/// </summary>
public interface IImageCallback
{
    void OnLoadImage(string url);
}
