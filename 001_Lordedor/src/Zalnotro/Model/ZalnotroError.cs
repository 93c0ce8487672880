namespace Zalnotro.Model
{
    /// <summary>
    /// An error reported by the ad SDK: its numeric code and its message.
    /// </summary>
    public class ZalnotroError
    {
        public ZalnotroError(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; private set; }
        public string Message { get; private set; }

        /// <summary>
        /// Code is quoted like the message, so code 3 prints as Code="3".
        /// </summary>
        public override string ToString()
        {
            return "ZalnotroError{" +
                "Code=\"" + Code + "\", " +
                "Message=\"" + Message + "\"" +
            "}";
        }
    }
}
