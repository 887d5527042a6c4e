/*
 * Stand-in for Microsoft Jet OLEDB, which does not exist on Linux (Mono's System.Data.OleDb throws
 * "OleDb is not implemented"). It holds only the System.Data.OleDb members that WelroTro calls and
 * hands them on to SQLite through Mono.Data.Sqlite: a .mdb file here is a SQLite file. It keeps
 * what the program relies on from Jet: ? parameters bound by position (their names are ignored),
 * |DataDirectory| in the data source (the program's folder when unset), a missing base refused,
 * and a date string in the French form dd/MM/yyyy taken as that date. The build compiles it in on
 * non-Windows only.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = Guid.NewGuid();
    }

    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Connection;

        public OleDbConnection(string connectionString)
        {
            Match source = Regex.Match(connectionString, "data source=([^;]+)", RegexOptions.IgnoreCase);
            string directory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
            string path = source.Groups[1].Value.Trim().Replace("|DataDirectory|", directory).Replace('\\', '/');
            Connection = new SqliteConnection("Data Source=" + path + ";FailIfMissing=True");
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }

        public void Dispose()
        {
            Connection.Dispose();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }

        /// <summary>
        /// Only the user tables are asked for (OleDbSchemaGuid.Tables, type TABLE).
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            DataTable tables = new DataTable();
            using (SqliteCommand command = new SqliteCommand("SELECT name AS TABLE_NAME, 'TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table'", Connection))
                new SqliteDataAdapter(command).Fill(tables);
            return tables;
        }
    }

    public class OleDbCommand : IDisposable
    {
        internal readonly SqliteCommand Command;

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            Command = new SqliteCommand(commandText, connection.Connection);
            Parameters = new OleDbParameterCollection(Command);
        }

        public string CommandText
        {
            get { return Command.CommandText; }
            set { Command.CommandText = value; }
        }

        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(Command.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            return Command.ExecuteNonQuery();
        }

        public void Dispose()
        {
            Command.Dispose();
        }
    }

    public class OleDbParameterCollection
    {
        private readonly SqliteCommand m_command;

        internal OleDbParameterCollection(SqliteCommand command)
        {
            m_command = command;
        }

        /// <summary>
        /// Binds the next ? whatever the name. A string dd/MM/yyyy is bound as that date, as Jet
        /// in a French setting takes it for a Date/Time column; the bases hold no such text in
        /// their other columns.
        /// </summary>
        public void AddWithValue(string parameterName, object value)
        {
            DateTime date;
            if (value is string && DateTime.TryParseExact((string)value, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                value = date;
            m_command.Parameters.Add(new SqliteParameter { Value = value });
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand m_selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            m_selectCommand = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            return new SqliteDataAdapter(m_selectCommand.Command).Fill(dataTable);
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader m_reader;

        internal OleDbDataReader(SqliteDataReader reader)
        {
            m_reader = reader;
        }

        public bool Read()
        {
            return m_reader.Read();
        }

        public object GetValue(int ordinal)
        {
            return m_reader.GetValue(ordinal);
        }
    }
}
