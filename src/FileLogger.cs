/*
 * Appends one dated line per call to the file chosen by SetLogTarget. A static lock, shared by
 * every instance, serialises writes, and any failure to write is swallowed.
 */
using System;
using System.IO;

public enum LogSeverity
{
    LogSeverityError,
    LogSeverityInfo
}

// Appends dated lines to a log file (a relative path is taken beside the exe).
public class FileLogger
{
    private static readonly object writeLock = new object();
    private string logTarget;

    public void SetLogTarget(string path)
    {
        logTarget = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
    }

    public void Log(string message, LogSeverity severity)
    {
        string level = severity == LogSeverity.LogSeverityError ? "ERROR" : "INFO";
        string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + message + Environment.NewLine;
        try
        {
            lock (writeLock)
            {
                // Before SetLogTarget is called the target is null, so this throws and the line is
                // silently dropped.
                File.AppendAllText(logTarget, line);
            }
        }
        catch (Exception)
        {
        }
    }
}
