using System;
using System.IO;
using DrareVo.Common;
using Lordedor.Protocol;
using Lordedor.Protocol.Room;

namespace DataPool
{
	/// <summary>
	/// 로그인한 내 계정 정보. 계정(USN, GSN, 아이디, 닉네임, 토큰), 머니(보유, 금고, 한도, 초과), VIP 와
	/// 회원 등급을 들고 있다. 닉네임, 프로필 이미지, 포커칩, 금고 남은 시간은 값을 넣을 때마다 이벤트로 알린다.
	/// </summary>
	public class MyInfo : NmSingleton<MyInfo>
	{
		#region Account
		public int USN;
		public long GSN;
		/// <summary>
		/// 로그인 아이디(이메일).
		/// </summary>
		public string UID = string.Empty;
		/// <summary>
		/// 회원 종류 문자("P", "S" 등). MembershipUtil.GetMembershipType 의 값.
		/// </summary>
		public string UserType = string.Empty;
		public string AuthKey = string.Empty;
		public string PpAccessToken = string.Empty;
		public string FacebookID = string.Empty;
		public bool isCertified;
		/// <summary>
		/// 신규 가입자(New Registered User).
		/// </summary>
		public bool isNRU;

		public Action<string> onName;
		public Action<string> onProfileImage;

		private string nickName = string.Empty;
		public string NickName
		{
			get { return nickName; }
			set
			{
				nickName = value;
				if (onName != null)
					onName(value);
			}
		}

		private string profileImage = string.Empty;
		public string ProfileImage
		{
			get { return profileImage; }
			set
			{
				profileImage = value;
				if (onProfileImage != null)
					onProfileImage(value);
			}
		}
		#endregion

		#region Money
		public Action<long> onPokerMoney;

		private long pokerMoney;
		/// <summary>
		/// 보유 포커칩. 넣을 때마다 onPokerMoney 로 알린다.
		/// </summary>
		public long PokerMoney
		{
			get { return pokerMoney; }
			set
			{
				pokerMoney = value;
				if (onPokerMoney != null)
					onPokerMoney(value);
			}
		}

		/// <summary>
		/// 고스톱 머니(MSN 1).
		/// </summary>
		public long GostopMoney;
		/// <summary>
		/// 게임 입장 직전의 포커칩. 마이그레이션 아이템을 포함한 값을 따로 보관한다.
		/// </summary>
		public long OrgPokerMoney;
		/// <summary>
		/// 금고에 든 포커칩.
		/// </summary>
		public long safeMoney;
		/// <summary>
		/// 보유 포커칩 한도(own_pokerchip_limit).
		/// </summary>
		public long limitMoney;
		/// <summary>
		/// 한도를 넘어 따로 보관된 포커칩(ext_pokerchip).
		/// </summary>
		public long exceedMoney;

		/// <summary>
		/// 보유 포커칩과 금고 포커칩의 합.
		/// </summary>
		public long PokerMoneyWithSafe
		{
			get { return PokerMoney + safeMoney; }
		}

		/// <summary>
		/// addMoney 를 더 받으면 보유 한도를 넘는지. 예: 한도 1,000, 보유 800 에 300 을 받으면 true.
		/// </summary>
		public bool IsOverLimitMoney(long addMoney)
		{
			return PokerMoney + addMoney > limitMoney;
		}
		#endregion

		#region Safe box / Class
		/// <summary>
		/// 회원 등급(user_class). 0 은 일반, 그 위는 금고를 쓸 수 있는 유료 등급.
		/// </summary>
		public int classInfo;
		/// <summary>
		/// 금고 만료 일시(safebox_end_date, yyyyMMddHHmmss 숫자).
		/// </summary>
		public long safeBoxExpireDate;

		public Action<long> onChangeSafeBoxRemainTime;

		private long safeBoxRemainTime_;
		/// <summary>
		/// 금고 남은 시간(분). 넣을 때마다 onChangeSafeBoxRemainTime 으로 알린다.
		/// </summary>
		public long safeBoxRemainTime
		{
			get { return safeBoxRemainTime_; }
			set
			{
				safeBoxRemainTime_ = value;
				if (onChangeSafeBoxRemainTime != null)
					onChangeSafeBoxRemainTime(value);
			}
		}
		#endregion

		#region VIP / Bonus / Purchase
		/// <summary>
		/// ContentsInfo 가 서버 값을 이 객체에 채워 넣으므로 항상 있어야 한다.
		/// </summary>
		public UserVIPInfo UserVIPInfo = new UserVIPInfo();

		/// <summary>
		/// 타임 보너스를 지금 받을 수 있는지(cooltime_bonus.can_bonus).
		/// </summary>
		public bool canTimeBonus;
		/// <summary>
		/// 오늘 받은 타임 보너스 횟수(cooltime_bonus.bonus_cnt).
		/// </summary>
		public int CoolTimeCount;
		/// <summary>
		/// /bonus_daily_report 의 오류 코드. 0 이면 오류 없음.
		/// </summary>
		public int GiveBonusInfoResult;
		/// <summary>
		/// 끝나지 않은 결제를 다시 처리하는 중인지.
		/// </summary>
		public bool isRetryUnfinishedPurchase;
		#endregion

		/// <summary>
		/// 방 입장(JoinRoom, RandomJoinRoom) 때 보내는 내 정보. 룸 서버가 자리의 GameUserInfo 를 만드는 데 쓰도록
		/// 계정, 머니, 한도, VIP 를 GameUserInfo 에 담아 Thrift binary 로 직렬화한다.
		/// </summary>
		public byte[] SerializeUserBaseInfoEx()
		{
			GameUserInfo info = new GameUserInfo();
			info.USN = USN;
			info.Gsn = GSN;
			info.UID = UID ?? string.Empty;
			info.NickName = NickName ?? string.Empty;
			info.UserType = UserType ?? string.Empty;
			info.ProfileImage = ProfileImage ?? string.Empty;
			info.Platform = ClientInfo.Instance.Platform ?? string.Empty;
			info.DeviceInfo = ClientInfo.Instance.DeviceInfo ?? string.Empty;
			info.Money = PokerMoney;
			info.SafeMoney = safeMoney;
			info.MaxSubMoney = limitMoney;
			info.ExtMoney = exceedMoney;
			if (UserVIPInfo != null)
				info.VipInfo = UserVIPInfo;

			using (MemoryStream stream = new MemoryStream())
			{
				info.Store(stream);
				return stream.ToArray();
			}
		}
	}
}
