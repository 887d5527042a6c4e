/*
 * Reads and writes tables of an Access database file through the JET OLE DB provider, opening a
 * new connection for every call. GetXMLFromDB exports a table as DataSet XML, by default only rows
 * with a non-empty FLAG, and searchDataForColumn reads one cell. The dictionary overloads of
 * UpdateDataForTable and InsertDataForTable build statements with ? placeholders and pass the
 * values to ExecuteWithParameters in placeholder order. The string overloads run SQL fragments as
 * given. A write failure is logged to a timestamped text file in the working directory and
 * rethrown as a generic exception carrying a user message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Globalization;
using System.IO;

namespace WelroTro.Controller
{
    class XMLAccess
    {
        /*
         * Get XML from Access
         */
        public static string GetXMLFromDB(string baseName, string tableName, bool flagNotNull = true)
        {
            DataSet dataSet = new DataSet();
            using (OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + baseName))
            {
                oleDbConnection.Open();
                // Lists user tables only, comparing the requested name case-insensitively, so the
                // SELECT runs only for an existing table and with the name as passed in. With no
                // match the DataSet stays empty and its XML holds no rows.
                DataTable dtSchema = oleDbConnection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                foreach (DataRow drSchema in dtSchema.Rows)
                {
                    var schemaTableName = drSchema["Table_Name"].ToString();
                    if (schemaTableName.Equals(tableName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        FillTable(dataSet, oleDbConnection, tableName, flagNotNull);
                    }
                }
            }
            // Each filled row becomes one element named after the table, with a child per column.
            return dataSet.GetXml();
        }
        /*
         * Fill with request Query
         */
        private static void FillTable(DataSet dataSet, OleDbConnection conn, string tableName, bool flagNotNull)
        {
            DataTable table = dataSet.Tables.Add(tableName);
            string flag = flagNotNull ? " WHERE (FLAG <> '')" : "";
            using (var selectCommand = new OleDbCommand("SELECT * from [" + tableName + "]" + flag, conn))
            {
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(selectCommand);
                dataAdapter.Fill(table);
            }
        }


        /// <summary>
        /// Returns the requested column of the first matching row as a string, or an empty string
        /// when no row matches. With isInt, Convert.ToInt32 turns the id into a number and throws
        /// on non-numeric text; otherwise a null id is sent as an empty string.
        /// </summary>
        public static string searchDataForColumn(string baseName, string tableName, string columnName, string columnIdName, string id, bool isInt = true)
        {
            using (OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + baseName))
            {
                oleDbConnection.Open();
                OleDbCommand oledbCmd = oleDbConnection.CreateCommand();
                object idValue = isInt ? (object)Convert.ToInt32(id) : (id ?? "");
                oledbCmd.CommandText = "SELECT [" + columnName + "] FROM [" + tableName + "] WHERE [" + columnIdName + "] = ?;";
                oledbCmd.Parameters.AddWithValue("@id", idValue);
                OleDbDataReader reader = oledbCmd.ExecuteReader();
                if (reader.Read())
                {
                    return reader.GetValue(0).ToString();
                }
            }
            return "";
        }


        /// <summary>
        /// Example: set {Flag: "X"} and where {CodePrescripteur: "123"} give UPDATE [T] SET [Flag]
        /// = ? WHERE ([CodePrescripteur] = ?); with the values "X" and "123". OLE DB binds ? by
        /// position, so all set values enter the list before all where values, matching their order
        /// in the text. Both dictionaries need at least one key for the statement to be complete.
        /// </summary>
        public static void UpdateDataForTable(string baseName, string tableName, Dictionary<string, string> set, Dictionary<string, string> where, bool noApostrophe = false)
        {
            string Set = "";
            string Where = "";
            List<object> values = new List<object>();
            foreach (string key in set.Keys)
            {
                if (Set != "") Set += ", ";
                Set += "[" + key + "] = ?";
                values.Add(set[key]);
            }

            foreach (string key in where.Keys)
            {
                if (Where != "") Where += " and ";
                Where += "([" + key + "] = ?)";
                // With noApostrophe the key values are sent as numbers when they parse, so they
                // compare against numeric columns.
                values.Add(noApostrophe ? ToNumericParameter(where[key]) : where[key]);
            }

            string updateSQL = "UPDATE [" + tableName + "] SET " + Set + " WHERE " + Where + ";";
            ExecuteWithParameters(baseName, updateSQL, values, "error_update_", "Erreur lors d'une requête de mise à jour, merci de contacter votre support technique.");
        }

        /// <summary>
        /// Parses with the invariant culture: "42" becomes int 42, "4.5" becomes double 4.5, and
        /// text that parses as neither stays a string.
        /// </summary>
        private static object ToNumericParameter(string value)
        {
            int i;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            double d;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
            return value;
        }

        /// <summary>
        /// The provider ignores parameter names and binds values in list order. On failure the
        /// message, database path, SQL and values are written to filePrefix plus a ddMMyyyyhhmm
        /// stamp, so failures in the same minute share one file, and the caller receives only
        /// message in a new exception.
        /// </summary>
        private static void ExecuteWithParameters(string baseName, string sql, List<object> values, string filePrefix, string message)
        {
            using (OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + baseName))
            {
                oleDbConnection.Open();
                try {
                    OleDbCommand oledbCmd = oleDbConnection.CreateCommand();
                    oledbCmd.CommandText = sql;
                    foreach (object value in values)
                        oledbCmd.Parameters.AddWithValue("?", value);
                    oledbCmd.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    string Error = ex.Message+"\n\n"+baseName+"\n\n"+sql+"\n\n"+string.Join("\n", values.ToArray());
                    File.WriteAllText(filePrefix + DateTime.Now.ToString("ddMMyyyyhhmm") + ".txt", Error);
                    throw new Exception(message);
                }
                oleDbConnection.Close();
            }
        }

        /// <summary>
        /// Set and Where are pasted into the statement as written, with no parameters, so they must
        /// be complete SQL with literals already quoted. Errors go to an error_update_ file, as in
        /// the parameterized form.
        /// </summary>
        public static void UpdateDataForTable(string baseName, string tableName, string Set, string Where)
        {
            using (OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + baseName))
            {
                oleDbConnection.Open();
                string updateSQL = "UPDATE [" + tableName + "] SET " + Set + " WHERE " + Where + ";";
                try {
                    OleDbCommand oledbCmd = oleDbConnection.CreateCommand();
                    oledbCmd.CommandText = updateSQL;
                    oledbCmd.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    string Error = ex.Message+"\n\n"+baseName+"\n\n"+updateSQL;
                    File.WriteAllText("error_update_" + DateTime.Now.ToString("ddMMyyyyhhmm") + ".txt", Error);
                    throw new Exception("Erreur lors d'une requête de mise à jour, merci de contacter votre support technique.");
                }
                oleDbConnection.Close();
            }
        }



        /// <summary>
        /// Example: {Nom: "A", Flag: ""} gives INSERT INTO [T] ( [Nom], [Flag] ) VALUES ( ?, ? );
        /// with the values "A" and "". The column and placeholder lists grow together, so their
        /// order matches the value list.
        /// </summary>
        public static void InsertDataForTable(string baseName, string tableName, Dictionary<string, string> insert)
        {
            string Into = "";
            string Values = "";
            List<object> values = new List<object>();
            foreach (string key in insert.Keys)
            {
                if (Into != "") Into += ", ";
                if (Values != "") Values += ", ";
                Into += "[" + key + "]";
                Values += "?";
                values.Add(insert[key]);
            }
            string insertSQL = "INSERT INTO [" + tableName + "] ( " + Into + " ) VALUES ( " + Values + " );";
            ExecuteWithParameters(baseName, insertSQL, values, "error_insert_", "Erreur lors d'une requête d'ajout, merci de contacter votre support technique.");
        }

        /// <summary>
        /// Runs INSERT INTO ... SELECT with Into and select inserted verbatim. select must supply
        /// the expression list and any FROM clause, and its columns must line up with Into.
        /// </summary>
        public static void InsertDataForTable(string baseName, string tableName, string Into, string select)
        {
            using (OleDbConnection oleDbConnection = new OleDbConnection("Provider=Microsoft.JET.OLEDB.4.0;data source=" + baseName))
            {
                oleDbConnection.Open();
                string insertSQL = "INSERT INTO [" + tableName + "] ( " + Into + " ) SELECT " + select + ";";
                try{
                    OleDbCommand oledbCmd = oleDbConnection.CreateCommand();
                    oledbCmd.CommandText = insertSQL;
                    oledbCmd.ExecuteNonQuery();
                }
                catch(Exception ex)
                {
                    string Error = ex.Message+"\n\n"+baseName+"\n\n"+insertSQL;
                    File.WriteAllText("error_insert_" + DateTime.Now.ToString("ddMMyyyyhhmm") + ".txt", Error);
                    throw new Exception("Erreur lors d'une requête d'ajout, merci de contacter votre support technique.");
                }
                oleDbConnection.Close();
            }
        }
    }
}
