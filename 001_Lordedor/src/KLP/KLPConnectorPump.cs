using UnityEngine;
using DrareVo.Common;

namespace KLP
{
	/// <summary>
	/// Runs KLPConnector on the main thread: its Update every frame, and the connection closed when
	/// the application quits.
	/// </summary>
	public class KLPConnectorPump : MonoBehaviour
	{
		void Update()
		{
			NmSingleton<KLPConnector>.Instance.Update();
		}

		void OnApplicationQuit()
		{
			if (NmSingleton<KLPConnector>.IsActive)
			{
				NmSingleton<KLPConnector>.Instance.Close();
			}
		}
	}
}
