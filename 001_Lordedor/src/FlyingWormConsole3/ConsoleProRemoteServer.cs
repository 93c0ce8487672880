using UnityEngine;

#if UNITY_STANDALONE || UNITY_PRO_LICENSE || UNITY_PRO || UNITY_EDITOR


namespace FlyingWormConsole3{
	public class ConsoleProRemoteServer : MonoBehaviour
	{
		public int port=51000;

		public bool useNATPunch=false; 

		public ConsoleProRemoteServer()
		{			
		}
 

		public void Awake () 
		{	
		} 
}
	
}
#endif
