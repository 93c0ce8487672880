using System;
using System.Collections.Generic;

namespace KLP
{

/// <summary>
/// Ordered from quietest to loudest: a message is written when its level is at or below the
/// logger's level. Print writes everything.
/// </summary>
public enum LogLevel
{
    Off = 0,
    Error = 1,
    Warning = 2,
    Info = 3,
    Debug = 4,
    Trace = 5,
    Print = 6,
}

public static class LoggerUtil
{
    /// <summary>
    /// Reads a level by name, ignoring case ("PRINT", "debug"). An unknown or empty name gives
    /// Error, the library's default.
    /// </summary>
    public static LogLevel ParseLogLevel(string logLevel)
    {
        LogLevel level;
        if (!string.IsNullOrEmpty(logLevel) && Enum.TryParse(logLevel.Trim(), true, out level) && Enum.IsDefined(typeof(LogLevel), level))
        {
            return level;
        }
        return LogLevel.Error;
    }
}

/// <summary>
/// Filters by LogLevel and hands what passes to Write.
/// </summary>
public abstract class Logger
{
    private LogLevel logLevel = LogLevel.Error;

    public LogLevel LogLevel
    {
        get { return logLevel; }
        set { logLevel = value; }
    }

    public bool IsEnabled(LogLevel level)
    {
        return level != LogLevel.Off && level <= logLevel;
    }

    public void Log(LogLevel level, string message)
    {
        if (IsEnabled(level))
        {
            Write(level, message);
        }
    }

    public void Error(string message)   { Log(LogLevel.Error, message); }
    public void Warning(string message) { Log(LogLevel.Warning, message); }
    public void Info(string message)    { Log(LogLevel.Info, message); }
    public void Debug(string message)   { Log(LogLevel.Debug, message); }
    public void Trace(string message)   { Log(LogLevel.Trace, message); }

    protected internal abstract void Write(LogLevel level, string message);
}

/// <summary>
/// Writes to standard error, one line a message.
/// </summary>
public class ConsoleLogger : Logger
{
    protected internal override void Write(LogLevel level, string message)
    {
        Console.Error.WriteLine("[KLP][" + level.ToString() + "] " + message);
    }
}

/// <summary>
/// Filters once with its own level, then passes each message to every logger added.
/// </summary>
public class CompositeLogger : Logger
{
    private readonly List<Logger> loggers = new List<Logger>();
    private readonly object loggersLock = new object();

    public void AddLogger(Logger logger)
    {
        lock (loggersLock)
        {
            if (logger != null && !loggers.Contains(logger))
            {
                loggers.Add(logger);
            }
        }
    }

    public void RemoveLogger(Logger logger)
    {
        lock (loggersLock)
        {
            loggers.Remove(logger);
        }
    }

    protected internal override void Write(LogLevel level, string message)
    {
        Logger[] targets;
        lock (loggersLock)
        {
            targets = loggers.ToArray();
        }

        foreach (Logger logger in targets)
        {
            logger.Write(level, message);
        }
    }
}

}
