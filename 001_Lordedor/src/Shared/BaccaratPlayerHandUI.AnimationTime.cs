using UnityEngine;

/// <summary>
/// BaccaratPlayerHandUI 의 연출 시간.
/// </summary>
public partial class BaccaratPlayerHandUI
{
	/// <summary>
	/// 슈에서 카드가 날아오는 애니메이션의 길이(초). movingCardFromShoe 의 기본 클립, 없으면 인스펙터의
	/// aniClip, 그것도 없으면 ani 의 기본 클립. 아무것도 없으면 0.
	/// </summary>
	public float GetAnimationTime()
	{
		if (movingCardFromShoe != null)
		{
			Animation shoeAni = movingCardFromShoe.GetComponent<Animation>();
			if (shoeAni != null && shoeAni.clip != null)
				return shoeAni.clip.length;
		}

		if (aniClip != null)
			return aniClip.length;

		if (ani != null && ani.clip != null)
			return ani.clip.length;

		return 0f;
	}
}
