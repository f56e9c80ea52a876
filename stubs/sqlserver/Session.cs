// Stand-in for SQL Server: the program (a TDS listener on the loopback addresses), one session per
// client connection, and the server-level statements, answered from a data folder in which each
// database is one SQLite file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
	static class Program
	{
		public static string Folder;
		public const string Collation = "SQL_Latin1_General_CP1_CI_AS";
		static int spids = 50;
		public static long TxIds;

		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
			Folder = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
			Directory.CreateDirectory(Folder);
			foreach (Type t in typeof(Program).Assembly.GetTypes())
				if (t.IsSubclassOf(typeof(SqliteFunction))) SqliteFunction.RegisterFunction(t);
			foreach (IPAddress a in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
			{
				var l = new TcpListener(a, port);
				try { l.Start(); }
				catch (SocketException) when (a.AddressFamily == AddressFamily.InterNetworkV6) { continue; }
				new Thread(() => Accept(l)) { IsBackground = true }.Start();
			}
			Console.WriteLine("SQL Server stand-in listening on localhost:{0}, data folder {1}", port, Folder);
			Thread.Sleep(Timeout.Infinite);
		}

		static void Accept(TcpListener l)
		{
			while (true)
			{
				TcpClient c = l.AcceptTcpClient();
				c.NoDelay = true;
				new Thread(() => new Session(c, Interlocked.Increment(ref spids)).Run()) { IsBackground = true }.Start();
			}
		}

		public static List<string> Databases()
		{
			return Directory.GetFiles(Folder, "*.sqlite").Select(Path.GetFileNameWithoutExtension)
				.OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
		}

		/// <summary>The database's name as kept (master or a file), null if there is none.</summary>
		public static string Database(string name)
		{
			if (string.Equals(name, "master", StringComparison.OrdinalIgnoreCase)) return "master";
			return Databases().FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
		}

		public static object DbId(object name)
		{
			string n = Database(name as string);
			// The ids follow the sorted order of the files, so creating or dropping a database can
			// shift the ids of others; SQL Server keeps a database's id fixed from its creation.
			return n == null ? null : n == "master" ? 1L : (object)(long)(Databases().IndexOf(n) + 5);
		}

		public static string Path0(string db) { return Path.Combine(Folder, db + ".sqlite"); }

		/// <summary>A database's collation: kept in its table __database when created with one, else the server's.</summary>
		public static string DbCollation(SqliteConnection c)
		{
			if ((long)new SqliteCommand("SELECT COUNT(*) FROM main.sqlite_master WHERE name = '__database'", c).ExecuteScalar() == 0) return Collation;
			return (string)new SqliteCommand("SELECT collation FROM __database", c).ExecuteScalar();
		}

		public static string DbCollation(string db)
		{
			if (db == "master") return Collation;
			using (var c = new SqliteConnection("Data Source=" + Path0(db)))
			{
				c.Open();
				return DbCollation(c);
			}
		}

		/// <summary>Datetime text as the databases keep it, rounded to SQL Server's 1/300 s.</summary>
		public static string DtText(DateTime d)
		{
			double ticks = Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
			return d.Date.AddMilliseconds(Math.Round(ticks / 0.3)).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
		}
	}

	#region Functions SQLite lacks
	[SqliteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
	class NewIdFn : SqliteFunction { public override object Invoke(object[] a) { return Guid.NewGuid().ToString().ToUpperInvariant(); } }

	[SqliteFunction(Name = "GETDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
	class GetDateFn : SqliteFunction { public override object Invoke(object[] a) { return Program.DtText(DateTime.Now); } }

	[SqliteFunction(Name = "DB_ID", Arguments = 1, FuncType = FunctionType.Scalar)]
	class DbIdFn : SqliteFunction { public override object Invoke(object[] a) { return Program.DbId(a[0]); } }

	[SqliteFunction(Name = "DATABASEPROPERTYEX", Arguments = 2, FuncType = FunctionType.Scalar)]
	class DatabasePropertyFn : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			string db = Program.Database(a[0] as string);
			if (db == null) return null;
			// Only the Collation property is answered and every other property gives null; SQL
			// Server answers many more properties.
			return Convert.ToString(a[1]).ToLowerInvariant() == "collation" ? Program.DbCollation(db) : null;
		}
	}

	/// <summary>CONVERT to varbinary: the bytes of the text (Unicode if wide), cut to the length.</summary>
	[SqliteFunction(Name = "VARBIN", Arguments = 3, FuncType = FunctionType.Scalar)]
	class VarBinFn : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (a[0] == null || a[0] is DBNull) return null;
			byte[] b = a[0] as byte[] ?? ((long)a[1] == 1 ? Encoding.Unicode : TdsWriter.Ansi).GetBytes(Convert.ToString(a[0], CultureInfo.InvariantCulture));
			long n = (long)a[2];
			if (n > 0 && b.Length > n) Array.Resize(ref b, (int)n);
			return b;
		}
	}
	#endregion

	/// <summary>A server error with its SQL Server number.</summary>
	class SqlError : Exception
	{
		public int Number;
		public SqlError(int number, string msg) : base(msg) { Number = number; }
	}

	/// <summary>One client connection.</summary>
	class Session
	{
		readonly TcpClient client;
		readonly int spid;
		TdsStream io;
		string db = "master", loginDb;
		SqliteConnection conn;
		bool inTx, nocount;
		long txId;
		readonly TSql.Ctx cx = new TSql.Ctx();
		Dictionary<string, object> prms = new Dictionary<string, object>();

		const string Catalog =
			"CREATE TEMP VIEW IF NOT EXISTS sys_tables AS SELECT name, name AS object_id, 'U' AS type FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite%' AND name <> '__database';" +
			"CREATE TEMP VIEW IF NOT EXISTS sys_indexes AS SELECT name, tbl_name AS object_id FROM main.sqlite_master WHERE type = 'index';" +
			"CREATE TEMP VIEW IF NOT EXISTS INFORMATION_SCHEMA_TABLES AS SELECT 'dbo' AS TABLE_SCHEMA, name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM sys_tables;" +
			// the declared type is "TYPE [collation [(length)]]" for text, see TSql.Column
			"CREATE TEMP VIEW IF NOT EXISTS INFORMATION_SCHEMA_COLUMNS AS SELECT 'dbo' AS TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, " +
			"replace(lower(substr(t, 1, instr(t, ' ') - 1)), 'integer', 'int') AS DATA_TYPE, IS_NULLABLE, CASE WHEN t LIKE '%CHAR %' OR t LIKE '%TEXT %' OR t LIKE 'SYSNAME %' THEN " +
			"CASE WHEN instr(t, '(') > 0 THEN CAST(replace(substr(t, instr(t, '(') + 1), ' ', '') AS INT) END END AS CHARACTER_MAXIMUM_LENGTH, " +
			"CASE WHEN t LIKE '%CHAR %' OR t LIKE '%TEXT %' OR t LIKE 'SYSNAME %' THEN substr(r, 1, instr(r, ' ') - 1) END AS COLLATION_NAME " +
			"FROM (SELECT m.name AS TABLE_NAME, c.name AS COLUMN_NAME, c.type || ' ' AS t, substr(c.type, instr(c.type || ' ', ' ') + 1) || ' ' AS r, CASE c.\"notnull\" WHEN 0 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE " +
			"FROM sys_tables m JOIN pragma_table_info(m.name) c);";

		public Session(TcpClient c, int id) { client = c; spid = id; }

		public void Run()
		{
			try
			{
				io = new TdsStream(client.GetStream()) { Spid = spid };
				while (true)
				{
					byte type;
					byte[] m = io.Read(out type);
					if (m == null) break;
					var w = new TdsWriter();
					if ((io.Status & 0x18) != 0) Reset((io.Status & 0x08) != 0);
					int size = 0;
					switch (type)
					{
						case 0x12:
							w.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 11, 0, 0x08, 0x34, 0, 0, 2, 0, 0 });
							break;
						case 0x10: size = Login(m, w); break;
						case 0x01:
						{
							var r = new TdsReader(m);
							r.SkipHeaders();
							prms.Clear();
							cx.WideParams.Clear();
							Execute(r.Chars((m.Length - r.P) / 2), w, false);
							break;
						}
						case 0x03: Rpc(new TdsReader(m), w); break;
						case 0x0E: Transaction(new TdsReader(m), w); break;
						case 0x06: w.Done(0xFD, 0x20, 0, 0); break;
						default: return;
					}
					io.Write(w.ToArray());
					if (size < 0) break;
					if (size > 0) io.PacketSize = size;
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is SocketException || e is ObjectDisposedException)) Console.WriteLine("session {0}: {1}", spid, e);
			}
			finally
			{
				CloseConn();
				client.Close();
			}
		}

		/// <summary>A pooled connection taken up again: back to its login state.</summary>
		void Reset(bool tx)
		{
			if (tx && inTx) { inTx = false; CloseConn(); }
			db = loginDb;
			nocount = false;
		}

		/// <summary>LOGIN7: any login; the database named in it, else master. The packet size, or -1 if refused.</summary>
		int Login(byte[] m, TdsWriter w)
		{
			// Any user name and password are accepted, and only the database and packet size are
			// read from the login packet; SQL Server checks the login's credentials.
			var r = new TdsReader(m) { P = 68 };
			int ib = r.U16(), cch = r.U16(), size = BitConverter.ToInt32(m, 8);
			r.P = ib;
			string name = cch > 0 ? r.Chars(cch) : "master";
			loginDb = Program.Database(name);
			if (loginDb == null)
			{
				w.Error(4060, "Cannot open database \"" + name + "\" requested by the login. The login failed.");
				w.Done(0xFD, 2, 0, 0);
				return -1;
			}
			db = loginDb;
			w.EnvDatabase(db, "master");
			w.EnvCollation();
			if (size < 512) size = 4096;
			w.EnvPacketSize(size);
			w.LoginAck();
			w.Done(0xFD, 0, 0, 0);
			return size;
		}

		/// <summary>RPC: sp_executesql with the statement, its declarations, then the typed values.</summary>
		void Rpc(TdsReader r, TdsWriter w)
		{
			r.SkipHeaders();
			int n = r.U16();
			string proc = n == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#") : r.Chars(n);
			r.U16();
			prms.Clear();
			cx.WideParams.Clear();
			string sql = null;
			try
			{
				// Only sp_executesql is run here, and any other procedure gives error 2812; SQL
				// Server runs every stored procedure that exists.
				if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
				for (int i = 0; r.More; i++)
				{
					string name = r.Chars(r.U8());
					r.U8();
					bool wide;
					object v = r.Value(out wide);
					if (i == 0) sql = (string)v;
					else if (i > 1)
					{
						prms[name] = Bind(v);
						if (wide) cx.WideParams.Add(name);
					}
				}
			}
			catch (Exception e)
			{
				Fail(w, e);
				w.Done(0xFE, 2, 0, 0);
				return;
			}
			Execute(sql, w, true);
		}

		/// <summary>A parameter value as the databases keep it.</summary>
		static object Bind(object v)
		{
			if (v == null) return DBNull.Value;
			if (v is bool) return (bool)v ? 1L : 0L;
			if (v is byte || v is short || v is int || v is long) return Convert.ToInt64(v);
			if (v is float || v is decimal) return Convert.ToDouble(v);
			if (v is DateTime) return Program.DtText((DateTime)v);
			if (v is Guid) return v.ToString().ToUpperInvariant();
			return v;
		}

		/// <summary>Transaction manager request: begin (5), commit (7), rollback (8).</summary>
		void Transaction(TdsReader r, TdsWriter w)
		{
			r.SkipHeaders();
			int req = r.U16();
			try
			{
				if (req == 5)
				{
					if (inTx) throw new SqlError(50000, "A transaction is already open.");
					NonQuery("BEGIN IMMEDIATE");
					inTx = true;
					txId = Interlocked.Increment(ref Program.TxIds);
					w.EnvTransaction(8, txId);
				}
				else if (req == 7 || req == 8)
				{
					if (inTx) NonQuery(req == 7 ? "COMMIT" : "ROLLBACK");
					inTx = false;
					CloseConn();
					w.EnvTransaction((byte)(req == 7 ? 9 : 10), txId);
				}
				w.Done(0xFD, 0, 0, 0);
			}
			catch (Exception e)
			{
				Fail(w, e);
				w.Done(0xFD, 2, 0, 0);
			}
		}

		void Fail(TdsWriter w, Exception e)
		{
			var se = e as SqlError;
			w.Error(se != null ? se.Number : 50000, e.Message.Replace("\r", "").Replace("\n", ": "));
		}

		void Execute(string sql, TdsWriter w, bool rpc)
		{
			byte done = (byte)(rpc ? 0xFF : 0xFD);
			try
			{
				Exec(TSql.Parse(TSql.Tokens(sql)), w, done);
			}
			catch (Exception e)
			{
				Fail(w, e);
				w.Done(done, 3, 0, 0);
			}
			finally
			{
				if (!inTx) CloseConn();
			}
			if (rpc)
			{
				w.ReturnStatus(0);
				w.Done(0xFE, 0, 0, 0);
			}
			else if (!w.EndLastDone()) w.Done(0xFD, 0, 0, 0);
		}

		void Exec(List<Stmt> l, TdsWriter w, byte done)
		{
			foreach (Stmt s in l)
			{
				if (s.Block != null) Exec(s.Block, w, done);
				else if (!s.If) Simple(TSql.Names(s.T), w, done);
				else
				{
					var c = Cmd("SELECT CASE WHEN " + TSql.Text(TSql.Rewrite(TSql.Names(s.T), cx)) + " THEN 1 ELSE 0 END");
					Stmt b = Convert.ToInt64(c.ExecuteScalar()) == 1 ? s.Then : s.Else;
					if (b != null) Exec(new List<Stmt> { b }, w, done);
				}
			}
		}

		void Simple(List<Tok> t, TdsWriter w, byte done)
		{
			string a = t[0].U, b = t.Count > 1 ? t[1].U : "";
			// Of the SET statements, only NOCOUNT has an effect and all other options are accepted
			// and ignored; SQL Server applies them to the session.
			if (a == "USE" || b == "DATABASE" && (a == "CREATE" || a == "DROP") || a == "SET")
			{
				if (a == "USE") Use(t[1].T, w);
				else if (a == "CREATE") Create(t[2].T, t.Count > 4 && t[3].Is("COLLATE") ? t[4].T : null);
				else if (a == "DROP") foreach (Tok k in t.Skip(2).Where(x => !x.Is(","))) Drop(k.T);
				else if (b == "NOCOUNT") nocount = t[2].Is("ON");
				w.Done(done, 1, 0, 0);
				return;
			}
			if (a == "CREATE" || a == "ALTER") cx.DbCollation = Program.DbCollation(Conn());
			if (a == "ALTER" && b == "TABLE" && t.Count > 5 && t[3].Is("ALTER"))
			{
				AlterColumn(t);
				w.Done(done, 1, 0, 0);
				return;
			}
			List<string> sql = a == "CREATE" && b == "TABLE" ? TSql.CreateTable(t, cx)
				: a == "ALTER" && b == "TABLE" && t.Count > 4 && t[3].Is("ADD") && !t[4].Is("CONSTRAINT") ? TSql.AlterAdd(t, cx)
				: new List<string> { TSql.Text(TSql.Rewrite(t, cx)) };
			var rows = new List<object[]>();
			List<Col> cols = null;
			long count = 0;
			using (var r = Cmd(sql[0]).ExecuteReader())
			{
				if (r.FieldCount > 0)
				{
					while (r.Read())
					{
						var v = new object[r.FieldCount];
						for (int i = 0; i < v.Length; i++) v[i] = r.GetValue(i);
						rows.Add(v);
					}
					cols = new List<Col>();
					for (int i = 0; i < r.FieldCount; i++)
					{
						Col c = TSql.Declared(r.GetDataTypeName(i)) ?? Infer(rows, i);
						c.Name = r.GetName(i);
						cols.Add(c);
					}
					count = rows.Count;
				}
				else if (a == "INSERT" || a == "UPDATE" || a == "DELETE") count = r.RecordsAffected;
			}
			foreach (string s in sql.Skip(1)) NonQuery(s);
			cx.RowCount = count;
			if (a == "INSERT") cx.Identity = Cmd("SELECT last_insert_rowid()").ExecuteScalar();
			int cmd = a == "INSERT" ? 0xC3 : a == "DELETE" ? 0xC4 : a == "UPDATE" ? 0xC5 : a == "SELECT" || cols != null ? 0xC1 : 0;
			if (cols != null)
			{
				w.ColMetadata(cols);
				foreach (object[] v in rows) w.Row(cols, v);
			}
			w.Done(done, cmd != 0 && !nocount ? 0x11 : 1, cmd, count);
		}

		/// <summary>The type of a computed column, from its values.</summary>
		static Col Infer(List<object[]> rows, int i)
		{
			var vs = rows.Select(x => x[i]).Where(x => x != null && !(x is DBNull)).ToList();
			ColType t = vs.Any(x => x is string) || vs.Count == 0 ? ColType.Text
				: vs.Any(x => x is byte[]) ? ColType.Binary
				: vs.Any(x => x is double) ? ColType.Float
				: vs.Any(x => Convert.ToInt64(x) > int.MaxValue || Convert.ToInt64(x) < int.MinValue) ? ColType.BigInt : ColType.Int;
			return new Col { Type = t };
		}

		void Use(string name, TdsWriter w)
		{
			string n = Program.Database(name);
			if (n == null) throw new SqlError(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
			if (!inTx) CloseConn();
			w.EnvDatabase(n, db);
			db = n;
		}

		void Create(string name, string collation)
		{
			if (Program.Database(name) != null) throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
			File.WriteAllBytes(Program.Path0(name), new byte[0]);
			if (collation == null) return;
			using (var c = new SqliteConnection("Data Source=" + Program.Path0(name)))
			{
				c.Open();
				var cmd = new SqliteCommand("CREATE TABLE __database (collation TEXT); INSERT INTO __database VALUES (@c)", c);
				cmd.Parameters.AddWithValue("@c", collation);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>SQLite has no ALTER COLUMN: the table's stored definition is rewritten, then its indexes rebuilt.</summary>
		void AlterColumn(List<Tok> t)
		{
			var c = Conn();
			var q = new SqliteCommand("SELECT name, sql FROM main.sqlite_master WHERE type = 'table' AND name = @n COLLATE NOCASE", c);
			q.Parameters.AddWithValue("@n", t[2].T);
			string name, sql;
			using (var r = q.ExecuteReader())
			{
				if (!r.Read()) throw new SqlError(4902, "Cannot find the object \"" + t[2].T + "\" because it does not exist or you do not have permissions.");
				name = r.GetString(0);
				sql = r.GetString(1);
			}
			long v = (long)new SqliteCommand("PRAGMA schema_version", c).ExecuteScalar();
			var u = new SqliteCommand("PRAGMA writable_schema = ON; UPDATE sqlite_master SET sql = @s WHERE type = 'table' AND name = @n; PRAGMA schema_version = " + (v + 1) + "; PRAGMA writable_schema = OFF", c);
			u.Parameters.AddWithValue("@s", TSql.AlterColumn(t, sql, cx));
			u.Parameters.AddWithValue("@n", name);
			u.ExecuteNonQuery();
			if (!inTx) CloseConn();
			NonQuery("REINDEX [" + name + "]");
		}

		void Drop(string name)
		{
			string n = Program.Database(name);
			if (n == null || n == "master") throw new SqlError(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
			// The file is deleted even while another session is using the database; SQL Server
			// refuses to drop a database that is in use.
			File.Delete(Program.Path0(n));
			File.Delete(Program.Path0(n) + "-journal");
		}

		SqliteConnection Conn()
		{
			if (conn == null)
			{
				string n = Program.Database(db);
				if (n == null) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
				// master is an empty in-memory SQLite database opened fresh on each connection, so
				// nothing created there lasts beyond that connection; in SQL Server, master is a
				// lasting system database.
				conn = new SqliteConnection("Data Source=" + (n == "master" ? ":memory:" : Program.Path0(n)));
				conn.Open();
				new SqliteCommand("PRAGMA foreign_keys = ON; PRAGMA busy_timeout = 30000", conn).ExecuteNonQuery();
			}
			return conn;
		}

		void CloseConn()
		{
			if (conn != null) conn.Dispose();
			conn = null;
		}

		/// <summary>A command on the current database with the parameters it names; catalogue views when it reads them.</summary>
		SqliteCommand Cmd(string sql)
		{
			var c = new SqliteCommand(sql, Conn());
			if (sql.Contains("sys_") || sql.Contains("INFORMATION_SCHEMA_"))
				new SqliteCommand(Catalog, conn).ExecuteNonQuery();
			foreach (var p in prms)
				if (sql.IndexOf(p.Key, StringComparison.OrdinalIgnoreCase) >= 0) c.Parameters.AddWithValue(p.Key, p.Value);
			return c;
		}

		void NonQuery(string sql) { Cmd(sql).ExecuteNonQuery(); }
	}
}
