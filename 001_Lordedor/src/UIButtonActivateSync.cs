/*
 * Ties sets of GameObjects to the enabled state of this object's Collider. Enabling shows syncList
 * and hides inverseList; disabling does the opposite.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Activate Sync")]
public class UIButtonActivateSync : MonoBehaviour
{
    public GameObject[] syncList;
    public GameObject[] inverseList;

    // 버튼 enable
    public bool isEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return c && c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if(null == c )
                return;

            // Objects are toggled only when the collider state actually changes, so setting the
            // same value twice does nothing. With no collider, the getter reads false and the
            // setter is ignored.
            if (c.enabled != value)
            {
                c.enabled = value;
                ActivateSync( value );
            }
        }
    }

    // value값에 따른 sync객체 활성화/비활성화 시킴
    void ActivateSync( bool enable )
    {
        // Every entry of both arrays must be assigned, since each one is dereferenced.
        for (int i = 0; i < syncList.Length; i++)
            syncList[i].SetActive(enable);

        for (int i = 0; i < inverseList.Length; i++)
            inverseList[i].SetActive(!enable);
    }
}
