/*
 * Sends every client request to the game server over HTTP and hands the parsed reply back to the
 * caller's callback. Each request method builds a protocol object and passes it to Send. Send
 * either starts a request at once or puts it in a queue that Update drains, so only one request is
 * in flight at a time. SendProtocol encrypts, compresses and posts the message, retries and
 * switches server on timeout, then decompresses, decrypts and processes the reply. Server error
 * codes go to ShowErrorPopup, and unhandled ones are reported back to the server. A static stack
 * lets callers pause and resume sending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.Text;
using System;
using System.Security.Cryptography;
using LitJson;
using System.Linq;
using Ionic.Zlib;

/// <summary>
/// A single scene component that owns the request queue, the server list and the failure counters;
/// the static request methods reach it through Instance.
/// </summary>
public class NetworkManager : MonoBehaviour
{
    /// <summary>
    /// Callback for a finished request; on success it receives the protocol returned by
    /// Protocol.Process, and ShowErrorPopup(string, callback) passes it null.
    /// </summary>
    public delegate void EventHandler(Protocol protocol);

    /// <summary>
    /// Pairs a queued protocol with the callback to run when its reply arrives, so Update can send
    /// it later in arrival order.
    /// </summary>
    private class __SendUnit
    {
        public Protocol protocol;
        public EventHandler result;

        public __SendUnit(Protocol p, EventHandler eh)
        {
            protocol = p;
            result = eh;
        }
    }

    public int serverIndex = -1; //MSGSM_ServerInfo에서 Set
    /// <summary>
    /// Position in ServerInfoz of the server now in use; ChangeServer moves the entry at this
    /// position into ErrorServerInfoz, so it must stay in range after any change to the list.
    /// </summary>
    public int serverInfozIdx;

    private string url = "game-server.example";
    public string Url
    {
        get
        {
            return url;
        }
    }

    private int port = 32300;
    public int Port
    {
        get
        {
            return port;
        }
    }

    public string ServerURL { get { return String.Format("http://{0}:{1}/GQ/", url, port); } }
    /// <summary>
    /// Same layout as ServerURL but taken from GlobalVariables.IP and Port; SendProtocol uses it
    /// only for the raid protocols, and only when one of those values is set.
    /// </summary>
    public string ServerURLForRaid { get { return String.Format("http://{0}:{1}/GQ/", GlobalVariables.IP, GlobalVariables.Port); } }

    /// <summary>
    /// Servers still eligible for random selection; failed ones move to ErrorServerInfoz until all
    /// have failed.
    /// </summary>
    public List<_ServerInfo> ServerInfoz = new List<_ServerInfo>();

    /// <summary>
    /// True from the moment a request starts until its transport finishes, whether it succeeds or
    /// fails. It is static, so Awake resets it, and Send, Update and the chat polling methods all
    /// check it to keep one request in flight.
    /// </summary>
    static bool m_waitingRecv = false;
    public bool waitingRecv
    {
        get
        {
            return m_waitingRecv;
        }
    }

    /// <summary>
    /// Seconds counted toward the keep-alive period while a user Id is set; Update subtracts
    /// keepAliveTime each time it is passed, so the remainder carries over.
    /// </summary>
    private float elapsedTime = 0;
    private float errorWait = 0;
    private DateTime prevTime;
    private int keepAliveCount = 0;
    private bool keepAliveSended = false;

    /// <summary>
    /// Consecutive transport failures; SendProtocol resets it to zero after any response arrives
    /// without a transport error and shows the quit popup once it reaches maxErrorCount.
    /// </summary>
    int errorCount = 0;

    /// <summary>
    /// Requests waiting their turn, in arrival order; Update sends the head only when sending is
    /// allowed and nothing is in flight.
    /// </summary>
    Queue<__SendUnit> m_queueSending = new Queue<__SendUnit>();

    private static bool __canSend = true;
    public static bool canSend
    {
        get
        {
            return __canSend;
        }
        // Turning sending off is ignored during Raid and Tutorial missions, so requests keep
        // flowing there even if some caller pauses sending; turning it on always applies.
        private set
        {
            if (value == false)
            {
                if (GlobalVariables.Instance.MissionType != MissionType.Raid && GlobalVariables.Instance.MissionType != MissionType.Tutorial)
                    __canSend = value;
            }
            else
                __canSend = value;
        }
    }

    /// <summary>
    /// Saved canSend values, so nested pauses restore the state that was in effect before each
    /// push.
    /// </summary>
    static Stack<bool> sendState = new Stack<bool>();

    /// <summary>
    /// Saves the current canSend and sets a new value; pair each call with PopSendState. In a Raid
    /// or Tutorial mission a false value does not take effect.
    /// </summary>
    public static void PushSendState(bool bState)
    {
        sendState.Push(canSend);
        canSend = bState;
    }

    /// <summary>
    /// Restores the last saved state; with nothing saved it falls back to allowing sends instead of
    /// leaving the queue stuck.
    /// </summary>
    public static void PopSendState()
    {
        if (sendState.Count > 0)
            canSend = sendState.Pop();
        else
            canSend = true;
    }

    /// <summary>
    /// Drops every saved state and re-enables sending, for when nested pushes and pops can no
    /// longer be matched.
    /// </summary>
    public static void PopAllSendState()
    {
        sendState.Clear();
        canSend = true;
    }

    /// <summary>
    /// Depth of the saved-state stack, useful for spotting pushes that were never popped.
    /// </summary>
    public static int DebugNumStateStack()
    {
        return sendState.Count;
    }

    public static bool ShowLog { get; set; }

    public static bool ShowPopup { get; set; }

    public static TimeSpan ServerTimeOffset { get; set; }

    static NetworkManager instance = null;

    /// <summary>
    /// Lazy singleton: on first use it takes an existing component from the scene or creates a new
    /// GameObject to hold one. Awake also assigns instance, so a component placed in the scene
    /// wins.
    /// </summary>
    public static NetworkManager Instance
    {
        get
        {
            if (instance == null)
            {
                NetworkManager networkManager = GameObject.FindObjectOfType<NetworkManager>();
                if (networkManager == null)
                {
                    GameObject go = new GameObject("NetworkManager");
                    networkManager = go.AddComponent<NetworkManager>();
                }
                instance = networkManager;
            }
            return instance;
        }
    }

    /// <summary>
    /// Resets the static in-flight flag and the queue here because static fields outlive the
    /// component; a leftover true would block every later send.
    /// </summary>
    void Awake()
    {
        instance = this;
        ShowLog = true;
        ShowPopup = false;
        // Starting point for Update's elapsed-time measurement; without it the first frame would
        // measure from DateTime's default value and then be clamped to 60 seconds.
        prevTime = DateTime.Now;

        m_waitingRecv = false;
        m_queueSending.Clear();
    }

    /// <summary>
    /// Runs every frame: advances the keep-alive timers while logged in, then starts at most one
    /// queued request.
    /// </summary>
    void Update()
    {

        // Timers advance only while Protocol.Id is set; prevTime is updated only inside this
        // branch, so the first frame after Id appears measures the whole gap since the last
        // update, clamped below.
        if(!string.IsNullOrEmpty(Protocol.Id))
        {
            DateTime curTime = DateTime.Now;
            float diffSec = (float)(curTime - prevTime).TotalSeconds;
            // Clamp to 0..60 seconds so a clock change or a long pause counts at most one
            // keep-alive period; for example, a 200-second gap adds only 60.
            diffSec = Mathf.Clamp(diffSec, 0, 60.0f);
            elapsedTime += diffSec;

            // Subtracting rather than zeroing keeps the overshoot; for example, 61.5 seconds
            // becomes 1.5 and keepAliveCount goes up by one.
            if (elapsedTime > keepAliveTime)
            {
                elapsedTime -= keepAliveTime;
                keepAliveCount++;
            }

            if (errorWait > 0)
                errorWait -= diffSec;

            prevTime = curTime;
        }
        // Drains the queue one request at a time; the flag is set before dequeuing so Send, called
        // from elsewhere in the same frame, queues instead of starting a second request.
        if(canSend && m_waitingRecv == false && m_queueSending.Count > 0)
        {
            m_waitingRecv = true;

            var sendUnit = m_queueSending.Dequeue();
            Send2(sendUnit.protocol, sendUnit.result);
        }
    }

    /// <summary>
    /// Length of one keep-alive period in seconds, compared against elapsedTime in Update.
    /// </summary>
    static float keepAliveTime = 60.0f;

    /// <summary>
    /// Number of consecutive transport failures that pass without a popup; SendProtocol shows the
    /// network error popup once errorCount has reached this value.
    /// </summary>
    private int maxErrorCount = 3;

    /// <summary>
    /// Replaces the whole server list, forgets earlier failures and picks a random starting server
    /// so clients spread their load. An empty list leaves url, port and serverIndex unchanged.
    /// </summary>
    public void UpdateServerInfoz(List<_ServerInfo> serverInfoz)
    {
        ServerInfoz = serverInfoz;
        ErrorServerInfoz.Clear();

        if (ServerInfoz.Count <= 0)
            return;

        // Random.Range with integer bounds excludes the maximum, so the index stays within
        // 0..Count-1.
        serverInfozIdx = UnityEngine.Random.Range(0, ServerInfoz.Count);

        serverIndex = ServerInfoz[serverInfozIdx].nIdx;
        url = ServerInfoz[serverInfozIdx].GetHostAddress();
        port = ServerInfoz[serverInfozIdx].nPort;
    }

    /// <summary>
    /// Servers that timed out since the last refresh; ChangeServer puts them back into the pool
    /// once every server has failed.
    /// </summary>
    public List<_ServerInfo> ErrorServerInfoz = new List<_ServerInfo>();

    /// <summary>
    /// On a timeout, takes the current server out of the pool and picks a random remaining one. For
    /// example, with servers A, B and C and B failing, the next pick is A or C. Once all three have
    /// failed, all of them return to the pool and selection starts over.
    /// </summary>
    private void ChangeServer()
    {
        // Also covers an empty list: with Count 0 any index is out of range, so nothing moves.
        if (serverInfozIdx >= ServerInfoz.Count)
            return;

        ErrorServerInfoz.Add(ServerInfoz[serverInfozIdx]);
        ServerInfoz.RemoveAt(serverInfozIdx);

        // Every server has failed, so all of them come back and the error list is emptied; retries
        // then continue instead of running out of servers.
        if (ServerInfoz.Count <= 0)
        {
            ServerInfoz.AddRange(ErrorServerInfoz);

            ErrorServerInfoz.Clear();

            if (ServerInfoz.Count < 0)
                return;

            serverInfozIdx = UnityEngine.Random.Range(0, ServerInfoz.Count);

            serverIndex = ServerInfoz[serverInfozIdx].nIdx;
            url = ServerInfoz[serverInfozIdx].GetHostAddress();
            port = ServerInfoz[serverInfozIdx].nPort;
        }
        else
        {
            // Servers remain, so the pick is random among them; the failed server cannot be chosen
            // again until the pool is recycled.
            serverInfozIdx = UnityEngine.Random.Range(0, ServerInfoz.Count);

            serverIndex = ServerInfoz[serverInfozIdx].nIdx;
            url = ServerInfoz[serverInfozIdx].GetHostAddress();
            port = ServerInfoz[serverInfozIdx].nPort;
        }
    }

    /// ErrorCode 값에 따라 팝업 및 다른 처리를 수행한다.
    /// return true: ErrorCode에 따라 다른 처리을 수행하는 경우. false: 다른 처리가 필요 없을 경우 
    private bool ShowErrorPopup(int errorCode)
    {
        // The return value tells SendProtocol whether the failure has been handled: true stops
        // further processing, and false lets it go on to build and send an error report. Without
        // CommonUI it only hides the spinner but still returns true, so no report is sent.
        if (CommonUI.Instance != null)
        {
            switch (errorCode)
            {
                // Each popup's confirm callback hides the spinner itself, so the spinner stays
                // visible until the user dismisses the popup.
                case 5:
                    // 다이아 부족하여 구매 실패 팝업
                    CommonPopup.Instance.SetPopup(
                           LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupTitle),
                           LanguageData.UIString(LanguageKey.Shop_InsufficientCash_PopupDesc),
                           null,
                           delegate
                           {
                               LoadingSpinner.Instance.Hide();
                           }
                        , false);
                    break;

                // Logs only, but still returns true, so no error report is sent and the caller's
                // callback is not run.
                case 55:
                    DebugEx.Log("ErrorCode 55 : Receipt is already in");
                    break;

                // Confirming this popup quits the application instead of returning to the game.
                case 60:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString(LanguageKey.Error_Title),
                        LanguageData.UIString(LanguageKey.Error_Network_Session),
                        null,
                        delegate
                        {
                            Application.Quit();
                        }
                        , false);
                    break;

                case 159:
                    CommonPopup.Instance.SetPopup(
                            LanguageData.UIString(LanguageKey.Friend_FriendMaxPopup_Title),
                            LanguageData.UIString(LanguageKey.Friend_TargetFriendMaxPopup_Desc),
                            null,
                        delegate
                        {
                            LoadingSpinner.Instance.Hide();
                        }
                        , false);
                    break;

                case 227:
                    // 스페셜 퀘스트 미션이 없을 경우, 스페셜 퀘스트 init 리프레쉬
                    CommonPopup.Instance.SetPopup(
                           LanguageData.UIString(LanguageKey.SpecialQuest_Popup_Title),
                           LanguageData.UIString(LanguageKey.SpecialQuest_Cannot_Entrance),
                           null,
                           delegate
                           {
                               LoadingSpinner.Instance.Hide();
                               MainMenuPanelManager.Instance.ChangePrevPanel();
                           }
                        , false);
                    break;

                case 234:
                    CommonPopup.Instance.SetPopup(
                           LanguageData.UIString(LanguageKey.Error_Title),
                           LanguageData.UIString(LanguageKey.Error_Version_Desc),
                           null,
                           delegate
                           {
                            // The confirm callback opens the link and then starts
                            // GlobalVariables.WaitForOneSecond as a coroutine on this component.
                            Application.OpenURL("market://details?id=com.example.game");
							StartCoroutine(GlobalVariables.Instance.WaitForOneSecond());
                           }
                        , false);
                    break;

                case 240:
                    // PVP REQUEST수신시 Loading Spinner Hide
                    CommonPopup.Instance.SetPopup(
                                LanguageData.UIString(LanguageKey.Error_Title),
                                LanguageData.UIString(LanguageKey.Error_PvP_Already_Request),
                                null,
                                delegate
                                {
                                    LoadingSpinner.Instance.Hide();
                                }
                                , false);
                    break;

                case 241:
                    // PVP REQUEST송신 후 Loading Spinner Hide
                    CommonPopup.Instance.SetPopup(
                                LanguageData.UIString(LanguageKey.Error_Title),
                                LanguageData.UIString(LanguageKey.Error_PvP_Already_Requested),
                                null,
                                delegate
                                {
                                    LoadingSpinner.Instance.Hide();
                                }
                                ,false);
                    break;

                // Hides the spinner without a popup; the true result still suppresses the error
                // report.
                case 249:
                    // "이미 수령한 우편" Loading Spinner Hide
                    LoadingSpinner.Instance.Hide();
                    break;

                case 251:
                    // 우편 리스트 개수 100개 초과 오류
                    LoadingSpinner.Instance.Hide();
                    break;

                case 253:
                    // 해당하는 쿠폰이 없을때
                    CommonPopup.Instance.SetPopup(
                              LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Title),
                              LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Desc_2),
                              null,
                              delegate
                              {
                                  LoadingSpinner.Instance.Hide();
                              }
                              , false);
                    break;
                case 254:
                    // 해당하는 쿠폰의 기한이 지났을떄
                    CommonPopup.Instance.SetPopup(
                             LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Title),
                             LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Desc_3),
                             null,
                             delegate
                             {
                                 LoadingSpinner.Instance.Hide();
                             }
                             , false);
                    break;
                case 255:
                    // 해당하는 쿠폰이 비활성화일때
                    CommonPopup.Instance.SetPopup(
                              LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Title),
                              LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Desc_4),
                              null,
                              delegate
                              {
                                  LoadingSpinner.Instance.Hide();
                              }
                              , false);
                    break;
                case 256:
                    // 쿠폰이 이미 사용됐을때
                    CommonPopup.Instance.SetPopup(
                              LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Title),
                              LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Desc_1),
                              null,
                              delegate
                              {
                                  LoadingSpinner.Instance.Hide();
                              }
                              , false);
                    break;
                case 257:
                    // 30일간 미수령 우편이 있을때
                    CommonPopup.Instance.SetPopup(
                              LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Title),
                              LanguageData.UIString(LanguageKey.Coupon_Use_Fail_Desc_5),
                              null,
                              delegate
                              {
                                  LoadingSpinner.Instance.Hide();
                              }
                              , false);
                    break;

                // Does nothing here, but the true result still ends SendProtocol with no report
                // and no callback.
                case 269: // 중복 로그인 시
                    break;

                // PvE 미션 일 때 남은 EP가 부족할 경우
                case 271:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString(LanguageKey.Error_Title),
                         LanguageData.UIString(LanguageKey.Error_GetMoreFP),
                         null,
                        delegate
                        {
                            LoadingSpinner.Instance.Hide();
                        }
                        , false);
                    break;

                case 272:
                    // 스페셜 미션 미션 오픈시간이 아닌 경우 팝업표시하고 스페셜 퀘스트 메인 PRIVTEPANLE 이동
                    CommonPopup.Instance.SetPopup(
                           LanguageData.UIString(LanguageKey.SpecialQuest_Popup_Title),
                           LanguageData.UIString(LanguageKey.SpecialQuest_Cannot_Entrance),
                           null,
                           delegate
                           {
                               LoadingSpinner.Instance.Hide();
                               MainMenuPanelManager.Instance.ChangePrevPanel();
                           }
                        , false);
                    break;

                case 278:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString(LanguageKey.Error_Title),
                        LanguageData.UIString(LanguageKey.Error_Use_Locked_Card),
                        null,
                        delegate
                        {
                            LoadingSpinner.Instance.Hide();
                        }
                        , false);
                    break;
				// Any code not listed hides the spinner and returns false, so SendProtocol goes on
				// to send its mail and bug report.
				default:
                    LoadingSpinner.Instance.Hide();
                    return false;
            }
        }
        else
        {
            LoadingSpinner.Instance.Hide();
        }

        return true;
    }

    /// <summary>
    /// Runs the callback with a null protocol, so callers must allow for a null argument on the
    /// failure path.
    /// </summary>
    private void ShowErrorPopup(string DescString, EventHandler callback)
    {
        if (callback != null)
        {
            callback(null);
        }
    }

    /// <summary>
    /// Keeps requests in FIFO order: anything already queued makes the new request queue too, so it
    /// cannot overtake earlier ones. Otherwise the request starts at once only when sending is
    /// allowed and nothing is in flight; in every other case Update sends it later.
    /// </summary>
    public static void Send(Protocol protocol, EventHandler result)
    {
        if (Instance.m_queueSending.Count > 0)
        {
            Instance.m_queueSending.Enqueue(new __SendUnit(protocol, result));
        }
        else if (canSend == true)
        {
            if (m_waitingRecv == true)
                Instance.m_queueSending.Enqueue(new __SendUnit(protocol, result));
            else
                Instance.Send2(protocol, result);
        }
        else
            Instance.m_queueSending.Enqueue(new __SendUnit(protocol, result));
    }

    /// <summary>
    /// Sets the in-flight flag before the coroutine starts, so requests that arrive before the
    /// coroutine's first yield are queued.
    /// </summary>
    private void Send2(Protocol protocol, EventHandler result)
    {
        m_waitingRecv = true;

        StartCoroutine(SendProtocol(protocol, result));
    }

    /// <summary>
    /// One round trip, spread over several frames. It tries up to five times (once for one-way
    /// messages), with 10 seconds per attempt and a server change after each timeout except the
    /// last. It then turns a transport failure, a server error code or a success into,
    /// respectively, popups and counters, the error handler and report, or the callback.
    /// </summary>
    IEnumerator SendProtocol(Protocol protocol, EventHandler result)
    {
        // The request body is a JSON object with a single "Msg" key that holds the protocol's
        // serialized fields; the 500 handler below reads MSGHeader.nCmd back from this same
        // object.
        Hashtable msg = new Hashtable();
        msg.Add("Msg", protocol.SerializeField());

        string data = Json.Serialize(msg);
        Dictionary<string, string> header = new Dictionary<string, string>();
        header.Add("Content-Type", "text/json");

        // These message types are fire-and-forget: one attempt only, and no timeout or error
        // logging or popups on failure. They still count toward errorCount.
        bool OneWay = (protocol is MSGCM_SystemMsg || //채팅 Text를 강제로 가져옴.
            protocol is MSGCM_Dev_500_MSG || //500 Error로 서버 로그에 출력
            protocol is MSGCM_Dev_Client_BugReport || //Client Error로 메일 발송
            protocol is MSGCM_Dev_Mail_Client);

        bool isTimeout = true;
        int retryCount = 0;
        int retryMax = 5;
        if (OneWay == true)
        {
            retryMax = 1;
        }

        WWW www = null;
        // Each pass is one attempt; the loop ends on the first attempt that completes, whether or
        // not it has an error, or when retryMax attempts have timed out.
        while (isTimeout == true && retryCount < retryMax)
        {
            // Encryption and compression run again on every attempt, so each retry sends a fresh
            // body built from the same data.
            string encrypt = Cryptography.Encrypt(data);
            byte[] zip = Zlib.Zip(Encoding.UTF8.GetBytes(encrypt));
			// These raid messages go to the raid address whenever GlobalVariables.IP is non-empty
			// or Port is non-zero; otherwise they fall back to the normal server.
			if (protocol is MSGCM_Raid_Info_List || protocol is MSGCM_Raid_Attack || protocol is MSGCM_Raid_REQ_Status || protocol is MSGCM_Raid_End || protocol is MSGCM_Raid_Enter)
			{
				if (GlobalVariables.IP != string.Empty || GlobalVariables.Port != 0)
				{
					DebugEx.Log("A");
					www = new WWW(ServerURLForRaid, zip, header);
				}
				else
				{
					DebugEx.Log("B");
					www = new WWW(ServerURL, zip, header);
				}
			}
			else
			{
				DebugEx.Log("C:"+ServerURL);
				www = new WWW(ServerURL, zip, header);
			}

			// The timeout is measured in wall-clock time from this attempt's start, so slow frames
			// count against it as well.
			DateTime sendTime = DateTime.Now;
			isTimeout = false;
            while (www.isDone == false)
            {
                yield return null;

                TimeSpan timeSpan = DateTime.Now - sendTime;
                // With retryMax 5, attempts 1 to 4 each switch server on timeout. The fifth
                // timeout sets retryCount to 5, skips the switch and ends the loop with isTimeout
                // still true.
                if (timeSpan.TotalSeconds > 10)
                {
                    isTimeout = true;
                    retryCount++;

                    if (retryCount < retryMax)
                    {
                        DebugEx.Log("Timeout. Change Server : " + ServerURL);
                        ChangeServer();
                    }

                    break;
                }
            }
        }

        // Cleared before the reply is handled, so the follow-up reports sent below, and the next
        // queued request on the next Update, can go out.
        m_waitingRecv = false;

        if (OneWay == false)
        {
            if (isTimeout == true)
            {
                if (ShowLog == true)
                {
                    DebugEx.LogError("www timeout : " + protocol.GetType().ToString());
                }

                if (ShowPopup == true)
                {
                    ShowErrorPopup(LanguageData.UIString(LanguageKey.Error_Network_Timeout), result);
                }
            }

            if (www == null)
            {
                if (ShowLog == true)
                {
                    DebugEx.LogError("www null : " + protocol.GetType().ToString());
                }

                if (ShowPopup == true)
                {
                    ShowErrorPopup(LanguageData.UIString(LanguageKey.Error_Network_Nullwww), result);
                }
            }

            else if (www.error != null)
            {
                if (ShowLog == true)
                {
                    DebugEx.LogError("[E] " + www.error);
                }

                // On an HTTP 500, reports the failing command number to the server. The two
                // dev-report types are excluded so that a failed report does not trigger another
                // report. The casts require the header to hold a dictionary with an Int64 nCmd.
                if (www.error.Contains("500") == true && protocol is MSGCM_Dev_500_MSG == false && protocol is MSGCM_Dev_Client_BugReport == false)
                {
                    IDictionary msgDic = msg["Msg"] as IDictionary;
                    IDictionary headerDic = msgDic["MSGHeader"] as IDictionary;
                    Int64 cmd = (Int64)headerDic["nCmd"];

                    SendError(cmd, data);
                }

                if (ShowPopup == true)
                {
                    ShowErrorPopup(string.Format(LanguageData.UIString(LanguageKey.Error_Network_ErrorCode), www.error), result);
                }
            }
        }

        // Any transport failure ends the request here without calling result. The popup appears
        // when errorCount is already 3 before the increment: failures one to three stay silent,
        // and the fourth consecutive failure offers to quit.
        if (isTimeout == true || www == null || www.error != null)
        {
            if (errorCount >= maxErrorCount)
            {
                CommonPopup.Instance.SetPopup(
                    LanguageData.UIString(LanguageKey.Error_Title),
                    LanguageData.UIString(LanguageKey.Error_Network),
                    null,
                    delegate
                    {
                        Application.Quit();
                    }
                    , false);
            }

            errorCount++;

            yield break;
        }

        // Any response without a transport error resets the failure streak, even if the server
        // then reports a logical error.
        errorCount = 0;

        // The reply is undone in the reverse order of the request: unzip, UTF-8 decode, strip
        // quotes, decrypt, then JSON parse. Each yield spreads the work over frames.
        byte[] unzip = Zlib.Unzip(www.bytes);
        yield return null;

        string unzipText = Encoding.UTF8.GetString(unzip);
        // Every double quote is removed before decryption, so the decrypted text must not depend
        // on quote characters in the body.
        unzipText = unzipText.Replace("\"", string.Empty);
        string text = Cryptography.Decrypt(unzipText);
        yield return null;

        //final work
        IDictionary response = (IDictionary)Json.Deserialize(text);
        yield return null;

        DebugEx.Log(String.Format("Message Receive : {0}", protocol.GetType().ToString()));
        Protocol p = null;
        // If Process throws, the request ends after logging, with no callback, no error popup and
        // no report.
        try
        {
			p = Protocol.Process(protocol, response);
        }
        catch (Exception err)
        {
            DebugEx.LogError(err.StackTrace);
            DebugEx.LogError(err.Message);
            yield break;
        }

        yield return null;

        // MiniJSON returns integer numbers as long, which is why the header values are unboxed as
        // Int64; a timestamp of zero or less leaves the client's server time unchanged.
        Int64 serverTimeStamp = (Int64)(response["MSGHeader"] as IDictionary)["nTimeStamp"];
        if (serverTimeStamp > 0)
        {
            LAUtils.SetServerTime(serverTimeStamp);
        }

        // bResult false means the server rejected the request; the callback then does not run.
        bool bResult = (bool)(response["MSGHeader"] as IDictionary)["bResult"];
        if (bResult == false) // 실패
        {
            int errorCode = -1;
            // errorCode stays -1 when the reply has no nKind; only the spinner is hidden, and the
            // report below is still sent.
            if (response.Contains("nKind"))
            {
                errorCode = (int)(Int64)response["nKind"];
                DebugEx.Log("Error: " + errorCode);
                // A true result means the code has been handled with its own popup or action, so
                // no report is sent.
                if (ShowErrorPopup(errorCode) == true)
                {
                    yield break;
                }
            }
            else
            {
                LoadingSpinner.Instance.Hide();
            }

            string errorMsg = string.Empty;
            errorMsg = LanguageData.GetServerMsgString(errorCode);

            // Mail and bug-report requests are excluded so a failing report cannot produce another
            // report. The report holds the client version, the request JSON, the error code, the
            // decrypted reply, the server address and, when present, PCInfo.
            if (protocol is MSGCM_Dev_Mail_Client == false && protocol is MSGCM_Dev_Client_BugReport == false)
            {
                String title = "Network Error Code : " + errorCode;

                StringBuilder content = new StringBuilder();
                content.Append(String.Format("Client Version : {0}\n\n", VersionHelper.GetVersion()));
                content.Append("CM\n");
                content.Append(data);
                content.Append("\n\n");
                content.Append(String.Format("Error Code : {0}\n\n", errorCode));
                content.Append("SM\n");
                content.Append(text);
                content.Append("\n\n");
                content.Append("URL\n");
                content.Append(ServerURL);
                content.Append("\n\n");

                if (UserData.Instance.PCInfo != null)
                {
                    content.Append("PCInfo\n");
                    content.Append(UserData.Instance.PCInfo.ToString());
                    content.Append("\n\n");
                }

                // Each Send below goes through the normal queue; the mail request can start at
                // once because the in-flight flag was already cleared, and the bug report then
                // waits behind it.
                yield return null;

                SendMailClient(title, content.ToString());

                yield return null;

                DevClientBugReport(content.ToString());
            }
        }
        else if (result != null)
        {
            // Success path: the caller receives the protocol that Process returned, not the one it
            // passed in.
            result(p);
        }
    }

    /// <summary>
    /// Sent through the normal queue with an empty callback; as a one-way type it gets a single
    /// attempt and no failure popups.
    /// </summary>
    public static void SendMailClient(string mailTitle, string mailBody)
    {
        MSGCM_Dev_Mail_Client protocol = new MSGCM_Dev_Mail_Client();
        protocol.m_Data.szMailTitle = mailTitle;
        protocol.m_Data.szMailBody = mailBody;

        NetworkManager.Send(protocol, delegate (Protocol reciveData)
        {
        });
    }

    /// <summary>
    /// Reports a server 500 with its command number and the original request JSON; its own failures
    /// never trigger another 500 report.
    /// </summary>
    public static void SendError(long cmd, string msg)
    {
        MSGCM_Dev_500_MSG protocol = new MSGCM_Dev_500_MSG();
        protocol.m_Data.MSG = msg;
        protocol.m_Data.nCmd = cmd;

        NetworkManager.Send(protocol, delegate (Protocol reciveData)
        {
        });
    }

    public static void PingPong(EventHandler callback)
    {
        MSGCM_PING_PONG protocol = new MSGCM_PING_PONG();
        Send(protocol, callback);
    }

    /// <summary>
    /// Chat polling is skipped rather than queued whenever anything is queued, sending is paused or
    /// a request is in flight, so polls never pile up behind user actions.
    /// </summary>
    public static void SystemMsgForChatBox(EventHandler callback)
    {
        if (Instance.m_queueSending.Count > 0)
            return;

        if (canSend == false) return;

        if (m_waitingRecv == true) return;

        MSGCM_SystemMsg protocol = new MSGCM_SystemMsg();
        // Asks from the last chat index the chat box knows, with kind -1.
        protocol.m_Data.nIdx = GlobalVariables.lastChatIdxForChatBox;
        protocol.m_Data.nChatKind = -1;
        Send(protocol, callback);
    }

    public static void SystemMsgForAutoScroll(EventHandler callback)
    {
        if (Instance.m_queueSending.Count > 0)
            return;

        if (canSend == false) return;

        if (m_waitingRecv == true) return;

        MSGCM_SystemMsg protocol = new MSGCM_SystemMsg();
        // Unlike the chat-box poll, this one sends index -1 with kind 4.
        protocol.m_Data.nIdx = -1;
        protocol.m_Data.nChatKind = 4;
        Send(protocol, callback);
    }

    public static void Version(EventHandler callback)
    {
        MSGCM_Version protocol = new MSGCM_Version();
        Send(protocol, callback);
    }

    /// <summary>
    /// Marks the client as logged in and clears the session before sending, so these take effect
    /// even if the request then fails.
    /// </summary>
    public static void Login(string loginKey, EventHandler callback)
    {
        GlobalVariables.bIsLogined = true;
        // Resets the session state kept in Protocol before the new login request is built.
        Protocol.ResetSession();
        MSGCM_Login protocol = new MSGCM_Login();
        protocol.m_Data.szLoginKey = loginKey;
        protocol.m_Data.szDeviceModel = SystemInfo.deviceModel;
        protocol.m_Data.szProcessorType = SystemInfo.processorType;
        protocol.m_Data.szOSInfo = SystemInfo.operatingSystem;
        protocol.m_Data.szUDID = SystemInfo.deviceUniqueIdentifier;
        Send(protocol, callback);
    }

    public static void InitUserInfo(int initElement, EventHandler callback)
    {

        MSGCM_InitUserInfo protocol = new MSGCM_InitUserInfo();
        protocol.m_Data.nInitElement = initElement;
        Send(protocol, callback);
    }

    public static void ServerInfo(EventHandler callback)
    {
        MSGCM_ServerInfo protocol = new MSGCM_ServerInfo();
        Send(protocol, callback);
    }

    public static void ChangeNickName(string nick, EventHandler callback)
    {
        MSGCM_Change_NickName protocol = new MSGCM_Change_NickName();
        protocol.m_Data.szNickName = nick;
        Send(protocol, callback);
    }

    public static void BuddyRecommend(EventHandler callback)
    {
        MSGCM_Buddyz_Recommend protocol = new MSGCM_Buddyz_Recommend();
        Send(protocol, callback);
    }

    /// <summary>
    /// Search by login key uses type 2 with the key sent as a string in szLoginKey.
    /// </summary>
    public static void BuddySearchLoginKey(int loginKey, EventHandler callback)
    {
        MSGCM_Buddy_Search protocol = new MSGCM_Buddy_Search();
        protocol.m_Data.nType = 2;
        protocol.m_Data.szLoginKey = loginKey.ToString();
        Send(protocol, callback);
    }

    public static void BuddySearchNickname(string nickname, EventHandler callback)
    {
        MSGCM_Buddy_Search protocol = new MSGCM_Buddy_Search();
        // Nickname and index searches both use type 0; they differ only in whether szID or nIdx is
        // filled.
        protocol.m_Data.nType = 0;
        protocol.m_Data.szID = nickname;
        Send(protocol, callback);
    }

    public static void BuddySearchIdx(int idx, EventHandler callback)
    {
        MSGCM_Buddy_Search protocol = new MSGCM_Buddy_Search();
        protocol.m_Data.nType = 0;
        protocol.m_Data.nIdx = idx;
        Send(protocol, callback);
    }

    public static void BuddyReqAdd(int nIdx, string id, EventHandler callback)
    {
        MSGCM_Buddy_ReqAdd protocol = new MSGCM_Buddy_ReqAdd();
        protocol.m_Data.nIdx = nIdx;
        protocol.m_Data._id = id;
        Send(protocol, callback);
    }

    public static void BuddyCancel(string id, EventHandler callback)
    {
        MSGCM_ReqBuddyCancel protocol = new MSGCM_ReqBuddyCancel();
        protocol.m_Data._id = id;
        Send(protocol, callback);
    }

    public static void BuddyAcceptAdd(int nIdx, string id, EventHandler callback)
    {
        MSGCM_Buddy_AcceptAdd protocol = new MSGCM_Buddy_AcceptAdd();
        protocol.m_Data.nIdx = nIdx;
        protocol.m_Data._id = id;
        Send(protocol, callback);
    }

    public static void BuddyRejectAdd(int nIdx, string id, EventHandler callback)
    {
        MSGCM_Buddy_RejectAdd protocol = new MSGCM_Buddy_RejectAdd();
        protocol.m_Data.nIdx = nIdx;
        protocol.m_Data._id = id;
        Send(protocol, callback);
    }

    public static void BuddyDel(int nIdx, string id, EventHandler callback)
    {
        MSGCM_Buddy_Del protocol = new MSGCM_Buddy_Del();
        protocol.m_Data.nIdx = nIdx;
        protocol.m_Data._id = id;
        Send(protocol, callback);
    }

    public static void ReceivedFPInfo(EventHandler callback)
    {
        MSGCM_ReceivedFPInfo protocol = new MSGCM_ReceivedFPInfo();
        Send(protocol, callback);
    }

    /// <summary>
    /// usedItems is applied only when non-null, so null keeps the protocol's default item list.
    /// </summary>
    public static void GameStart(int missionIdx, List<int> usedItems, int buddyPaymentType, EventHandler callback)
    {
        MSGCM_GAME_START protocol = new MSGCM_GAME_START();
        protocol.m_Data.nMissionIdx = missionIdx;
        if (usedItems != null)
            protocol.m_Data.nItemIdxz = usedItems;

        protocol.m_Data.nBuddyPaymentType = buddyPaymentType;
        Send(protocol, callback);
    }

    public static void GameResult(int missionIdx, int grade, int killEnemy, int killBoss, int gainGhem, float bonusGhem,
        float bonusExp, bool bSuccess, int nBuddyIdx, int nBuddyType, string szBuddy_Id, EventHandler callback)
    {
        MSGCM_GAME_RESULT protocol = new MSGCM_GAME_RESULT();
        protocol.m_Data.nMissionIdx = missionIdx;
        protocol.m_Data.nGrade = grade;
        protocol.m_Data.nKillEnemyPlaneCnt = killEnemy;
        protocol.m_Data.nKillBossCnt = killBoss;
        protocol.m_Data.nGainGhem = gainGhem;
        protocol.m_Data.fBonusGhem = bonusGhem;
        protocol.m_Data.fBonusExp = bonusExp;        
        protocol.m_Data.nBuddyIdx = nBuddyIdx;
        // A negative buddy index means no buddy was used.
        protocol.m_Data.bIsBuddy = nBuddyIdx >= 0 ? true : false;
        protocol.m_Data.bSuccess = bSuccess;
        protocol.m_Data.szBuddy_Id = szBuddy_Id;

        // Remaps the caller's buddy type to the value the server expects: -1→3, 0→1, 1 and 2→4,
        // and 3 or any other value→0. For example, a caller value of 2 is sent as 4.
        switch (nBuddyType)
        {
            case -1 :
                nBuddyType = 3;
                break;
            case 0:
                nBuddyType = 1;
                break;
            case 1:
                nBuddyType = 4;
                break;
            case 2:
                nBuddyType = 4;
                break;
            case 3:
                nBuddyType = 0;
                break;          
            default:
                nBuddyType = 0;
                break;
        }

        protocol.m_Data.nBuddyType = nBuddyType;//도전모드는 없을예정
        // Re-enables sending before the send so the result is not held in the queue, even if an
        // earlier push paused sending. The saved stack is left unchanged, so a later PopSendState
        // can pause sending again.
        canSend = true;
        Send(protocol, callback);
    }

    /// <summary>
    /// The four story and raid RewardBox requests differ only in mission type and retry mode: the
    /// default request sends retry type -1 with bDefault true, and the retry request sends 4 with
    /// false.
    /// </summary>
    public static void RewardBox(int missionIdx, int clearCount, int grade, EventHandler callback)
    {
        MSGCM_RewardBox protocol = new MSGCM_RewardBox();
        protocol.m_Data.nMissionType = (int)MissionType.MT_STORY;
        protocol.m_Data.nMissionIdx = missionIdx;
        protocol.m_Data.nClearCount = clearCount;
        protocol.m_Data.nRetryType = -1;
        protocol.m_Data.nGrade = grade;
        protocol.m_Data.bDefault = true;

        Send(protocol, callback);
    }

    public static void RewardBoxRetry(int missionIdx, int clearCount, int grade, EventHandler callback)
    {
        MSGCM_RewardBox protocol = new MSGCM_RewardBox();
        protocol.m_Data.nMissionType = (int)MissionType.MT_STORY;
        protocol.m_Data.nMissionIdx = missionIdx;
        protocol.m_Data.nClearCount = clearCount;
        protocol.m_Data.nRetryType = 4;
        protocol.m_Data.nGrade = grade;
        protocol.m_Data.bDefault = false;

        Send(protocol, callback);
    }

    /// <summary>
    /// Raid rewards send a clear count and grade of zero; only the raid index identifies the
    /// reward.
    /// </summary>
    public static void RewardBoxRaid(int raidIdx, EventHandler callback)
    {
        MSGCM_RewardBox protocol = new MSGCM_RewardBox();
        protocol.m_Data.nMissionType = (int)MissionType.MT_RAID;
        protocol.m_Data.nMissionIdx = raidIdx;
        protocol.m_Data.nClearCount = 0;
        protocol.m_Data.nRetryType = -1;
        protocol.m_Data.nGrade = 0;
        protocol.m_Data.bDefault = true;

        Send(protocol, callback);
    }

    public static void RewardBoxRaidRetry(int raidIdx, EventHandler callback)
    {
        MSGCM_RewardBox protocol = new MSGCM_RewardBox();
        protocol.m_Data.nMissionType = (int)MissionType.MT_RAID;
        protocol.m_Data.nMissionIdx = raidIdx;
        protocol.m_Data.nClearCount = 0;
        protocol.m_Data.nRetryType = 4;
        protocol.m_Data.nGrade = 0;
        protocol.m_Data.bDefault = false;

        Send(protocol, callback);
    }

    /// <summary>
    /// Both gift reward requests send retry type 1; only bdefault tells the default request from
    /// the retry.
    /// </summary>
    public static void RewardBoxGift(int giftIdx, EventHandler callback)
    {
        MSGCM_Gift_RewardBox protocol = new MSGCM_Gift_RewardBox();
        protocol.m_Data.nGiftIdx = giftIdx;
        protocol.m_Data.nRetryType = 1;
        protocol.m_Data.bdefault = true;

        Send(protocol, callback);
    }

    public static void RewardBoxGiftRetry(int giftIdx, EventHandler callback)
    {
        MSGCM_Gift_RewardBox protocol = new MSGCM_Gift_RewardBox();
        protocol.m_Data.nGiftIdx = giftIdx;
        protocol.m_Data.nRetryType = 1;
        protocol.m_Data.bdefault = false;

        Send(protocol, callback);
    }

    public static void CardUpgrade(int sourceIdx, List<int> materialIdxz, EventHandler callback)
    {
        MSGCM_Player_Upgrade protocol = new MSGCM_Player_Upgrade();
        protocol.m_Data.nSourceCardIdx = sourceIdx;
        protocol.m_Data.nFromIdxz = materialIdxz;
        Send(protocol, callback);
    }

    public static void CardEvolution(int sourceIdx, List<int> materialIdxz, EventHandler callback)
    {
        MSGCM_Player_Evolution protocol = new MSGCM_Player_Evolution();
        protocol.m_Data.nSourceCardIdx = sourceIdx;
        protocol.m_Data.nFromIdxz = materialIdxz;
        Send(protocol, callback);
    }

    public static void CardzGet(EventHandler callback)
    {
        MSGCM_Cardz_Get protocol = new MSGCM_Cardz_Get();
        Send(protocol, callback);
    }

    /// <summary>
    /// The five deck lists are sent as given; null lists are not replaced here.
    /// </summary>
    public static void CardzSet(List<int> Deck0, List<int> Deck1, List<int> Deck2, List<int> Deck3, List<int> Deck4, EventHandler callback)
    {
        MSGCM_Cardz_Set protocol = new MSGCM_Cardz_Set();
        protocol.m_Data.Deckz.Deck0 = Deck0;
        protocol.m_Data.Deckz.Deck1 = Deck1;
        protocol.m_Data.Deckz.Deck2 = Deck2;
        protocol.m_Data.Deckz.Deck3 = Deck3;
        protocol.m_Data.Deckz.Deck4 = Deck4;
        Send(protocol, callback);
    }

    public static void CardSell(List<int> idxz, EventHandler callback)
    {
        MSGCM_SHOP_SELL_Card protocol = new MSGCM_SHOP_SELL_Card();
        protocol.m_Data.nCardIdxz = idxz;

        Send(protocol, callback);
    }

    public static void UpgradeActiveSkill(int cardInvenIdx, int upgradeCostType, EventHandler callback)
    {
        MSGCM_UpgradeActiveSkill protocol = new MSGCM_UpgradeActiveSkill();
        protocol.m_Data.nCardIdx = cardInvenIdx;
        protocol.m_Data.nUpgradeType = upgradeCostType;
        Send(protocol, callback);
    }

    public static void UpgradeEvadeSkill(int cardInvenIdx, int upgradeCostType, EventHandler callback)
    {
        MSGCM_UpgradeEvadeSkill protocol = new MSGCM_UpgradeEvadeSkill();
        protocol.m_Data.nCardIdx = cardInvenIdx;
        protocol.m_Data.nUpgradeType = upgradeCostType;
        Send(protocol, callback);
    }


    public static void UpgradeWingman(int cardInvenIdx, int upgradeCostType, EventHandler callback)
    {
        MSGCM_UpgradeWingman protocol = new MSGCM_UpgradeWingman();
        protocol.m_Data.nCardIdx = cardInvenIdx;
        protocol.m_Data.nUpgradeType = upgradeCostType;
        Send(protocol, callback);
    }

    public static void BuyGhem(int idx, EventHandler callback)
    {
        MSGCM_Shop_Buy_Ghem protocol = new MSGCM_Shop_Buy_Ghem();
        protocol.m_Data.nIdx = idx;
        Send(protocol, callback);
    }

    /// <summary>
    /// The shop entry comes from ShopGameData.BuyInventoryIdx and bIsUseItem is always true, unlike
    /// BuyStamina where the caller chooses.
    /// </summary>
    public static void BuyInventory(EventHandler callback)
    {
        MSGCM_SHOP_BUY_ITEM protocol = new MSGCM_SHOP_BUY_ITEM();
        protocol.m_Data.nShopInfoIdx = ShopGameData.BuyInventoryIdx;
        protocol.m_Data.bIsUseItem = true;
        Send(protocol, callback);
    }

    public static void BuyStamina(bool bUseItem, EventHandler callback)
    {
        MSGCM_SHOP_BUY_ITEM protocol = new MSGCM_SHOP_BUY_ITEM();
        protocol.m_Data.nShopInfoIdx = ShopGameData.StaminaChargeIdx;
        protocol.m_Data.bIsUseItem = bUseItem;

        Send(protocol, callback);
    }

    public static void BuyItem(int shopIdx, bool isUseItem, EventHandler callback)
    {
        MSGCM_SHOP_BUY_ITEM protocol = new MSGCM_SHOP_BUY_ITEM();
        protocol.m_Data.nShopInfoIdx = shopIdx;
        protocol.m_Data.bIsUseItem = isUseItem;
        Send(protocol, callback);
    }

    public static void UseItem(int itemIdx, int amount, EventHandler callback)
    {
        MSGCM_Use_Item protocol = new MSGCM_Use_Item();
        protocol.m_Data.nItemIdx = itemIdx;
        protocol.m_Data.nAmount = amount;
        Send(protocol, callback);
    }

    public static void BuyGacha(int idx, EventHandler callback)
    {
        MSGCM_SHOP_BUY_GOTCHA protocol = new MSGCM_SHOP_BUY_GOTCHA();
        protocol.m_Data.nGachaIdx = idx;
        Send(protocol, callback);
    }

    public static void NoteGet(EventHandler callback)
    {
        MSGCM_NOTE_GET protocol = new MSGCM_NOTE_GET();
        Send(protocol, callback);
    }

    /// <summary>
    /// Kind 3 is the same chat kind ChatSend uses, here addressed to one user.
    /// </summary>
    public static void NoteSend(Int64 toUserIdx, string toUserName, string chat, EventHandler callback)
    {
        MSGCM_NOTE_SEND protocol = new MSGCM_NOTE_SEND();
        protocol.m_Data.m_Chat.nChatKind = 3;
        protocol.m_Data.m_Chat.nToGameUserIdx = toUserIdx;
        protocol.m_Data.m_Chat.szToGameUserName = toUserName;
        protocol.m_Data.m_Chat.szChat = chat;

        Send(protocol, callback);
    }

    public static void ChatSend(string chat, EventHandler callback)
    {
        // chat must not be null; blank or whitespace-only text is dropped without a call to the
        // callback.
        if (chat.Trim() == string.Empty)
            return;

        MSGCM_CHAT_SEND protocol = new MSGCM_CHAT_SEND();
        // Sender fields come from the session values kept in Protocol, so they reflect the
        // logged-in account at send time.
        protocol.m_Data.m_Chat.nIdx = GlobalVariables.lastChatIdxForChatBox;
        protocol.m_Data.m_Chat.nChatKind = 3;
        protocol.m_Data.m_Chat.szChat = chat;
        protocol.m_Data.m_Chat.nFromGameUserIdx = Protocol.AccountIdx;
        protocol.m_Data.m_Chat.szFrom_id = Protocol.Id;
        protocol.m_Data.m_Chat.szFromGameUserName = Protocol.NickName;
        Send(protocol, callback);
    }

    public static void DevInfozAllReload(EventHandler callback)
    {
        MSGCM_Dev_InfozAll_Reload protocol = new MSGCM_Dev_InfozAll_Reload();
        Send(protocol, callback);
    }

    public static void DevInfoz0Reload(EventHandler callback)
    {
        MSGCM_Dev_Infoz0_Reload protocol = new MSGCM_Dev_Infoz0_Reload();
        Send(protocol, callback);
    }

    public static void DevInfoz1Reload(EventHandler callback)
    {
        MSGCM_Dev_Infoz1_Reload protocol = new MSGCM_Dev_Infoz1_Reload();
        Send(protocol, callback);
    }

    public static void DevInfoz2Reload(EventHandler callback)
    {
        MSGCM_Dev_Infoz2_Reload protocol = new MSGCM_Dev_Infoz2_Reload();
        Send(protocol, callback);
    }

    public static void DevGiftAdd(EventHandler callaback)
    {
        MSGCM_Dev_Gift_Add protocol = new MSGCM_Dev_Gift_Add();

        Send(protocol, callaback);
    }

    /// <summary>
    /// This and the other raid messages handled in SendProtocol are routed to ServerURLForRaid when
    /// a raid address is set.
    /// </summary>
    public static void RaidInfoList(EventHandler callback)
    {
        MSGCM_Raid_Info_List protocol = new MSGCM_Raid_Info_List();

        Send(protocol, callback);
    }

    public static void RaidReqStatus(int roomIdx, EventHandler callback)
    {
        MSGCM_Raid_REQ_Status protocol = new MSGCM_Raid_REQ_Status();
        protocol.m_Data.nRaidRoomIdx = roomIdx;

        Send(protocol, callback);
    }

    public static void RaidDamage(int roomIdx, int damage, EventHandler callback)
    {
        MSGCM_Raid_Attack protocol = new MSGCM_Raid_Attack();
        protocol.m_Data.nRaidRoomIdx = roomIdx;
        protocol.m_Data.nDamage = damage;

        Send(protocol, callback);
    }

    /// <summary>
    /// The IP and port go into the request only; this method does not change GlobalVariables or the
    /// address used for sending.
    /// </summary>
    public static void RaidEnter(int infoIdx, int roomIdx, List<int> usedItems, int buddyPaymentType, string IP, int port, EventHandler callback)
    {
        MSGCM_Raid_Enter protocol = new MSGCM_Raid_Enter();
        protocol.m_Data.nRaidInfoIdx = infoIdx;
        protocol.m_Data.nRaidRoomIdx = roomIdx;
        if (usedItems != null)
            protocol.m_Data.nItemIdxz = usedItems;
        protocol.m_Data.nBuddyPaymentType = buddyPaymentType;
        protocol.m_Data.szIP = IP;
        protocol.m_Data.nPort = port;

        Send(protocol, callback);
    }

    public static void RaidStart(int raidIdx, string url, int port, EventHandler callback)
    {
        MSGCM_Raid_Start protocol = new MSGCM_Raid_Start();
        protocol.m_Data.nRaidInfoIdx = raidIdx;
        protocol.m_Data.szIP = url;
        protocol.m_Data.nPort = port;

        Send(protocol, callback);
    }

    public static void RaidEnd(int raidInfoIdx, int raidRoomIdx, int killCount, int gainGhem, float bonusGhem,
        float bonusExp, bool success, bool isDead, int nBuddyIdx, EventHandler callback)
    {
        MSGCM_Raid_End protocol = new MSGCM_Raid_End();
        protocol.m_Data.nRaidInfoIdx = raidInfoIdx;
        protocol.m_Data.nRaidRoomIdx = raidRoomIdx;
        protocol.m_Data.nKillEnemyPlaneCnt = killCount;
        protocol.m_Data.bSuccess = success;
        protocol.m_Data.nGainGhem = gainGhem;
        protocol.m_Data.fBonusGhem = bonusGhem;
        protocol.m_Data.fBonusExp = bonusExp;
        protocol.m_Data.nBuddyIdx = nBuddyIdx;
        // As in GameResult, a negative buddy index marks the run as without a buddy.
        protocol.m_Data.bIsBuddy = nBuddyIdx >= 0 ? true : false;
        protocol.m_Data.bIsDead = isDead;

        Send(protocol, callback);
    }

    #region RVR

    public static void RVRInfo(EventHandler callback)
    {
        var protocol = new MSGCM_RVR_Info();

        Send(protocol, callback);
    }

    public static void RVRReqStatus(EventHandler callback)
    {
        var protocol = new MSGCM_RVR_REQ_Status();

        Send(protocol, callback);
    }

    public static void RVRStart(int RVRNodeIdx, EventHandler callback)
    {
        MSGCM_RVR_Start protocol = new MSGCM_RVR_Start();
        protocol.m_Data.nRVRNodeInfoIdx = RVRNodeIdx;

        Send(protocol, callback);
    }

    public static void RVREnd(int RVRNodeIdx, EventHandler callback)
    {
        MSGCM_RVR_End protocol = new MSGCM_RVR_End();
        protocol.m_Data.nRVRNodeInfoIdx = RVRNodeIdx;

        Send(protocol, callback);
    }
    #endregion

    public static void ChallengeInfo(EventHandler callback)
    {
        var protocol = new MSGCM_ChallengeMission_Info();

        Send(protocol, callback);
    }

    /// <summary>
    /// Sends the caller's score and card lists as given, under the challenge key.
    /// </summary>
    public static void ChallengeUpdate(string key, int stageNum, int waveNum, int bestScore, List<int> scores, List<_ChallengeCard> userCards, EventHandler callback)
    {
        MSGCM_ChallengeMissionUpdate protocol = new MSGCM_ChallengeMissionUpdate();

        protocol.m_Data.m_ChallengeMission.szChallengeInfoKey = key;
        protocol.m_Data.m_ChallengeMission.nStage = stageNum;
        protocol.m_Data.m_ChallengeMission.nWave = waveNum;
        protocol.m_Data.m_ChallengeMission.nBestScore = bestScore;
        protocol.m_Data.m_ChallengeMission.BestScores = scores;
        protocol.m_Data.m_ChallengeMission.UsedCards = userCards;
        // Like GameResult, forces sending back on so the update is not held behind a pause; the
        // saved stack is left unchanged.
        canSend = true;
        Send(protocol, callback);
    }

    /// <summary>
    /// The two reset requests differ only in bIsCash.
    /// </summary>
    public static void ChallengeResetDefault(EventHandler callback)
    {
        MSGCM_ChallengeMissionReset protocol = new MSGCM_ChallengeMissionReset();
        protocol.m_Data.bIsCash = false;

        Send(protocol, callback);
    }

    public static void ChallengeResetCash(EventHandler callback)
    {
        MSGCM_ChallengeMissionReset protocol = new MSGCM_ChallengeMissionReset();
        protocol.m_Data.bIsCash = true;

        Send(protocol, callback);
    }

    public static void ChangeTeamNum(int teamNum, EventHandler callback)
    {
        MSGCM_Change_TeamNum protocol = new MSGCM_Change_TeamNum();
        protocol.m_Data.nTeamNum = teamNum;
        Send(protocol, callback);
    }

    public static void GiftTake(int giftIdx, EventHandler callback)
    {
        MSGCM_Gift_Take protocol = new MSGCM_Gift_Take();
        protocol.m_Data.nGiftIdx = giftIdx;
        Send(protocol, callback);
    }

    public static void GiftDel(int giftIdx, EventHandler callback)
    {
        MSGCM_Gift_Del protocol = new MSGCM_Gift_Del();
        protocol.m_Data.nGiftIdx = giftIdx;
        Send(protocol, callback);
    }

    public static void GiftAllTake(EventHandler callback)
    {
        MSGCM_All_Gift_Take protocol = new MSGCM_All_Gift_Take();
        Send(protocol, callback);
    }

    public static void GiftAllDel(EventHandler callback)
    {
        MSGCM_All_Gift_Del protocol = new MSGCM_All_Gift_Del();
        Send(protocol, callback);
    }

    public static void GiftSaveOnOff(int giftIdx, bool bSave, EventHandler callback)
    {
        MSGCM_Gift_Save_On_Off protocol = new MSGCM_Gift_Save_On_Off();
        protocol.m_Data.nGiftIdx = giftIdx;
        protocol.m_Data.bSave = bSave;
        Send(protocol, callback);
    }

    public static void ReqAchievement(int category, int achievementIdx, EventHandler callback)
    {
        MSGCM_Req_Achievement protocol = new MSGCM_Req_Achievement();
        protocol.m_Data.nCategory = category;
        protocol.m_Data.nAchievementIdx = achievementIdx;

        Send(protocol, callback);
    }

    public static void ReqAllAchievement(int category, EventHandler callback)
    {
        MSGCM_Req_All_Achievement protocol = new MSGCM_Req_All_Achievement();
        protocol.m_Data.nCategory = category;
        Send(protocol, callback);
    }

    public static void SetPlayerTitle(int titleIdx, EventHandler callback)
    {
        MSGCM_Set_PlayerTitle protocol = new MSGCM_Set_PlayerTitle();
        protocol.m_Data.nPlayerTitleInfoIdx = titleIdx;

        Send(protocol, callback);
    }

    /// <summary>
    /// Rank update and lookup always use the challenge mission type; key selects the ranking.
    /// </summary>
    public static void UpdateRank(string key, int score, EventHandler callback)
    {
        MSGCM_Update_Rank protocol = new MSGCM_Update_Rank();
        protocol.m_Data.szKey = key;
        protocol.m_Data.nMissionType = (int)MissionType.MT_CHALLENGE;
        protocol.m_Data.nBestScore = score;
        Send(protocol, callback);
    }

    public static void Rank(string key, EventHandler callback)
    {
        MSGCM_Rank protocol = new MSGCM_Rank();
        protocol.m_Data.szKey = key;
        protocol.m_Data.nMissionType = (int)MissionType.MT_CHALLENGE;
        Send(protocol, callback);
    }

    public static void UpdateGirl(int updateType, int girlIdx, int useGhem, bool needCooltime, _Girl girlData, EventHandler callback)
    {
        MSGCM_Update_Girl protocol = new MSGCM_Update_Girl();
        protocol.m_Data.nUpdateType = updateType;
        protocol.m_Data.nGirlIdx = girlIdx;
        protocol.m_Data.nUseGhem = useGhem;
        protocol.m_Data.nNeedCooltime = needCooltime == true ? 1 : 0;
        // A mismatch is only logged: the girlIdx argument is written into girlData and sent,
        // whatever girlData held.
        if (girlData.nGirlIdx != girlIdx)
        {
            DebugEx.LogError("girl Idx mismatch error");
        }
        girlData.nGirlIdx = girlIdx;
        protocol.m_Data.GirlData = girlData;
        Send(protocol, callback);
    }

    public static void PresentGirl(int detailInfozIdx, EventHandler callback)
    {
        MSGCM_Shop_Buy_Girl_Present protocol = new MSGCM_Shop_Buy_Girl_Present();
        protocol.m_Data.nIdx = detailInfozIdx;
        Send(protocol, callback);
    }

    public static void ExploreStart(int missionIdx, int cardInvenIdx, long time, EventHandler callback)
    {
        MSGCM_Explore_Start protocol = new MSGCM_Explore_Start();
        protocol.m_Data.nMissionIdx = missionIdx;
        // The mission index is sent twice, at the top level and inside the explore mission record.
        protocol.m_Data.m_ExploreMission.nIdx = missionIdx;
        protocol.m_Data.m_ExploreMission.nUseCardInvenIdx = cardInvenIdx;
        protocol.m_Data.m_ExploreMission.nTime = time;

        Send(protocol, callback);
    }

    public static void ExploreEnd(int missionIdx, bool quickCash, EventHandler callback)
    {
        MSGCM_Explore_End protocol = new MSGCM_Explore_End();
        protocol.m_Data.nMissionIdx = missionIdx;
        protocol.m_Data.bQuickCash = quickCash;

        Send(protocol, callback);
    }

    public static void GetAchievementInfo(EventHandler callback)
    {
        MSGCM_GetAchievementInfoz protocol = new MSGCM_GetAchievementInfoz();
        protocol.m_Data.nCategory = 0;
        Send(protocol, callback);
    }

    public static void GetTriggerPopupInfo(EventHandler callback )
    {
        MSGCM_Trigger_Popup protocol = new MSGCM_Trigger_Popup();
		protocol.m_Data.nSearchType = 0;
		Send (protocol, callback);
    }

	public static void GMGetSpecialMissionInfo(EventHandler callback )
	{
		MSGCM_GM_GetSpecialMissionInfo protocol = new MSGCM_GM_GetSpecialMissionInfo();
		protocol.m_Data.nSearchType = 0;
		Send (protocol, callback);
	}

	public static void GMGetLoginEventInfo(EventHandler callback )
	{
		MSGCM_GM_GetLoginEventInfo protocol = new MSGCM_GM_GetLoginEventInfo();
		protocol.m_Data.nSearchType = 0;
		Send (protocol, callback);
	}

    public static void GMUpdateRaidInfo(Dictionary<string, _RaidInfo> raidInfo, EventHandler callback)
    {
        MSGCM_GM_UpdateRaidInfo protocol = new MSGCM_GM_UpdateRaidInfo();
        protocol.m_Data.RaidInfo = raidInfo;

        Send(protocol, callback);
    }

    public static void GMGetRaidInfo(int searchType, EventHandler callback)
    {
        MSGCM_GM_GetRaidInfo protocol = new MSGCM_GM_GetRaidInfo();
        protocol.m_Data.nSearchType = searchType;

        Send(protocol, callback);
    }

    public static void GMUpdateRVRInfo(Dictionary<string, _RVRInfo> RVRInfo, EventHandler callback)
    {
        MSGCM_GM_UpdateRVRInfo protocol = new MSGCM_GM_UpdateRVRInfo();
        protocol.m_Data.RVRInfo = RVRInfo;

        Send(protocol, callback);
    }

    public static void GMGetRVRInfo(int searchType, EventHandler callback)
    {
        MSGCM_GM_GetRVRInfo protocol = new MSGCM_GM_GetRVRInfo();
        protocol.m_Data.nSearchType = searchType;

        Send(protocol, callback);
    }

    /// <summary>
    /// Android purchases use receipt type 2 with the signature and an empty transaction id; iOS
    /// uses type 1 and sends only the receipt.
    /// </summary>
    public static void BuyIAPAndroid(int iapInfoIdx, int cash, string signature, string receiptData, EventHandler callback)
    {
        MSGCM_IAP protocol = new MSGCM_IAP();
        protocol.m_Data.nReciptType = 2;
        protocol.m_Data.szSignature4GoogleString = signature;
        protocol.m_Data.szTXID = string.Empty;
        protocol.m_Data.nIAPInfoIdx = iapInfoIdx;
        protocol.m_Data.nCash = cash;
        protocol.m_Data.szRecipt = receiptData;
        DebugEx.Log("===== Send: MSGCM_IAP =====");
        Send(protocol, callback);
    }

    public static void BuyIAPIOS(int iapInfoIdx, int cash, string recipt, EventHandler callback)
    {
        MSGCM_IAP protocol = new MSGCM_IAP();
        protocol.m_Data.nReciptType = 1;
        protocol.m_Data.nIAPInfoIdx = iapInfoIdx;
        protocol.m_Data.nCash = cash;
        protocol.m_Data.szRecipt = recipt;

        Send(protocol, callback);
    }

    public static void CheckIAP(int iapInfoIdx, EventHandler callback)
    {
        MSGCM_Check_IAP protocol = new MSGCM_Check_IAP();
        protocol.m_Data.nIAPInfoIdx = iapInfoIdx;

        Send(protocol, callback);
    }

    /// <summary>
    /// One-way: one attempt and no failure popups; SendProtocol also excludes it from error reports
    /// and 500 reports, so a failing bug report produces no new report.
    /// </summary>
    public static void DevClientBugReport(string bugReport)
    {
        MSGCM_Dev_Client_BugReport protocol = new MSGCM_Dev_Client_BugReport();
        protocol.m_Data.szBugReport = bugReport;
		protocol.m_Data.szProject = "MS";

        NetworkManager.Send(protocol, delegate (Protocol reciveData)
        {
        });
    }


	//PvP-------
	public static void PVPStart(_PVPMission pvpMission, List<int> useItems, EventHandler callback)
	{
		MSGCM_PVP_Start protocol = new MSGCM_PVP_Start ();
		// The PvP index is always sent as 0 from this client, here and in PVPResult and PVPReward.
		protocol.m_Data.nPVPIdx = 0;

		protocol.m_Data.m_PVPMission = pvpMission;

        if (useItems != null)
        {
            protocol.m_Data.nItemIdxz = useItems;
        }
		Send (protocol, callback);
	}

	public static void PVPResult(_PVPMission pvpMission, int killBoss, EventHandler callback)
	{
		MSGCM_PVP_Result protocol = new MSGCM_PVP_Result();

		protocol.m_Data.nPVPIdx = 0;
		protocol.m_Data.m_PVPMission = pvpMission;
		protocol.m_Data.nKillBossCnt = killBoss;

		Send (protocol, callback);
	}

    public static void PVPReward(int idx, EventHandler callback)
    {
        MSGCM_PVP_Reward protocol = new MSGCM_PVP_Reward();

        protocol.m_Data.nIdx = idx;
        protocol.m_Data.nPVPIdx = 0;

        Send(protocol, callback);
    }

    public static void GetPCInfo(EventHandler callback)
    {
        MSGCM_Get_PCInfo protocol = new MSGCM_Get_PCInfo();
        Send(protocol, callback);
    }

    public static void UseCoupon(string szCouponNum, EventHandler callback)
    {
        MSGCM_Use_Coupon protocol = new MSGCM_Use_Coupon();
        protocol.m_Data.szCouponNum = szCouponNum;
        Send(protocol, callback);
    }

    public static void UseSecretCard(int nCardIdx, EventHandler callback)
    {
        MSGCM_UseSecretCard protocol = new MSGCM_UseSecretCard();
        protocol.m_Data.nCardIdx = nCardIdx;
        Send(protocol, callback);
    }

    public static void SpecialMissionInfo(EventHandler callback)
    {
        var protocol = new MSGCM_SpecialMissionInfo();
        Send(protocol, callback);
    }

    public static void DailyEventQuestList(EventHandler callback)
    {
        var protocol = new MSGCM_DailyEventQuestList();
        Send(protocol, callback);
    }

    public static void CheckSpecialMission(MissionInfozData missionInfozData, EventHandler callback)
    {
        var protocol = new MSGCM_CheckSpecialMission();
        protocol.m_Data.nMissionInfoIdx = missionInfozData.nIdx;
        protocol.m_Data.nMissionType = missionInfozData.nMissionType;
        protocol.m_Data.nStageNum = missionInfozData.nStageNum;
        Send(protocol, callback);
    }

    public static void CardTranscend(int sourceIdx, List<int> materialIdxz, EventHandler callback)
    {
        MSGCM_Card_Transcend protocol = new MSGCM_Card_Transcend();
        protocol.m_Data.nSourceCardIdx = sourceIdx;
        protocol.m_Data.nFromIdxz = materialIdxz;
        Send(protocol, callback);
    }

    public static void UseCardPiece(int cardPieceIdx, EventHandler callback)
    {
        MSGCM_UseCardPiece protocol = new MSGCM_UseCardPiece();
        protocol.m_Data.nCardPieceIdx = cardPieceIdx;
        Send(protocol, callback);
    }

    public static void AdCrossShock(int numInstall, EventHandler callback)
    {
        MSGCM_AdCrossShock protocol = new MSGCM_AdCrossShock();
        protocol.m_Data.nCount = numInstall;
        Send(protocol, callback);
    }

    public static void UpgradeOperationBase(EventHandler callback)
    {
        var protocol = new MSGCM_UpgradeOperationBase();
        Send(protocol, callback);
    }

    /// <summary>
    /// bAllTake and the reward array index are both sent; the server decides which one applies.
    /// </summary>
    public static void OperationBaseReward(bool allTake, int idx, EventHandler callback)
    {
        var protocol = new MSGCM_OperationBaseReward();
        protocol.m_Data.bAllTake = allTake;
        protocol.m_Data.nRewardArrayIdx = idx;
        Send(protocol, callback);
    }

    public static void GetOperationBase(EventHandler callback)
    {
        var protocol = new MSGCM_GetOperationBase();
        Send(protocol, callback);
    }

    public static void CardLocking(int aIdx, bool aLocking, EventHandler callback)
    {
        var protocol = new MSGCM_CardLocking();
        protocol.m_Data.nIdx = aIdx;
        protocol.m_Data.bLocking = aLocking;
        Send(protocol, callback);
    }

    public static void ViewMovieAD(int nPoint, EventHandler callback)
    {
        MSGCM_ViewMovieAD protocol = new MSGCM_ViewMovieAD();
        protocol.m_Data.nPoint = nPoint;
        Send(protocol, callback);
    }
    //디버그용
    public static void DebugSend(string chat)
    {
    }
}
