using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

using Belrorel.Library.CommonLib;
using Mono.Data.Sqlite;

namespace Belrorel.Library.DataAccessProvider
{
    /// <summary>
    /// The console's local database: works, work references, views, local images, users and the
    /// audit trail in one SQLite file. The schema (DrocSchema) is created on first use of a file.
    /// Each call opens its own connection and runs in one transaction; calls are serialized.
    /// Entity properties are stored in the table column of the same name; properties without a
    /// column are not stored.
    /// </summary>
    public partial class DrocDataAccessProvider
    {
        #region Singleton

        private static readonly DrocDataAccessProvider m_Instance = new DrocDataAccessProvider();

        public static DrocDataAccessProvider Instance
        {
            get { return m_Instance; }
        }

        private DrocDataAccessProvider()
        {
        }

        #endregion

        #region Fields

        private const string strLogSource = "DrocDataAccessProvider";

        private const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        private static readonly object m_SyncRoot = new object();

        private static string m_DatabasePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), "Belrorel.db");

        /// <summary>
        /// The file whose schema has been checked, and its tables' column names.
        /// </summary>
        private static string m_PreparedPath;

        private static readonly Dictionary<string, List<string>> m_TableColumns = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        private static readonly Dictionary<string, List<KeyValuePair<string, PropertyInfo>>> m_ColumnMaps = new Dictionary<string, List<KeyValuePair<string, PropertyInfo>>>();

        #endregion

        #region Database file

        /// <summary>
        /// The database file; data\Belrorel.db beside the executable unless set otherwise. Setting
        /// it (or a missing file) makes the next call create the schema if the tables are missing.
        /// </summary>
        public static string DatabasePath
        {
            get { return m_DatabasePath; }
            set
            {
                lock (m_SyncRoot)
                {
                    m_DatabasePath = value;
                    m_PreparedPath = null;
                }
            }
        }

        private static SqliteConnection OpenConnection()
        {
            string path = m_DatabasePath;
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            bool prepare = m_PreparedPath != path || !File.Exists(path);
            SqliteConnection connection = new SqliteConnection(string.Format("Data Source={0};Version=3;", path));
            connection.Open();

            if (prepare)
            {
                PrepareSchema(connection);
                m_PreparedPath = path;
            }
            return connection;
        }

        private static void PrepareSchema(SqliteConnection connection)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = DrocSchema.Script;
                command.ExecuteNonQuery();
            }

            m_TableColumns.Clear();
            m_ColumnMaps.Clear();
            foreach (string table in DrocSchema.Tables)
            {
                List<string> columns = new List<string>();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = string.Format("PRAGMA table_info(\"{0}\")", table);
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            columns.Add(Convert.ToString(reader["name"], CultureInfo.InvariantCulture));
                        }
                    }
                }
                m_TableColumns[table] = columns;
            }
        }

        #endregion

        #region Execution

        /// <summary>
        /// Runs the action in one transaction on a new connection; an exception rolls it back and
        /// reaches the caller.
        /// </summary>
        private static T Execute<T>(Func<SqliteConnection, SqliteTransaction, T> action)
        {
            lock (m_SyncRoot)
            {
                using (SqliteConnection connection = OpenConnection())
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    T result = action(connection, transaction);
                    transaction.Commit();
                    return result;
                }
            }
        }

        /// <summary>
        /// Like Execute, for the changes whose callers take a bool: a database error is logged and
        /// gives false, with nothing changed.
        /// </summary>
        private static bool ExecuteChange(Func<SqliteConnection, SqliteTransaction, bool> action)
        {
            try
            {
                return Execute(action);
            }
            catch (Exception ex)
            {
                CLoggerFactory.getLogger("Exception.log").error(ex.ToString(), strLogSource);
                return false;
            }
        }

        /// <summary>
        /// A command whose values are bound to @p0, @p1, ... in the order given.
        /// </summary>
        private static SqliteCommand CreateCommand(SqliteConnection connection, SqliteTransaction transaction, string sql, params object[] values)
        {
            SqliteCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, ToDbValue(values[i]));
            }
            return command;
        }

        private static int NonQuery(SqliteConnection connection, SqliteTransaction transaction, string sql, params object[] values)
        {
            using (SqliteCommand command = CreateCommand(connection, transaction, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        private static object Scalar(SqliteConnection connection, SqliteTransaction transaction, string sql, params object[] values)
        {
            using (SqliteCommand command = CreateCommand(connection, transaction, sql, values))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Reads the rows of "SELECT * FROM table" + tail (a WHERE/ORDER BY with @p0.. values).
        /// </summary>
        private static List<T> Select<T>(SqliteConnection connection, SqliteTransaction transaction, string table, string tail, params object[] values) where T : new()
        {
            List<T> list = new List<T>();
            using (SqliteCommand command = CreateCommand(connection, transaction, string.Format("SELECT * FROM \"{0}\" {1}", table, tail), values))
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>(StringComparer.OrdinalIgnoreCase);
                foreach (KeyValuePair<string, PropertyInfo> pair in GetColumnMap(table, typeof(T)))
                {
                    properties[pair.Key] = pair.Value;
                }

                while (reader.Read())
                {
                    T entity = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        PropertyInfo property;
                        object value = reader.GetValue(i);
                        if (value != DBNull.Value && properties.TryGetValue(reader.GetName(i), out property))
                        {
                            property.SetValue(entity, FromDbValue(value, property.PropertyType), null);
                        }
                    }
                    list.Add(entity);
                }
            }
            return list;
        }

        private static T SelectOne<T>(SqliteConnection connection, SqliteTransaction transaction, string table, string tail, params object[] values) where T : new()
        {
            List<T> list = Select<T>(connection, transaction, table, tail, values);
            return list.Count > 0 ? list[0] : default(T);
        }

        /// <summary>
        /// Inserts every mapped property of the entity.
        /// </summary>
        private static void Insert(SqliteConnection connection, SqliteTransaction transaction, string table, object entity)
        {
            List<KeyValuePair<string, PropertyInfo>> map = GetColumnMap(table, entity.GetType());
            StringBuilder columns = new StringBuilder();
            StringBuilder parameters = new StringBuilder();
            object[] values = new object[map.Count];
            for (int i = 0; i < map.Count; i++)
            {
                columns.Append(i == 0 ? "" : ", ").Append('"').Append(map[i].Key).Append('"');
                parameters.Append(i == 0 ? "" : ", ").Append("@p").Append(i);
                values[i] = map[i].Value.GetValue(entity, null);
            }
            NonQuery(connection, transaction, string.Format("INSERT INTO \"{0}\" ({1}) VALUES ({2})", table, columns, parameters), values);
        }

        /// <summary>
        /// Writes every mapped property of the entity to the row whose key column equals the
        /// entity's key property; gives the number of rows changed.
        /// </summary>
        private static int Update(SqliteConnection connection, SqliteTransaction transaction, string table, object entity, string keyColumn)
        {
            List<KeyValuePair<string, PropertyInfo>> map = GetColumnMap(table, entity.GetType());
            StringBuilder assignments = new StringBuilder();
            List<object> values = new List<object>();
            object key = null;
            foreach (KeyValuePair<string, PropertyInfo> pair in map)
            {
                if (string.Equals(pair.Key, keyColumn, StringComparison.OrdinalIgnoreCase))
                {
                    key = pair.Value.GetValue(entity, null);
                    continue;
                }
                assignments.Append(values.Count == 0 ? "" : ", ").AppendFormat("\"{0}\" = @p{1}", pair.Key, values.Count);
                values.Add(pair.Value.GetValue(entity, null));
            }
            values.Add(key);
            string sql = string.Format("UPDATE \"{0}\" SET {1} WHERE \"{2}\" = @p{3}", table, assignments, keyColumn, values.Count - 1);
            return NonQuery(connection, transaction, sql, values.ToArray());
        }

        /// <summary>
        /// Adds the entities to the table in one transaction; for records owned by other parts of
        /// this library (the audit trail). A database error reaches the caller.
        /// </summary>
        internal void InsertAll<T>(string table, IEnumerable<T> entities)
        {
            Execute((connection, transaction) =>
            {
                foreach (T entity in entities)
                {
                    Insert(connection, transaction, table, entity);
                }
                return true;
            });
        }

        #endregion

        #region Column mapping

        /// <summary>
        /// The table's columns paired with the type's public read/write properties of the same
        /// name (any case) and a storable type.
        /// </summary>
        private static List<KeyValuePair<string, PropertyInfo>> GetColumnMap(string table, Type type)
        {
            string cacheKey = table + "|" + type.FullName;
            List<KeyValuePair<string, PropertyInfo>> map;
            if (m_ColumnMaps.TryGetValue(cacheKey, out map))
            {
                return map;
            }

            map = new List<KeyValuePair<string, PropertyInfo>>();
            List<string> columns;
            if (m_TableColumns.TryGetValue(table, out columns))
            {
                foreach (string column in columns)
                {
                    PropertyInfo property = type.GetProperty(column, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (property != null && property.CanRead && property.CanWrite
                        && property.GetIndexParameters().Length == 0 && IsStorable(property.PropertyType))
                    {
                        map.Add(new KeyValuePair<string, PropertyInfo>(column, property));
                    }
                }
            }
            m_ColumnMaps[cacheKey] = map;
            return map;
        }

        private static bool IsStorable(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
        }

        /// <summary>
        /// Dates are stored as sortable text, booleans and enums as integers.
        /// </summary>
        private static object ToDbValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(DateTimeFormat, CultureInfo.InvariantCulture);
            }
            if (value is bool)
            {
                return (bool)value ? 1L : 0L;
            }
            if (value is Enum)
            {
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            }
            return value;
        }

        private static object FromDbValue(object value, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
            {
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
            if (type == typeof(DateTime))
            {
                return value is DateTime ? value : DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
            if (type == typeof(bool))
            {
                return value is string ? bool.Parse((string)value) : Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
            if (type.IsEnum)
            {
                return value is string ? Enum.Parse(type, (string)value) : Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
