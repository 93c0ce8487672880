using DrareVo.Common;

/// <summary>
/// The event bus of the Baccarat table. BaccaratMain raises each table event by name (e.g.
/// "OnEnterBetting0", "OnRcvResultNtf") with its data, and the table's parts add handlers for
/// the names they care about. It belongs to the table and goes with it: BaccaratMain destroys it,
/// and every handler with it, when the table is destroyed.
/// </summary>
public class BaccaratCallback : NmSingletonMono<BaccaratCallback>, INmCallback
{
    private NmCallback callback = new NmCallback();

    public NmCallback Callback
    {
        get { return callback; }
    }

    protected override void OnDestroy()
    {
        callback.RemoveAllCallback();

        base.OnDestroy();
    }
}
