// Stand-in for SQL Server's osql.exe, which is not to be had here. It runs the batches of the -i
// script, split at GO lines, against server /S and database /d as user -U with password -P (or -E),
// through System.Data.SqlClient, and prints what the server answers, errors included.
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text;

namespace OsqlStandIn
{
    /// <summary>
    /// Unlike osql, which then uses the login's default database, this stub connects to master when
    /// /d is not given.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            Dictionary<char, string> options = new Dictionary<char, string>();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a.Length < 2 || (a[0] != '-' && a[0] != '/')) continue;
                char key = a[1];
                string value = a.Substring(2);
                if (value.Length == 0 && key != 'E' && i + 1 < args.Length) value = args[++i];
                options[key] = value.Trim('"');
            }
            string server, database, user, password, input;
            options.TryGetValue('S', out server);
            options.TryGetValue('d', out database);
            options.TryGetValue('U', out user);
            options.TryGetValue('P', out password);
            if (!options.TryGetValue('i', out input))
            {
                Console.WriteLine("usage: osql /S server /d database -U user -P password /i script");
                return 1;
            }
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server ?? "localhost";
            builder.InitialCatalog = database ?? "master";
            if (options.ContainsKey('E')) builder.IntegratedSecurity = true;
            else { builder.UserID = user ?? ""; builder.Password = password ?? ""; }
            int failures = 0;
            try
            {
                using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
                {
                    connection.Open();
                    foreach (string batch in Batches(File.ReadAllText(input)))
                    {
                        try
                        {
                            using (SqlCommand command = new SqlCommand(batch, connection))
                            using (SqlDataReader reader = command.ExecuteReader())
                            {
                                do
                                {
                                    int rows = 0;
                                    while (reader.Read()) { rows++; PrintRow(reader); }
                                    if (reader.FieldCount > 0) Console.WriteLine("({0} rows affected)", rows);
                                } while (reader.NextResult());
                                if (reader.RecordsAffected > 0) Console.WriteLine("({0} rows affected)", reader.RecordsAffected);
                            }
                        }
                        catch (SqlException ex)
                        {
                            failures++;
                            foreach (SqlError error in ex.Errors)
                                Console.WriteLine("Msg {0}, Level {1}, State {2}, Server {3}, Line {4}\n{5}", error.Number, error.Class, error.State, error.Server, error.LineNumber, error.Message);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                Console.WriteLine("[SQL Server]" + ex.Message);
                return 1;
            }
            // A batch that raised a SqlException makes this stub exit with 1, while osql itself
            // sets a nonzero error level for batch errors only when given -b.
            return failures == 0 ? 0 : 1;
        }

        static List<string> Batches(string script)
        {
            List<string> batches = new List<string>();
            StringBuilder current = new StringBuilder();
            foreach (string line in script.Split('\n'))
            {
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase))
                {
                    if (current.ToString().Trim().Length > 0) batches.Add(current.ToString());
                    current.Clear();
                }
                else current.Append(line.TrimEnd('\r')).Append('\n');
            }
            if (current.ToString().Trim().Length > 0) batches.Add(current.ToString());
            return batches;
        }

        /// <summary>
        /// Each row prints as its values joined by single spaces, with no column headings or
        /// separator line, unlike osql, which prints headings above results by default.
        /// </summary>
        static void PrintRow(SqlDataReader reader)
        {
            string[] values = new string[reader.FieldCount];
            for (int i = 0; i < values.Length; i++) values[i] = Convert.ToString(reader.GetValue(i));
            Console.WriteLine(string.Join(" ", values));
        }
    }
}
