/*
 * Popup with no behaviour of its own beyond what PopupBase provides.
 */
using UnityEngine;

public class PopupWaitingForDisconnectOtherApp : PopupBase<PopupWaitingForDisconnectOtherApp>
{
}
