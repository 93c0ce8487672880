namespace KLPCommon
{
    /// <summary>
    /// The gateway's keep-alive, the same numbers on both sides: the gateway sends a Ping every
    /// PingIntervalSeconds and the client answers with a Pong; either side closes a connection that
    /// has been silent for TimeOutSeconds (while paused, for the pause time instead).
    /// </summary>
    public static class KeepAlive
    {
        public const double PingIntervalSeconds = 10;
        public const double TimeOutSeconds = 35;
    }
}
