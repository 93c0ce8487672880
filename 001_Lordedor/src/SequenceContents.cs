/*
 * Acts as the client's gateway to a JSON contents server. Request methods post a JSON body to a
 * configured base URL plus an API path and keep one pending ApiHandler per path in apiHandler.
 * Replies arrive in OnAPICall, which strips the base URL to get the path back, screens server
 * errors in isError and then runs and drops the stored handler. Handlers copy the parsed body into
 * the ContentsInfo, MyInfo and ClientInfo singletons and re-raise named events on this object's
 * own Callback for UI listeners. Server-pushed notices become "On"+cmd events, and session
 * creation or disconnect wipes pending handlers and retry counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using MiniJSON;
using DrareVo.Common;
using Opencoding.Console;
using Procurios.Public;
using SelleDor.Unity;
using KLP;
using Lordedor.Protocol;

/// <summary>
/// Singleton that receives answers from BribevelBusinessContents and BribevelBusinessContentsNtf
/// through the INmCallback answer hooks named in Awake. It also relays connection events from
/// Sequence and SequenceLobby to its own listeners.
/// </summary>
public sealed class SequenceContents : KLPMessageMonoSingleton<SequenceContents>, INmCallback
{
	private const string LP = "[SequenceContents.";
	
	/// <summary>
	/// Starts false, so the first OnJoinLobby only arms the flag. Every later lobby join
	/// re-requests lobby and channel info.
	/// </summary>
	bool requestLobbyInfoOnJoinLobby = false;
	
	/// <summary>
	/// Event hub that UI code subscribes to. Every "On..." name raised below is delivered through
	/// it.
	/// </summary>
	private NmCallback callback = new NmCallback();
	/// <summary>
	/// Raw reward IDs already passed through the feed-inflow method, so the URL check in CheckFeed
	/// does not process the same ID twice.
	/// </summary>
	private List<string> inflowRewards = new List<string>();
	/// <summary>
	/// Reward ID held until a session exists. OnCreateSession consumes it and then resets it to
	/// empty.
	/// </summary>
	private string pendingRewardID = string.Empty;
	/// <summary>
	/// Per-API count of consecutive server errors, used only to cap automatic retries of /lobby and
	/// /channel_info. An entry is removed on any non-error reply and on a final error.
	/// </summary>
	private Dictionary<string, int> apiRecvErrorMap = new Dictionary<string, int>();
	/// <summary>
	/// Raw purchase receipt JSON from the last RequestItemEffect, kept so a failed purchase can be
	/// resent by RetryRequestItemEffect.
	/// </summary>
	private string receiptPurchase = string.Empty;
	
	/// <summary>
	/// body is the reply's "body" field, or null when the reply has none. jsonData is the whole
	/// decoded reply dictionary.
	/// </summary>
	public delegate void ApiHandler( object body, object jsonData);
	/// <summary>
	/// Keyed by API path such as "/lobby". Only one handler per path can be pending, so a new
	/// request with a different handler replaces the earlier one.
	/// </summary>
	private Dictionary<string, ApiHandler> apiHandler = new Dictionary<string, ApiHandler>();
		
	/// <summary>
	/// Exposes the event hub so other components can subscribe to the events this class re-raises.
	/// </summary>
	public NmCallback Callback
	{
		get { return this.callback; }
	}
	
	protected override void Awake()
	{
		// The base singleton setup runs first, then this object subscribes to the other
		// singletons. Each registration here has a matching removal in OnDestroy, so add and
		// remove any new one in both places.
		base.Awake();
		
		Sequence.Instance.Callback.AddCallback( "OnStartup", OnStartup );
		Sequence.Instance.Callback.AddCallback( "OnCreateSession", OnCreateSession );
		Sequence.Instance.Callback.AddCallback( "OnServerShutdown", OnServerShutdown );
		Sequence.Instance.Callback.AddCallback( "OnDisconnect", OnDisconnect );
		Sequence.Instance.Callback.AddCallback( "OnCloseConnection", OnCloseConnection );
		
		SequenceLobby.Instance.Callback.AddCallback( "OnJoinLobby", OnJoinLobby );
		
		MembershipManager.Instance.Callback.AddCallback( "OnAuthorize", OnAuthorize );
			
		InAppBuy.Instance.Callback.AddCallback( "OnPurchaseVerify", OnPurchaseVerify );
		
		// Answers are routed by method name. The strings "OnAPICall" and "OnServerMessageNtf" must
		// match the private methods below.
		BribevelBusinessContents.Instance.AddAnswerCallback(this, "OnAPICall");
		BribevelBusinessContentsNtf.Instance.AddAnswerCallback(this, "OnServerMessageNtf");

		// Starts with no pending handlers and no retry counts.
		apiRecvErrorMap.Clear();
		apiHandler.Clear();
	}
	
	private void Start() {
	}
	
	protected override void OnDestroy()
	{
		// NOTE: Callbacks may be called when one or more singleton is not instantiated.
		//       In that case, do not attempt to instantiate singleton.
		if (BribevelBusinessContents.IsActive)
			BribevelBusinessContents.Instance.RemoveAnswerCallback(this, "OnAPICall");

		if (BribevelBusinessContentsNtf.IsActive)
			BribevelBusinessContentsNtf.Instance.RemoveAnswerCallback(this, "OnServerMessageNtf");
		
		// Each removal mirrors a registration in Awake with the same event name and delegate,
		// otherwise the subscription stays on the other singleton.
		if( Sequence.IsActive ) {
			Sequence.Instance.Callback.RemoveCallback( "OnStartup", OnStartup );
			Sequence.Instance.Callback.RemoveCallback( "OnCreateSession", OnCreateSession );
			Sequence.Instance.Callback.RemoveCallback( "OnServerShutdown", OnServerShutdown );
			Sequence.Instance.Callback.RemoveCallback( "OnDisconnect", OnDisconnect );
			Sequence.Instance.Callback.RemoveCallback( "OnCloseConnection", OnCloseConnection );
		}
		
		if( SequenceLobby.IsActive )
			SequenceLobby.Instance.Callback.RemoveCallback( "OnJoinLobby", OnJoinLobby );		
		
		if( MembershipManager.IsActive )
			MembershipManager.Instance.Callback.RemoveCallback( "OnAuthorize", OnAuthorize );
		
		if( InAppBuy.IsActive )
			InAppBuy.Instance.Callback.RemoveCallback( "OnPurchaseVerify", OnPurchaseVerify );		
		
		// Drops pending handlers so no reply is dispatched into a destroyed object's state.
		this.apiRecvErrorMap.Clear();
		this.apiHandler.Clear();
		
		base.OnDestroy();
	}
		
	// NOTE: Public request API
	
	private void OnStartup( object message )
	{
		// Forwards the Sequence event unchanged to this object's own listeners.
		Callback.RaiseCallback( "OnStartup", message );
	}
	private void OnServerShutdown( object message )
	{
		// Forwards the shutdown notice unchanged.
		Callback.RaiseCallback( "OnServerShutdown", message );
	}
	private void OnDisconnect( object message )
	{
		// A dropped connection voids every in-flight request. Clearing here means new APICall
		// requests are not treated as duplicates of requests that will never be answered.
		this.apiHandler.Clear();
		this.apiRecvErrorMap.Clear();
		Callback.RaiseCallback( "OnDisconnect", message );
	}	
	
	private void OnCloseConnection( object message )
	{
		// Forwards the close notice unchanged.
		Callback.RaiseCallback( "OnCloseConnection", message );
	}

	private void InitApiHandler()
	{
		// Resets both request bookkeeping tables. It is used when a new session starts.
		this.apiHandler.Clear();
		this.apiRecvErrorMap.Clear();
	}
	
	private void OnCreateSession( object message )
	{
		// Clears stale handlers even when the session failed, so no leftover request blocks a new
		// one.
		InitApiHandler();
		
		// A failed session stops here. Neither the held reward nor the OnCreateSession event is
		// processed.
		if( Sequence.Instance.State == Sequence.ClientState.SessionFail )
			return;
		
		if(!string.IsNullOrEmpty(this.pendingRewardID))
		{
			// The held reward ID is handled only once a session is up, then cleared so it is not
			// handled again on the next session.
			FacebookFeedInflow(this.pendingRewardID);
			this.pendingRewardID = string.Empty;
		}
		
		Callback.RaiseCallback( "OnCreateSession", message );
	}
	
	private void OnJoinLobby( object message )
	{
		// Skipped on the first join, because requestLobbyInfoOnJoinLobby is still false then.
		if (requestLobbyInfoOnJoinLobby)
		{
			GetLobbyAndChannelInfo();
		}
		// From now on every join triggers a refresh.
		requestLobbyInfoOnJoinLobby = true;
	}

	public void APICall(string api, string body, ApiHandler handler)
	{
		// Duplicate suppression only applies when the same path is pending with the very same
		// handler delegate. For the same path with a different handler, the handler is overwritten
		// and a second request goes out, and whichever reply comes first runs the new handler.
		if (this.apiHandler.ContainsKey(api) == true)
		{
			// 중복요청 중복요청은 하지 않는다.
			if (this.apiHandler[api] == handler)
				return;
		}
		
		// The handler is stored before sending, so the reply can find it by path in OnAPICall.
		this.apiHandler[api] = handler;
		
		string cs = NmSingleton<GalvelioConfig>.Instance.GetGameConfig("url.contents_server");
		
		// The full URL is the configured base followed by the API path. OnAPICall relies on this
		// concatenation to recover the path by cutting off the base's length.
		string url = cs + api;
		
		BribevelBusinessContents.Instance.Request (url, body);
	}
	
	public void APICall(string api, ApiHandler handler)
	{
		// Sends an empty JSON object body, which still gets "platform" added by the Hashtable
		// overload.
		APICall(api, new Hashtable(), handler);
	}

	public void APICall(string api, Hashtable hashTable, ApiHandler handler)
	{
		// 플랫폼 키를 지정 하지 않은경우 자동으로 populate 함.
		if( !hashTable.ContainsKey( "platform" ) )
		    hashTable.Add("platform", NmSingleton<DataPool.ClientInfo>.Instance.Platform);
		
		// Encodes the table with Procurios JSON, then sends it through the string overload, which
		// does the duplicate check and sending.
		string s = Procurios.Public.JSON.JsonEncode( hashTable ) ;
		
		APICall( api, s, handler );
	}
	
	private void OnAPICall( object message )
	{
		// Only answer objects of the expected type are processed. Anything else is reported to
		// OnError and dropped.
		AnsBribevelBusinessContents answer = message as AnsBribevelBusinessContents;
		if( answer == null ) {
			OnError( "[SequenceContents.OnAPICall] Invalid message" );
			return;
		}
		
		string cs = NmSingleton<GalvelioConfig>.Instance.GetGameConfig("url.contents_server");
		// Recovers the API path by removing the configured base prefix. For example, a URL of
		// base+"/refill_info" gives "/refill_info", which is the key used in apiHandler.
		string api = answer.URL.Substring(cs.Length);
		// An empty reply body is treated as a connection failure (code 100). The pending handler
		// is dropped so the same request can be sent again.
		if( string.IsNullOrEmpty( answer.BusinessContentsMessage ) )
		{
			// 에러 코드 100은 연결에 문제인 경우이다.
			this.apiHandler.Remove(api);
			
			// Connection failures on /mission_summary are silent; every other path shows the code
			// 100 popup.
			if(api != "/mission_summary")
				ClassificationErrorCode(100);
			
			return;
		}
						
		// MiniJSON yields Dictionary<string, object> for a JSON object, with whole numbers as long
		// and decimals as double. The handlers below cast with those types.
		Dictionary<string, object> jsonData = MiniJSON.Json.Deserialize(answer.BusinessContentsMessage) as Dictionary<string, object>;
		if(jsonData == null)
		{
			return;
		}
		
		// "body" is optional. Handlers receive null when the reply has no body.
		object body = null;
		if( jsonData.ContainsKey( "body" ) )
			body = jsonData[ "body" ];
		
		// When isError returns true it has already shown a popup, retried or otherwise handled the
		// reply, so the handler is not run.
		if(isError(api, jsonData) == true)
			return;
		
		if (this.apiHandler.ContainsKey(api) == true)
		{	
			// The handler is removed after it runs, so a path is free for a new request once its
			// reply is processed.
			ApiHandler handler = this.apiHandler[api];
			if (handler != null)
				handler(body, jsonData);
			
			this.apiHandler.Remove(api);
		}
		else 
		{
			// A reply for a path with no pending handler, for example after OnDisconnect cleared
			// the table, is reported and ignored.
			OnError( "[SequenceContents.OnAPICall] apiHandler doesn't have the key:"+api );
			return;
		}
	}
	
	private bool isError(string api, Dictionary<string, object> jsonData)
	{
		// A reply counts as an error only when "status" is "ERROR". Then "code" must be present,
		// because Convert.ToInt64 reads it.
		if( jsonData.ContainsKey( "status" ) )
		{
			if( jsonData[ "status" ].ToString() == "ERROR" )
			{
				long errorCode = Convert.ToInt64( jsonData[ "code" ] );
				// Daily bonus errors are not shown as popups. The code is stored in MyInfo and
				// false is returned, so the caller still runs the bonus handler with the reply
				// body.
				if (api == "/bonus_daily_report")
				{
					NmSingleton<DataPool.MyInfo>.Instance.GiveBonusInfoResult = (int)errorCode;
					this.apiRecvErrorMap.Remove(api);
					return false;
				}

				ApiHandler handler;
				// The handler is taken out of the table here, so a retry below can re-register it
				// and send a fresh request.
				this.apiHandler.Remove(api, out handler);
				
				// Lobby and channel info are retried automatically up to two times in a row. With
				// no entry the count is 0, so the first error retries with count 1, the second
				// with count 2, and the third falls through to the error popup.
				if(api == "/lobby" || api == "/channel_info")		// 24에러 발생하면 재배팅 없이 로비가 불러와 진다.
				{
					int fcCount = 0;
					if (this.apiRecvErrorMap.ContainsKey(api) == true)
					{
						fcCount = this.apiRecvErrorMap[api];
					}
					if (fcCount < 2)
					{
						fcCount++;
						this.apiRecvErrorMap[api] = fcCount;
						// Re-sends with an empty body plus platform, reusing the removed handler.
						APICall (api, handler);
						return true;
					}
				}
				// For this path and code 327, a dedicated popup is shown when the body carries
				// body.msg.amtRemain. Otherwise nothing is shown, and in both cases the generic
				// popup is skipped.
				if("bribevel_cash_purchase" == api && (errorCode == 327))
				{
					Dictionary<string, object> myBody = jsonData[ "body" ] as Dictionary<string, object>;
					if(myBody != null)
					{
						if(myBody.ContainsKey("msg"))
						{
							Dictionary<string, object> myMsg = myBody[ "msg" ] as Dictionary<string, object>;
							if(myMsg != null)
							{
								if(myMsg.ContainsKey("amtRemain"))
								{
									// The remaining amount is formatted with comma grouping before
									// being placed in the popup's detail line.
									PopupTools.CreateMessagePopupPMCR( "구매 한도초과 안내", "구매 한도가 초과 되어 구매할 수 없습니다.", string.Format("(잔여한도 : {0}남음)",CommonTools.MoneyFormatKoreanComma(myMsg["amtRemain"].ToString())), PopupLayer.Max );
								}
							}
						}
					}
					return true;
				}
					

				// A final error resets the retry count, so the next error on this path starts
				// again at zero.
				this.apiRecvErrorMap.Remove(api);
				
				ClassificationErrorCode(errorCode);
				
				return true;
			}
		}
		
		// Any non-error reply clears the retry count for its path.
		this.apiRecvErrorMap.Remove(api);
		
		return false;
	}
	
	private void OnServerMessageNtf( object message )
	{
		// Pushed notices come from the Ntf channel, not as replies to APICall, so no handler table
		// is involved.
		NtfBribevelBusinessContents answer = message as NtfBribevelBusinessContents;

		if( answer == null ) {
			OnError( "[SequenceContents.OnServerMessageNtf] Invalid message" );
			return;
		}
		
		if( string.IsNullOrEmpty( answer.BusinessContentsMessage ) )
			return;
		
		Dictionary<string, object> jsonData = MiniJSON.Json.Deserialize(answer.BusinessContentsMessage) as Dictionary<string, object>;
		if(jsonData == null)
		{
			return;
		}

		// A reply without "cmd" leaves command empty and raises nothing.
		string command = string.Empty;
		if( jsonData.ContainsKey( "cmd" ) )
			command = jsonData[ "cmd" ] as string;

		object param = null;
		if( jsonData.ContainsKey( "param" ) )
			param = jsonData[ "param" ];
		
		if( command != string.Empty )
		{
			// The event name is "On" followed by the command. For example, cmd "Notice" with param
			// P raises "OnNotice" with P as the message.
			Callback.RaiseCallback( "On" + command, param );
		}
	}
	
	/////////////////////////////////////////
	// Json
	
	private string JsonKeyValue(string key, string val)
	{
		// Builds one quoted string member, e.g. key "type" and value "a" give "type":"a". The
		// value is inserted as is, with no escaping.
		return "\""+key+"\":\""+val+"\"";
	}
	private string JsonKeyValue(string key, int val)
	{
		// Builds one numeric member, e.g. "feed_srl":34, with the number written unquoted.
		return "\""+key+"\":"+val.ToString();
	}
	private string JsonKeyValue(string key, long val)
	{
		// Same as the int form, for long values.
		return "\""+key+"\":"+val.ToString();
	}
	private string JsonKeyBody(string key, string body)
	{
		// Inserts an already formed JSON value, such as an object or array text, as the member's
		// value.
		return "\""+key+"\":"+body;
	}
	
	private string JsonText( string s1 )
	{
		// The doubled braces in the format string produce literal braces, so JsonText("\"a\":1")
		// gives {"a":1}.
		return string.Format("{{{0}}}", s1);
	}
	private string JsonText( string s1, string s2 )
	{
		// Joins the members with commas inside one object: {s1,s2}.
		return string.Format("{{{0},{1}}}", s1, s2);
	}
	private string JsonText( string s1, string s2, string s3 )
	{
		// Three members: {s1,s2,s3}.
		return string.Format("{{{0},{1},{2}}}", s1, s2, s3);
	}
	private string JsonText( string s1, string s2, string s3, string s4 )
	{
		// Four members: {s1,s2,s3,s4}.
		return string.Format("{{{0},{1},{2},{3}}}", s1, s2, s3, s4);
	}
	private string JsonText( string s1, string s2, string s3, string s4, string s5  )
	{
		// Five members: {s1,s2,s3,s4,s5}.
		return string.Format("{{{0},{1},{2},{3},{4}}}", s1, s2, s3, s4, s5);
	}
	
	///////////////////////////////////////
	
	private bool IsDifferentDay(string date1, string date2)
	{
		// Missing or short input never counts as a different day; false is returned rather than
		// throwing.
		if(string.IsNullOrEmpty(date1)) return false;
		if(string.IsNullOrEmpty(date2)) return false;
				
		if(date1.Length < 10) return false;
		if(date2.Length < 10) return false;
				
		// Only the first ten characters are compared, so two timestamps sharing that date prefix
		// count as the same day whatever their time parts are.
		if(date1.Substring(0, 10) == date2.Substring(0, 10))
		{
			return false;
		}
		
		return true;
	}

	private void ClassificationErrorCode(long _errorCode)
	{
		// Maps a server or connection error code to a user-facing popup. Codes not listed here
		// fall to default, which shows the code in the title. Code 221 deliberately shows nothing.
		switch(_errorCode)
		{
			// 공용 에러코드
			case 100:
				PopupTools.CreateCommonConfirmPopup("에러 100", "일시적으로 데이터를 불러올 수 없습니다.\n나중에 다시 시도해 주세요.", null, "확인", 0, PopupLayer.Max);
				break;
			// 20X 공통 에러
			case 201:
				PopupCommonForm checkpop = PopupTools.CreateCommonConfirmPopup("에러 201", "요청한 USN, GSN이 없습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			case 202:
				PopupCommonForm checkpop2 = PopupTools.CreateCommonConfirmPopup("에러 202", "파라미터 값 무효", null, "확인", 0, PopupLayer.Max);
				break;
			case 203:
				PopupCommonForm checkpop3 = PopupTools.CreateCommonConfirmPopup("에러 203", "해당 값이 없음", null, "확인", 0, PopupLayer.Max);
				break;
			case 211:
				PopupCommonForm checkpop4 = PopupTools.CreateCommonConfirmPopup("에러 211", "DB 쿼리 실행 오류", null, "확인", 0, PopupLayer.Max);
				break;
			case 221:
				break;
			case 222:
				PopupCommonForm checkpop6 = PopupTools.CreateCommonConfirmPopup("에러 222", "일일 보너스 지급 실패", null, "확인", 0, PopupLayer.Max);
				break;
			case 223:
				PopupCommonForm checkTimeBonus = PopupTools.CreateCommonConfirmPopup("타임 보너스 오류", "설정 시간이 지나지 않았습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			case 224:
				PopupCommonForm checkTimeBonus2 = PopupTools.CreateCommonConfirmPopup("타임 보너스 오류", "보상 지급에 실패했습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			case 225:
				PopupCommonForm checkTimeBonus3 = PopupTools.CreateCommonConfirmPopup("타임 보너스 오류", "일일 제한을 초과했습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			case 231:
				// The only two-button popup. The right button leaves the current game room with a
				// reserved exit and flags ClientInfo so that a forced lobby move follows.
				PopupCommonForm lackMoneyPopup = PopupTools.CreateCommonYesNoPopup("포커칩 부족", "소지 포커칩이 부족합니다.\n금고 출금 후 이용하세요.", null, null, "확인", "취소", 0, PopupLayer.Max);
				lackMoneyPopup.SetLeftRightButton("확인", "충전가이드", null, () =>
				{
					NmSingleton<DataPool.ClientInfo>.Instance.hasForceLobbyForMaintainMoney = true;
					// The room ID is looked up when the button is pressed, not when the popup is
					// built.
					RoomID roomID = NmSingleton<GameDataMan>.Instance.GetRoomID(false);
					GameModule.GameMain.OnClickExitGame(Lordedor.Protocol.Room.EXIT_TYPE.RESERVE_EXIT, roomID, 0, INVITEE_SEAT.INVITEE_SEAT_NONE);
				}, PopupCommonForm.ButtonStyleFlag.NORMAL, PopupCommonForm.ButtonStyleFlag.EMPHASIS);
				break;
			case 232:
				PopupCommonForm checkRefill = PopupTools.CreateCommonConfirmPopup("리필 불가", "일일 리필 횟수를 초과하였습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			case 241:
				PopupCommonForm checkTimeBonus5 = PopupTools.CreateCommonConfirmPopup("지급 실패", "보상 지급에 실패했습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			case 242:
				PopupCommonForm checkTimeBonus6 = PopupTools.CreateCommonConfirmPopup("에러 242", "SRL이 무효입니다.", null, "확인", 0, PopupLayer.Max);
				break;
			case 243:
				PopupCommonForm checkTimeBonus7 = PopupTools.CreateCommonConfirmPopup("지급 실패", "이미 보상을 받았습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			case 244:
				PopupCommonForm checkTimeBonus8 = PopupTools.CreateCommonConfirmPopup("지급 실패", "퀘스트가 진행 상태입니다.", null, "확인", 0, PopupLayer.Max);
				break;
			// 250 ~ 260 메일 & 쪽지
			case 251:
				PopupCommonForm checkTimeBonus13 = PopupTools.CreateCommonConfirmPopup("선물 받기 실패", "선물을 받지 못했습니다.\n잠시 후 시도해 주세요.", null, "확인", 3, PopupLayer.Max);
				break;
			case 261:
				PopupCommonForm checkTimeBonus16 = PopupTools.CreateCommonConfirmPopup("쪽지 읽기 실패", "쪽지를 불러오지 못했습니다.\n잠시 후 시도해 주세요.", null, "확인", 3, PopupLayer.Max);
				break;
			case 262:
				PopupCommonForm checkTimeBonus17 = PopupTools.CreateCommonConfirmPopup("쪽지 삭제 실패", "쪽지를 지우지 못했습니다.\n잠시 후 시도해 주세요.", null, "확인", 3, PopupLayer.Max);
				break;
			// 28X 회원 정보 관련
			case 281:
				PopupCommonForm checkTimeBonus21 = PopupTools.CreateCommonConfirmPopup("에러 281", "요청한 회원 정보가 없습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			// 30X 금고
			case 301:
				PopupCommonForm checkTimeBonus22 = PopupTools.CreateCommonConfirmPopup("금고 오류", "금고에 오류가 발생하였습니다.\n잠시 후 시도해 주세요.", null, "확인", 3, PopupLayer.Max);
				break;
			case 302:
				PopupCommonForm checkTimeBonus23 = PopupTools.CreateCommonConfirmPopup("금고 만료", "금고가 만료 되었습니다.\n잠시 후 시도해 주세요.", null, "확인", 3, PopupLayer.Max);
				break;
			case 303:
				PopupCommonForm checkTimeBonus24 = PopupTools.CreateCommonConfirmPopup("입금 실패", "입금에 실패 하였습니다.\n잠시 후 시도해 주세요.", null, "확인", 3, PopupLayer.Max);
				break;
			case 304:
				PopupCommonForm checkTimeBonus25 = PopupTools.CreateCommonConfirmPopup("출금 실패", "출금에 실패 하였습니다.\n잠시 후 시도해 주세요.", null, "확인", 3, PopupLayer.Max);
				break;
			case 328:		// 구매 최대 횟수 (기한)
				PopupCommonForm checkTimeBonus30 = PopupTools.CreateCommonConfirmPopup("구매 실패", "구매 가능 금액을 초과 하였습니다.", null, "확인", 0, PopupLayer.Max);
				break;
			default:
				// The title is "에러 " with the numeric code appended, so an unknown code such as
				// 999 still identifies itself to the user.
				PopupCommonForm checkTimeBonus99 = PopupTools.CreateCommonConfirmPopup(CommonTools.GetWholeString("에러 ", _errorCode), "분류되지 않은 에러입니다.", null, "확인", 0, PopupLayer.Max);
				break;
		}
	}
		
	// NOTE: Contents API implementations
	
	public void GetRefillInfo()
	{
		// Sends an empty body plus platform. The reply is parsed by OnGetRefillInfo.
		APICall( "/refill_info", OnGetRefillInfo );
	}
	public void OnGetRefillInfo( object message, object jsonData )
	{
		// Each refill field is optional and updates ContentsInfo only when present. The whole body
		// is then re-raised as "OnGetRefillInfo".
		Dictionary<string, object> body = message as Dictionary<string, object>;
		if(body.ContainsKey("can_refill"))
		{
			// The flag arrives as text and is turned into a bool by CommonTools.ConvertAPIBool.
			ContentsInfo.Instance.CanRefill = CommonTools.ConvertAPIBool(body[ "can_refill" ].ToString());
		}

		if(body.ContainsKey("refill_min_money"))
		{
			ContentsInfo.Instance.RefillMinMoney = Convert.ToInt64( body["refill_min_money"]);
			
		}
		if(body.ContainsKey("remain_refill_cnt"))
		{
			ContentsInfo.Instance.LeftRefillCount = Convert.ToInt32(body["remain_refill_cnt"]);
		}
		
		if(body.ContainsKey("max_refill_cnt"))
		{
			ContentsInfo.Instance.MaxRefillCount = Convert.ToInt32(body["max_refill_cnt"]);
		}
		
		Callback.RaiseCallback( "OnGetRefillInfo", message );
	}
	
	public void DoRefill( int ssn )
	{
		// The request body carries only the platform.
		APICall("/do_refill", OnDoRefill);
	}
	public void OnDoRefill( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// A direct unboxing cast, so refill_money must be a whole JSON number (a long from
		// MiniJSON). A decimal or a missing key throws.
		long refillMoney = (long)body[ "refill_money" ];
		// The local count is decremented without waiting for a fresh refill info reply. For
		// example, 3 remaining becomes 2.
		ContentsInfo.Instance.LeftRefillCount -= 1;
		
		// Begin and end are called back to back, so the tracking group records only that the
		// refill popup was shown.
		UserTracking.Instance.BeginGroupEvent("무료 리필 알림 팝업");
		UserTracking.Instance.EndGroupEvent("무료 리필 알림 팝업", false);
		
		PopupTools.CreateCommonConfirmPopup(
			"무료 리필",
			CommonTools.GetWholeString("[f7b041]" , refillMoney, " 칩[-]이 리필 되었습니다."),
			null,
			"확인",
			3.0f, PopupLayer.Max);
		
		
		// 로비 컨텐츠쪽 알림.
		Callback.RaiseCallback( "OnDoRefill", message );
	}
	
	public void OnMyBoxCount( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// The server's list of current notice numbers. GetNewNoticeCount compares it with the
		// locally stored read states.
		List<object> notice_no_List = body[ "notice_no_list" ] as List<object>;
		
		NmSingleton<ContentsInfo>.Instance.NoticeCount = GetNewNoticeCount(notice_no_List);
		// Note and gift counts are read with Convert.ToInt64, so numeric strings are accepted as
		// well as numbers.
		NmSingleton<ContentsInfo>.Instance.NoteCount = Convert.ToInt64( body[ "msg_cnt" ]);
		NmSingleton<ContentsInfo>.Instance.GiftCount = Convert.ToInt64( body[ "gift_cnt" ]);
		
		
		
		Callback.RaiseCallback( "OnMyBoxCount", message );
	}
	
	private int GetNewNoticeCount(List<object> notice_no_List)
	{
		// Unread count = server notice count − notices that are both in the server list and
		// locally marked as read.
		int myReadedNoticeCount = 0;
		// With no server list the result is 0, not an error.
		if(notice_no_List == null)
		{
			return myReadedNoticeCount;
		}
		
		// The local read state is a per-user PlayerPrefs JSON string shaped like
		// {"notice":[{"notice_no":N,"state":S},...]}. Without it, every server notice counts as
		// new.
		if(PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN("CountNoticeStateUSN")))
		{
			string myMyboxReadNoticeJson = PlayerPrefs.GetString(CommonTools.GetStringConcatUSN("CountNoticeStateUSN"));
			
			Hashtable myMyboxReadNoticeList = (Hashtable)Procurios.Public.JSON.JsonDecode(myMyboxReadNoticeJson);
		
			if(myMyboxReadNoticeList.ContainsKey("notice"))
			{  
				ArrayList itemList = myMyboxReadNoticeList["notice"] as ArrayList;
				
				for(int i = 0; i < itemList.Count; i++)
				{
					Hashtable j = (Hashtable)itemList[i];
					
					if(j == null)
						continue;
					
					string localNoticeNoString = j["notice_no"].ToString();
					
					long localNoticeNoValue = Convert.ToInt64(localNoticeNoString);
					
					// MiniJSON stores whole numbers as boxed long, so comparing with a long value
					// finds the matching notice number.
					object findNotice = notice_no_List.Find(item => item.Equals(localNoticeNoValue));
					
					if(findNotice != null)
					{
						if(((long)findNotice == localNoticeNoValue))
						{
							// Any state other than "nonread" counts as read. For example, server
							// list [5,7,9] with local entries 5 read, 7 nonread and 12 read gives
							// 1 read, so 2 new.
							if(j["state"].ToString() != "nonread")
								myReadedNoticeCount ++;
						}
					}
				}
			}
		}

		//My total notice Count - My Readed Notice Count
		return notice_no_List.Count - myReadedNoticeCount;
	}
	
	public void OnMissonSummary( object message, object jsonData )
	{
		// Reads mission_summary.can_get_reward_cnt, stores it as the count of claimable mission
		// rewards and re-raises the body.
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		Dictionary<string, object> myInfo = body[ "mission_summary" ] as Dictionary<string, object>;
		
		
		NmSingleton<ContentsInfo>.Instance.CanGetMissionRewardCount = Convert.ToInt64( myInfo[ "can_get_reward_cnt" ]);
		
		
		Callback.RaiseCallback( "OnMissonSummary", message );
	}
	
	// 데일리 보너스, 웰컴 보너스 받기.
	public void OnGetBonusInfoPMCR( object message, object jsonData )
	{
		// Closes the loading indicator first, whichever branch follows.
		PopupTools.ShowLoading(false);
		// Marks, per user, that a bonus info reply has been received.
		PlayerPrefs.SetString(CommonTools.GetStringConcatUSN("GetBonusInfo"), "true");
		Dictionary<string, object> body = message as Dictionary<string, object>;

		// A reply carrying "cmoney" is a granted bonus. It replaces the poker money, stores the
		// VIP data and raises "OnGetBonusInfo", not the method's own name.
		if(body.ContainsKey("cmoney")) 
		{
			NmSingleton<ContentsInfo>.Instance.BonusInfo = body;
			PlayerPrefs.SetString ("ShowDailyBonus", "false");
			NmSingleton<DataPool.MyInfo>.Instance.PokerMoney = Convert.ToInt64(body["cmoney"]);
			NmSingleton<ContentsInfo>.Instance.UserVIPInfo = body["user_vip_info"] as Dictionary<string, object>;
			NmSingleton<ContentsInfo>.Instance.VIPInfoTable = body["vip_info"] as List<object>;
			Callback.RaiseCallback( "OnGetBonusInfo", message );
		}
		else
		{
			// Without a grant, a pending "true" ShowDailyBonus flag is removed entirely, not set
			// to "false" as in the grant branch.
			if( PlayerPrefs.HasKey( "ShowDailyBonus" ) )
			{
				if("true" == PlayerPrefs.GetString("ShowDailyBonus") )
				{
					PlayerPrefs.DeleteKey("ShowDailyBonus");
				}
			}
		}
	}
	
	
		
	public void SetEventPopupShow()
	{
		// The PlayerPrefs key is the configured popup name joined with the user number, so each
		// user and popup name has its own entry.
		string eventpopupname = NmSingleton<GalvelioConfig>.Instance.GetGameConfig("eventpopup.name");
		// The key is only created, never overwritten, so a value saved later by other code
		// survives repeat calls.
		if(!PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN(eventpopupname)))
		{
			PlayerPrefs.SetString(CommonTools.GetStringConcatUSN(eventpopupname), "false");
		}
	}

	public void SetPush( bool push )
	{
		// Hands the setting straight to PushServiceInfo.
		PushServiceInfo.EnablePush(push);
	}
	private void OnSetPush( object message )
	{	
		// Forwards the push setting result unchanged to listeners.
		Callback.RaiseCallback( "OnSetPush", message );
	}
	
	public void FacebookFeedInflow(string rewardID)
	{
		// Input is URL-escaped base64 of UTF-8 text in the form usn_srl or usn_srl_type. For
		// example, text decoding to "12_34_x" gives usn 12, srl 34 and type "x".
		if(string.IsNullOrEmpty(rewardID)) return;

		// Convert.FromBase64String throws FormatException on text that is not valid base64.
		byte[] decodedBytes = Convert.FromBase64String(WWW.UnEscapeURL(rewardID));
		string myRewardID = Encoding.UTF8.GetString(decodedBytes, 0, decodedBytes.Length);
		
		string[] rewardIDSplited = myRewardID.Split(new char[]{'_'});
		// At least two parts are needed. A third part is optional and defaults to empty.
		if (rewardIDSplited == null || rewardIDSplited.Length < 2)
		{
			return;
		}
		
		string feed_usn = rewardIDSplited[0];
		string feed_srl = rewardIDSplited[1];
		string type = (rewardIDSplited.Length > 2) ? rewardIDSplited[2] : String.Empty;
		
		int feedUSN = 0;
		int feedSRL = 0;
		
		// Both leading parts must parse as int, or the ID is ignored and not recorded.
		if (int.TryParse(feed_usn, out feedUSN) == false || int.TryParse(feed_srl, out feedSRL) == false)
		{
			return;
		}
		
		string str = JsonText(JsonKeyValue("feed_usn", feedUSN)
					, JsonKeyValue("feed_srl", feedSRL)
					, JsonKeyValue("type", type)
					, JsonKeyValue("platform", NmSingleton<DataPool.ClientInfo>.Instance.Platform));
		
		if (inflowRewards != null)
		{
			// The raw, still-encoded ID is recorded, which is the same form CheckFeed tests with
			// Contains.
			inflowRewards.Add(rewardID);
		}
	}
	
	public void OnAuthorize(object message)
	{
	}
	
	private void OnPurchaseVerify( object message )
	{	
	}
		
	private void CheckFeed()
	{
		// Reads the rewardID parameter from the URL the app was opened with.
		string rewardID = GetParamInURL(GalvelioPlugin.GetOpenURL(),"rewardID");
		
		// IDs already recorded in inflowRewards are skipped, so reopening with the same URL has no
		// effect.
		if(string.IsNullOrEmpty(rewardID) || inflowRewards == null || inflowRewards.Contains(rewardID) == true )
		{	
			return;
		}
		
		FacebookFeedInflow(rewardID);
	}
	
	private string GetParamInURL(string url, string keyword)
	{
		// Only the part after the first '?' is searched. A URL with no query gives an empty
		// string.
		int paraIndex = url.IndexOf('?');
		
		if (paraIndex == -1)
		{
			return string.Empty;
		}
		
		string paramLine = url.Substring(paraIndex + 1);
		
		// Appending '=' makes the search match "rewardID=" rather than any text that begins with
		// the name.
		keyword += "=";
		
		int keywordIndex = paramLine.IndexOf(keyword);
		
		if (keywordIndex >= 0)
		{
			// The value runs from just after '=' to the next '&' or to the end. For example,
			// "?a=1&rewardID=abc&b=2" gives "abc".
			int valueIndex = keywordIndex + keyword.Length;
			int andIndex = paramLine.IndexOf('&', valueIndex);
			
			if (andIndex == -1)
			{
				return paramLine.Substring(valueIndex);
			}
			
			// An empty value such as "rewardID=&b=2" gives the empty string.
			if (andIndex - valueIndex > 0)
			{
				return paramLine.Substring(valueIndex, andIndex - valueIndex);
			}
		}
		
		return string.Empty;
	}
	
	// Request Lobby Info	
	public void GetLobbyAndChannelInfo()
	{
		// Two independent requests with separate handlers. Each can be retried on its own by
		// isError.
		APICall("/lobby", OnGetLobbyInfo);
		APICall("/channel_info", OnGetChannelInfo);
	}
	public void GetLobbyInfo()
	{
		// Requests lobby data only, without channel info.
		APICall("/lobby", OnGetLobbyInfo);
	}
	
	public void OnGetLobbyInfo( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		// Asset and cooltime sections are required. Their parsers index keys and cast directly, so
		// a missing section throws.
		ParseUserAsset(body["asset_info"] as Dictionary<string, object>);
		ParseCooltimeBonus(body["cooltime_bonus"]);
		
		// Unread notice count comes from the same comparison as in OnMyBoxCount.
		List<object> notice_no_List = body[ "notice_no_list" ] as List<object>;
		
		NmSingleton<ContentsInfo>.Instance.NoticeCount = GetNewNoticeCount(notice_no_List);
		NmSingleton<ContentsInfo>.Instance.NoteCount = Convert.ToInt64( body[ "msg_cnt" ]);
		NmSingleton<ContentsInfo>.Instance.GiftCount = Convert.ToInt64( body[ "gift_cnt" ]);

		//전체 이벤트 배너 갯수 팝업
		if (body.ContainsKey("event_banner_cnt") == true)
		{
			// The event flag is updated only when the server sends a banner count; otherwise the
			// previous value stays.
			long cnt = Convert.ToInt64(body["event_banner_cnt"]);
			
			if (cnt > 0)
			{
				NmSingleton<ContentsInfo>.Instance.EventInProgress = true;
			}
			else
			{
				NmSingleton<ContentsInfo>.Instance.EventInProgress = false;
			}
		}
		
		
		// Without a server time, ServerDate receives an empty string.
		if( body.ContainsKey( "server_time" ) )
			ServerDate.SetDate( body[ "server_time" ].ToString() );
		else
			ServerDate.SetDate( string.Empty );
				
		NmSingleton<ContentsInfo>.Instance.UserVIPInfo = body["user_vip_info"] as Dictionary<string, object>;
		NmSingleton<ContentsInfo>.Instance.VIPInfoTable = body["vip_info"] as List<object>;

		// The VIP popup is shown only while the lobby UI exists and is active, using MyInfo's VIP
		// data and its AdjustYN flag.
		if (LobbyUI.IsActive && LobbyUI.Instance.gameObject.activeInHierarchy == true)
		{
			if( NmSingleton<DataPool.MyInfo>.Instance.UserVIPInfo.AdjustYN )
			{
				PopupTools.CreateVIPPopup(NmSingleton<DataPool.MyInfo>.Instance.UserVIPInfo, false, null, 5.0f, PopupLayer.Max);
			}
		}

		// Listeners are told only after all singleton state above has been updated.
		Callback.RaiseCallback("OnGetLobbyInfo", message);
	}
	
	private void ParseCooltimeBonus(object cooltimeBonus)
	{
		Dictionary<string,object> body = cooltimeBonus as Dictionary<string,object>;
		
		//{"cooltime_bonus":{"bonus_cnt":0,"bonus_limit_cnt":30,"can_bonus":true,"bonus_delay":1800,"last_get_date":"20150724233227","bonus_money":1000}}
		long cnt = (long)body["bonus_cnt"];
		long limit = (long)body["bonus_limit_cnt"];
		bool can_bonus = (bool)body["can_bonus"];
		long bonus_delay = (long)body["bonus_delay"]; // 초단위
		string last_get_date = (string)body["last_get_date"];
		long bonus_money = (long)body["bonus_money"];
		
		NmSingleton<ContentsInfo>.Instance.CooltimeBonusMoney = bonus_money;
			
		NmSingleton<DataPool.MyInfo>.Instance.canTimeBonus = can_bonus;
		
		NmSingleton<ContentsInfo>.Instance.CooltimeBonusTime = bonus_delay;
		// The daily limit and the current count are narrowed to int.
		NmSingleton<ContentsInfo>.Instance.CooltimeDailyMaxCount = (int)limit;
		
		NmSingleton<DataPool.MyInfo>.Instance.CoolTimeCount = (int)cnt;
		
		// The last claim time must be exactly 14 digits in yyyyMMddHHmmss, read with the invariant
		// culture; any other shape throws FormatException.
		NmSingleton<DataPool.ClientInfo>.Instance.CoolTime = System.DateTime.ParseExact(last_get_date, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
	}
	
	private void ParseRequestCoolTimeBonus(object message)
	{
		Dictionary<string,object> body = message as Dictionary<string,object>;

		// The reward amount both replaces the stored cooltime bonus money and is added to the
		// current poker money.
		long bonus_money = (long)body["bonus_reward"];
		
		NmSingleton<ContentsInfo>.Instance.CooltimeBonusMoney = bonus_money;
		
		NmSingleton<DataPool.MyInfo>.Instance.PokerMoney += bonus_money;
	}
		
	public void OnGetChannelInfo(object message, object jsonData)
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;

		// Both parsers only act when their key exists, so a reply may carry either or both channel
		// lists.
		ParseBaccaratChannelData(body);
		ParseSlotChannelData(body);
		
		Callback.RaiseCallback( "OnGetChannelInfo", message );
	}
	public void OnGetUserAssetInfo( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Only the asset_info section is parsed; it is then re-raised as "OnGetUserAssetInfo".
		Dictionary<string, object> assetInfo = body[ "asset_info" ] as Dictionary<string, object>;

		ParseUserAsset(assetInfo);
		
		Callback.RaiseCallback( "OnGetUserAssetInfo", message );
	}	
	
	private void ParseUserAsset(Dictionary<string,object> assetInfo)
	{
		DataPool.MyInfo mi = NmSingleton<DataPool.MyInfo>.Instance;

		// Every field except safebox_end_date is a direct unboxing cast, so it must be present as
		// a whole JSON number.
		mi.exceedMoney = (long)assetInfo["ext_pokerchip"];
		mi.limitMoney = (long)assetInfo["own_pokerchip_limit"];
		mi.safeMoney = (long)assetInfo["safe_pokerchip"];
		// Unboxed as long first and then narrowed to int; unboxing straight to int would throw
		// InvalidCastException.
		mi.classInfo = (int)(long)assetInfo["user_class"];	
		mi.PokerMoney = (long)assetInfo["pokerchip_cnt"];
		mi.safeBoxRemainTime = (long)assetInfo["safebox_remain_time"];
		// Convert is used here, so the end date may arrive as a number or as a numeric string.
		mi.safeBoxExpireDate = Convert.ToInt64(assetInfo["safebox_end_date"]);
	}

	public void OnGetEpilogueBanner(object message, object jsonData)
	{
		Dictionary<string, object> bodyDic = message as Dictionary<string, object>;
		List<object> banner_data_list = bodyDic["epilogue_banner"] as List<object>;

		// Both lists are replaced on every reply, so earlier banners never accumulate.
		NmSingleton<ContentsInfo>.Instance.recommendedGameList = new List<EpilogueBannerItem>();
		NmSingleton<ContentsInfo>.Instance.epilogueBannerList = new List<EpilogueBannerItem>();
		
		for (int i = 0; i < banner_data_list.Count; i++)
		{
			Dictionary<string, object> each_banner_data = banner_data_list[i] as Dictionary<string, object>;
			string mainImageLink = each_banner_data["img"] as string;
			string link = each_banner_data["link"] as string;
			string detailImageLink = each_banner_data["detail_img"] as string;
			// tracking_category may be absent or null; it is then stored as the text "null".
			string traclingCategory = each_banner_data["tracking_category"] as string;

			EpilogueBannerItem itemData = new EpilogueBannerItem() 
			{
				mainImageLink = mainImageLink,
				urlLink = link,
				referrerCode = detailImageLink,
				trackingCategory = traclingCategory == null ? "null" : traclingCategory
			};

			// "R" banners go to the recommended list and "E" banners to the epilogue list. Any
			// other type is dropped.
			if (each_banner_data["banner_type"] as string == "R")
			{
				NmSingleton<ContentsInfo>.Instance.recommendedGameList.Add(itemData);
			}
			else if (each_banner_data["banner_type"] as string == "E")
			{
				NmSingleton<ContentsInfo>.Instance.epilogueBannerList.Add (itemData);
			}
		}

		// Listeners receive the raw body after both lists are rebuilt.
		Callback.RaiseCallback ("OnGetEpilogueBanner", message);
	}
	
	public void OnGetEventBanner(object message, object jsonData)
	{
		Dictionary<string, object> bodyDic = message as Dictionary<string, object>;
		List<object> banner_data_list = bodyDic["event_banner"] as List<object>;

		// The list is rebuilt from scratch on each reply.
		NmSingleton<ContentsInfo>.Instance.eventBannerList = new List<EventBannerItemData>();
		
		for (int i = 0; i < banner_data_list.Count; i++)
		{
			Dictionary<string, object> each_banner_data = banner_data_list[i] as Dictionary<string, object>;

			string channel_display_yn = each_banner_data["channel_display_yn"] as string;
			// Only banners flagged Y or y in either case are kept.
			bool isPopup = (channel_display_yn == "Y" || channel_display_yn == "y");
			
			if(isPopup == false)
				continue;

			string start_date = each_banner_data["start_date"] as string;
			string end_date = each_banner_data["end_date"] as string;
			
			// GetLeftTime gives the time remaining until a date. Banners whose end has passed (0
			// seconds or less left) are skipped.
			TimeSpan leftEndTime = ServerDate.GetLeftTime(end_date);

			if (leftEndTime.TotalSeconds <= 0)
				continue;
			
			TimeSpan leftStartTime = ServerDate.GetLeftTime(start_date);

			// Banners whose start is still in the future are skipped. For example, 10 seconds past
			// start and 50 seconds before end is kept.
			if (leftStartTime.TotalSeconds > 0)
				continue;
			
			string mainImageLink = each_banner_data["img"] as string;
			string link = each_banner_data["link"] as string;
			string inner_link_yn = each_banner_data["inner_link_yn"] as string;
			
			// The inner-link flag accepts Y or y as true; anything else, including null, is false.
			bool innerLink = (inner_link_yn == "Y" || inner_link_yn == "y") ? true : false;

			EventBannerItemData itemData = new EventBannerItemData()
			{
				mainImageLink = mainImageLink,
				urlLink = link,
				innerLink = innerLink
			};

			NmSingleton<ContentsInfo>.Instance.eventBannerList.Add (itemData);
		}
	}
	
	public void GetMainLobbyBanner()
	{
		// The request is sent only while no banners are held, so after a non-empty reply later
		// calls do nothing.
		if( ContentsInfo.Instance.mainLobbyBannerList == null ||
			ContentsInfo.Instance.mainLobbyBannerList.Count == 0 )
		{
			Hashtable packet = new Hashtable();
			packet.Add("usn", NmSingleton<DataPool.MyInfo>.Instance.USN);
			packet.Add("gsn", NmSingleton<DataPool.MyInfo>.Instance.GSN);
			// platform populate 는 APICall 내부에서 자동으로 함.
			
			APICall( "/main_lobby_banner", packet, OnGetMainLobbyBanner );
		}
	}
	void OnGetMainLobbyBanner( object message, object jsonData )
	{
		Dictionary<string, object> bodyDic = message as Dictionary<string, object>;
		// Same filter as OnGetEventBanner: the channel display flag, then end time passed, then
		// start time not reached.
		List<object> banner_data_list = bodyDic["main_lobby_banner"] as List<object>;

		NmSingleton<ContentsInfo>.Instance.mainLobbyBannerList = new List<MainLobbyBannerItemData>();

		for (int i = 0; i < banner_data_list.Count; i++)
		{
			Dictionary<string, object> each_banner_data = banner_data_list[i] as Dictionary<string, object>;

			string channel_display_yn = each_banner_data["channel_display_yn"] as string;
			bool isMainChannel = (channel_display_yn == "Y" || channel_display_yn == "y") ? true : false;
			
			if(isMainChannel == false)
				continue;
			
			string start_date = each_banner_data["start_date"] as string;
			string end_date = each_banner_data["end_date"] as string;
			
			TimeSpan leftEndTime = ServerDate.GetLeftTime(end_date);

			if (leftEndTime.TotalSeconds <= 0)
				continue;
			
			TimeSpan leftStartTime = ServerDate.GetLeftTime(start_date);

			if (leftStartTime.TotalSeconds > 0)
				continue;
			
			string mainImageLink = each_banner_data["img"] as string;
			string link = each_banner_data["link"] as string;
			// order_no goes through Convert, so a numeric string or a number is accepted.
			long order_no = Convert.ToInt64( each_banner_data["order_no"]);
			string inner_link_yn = each_banner_data["inner_link_yn"] as string;
			
			bool innerLink = (inner_link_yn == "Y" || inner_link_yn == "y") ? true : false;
			// Every banner gets the same fixed span of 5.0.
			float span = 5.0f;

			MainLobbyBannerItemData itemData = new MainLobbyBannerItemData()
			{
				mainImageLink = mainImageLink,
				urlLink = link,
				order_no = order_no,
				display = isMainChannel,
				innerLink = innerLink,
				span = span
			};

			NmSingleton<ContentsInfo>.Instance.mainLobbyBannerList.Add (itemData);
		}
		
		// Raised even when every banner was filtered out, so listeners may get an empty list in
		// ContentsInfo.
		Callback.RaiseCallback( "OnGetMainLobbyBanner", message );
	}
	
	public void OnGetRequestTimeBonus( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		// The cooltime_bonus section is required, as in the lobby reply.
		ParseCooltimeBonus(body["cooltime_bonus"]);
		// Asks the lobby UI to refresh now that the cooltime data has changed.
		LobbyUI.Instance.RequestLobbyUpdate();
	}	
		
	public void OnGetGenHashForEvent( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;

		// A missing or non-string hash becomes null, which listeners receive as the message.
		string hash = body["hash"] as string;

		Callback.RaiseCallback( "OnGetGenHashForEvent", hash );
	}
	
	////////////////////
	
	private T GetDictValue<T>(Dictionary<string, object> dict, string key )
	{
		// The value is unboxed directly, so T must match the stored type exactly (long rather than
		// int for MiniJSON integers).
		if( dict.ContainsKey( key ) )
			return (T)dict[key];

		// null is not allowed
		if( typeof( T ) == typeof( string ) )
			return (T)(object)(string.Empty);
		// For a missing key, string is returned as empty instead of null and other types get their
		// default value.
		return default(T);
	}
	
	private T GetDictValue<T>(Dictionary<string, object> dict, string key1, string key2 )
	{
		// key1 wins when both exist. key2 is a fallback name for the same value.
		if( dict.ContainsKey( key1 ) )
			return (T)dict[key1];

		if( dict.ContainsKey( key2 ) )
			return (T)dict[key2];
		
		// null is not allowed
		if( typeof( T ) == typeof( string ) )
			return (T)(object)(string.Empty);

		// Neither key found: empty string for string, default otherwise.
		return default(T);
	}
	
	////////////////////	
	
	private void ParseBaccaratChannelData(Dictionary<string, object> body)
	{
		// Without the key the previous baccarat list is kept unchanged.
		if( body.ContainsKey( "channel_info_bacara" ) )
		{
			List<object> channelInfos = body[ "channel_info_bacara" ] as List<object>;
			
			// The list is preallocated to the channel count and replaced, not appended to.
			NmSingleton<ContentsInfo>.Instance.baccaratChannelData = new List<TableGameChannelData>(channelInfos.Count);
			
			for(int i = 0 ; i < channelInfos.Count ; ++i)
			{
				Dictionary<string, object> m = channelInfos[i] as Dictionary<string, object>;
				
				TableGameChannelData d = new TableGameChannelData();
				d.gameSsn = GALVELIOGameSSN.NGSSN_BACCARAT;
				// The channel serial arrives as a whole number (long), is stored as uint and is
				// repeated as an int serial.
				d.category = (uint)(long)m["bc_srl"];
				d.serial = (int)d.category;
				d.channelName = (string)m["channel_name"];
				d.minBetMoney = (long)m["betting_min_money"];
				d.maxBetMoney = (long)m["betting_max_money"];
				d.minEntryMoney = (long)m["position_min_money"];
				d.maxEntryMoney = (long)m["position_max_money"];
				d.minMaintainMoney = (long)m["maintain_money"];
				d.defaultBettingMoney = (long)m["target_money"];
				
				d.chips = new List<long>();
				List<object> chips = m["chip"] as List<object>;
				
				foreach(var chip in chips)
				{
					// Chips are converted through ToString and long.Parse, so both numbers and
					// numeric strings are accepted.
					d.chips.Add(long.Parse(chip.ToString()));
				}
				
				NmSingleton<ContentsInfo>.Instance.baccaratChannelData.Add(d);
			}
		}
	}

	// The slot channels, each with the products sold for it (ContentsInfo.GetChannelSlotProductInfo).
	private void ParseSlotChannelData(Dictionary<string, object> body)
	{
		if( body.ContainsKey( "channel_info_slot" ) )
		{
			// Without the key the previous slot list is kept.
			List<object> channelInfos = body[ "channel_info_slot" ] as List<object>;
			
			NmSingleton<ContentsInfo>.Instance.slotChannelData = new List<SlotChannelData>(channelInfos.Count);
			
			for(int i = 0 ; i < channelInfos.Count ; ++i)
			{
				Dictionary<string, object> m = channelInfos[i] as Dictionary<string, object>;
				
				SlotChannelData d = new SlotChannelData();
				// The game number is unboxed as long and then cast to the GALVELIOGameSSN enum.
				d.gameSsn = (GALVELIOGameSSN)(long)m["ssn"];
				d.category = (uint)(long)m["sc_srl"];
				d.serial = (int)d.category;
				d.channelName = (string)m["channel_name"];
				// Filled only when the channel has "product_info"; otherwise productInfo keeps its
				// initial value.
				ParseProductInfoData(ref d.productInfo, m);
				
				NmSingleton<ContentsInfo>.Instance.slotChannelData.Add(d);
			}
		}
	}

	public void OnGetSafeInfo( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Without the safebox section nothing changes, and this variant raises no event.
		if( body.ContainsKey( "pokerchip_safebox_info" ) )
		{
			Dictionary<string, object> safeInfo = body[ "pokerchip_safebox_info" ] as Dictionary<string, object>;
			
			NmSingleton<ContentsInfo>.Instance.SafeInfo = safeInfo;
			
			// Money and the remaining safebox time go through Convert, so numbers or numeric
			// strings are accepted.
			NmSingleton<DataPool.MyInfo>.Instance.PokerMoney = Convert.ToInt64( safeInfo[ "pokerchip_cnt" ] );
			NmSingleton<DataPool.MyInfo>.Instance.safeBoxRemainTime = Convert.ToInt64( safeInfo[ "safebox_remain_time" ] );
		}
	}
	
	public void OnGetSafeDeposit( object message, object jsonData )
	{
		// Same update as OnGetSafeInfo, followed by the "OnGetSafeDeposit" event.
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		if( body.ContainsKey( "pokerchip_safebox_info" ) )
		{
			Dictionary<string, object> safeInfo = body[ "pokerchip_safebox_info" ] as Dictionary<string, object>;
			
			NmSingleton<ContentsInfo>.Instance.SafeInfo = safeInfo;
			
			NmSingleton<DataPool.MyInfo>.Instance.PokerMoney = Convert.ToInt64( safeInfo[ "pokerchip_cnt" ] );
			NmSingleton<DataPool.MyInfo>.Instance.safeBoxRemainTime = Convert.ToInt64( safeInfo[ "safebox_remain_time" ] );
		}
		
		// Raised whether or not the safebox section was present.
		Callback.RaiseCallback( "OnGetSafeDeposit", message );
	}
	
	public void OnGetSafeWithdraw( object message, object jsonData )
	{
		// Same update as OnGetSafeInfo, followed by the "OnGetSafeWithdraw" event.
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		if( body.ContainsKey( "pokerchip_safebox_info" ) )
		{
			Dictionary<string, object> safeInfo = body[ "pokerchip_safebox_info" ] as Dictionary<string, object>;
			
			NmSingleton<ContentsInfo>.Instance.SafeInfo = safeInfo;
			
			NmSingleton<DataPool.MyInfo>.Instance.PokerMoney = Convert.ToInt64( safeInfo[ "pokerchip_cnt" ] );
			NmSingleton<DataPool.MyInfo>.Instance.safeBoxRemainTime = Convert.ToInt64( safeInfo[ "safebox_remain_time" ] );
		}
		
		// Raised whether or not the safebox section was present.
		Callback.RaiseCallback( "OnGetSafeWithdraw", message );
	}
			
	public void OnDisplayGiftList( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// The gift list is stored only when present and raises no event.
		if( body.ContainsKey( "gift_list" ) )
		{
			Dictionary<string, object> giftList = body[ "gift_list" ] as Dictionary<string, object>;
			
			NmSingleton<ContentsInfo>.Instance.GiftList = giftList;
		}
	}
	
	public void OnReceiveGift( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// The received gift is stored when present; the money is then updated from
		// simple_asset_info if given.
		if( body.ContainsKey( "gift_recv" ) )
		{
			Dictionary<string, object> ReceiveGift = body[ "gift_recv" ] as Dictionary<string, object>;
		
			NmSingleton<ContentsInfo>.Instance.ReceiveGift = ReceiveGift;
		}
		
		if(body.ContainsKey( "simple_asset_info" ))
		{
			Dictionary<string, object> simpleAssetInfo = body[ "simple_asset_info" ] as Dictionary<string, object>;
			
			NmSingleton<DataPool.MyInfo>.Instance.PokerMoney = Convert.ToInt64(simpleAssetInfo[ "pokerchip_cnt" ] );
		}
	}
	
	public void OnReceiveAllGift( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Same as OnReceiveGift, but for the all-gifts result stored under "gift_recvs".
		if( body.ContainsKey( "gift_recvs" ) )
		{
			Dictionary<string, object> ReceiveAllGift = body[ "gift_recvs" ] as Dictionary<string, object>;
		
			NmSingleton<ContentsInfo>.Instance.ReceiveAllGift = ReceiveAllGift;
		}
		
		if(body.ContainsKey( "simple_asset_info" ))
		{
			Dictionary<string, object> simpleAssetInfo = body[ "simple_asset_info" ] as Dictionary<string, object>;
			
			NmSingleton<DataPool.MyInfo>.Instance.PokerMoney = Convert.ToInt64(simpleAssetInfo[ "pokerchip_cnt" ] );
		}
	}
	
	public void OnDisplayNoteList( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Stores the whole body; readers of ContentsInfo pick out the fields.
		NmSingleton<ContentsInfo>.Instance.NoteList = body;
	}
	
	public void OnReadNote( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Stores the whole body for the read note.
		NmSingleton<ContentsInfo>.Instance.ReadNote = body;
	}
	
	public void OnDeleteNote( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Stores the whole body of the delete result.
		NmSingleton<ContentsInfo>.Instance.DeleteNote = body;
	}
	
	public void OnDisplayAchievementList( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Stores the whole body for the achievement list.
		NmSingleton<ContentsInfo>.Instance.AchievementList = body;
	}
	
	public void OnGetAchievementReward( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Stores the whole body of the reward result.
		NmSingleton<ContentsInfo>.Instance.GetAchievementReward = body;
	}
	
	public void OnDisplayMissionList( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Stores the whole body for the mission list.
		NmSingleton<ContentsInfo>.Instance.MissionList = body;
	}
	
	public void OnGetMissionReward( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Stores the whole body of the mission reward result.
		NmSingleton<ContentsInfo>.Instance.GetMissionReward = body;
	}

	public void OnProductInfo( object message, object jsonData )
	{
		// Passes the reply through to listeners without parsing it.
		Callback.RaiseCallback ("OnProductInfo", message);
	}

	public void RequestItemEffect(string msg)
	{
		// The receipt is saved before parsing, so a failed purchase can later be resent by
		// RetryRequestItemEffect.
		receiptPurchase = msg;
		
		// The receipt must be a JSON object with a "value" object holding the three purchase
		// fields; missing fields become null in the packet.
		Dictionary<string, object> result_msg = SelleDor.Unity.JSON.FromJson<Dictionary<string,object>>(receiptPurchase); 

		Dictionary<string, object> feed_value = result_msg["value"] as Dictionary<string, object>;

		string purchaseToken = feed_value["purchase_token"] as string;
		string developerPayload = feed_value["developer_payload"] as string;
		string transactionID = feed_value["transaction_id"] as string;
		
		Hashtable packet = new Hashtable();

		packet.Add("developer_payload", developerPayload);
		packet.Add("purchase_token", purchaseToken);
		packet.Add("transaction_id", transactionID);
		
		// platform is added by the Hashtable overload of APICall.
		APICall( "/product_purchase", packet, OnProductPurchase);
	}
	
	public void RetryRequestItemEffect()
	{
		// RequestItemEffect stores the receipt again and then it is cleared here. So after a retry
		// the receipt is empty, and another failure shows the plain failure popup instead of a
		// retry popup.
		this.RequestItemEffect(this.receiptPurchase);
		this.receiptPurchase = string.Empty;
	}

	public void OnProductPurchase( object message, object jsonData ) 
	{
		// Closes the loading indicator before handling the result.
		PopupTools.ShowLoading(false, 0.0f);
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		if( body.ContainsKey( "product_purchase" ) )
		{
			Dictionary<string, object> product_purchase = body[ "product_purchase" ] as Dictionary<string, object>;
			bool purchaseFinished = false;
			
			if(product_purchase.ContainsKey("result"))
			{
				// SUCCESS or DUPLICATED both complete the purchase, but only when pay_id and
				// transaction_id are also present.
				if((product_purchase["result"].ToString() == "SUCCESS" || product_purchase["result"].ToString() == "DUPLICATED") && product_purchase.ContainsKey("pay_id"))
				{
					if(product_purchase.ContainsKey("transaction_id"))
					{
						// Completes the store transaction, then refreshes channel info and the
						// product usage list.
						PPPlugController.Instance.FinishPurchase(product_purchase["transaction_id"].ToString(), product_purchase["pay_id"].ToString(), null);
						
						APICall ("/channel_info", OnGetChannelInfo);
						APICall( "/product_using", OnGetProductUsing);
						
						// The success popup appears only for a retried unfinished purchase, and
						// the flag is reset so it shows once.
						if(NmSingleton<DataPool.MyInfo>.Instance.isRetryUnfinishedPurchase)
						{
							NmSingleton<DataPool.MyInfo>.Instance.isRetryUnfinishedPurchase = false;
							PopupCommonForm checkpop5 = PopupTools.CreateCommonConfirmPopup("이용권 지급 성공", "이용권이 지급되었습니다.\n(구매한 상품 정보는\n내 정보에서 볼 수 있습니다.)", null, "확인", 0, PopupLayer.Max);
						}
						
						purchaseFinished = true;
					}
				}
			}
			
			if(!purchaseFinished && product_purchase.ContainsKey("result"))
			{
				// A reply with result SUCCESS that lacked pay_id or transaction_id shows no popup
				// at all.
				if(product_purchase["result"].ToString() != "SUCCESS")
				{
					// With a saved receipt the purchase-result popup offers RetryRequestItemEffect
					// as its retry action; without one the user is told the item is delivered at
					// next login.
					if(this.receiptPurchase != string.Empty)
					{
						//재시도 버튼
						bool btn_retry_show = false;
						
						PopupPurchaseComplete popupResult =
						PopupTools.CreatePopupPurchaseComplete("fail", btn_retry_show, this.RetryRequestItemEffect, PopupLayer.Max);
					}
					else
					{
						PopupCommonForm checkpop5 = PopupTools.CreateCommonConfirmPopup("이용권 지급 실패", "이용권 지급에 실패했습니다.\n다음 로그인 시 상품이 지급됩니다.", null, "확인", 0, PopupLayer.Max);
					}
				}
			}
		}		

		// Listeners are notified for every reply, whether it succeeded, failed or had no
		// product_purchase section.
		Callback.RaiseCallback( "OnProductPurchase", message );
	}
	
	////////////////////
	// NOTE: Debug logging methods
	
	private void OnWarning( string log )
	{
	}
	
	private void OnError( string log )
	{
	}
	
	////////////////////
	
	ProductInfoData ParseProductInfoData(Dictionary<string, object> body)
	{
		// A null section gives null, which the list overload skips.
		if(body == null)
			return null;
		
		ProductInfoData productInfo = new ProductInfoData();
		// Number fields are unboxed as long and then narrowed to int; string fields are cast
		// directly, so a missing key throws.
		productInfo.product_id = (int)(long)body["product_id"];
		productInfo.product_store_id = (string)body["product_store_id"];
		productInfo.product_name = (string)body["product_name"];
		productInfo.product_effect = (string)body["product_effect"];
		productInfo.product_period = (string)body["product_period"];
		productInfo.product_desc = (string)body["product_desc"];
		productInfo.product_price = (int)(long)body["product_price"];
		productInfo.product_label = (string)body["product_label"];
		productInfo.product_image = (string)body["product_image"];
		productInfo.member_type = (string)body["member_type"];
		productInfo.store_type = (string)body["store_type"];
		productInfo.store_code = (string)body["store_code"];
		productInfo.reg_date = (string)body["reg_date"];
		productInfo.product_price_disp = (int)(long)body["product_price_disp"];
		
		// Effects are optional. Without them productInfo.effects keeps its initial value.
		if(body.ContainsKey("effects"))
		{
			List<object> effectList = body["effects"] as List<object>;
	
			productInfo.effects = new List<ProductEffectData>(effectList.Count);

			for(int i = 0; i < effectList.Count; ++i)
			{
				Dictionary<string, object> eachEffect = effectList[i] as Dictionary<string, object>;

				// Non-object entries in the effects list are skipped.
				if(eachEffect == null)
					continue;

				ProductEffectData effectData = new ProductEffectData();
				effectData.effect_id = (int)(long)eachEffect["effect_id"];
				effectData.effect_period = (int)(long)eachEffect["effect_period"];
				effectData.effect_count = (int)(long)eachEffect["effect_count"];
				effectData.effect_ref_value_1 = (int)(long)eachEffect["effect_ref_value_1"];
				effectData.effect_ref_value_2 = (string)eachEffect["effect_ref_value_2"];
				effectData.effect_type = (string)eachEffect["effect_type"];
				effectData.effect_name = (string)eachEffect["effect_name"];
				effectData.effect_desc = (string)eachEffect["effect_desc"];
				productInfo.effects.Add(effectData);
			}
		}
		
		return productInfo;
	}
	
	void ParseProductInfoData(ref List<ProductInfoData> productInfoData, Dictionary<string, object> body)
	{
		// The caller's list is replaced only when "product_info" exists, through the ref
		// parameter.
		if( body.ContainsKey( "product_info" ) )
		{
			List<object> product_info_list = body[ "product_info" ] as List<object>;
			
			productInfoData = new List<ProductInfoData>(product_info_list.Count);
			
			for(int i = 0 ; i < product_info_list.Count ; ++i)
			{
				Dictionary<string, object> o = product_info_list[i] as Dictionary<string, object>;
				
				// Non-object entries are skipped, so the result can be shorter than the source
				// list.
				if(o == null)
					continue;
				
				ProductInfoData p = ParseProductInfoData(o);
				
				if(p != null)
				{
					productInfoData.Add(p);
				}
			}
		}
	}
	
	public void OnGetProductInfo( object message, object jsonData ) 
	{
		// Passes the reply through to listeners without parsing it.
		Callback.RaiseCallback ("OnGetProductInfo", message);
	}
	
	void ParseProductUsingData(Dictionary<string, object> body)
	{
		// Returns early when the section is not an object.
		if(body.ContainsKey("product_using"))
		{
			Dictionary<string, object> o = body["product_using"] as Dictionary<string, object>;
			
			if(o == null)
				return;
		}
	}
	
	public void OnGetProductUsing( object message, object jsonData ) // 이용권별
	{
		// Passes the reply through to listeners without parsing it.
		Callback.RaiseCallback ("OnGetProductUsing", message);
	}
	
	public void OnGetEffectUsing( object message, object jsonData ) 
	{
		// Passes the reply through to listeners without parsing it.
		Callback.RaiseCallback ("OnGetEffectUsing", message);
	}
	
	////////////////////
	
	public void OnNoticeList( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		
		// Stores the whole body of the notice list.
		NmSingleton<ContentsInfo>.Instance.NoticeList = body;
	}
	public void RequestSpotlightInfo()
	{
		Hashtable packet = new Hashtable();
		packet.Add("usn", NmSingleton<DataPool.MyInfo>.Instance.USN);
		packet.Add("gsn", NmSingleton<DataPool.MyInfo>.Instance.GSN);
		// Asks for spotlight data of the baccarat game. usn and gsn come from MyInfo and platform
		// is added by APICall.
		packet.Add("ssn", GALVELIOGameSSN.NGSSN_BACCARAT);
		
		APICall( "/spotlight_info", packet, OnSpotlightInfo );
	}
	private void OnSpotlightInfo( object message, object jsonData )
	{
		Dictionary<string, object> body = message as Dictionary<string, object>;
		// A null body or a missing key leaves the previous spotlight data in place.
		if(body != null)
		{
			if(body.ContainsKey("spotlight_info"))
			{
				List<object> spotlightList = body["spotlight_info"] as List<object>;
				List<SpotlightInfo> newSpotlightList = new List<SpotlightInfo>();
				
				// A null list is treated as empty, so the stored data becomes an empty list.
				for(int i=0;spotlightList != null && i<spotlightList.Count;i++)
				{
					Dictionary<string, object> data = spotlightList[i] as Dictionary<string, object>;
					
					// Entries without both text and reg_date are left out.
					if(data.ContainsKey("text") && data.ContainsKey("reg_date"))
					{
						SpotlightInfo newInfo = new SpotlightInfo();
						newInfo.text = data["text"].ToString();
						// reg_date must be exactly yyyyMMddHHmmss. The null provider means the
						// current culture is used for parsing.
						newInfo.time = DateTime.ParseExact(data["reg_date"] as string, "yyyyMMddHHmmss", null);
						
						newSpotlightList.Add(newInfo);
					}
				}
				
				// The stored list is replaced as a whole, never merged with earlier entries.
				NmSingleton<ContentsInfo>.Instance.SpotlightInfoData = newSpotlightList;
			}
		}
	}
}
