// Stand-in for SimpleSQL: SimpleSQLManager.Query<T>(sql, args) handed on to sqlite-net-pcl. The
// database is the game's script (src/Data), loaded into an in-memory SQLite database on first use.
using System.Collections.Generic;
using System.IO;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
    public class SimpleSQLManager : MonoBehaviour
    {
        /// <summary>The path of the database script; the host points it at src/Data.</summary>
        public string databaseScript;
        SQLiteConnection connection;

        public List<T> Query<T>(string query, params object[] args) where T : new()
        {
            if (connection == null)
            {
                connection = new SQLiteConnection(":memory:");
                if (SQLitePCL.raw.sqlite3_exec(connection.Handle, File.ReadAllText(databaseScript)) != SQLitePCL.raw.SQLITE_OK)
                {
                    throw SQLiteException.New(SQLite3.Result.Error, SQLitePCL.raw.sqlite3_errmsg(connection.Handle).utf8_to_string());
                }
            }
            return connection.Query<T>(query, args);
        }
    }
}
