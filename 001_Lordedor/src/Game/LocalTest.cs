/*
 * A test scene where a tester types a user number, a category, a room index and server addresses,
 * connects, and then creates, joins or matches a room. Each click handler runs its field
 * validators in order. The validators parse the fields, fill the shared roomID and the user info,
 * and save the values to PlayerPrefs. ConnectServer then stores the chosen action in connectAction
 * and starts the connect. When the lobby join callback arrives, OnJoinLobby reads connectAction,
 * clears it and sends the matching room request. Start registers the callbacks and begins reading
 * config.json, and ConnectServer refuses to run until that config supplies gameserver.host.
 */
using UnityEngine;
using Lordedor.Protocol;
using KLP;
using DrareVo.Common;

namespace Game
{
    public class LocalTest : KLPMessageMono
    {
        // 게임에 입장한 상태에서 게임 씬을 재 로드하는 경우가 생겼을경우
        // 로컬 테스트 게임 플로우가 이미 진행 중인것으로 판단해 중복 처리되는 부분이 생기므로
        // 게임에서 한번이라도 로컬 테스트를 통해 참여한 경우 똑같은 씬을 로드했을 경우 로컬 테스트
        // 로컬 테스트 기능을 무시하도록 사용한다.
        public static bool s_LocalTest_Has_Passed = false;

        [SerializeField] private UIPopupList gameList = null;
        [SerializeField] private UIInput inputUSN = null;
        [SerializeField] private UIInput inputCategory = null;
        [SerializeField] private UIInput inputRoomIndex = null;
        [SerializeField] private UIInput inputNCS_IP = null;
        [SerializeField] private UIInput inputNRS_IP = null;
        [SerializeField] private GameObject createButton = null;
        [SerializeField] private GameObject joinButton = null;
        [SerializeField] private GameObject matchButton = null;
        [SerializeField] private GameObject connectButton = null;
        [SerializeField] private UILabel labelMessage = null;
        [SerializeField] private UIInput inputJoinOption = null;

        [SerializeField] private GameRoomJoinOption.Prority roomJoinOption = GameRoomJoinOption.Prority.ByPlayer;
        [SerializeField] private string NCS_IP = "127.0.0.1";
        [SerializeField] private string NRS_IP = "127.0.0.1";
        /// <summary>
        /// Copied into roomID.SSN on every connect, and compared by IsLobby to decide which buttons
        /// and fields UpdateButton turns on.
        /// </summary>
        private GALVELIOGameSSN gameSSN = GALVELIOGameSSN.NGSSN_BACCARAT;
        /// <summary>
        /// Shared request target: IsValidCategory and IsValidRoomIndex fill Category and Index,
        /// ConnectServer fills SSN, and CreateRoom, JoinRoom and MatchRoom read it.
        /// </summary>
        private RoomID roomID = new RoomID();
        private enum ButtonAction
        {
            None,
            Create,
            Join,
            Match,
            Connect
        }
        /// <summary>
        /// Set by ConnectServer and reset to None by OnJoinLobby, so exactly one lobby join follows
        /// up on a click.
        /// </summary>
        private ButtonAction connectAction = ButtonAction.None;

        /// <summary>
        /// Picks the config URL for the current environment name; a name outside these four cases
        /// leaves the URL empty.
        /// </summary>
        private void InitializeGALVELIOConfigByConfigJson()
        {
            string url = string.Empty;
            switch (GalvelioEnvironment.Instance.Name)
            {
                case EnvironmentValue.NameEnum.Dev:
                    url = GalvelioEnvironment.Instance.Dev.ConfigURL;
                    break;
                case EnvironmentValue.NameEnum.QA:
                    url = GalvelioEnvironment.Instance.QA.ConfigURL;
                    break;
                case EnvironmentValue.NameEnum.Review:
                    url = GalvelioEnvironment.Instance.Review.ConfigURL;
                    break;
                case EnvironmentValue.NameEnum.Real:
                    url = GalvelioEnvironment.Instance.Real.ConfigURL;
                    break;
            }

            // CheckConfigJson is passed as the string callback and shows that string in a popup
            // whose button quits the app.
            StartCoroutine(GalvelioConfig.Instance.ReadConfigFromConfigJsonCDN(url, 5.0f, null, new System.Action<string>(CheckConfigJson)));
        }

        private void CheckConfigJson(string _exception)
        {
            PopupCommonForm yNpopup = PopupTools.CreateCommonConfirmPopup("알림", _exception, null, "확인");
            yNpopup.SetCenterButton("종료", () =>
            {
                CommonTools.ApplicationQuit();
            }, PopupCommonForm.ButtonStyleFlag.EMPHASIS);
        }

        void OnEnable()
        {
            // Set on every enable, so once this scene has run, later loads of it see the flag
            // already true.
            s_LocalTest_Has_Passed = true;
        }

        private bool IsLobby()
        {
            return gameSSN == GALVELIOGameSSN.NGSSN_LOBBY;
        }

        /// <summary>
        /// The lobby SSN gets only the connect button; any other SSN gets create, join and match,
        /// plus editable category, room and room-server fields.
        /// </summary>
        private void UpdateButton()
        {
            CommonTools.SetActive(createButton, !IsLobby());
            CommonTools.SetActive(joinButton, !IsLobby());
            CommonTools.SetActive(matchButton, !IsLobby());
            CommonTools.SetActive(connectButton, IsLobby());

            if (inputCategory != null)
                CommonTools.SetButtonEnable(inputCategory.gameObject, !IsLobby());
            if (inputRoomIndex != null)
                CommonTools.SetButtonEnable(inputRoomIndex.gameObject, !IsLobby());
            if (inputNRS_IP != null)
                CommonTools.SetButtonEnable(inputNRS_IP.gameObject, !IsLobby());
        }

        /// <summary>
        /// Empty fields fall back to their default text during validation, so the defaults set here
        /// become the values used.
        /// </summary>
        void Start()
        {
            Message("Ready!");

            if (inputUSN != null)
            {
                inputUSN.selected = false;
                // Defaults to the last USN saved by IsValidUSN, or 0 on first run.
                inputUSN.defaultText = PlayerPrefs.GetInt("LocalTest.USN", 0).ToString();
            }

            if (inputCategory != null)
            {
                inputCategory.defaultText = "1";
            }

            if (inputJoinOption != null)
            {
                inputJoinOption.defaultText = ((int)roomJoinOption).ToString();
            }

            if (inputNCS_IP != null)
            {
                inputNCS_IP.text = PlayerPrefs.GetString("LocalTest.NCS_IP", NCS_IP).Trim();
                // Copying the saved address into defaultText lets a cleared field fall back to it.
                inputNCS_IP.defaultText = inputNCS_IP.text;
            }

            if (inputNRS_IP != null)
            {
                inputNRS_IP.text = PlayerPrefs.GetString("LocalTest.NRS_IP", NRS_IP).Trim();
                inputNRS_IP.defaultText = inputNRS_IP.text;
            }

            RegisterCallbacks();
            InitializeGALVELIOConfigByConfigJson();
        }

        /// <summary>
        /// Removes the room-snapshot handler and closes an open connection when the scene goes
        /// away.
        /// </summary>
        void OnDestroy()
        {
            if (GameModule.IsActive)
                GameModule.Instance.onRcvRoomSnapshotOnJoin -= OnRcvRoomInfoOnJoin;
            
            if (NmSingleton<KLPConnector>.IsActive)
            {
                if (NmSingleton<KLPConnector>.Instance.IsConnected)
                {
                    NmSingleton<KLPConnector>.Instance.Close();
                }
            }
        }

        /// <summary>
        /// Called with false after a room request is sent, so these buttons cannot send a second
        /// request while the first is pending.
        /// </summary>
        private void ButtonsEnable(bool enable)
        {
            if (createButton != null)
                createButton.GetComponent<Collider>().enabled = enable;
            if (joinButton != null)
                joinButton.GetComponent<Collider>().enabled = enable;
            if (matchButton != null)
                matchButton.GetComponent<Collider>().enabled = enable;
        }

        private void Message(string msg)
        {
            if (labelMessage != null)
                labelMessage.text = msg;
        }

        /// <summary>
        /// Parses the USN, or its default when the field is empty; a parse failure or int overflow
        /// lands in the catch block. On success it builds the test identity and saves the USN.
        /// </summary>
        private bool IsValidUSN()
        {
            try
            {
                if (inputUSN != null)
                {
                    if (inputUSN.text == string.Empty)
                    {
                        inputUSN.text = inputUSN.defaultText;
                        if (inputUSN.text == string.Empty)
                            throw new System.Exception();
                    }

                    NmSingleton<DataPool.MyInfo>.Instance.USN = int.Parse(inputUSN.text);
                    // A login without a sign-in token names the user by GSN, so the test user logs in as its USN.
                    NmSingleton<DataPool.MyInfo>.Instance.GSN = NmSingleton<DataPool.MyInfo>.Instance.USN;
                    // D3 pads to at least three digits: USN 7 gives Test007, and USN 1234 gives
                    // Test1234.
                    NmSingleton<DataPool.MyInfo>.Instance.UID = string.Format("Test{0:D3}@test.example", NmSingleton<DataPool.MyInfo>.Instance.USN);
                    NmSingleton<DataPool.MyInfo>.Instance.NickName = string.Format("Test{0:D3}", NmSingleton<DataPool.MyInfo>.Instance.USN);
                    NmSingleton<DataPool.MyInfo>.Instance.UserType = "S";
                    // Random.Range with int arguments excludes the upper bound, so the suffix runs
                    // from 1 to 8.
                    NmSingleton<DataPool.MyInfo>.Instance.ProfileImage = "chavatar-0" + Random.Range(1, 9).ToString();
                }
            }
            catch
            {
                Message("Please enter a number in USN Field");
                return false;
            }

            PlayerPrefs.SetInt("LocalTest.USN", NmSingleton<DataPool.MyInfo>.Instance.USN);
            PlayerPrefs.SetString(CommonTools.GetStringConcatUSN("GetBonusInfo"), "true");

            return true;
        }

        /// <summary>
        /// With match true, any integer passes; create and join require a value above 0.
        /// roomID.Category is assigned before that check, so a rejected value such as 0 stays in
        /// roomID.
        /// </summary>
        private bool IsValidCategory(bool match)
        {
            try
            {
                if (inputCategory != null)
                {
                    if (inputCategory.text == string.Empty)
                    {
                        inputCategory.text = inputCategory.defaultText;
                        if (inputCategory.text == string.Empty)
                            throw new System.Exception();
                    }
                    roomID.Category = int.Parse(inputCategory.text);
                    if (!match) {
                        if (roomID.Category <= 0) throw new System.Exception();
                    }
                }
            }
            catch
            {
                if (match)
                {
                    Message("Please enter a number in Categroy Field");
                }
                else
                {
                    Message("Please enter a number bigger than 0 in Categroy Field");
                }
                    
                return false;
            }

            return true;
        }

        /// <summary>
        /// uint.Parse rejects negatives: "-1" goes to the catch block and shows the room error.
        /// </summary>
        private bool IsValidRoomIndex()
        {
            try
            {
                if (inputRoomIndex != null)
                {
                    if (inputRoomIndex.text == string.Empty)
                    {
                        inputRoomIndex.text = inputRoomIndex.defaultText;
                        if (inputRoomIndex.text == string.Empty)
                            throw new System.Exception();
                    }
                    roomID.Index = uint.Parse(inputRoomIndex.text);
                }
            }
            catch
            {
                Message("Please enter a number in Room Field");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resolves the typed host into NCS_IP, which ConnectServer uses as the gateway host. A
        /// resolve exception is reported like an empty field. The trimmed typed text is saved, not
        /// the resolved address.
        /// </summary>
        private bool IsValidNCSIP()
        {
            try
            {
                if (inputNCS_IP != null)
                {
                    if (inputNCS_IP.text == string.Empty)
                    {
                        inputNCS_IP.text = inputNCS_IP.defaultText;
                    }

                    if (inputNCS_IP.text == string.Empty)
                        throw new System.Exception();

                    NCS_IP = GalvelioEnvironment.GetAddressByHostName(inputNCS_IP.text);
                }
            }
            catch
            {
                Message("Please enter IP Address in NCS IP Field");
                return false;
            }

            if (inputNCS_IP != null)
                PlayerPrefs.SetString("LocalTest.NCS_IP", inputNCS_IP.text.Trim());

            return true;
        }

        /// <summary>
        /// Same steps as IsValidNCSIP, applied to the room-server field and NRS_IP.
        /// </summary>
        private bool IsValidNRSIP()
        {
            try
            {
                if (inputNRS_IP != null)
                {
                    if (inputNRS_IP.text == string.Empty)
                    {
                        inputNRS_IP.text = inputNRS_IP.defaultText;
                    }

                    if (inputNRS_IP.text == string.Empty)
                        throw new System.Exception();
                
                    NRS_IP = GalvelioEnvironment.GetAddressByHostName(inputNRS_IP.text);
                }
            }
            catch
            {
                Message("Please enter IP Address in RoomSvr IP Field");
                return false;
            }
            
            if (inputNRS_IP != null)
                PlayerPrefs.SetString("LocalTest.NRS_IP", inputNRS_IP.text.Trim());

            return true;
        }

        /// <summary>
        /// The || chain stops at the first failing check, so only that field's message shows and
        /// later fields are left unparsed. The room request itself is sent later, from OnJoinLobby.
        /// </summary>
        private void OnClickCreateRoom()
        {
            if (!IsValidUSN() || !IsValidCategory(false) || !IsValidNCSIP() || !IsValidNRSIP())
            {
                return;
            }

            if (!ConnectServer(ButtonAction.Create))
            {
                Message("[FF0000][Error][-] Connect Server!!!");
                return;
            }
        }

        /// <summary>
        /// Reached only through OnJoinLobby, after the lobby join; sends roomID as the validators
        /// and ConnectServer built it.
        /// </summary>
        private void CreateRoom(object message)
        {
            SequenceGame.Instance.CreateRoom(roomID);
            Message("Create Room Req...");
            ButtonsEnable(false);
        }

        private void OnCreateRoom(object message)
        {
        }

        private void OnClickJoinRoom()
        {
            // Join also needs a room index, because it targets one room rather than just a
            // category.
            if (!IsValidUSN() || !IsValidCategory(false) || !IsValidNCSIP() || !IsValidNRSIP() || !IsValidRoomIndex())
            {
                return;
            }

            if (!ConnectServer(ButtonAction.Join))
            {
                Message("[FF0000][Error][-] Connect Server!!!");
                return;
            }
        }

        private void JoinRoom(object message)
        {
            SequenceGame.Instance.JoinRoom(roomID);
            Message("Join Room Req...");
            ButtonsEnable(false);
        }

        private void OnJoinRoom(object message)
        {
        }

        /// <summary>
        /// The category check here accepts any integer, and the room index is not read, since
        /// MatchRoom sends only the SSN and the category.
        /// </summary>
        private void OnClickMatchRoom()
        {
            if (!IsValidUSN() || !IsValidCategory(true) || !IsValidNCSIP() || !IsValidNRSIP())
            {
                return;
            }

            if (!ConnectServer(ButtonAction.Match))
            {
                Message("[FF0000][Error][-] Connect Server!!!");
                return;
            }
        }

        private void MatchRoom(object message)
        {
            SequenceGame.Instance.MatchedRoom((uint)roomID.SSN, (uint)roomID.Category);
            Message("Match Room Req...");
            ButtonsEnable(false);
        }

        private void OnMatchedRoom(object message)
        {
        }

        /// <summary>
        /// Validates only the user and gateway fields; connectAction becomes Connect, which
        /// OnJoinLobby maps to no room request.
        /// </summary>
        private void OnClickConnect()
        {
            if (!IsValidUSN() || !IsValidNCSIP())
            {
                return;
            }
            if (!ConnectServer(ButtonAction.Connect))
            {
                Message("[FF0000][Error][-] Connect Server!!!");
                return;
            }
        }

        private void OnJoinLobby(object message)
        {
            // The room is asked for once the session is in the lobby, as the lobby's own buttons do.
            Sequence.Instance.RunIntro = false;
            // The action is read and cleared before dispatching, so a later lobby join without a
            // new click sends nothing.
            ButtonAction action = connectAction;
            connectAction = ButtonAction.None;
            if (action == ButtonAction.Create)
                CreateRoom(message);
            else if (action == ButtonAction.Join)
                JoinRoom(message);
            else if (action == ButtonAction.Match)
                MatchRoom(message);
        }

        private bool ConnectServer(ButtonAction buttonAction)
        {
            // A session up or on its way refuses another connect. config.json (read at Start) names the
            // gateway's port; the typed NCS address is its host.
            if (NmSingleton<KLPConnector>.Instance.IsConnected || Sequence.Instance.State == Sequence.ClientState.ConnectWait
                || string.IsNullOrEmpty(GalvelioConfig.Instance.GetGameConfig("gameserver.host")))
                return false;
            NmSingleton<DataPool.ClientInfo>.Instance.ReadConnectionNSAP();
            NmSingleton<DataPool.ClientInfo>.Instance.SetAppInfoNSAP();
            // The gateway host is the address resolved by IsValidNCSIP.
            DataPool.NSAPInfo.Instance.host = NCS_IP;
            roomID.SSN = (int)gameSSN;
            connectAction = buttonAction;
            // Sequence logs in on connect and joins the lobby; only lobby connect goes on to load it.
            Sequence.Instance.RunIntro = buttonAction != ButtonAction.Connect;
            // ConnectWait is set before Connect, so a second click during the connect fails the
            // first check above.
            Sequence.Instance.State = Sequence.ClientState.ConnectWait;
            NmSingleton<KLPConnector>.Instance.Connect();
            Message("Connect Req...");
            return true;
        }

        private void OnCreateSession(object message)
        {
        }

        private void OnServerShutdown(object message)
        {
        }

        /// <summary>
        /// Hooks the named sequence callbacks to this object's handlers and subscribes to the
        /// room-snapshot event that OnDestroy removes.
        /// </summary>
        private void RegisterCallbacks()
        {
            SequenceGame.Instance.Callback.AddCallback("OnCreateRoom", OnCreateRoom);
            SequenceGame.Instance.Callback.AddCallback("OnJoinRoom", OnJoinRoom);
            SequenceGame.Instance.Callback.AddCallback("OnMatchedRoom", OnMatchedRoom);
            SequenceLobby.Instance.Callback.AddCallback("OnJoinLobby", OnJoinLobby);
            GameModule.Instance.onRcvRoomSnapshotOnJoin += OnRcvRoomInfoOnJoin;

            Sequence.Instance.Callback.AddCallback("OnServerShutdown", OnServerShutdown);
        }

        /// <summary>
        /// Removes the same named callbacks that RegisterCallbacks adds; the room-snapshot event is
        /// removed in OnDestroy instead.
        /// </summary>
        private void ClearCallbacks()
        {
            SequenceGame.Instance.Callback.RemoveCallback("OnCreateRoom", OnCreateRoom);
            SequenceGame.Instance.Callback.RemoveCallback("OnJoinRoom", OnJoinRoom);
            SequenceGame.Instance.Callback.RemoveCallback("OnMatchedRoom", OnMatchedRoom);
            SequenceLobby.Instance.Callback.RemoveCallback("OnJoinLobby", OnJoinLobby);

            Sequence.Instance.Callback.RemoveCallback("OnServerShutdown", OnServerShutdown);
        }

        /// <summary>
        /// On the room snapshot after a join, copies money and profile image from GameDefine into
        /// MyInfo, replacing the random avatar set by IsValidUSN.
        /// </summary>
        void OnRcvRoomInfoOnJoin()
        {
            NmSingleton<DataPool.MyInfo>.Instance.PokerMoney = GameDefine.MyMoney;
            NmSingleton<DataPool.MyInfo>.Instance.ProfileImage = GameDefine.MyInfo.ProfileImage;
        }
        
        private void Test()
        {
        }
    }
}
