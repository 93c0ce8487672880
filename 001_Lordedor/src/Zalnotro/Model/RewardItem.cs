/*
 * Immutable event data for a reward: a unit id, a type string and a 64-bit amount, each set once
 * in the constructor. ToString quotes every field, so an amount of 5 prints as Amount="5".
 */
namespace Zalnotro.Model
{
    public class RewardItem : System.EventArgs
    {
        public RewardItem(string unitId, string type, long amount)
        {
            UnitId = unitId;
            Type = type;
            Amount = amount;
        }

        public string UnitId { get; private set; }
        public string Type { get; private set; }
        public long Amount { get; private set; }

        public override string ToString()
        {
            return "RewardItem{" +
                "UnitId=\"" + UnitId + "\", " +
                "Type=\"" + Type + "\", " +
                "Amount=\"" + Amount + "\"" +
            "}";
        }
    }
}
