// Part of the stand-in game server (stands in for the real gateway and its backends on 127.0.0.1).
namespace Server
{
    /// <summary>
    /// A part of the stand-in server kept in its own files (web contents, HTTP, room, table...).
    /// Every non-abstract class of this assembly that implements it, with a public parameterless
    /// constructor, is made anew for each GameServer.Start: Start is called after the gateway
    /// listens (register contents paths, room and lobby handlers, commands here), Stop when the
    /// server stops.
    /// </summary>
    public interface IServerModule
    {
        void Start(GameServer server);
        void Stop();
    }
}
