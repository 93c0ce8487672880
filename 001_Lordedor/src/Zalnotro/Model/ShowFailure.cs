/*
 * Immutable event data pairing the unit id of a failed show with its error; ToString quotes both,
 * writing the error through its own string conversion.
 */
namespace Zalnotro.Model
{
    public class ShowFailure : System.EventArgs
    {
        public ShowFailure(string unitId, ZalnotroError error)
        {
            UnitId = unitId;
            Error = error;
        }

        public string UnitId { get; private set; }
        public ZalnotroError Error { get; private set; }

        public override string ToString()
        {
            return "ShowFailure{" +
                "UnitId=\"" + UnitId + "\", " +
                "Error=\"" + Error + "\"" +
            "}";
        }
    }
}
