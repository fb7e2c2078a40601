using System;

namespace SQLiteUtility.Tables
{
    /// <summary>
    /// The tables of the agent's database: the mailbox and the jobs that wait for the service.
    /// </summary>
    public class Schema
    {
        public const String Mails = "CREATE TABLE IF NOT EXISTS mails (id INTEGER PRIMARY KEY AUTOINCREMENT, subject TEXT, message TEXT, time TEXT, unread INTEGER)";

        public const String Jobs = "CREATE TABLE IF NOT EXISTS Jobs (id INTEGER PRIMARY KEY AUTOINCREMENT, jobName TEXT, jobType TEXT, jobXml TEXT, jobStatus TEXT, jobID TEXT, jobMdm TEXT)";

        public static readonly String[] All = { Mails, Jobs };
    }
}
