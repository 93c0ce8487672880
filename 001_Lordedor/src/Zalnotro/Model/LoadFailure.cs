/*
 * Event data holding the error of a failed load; ToString prints it as LoadFailure{Error="..."}.
 */
namespace Zalnotro.Model
{
    public class LoadFailure : System.EventArgs
    {
        public LoadFailure(ZalnotroError error)
        {
            Error = error;
        }

        public ZalnotroError Error { get; private set; }

        public override string ToString()
        {
            return "LoadFailure{" +
                "Error=\"" + Error + "\"" +
            "}";
        }
    }
}
