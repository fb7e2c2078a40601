using System;
using System.Collections.Generic;
using System.IO;
using LoggerdotNET;
using SQLiteUtility;
using Utility;
using Xunit;

namespace Welrevan.Tests
{
    [Collection("BASE_PATH")]
    public class DBUtilityTests
    {
        [Fact]
        public void CreateDBMakesTheSchemaThatUpdatesAndQueriesUse()
        {
            using (var folder = new TempFolder())
            {
                ApplicationConstants.BASE_PATH = folder.Path;
                string log = Path.Combine(folder.Path, "db.log");
                Logger.SetFileStoreLogPath(log);
                DBUtility.CreateDB();

                Assert.True(DBUtility.ExecuteQueryForUpdate("INSERT INTO mails (subject, message, time, unread) VALUES (@s, @m, @t, 1)",
                    new[] { "@s", "@m", "@t" }, new[] { "Hello", "Body", "10:00" }));
                Assert.True(DBUtility.ExecuteQueryForUpdate("UPDATE mails SET unread = 0 WHERE subject = @s", new[] { "@s" }, new[] { "Hello" }));
                Assert.False(DBUtility.ExecuteQueryForUpdate("UPDATE nothing SET unread = 0"));
                Assert.Contains("SQL logic error", LoggerTests.WaitForLog(log, "SQL logic error"));

                var rows = (List<string>)DBUtility.ExecuteQuery("SELECT subject, unread FROM mails", null, null, reader =>
                {
                    var result = new List<string>();
                    while (reader.Read())
                    {
                        result.Add(reader.GetValue(0) + ":" + reader.GetValue(1));
                    }
                    reader.Close();
                    return result;
                });
                Assert.Equal(new[] { "Hello:0" }, rows);
            }
        }
    }
}
