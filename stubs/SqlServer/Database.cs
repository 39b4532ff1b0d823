// Stand-in for SQL Server: runs the T-SQL this project sends on SQLite (Microsoft.Data.Sqlite
// does the storing and querying). It translates top N, isnull, WITH (NOLOCK), SCOPE_IDENTITY,
// statements not split by ';', '+' that joins text, convert, DATEADD, DATEDIFF and bare names in
// ORDER BY that stand for a select-list column, and answers with the column types of the schema
// in src/Datos/miniERP.sql. As SQL Server does, it refuses an INSERT that names an identity column.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public class Database : IDisposable
    {
        // table -> column -> type, read from the schema's CREATE TABLE statements
        private static readonly Dictionary<string, Dictionary<string, ColumnType>> Schema =
            new Dictionary<string, Dictionary<string, ColumnType>>(StringComparer.OrdinalIgnoreCase);

        private readonly SqliteConnection cn;

        public Database(string file)
        {
            cn = new SqliteConnection("Data Source=" + file);
            cn.Open();
            SqlFunctions.Register(cn);
            Run("PRAGMA busy_timeout = 10000");
        }

        public void Dispose()
        {
            cn.Dispose();
        }

        /// <summary>
        /// Reads the column types of the schema, and creates its tables when the file is new.
        /// </summary>
        public static void Create(string file, string schemaFile)
        {
            bool isNew = !File.Exists(file);
            string schema = File.ReadAllText(schemaFile);
            schema = Regex.Replace(schema, @"--[^\n]*", "");
            foreach (Match table in Regex.Matches(schema, @"CREATE\s+TABLE\s+(\w+)\s*\((.*?)\);", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                Dictionary<string, ColumnType> columns = new Dictionary<string, ColumnType>(StringComparer.OrdinalIgnoreCase);
                foreach (Match col in Regex.Matches(table.Groups[2].Value, @"^\s*(\w+)\s+(\w+)(?:\((\d+)(?:,(\d+))?\))?([^\n]*)", RegexOptions.Multiline))
                {
                    if (col.Groups[1].Value.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase))
                        continue;
                    ColumnType t = new ColumnType { Name = col.Groups[2].Value.ToLowerInvariant(), Length = 4000 };
                    if (t.Name == "nchar" || t.Name == "varchar" || t.Name == "char") t.Name = "nvarchar";
                    if (t.Name == "numeric" || t.Name == "money") t.Name = "decimal";
                    if (col.Groups[3].Success && t.Name == "decimal") { t.Precision = byte.Parse(col.Groups[3].Value); t.Scale = col.Groups[4].Success ? byte.Parse(col.Groups[4].Value) : (byte)0; }
                    else if (col.Groups[3].Success) t.Length = int.Parse(col.Groups[3].Value);
                    t.Identity = col.Groups[5].Value.IndexOf("IDENTITY", StringComparison.OrdinalIgnoreCase) >= 0;
                    columns[col.Groups[1].Value] = t;
                }
                Schema[table.Groups[1].Value] = columns;
            }
            if (!isNew)
                return;
            // An identity column becomes SQLite's rowid alias; the table's key then stays unique.
            string sqlite = Regex.Replace(schema, @"(\w+)\s+bigint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+NOT\s+NULL", "$1 INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sqlite = Regex.Replace(sqlite, @"(AUTOINCREMENT[^;]*?)PRIMARY\s+KEY\s*\(", "$1UNIQUE (", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            using (Database db = new Database(file))
            {
                db.Run("PRAGMA journal_mode = WAL");
                using (SqliteTransaction tr = db.cn.BeginTransaction())
                {
                    foreach (string statement in sqlite.Split(';').Where(s => s.Trim().Length > 0))
                        new SqliteCommand(statement, db.cn, tr).ExecuteNonQuery();
                    tr.Commit();
                }
            }
        }

        public void Run(string sql)
        {
            new SqliteCommand(sql, cn).ExecuteNonQuery();
        }

        /// <summary>
        /// Runs each statement of the batch and writes its results; an error stops the batch and
        /// goes to the client as an ERROR token.
        /// </summary>
        public void Execute(string text, Dictionary<string, object> parameters, TdsWriter w, bool rpc)
        {
            byte doneToken = rpc ? (byte)0xFF : (byte)0xFD;
            List<string> statements = TSql.Split(text);
            bool failed = false;
            // Any error ends the rest of the batch here, while SQL Server carries on after many
            // statement-level errors, such as a constraint violation, unless XACT_ABORT is on.
            for (int i = 0; i < statements.Count && !failed; i++)
            {
                ushort more = (ushort)(rpc || i < statements.Count - 1 ? 0x01 : 0x00);
                try
                {
                    Statement(TSql.Translate(statements[i]), statements[i], parameters, w, doneToken, more);
                }
                catch (Exception ex)
                {
                    w.Error(ex.Message);
                    w.Done(doneToken, (ushort)(0x02 | (rpc ? 0x01 : 0)), 0, 0);
                    failed = true;
                }
            }
            if (rpc)
            {
                w.Byte(0x79);
                w.UInt(0);
                w.Done(0xFE, (ushort)(failed ? 0x02 : 0), 0, 0);
            }
            else if (statements.Count == 0)
                w.Done(0xFD, 0, 0, 0);
        }

        private void Statement(string sql, string original, Dictionary<string, object> parameters, TdsWriter w, byte doneToken, ushort more)
        {
            // As in SQL Server, an identity column takes no value from an INSERT's column list.
            Match insert = Regex.Match(original, @"^\s*insert\s+into\s+(\w+)\s*\(([^)]*)\)", RegexOptions.IgnoreCase);
            Dictionary<string, ColumnType> target;
            if (insert.Success && Schema.TryGetValue(insert.Groups[1].Value, out target)
                && insert.Groups[2].Value.Split(',').Any(c => target.TryGetValue(c.Trim(), out ColumnType t) && t.Identity))
                throw new InvalidOperationException("Cannot insert explicit value for identity column in table '" + insert.Groups[1].Value + "' when IDENTITY_INSERT is set to OFF.");
            SqliteCommand cmd = new SqliteCommand(sql, cn);
            foreach (KeyValuePair<string, object> p in parameters)
            {
                if (Regex.IsMatch(sql, Regex.Escape(p.Key) + @"\b", RegexOptions.IgnoreCase))
                    cmd.Parameters.AddWithValue(p.Key, SqlFunctions.ToSqlite(p.Value));
            }
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                if (reader.FieldCount == 0)
                {
                    string verb = original.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant();
                    ushort curCmd = verb == "INSERT" ? (ushort)0xC3 : verb == "DELETE" ? (ushort)0xC4 : verb == "UPDATE" ? (ushort)0xC5 : (ushort)0;
                    w.Done(doneToken, (ushort)(more | 0x10), curCmd, Math.Max(reader.RecordsAffected, 0));
                    return;
                }
                string[] names = new string[reader.FieldCount];
                ColumnType[] types = new ColumnType[reader.FieldCount];
                DataTable schema = reader.GetSchemaTable();
                for (int i = 0; i < names.Length; i++)
                {
                    names[i] = reader.GetName(i);
                    DataRow info = schema.Rows[i];
                    string table = info["BaseTableName"] as string;
                    string column = info["BaseColumnName"] as string;
                    Dictionary<string, ColumnType> columns;
                    if (table != null && column != null && Schema.TryGetValue(table, out columns) && columns.ContainsKey(column))
                        types[i] = columns[column];
                }
                List<object[]> rows = new List<object[]>();
                while (reader.Read())
                {
                    object[] row = new object[names.Length];
                    reader.GetValues(row);
                    rows.Add(row);
                }
                for (int i = 0; i < names.Length; i++)
                    if (types[i] == null)
                        types[i] = SqlFunctions.InferType(rows.Select(r => r[i]));
                w.ColMetadata(names, types);
                foreach (object[] row in rows)
                    w.Row(row, types);
                w.Done(doneToken, (ushort)(more | 0x10), 0xC1, rows.Count);
            }
        }
    }

    /// <summary>
    /// Rewrites the T-SQL that this project sends into SQLite's dialect.
    /// </summary>
    public static class TSql
    {
        private static readonly string[] Verbs = { "SELECT", "INSERT", "UPDATE", "DELETE" };
        private static readonly Regex FromClause = new Regex(@"\G\s+from\b", RegexOptions.IgnoreCase);

        /// <summary>
        /// Splits a batch at ';' and where a new statement starts without one, as in
        /// "UPDATE ... WHERE (...) SELECT SCOPE_IDENTITY()"; drops the SET lines SqlClient sends.
        /// </summary>
        public static List<string> Split(string text)
        {
            List<string> statements = new List<string>();
            StringBuilder current = new StringBuilder();
            string firstVerb = null;
            int depth = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'')
                {
                    int end = i + 1;
                    while (end < text.Length && (text[end] != '\'' || (end + 1 < text.Length && text[end + 1] == '\'')))
                        end += text[end] == '\'' ? 2 : 1;
                    current.Append(text, i, Math.Min(end + 1, text.Length) - i);
                    i = end;
                    continue;
                }
                if (c == '(') depth++;
                if (c == ')') depth--;
                if (c == ';' && depth == 0)
                {
                    Add(statements, current);
                    firstVerb = null;
                    continue;
                }
                if (char.IsLetter(c) && (i == 0 || !char.IsLetterOrDigit(text[i - 1]) && text[i - 1] != '_' && text[i - 1] != '@' && text[i - 1] != '.'))
                {
                    int end = i;
                    while (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) end++;
                    string word = text.Substring(i, end - i).ToUpperInvariant();
                    if (depth == 0 && Verbs.Contains(word))
                    {
                        if (firstVerb != null && firstVerb != "SELECT")
                            Add(statements, current);
                        if (firstVerb == null || firstVerb != "SELECT")
                            firstVerb = word;
                    }
                    else if (depth == 0 && word == "SET" && firstVerb != "UPDATE")
                    {
                        Add(statements, current);
                        firstVerb = "SET";
                    }
                    current.Append(text, i, end - i);
                    i = end - 1;
                    continue;
                }
                current.Append(c);
            }
            Add(statements, current);
            return statements;
        }

        private static void Add(List<string> statements, StringBuilder current)
        {
            string s = current.ToString().Trim();
            current.Clear();
            // SET options (FMTONLY, NO_BROWSETABLE, ...) have no meaning for SQLite.
            if (s.Length > 0 && !s.StartsWith("SET ", StringComparison.OrdinalIgnoreCase))
                statements.Add(s);
        }

        public static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"WITH\s*\(\s*NOLOCK\s*\)", "", RegexOptions.IgnoreCase);
            // Every '+' outside quotes becomes SQLite's text join, so 1 + 2 gives '12' here, while
            // SQL Server adds numbers and joins only text.
            sql = OutsideLiterals(sql, part => part.Replace("+", "||"));
            sql = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
            // last_insert_rowid() gives 0 before any insert on the connection and also sees
            // inserts from other scopes, while SCOPE_IDENTITY gives NULL then and sees only the
            // current scope.
            sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\s*\(\s*\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(convert|dateadd|datediff)\s*\(\s*(\w+(\s*\(\s*\d+\s*\))?)\s*,", "tsql_$1('$2',", RegexOptions.IgnoreCase);
            // Only a literal TOP N at the very start is rewritten; TOP (expression), TOP ...
            // PERCENT or TOP in a subquery pass through unchanged and fail on SQLite, though SQL
            // Server accepts them.
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            return OrderBySelectList(sql);
        }

        // T-SQL matches a bare name in the closing ORDER BY against the select list first, where
        // `pers.id` answers to `id`; SQLite only against AS aliases, so such a name gets its column.
        private static string OrderBySelectList(string sql)
        {
            Match order = Regex.Match(sql, @"\border\s+by\s+([\w.,\s]+)$", RegexOptions.IgnoreCase);
            Match select = Regex.Match(sql, @"^\s*select\s", RegexOptions.IgnoreCase);
            if (!order.Success || !select.Success)
                return sql;
            var columns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int depth = 0, start = select.Length;
            bool quoted = false;
            for (int i = start; i < order.Index; i++)
            {
                if (sql[i] == '\'')
                    quoted = !quoted;
                else if (!quoted && (sql[i] == '(' || sql[i] == ')'))
                    depth += sql[i] == '(' ? 1 : -1;
                bool topLevel = !quoted && depth == 0;
                bool from = topLevel && FromClause.IsMatch(sql, i);
                if (topLevel && (sql[i] == ',' || from))
                {
                    Match column = Regex.Match(sql.Substring(start, i - start), @"^\s*(\w+\.(\w+))\s*$");
                    if (column.Success)
                        columns[column.Groups[2].Value] = column.Groups[1].Value;
                    start = i + 1;
                    if (from)
                        break;
                }
            }
            return sql.Substring(0, order.Groups[1].Index) + Regex.Replace(order.Groups[1].Value, @"(?<=^|,\s*)(\w+)\b(?!\.)",
                name => columns.TryGetValue(name.Value, out string column) ? column : name.Value);
        }

        private static string OutsideLiterals(string sql, Func<string, string> change)
        {
            string[] parts = sql.Split('\'');
            for (int i = 0; i < parts.Length; i += 2)
                parts[i] = change(parts[i]);
            return string.Join("'", parts);
        }
    }
}
