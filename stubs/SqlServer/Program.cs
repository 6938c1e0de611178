// A stand-in for Microsoft SQL Server holding the MIP tables, for running and testing the program on Linux.
// It keeps the tables in an in-memory SQLite database, built fresh at each start from schema.sql (beside
// the program) and the .sql files named on the command line, and answers TDS 7.4 clients (see Tds.cs).
// Usage: dotnet MipSqlServer.dll PORT [file.sql ...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using SQLitePCL;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 1 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: MipSqlServer PORT [file.sql ...]");
            return 2;
        }
        var db = new Database();
        var files = new List<string> { Path.Combine(AppContext.BaseDirectory, "schema.sql") };
        files.AddRange(args.Skip(1));
        foreach (string file in files)
        {
            db.Execute(File.ReadAllText(file), null, out string error);
            if (error != null)
            {
                Console.Error.WriteLine(file + ": " + error);
                return 1;
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on " + port);
        int spid = 50;
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            var connection = new TdsConnection(client, db, (ushort)Interlocked.Increment(ref spid));
            new Thread(connection.Run) { IsBackground = true }.Start();
        }
    }
}

enum ColType { Int, BigInt, Decimal, DateTime, NVarChar }

// The outcome of one statement: a result set (Names != null) and/or a row count (Count != null).
class Result
{
    public string[] Names;
    public ColType[] Types;
    public List<object[]> Rows = new List<object[]>();
    public long? Count;
}

class Database
{
    readonly SqliteConnection connection = new SqliteConnection("Data Source=:memory:");
    readonly object gate = new object();

    public Database() { connection.Open(); }

    // Runs a batch of statements, binding parameters by name ("@x"). Returns the results of the
    // statements that ran; error is the SQLite message of the statement that failed, if any.
    public List<Result> Execute(string sql, Dictionary<string, object> parameters, out string error)
    {
        sql = Translate(sql);
        var results = new List<Result>();
        error = null;
        lock (gate)
        {
            sqlite3 db = connection.Handle;
            while (true)
            {
                if (raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt stmt, out string tail) != raw.SQLITE_OK)
                {
                    error = raw.sqlite3_errmsg(db).utf8_to_string();
                    break;
                }
                if (stmt.IsInvalid) break; // nothing but blanks or comments left
                string text = sql.Substring(0, sql.Length - tail.Length);
                sql = tail;
                using (stmt)
                {
                    Bind(stmt, parameters);
                    Result result = Step(db, stmt, text, out error);
                    if (error != null) break;
                    results.Add(result);
                }
            }
        }
        return results;
    }

    static void Bind(sqlite3_stmt stmt, Dictionary<string, object> parameters)
    {
        for (int i = 1; i <= raw.sqlite3_bind_parameter_count(stmt); i++)
        {
            string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
            object value = null;
            if (name == null || parameters == null || !parameters.TryGetValue(name, out value) || value == null)
                raw.sqlite3_bind_null(stmt, i);
            else if (value is DateTime d)
                raw.sqlite3_bind_text(stmt, i, d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            else if (value is long || value is int || value is short || value is byte)
                raw.sqlite3_bind_int64(stmt, i, Convert.ToInt64(value));
            else if (value is decimal m)
                raw.sqlite3_bind_double(stmt, i, (double)m);
            else
                raw.sqlite3_bind_text(stmt, i, Convert.ToString(value, CultureInfo.InvariantCulture));
        }
    }

    static Result Step(sqlite3 db, sqlite3_stmt stmt, string text, out string error)
    {
        error = null;
        var result = new Result();
        int columns = raw.sqlite3_column_count(stmt);
        int rc;
        while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
        {
            var row = new object[columns];
            for (int i = 0; i < columns; i++)
            {
                switch (raw.sqlite3_column_type(stmt, i))
                {
                    case raw.SQLITE_NULL: row[i] = null; break;
                    case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(stmt, i); break;
                    case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(stmt, i); break;
                    default: row[i] = raw.sqlite3_column_text(stmt, i).utf8_to_string(); break;
                }
            }
            result.Rows.Add(row);
        }
        if (rc != raw.SQLITE_DONE)
        {
            error = raw.sqlite3_errmsg(db).utf8_to_string();
            return null;
        }
        if (columns > 0)
        {
            result.Names = new string[columns];
            result.Types = new ColType[columns];
            for (int i = 0; i < columns; i++)
            {
                result.Names[i] = raw.sqlite3_column_name(stmt, i).utf8_to_string();
                string declared = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                result.Types[i] = TypeOf(declared, result.Rows.Select(r => r[i]).Where(v => v != null).ToList());
            }
            result.Count = result.Rows.Count;
        }
        else if (Regex.IsMatch(text, @"^\s*(insert|update|delete|replace)\b", RegexOptions.IgnoreCase))
            result.Count = raw.sqlite3_changes(db);
        return result;
    }

    static readonly Regex DateText = new Regex(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$");

    // The SQL Server type of a column: from its declared type if SQLite knows one (a plain column),
    // else from its values (an expression): any REAL makes it DECIMAL, else the first value decides.
    static ColType TypeOf(string declared, List<object> values)
    {
        bool big = values.Any(v => v is long l && (l < int.MinValue || l > int.MaxValue));
        if (declared != null)
        {
            string d = declared.ToUpperInvariant();
            if (d.Contains("INT")) return big ? ColType.BigInt : ColType.Int;
            if (d.Contains("DATE") || d.Contains("TIME")) return ColType.DateTime;
            if (new[] { "REAL", "FLOA", "DOUB", "DEC", "NUM", "MONEY" }.Any(d.Contains)) return ColType.Decimal;
            return ColType.NVarChar;
        }
        if (values.Any(v => v is double)) return ColType.Decimal;
        object first = values.FirstOrDefault();
        if (first is long) return big ? ColType.BigInt : ColType.Int;
        if (first is string s && DateText.IsMatch(s)) return ColType.DateTime;
        return ColType.NVarChar;
    }

    static readonly Regex DateLiteral = new Regex(
        @"'(\d{4})-(\d{1,2})-(\d{1,2})(?:[ T](\d{1,2}):(\d{1,2})(?::(\d{1,2}))?(?:\.\d*)?)?'");
    static readonly Regex UpdateFrom = new Regex(
        @"\bupdate\s+(\w+)\s+set\s+([^;]+?)\s+from\s+\1\b([^;]*)", RegexOptions.IgnoreCase);

    // Brings the T-SQL that the client sends to SQLite's dialect:
    // date literals like '2016-7-1' become '2016-07-01 00:00:00' (the form datetimes are stored in), and
    // "update t set t.c = v from t join ... where ..." becomes an update of the rows of t that the join selects.
    public static string Translate(string sql)
    {
        sql = DateLiteral.Replace(sql, m =>
        {
            int Part(int g) => m.Groups[g].Success ? int.Parse(m.Groups[g].Value) : 0;
            try
            {
                var d = new DateTime(Part(1), Part(2), Part(3), Part(4), Part(5), Part(6));
                return "'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            }
            catch (ArgumentOutOfRangeException) { return m.Value; }
        });
        return UpdateFrom.Replace(sql, m =>
        {
            string table = m.Groups[1].Value;
            string set = Regex.Replace(m.Groups[2].Value, @"\b" + table + @"\.", "", RegexOptions.IgnoreCase);
            return "update " + table + " set " + set + " where rowid in (select " + table + ".rowid from "
                + table + m.Groups[3].Value + ")";
        });
    }
}
