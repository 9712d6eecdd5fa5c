// Stands in for Microsoft SQL Server: turns the T-SQL the project uses into SQLite statements, token by token.
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

// Kind: ' ' space or comment, 's' string, 'i' word, 'q' quoted name, 'n' number, 'p' @param, 'v' @@variable, 'o' punctuation
record Tok(char Kind, string Text)
{
	public string Up => Text.ToUpperInvariant();
}

class Statement
{
	public string Sql = "";
	public ushort Command;              // DONE token CurCmd: 0xC1 select, 0xC3 insert, 0xC4 delete, 0xC5 update, 0 other
	public bool Skip;                   // SET, USE, PRINT: nothing to run
	public List<string> Items = new();  // top-level select list of the last SELECT, to type expression columns
}

static class TSql
{
	/// <summary>
	/// GO is a separator for client tools, which SQL Server itself would reject as syntax; here it
	/// splits the script into batches.
	/// </summary>
	static readonly Regex Go = new(@"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
	static readonly HashSet<string> Sets = new() { "NOCOUNT", "ANSI_NULLS", "QUOTED_IDENTIFIER", "IDENTITY_INSERT", "XACT_ABORT", "ANSI_PADDING", "DATEFORMAT", "ARITHABORT" };

	public static List<Statement> Translate(string tsql)
	{
		var result = new List<Statement>();
		foreach (var batch in Go.Split(tsql))
			foreach (var toks in Split(Tokenize(batch)))
				result.Add(Rewrite(toks));
		return result;
	}

	public static List<Tok> Tokenize(string s)
	{
		var list = new List<Tok>();
		int i = 0;
		while (i < s.Length)
		{
			char c = s[i];
			int j = i + 1;
			char kind;
			string text;
			if (char.IsWhiteSpace(c)) { while (j < s.Length && char.IsWhiteSpace(s[j])) j++; kind = ' '; text = " "; }
			else if (c == '-' && At(s, j, '-')) { while (j < s.Length && s[j] != '\n') j++; kind = ' '; text = " "; }
			else if (c == '/' && At(s, j, '*')) { j = s.IndexOf("*/", j + 1, StringComparison.Ordinal); j = j < 0 ? s.Length : j + 2; kind = ' '; text = " "; }
			else if (c == '\'' || ((c == 'N' || c == 'n') && At(s, j, '\'')))
			{
				if (c != '\'') { i++; j++; }
				while (j < s.Length && !(s[j] == '\'' && !At(s, j + 1, '\''))) j += s[j] == '\'' ? 2 : 1;
				j = Math.Min(j + 1, s.Length); kind = 's'; text = s[i..j];
			}
			else if (c == '[' || c == '"')
			{
				char end = c == '[' ? ']' : '"';
				var name = new StringBuilder();
				while (j < s.Length && !(s[j] == end && !At(s, j + 1, end))) { name.Append(s[j]); j += s[j] == end ? 2 : 1; }
				j = Math.Min(j + 1, s.Length); kind = 'q'; text = Quote(name.ToString());
			}
			else if (c == '#') { while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '#')) j++; kind = 'q'; text = Quote(s[i..j]); }
			else if (c == '@')
			{
				bool global = At(s, j, '@');
				if (global) j++;
				while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '$' || s[j] == '#' || s[j] == '@')) j++;
				kind = global ? 'v' : 'p'; text = s[i..j].ToLowerInvariant();  // parameter names match case-insensitively
			}
			else if (char.IsLetter(c) || c == '_') { while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '$')) j++; kind = 'i'; text = s[i..j]; }
			else if (char.IsDigit(c) || (c == '.' && j < s.Length && char.IsDigit(s[j]))) { while (j < s.Length && (char.IsDigit(s[j]) || s[j] == '.')) j++; kind = 'n'; text = s[i..j]; }
			else { kind = 'o'; text = c.ToString(); }
			list.Add(new Tok(kind, text));
			i = j;
		}
		return list;
	}

	static bool At(string s, int i, char c) => i < s.Length && s[i] == c;

	static string Quote(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

	// Statements end at ';' or, for scripts written without them, where a new CREATE/INSERT/... starts at depth 0.
	static IEnumerable<List<Tok>> Split(List<Tok> toks)
	{
		var cur = new List<Tok>();
		int depth = 0;
		Tok prev = null;
		foreach (var t in toks)
		{
			if (t.Kind == 'o' && t.Text == "(") depth++;
			if (t.Kind == 'o' && t.Text == ")") depth--;
			bool afterName = prev != null && (prev.Kind == 'q' || prev.Kind == 'i' && prev.Up is not ("ON" or "OFF"));
			bool start = depth == 0 && t.Kind == 'i' && prev != null && t.Up switch
			{
				"CREATE" or "INSERT" => true,
				"UPDATE" or "DELETE" => prev.Up is not ("ON" or "FOR"),
				"DROP" or "ALTER" or "SET" => !afterName,
				_ => false
			};
			if (t.Kind == 'o' && t.Text == ";" && depth == 0 || start)
			{
				if (cur.Any(x => x.Kind != ' ')) yield return cur;
				cur = new List<Tok>();
				prev = null;
				if (!start) continue;
			}
			cur.Add(t);
			if (t.Kind != ' ') prev = t;
		}
		if (cur.Any(x => x.Kind != ' ')) yield return cur;
	}

	static Statement Rewrite(List<Tok> t)
	{
		var st = new Statement();
		// plain word-level changes
		for (int i = 0; i < t.Count; i++)
		{
			// The renamed functions differ from SQL Server's: LENGTH counts trailing spaces that
			// LEN ignores, last_insert_rowid() is per connection rather than per scope, and
			// changes() ignores rows a SELECT returned, which @@ROWCOUNT counts.
			var x = t[i];
			if ((x.Kind == 'i' || x.Kind == 'q') && x.Up.Trim('"') == "DBO" && Next(t, i) is int d && t[d].Text == ".") { t[i] = Blank; t[d] = Blank; continue; }
			if (x.Kind == 'i' && (x.Up == "CLUSTERED" || x.Up == "NONCLUSTERED" || x.Up == "ROWGUIDCOL")) t[i] = Blank;
			else if (x.Kind == 'i' && x.Up == "ISNULL") t[i] = new Tok('i', "IFNULL");
			else if (x.Kind == 'i' && x.Up == "LEN") t[i] = new Tok('i', "LENGTH");
			else if (x.Kind == 'i' && x.Up == "SCOPE_IDENTITY") t[i] = new Tok('i', "last_insert_rowid");
			else if (x.Kind == 'v' && x.Text == "@@identity") t[i] = new Tok('i', "last_insert_rowid()");
			else if (x.Kind == 'v' && x.Text == "@@rowcount") t[i] = new Tok('i', "changes()");
		}
		int first = Next(t, -1) ?? 0;
		string head = t[first].Up;
		int second = Next(t, first) ?? first;
		switch (head)
		{
			// These SET options are dropped, not applied: NOCOUNT ON leaves row counts in the
			// results, and identity columns take explicit values without IDENTITY_INSERT ON, which
			// SQL Server requires.
			case "SET" when Sets.Contains(t[second].Up):
			case "USE":
			case "PRINT":
				st.Skip = true;
				return st;
			case "BEGIN":
			case "COMMIT":
			case "ROLLBACK":
				// Only the keyword is kept, so a transaction name is dropped, and a bare BEGIN,
				// which opens a block in T-SQL, starts a transaction in SQLite.
				st.Sql = head;
				return st;
			case "SELECT":
			case "WITH":
				st.Command = 0xC1;
				break;
			case "INSERT":
				st.Command = 0xC3;
				if (t[second].Up != "INTO") t.Insert(first + 1, new Tok('i', " INTO"));
				break;
			case "UPDATE":
				st.Command = 0xC5;
				break;
			case "DELETE":
				st.Command = 0xC4;
				if (t[second].Up != "FROM") t.Insert(first + 1, new Tok('i', " FROM"));
				break;
			case "CREATE" when t[second].Up == "TABLE":
				CreateTable(t, second);
				break;
		}
		if (st.Command is 0xC3 or 0xC4 or 0xC5) Output(t);
		Top(t);
		st.Items = SelectItems(t);
		st.Sql = string.Concat(t.Select(x => x.Text)).Trim();
		return st;
	}

	static readonly Tok Blank = new(' ', "");

	static int? Next(List<Tok> t, int i)
	{
		for (i++; i < t.Count; i++) if (t[i].Kind != ' ') return i;
		return null;
	}

	static bool Is(List<Tok> t, int i, string text) => i < t.Count && t[i].Kind != 's' && t[i].Kind != 'q' && t[i].Up == text;

	// OUTPUT INSERTED.* / DELETED.col, ... becomes SQLite's RETURNING at the end of the statement.
	static void Output(List<Tok> t)
	{
		int depth = 0;
		for (int i = 0; i < t.Count; i++)
		{
			if (t[i].Text == "(") depth++;
			if (t[i].Text == ")") depth--;
			if (depth != 0 || !Is(t, i, "OUTPUT")) continue;
			var items = new StringBuilder();
			int j = i + 1;
			for (; j < t.Count; j++)
			{
				if (t[j].Text == "(") depth++;
				if (t[j].Text == ")") depth--;
				if (depth == 0 && t[j].Kind == 'i' && (t[j].Up is "VALUES" or "WHERE" or "SELECT" or "FROM" or "DEFAULT")) break;
				// With the INSERTED/DELETED prefix gone, RETURNING gives the row after the change,
				// so DELETED.col in an UPDATE yields the new value where SQL Server gives the old.
				if (t[j].Kind == 'i' && (t[j].Up is "INSERTED" or "DELETED") && Next(t, j) is int d && t[d].Text == ".") { j = d; continue; }
				items.Append(t[j].Text);
			}
			t.RemoveRange(i, j - i);
			t.AddRange(new[] { new Tok(' ', " "), new Tok('i', "RETURNING"), new Tok(' ', " "), new Tok('o', items.ToString().Trim()) });
			return;
		}
	}

	// SELECT TOP n / TOP (n) becomes LIMIT n at the end of that SELECT.
	static void Top(List<Tok> t)
	{
		for (int i = 0; i < t.Count; i++)
		{
			if (!Is(t, i, "TOP") || Prev(t, i) is not int p || !(Is(t, p, "SELECT") || Is(t, p, "DISTINCT"))) continue;
			int n = Next(t, i) ?? i;
			int last = n;
			string count = t[n].Text;
			if (count == "(") { last = Next(t, n) ?? n; count = t[last].Text; last = Next(t, last) ?? last; }
			for (int k = i; k <= last; k++) t[k] = Blank;
			int depth = 0, end = last + 1;
			for (; end < t.Count; end++)
			{
				if (t[end].Text == "(") depth++;
				if (t[end].Text == ")" && --depth < 0) break;
			}
			t.InsertRange(end, new[] { new Tok(' ', " "), new Tok('i', "LIMIT"), new Tok(' ', " "), new Tok('n', count), new Tok(' ', " ") });
		}
	}

	static int? Prev(List<Tok> t, int i)
	{
		for (i--; i >= 0; i--) if (t[i].Kind != ' ' && t[i].Text != "") return i;
		return null;
	}

	// Column definitions keep their SQL Server type names (SQLite keeps them as the declared type, which
	// the results are typed by); strings and GUIDs compare case-insensitively; IDENTITY becomes AUTOINCREMENT.
	static void CreateTable(List<Tok> t, int table)
	{
		int name = Next(t, table) ?? table;
		if (t[name].Text.StartsWith("\"#")) t[table] = new Tok('i', "TEMP TABLE");
		int open = t.FindIndex(name, x => x.Text == "(");
		if (open < 0) return;
		var items = new List<List<Tok>>();
		var cur = new List<Tok>();
		int depth = 0, close = open + 1;
		for (; close < t.Count; close++)
		{
			var x = t[close];
			if (x.Text == "(") depth++;
			if (x.Text == ")" && --depth < 0) break;
			if (depth == 0 && x.Text == ",") { items.Add(cur); cur = new List<Tok>(); continue; }
			cur.Add(x);
		}
		items.Add(cur);
		bool identity = items.Any(it => it.Any(x => x.Kind == 'i' && x.Up == "IDENTITY"));
		var defs = new List<string>();
		foreach (var it in items)
		{
			int f = Next(it, -1) ?? 0;
			if (it.Count == 0 || it.All(x => x.Kind == ' ')) continue;
			if (it[f].Up is "CONSTRAINT" or "PRIMARY" or "UNIQUE" or "FOREIGN" or "CHECK" or "INDEX")
			{
				if (identity && it.Any(x => x.Kind == 'i' && x.Up == "PRIMARY")) continue;
				defs.Add(Clean(it, f));
				continue;
			}
			int type = Next(it, f) ?? f;
			int after = type + 1;
			string typeText = it[type].Text.Trim('"');
			if (Next(it, type) is int a && it[a].Text == "(")
			{
				int b = it.FindIndex(a, x => x.Text == ")");
				string args = string.Concat(it.Skip(a).Take(b - a + 1).Select(x => x.Text));
				if (!args.Contains("max", StringComparison.OrdinalIgnoreCase)) typeText += args;
				after = b + 1;
			}
			// IDENTITY's seed and increment are dropped: IDENTITY(100, 5) numbers rows 1, 2, 3
			// like IDENTITY(1, 1).
			if (it.Any(x => x.Kind == 'i' && x.Up == "IDENTITY")) { defs.Add(it[f].Text + " INTEGER PRIMARY KEY AUTOINCREMENT"); continue; }
			string lower = typeText.ToLowerInvariant();
			bool text = lower.Contains("char") || lower.Contains("text") || lower == "uniqueidentifier";
			defs.Add(it[f].Text + " " + typeText + (text ? " COLLATE NOCASE" : "") + Clean(it, after));
		}
		t.RemoveRange(open + 1, t.Count - open - 1);
		t.Add(new Tok('o', string.Join(", ", defs) + ")"));
	}

	// Drops COLLATE names, WITH (...) index options and ON [PRIMARY]; wraps DEFAULT f() as DEFAULT (f()).
	static string Clean(List<Tok> it, int from)
	{
		var sb = new StringBuilder();
		for (int i = from; i < it.Count; i++)
		{
			if (Is(it, i, "COLLATE")) { i = Next(it, i) ?? i; continue; }
			if (Is(it, i, "ON") && Next(it, i) is int p && it[p].Up.Trim('"') == "PRIMARY") { i = p; continue; }
			if (Is(it, i, "WITH") && Next(it, i) is int w && it[w].Text == "(") { i = it.FindIndex(w, x => x.Text == ")"); continue; }
			if (Is(it, i, "DEFAULT") && Next(it, i) is int f && it[f].Kind == 'i' && Next(it, f) is int o && it[o].Text == "(")
			{
				int c = it.FindIndex(o, x => x.Text == ")");
				sb.Append(" DEFAULT (").Append(string.Concat(it.Skip(f).Take(c - f + 1).Select(x => x.Text))).Append(')');
				i = c;
				continue;
			}
			sb.Append(it[i].Text);
		}
		return sb.ToString();
	}

	// The select list of the last SELECT at depth 0, split at depth-0 commas.
	static List<string> SelectItems(List<Tok> t)
	{
		var items = new List<string>();
		int depth = 0, sel = -1;
		for (int i = 0; i < t.Count; i++)
		{
			if (t[i].Text == "(") depth++;
			if (t[i].Text == ")") depth--;
			if (depth == 0 && Is(t, i, "SELECT")) sel = i;
		}
		if (sel < 0) return items;
		var cur = new StringBuilder();
		depth = 0;
		for (int i = sel + 1; i < t.Count; i++)
		{
			if (t[i].Text == "(") depth++;
			if (t[i].Text == ")") depth--;
			if (depth == 0 && t[i].Kind == 'i' && (t[i].Up is "FROM" or "WHERE" or "GROUP" or "ORDER" or "UNION" or "LIMIT" or "RETURNING" or "DISTINCT")) { if (t[i].Up != "DISTINCT") break; continue; }
			if (depth == 0 && t[i].Text == ",") { items.Add(cur.ToString().Trim()); cur.Clear(); continue; }
			cur.Append(t[i].Text);
		}
		items.Add(cur.ToString().Trim());
		return items;
	}
}
