using System.Collections.Generic;
using KLP;

/// <summary>
/// 시작 과정의 단계 보고. 웹 호스트에서 실행될 때 각 단계(상태, 단계 이름, 진행률, 오류 코드, 메시지)를
/// 호스트 페이지에 알리고, 보고한 내용은 순서대로 기억해 둔다.
/// </summary>
public class EventLog : KLPMessageMonoSingleton<EventLog>
{
	public enum EventStatus
	{
		WebStartUpSuccess,
	}

	public class Report
	{
		public EventStatus status;
		public string step;
		public int progress;
		public int errorCode;
		public string message;
	}

	private List<Report> reports = new List<Report>();

	/// <summary>
	/// progress 는 시작 과정의 진행률(0~100). 호스트 페이지에는 "EVENT_LOG" 로 보낸다.
	/// </summary>
	public void ReportToWeb(EventStatus status, string step, int progress, int errorCode, string message)
	{
		Report report = new Report();
		report.status = status;
		report.step = step ?? string.Empty;
		report.progress = progress;
		report.errorCode = errorCode;
		report.message = message ?? string.Empty;
		reports.Add(report);

		KLPMessageMonoSingleton<SequenceWeb>.Instance.WebCall("EVENT_LOG", status.ToString(), report.step, progress, errorCode, report.message);
	}
}
