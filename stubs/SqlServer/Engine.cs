// Part of the SQL Server stand-in (see Program.cs): runs T-SQL on SQLite. It rewrites only the forms
// that the project's SQL and DBCreate.sql use and SQLite lacks, keeps CREATE PROCEDURE bodies to run
// when called, and gives each result column the SQL Server type of its declared type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    class Engine
    {
        public enum SqlType { BigInt, Int, SmallInt, Bit, Float, DateTime, NVarChar }

        public class Column { public string Name; public SqlType Type; }

        /// <summary>A statement's outcome: rows with their columns, or only a count of rows.</summary>
        public class Result { public List<Column> Columns; public List<object[]> Rows = new List<object[]>(); public long Count; }

        /// <summary>A parameter or variable, with the TDS type it came in.</summary>
        public class Variable { public string Name; public bool Output; public int Ordinal; public byte TdsType; public int Length; public object Value; }

        /// <summary>One client's SQLite connection; last_insert_rowid() stands for its @@identity.</summary>
        public class Connection : IDisposable
        {
            public SqliteConnection Sqlite;
            public void Dispose() { Sqlite.Dispose(); }
        }

        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        readonly string file;
        readonly object gate = new object();

        public Engine(string file)
        {
            this.file = file;
            using (Connection c = Open())
                Run(c, "create table if not exists sys_procedures (name text primary key, parameters text, body text)", null);
        }

        public Connection Open()
        {
            SqliteConnection sqlite = new SqliteConnection("Data Source=" + file);
            sqlite.Open();
            return new Connection { Sqlite = sqlite };
        }

        /// <summary>Runs one batch: a CREATE PROCEDURE, or statements split at semicolons.</summary>
        public List<Result> Execute(Connection c, string sql, Dictionary<string, Variable> scope)
        {
            lock (gate)
            {
                List<Result> results = new List<Result>();
                sql = StripComments(sql);
                Match proc = Regex.Match(sql, @"^\s*create\s+proc(?:edure)?\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?(.*?)\bas\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (proc.Success)
                {
                    // Insert or replace means a second CREATE PROCEDURE of the same name silently
                    // swaps in the new body here, whereas SQL Server fails because an object of
                    // that name already exists.
                    Run(c, "insert or replace into sys_procedures (name, parameters, body) values (@n, @p, @b)", null,
                        new SqliteParameter("@n", proc.Groups[1].Value.ToLowerInvariant()), new SqliteParameter("@p", proc.Groups[2].Value), new SqliteParameter("@b", proc.Groups[3].Value));
                    results.Add(new Result());
                    return results;
                }
                // Statements are separated only at semicolons, so two statements that SQL Server
                // would accept one after another without a semicolon reach SQLite here as a single
                // command text.
                foreach (string statement in Split(sql))
                    results.Add(Statement(c, statement, scope));
                return results;
            }
        }

        /// <summary>The body of a stored procedure; the call's parameters take the declared names in order when they come unnamed.</summary>
        public string ProcedureBody(Connection c, string name, List<Variable> arguments)
        {
            lock (gate)
            {
                using (SqliteCommand cmd = c.Sqlite.CreateCommand())
                {
                    cmd.CommandText = "select parameters, body from sys_procedures where name = @n";
                    cmd.Parameters.AddWithValue("@n", Regex.Replace(name, @"^(\[?dbo\]?\.)", "", RegexOptions.IgnoreCase).Trim('[', ']').ToLowerInvariant());
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read()) throw new Exception("Could not find stored procedure '" + name + "'.");
                        MatchCollection declared = Regex.Matches(reader.GetString(0), @"@\w+");
                        for (int i = 0; i < arguments.Count && i < declared.Count; i++)
                            if (string.IsNullOrEmpty(arguments[i].Name)) arguments[i].Name = declared[i].Value;
                        return reader.GetString(1);
                    }
                }
            }
        }

        Result Statement(Connection c, string statement, Dictionary<string, Variable> scope)
        {
            Match declare = Regex.Match(statement, @"^\s*declare\s+(@\w+)\s", RegexOptions.IgnoreCase);
            if (declare.Success)
            {
                scope[declare.Groups[1].Value] = new Variable { Name = declare.Groups[1].Value };
                return new Result();
            }
            // An IDENTITY column keeps its declared type; a trigger numbers it from the rowid, so
            // last_insert_rowid() gives its value.
            Match table = Regex.Match(statement, @"^\s*create\s+table\s+(?:\[?dbo\]?\.)?\[?(\w+)\]?", RegexOptions.IgnoreCase);
            // The seed and increment inside IDENTITY(...) are dropped, so values follow the SQLite
            // rowid, whereas SQL Server starts at the seed and steps by the increment.
            Match identity = Regex.Match(statement, @"\[?(\w+)\]?\s+\[?(bigint|int|smallint)\]?\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", RegexOptions.IgnoreCase);
            if (table.Success && identity.Success)
            {
                Result created = Run(c, Translate(statement.Remove(identity.Index, identity.Length).Insert(identity.Index, identity.Groups[1].Value + " " + identity.Groups[2].Value)), scope);
                string t = table.Groups[1].Value, k = identity.Groups[1].Value;
                Run(c, "create trigger " + t + "_identity after insert on " + t + " when new." + k + " is null begin update " + t + " set " + k + " = new.rowid where rowid = new.rowid; end", null);
                return created;
            }
            // "select @v = expr from ..." and "set @v = expr" fill a variable with the last row's value.
            Match assign = Regex.Match(statement, @"^\s*(?:select|set)\s+(@\w+)\s*=\s*(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (assign.Success)
            {
                Result values = Run(c, "select " + Translate(assign.Groups[2].Value), scope);
                Variable target;
                if (!scope.TryGetValue(assign.Groups[1].Value, out target))
                    throw new Exception("Must declare the scalar variable \"" + assign.Groups[1].Value + "\".");
                if (values.Rows.Count > 0) target.Value = values.Rows[values.Rows.Count - 1][0];
                return new Result { Count = values.Rows.Count };
            }
            return Run(c, Translate(statement), scope);
        }

        /// <summary>Rewrites the T-SQL forms that SQLite lacks.</summary>
        static string Translate(string sql)
        {
            sql = Regex.Replace(sql, @"\[?dbo\]?\.", "", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"^(\s*delete)\s+(?!from\b)", "$1 from ", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@identity", "last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            return sql;
        }

        /// <summary>Drops -- comments outside quotes.</summary>
        static string StripComments(string sql)
        {
            StringBuilder result = new StringBuilder();
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char ch = sql[i];
                if (quote != '\0') { if (ch == quote) quote = '\0'; }
                else if (ch == '\'' || ch == '"') quote = ch;
                else if (ch == '[') quote = ']';
                else if (ch == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    continue;
                }
                result.Append(ch);
            }
            return result.ToString();
        }

        /// <summary>Splits a batch at semicolons outside quotes and brackets.</summary>
        static List<string> Split(string sql)
        {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            char quote = '\0';
            foreach (char ch in sql)
            {
                if (quote != '\0') { if (ch == quote) quote = '\0'; }
                else if (ch == '\'' || ch == '"') quote = ch;
                else if (ch == '[') quote = ']';
                else if (ch == ';') { parts.Add(current.ToString()); current.Clear(); continue; }
                current.Append(ch);
            }
            parts.Add(current.ToString());
            return parts.FindAll(p => p.Trim().Length > 0);
        }

        Result Run(Connection c, string sql, Dictionary<string, Variable> scope, params SqliteParameter[] extra)
        {
            using (SqliteCommand cmd = c.Sqlite.CreateCommand())
            {
                cmd.CommandText = sql;
                if (scope != null)
                    foreach (Variable v in scope.Values)
                        cmd.Parameters.AddWithValue(v.Name.StartsWith("@") ? v.Name : "@" + v.Name, Bind(v.Value));
                cmd.Parameters.AddRange(extra);
                Result result = new Result();
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.FieldCount > 0)
                    {
                        result.Columns = new List<Column>();
                        string[] declared = new string[reader.FieldCount];
                        for (int i = 0; i < declared.Length; i++) declared[i] = DeclaredType(reader, i);
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                            {
                                row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                                if (declared[i] == null && row[i] != null) declared[i] = reader.GetDataTypeName(i);
                            }
                            result.Rows.Add(row);
                        }
                        for (int i = 0; i < reader.FieldCount; i++)
                            result.Columns.Add(new Column { Name = reader.GetName(i), Type = TypeOfDeclared(declared[i] ?? "varchar") });
                        result.Count = result.Rows.Count;
                    }
                    else result.Count = Math.Max(0, reader.RecordsAffected);
                }
                return result;
            }
        }

        static string DeclaredType(SqliteDataReader reader, int i)
        {
            try { return reader.GetDataTypeName(i); } catch (InvalidOperationException) { return null; }
        }

        static object Bind(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is bool) return (bool)value ? 1 : 0;
            return value;
        }

        /// <summary>The SQL Server type of a column from its declared type, or of an expression from its value.</summary>
        static SqlType TypeOfDeclared(string declared)
        {
            string t = Regex.Replace(declared.ToLowerInvariant(), @"[\[\]]|\(.*\)", "").Trim();
            switch (t)
            {
                case "bigint": case "integer": return SqlType.BigInt;
                case "int": return SqlType.Int;
                case "smallint": return SqlType.SmallInt;
                case "bit": return SqlType.Bit;
                case "float": case "real": return SqlType.Float;
                case "datetime": return SqlType.DateTime;
                default: return SqlType.NVarChar;
            }
        }

        public static SqlType TypeOfTds(byte tds, int length)
        {
            switch (tds)
            {
                // An intn parameter of length 1, which TDS uses for tinyint, falls to SmallInt
                // here.
                case 0x26: return length == 8 ? SqlType.BigInt : length == 4 ? SqlType.Int : SqlType.SmallInt;
                case 0x68: return SqlType.Bit;
                case 0x6D: return SqlType.Float;
                case 0x6F: return SqlType.DateTime;
                default: return SqlType.NVarChar;
            }
        }

        public static long ToLong(object value)
        {
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is string) return (long)double.Parse((string)value, CultureInfo.InvariantCulture);
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        public static DateTime ToDateTime(object value)
        {
            if (value is DateTime) return (DateTime)value;
            return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        public static string ToText(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
