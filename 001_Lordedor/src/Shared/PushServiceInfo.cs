using System;
using System.Collections.Generic;
using Lordedor.Protocol;
using SelleDor.Unity;

/// <summary>
/// 푸시 알림 정보. 기기 토큰과 수신 허용을 SDK(PPPlugController)에서 읽고 쓰며, 받은 푸시와 푸시를 눌러
/// 앱을 연 정보를 등록된 처리기에 넘긴다. 로그인 뒤 서버에 보낼 푸시 일련번호는 pushSerialList 에 모은다.
///
/// 푸시 내용(payload)은 JSON 객체다.
///   push_serial  : 푸시 일련번호(로그 보고용)
///   room_id      : 초대받은 방 {"ssn": 213, "category": 1, "index": 5}
///   inviter_usn  : 초대한 사람 USN
///   invitee_seat : 초대 자리(INVITEE_SEAT 값)
/// </summary>
public static class PushServiceInfo
{
	/// <summary>
	/// 로그인 뒤 Sequence 가 서버에 보고하고 비운다.
	/// </summary>
	public static List<string> pushSerialList = new List<string>();

	private static Action<string> onPushNotification;
	private static bool isListening = false;
	private static string deviceToken = string.Empty;

	/// <summary>
	/// 푸시를 받을 기기 토큰. SDK 가 아직 발급받지 못했으면 빈 문자열이고, 받은 뒤에는 기억해 둔다.
	/// </summary>
	public static string DeviceToken
	{
		get
		{
			if (string.IsNullOrEmpty(deviceToken))
			{
				string token = PPPlugController.Instance.GetInfoFromDevice(SelleDor.Unity.Constants.Params.DEVICE_TOKEN);
				if (!string.IsNullOrEmpty(token))
					deviceToken = token;
			}
			return deviceToken;
		}
	}

	/// <summary>
	/// SDK 의 푸시 수신 허용 상태.
	/// </summary>
	public static bool IsPushEnabled
	{
		get { return PPPlugController.Instance.IsPushAllow(); }
	}

	public static void EnablePush(bool enable)
	{
		PPPlugController.Instance.SetPushAllow(enable);
	}

	/// <summary>
	/// 푸시를 받을 때마다 handler 에 payload 를 넘긴다. 같은 처리기는 한 번만 등록된다.
	/// </summary>
	public static void AddPushNotification(Action<string> handler)
	{
		if (handler == null)
			return;

		onPushNotification -= handler;
		onPushNotification += handler;

		if (!isListening)
		{
			PPPlugController.Instance.OnPushReceived += OnPushReceived;
			isListening = true;
		}
	}

	/// <summary>
	/// 푸시를 눌러 앱이 열렸는지 확인하고, 그렇다면 그 푸시를 받은 푸시와 똑같이 처리한다.
	/// 테스트용으로 환경 설정의 CustomPushData 가 있으면 그것을 쓴다.
	/// </summary>
	public static void CheckPushInfo()
	{
		string payload = GalvelioEnvironment.Instance.CustomPushData;
		if (string.IsNullOrEmpty(payload))
			payload = PPPlugController.Instance.GetPushClickInfo();

		if (!string.IsNullOrEmpty(payload))
			OnPushReceived(payload);
	}

	/// <summary>
	/// 처리한 클릭 정보와 알림(안드로이드 gcm)을 지워 다음 로그인에서 다시 처리하지 않게 한다.
	/// </summary>
	public static void ClearPushData()
	{
		GalvelioEnvironment.Instance.CustomPushData = null;
		PPPlugController.Instance.CancelNotification(SelleDor.Unity.Constants.Push.gcm.ToString());
	}

	/// <summary>
	/// 초대 푸시의 방 ID. 초대가 아니거나 읽을 수 없으면 null.
	/// </summary>
	public static RoomID GetRoomIDinPushData(string payload)
	{
		Dictionary<string, object> data = Parse(payload);
		if (data == null || !data.ContainsKey("room_id"))
			return null;

		Dictionary<string, object> room = data["room_id"] as Dictionary<string, object>;
		if (room == null)
			return null;

		RoomID roomID = new RoomID();
		roomID.SSN = (int)GetLong(room, "ssn");
		roomID.Category = (int)GetLong(room, "category");
		roomID.Index = GetLong(room, "index");
		return roomID;
	}

	public static int GetInviterUSN(string payload)
	{
		return (int)GetLong(Parse(payload), "inviter_usn");
	}

	public static int GetInviteeSeatType(string payload)
	{
		return (int)GetLong(Parse(payload), "invitee_seat");
	}

	private static void OnPushReceived(string payload)
	{
		Dictionary<string, object> data = Parse(payload);
		if (data != null && data.ContainsKey("push_serial") && data["push_serial"] != null)
		{
			string serial = data["push_serial"].ToString();
			if (!pushSerialList.Contains(serial))
				pushSerialList.Add(serial);
		}

		if (onPushNotification != null)
			onPushNotification(payload);
	}

	private static Dictionary<string, object> Parse(string payload)
	{
		if (string.IsNullOrEmpty(payload))
			return null;

		try
		{
			return MiniJSON.Json.Deserialize(payload) as Dictionary<string, object>;
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// 숫자나 숫자 문자열을 읽는다. 없거나 읽을 수 없으면 0.
	/// </summary>
	private static long GetLong(Dictionary<string, object> data, string key)
	{
		if (data == null || !data.ContainsKey(key) || data[key] == null)
			return 0L;

		long value;
		if (long.TryParse(data[key].ToString(), out value))
			return value;

		return 0L;
	}
}
