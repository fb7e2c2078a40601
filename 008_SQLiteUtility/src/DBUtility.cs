using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;
using SQLiteUtility.Tables;
using Utility;

namespace SQLiteUtility
{
    public class DBUtility
    {
        private static String DB_FILENAME = "Welrevan.sqlite";

        /// <summary>
        /// Cleanup after usind DB, required to unlock DB file
        /// </summary>
        /// <param name="sql_con">connection object</param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void CloseDBConnection(SQLiteConnection sql_con)
        {
            sql_con.Close();
            sql_con.Dispose();

            //use this optimium method to cleanup of SQLite connections
            GC.Collect();
        }

        private static String GetDBFilePath()
        {
            return String.Format("{0}\\{1}", ApplicationConstants.BASE_PATH, DB_FILENAME);
        }

        /// <summary>
        /// If DB file does not exist then create newfile, then the tables that are missing
        /// </summary>
        public static void CreateDB()
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(DB_FILENAME))
                {
                    String dbFilePath = GetDBFilePath();
                    if (!File.Exists(dbFilePath))
                    {
                        //SQLITE DB FILE NOT PRESENT CREATE ONE
                        SQLiteConnection.CreateFile(dbFilePath);
                    }

                    foreach (String table in Schema.All)
                    {
                        ExecuteQueryForUpdate(table);
                    }
                }
            }
            catch(Exception ex)
            {
                LoggerdotNET.Logger.LogException(ex);
            }
        }

        private static String ConnectionString
        {
            get
            {
                // Foreign keys are switched on for every connection, because SQLite leaves them
                // off per connection by default.
                return String.Format("Data Source={0};Version=3;foreign keys=True;", GetDBFilePath());
            }
        }

        /// <summary>
        /// Synchronized on a static method locks the type, so all calls on this class run one at a
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static object ExecuteQuery(String query, String[] param, String [] values, DBResult onResult = null)
        {
            object ret = null;
            using (var connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();
                ret = ExecuteQuery(query, param, values, connection,false, onResult);
                CloseDBConnection(connection);
            }

            return ret;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static Boolean ExecuteQueryForUpdate(String query, String[] param = null, String[] values = null)
        {
            bool success = false;
            using (var connection = new SQLiteConnection(ConnectionString))
            {
                connection.Open();
                // Non-query results come back as the row count, and a logged exception leaves
                // null, which maps to -1. So only a thrown statement reports false; an update that
                // matches zero rows still counts as success.
                success = (ExecuteQuery(query, param, values, connection, true) as Int32? ?? -1) == -1? false : true;
                CloseDBConnection(connection);
            }

            return success;
        }

        private static object ExecuteQuery(String query, String[] param, String[] values, 
                                                SQLiteConnection connection, Boolean isUpdate, DBResult onResult = null)
        {
            object ret = null;
            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(query, connection))
                {
                    //add the params if any
                    if (param != null && values != null && param.Length == values.Length && param.Length != 0)
                    {
                        for (int i = 0; i < param.Length; i++)
                        {
                            cmd.Parameters.Add(new SQLiteParameter(param[i], values[i]));
                        }
                    }

                    if (isUpdate)
                    {
                        //this is plain query to update database
                        ret = cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        //this is database select query to return some values
                        SQLiteDataReader reader = cmd.ExecuteReader();

                        // Without a callback, the select runs but its rows are dropped and null is
                        // returned.
                        if (onResult != null)
                        {
                            //call the on result delegate to get returning object
                            ret = onResult.Invoke(reader);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LoggerdotNET.Logger.LogException(ex);
            }

            return ret;
        }

        public delegate object DBResult(SQLiteDataReader reader);
    }
}
