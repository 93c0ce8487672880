/*
 * Empty MonoBehaviour component with only a default constructor and no behavior.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
	public FPS()
	{
	}
}
