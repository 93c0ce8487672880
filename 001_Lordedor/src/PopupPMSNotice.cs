/*
 * Shows server announcements in a popup. Normal announcements wait in a queue and appear one at a
 * time, while an instant inspection notice takes over at once and cuts the connection.
 * PMSNoticeMessage carries the type, one or two lines of text and a countdown, and its two-string
 * constructor selects the two-line layout. A coroutine started in OnEnable ticks once per second.
 * When nothing is showing, it dequeues the next message, resets its lifeTime and fills the
 * matching labels; otherwise it counts lifeTime down by one. When the queue is empty, the normal
 * set is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lordedor.Protocol;
using KLP;

public class PMSNoticeMessage {

    public Lordedor.Protocol.EN_ANNOUNCE_TYPE type;
    public string contentsText;
    public string addedText;
    // true : 상단만, false : 상단 하단 모두
    public bool isSingleLabel;
    /// <summary>
    /// Counted in coroutine ticks of about one second; it is set only on dequeue, so any value
    /// given earlier is overwritten.
    /// </summary>
    public float lifeTime;

    public PMSNoticeMessage(Lordedor.Protocol.EN_ANNOUNCE_TYPE _type, string _upText, string _downText) {
        type = _type;
        contentsText = _upText;
        addedText = _downText;

        isSingleLabel = false;
    }

    /// <summary>
    /// With the single-label layout, addedText stays null.
    /// </summary>
    public PMSNoticeMessage(Lordedor.Protocol.EN_ANNOUNCE_TYPE _type, string _contents) {
        type = _type;
        contentsText = _contents;
        isSingleLabel = true;
    }
}

public class PopupPMSNotice : PopupBase<PopupPMSNotice>
{
    [SerializeField]
    private GameObject normalNoticeSet;
    [SerializeField]
    private GameObject normalNoticeSingleLineSet;
    [SerializeField]
    private GameObject normalNoticeDoubleLineSet;
    [SerializeField]
    private UILabel normalNoticeSingleLabel;
    [SerializeField]
    private UILabel normalNoticeUpLabel;
    [SerializeField]
    private UILabel normalNoticeDownLabel;

    [SerializeField]
    private GameObject inspectionNoticeSet;
    [SerializeField]
    private GameObject inspectionNoticeSingleLineSet;
    [SerializeField]
    private GameObject inspectionNoticeDoubleLineSet;
    [SerializeField]
    private UILabel inspectionNoticeMessageUpLabel;
    [SerializeField]
    private UILabel inspectionNoticeMessageDownLabel;
    [SerializeField]
    private UILabel inspectionNoticeMessageSingleLabel;

    [SerializeField]
    // 하나의 메세지가 지속되는 시간 (초)
    private float normalNoticeLifeTimeSeconds = 15f;

    private Queue<PMSNoticeMessage> pmsMessageQueue = new Queue<PMSNoticeMessage>();
    private PMSNoticeMessage currentMessage = null;
    private Coroutine queueRoutine = null;

    protected override void OnEnable() {
        queueRoutine = StartCoroutine(MessageQueueing());
        base.OnEnable();
    }

    protected override void OnDisable() {
        // Stopping through the stored handle ends the loop started in OnEnable; queued messages
        // stay in the queue for the next enable.
        if (null != queueRoutine) StopCoroutine(queueRoutine);
        queueRoutine = null;
        base.OnDisable();
    }

    public void SetData(object message) {
        PMSNoticeMessage noticeMsg = message as PMSNoticeMessage;
        if (null == noticeMsg) return;

        if (noticeMsg.type.Equals(EN_ANNOUNCE_TYPE.EN_ANNOUNCE_INSPECTION_INSTANTLY)) {
            // 점검 공지는 큐로 받지 않고 바로 출력
            StopCoroutine(MessageQueueing());
            currentMessage = null;
            // Discarding the queued normal messages keeps them from appearing next to the
            // inspection notice.
            pmsMessageQueue.Clear();

            normalNoticeSet.SetActive(false);
            inspectionNoticeSet.SetActive(true);
            if (noticeMsg.isSingleLabel) {
                inspectionNoticeSingleLineSet.SetActive(true);
                inspectionNoticeDoubleLineSet.SetActive(false);
                inspectionNoticeMessageSingleLabel.text = noticeMsg.contentsText;
            }
            else {
                inspectionNoticeSingleLineSet.SetActive(false);
                inspectionNoticeDoubleLineSet.SetActive(true);
                inspectionNoticeMessageUpLabel.text = noticeMsg.contentsText;
                inspectionNoticeMessageDownLabel.text = noticeMsg.addedText;
            }

            // KLPClient의 소켓 연결을 종료합니다
            KLPMessageMonoSingleton<Sequence>.Instance.ForceDisconnect();
        }
        else {
            // Other types are only queued here; they appear on the coroutine's next tick, up to
            // one second later.
            pmsMessageQueue.Enqueue(noticeMsg);
        }
    }

    // 별도의 코루틴을 돌면서 PMS 메시지큐가 비었나를 판단, 메세지의 라이프타임이 끝나는 지 판단,
    // 그리고 메세지를 띄우는 작업을 수행하라도록 한다
    IEnumerator MessageQueueing() {

        while (true) {

            if (!IsDisplayingMessageNow()) {
                // 메세지 큐와 메세지 출력이 비었다면, 큐에서 메세지를 디큐 수행
                DequeueMessage();
                // 디큐된 메세지 라벨 출력 수행
                StartDisplayMessage();
            }
            else {
                // 메세지 출력중이라면 아직 메세지가 수명이 남았는지 체크
                ProceedMessage();
            }

            yield return new WaitForSeconds(1f);
        }
    }

    bool IsDisplayingMessageNow() {
        // 큐에서 아직 남은 메세지가 있지만 메세지 출력이 비어있다면, 디큐 수행
        if (null == currentMessage) return false;
        // A lifeTime at or below zero counts as finished, so the next tick dequeues.
        if (0f >= currentMessage.lifeTime) return false;

        return true;
    }

    void DequeueMessage() {
        // Clearing currentMessage when the queue is empty makes StartDisplayMessage hide the
        // normal set.
        if (0 >= pmsMessageQueue.Count) {
            currentMessage = null;
            return;
        }

        currentMessage = pmsMessageQueue.Dequeue();
        currentMessage.lifeTime = normalNoticeLifeTimeSeconds;
    }

    void StartDisplayMessage() {
        if (null != currentMessage) {
            normalNoticeSet.SetActive(true);
            if (currentMessage.isSingleLabel) {
                normalNoticeSingleLineSet.SetActive(true);
                normalNoticeDoubleLineSet.SetActive(false);
                normalNoticeSingleLabel.text = currentMessage.contentsText;
            }
            else {
                normalNoticeSingleLineSet.SetActive(false);
                normalNoticeDoubleLineSet.SetActive(true);
                normalNoticeUpLabel.text = currentMessage.contentsText;
                normalNoticeDownLabel.text = currentMessage.addedText;
            }
        }
        else {
            normalNoticeSet.SetActive(false);
        }
    }

    void ProceedMessage() {
        // 디스플레이 중이라면 현재 메세지의 수명 감소
        if (null == currentMessage) return;
        if (0f < currentMessage.lifeTime) currentMessage.lifeTime--;
    }

    /// <summary>
    /// Dropping the current message lets the next tick dequeue the following one, so closing skips
    /// ahead rather than stopping the queue.
    /// </summary>
    void OnCloseNotice() {
        if (null != currentMessage) currentMessage = null;
        normalNoticeSet.SetActive(false);
    }

    /// <summary>
    /// Confirming an inspection notice disconnects again and then quits the application through
    /// CommonTools.
    /// </summary>
    void OnClickInspectionConfirm() {
        // KLPClient의 소켓 연결을 종료합니다
        KLPMessageMonoSingleton<Sequence>.Instance.ForceDisconnect();
        CommonTools.ApplicationQuit();
    }
}
