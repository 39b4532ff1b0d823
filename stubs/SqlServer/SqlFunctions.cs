// Stand-in for SQL Server: the T-SQL functions this project calls (getdate, YEAR, MONTH, convert,
// DATEADD, DATEDIFF) registered on SQLite, and the conversions of values between TDS and SQLite.
// Dates are kept as text 'yyyy-MM-dd HH:mm:ss.fff'; the number 0 stands for 1900-01-01.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class SqlFunctions
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        /// <summary>The date the number 0 stands for, in T-SQL and in TDS datetime values.</summary>
        public static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        private static readonly Regex DatePattern = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}(\.\d+)?$");

        public static void Register(SqliteConnection cn)
        {
            cn.CreateFunction("getdate", () => DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
            cn.CreateFunction("year", (object d) => ToDate(d)?.Year);
            cn.CreateFunction("month", (object d) => ToDate(d)?.Month);
            cn.CreateFunction("tsql_convert", (string type, object value) => Convert(type, value, null));
            cn.CreateFunction("tsql_convert", (string type, object value, object style) => Convert(type, value, style));
            cn.CreateFunction("tsql_dateadd", (string part, object n, object date) => DateAdd(part, n, date));
            cn.CreateFunction("tsql_datediff", (string part, object a, object b) => DateDiff(part, a, b));
        }

        private static bool IsNull(object v)
        {
            return v == null || v is DBNull;
        }

        public static DateTime? ToDate(object v)
        {
            if (IsNull(v)) return null;
            if (v is DateTime) return (DateTime)v;
            if (v is long || v is int || v is double) return Base1900.AddDays(System.Convert.ToDouble(v));
            string s = System.Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
            DateTime d;
            if (DateTime.TryParseExact(s, new[] { DateFormat, "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss.fff" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d;
            return DateTime.Parse(s, CultureInfo.InvariantCulture);
        }

        public static decimal ToDecimal(object v)
        {
            if (v is string) return decimal.Parse((string)v, CultureInfo.InvariantCulture);
            return System.Convert.ToDecimal(v, CultureInfo.InvariantCulture);
        }

        public static string ToText(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
            return System.Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        /// <summary>A parameter's value as SQLite keeps it.</summary>
        public static object ToSqlite(object v)
        {
            if (IsNull(v)) return DBNull.Value;
            if (v is DateTime) return ToText(v);
            if (v is decimal || v is float) return System.Convert.ToDouble(v);
            return v;
        }

        /// <summary>The type of a computed column, from its values.</summary>
        public static ColumnType InferType(IEnumerable<object> values)
        {
            List<object> present = values.Where(v => !IsNull(v)).ToList();
            if (present.Count == 0) return new ColumnType { Name = "nvarchar", Length = 4000 };
            if (present.All(v => v is long)) return new ColumnType { Name = "bigint" };
            if (present.All(v => v is long || v is double)) return new ColumnType { Name = "float" };
            if (present.All(v => v is byte[])) return new ColumnType { Name = "varbinary" };
            if (present.All(v => v is string && DatePattern.IsMatch((string)v))) return new ColumnType { Name = "datetime" };
            return new ColumnType { Name = "nvarchar", Length = 4000 };
        }

        /// <summary>
        /// convert(type, value[, style]). Style 121 gives 'yyyy-mm-dd hh:mi:ss.mmm'; style 112
        /// gives yyyymmdd, as a number, since T-SQL turns it into one where this project compares
        /// it with a number.
        /// </summary>
        private static object Convert(string type, object value, object style)
        {
            if (IsNull(value)) return null;
            string t = type.ToLowerInvariant();
            int s = IsNull(style) ? 0 : System.Convert.ToInt32(style);
            if (t.StartsWith("datetime") || t == "date")
                return ToText(s == 112 ? DateTime.ParseExact(ToText(value).Trim(), "yyyyMMdd", CultureInfo.InvariantCulture) : ToDate(value).Value);
            if (t.Contains("char"))
            {
                if (s == 121) return ToText(ToDate(value).Value);
                if (s == 112) return long.Parse(ToDate(value).Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                return ToText(value);
            }
            if (t.Contains("int")) return System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
            // Any other type, decimal included, comes back as a double, without the exact decimal
            // value SQL Server gives.
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        private static string DateAdd(string part, object n, object date)
        {
            DateTime? d = ToDate(date);
            if (d == null || IsNull(n)) return null;
            int k = System.Convert.ToInt32(n);
            switch (part.ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": d = d.Value.AddYears(k); break;
                case "m": case "mm": case "month": d = d.Value.AddMonths(k); break;
                case "hh": case "hour": d = d.Value.AddHours(k); break;
                case "mi": case "n": case "minute": d = d.Value.AddMinutes(k); break;
                // Parts not listed, such as week, second or quarter, add days here, while SQL
                // Server adds that unit.
                default: d = d.Value.AddDays(k); break;
            }
            return ToText(d.Value);
        }

        private static long? DateDiff(string part, object a, object b)
        {
            DateTime? x = ToDate(a), y = ToDate(b);
            if (x == null || y == null) return null;
            switch (part.ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return y.Value.Year - x.Value.Year;
                case "m": case "mm": case "month": return (y.Value.Year - x.Value.Year) * 12 + y.Value.Month - x.Value.Month;
                // Every other part, hour and minute included, counts days here, where SQL Server
                // counts the boundaries of that unit.
                default: return (long)(y.Value.Date - x.Value.Date).TotalDays;
            }
        }
    }
}
