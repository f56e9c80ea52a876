// Stand-in for SQL Server: the TDS 7.4 wire layer (packets, request reading, response tokens)
// of the part of the protocol that System.Data.SqlClient uses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>Reads and writes whole TDS messages on one client stream.</summary>
	class TdsStream
	{
		readonly Stream s;
		/// <summary>
		/// Starts at 4096. This class does not take the size from the login request, whereas SQL
		/// Server negotiates it there.
		/// </summary>
		public int PacketSize = 4096;
		public int Spid;
		public byte Status;

		public TdsStream(Stream stream) { s = stream; }

		/// <summary>Reads one message (all its packets); null at end of stream.</summary>
		public byte[] Read(out byte type)
		{
			var body = new MemoryStream();
			byte[] h = new byte[8];
			type = 0;
			bool first = true;
			while (true)
			{
				if (!Fill(h, 8)) return null;
				if (first) { type = h[0]; Status = h[1]; first = false; }
				int len = (h[2] << 8) | h[3];
				byte[] d = new byte[len - 8];
				if (!Fill(d, d.Length)) return null;
				body.Write(d, 0, d.Length);
				if ((h[1] & 1) != 0) return body.ToArray();
			}
		}

		bool Fill(byte[] b, int n)
		{
			for (int o = 0; o < n; )
			{
				int r = s.Read(b, o, n - o);
				if (r <= 0) return false;
				o += r;
			}
			return true;
		}

		/// <summary>Sends a message as tabular-result packets.</summary>
		public void Write(byte[] data)
		{
			int max = PacketSize - 8, id = 1;
			for (int o = 0; o < data.Length || o == 0; o += max, id++)
			{
				int n = Math.Min(max, data.Length - o);
				bool last = o + n >= data.Length;
				byte[] p = new byte[n + 8];
				p[0] = 4; p[1] = (byte)(last ? 1 : 0);
				p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
				p[4] = (byte)(Spid >> 8); p[5] = (byte)Spid; p[6] = (byte)id;
				Buffer.BlockCopy(data, o, p, 8, n);
				s.Write(p, 0, p.Length);
				if (last) break;
			}
			s.Flush();
		}
	}

	/// <summary>Reads the fields of a request message.</summary>
	class TdsReader
	{
		public readonly byte[] B;
		public int P;
		public TdsReader(byte[] b) { B = b; }
		public bool More { get { return P < B.Length; } }
		public byte U8() { return B[P++]; }
		public int U16() { P += 2; return B[P - 2] | (B[P - 1] << 8); }
		public int I32() { P += 4; return BitConverter.ToInt32(B, P - 4); }
		public long I64() { P += 8; return BitConverter.ToInt64(B, P - 8); }
		public byte[] Bytes(int n) { byte[] r = new byte[n]; Buffer.BlockCopy(B, P, r, 0, n); P += n; return r; }
		public string Chars(int n) { P += n * 2; return Encoding.Unicode.GetString(B, P - n * 2, n * 2); }
		/// <summary>Skips the ALL_HEADERS block of a batch, RPC or transaction request.</summary>
		public void SkipHeaders() { P += BitConverter.ToInt32(B, P); }

		/// <summary>Reads one typed RPC parameter value (TYPE_INFO then the value); wide tells if it was Unicode text.</summary>
		public object Value(out bool wide)
		{
			byte t = U8();
			wide = t == 0xE7 || t == 0xEF || t == 0x63;
			int len;
			switch (t)
			{
				case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
					U8(); len = U8();
					if (len == 0) return null;
					if (t == 0x24) return new Guid(Bytes(16));
					if (t == 0x68) return U8() != 0;
					if (t == 0x26) return len == 1 ? U8() : len == 2 ? (short)U16() : len == 4 ? (object)I32() : I64();
					if (t == 0x6D) { P += len; return len == 4 ? BitConverter.ToSingle(B, P - 4) : BitConverter.ToDouble(B, P - 8); }
					if (t == 0x6E) return len == 4 ? I32() / 10000m : (((long)I32() << 32) | (uint)I32()) / 10000m;
					if (len == 4) return new DateTime(1900, 1, 1).AddDays(U16()).AddMinutes(U16());
					int days = I32();
					return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round((uint)I32() / 0.3));
				case 0x6A: case 0x6C:
					U8(); U8(); byte scale = U8(); len = U8();
					if (len == 0) return null;
					bool pos = U8() == 1;
					byte[] m = new byte[16];
					Buffer.BlockCopy(B, P, m, 0, len - 1); P += len - 1;
					return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), !pos, scale);
				case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
				{
					int max = U16();
					if (t != 0xA5 && t != 0xAD) P += 5;
					byte[] d;
					if (max == 0xFFFF)
					{
						if (I64() == -1) return null;
						var ms = new MemoryStream();
						for (int n; (n = I32()) > 0; P += n) ms.Write(B, P, n);
						d = ms.ToArray();
					}
					else
					{
						len = U16();
						if (len == 0xFFFF) return null;
						d = Bytes(len);
					}
					return Text(t, d);
				}
				case 0x23: case 0x63: case 0x22:
					I32();
					if (t != 0x22) P += 5;
					len = I32();
					return len == -1 ? null : Text(t, Bytes(len));
			}
			throw new NotSupportedException("Parameter type 0x" + t.ToString("X2") + " is not supported.");
		}

		static object Text(byte t, byte[] d)
		{
			if (t == 0xA5 || t == 0xAD || t == 0x22) return d;
			return (t == 0xE7 || t == 0xEF || t == 0x63 ? Encoding.Unicode : TdsWriter.Ansi).GetString(d);
		}
	}

	/// <summary>The T-SQL types of result columns, as sent on the wire.</summary>
	enum ColType { Int, BigInt, SmallInt, TinyInt, Bit, Float, Money, Decimal, DateTime, Guid, Text, Binary }

	class Col
	{
		public string Name;
		public ColType Type;
		public byte Scale;
	}

	/// <summary>Builds a response message out of tokens.</summary>
	class TdsWriter : BinaryWriter
	{
		public static readonly Encoding Ansi = Encoding.GetEncoding(28591);
		/// <summary>SQL_Latin1_General_CP1_CI_AS</summary>
		public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
		int lastDone = -1;

		public TdsWriter() : base(new MemoryStream()) { }

		public byte[] ToArray() { return ((MemoryStream)BaseStream).ToArray(); }

		public void BVarChar(string v) { Write((byte)v.Length); Write(Encoding.Unicode.GetBytes(v)); }
		public void USVarChar(string v) { Write((short)v.Length); Write(Encoding.Unicode.GetBytes(v)); }

		static byte[] B(string v) { var w = new TdsWriter(); w.BVarChar(v); return w.ToArray(); }
		static byte[] BB(byte[] v) { var r = new byte[v.Length + 1]; r[0] = (byte)v.Length; v.CopyTo(r, 1); return r; }

		void EnvChange(byte type, byte[] nv, byte[] ov)
		{
			Write((byte)0xE3); Write((short)(1 + nv.Length + ov.Length)); Write(type); Write(nv); Write(ov);
		}
		public void EnvDatabase(string nv, string ov) { EnvChange(1, B(nv), B(ov)); }
		/// <summary>
		/// Sends the same size as both old and new value, whereas SQL Server sends the previous
		/// size as the old one.
		/// </summary>
		public void EnvPacketSize(int size) { EnvChange(4, B(size.ToString()), B(size.ToString())); }
		public void EnvCollation() { EnvChange(7, BB(Collation), new byte[1]); }
		/// <summary>Transaction begun (8), committed (9) or rolled back (10).</summary>
		public void EnvTransaction(byte type, long id)
		{
			byte[] d = BB(BitConverter.GetBytes(id));
			if (type == 8) EnvChange(type, d, new byte[1]); else EnvChange(type, new byte[1], d);
		}

		public void LoginAck()
		{
			const string name = "SqlServerStandIn";
			Write((byte)0xAD); Write((short)(1 + 4 + 1 + name.Length * 2 + 4));
			Write((byte)1); Write(new byte[] { 0x74, 0, 0, 4 });
			BVarChar(name);
			Write(new byte[] { 11, 0, 0x08, 0x34 });
		}

		public void Error(int number, string msg)
		{
			Write((byte)0xAA);
			Write((short)(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + 1 + 4));
			Write(number); Write((byte)1); Write((byte)16);
			USVarChar(msg); BVarChar(""); BVarChar(""); Write(1);
		}

		/// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF); status 0x10 marks a valid count.</summary>
		public void Done(byte token, int status, int cmd, long count)
		{
			if (token != 0xFE) lastDone = (int)BaseStream.Position;
			Write(token); Write((short)status); Write((short)cmd); Write(count);
		}

		/// <summary>Clears the "more" bit of the last DONE written, making it the final one.</summary>
		public bool EndLastDone()
		{
			if (lastDone < 0) return false;
			Flush();
			var ms = (MemoryStream)BaseStream;
			ms.GetBuffer()[lastDone + 1] &= 0xFE;
			return true;
		}

		public void ReturnStatus(int v) { Write((byte)0x79); Write(v); }

		public void ColMetadata(List<Col> cols)
		{
			Write((byte)0x81); Write((short)cols.Count);
			foreach (Col c in cols)
			{
				// Every column is flagged nullable with user type 0, whatever its definition. SQL
				// Server sends each column's own flags.
				Write(0); Write((short)1);
				switch (c.Type)
				{
					case ColType.Int: case ColType.BigInt: case ColType.SmallInt: case ColType.TinyInt:
						Write((byte)0x26); Write((byte)Size(c.Type)); break;
					case ColType.Bit: Write((byte)0x68); Write((byte)1); break;
					case ColType.Float: Write((byte)0x6D); Write((byte)8); break;
					case ColType.Money: Write((byte)0x6E); Write((byte)8); break;
					case ColType.DateTime: Write((byte)0x6F); Write((byte)8); break;
					case ColType.Guid: Write((byte)0x24); Write((byte)16); break;
					// Decimals always declare precision 38, not the column's own precision.
					case ColType.Decimal: Write((byte)0x6A); Write((byte)17); Write((byte)38); Write(c.Scale); break;
					// Text always goes out as nvarchar(max), and in the default case binary goes
					// out as varbinary(max), whatever their declared type and length, unlike in
					// SQL Server.
					case ColType.Text: Write((byte)0xE7); Write((short)-1); Write(Collation); break;
					default: Write((byte)0xA5); Write((short)-1); break;
				}
				BVarChar(c.Name);
			}
		}

		static int Size(ColType t) { return t == ColType.Int ? 4 : t == ColType.BigInt ? 8 : t == ColType.SmallInt ? 2 : 1; }

		public void Row(List<Col> cols, object[] vals)
		{
			Write((byte)0xD1);
			for (int i = 0; i < cols.Count; i++)
			{
				object v = vals[i];
				ColType t = cols[i].Type;
				bool plp = t == ColType.Text || t == ColType.Binary;
				if (v == null || v is DBNull)
				{
					if (plp) Write(-1L); else Write((byte)0);
					continue;
				}
				var ci = System.Globalization.CultureInfo.InvariantCulture;
				switch (t)
				{
					case ColType.Int: case ColType.BigInt: case ColType.SmallInt: case ColType.TinyInt:
						long l = Convert.ToInt64(v);
						int n = Size(t);
						Write((byte)n);
						Write(BitConverter.GetBytes(l), 0, n);
						break;
					case ColType.Bit: Write((byte)1); Write((byte)(Convert.ToBoolean(v) ? 1 : 0)); break;
					case ColType.Float: Write((byte)8); Write(Convert.ToDouble(v)); break;
					case ColType.Money:
						long m = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
						Write((byte)8); Write((int)(m >> 32)); Write((int)m);
						break;
					case ColType.Decimal:
						decimal d = Convert.ToDecimal(v), u = decimal.Truncate(Math.Abs(Math.Round(d, cols[i].Scale)) * Pow10(cols[i].Scale));
						int[] bits = decimal.GetBits(u);
						Write((byte)17); Write((byte)(d < 0 ? 0 : 1));
						Write(bits[0]); Write(bits[1]); Write(bits[2]); Write(0);
						break;
					case ColType.DateTime:
						DateTime dt = v is DateTime ? (DateTime)v : DateTime.Parse(v.ToString(), ci);
						TimeSpan days = dt.Date - new DateTime(1900, 1, 1);
						Write((byte)8); Write((int)days.TotalDays); Write((int)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3));
						break;
					case ColType.Guid:
						Guid g = v is Guid ? (Guid)v : v is byte[] ? new Guid((byte[])v) : new Guid(v.ToString());
						Write((byte)16); Write(g.ToByteArray());
						break;
					default:
						byte[] b = v as byte[];
						if (t == ColType.Text) b = Encoding.Unicode.GetBytes(b != null ? Encoding.UTF8.GetString(b) : Convert.ToString(v, ci));
						else if (b == null) b = Encoding.UTF8.GetBytes(Convert.ToString(v, ci));
						Write((long)b.Length);
						if (b.Length > 0) { Write(b.Length); Write(b); }
						Write(0);
						break;
				}
			}
		}

		static decimal Pow10(int n) { decimal r = 1; while (n-- > 0) r *= 10; return r; }
	}
}
