// Stand-in for SQL Server: reads T-SQL batches (tokens, statements, IF/ELSE, BEGIN/END) and turns
// the statements the project sends into SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>A token: w word, q quoted name, s string, n number, v variable, x binary, p punctuation.</summary>
	class Tok
	{
		public char K;
		public string T;
		public bool N;
		public Tok(char k, string t) { K = k; T = t; }
		public bool Is(string w) { return (K == 'w' || K == 'p') && string.Equals(T, w, StringComparison.OrdinalIgnoreCase); }
		public string U { get { return K == 'w' ? T.ToUpperInvariant() : ""; } }
		/// <summary>The name a word or quoted name stands for.</summary>
		public bool Named(string n) { return (K == 'w' || K == 'q') && string.Equals(T, n, StringComparison.OrdinalIgnoreCase); }
	}

	/// <summary>A statement: simple (T), IF (T is the condition) or a BEGIN/END block.</summary>
	class Stmt
	{
		public List<Tok> T;
		public Stmt Then, Else;
		public List<Stmt> Block;
		public bool If;
	}

	static class TSql
	{
		public static List<Tok> Tokens(string s)
		{
			var r = new List<Tok>();
			for (int i = 0; i < s.Length; )
			{
				char c = s[i];
				int j = i + 1;
				if (char.IsWhiteSpace(c)) { i++; continue; }
				if (c == '-' && j < s.Length && s[j] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
				if (c == '/' && j < s.Length && s[j] == '*') { i = s.IndexOf("*/", j + 1); i = i < 0 ? s.Length : i + 2; continue; }
				bool n = (c == 'N' || c == 'n') && j < s.Length && s[j] == '\'';
				if (c == '\'' || n || c == '[' || c == '"')
				{
					if (n) j++;
					char close = c == '[' ? ']' : s[j - 1];
					var sb = new StringBuilder();
					for (; j < s.Length; j++)
					{
						if (s[j] == close) { if (j + 1 < s.Length && s[j + 1] == close) j++; else break; }
						sb.Append(s[j]);
					}
					r.Add(new Tok(c == '[' || c == '"' ? 'q' : 's', sb.ToString()) { N = n });
					i = j + 1;
					continue;
				}
				if (c == '0' && j < s.Length && (s[j] == 'x' || s[j] == 'X'))
				{
					for (j++; j < s.Length && Uri.IsHexDigit(s[j]); ) j++;
					r.Add(new Tok('x', s.Substring(i + 2, j - i - 2)));
				}
				else if (char.IsDigit(c) || c == '.' && j < s.Length && char.IsDigit(s[j]))
				{
					while (j < s.Length && (char.IsDigit(s[j]) || s[j] == '.' || (s[j] == 'e' || s[j] == 'E') && j + 1 < s.Length && (char.IsDigit(s[j + 1]) || s[j + 1] == '-' || s[j + 1] == '+') || (s[j] == '-' || s[j] == '+') && (s[j - 1] == 'e' || s[j - 1] == 'E'))) j++;
					r.Add(new Tok('n', s.Substring(i, j - i)));
				}
				else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
				{
					while (j < s.Length && (char.IsLetterOrDigit(s[j]) || "_@#$".IndexOf(s[j]) >= 0)) j++;
					r.Add(new Tok(c == '@' ? 'v' : 'w', s.Substring(i, j - i)));
				}
				else
				{
					if (j < s.Length && "<>!".IndexOf(c) >= 0 && "=<>".IndexOf(s[j]) >= 0) j++;
					r.Add(new Tok('p', s.Substring(i, j - i)));
				}
				i = j;
			}
			return r;
		}

		public static string Text(IEnumerable<Tok> toks)
		{
			var sb = new StringBuilder();
			foreach (Tok t in toks)
			{
				if (sb.Length > 0) sb.Append(' ');
				if (t.K == 's') sb.Append('\'').Append(t.T.Replace("'", "''")).Append('\'');
				else if (t.K == 'q') sb.Append(t.T.Contains("]") ? "\"" + t.T.Replace("\"", "\"\"") + "\"" : "[" + t.T + "]");
				else if (t.K == 'x') sb.Append("X'").Append(t.T.Length % 2 == 1 ? "0" + t.T : t.T).Append('\'');
				else sb.Append(t.T);
			}
			return sb.ToString();
		}

		#region Statements
		public static List<Stmt> Parse(List<Tok> t)
		{
			int p = 0;
			var r = new List<Stmt>();
			while (p < t.Count)
				if (t[p].Is(";")) p++; else r.Add(One(t, ref p));
			return r;
		}

		static Stmt One(List<Tok> t, ref int p)
		{
			int s = p++;
			if (t[s].Is("IF"))
			{
				var st = new Stmt { If = true };
				End(t, ref p, "IF");
				st.T = t.GetRange(s + 1, p - s - 1);
				st.Then = One(t, ref p);
				while (p < t.Count && t[p].Is(";")) p++;
				if (p < t.Count && t[p].Is("ELSE")) { p++; st.Else = One(t, ref p); }
				return st;
			}
			if (t[s].Is("BEGIN") && !(p < t.Count && (t[p].Is("TRAN") || t[p].Is("TRANSACTION"))))
			{
				var b = new Stmt { Block = new List<Stmt>() };
				while (p < t.Count && !t[p].Is("END"))
					if (t[p].Is(";")) p++; else b.Block.Add(One(t, ref p));
				p++;
				return b;
			}
			End(t, ref p, t[s].U);
			return new Stmt { T = t.GetRange(s, p - s) };
		}

		/// <summary>Moves p to where the next statement begins (T-SQL needs no separators).</summary>
		static void End(List<Tok> t, ref int p, string first)
		{
			int depth = 0, cases = 0;
			bool values = false, set = false;
			for (; p < t.Count; p++)
			{
				Tok k = t[p];
				if (k.Is("(")) depth++;
				else if (k.Is(")")) depth--;
				else if (depth == 0 && k.Is(";")) return;
				if (depth > 0 || k.K != 'w') continue;
				string prev = p > 0 ? t[p - 1].U : "";
				switch (k.U)
				{
					case "CASE": cases++; break;
					case "END": case "ELSE":
						if (cases == 0) return;
						if (k.U == "END") cases--;
						break;
					case "VALUES": values = true; break;
					case "SELECT":
						if (prev == "UNION" || prev == "ALL" || prev == "EXCEPT" || prev == "INTERSECT" || prev == "AS" || first == "INSERT" && !values) break;
						return;
					case "INSERT": case "DELETE": case "UPDATE":
						if (prev == "ON") break;
						return;
					case "SET":
						if (prev == "DELETE" || prev == "UPDATE" || first == "ALTER" || first == "UPDATE" && !set) { set = true; break; }
						return;
					case "DROP": case "ALTER":
						if (first == "ALTER") break;
						return;
					case "CREATE": case "USE": case "IF": case "BEGIN": case "DECLARE": case "PRINT":
					case "EXEC": case "EXECUTE": case "COMMIT": case "ROLLBACK": case "TRUNCATE":
						return;
				}
			}
		}
		#endregion

		#region Translation
		/// <summary>Session values the translation writes in: the last identity and row count.</summary>
		public class Ctx
		{
			public object Identity = DBNull.Value;
			public long RowCount;
			public HashSet<string> WideParams = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			/// <summary>The current database's collation, that text columns take when they name none.</summary>
			public string DbCollation;
		}

		static readonly string[] CharTypes = { "varchar", "nvarchar", "char", "nchar", "text", "ntext", "sysname" };

		/// <summary>The SQLite collation of a T-SQL one: case-insensitive ones without case, others binary.</summary>
		public static string Sqlite(string collation)
		{
			// SQL Server collations also fix accent sensitivity and sort order, which are dropped
			// here. SQLite's NOCASE folds case only for ASCII letters, whereas a SQL Server _CI
			// collation also folds other letters.
			return collation.IndexOf("_CI", StringComparison.OrdinalIgnoreCase) >= 0 ? "NOCASE" : "BINARY";
		}

		/// <summary>Drops dbo. prefixes and names the catalogue views as the stand-in keeps them.</summary>
		public static List<Tok> Names(List<Tok> t)
		{
			var r = new List<Tok>();
			for (int i = 0; i < t.Count; i++)
			{
				bool dot = i + 2 < t.Count && t[i + 1].Is(".");
				if (dot && t[i].Named("dbo")) { i++; continue; }
				if (dot && (t[i].Named("sys") || t[i].Named("INFORMATION_SCHEMA")) && t[i + 2].K != 'p')
				{
					r.Add(new Tok('w', t[i].T + "_" + t[i + 2].T));
					i += 2;
					continue;
				}
				r.Add(t[i]);
			}
			return r;
		}

		/// <summary>Rewrites one statement's tokens (already through Names) into SQLite.</summary>
		public static List<Tok> Rewrite(List<Tok> t, Ctx cx)
		{
			var r = new List<Tok>();
			var limits = new Stack<KeyValuePair<int, List<Tok>>>();
			int depth = 0;
			for (int i = 0; i < t.Count; i++)
			{
				Tok k = t[i];
				Tok next = i + 1 < t.Count ? t[i + 1] : null;
				bool call = next != null && next.Is("(");
				if (k.Is("(")) depth++;
				if (k.Is(")"))
				{
					while (limits.Count > 0 && limits.Peek().Key == depth) Limit(r, limits.Pop().Value);
					depth--;
				}
				if (k.K == 'v')
				{
					string u = k.T.ToUpperInvariant();
					// @@IDENTITY here, and SCOPE_IDENTITY() below, both become the same literal
					// taken from the context. SQL Server keeps them apart: SCOPE_IDENTITY() leaves
					// out identities created by triggers and other scopes.
					if (u == "@@IDENTITY") { r.Add(Lit(cx.Identity)); continue; }
					if (u == "@@ROWCOUNT") { r.Add(Lit(cx.RowCount)); continue; }
				}
				if (k.K != 'w' && k.K != 'q') { r.Add(k); continue; }
				switch (k.K == 'w' ? k.U : "")
				{
					case "TOP":
						// TOP n becomes a LIMIT appended where its query or subquery closes.
						// PERCENT and WITH TIES get no special handling, unlike in SQL Server.
						int e = call ? Close(t, i + 1) + 1 : i + 2;
						limits.Push(new KeyValuePair<int, List<Tok>>(depth, Rewrite(t.GetRange(i + 1, e - i - 1), cx)));
						i = e - 1;
						continue;
					// Index kinds are dropped instead of being applied as SQL Server would. So are
					// the WITH/INCLUDE options and the ON PRIMARY/TEXTIMAGE_ON filegroups handled
					// below.
					case "CLUSTERED": case "NONCLUSTERED": case "ROWGUIDCOL": continue;
					case "FOREIGN":
						if (i + 2 < t.Count && t[i + 2].Is("REFERENCES")) { i++; continue; }
						break;
					case "WITH": case "INCLUDE":
						if (call) { i = Close(t, i + 1); continue; }
						break;
					case "ON": case "TEXTIMAGE_ON":
						if (next != null && (k.U == "TEXTIMAGE_ON" || next.Named("PRIMARY") && !(i + 2 < t.Count && t[i + 2].Is("KEY")))) { i++; continue; }
						break;
					case "COLLATE":
						r.Add(k);
						r.Add(new Tok('w', Sqlite(next.T)));
						i++;
						continue;
					case "ISNULL":
						if (call) { r.Add(new Tok('w', "IFNULL")); continue; }
						break;
					case "SCOPE_IDENTITY":
						if (call) { r.Add(Lit(cx.Identity)); i = Close(t, i + 1); continue; }
						break;
					case "CONVERT": case "CAST":
						if (!call) break;
						int c = Close(t, i + 1);
						var inner = t.GetRange(i + 2, c - i - 2);
						int at = k.U == "CAST" ? Comma(inner, "AS", true) : Comma(inner, ",", false);
						var type = k.U == "CAST" ? inner.GetRange(at + 1, inner.Count - at - 1) : inner.GetRange(0, at);
						var expr = k.U == "CAST" ? inner.GetRange(0, at) : inner.GetRange(at + 1, inner.Count - at - 1);
						// The style argument of CONVERT is discarded, so the date, money or binary
						// formats that SQL Server would apply do not happen here.
						int style = k.U == "CAST" ? -1 : Comma(expr, ",", false);
						if (style >= 0) expr = expr.GetRange(0, style);
						r.AddRange(Convert(type, Rewrite(expr, cx), cx));
						i = c;
						continue;
					case "OBJECT_ID":
						// OBJECT_ID yields the table or view name as text, or NULL, whereas SQL
						// Server returns an integer object ID. The schema part is dropped, a
						// second type argument is skipped, and other object kinds are not found.
						if (!call || t[i + 2].K != 's') break;
						string name = t[i + 2].T.Replace("[", "").Replace("]", "");
						name = name.Substring(name.LastIndexOf('.') + 1);
						r.AddRange(Tokens("(SELECT name FROM main.sqlite_master WHERE type IN ('table','view') AND name = '" + name.Replace("'", "''") + "' COLLATE NOCASE)"));
						i = Close(t, i + 1);
						continue;
				}
				r.Add(k);
			}
			while (limits.Count > 0) Limit(r, limits.Pop().Value);
			return r;
		}

		static void Limit(List<Tok> r, List<Tok> n)
		{
			r.Add(new Tok('w', "LIMIT"));
			r.AddRange(n);
		}

		static Tok Lit(object v)
		{
			return v is DBNull ? new Tok('w', "NULL") : new Tok('n', v.ToString());
		}

		/// <summary>Index of the parenthesis closing the one at o.</summary>
		static int Close(List<Tok> t, int o)
		{
			int d = 0;
			for (int i = o; i < t.Count; i++)
			{
				if (t[i].Is("(")) d++;
				else if (t[i].Is(")") && --d == 0) return i;
			}
			return t.Count - 1;
		}

		/// <summary>Index of the top-level word or comma w (the last one if last), else -1.</summary>
		static int Comma(List<Tok> t, string w, bool last)
		{
			int d = 0, f = -1;
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i].Is("(")) d++;
				else if (t[i].Is(")")) d--;
				else if (d == 0 && t[i].Is(w)) { f = i; if (!last) break; }
			}
			return f;
		}

		/// <summary>CONVERT/CAST into a T-SQL type.</summary>
		static List<Tok> Convert(List<Tok> type, List<Tok> expr, Ctx cx)
		{
			string tn = type[0].T.ToLowerInvariant();
			var r = new List<Tok>();
			string to;
			if (tn.Contains("binary") || tn == "image")
			{
				bool wide = expr.Count == 1 && (expr[0].K == 's' && expr[0].N || expr[0].K == 'v' && cx.WideParams.Contains(expr[0].T));
				string len = type.Count > 2 && type[2].K == 'n' ? type[2].T : "0";
				r.Add(new Tok('w', "VARBIN"));
				r.Add(new Tok('p', "("));
				r.AddRange(expr);
				r.AddRange(Tokens(", " + (wide ? 1 : 0) + ", " + len + ")"));
				return r;
			}
			// Types not listed below, such as datetime or uniqueidentifier, are only wrapped in
			// parentheses. SQL Server would convert the value and fail on bad input.
			if (tn.Contains("int") || tn == "bit") to = "INTEGER";
			else if (tn == "float" || tn == "real") to = "REAL";
			else if (tn.Contains("money") || tn == "decimal" || tn == "numeric") to = "NUMERIC";
			else if (tn.Contains("char") || tn.Contains("text") || tn == "sysname") to = "TEXT";
			else { r.Add(new Tok('p', "(")); r.AddRange(expr); r.Add(new Tok('p', ")")); return r; }
			r.Add(new Tok('w', "CAST"));
			r.Add(new Tok('p', "("));
			r.AddRange(expr);
			r.Add(new Tok('w', "AS " + to + ")"));
			return r;
		}

		/// <summary>CREATE TABLE: the SQLite statement, then any to run after it (identity seeds).</summary>
		public static List<string> CreateTable(List<Tok> t, Ctx cx)
		{
			int o = t.FindIndex(x => x.Is("(")), c = Close(t, o);
			var parts = Split(t.GetRange(o + 1, c - o - 1));
			string table = t[o - 1].T;
			// a table-level primary key on one column
			string pk = null;
			List<Tok> pkPart = null;
			foreach (var e in parts)
			{
				int k = e.FindIndex(x => x.Is("PRIMARY")), b = e.FindIndex(x => x.Is("("));
				if (k < 0 || b < k || !(e[0].Is("PRIMARY") || e[0].Is("CONSTRAINT"))) continue;
				var key = e.GetRange(b + 1, Close(e, b) - b - 1);
				if (key.Count == 1 || key.Count == 2 && (key[1].Is("ASC") || key[1].Is("DESC"))) { pk = key[0].T; pkPart = e; }
			}
			var cols = new List<string>();
			var after = new List<string>();
			foreach (var e in parts)
			{
				if (e == pkPart && parts.Any(x => Identity(x) >= 0 && x[0].Named(pk))) continue;
				if (new[] { "CONSTRAINT", "PRIMARY", "FOREIGN", "UNIQUE", "CHECK" }.Contains(e[0].U))
					cols.Add(Text(Rewrite(e, cx)));
				else
				{
					long seed;
					cols.Add(Column(e, pk != null && e[0].Named(pk), cx, out seed));
					if (seed > 1) after.Add("INSERT INTO sqlite_sequence(name, seq) VALUES ('" + table.Replace("'", "''") + "', " + (seed - 1) + ")");
				}
			}
			after.Insert(0, "CREATE TABLE " + Text(t.GetRange(2, o - 2)) + " (" + string.Join(", ", cols) + ")");
			return after;
		}

		/// <summary>ALTER TABLE t ADD column [, column...]: one SQLite statement per column.</summary>
		public static List<string> AlterAdd(List<Tok> t, Ctx cx)
		{
			int a = t.FindIndex(x => x.Is("ADD"));
			long seed;
			return Split(t.GetRange(a + 1, t.Count - a - 1))
				.Select(e => "ALTER TABLE " + Text(t.GetRange(2, a - 2)) + " ADD COLUMN " + Column(e, false, cx, out seed)).ToList();
		}

		/// <summary>
		/// ALTER TABLE t ALTER COLUMN c type [COLLATE x] [NOT] NULL: the table's CREATE statement (as the stand-in
		/// wrote it) with that column's type, collation and nullability changed and its other constraints kept.
		/// </summary>
		public static string AlterColumn(List<Tok> t, string create, Ctx cx)
		{
			var def = t.GetRange(5, t.Count - 5);
			var s = Tokens(create);
			int o = s.FindIndex(x => x.Is("(")), c = Close(s, o);
			long seed;
			var cols = Split(s.GetRange(o + 1, c - o - 1)).Select(e =>
			{
				if (!e[0].Named(def[0].T)) return Text(e);
				int j = 2;
				if (j < e.Count && e[j].K == 'w' && e[j].T.Contains("_")) j++;
				if (j < e.Count && e[j].Is("(")) j = Close(e, j) + 1;
				var rest = new List<Tok>();
				for (; j < e.Count; j++)
				{
					if (e[j].Is("COLLATE") || e[j].Is("NOT") && j + 1 < e.Count && e[j + 1].Is("NULL")) j++;
					else if (!e[j].Is("NULL") || e[j - 1].Is("DEFAULT")) rest.Add(e[j]);
				}
				return Column(def, false, cx, out seed) + " " + Text(rest);
			});
			return Text(s.GetRange(0, o)) + " (" + string.Join(", ", cols) + ")";
		}

		static List<List<Tok>> Split(List<Tok> t)
		{
			var r = new List<List<Tok>> { new List<Tok>() };
			int d = 0;
			foreach (Tok k in t)
			{
				if (k.Is("(")) d++;
				if (k.Is(")")) d--;
				if (d == 0 && k.Is(",")) r.Add(new List<Tok>());
				else r[r.Count - 1].Add(k);
			}
			return r;
		}

		static int Identity(List<Tok> e) { return e.FindIndex(x => x.Is("IDENTITY")); }

		/// <summary>
		/// A column definition. The declared type keeps the T-SQL type (read back to type results) and, for text,
		/// its collation and length (-1 for max), e.g. NVARCHAR SQL_Latin1_General_CP1_CI_AS (50); text compares
		/// by its collation (without case for _CI ones).
		/// </summary>
		static string Column(List<Tok> e, bool tablePk, Ctx cx, out long seed)
		{
			seed = 1;
			if (e.Count > 1 && e[1].Is("AS")) return Text(Rewrite(e, cx));
			string tn = e[1].T.ToUpperInvariant();
			int j = 2, co = e.FindIndex(x => x.Is("COLLATE"));
			string coll = co > 0 ? e[co + 1].T : cx.DbCollation;
			bool chars = CharTypes.Contains(tn.ToLowerInvariant());
			string args = chars ? " " + coll : "";
			if (j < e.Count && e[j].Is("("))
			{
				int c = Close(e, j);
				if (tn == "DECIMAL" || tn == "NUMERIC") args = Text(e.GetRange(j, c - j + 1));
				else if (chars) args += " (" + (e[j + 1].Is("max") ? "-1" : e[j + 1].T) + ")";
				j = c + 1;
			}
			int id = Identity(e);
			bool inlinePk = e.Any(x => x.Is("PRIMARY"));
			var rest = new List<Tok>();
			for (; j < e.Count; j++)
			{
				Tok k = e[j];
				if (k.Is("IDENTITY"))
				{
					if (j + 1 < e.Count && e[j + 1].Is("("))
					{
						// Of IDENTITY(seed, increment), only the seed is kept, through
						// sqlite_sequence. The increment is ignored, whereas SQL Server steps by
						// it.
						seed = long.Parse(e[j + 2].T);
						j = Close(e, j + 1);
					}
				}
				else if (k.Is("COLLATE")) j++;
				else if (k.Is("DEFAULT") && j + 2 < e.Count && e[j + 1].K == 'w' && e[j + 2].Is("("))
				{
					int c = Close(e, j + 2);
					rest.Add(k);
					rest.Add(new Tok('p', "("));
					rest.AddRange(e.GetRange(j + 1, c - j));
					rest.Add(new Tok('p', ")"));
					j = c;
				}
				else
				{
					rest.Add(k);
					if (id >= 0 && k.Is("KEY") && e[j - 1].Is("PRIMARY")) rest.Add(new Tok('w', "AUTOINCREMENT"));
				}
			}
			if (id >= 0 && !inlinePk && tablePk) rest.AddRange(Tokens("PRIMARY KEY AUTOINCREMENT"));
			string type = id >= 0 && (inlinePk || tablePk) ? "INTEGER" : tn + args;
			if (chars || tn == "UNIQUEIDENTIFIER") type += " COLLATE " + (chars ? Sqlite(coll) : "NOCASE");
			return Text(new[] { e[0] }) + " " + type + " " + Text(Rewrite(rest, cx));
		}

		/// <summary>The wire type of a column declared with a T-SQL type; null when not declared.</summary>
		public static Col Declared(string decl)
		{
			if (string.IsNullOrEmpty(decl)) return null;
			string d = decl.ToLowerInvariant(), n = d.Split('(', ' ')[0];
			var c = new Col();
			switch (n)
			{
				case "int": case "integer": c.Type = ColType.Int; break;
				case "bigint": c.Type = ColType.BigInt; break;
				case "smallint": c.Type = ColType.SmallInt; break;
				case "tinyint": c.Type = ColType.TinyInt; break;
				case "bit": c.Type = ColType.Bit; break;
				case "float": case "real": c.Type = ColType.Float; break;
				case "money": case "smallmoney": c.Type = ColType.Money; break;
				// date and datetime2 columns are sent as datetime, while SQL Server sends each
				// with its own wire type.
				case "datetime": case "smalldatetime": case "date": case "datetime2": c.Type = ColType.DateTime; break;
				case "uniqueidentifier": c.Type = ColType.Guid; break;
				case "varbinary": case "binary": case "image": c.Type = ColType.Binary; break;
				case "decimal": case "numeric":
					c.Type = ColType.Decimal;
					string[] a = d.Split('(', ',', ')');
					c.Scale = a.Length > 2 ? byte.Parse(a[2].Trim()) : (byte)0;
					break;
				default:
					// xml columns are sent as text, not as SQL Server's own xml type.
					if (!CharTypes.Contains(n) && n != "xml") return null;
					c.Type = ColType.Text;
					break;
			}
			return c;
		}
		#endregion
	}
}
