using UnityEngine;
using SelleDor.Unity;

/// <summary>
/// The scene's link to the sign-in SDK: InitPP hands the SDK the app's settings (SelleDorSettings)
/// once, before the first login, and SetPushNotificationActive passes the player's push choice
/// on.
/// </summary>
public class SelleDorUtils : MonoBehaviour
{
    /// <summary>
    /// Builds the SDK properties from SelleDorSettings and initializes PPPlugController with them.
    /// Settings that fail SelleDorSettings.IsValid are logged there and not sent.
    /// </summary>
    public void InitPP()
    {
        if (!SelleDorSettings.IsValid())
        {
            return;
        }

        PropertyBuilder properties = new PropertyBuilder(SelleDorSettings.BribevelAppId, SelleDorSettings.BribevelAppKey, SelleDorSettings.BribevelAppSecret)
            .TargetServer(SelleDorSettings.TargetServer)
            .LogLevel(SelleDorSettings.LogLevel)
            .AndroidGcmSenderId(SelleDorSettings.FirebaseSenderId)
            .AndroidMarket(SelleDorSettings.AndroidMarket)
            .AndroidScreenOrientation(SelleDorSettings.AndroidScreenOrientation)
            .AndroidCsboardOrientation(SelleDorSettings.AndroidCSBoardOrientation);

        PPPlugController.Instance.Initialize(properties.ToJSON());
    }

    /// <summary>
    /// Push on means push allowed and the advertising-message consent given (the settings popup
    /// shows the box checked only when both hold); off withdraws both. Night-time consent is
    /// kept only while push is on.
    /// </summary>
    public static void SetPushNotificationActive(bool active)
    {
        PPPlugController.Instance.SetPushAllow(active);
        PPPlugController.Instance.SetAdvertisePolicy(active, active && PPPlugController.Instance.IsAdvertiseNightTerm());
    }
}
