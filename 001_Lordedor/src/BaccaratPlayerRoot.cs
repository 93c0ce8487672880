using UnityEngine;

/// <summary>
/// 바카라 플레이어들을 관리
/// 역할은 GamePlayerRoot와 비슷하지만 GamePlayerRoot를 상속받지는 않았음
/// </summary>
public class BaccaratPlayerRoot : MonoBehaviour {

    [SerializeField]
    private BaccaratPlayer[] player;
   
    void Awake() {
        if (player != null) {
            for( int i = 0; i < player.Length; i++ ) {
                // Seat numbers come from the order of the array, so reordering it renumbers the
                // seats.
                player[i].constSeatIDX   = i;
            }
        }
    }

    void Start() {
    }

    /// <summary>
    /// 플레이어 구하기
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public GamePlayer GetPlayer(int index) {
        // There is no bounds check. index must be from 0 to player.Length - 1.
        return player[index];
    }
}
