using System;

namespace KLP
{

/// <summary>
/// Opens and closes the client's connection for one url scheme. Connects run in the background
/// and end in a Connected or ErrorConnect event.
/// </summary>
public interface IConnectionManager
{
    string CurrentScheme();

    /// <summary>
    /// Starts connecting. False when it could not be started.
    /// </summary>
    bool TryConnect(string url);

    /// <summary>
    /// Tries the urls in order; the first that connects is kept.
    /// </summary>
    bool TryConnect(string[] urls);

    /// <summary>
    /// Moves the connection to another address (the gateway's redirect) and logs in again there
    /// with the stored login; no Connected event is pushed for it.
    /// </summary>
    bool TryReconnect(string url);

    void TryClose(bool graceful);
}

}
