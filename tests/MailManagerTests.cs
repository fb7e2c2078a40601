using System;
using System.Collections.Generic;
using ElneRio.WelrevanMail;
using SQLiteUtility;
using Utility;
using Xunit;

namespace Welrevan.Tests
{
    [Collection("BASE_PATH")]
    public class MailManagerTests
    {
        private static void AddMail(string subject)
        {
            DBUtility.ExecuteQueryForUpdate("INSERT INTO mails (subject, message, time, unread) VALUES (@s, 'body', '10:00', 1)", new[] { "@s" }, new[] { subject });
        }

        private static List<string> Mails()
        {
            return (List<string>)DBUtility.ExecuteQuery("SELECT id, subject, unread FROM mails ORDER BY id", null, null, reader =>
            {
                var rows = new List<string>();
                while (reader.Read())
                {
                    rows.Add(string.Format("{0}:{1}:{2}", reader.GetValue(0), reader.GetValue(1), reader.GetValue(2)));
                }
                reader.Close();
                return rows;
            });
        }

        [Fact]
        public void ReadFlagIsStoredAndMessagesAreClearedBySelectionOrAll()
        {
            using (var folder = new TempFolder())
            {
                ApplicationConstants.BASE_PATH = folder.Path;
                DBUtility.CreateDB();
                AddMail("one");
                AddMail("two");
                AddMail("three");

                MailManager.UpdateReadMessage(2, 0);
                Assert.Equal(new[] { "1:one:1", "2:two:0", "3:three:1" }, Mails());

                MailManager.ClearMessages(new List<MessageFormat> { new MessageFormat(1, "body", "one", "10:00", 1), new MessageFormat(3, "body", "three", "10:00", 1) });
                Assert.Equal(new[] { "2:two:0" }, Mails());

                AddMail("four");
                MailManager.ClearMessages();
                Assert.Empty(Mails());
            }
        }
    }
}
