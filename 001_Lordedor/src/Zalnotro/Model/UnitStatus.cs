/*
 * Immutable pair of live and active flags for a unit; ToString quotes the booleans, so true prints
 * as Live="True".
 */
namespace Zalnotro.Model
{
    public class UnitStatus
    {
        public UnitStatus(bool live, bool active)
        {
            Live = live;
            Active = active;
        }

        public bool Live { get; private set; }
        public bool Active { get; private set; }

        public override string ToString()
        {
            return "UnitStatus{" +
                "Live=\"" + Live + "\", " +
                "Active=\"" + Active + "\"" +
            "}";
        }
    }
}
