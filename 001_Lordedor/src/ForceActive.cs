/// <summary>
/// 실행시에 특정 오브젝트를 강제로 끄거나 킨다. 버전별로 객체가 다를 경우의 핸들링 방법
/// </summary>

public class ForceActive : UnityEngine.MonoBehaviour
{
		[UnityEngine.SerializeField]
		private bool						useForce = false;
		[UnityEngine.SerializeField]
		private bool						value = false;
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject[]	forceEnableObjects = null;

		void Awake()
		{
				this.SettinForce();
		}

		public void SettinForce()
		{
				// Nothing changes unless useForce is set in the inspector; then every non-null
				// entry in forceEnableObjects is switched to value.
				if (this.useForce == true)
				{
						if (this.forceEnableObjects != null)
						{
								// The array is copied into a temporary list and iterated, and null
								// entries are skipped instead of stopping the loop.
								System.Collections.Generic.List<UnityEngine.GameObject> list = new System.Collections.Generic.List<UnityEngine.GameObject>();
								list.AddRange(this.forceEnableObjects);
								for (int i = 0; i < list.Count; ++i)
								{
										if (list[i] != null)							CommonTools.SetActive(list[i], this.value);
								}
								list.Clear();
								list = null;
						}
				}
		}
}
