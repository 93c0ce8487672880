using System;
using System.Collections.Generic;

namespace KLP
{

/// <summary>
/// The client the application holds (KLPClient.CreateClient).
/// </summary>
public interface IKLPClient
{
    /// <summary>
    /// Read on each connect attempt and turned into milliseconds; zero or less waits without limit.
    /// </summary>
    float ConfigConnectionTimeOutSeconds { get; set; }
    int ConfigReceiveQueueSize { get; set; }
    Logger Logger { get; }
    SocketConditionManager SocketConditionManager { get; }

    bool Connect(string ip, int port);
    bool Connect(string[] ipList, int port);
    bool Connect(string url);
    bool Connect(string[] urls);
    void Close(bool graceful);

    bool Send(IRequest request);
    IKLPEvent PopEvent();
    int GetNextSequence();

    void Pause(double pingAliveSeconds);
    void Pause(double pingAliveSeconds, KLPEventCallback callback);
    void Resume();

    bool SetOptions(Dictionary<KLPLibraryOptionKeys, double> options);
    void SetLogger(string logLevel);
    bool RegisterLogger(Logger logger);
    bool UnRegisterLogger(Logger logger);
}

}
