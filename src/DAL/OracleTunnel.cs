/*
 * Generic table gateway that builds Oracle SQL from a class's public properties. Property metadata
 * is cached once per T. The key names given to the constructor drive the WHERE clause of Update
 * and key-based Delete. Values are bound as parameters named :p_ plus the property name. Reads map
 * result columns back onto new T instances by case-insensitive name, and every statement goes
 * through OracleHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Oracle.ManagedDataAccess.Client;

namespace DAL
{
    /// <summary>
    /// 通用表访问：按名称（不分大小写）把公共属性映射到列
    /// </summary>
    public class OracleTunnel<T> where T : class, new()
    {
        /// <summary>
        /// Static, so it is shared by every tunnel of the same T.
        /// </summary>
        private static readonly PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
        /// <summary>
        /// Key column names as passed in. They appear verbatim in generated WHERE clauses and are
        /// matched to properties ignoring case.
        /// </summary>
        private readonly string[] keys;

        public string TableName { get; private set; }
        public string connString { get { return OracleHelper.ConnString; } }

        public OracleTunnel(string tableName, params string[] keys)
        {
            TableName = tableName;
            this.keys = keys;
        }

        private static PropertyInfo Prop(string column)
        {
            // First throws when no property matches, so an unknown name in keys or in Update's
            // fields fails before any SQL runs.
            return props.First(p => p.Name.Equals(column.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private bool IsKey(PropertyInfo p)
        {
            return keys.Any(k => k.Equals(p.Name, StringComparison.OrdinalIgnoreCase));
        }

        private static OracleParameter Para(PropertyInfo p, T model)
        {
            return new OracleParameter(":p_" + p.Name, p.GetValue(model));
        }

        private string KeyWhere(T model, List<OracleParameter> paras)
        {
            paras.AddRange(props.Where(IsKey).Select(p => Para(p, model)));
            // Example for WINDTRACK: "SOURCE=:p_SOURCE AND TCIDX=:p_TCIDX AND
            // ISSUEDATE=:p_ISSUEDATE". The matching parameters are appended to the caller's list.
            return string.Join(" AND ", keys.Select(k => k + "=:p_" + Prop(k).Name));
        }

        /// <summary>
        /// 插入非空属性
        /// </summary>
        public bool Add(T model)
        {
            // Value-type properties are never null, so int, double and DateTime columns are always
            // inserted, defaults included. Only null strings and null nullable values are left
            // out.
            PropertyInfo[] cols = props.Where(p => p.GetValue(model) != null).ToArray();
            string sql = string.Format("INSERT INTO {0}({1}) VALUES({2})", TableName,
                string.Join(",", cols.Select(p => p.Name)), string.Join(",", cols.Select(p => ":p_" + p.Name)));
            return OracleHelper.ExecuteNonQuery(sql, connString, cols.Select(p => Para(p, model)).ToArray()) == 1;
        }

        public T getModel(string where, params OracleParameter[] paras)
        {
            // Requests page 0 with size 1, so at most one row; returns null when nothing matches.
            return getList(where, "*", paras, null, 0, 1).FirstOrDefault();
        }

        public List<T> getList(string where = null, string fields = "*", params OracleParameter[] paras)
        {
            return getList(where, fields, paras, null);
        }

        /// <summary>
        /// 查询列表，pageSize 为 0 时取全部
        /// </summary>
        public List<T> getList(string where, string fields, OracleParameter[] paras, string orderBy, int pageIndex = 0, int pageSize = 0)
        {
            // where, fields and orderBy are inserted as raw SQL text; values belong in paras.
            string sql = "SELECT " + fields + " FROM " + TableName;
            if (!string.IsNullOrEmpty(where)) sql += " WHERE " + where;
            if (!string.IsNullOrEmpty(orderBy)) sql += " ORDER BY " + orderBy;
            // Example: pageIndex 2 and pageSize 10 add LIMIT 10 OFFSET 20. pageIndex counts from
            // 0.
            if (pageSize > 0) sql += string.Format(" LIMIT {0} OFFSET {1}", pageSize, pageIndex * pageSize);
            List<T> list = new List<T>();
            using (OracleDataReader dr = OracleHelper.ExecuteReader(sql, connString, paras))
            {
                while (dr.Read())
                {
                    T model = new T();
                    for (int i = 0; i < dr.FieldCount; i++)
                    {
                        // Columns with no matching property are skipped, and NULL columns leave
                        // the property at its default.
                        PropertyInfo p = props.FirstOrDefault(x => x.Name.Equals(dr.GetName(i), StringComparison.OrdinalIgnoreCase));
                        // ChangeType targets the underlying type for Nullable<> properties,
                        // because it cannot convert to Nullable<> itself.
                        if (p != null && !(dr[i] is DBNull))
                            p.SetValue(model, Convert.ChangeType(dr[i], Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType));
                    }
                    list.Add(model);
                }
            }
            return list;
        }

        /// <summary>
        /// 按主键更新，fields 为空时更新全部非主键列
        /// </summary>
        public bool Update(T model, string fields = null)
        {
            // With fields, only the named comma-separated columns are set; names are trimmed and
            // unknown ones throw. Without fields, every non-key property is set.
            IEnumerable<PropertyInfo> cols = fields == null ? props.Where(p => !IsKey(p)) : fields.Split(',').Select(Prop);
            List<OracleParameter> paras = cols.Select(p => Para(p, model)).ToList();
            string sql = string.Format("UPDATE {0} SET {1} WHERE ", TableName, string.Join(",", cols.Select(p => p.Name + "=:p_" + p.Name)));
            sql += KeyWhere(model, paras);
            // True when at least one row changed; false when no row has these key values.
            return OracleHelper.ExecuteNonQuery(sql, connString, paras.ToArray()) > 0;
        }

        public int Delete(string where, string tableName, params OracleParameter[] paras)
        {
            // A null tableName falls back to this tunnel's table. where is required and is
            // inserted verbatim.
            return OracleHelper.ExecuteNonQuery("DELETE FROM " + (tableName ?? TableName) + " WHERE " + where, connString, paras);
        }

        /// <summary>
        /// 按主键删除
        /// </summary>
        public int Delete(T model)
        {
            List<OracleParameter> paras = new List<OracleParameter>();
            // KeyWhere fills paras as a side effect, so the list must exist before the array is
            // taken.
            return Delete(KeyWhere(model, paras), null, paras.ToArray());
        }
    }
}
