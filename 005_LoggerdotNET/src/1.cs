/*
 * Runs a background thread that takes log entries off a shared queue one at a time and appends
 * each to the file at LogPath. The static constructor builds the queue, sets the default path and
 * starts the thread before LogWriter is first used. Before each entry the loop checks the file's
 * size and deletes the file once it passes 8 MiB.
 */
using System;
using System.IO;
using System.Threading;
using LoggerdotNET;

internal sealed class LogEntry
{
  public string Text;

  public LogEntry(string text)
  {
    Text = text;
  }
}

internal sealed class LogWriter
{
  public static BlockingQueue<LogEntry> Messages;

  public static string LogPath;

  private static Thread writerThread;

  private static FileInfo logFile;

  static LogWriter()
  {
    // The 600 only sets the starting capacity of the inner Queue, so the queue can hold more
    // entries than that.
    Messages = new BlockingQueue<LogEntry>(600);
    LogPath = StringResolver.Lookup(-670163268);
    writerThread = new Thread(WriteLoop);
    writerThread.IsBackground = true;
    writerThread.Start();
  }

  public static void WriteLoop()
  {
    while (true)
    {
      if (File.Exists(LogPath))
      {
        logFile = new FileInfo(LogPath);
      }

      // 8388608 is 8 × 1024 × 1024 bytes. The check runs before the next dequeue, so it only sees
      // entries written on earlier passes.
      if (logFile != null && logFile.Length > 8388608L)
      {
        // A file that another process holds open stays until a later pass can delete it.
        try
        {
          File.Delete(LogPath);
        }
        catch (Exception)
        {
        }
      }

      // This blocks until some caller enqueues an entry.
      LogEntry entry = Messages.Dequeue();
      Logger.LogToFile(LogPath, entry.Text);
    }
  }
}
