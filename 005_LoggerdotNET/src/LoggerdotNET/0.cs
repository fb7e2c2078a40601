/*
 * BlockingQueue pairs a lock-guarded Queue with a semaphore that counts the queued items, so
 * Dequeue waits until an Enqueue has added something. Logger is the static front end. LogMessage
 * and LogException put entries on LogWriter.Messages, and the writer thread takes them off and
 * passes each to LogToFile. SetFileStoreLogPath replaces the path that the writer reads on its
 * next pass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using LoggerdotNET;

namespace LoggerdotNET
{
    public class BlockingQueue<T>
    {
        private readonly Queue<T> q;
        /// <summary>
        /// The count starts at 0 and rises by one for each item enqueued, so it matches the number
        /// of items that can still be dequeued.
        /// </summary>
        private readonly Semaphore sem = new Semaphore(0, int.MaxValue);

        public BlockingQueue(int count)
        {
            q = new Queue<T>(count);
        }

        public int Count
        {
            get { return q.Count(); }
        }

        public void Enqueue(T item)
        {
            lock (q)
            {
                q.Enqueue(item);
            }

            // Release comes after the item is in the queue, so a consumer woken by it always finds
            // an item to dequeue.
            sem.Release();
        }

        public T Dequeue()
        {
            sem.WaitOne();
            
            lock (q)
            {
                return q.Dequeue();
            }
        }
    }
    public class Logger
    {
        public static void SetFileStoreLogPath(string logPath)
        {
            LogWriter.LogPath = logPath;
        }

        public static void LogMessage(string message)
        {
            LogWriter.Messages.Enqueue(new LogEntry(message));
        }

        public static void LogException(Exception exp)
        {
            // These are two separate entries, so entries from other threads can be written between
            // the message and the stack trace.
            LogWriter.Messages.Enqueue(new LogEntry(exp.Message));
            LogWriter.Messages.Enqueue(new LogEntry(exp.StackTrace));
        }

        public static void LogToFile(string path, string message)
        {
            try
            {
                // OpenOrCreate keeps the existing contents, and the seek to the end below makes
                // each write an append.
                FileStream fs = new FileStream(@path, FileMode.OpenOrCreate, FileAccess.Write);
                using (StreamWriter write = new StreamWriter(fs))
                {
                    write.BaseStream.Seek(0, SeekOrigin.End);
                    // Each line starts with DateTime.Now in the current culture's format, then a
                    // separator from StringResolver.Lookup.
                    write.WriteLine(DateTime.Now + StringResolver.Lookup(-670163276) + message);

                    write.Flush();
                    write.Close();
                    fs.Close();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
