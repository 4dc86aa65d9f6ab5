// Stand-in for System.Data.OleDb, which Mono does not implement and whose providers are Windows
// programs. It has only the members that Gallefen.DBUtil and its callers use, and hands the work to
// SQLite through Mono.Data.Sqlite: the file named by "Data Source" in the connection string is the
// database. Compile this source into the same assembly as DBUtil.cs and the code that makes the
// command, so that these types win over the ones in System.Data.dll (warning CS0436).
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            Sqlite = new SqliteConnection("Data Source=" + builder["Data Source"]);
        }

        public void Open()
        {
            Sqlite.Open();
        }
    }

    public class OleDbCommand
    {
        readonly SqliteCommand command = new SqliteCommand();

        public OleDbCommand()
        {
            Parameters = new OleDbParameterCollection(command.Parameters);
        }

        public OleDbConnection Connection
        {
            set { command.Connection = value.Sqlite; }
        }

        public string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        public OleDbParameterCollection Parameters { get; }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        public IDataReader ExecuteReader()
        {
            return command.ExecuteReader();
        }
    }

    public class OleDbParameterCollection
    {
        readonly SqliteParameterCollection parameters;

        internal OleDbParameterCollection(SqliteParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        public void Clear()
        {
            parameters.Clear();
        }

        /// <summary>OLE DB parameters are positional, so the name is not passed on: each "?" takes the next value.</summary>
        public void AddWithValue(string parameterName, object value)
        {
            parameters.Add(new SqliteParameter { Value = value });
        }
    }
}
