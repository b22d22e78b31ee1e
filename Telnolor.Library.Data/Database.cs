/*
 * Runs SQL text or stored procedures against MySQL. Each call opens its own connection from the
 * stored connection string and disposes it before returning. All three public methods funnel into
 * Execute, which copies the caller's ODBParameter list into MySqlParameters, opens the connection
 * and runs a delegate on the command. That delegate is either Load, which turns a reader into a
 * DataTable, or a scalar read. Afterwards Execute copies every non-input value back into the
 * caller's parameter objects.
 */
using System;
using System.Data;
using MySqlConnector;

namespace Telnolor.Library.Data
{
    public class Database
    {
        private readonly string _ConnectionString;

        public Database(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        public DataTable ExecuteDataTable(string sql, ODBParameterCollection parameters)
        {
            return Execute(sql, CommandType.Text, parameters, Load);
        }

        public object ExecuteScalar(string sql, ODBParameterCollection parameters)
        {
            return Execute(sql, CommandType.Text, parameters, cmd => cmd.ExecuteScalar());
        }

        /// <summary>
        /// Runs a stored procedure; each output value is handed back to the parameter that went in.
        /// </summary>
        public DataTable ExecuteProcDataTable(string procedure, ODBParameterCollection parameters)
        {
            return Execute(procedure, CommandType.StoredProcedure, parameters, Load);
        }

        private static DataTable Load(MySqlCommand cmd)
        {
            DataTable dt = new DataTable();
            using (MySqlDataReader reader = cmd.ExecuteReader())
            {
                dt.Load(reader);
            }
            return dt;
        }

        private T Execute<T>(string text, CommandType type, ODBParameterCollection parameters, Func<MySqlCommand, T> run)
        {
            using (MySqlConnection conn = new MySqlConnection(_ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(text, conn))
            {
                cmd.CommandType = type;
                foreach (ODBParameter p in parameters)
                {
                    // A null Value is sent as DBNull.Value, so a C# null reaches the server as SQL
                    // NULL.
                    cmd.Parameters.Add(new MySqlParameter(p.Name, p.Value ?? DBNull.Value) { Direction = p.Direction });
                }
                conn.Open();
                // Load disposes its reader inside run, so the reader is already closed by the time
                // the loop below reads parameter values back.
                T res = run(cmd);
                foreach (ODBParameter p in parameters)
                {
                    // Input parameters are skipped; output, input-output and return-value
                    // parameters get the command's value by name.
                    if (p.Direction != ParameterDirection.Input)
                    {
                        p.Value = cmd.Parameters[p.Name].Value;
                    }
                }
                return res;
            }
        }
    }
}
