using System.Collections;
using UnityEngine;
using DataPool;
using KLP;

/// <summary>
/// intro 씬의 스크립트. 브랜드 화면(BI)을 잠시 보여준 뒤 config.json 을 받아 로그인 과정
/// (점검 배너 → 권한 → 약관 → 앱 버전 → SelleDor 로그인 → 서버 접속)을 시작한다.
///
/// 로그아웃 뒤(logoutDone) 또는 다른 곳에서 BI 를 건너뛰고 로그인을 기다리라고 한 경우
/// (ClientInfo.pass_IntroBI_and_WaitLogin)에는 BI 없이 config.json 만 받고, 로그인 버튼(OnClickLogin)을
/// 누를 때 로그인 과정을 시작한다.
/// </summary>
public class Intro : MonoBehaviour
{
	/// <summary>
	/// 프로필에서 로그아웃했을 때 켠다. 다음 intro 는 자동 로그인하지 않고 로그인 버튼을 기다린다.
	/// </summary>
	public static bool logoutDone = false;

	[SerializeField]
	private GameObject brandImage;

	[SerializeField]
	private GameObject loginButton;

	[SerializeField]
	private float brandTime = 2.0f;

	private bool waitLogin = false;

	void Awake()
	{
		CommonTools.SetActive(loginButton, false);
	}

	void Start()
	{
		// Sequence 는 Awake 에서 로그인 성공(onSelleDorLoginSucceeded)에 서버 접속을 걸어 두므로 로그인 전에
		// 있어야 한다.
		Sequence sequence = KLPMessageMonoSingleton<Sequence>.Instance;

		// 로그인 과정의 InitSelleDor 가 씬에서 SelleDorUtils 를 찾는다. 씬에 없으면 이 오브젝트에 단다.
		if (FindObjectOfType(typeof(SelleDorUtils)) == null)
			gameObject.AddComponent<SelleDorUtils>();

		// 로그아웃 뒤(프로필의 logoutDone, 설정 등의 수동 로그아웃 PPLogOut)에는 로그인을 기다린다.
		// MembershipManager 는 이 값이 켜져 있으면 config.json 을 받은 뒤 로그인 과정을 시작하지 않는다.
		if (logoutDone || sequence.State == Sequence.ClientState.PPLogOut)
			ClientInfo.Instance.pass_IntroBI_and_WaitLogin = true;
		waitLogin = ClientInfo.Instance.pass_IntroBI_and_WaitLogin;

		KLPMessageMonoSingleton<MembershipManager>.Instance.onGetConfigJson += OnGetConfigJson;

		if (waitLogin)
		{
			CommonTools.SetActive(brandImage, false);
			KLPMessageMonoSingleton<MembershipManager>.Instance.DownloadAppConfigJson(true);
		}
		else
		{
			StartCoroutine(ShowBrand(sequence));
		}
	}

	void OnDestroy()
	{
		if (KLPMessageMonoSingleton<MembershipManager>.IsActive)
			KLPMessageMonoSingleton<MembershipManager>.Instance.onGetConfigJson -= OnGetConfigJson;

		if (KLPMessageMonoSingleton<Sequence>.IsActive)
			KLPMessageMonoSingleton<Sequence>.Instance.RunIntro = false;
	}

	/// <summary>
	/// BI 를 보여주는 동안(RunIntro)에는 뒤로 가기와 로딩 표시가 무시된다.
	/// </summary>
	IEnumerator ShowBrand(Sequence sequence)
	{
		sequence.RunIntro = true;
		CommonTools.SetActive(brandImage, true);

		yield return new WaitForSeconds(brandTime);

		CommonTools.SetActive(brandImage, false);
		sequence.RunIntro = false;

		KLPMessageMonoSingleton<MembershipManager>.Instance.DownloadAppConfigJson(true);
	}

	void OnGetConfigJson()
	{
		if (!waitLogin)
			return;

		PopupTools.ShowLoading(false);
		CommonTools.SetActive(loginButton, true);
	}

	/// <summary>
	/// 로그인 버튼. 기다리던 로그인 과정을 시작한다.
	/// </summary>
	void OnClickLogin()
	{
		if (!waitLogin)
			return;

		waitLogin = false;
		logoutDone = false;
		ClientInfo.Instance.pass_IntroBI_and_WaitLogin = false;
		CommonTools.SetActive(loginButton, false);

		KLPMessageMonoSingleton<MembershipManager>.Instance.CheckMaintenance();
	}
}
