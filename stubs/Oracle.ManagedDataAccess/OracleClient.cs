// Stand-in for Oracle's managed client (Oracle.ManagedDataAccess.Client): no Oracle server can run here,
// so each command is handed to PostgreSQL through Npgsql. Only the members that the site and DAL call.
// Like Oracle's NUMBER columns, the reader returns integer and floating values as decimal.
using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using NpgsqlTypes;

namespace Oracle.ManagedDataAccess.Client
{
    public enum OracleDbType { Date }

    public class OracleParameter
    {
        internal readonly NpgsqlParameter Inner;

        public OracleParameter(string name, object value)
        {
            Inner = new NpgsqlParameter(name, value ?? DBNull.Value);
        }

        public OracleParameter(string name, OracleDbType type, object value, ParameterDirection direction)
        {
            // The type argument is ignored and the value is always bound as a timestamp, whereas
            // Oracle's class binds it with the OracleDbType given.
            Inner = new NpgsqlParameter(name, NpgsqlDbType.Timestamp) { Value = value ?? DBNull.Value, Direction = direction };
        }
    }

    public class OracleConnection : IDisposable
    {
        internal readonly NpgsqlConnection Inner;
        public OracleConnection(string connString) { Inner = new NpgsqlConnection(connString); }
        public void Open() { Inner.Open(); }
        public void Dispose() { Inner.Dispose(); }
    }

    public class OracleCommand : IDisposable
    {
        private readonly NpgsqlCommand inner;

        /// <summary>
        /// Oracle's OracleCommand has no constructor that takes a parameter list; here each
        /// parameter is cloned onto the command.
        /// </summary>
        public OracleCommand(string sql, OracleConnection conn, IEnumerable<OracleParameter> paras)
        {
            inner = new NpgsqlCommand(sql, conn.Inner);
            if (paras != null)
                foreach (OracleParameter p in paras)
                    inner.Parameters.Add(p.Inner.Clone());
        }

        public int ExecuteNonQuery() { return inner.ExecuteNonQuery(); }
        public OracleDataReader ExecuteReader(CommandBehavior behavior) { return new OracleDataReader(inner.ExecuteReader(behavior)); }
        public void Dispose() { inner.Dispose(); }
    }

    public class OracleDataReader : IDisposable
    {
        private readonly NpgsqlDataReader inner;
        internal OracleDataReader(NpgsqlDataReader reader) { inner = reader; }

        public int FieldCount { get { return inner.FieldCount; } }
        public string GetName(int i) { return inner.GetName(i); }
        public bool Read() { return inner.Read(); }

        public object this[int i]
        {
            get
            {
                object v = inner.GetValue(i);
                return v is short || v is int || v is long || v is float || v is double ? Convert.ToDecimal(v) : v;
            }
        }

        public void Dispose() { inner.Dispose(); }
    }
}
