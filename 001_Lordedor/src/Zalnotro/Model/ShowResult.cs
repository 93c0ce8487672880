/*
 * Immutable event data naming the unit whose show finished; ToString prints it as
 * ShowResult{UnitId="..."}.
 */
namespace Zalnotro.Model
{
    public class ShowResult : System.EventArgs
    {
        public ShowResult(string unitId)
        {
            UnitId = unitId;
        }

        public string UnitId { get; private set; }

        public override string ToString()
        {
            return "ShowResult{" +
                "UnitId=\"" + UnitId + "\"" +
            "}";
        }
    }
}
