using UnityEngine;

/// <summary>
/// GamePlayerHand을 바카라 용도에 맞게 특수화한 클래스
/// </summary>

public class BaccaratPlayerHand : GamePlayerHand {
    
    public BaccaratPlayerHand() {
    }

	void Start()
    {
    }

    /// <summary>
    /// Empty override, so the base per-frame work does not run for this hand.
    /// </summary>
    protected override void Update() {
    }
}
