// Stands in for Microsoft SQL Server: one session's SQLite connection, running translated T-SQL and typing the results
// by the SQL Server types the tables declare.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

record Column(string Name, string Type);

class Result
{
	public List<Column> Columns;        // null: the statement returns no rows
	public List<object[]> Rows = new();
	public ushort Command;
	public long Count = -1;             // -1: no row count (DDL, SET ...)
}

class Db : IDisposable
{
	public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
	readonly string path;
	SqliteConnection conn;

	public Db(string path)
	{
		this.path = path;
		Open();
	}

	void Open()
	{
		conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false, DefaultTimeout = 30 }.ToString());
		conn.Open();
		// getdate and sysdatetime both give local time as text to the millisecond, while SQL
		// Server's datetime rounds to 1/300 second and SYSDATETIME returns datetime2 to 100 ns.
		conn.CreateFunction("getdate", () => DateTime.Now.ToString(DateFormat, Inv), false);
		conn.CreateFunction("getutcdate", () => DateTime.UtcNow.ToString(DateFormat, Inv), false);
		conn.CreateFunction("sysdatetime", () => DateTime.Now.ToString(DateFormat, Inv), false);
		conn.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant(), false);
		Exec("PRAGMA busy_timeout = 30000");
	}

	// A pooled SqlConnection handed out again: drop what the last user left (temp tables).
	public void Reset()
	{
		conn.Dispose();
		Open();
	}

	public void Exec(string sql)
	{
		using var cmd = conn.CreateCommand();
		cmd.CommandText = sql;
		cmd.ExecuteNonQuery();
	}

	public IEnumerable<Result> Run(string tsql, IDictionary<string, object> parameters)
	{
		foreach (var st in TSql.Translate(tsql))
		{
			var result = new Result { Command = st.Command };
			if (!st.Skip) Execute(st, parameters, result);
			yield return result;
		}
	}

	void Execute(Statement st, IDictionary<string, object> parameters, Result result)
	{
		using var cmd = conn.CreateCommand();
		cmd.CommandText = st.Sql;
		foreach (var p in parameters) cmd.Parameters.AddWithValue(p.Key, p.Value);
		using var reader = cmd.ExecuteReader();
		if (reader.FieldCount == 0)
		{
			if (st.Command != 0) result.Count = reader.RecordsAffected;
			return;
		}
		var declared = Enumerable.Range(0, reader.FieldCount).Select(reader.GetDataTypeName).ToArray();
		var raw = new List<object[]>();
		while (reader.Read())
		{
			var row = new object[reader.FieldCount];
			reader.GetValues(row);
			raw.Add(row);
		}
		result.Columns = new List<Column>();
		for (int i = 0; i < declared.Length; i++)
		{
			string item = st.Items.Count == declared.Length ? st.Items[i] : "";
			result.Columns.Add(new Column(reader.GetName(i), TypeOf(declared[i], item, raw.Select(r => r[i]).FirstOrDefault(v => v is not DBNull))));
		}
		foreach (var row in raw)
			result.Rows.Add(row.Select((v, i) => Convert(v, result.Columns[i].Type)).ToArray());
		result.Count = result.Rows.Count;
	}

	static readonly Regex Cast = new(@"^CAST\s*\(.*\bAS\s+(\w+)[^)]*\)\s*(AS\s+\S+)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

	// The SQL Server type of a result column: its table column's declared type, else from the expression or the value.
	static string TypeOf(string declared, string item, object sample)
	{
		if (Regex.IsMatch(item, @"^(GETDATE|GETUTCDATE|SYSDATETIME)\s*\(", RegexOptions.IgnoreCase)) return "datetime";
		if (Regex.IsMatch(item, @"^NEWID\s*\(", RegexOptions.IgnoreCase)) return "uniqueidentifier";
		if (Cast.Match(item) is { Success: true } m) declared = m.Groups[1].Value;
		// Any type not recognised below, and a column with no declared type holding only nulls, is
		// reported as nvarchar, where SQL Server reports the actual type.
		if (declared is null or "INTEGER" or "REAL" or "TEXT" or "BLOB")  // no declared type: SQLite's storage class
			declared = sample switch { long => "int", double => "float", byte[] => "varbinary", string => "nvarchar", _ => declared ?? "nvarchar" };
		string t = declared.ToLowerInvariant();
		return t switch
		{
			"int" or "integer" or "tinyint" or "smallint" or "bigint" or "bit" or "uniqueidentifier" or "float" => t == "integer" ? "int" : t,
			"real" or "double" => "float",
			"datetime" or "datetime2" or "smalldatetime" or "date" => "datetime",
			"decimal" or "numeric" or "money" or "smallmoney" => "decimal",
			"varbinary" or "binary" or "image" or "blob" => "varbinary",
			_ => "nvarchar"
		};
	}

	/// <summary>
	/// Decimal values come back from SQLite as integers or doubles, so digits beyond a double's
	/// precision are lost, where SQL Server's decimal keeps them exactly.
	/// </summary>
	static object Convert(object v, string type)
	{
		if (v is DBNull) return v;
		return type switch
		{
			"int" => System.Convert.ToInt32(v, Inv),
			"tinyint" => System.Convert.ToByte(v, Inv),
			"smallint" => System.Convert.ToInt16(v, Inv),
			"bigint" => System.Convert.ToInt64(v, Inv),
			"bit" => v is string s ? s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) : System.Convert.ToInt64(v, Inv) != 0,
			"datetime" => DateTime.Parse(System.Convert.ToString(v, Inv), Inv),
			"uniqueidentifier" => v is byte[] b ? new Guid(b) : Guid.Parse(System.Convert.ToString(v, Inv)),
			"decimal" => System.Convert.ToDecimal(v, Inv),
			"float" => System.Convert.ToDouble(v, Inv),
			"varbinary" => v as byte[] ?? System.Text.Encoding.UTF8.GetBytes(System.Convert.ToString(v, Inv)),
			_ => System.Convert.ToString(v, Inv)
		};
	}

	// A parameter value as SQLite stores it here: dates as sortable text, GUIDs as upper-case text, bits as 0/1.
	public static object Bind(object v) => v switch
	{
		null => DBNull.Value,
		bool b => b ? 1L : 0L,
		DateTime d => d.ToString(DateFormat, Inv),
		Guid g => g.ToString().ToUpperInvariant(),
		decimal m => (double)m,
		_ => v
	};

	public void Dispose() => conn.Dispose();
}
