/*
 * Inspector-set tag naming which baccarat zone an object represents.
 */
using UnityEngine;
using Lordedor.Protocol.Baccarat;

public class BaccaratBettingZone : MonoBehaviour
{
    [SerializeField]
    private BCR_ZONE zone;
    public BCR_ZONE GetBettingZone()
    {
        return zone;
    }
}
