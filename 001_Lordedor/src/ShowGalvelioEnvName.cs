/*
 * Holds a serialized UILabel reference and defines no behavior.
 */
using UnityEngine;

public class ShowGalvelioEnvName : MonoBehaviour 
{
    [SerializeField]
    private UILabel currentGalvelioEnvirementName;
}
