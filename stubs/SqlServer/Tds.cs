// Stands in for Microsoft SQL Server: the part of the TDS protocol (7.4) that System.Data.SqlClient uses:
// prelogin without encryption, login, SQL batches, sp_executesql RPCs, transaction requests, results and errors.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>
/// Only sp_executesql is run here, and any other procedure name gets error 2812, whereas SQL Server
/// runs the stored procedure that is named.
/// </summary>
class Session
{
	public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };  // SQL_Latin1_General_CP1_CI_AS
	static long transactions;
	readonly TcpClient client;
	readonly Stream stream;
	readonly Db db;
	int packetSize = 4096;
	long transaction;  // 0: none open

	public Session(TcpClient client, string path)
	{
		this.client = client;
		stream = client.GetStream();
		db = new Db(path);
	}

	public void Run()
	{
		using (client)
		using (db)
		{
			try
			{
				while (Read() is var (type, status, data))
				{
					if ((status & 0x18) != 0 && transaction == 0) db.Reset();  // RESETCONNECTION from the client's pool
					var w = new Writer();
					switch (type)
					{
						case 0x12: Prelogin(w); break;
						case 0x10: Login(data, w); break;
						case 0x01: Batch(data, w); break;
						case 0x03: Rpc(data, w); break;
						case 0x0E: TransactionRequest(data, w); break;
						// Attention is only acknowledged here, whereas SQL Server also cancels the
						// request that is still running.
						case 0x06: w.Done(0xFD, 0x20, 0, 0); break;  // attention: acknowledged
						default: w.Error($"TDS message type {type} is not supported by the stand-in"); w.Done(0xFD, 0x02, 0, 0); break;
					}
					Send(w.ToArray());
				}
			}
			catch (IOException) { }
		}
	}

	(byte, byte, byte[])? Read()
	{
		var data = new MemoryStream();
		var header = new byte[8];
		byte type = 0, status = 0;
		for (bool first = true; ; first = false)
		{
			if (!Fill(header)) return null;
			if (first) { type = header[0]; status = header[1]; }
			var body = new byte[BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2)) - 8];
			if (!Fill(body)) return null;
			data.Write(body);
			if ((header[1] & 0x01) != 0) return (type, status, data.ToArray());
		}
	}

	bool Fill(byte[] buffer)
	{
		for (int n = 0; n < buffer.Length;)
		{
			int got = stream.Read(buffer, n, buffer.Length - n);
			if (got == 0) return false;
			n += got;
		}
		return true;
	}

	void Send(byte[] data)
	{
		int max = packetSize - 8, id = 1, offset = 0;
		do
		{
			int len = Math.Min(max, data.Length - offset);
			var header = new byte[8];
			header[0] = 0x04;
			header[1] = (byte)(offset + len == data.Length ? 1 : 0);
			BinaryPrimitives.WriteUInt16BigEndian(header.AsSpan(2), (ushort)(len + 8));
			header[6] = (byte)id++;
			stream.Write(header);
			stream.Write(data, offset, len);
			offset += len;
		} while (offset < data.Length);
		stream.Flush();
	}

	static void Prelogin(Writer w)
	{
		// option, offset, length (big-endian): VERSION, ENCRYPTION = not supported, INSTOPT, THREADID, MARS
		byte[] options = { 0, 1, 2, 3, 4 };
		byte[][] values = { new byte[] { 13, 0, 0x0F, 0xA0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
		int offset = options.Length * 5 + 1;
		for (int i = 0; i < options.Length; i++)
		{
			w.Byte(options[i]);
			w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
			w.Byte(0); w.Byte((byte)values[i].Length);
			offset += values[i].Length;
		}
		w.Byte(0xFF);
		foreach (var v in values) w.Bytes(v);
	}

	void Login(byte[] data, Writer w)
	{
		// any credentials are accepted; the client's packet size is kept
		packetSize = Math.Clamp(BitConverter.ToInt32(data, 8), 512, 32767);
		// The database is always reported as master here, whereas SQL Server reports the database
		// that the login asked for or the login's default.
		w.EnvChange(1, Writer.BVarChar("master"), Writer.BVarChar("master"));
		w.EnvChange(7, Writer.BVarByte(Collation), Writer.BVarByte(Array.Empty<byte>()));
		var ack = new Writer();
		ack.Byte(1);
		ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
		ack.Bytes(Writer.BVarChar("Microsoft SQL Server"));
		ack.Bytes(new byte[] { 13, 0, 0x0F, 0xA0 });
		w.Token(0xAD, ack.ToArray());
		w.EnvChange(4, Writer.BVarChar(packetSize.ToString()), Writer.BVarChar(packetSize.ToString()));
		w.Done(0xFD, 0, 0, 0);
	}

	static int SkipHeaders(byte[] data) => BitConverter.ToInt32(data, 0);

	void Batch(byte[] data, Writer w)
	{
		int start = SkipHeaders(data);
		Results(Encoding.Unicode.GetString(data, start, data.Length - start), new Dictionary<string, object>(), w, false);
	}

	void Rpc(byte[] data, Writer w)
	{
		var r = new Reader(data, SkipHeaders(data));
		ushort nameLength = r.UShort();
		string proc = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
		r.UShort();  // option flags
		var values = new List<(string Name, object Value)>();
		while (r.More && r.Peek != 0xFF && r.Peek != 0x80)
		{
			string name = r.Chars(r.Byte());
			r.Byte();  // status flags
			values.Add((name, r.Value()));
		}
		if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
		{
			w.Error($"Could not find stored procedure '{proc}'.", 2812);
			w.Done(0xFE, 0x02, 0, 0);
			return;
		}
		var parameters = new Dictionary<string, object>();
		foreach (var (name, value) in values.Skip(2))
			parameters[(name.StartsWith('@') ? name : "@" + name).ToLowerInvariant()] = Db.Bind(value);
		Results((string)values[0].Value, parameters, w, true);
	}

	// Each statement's rows and count; an error stops the batch and comes back as an ERROR token.
	void Results(string sql, Dictionary<string, object> parameters, Writer w, bool rpc)
	{
		byte done = rpc ? (byte)0xFF : (byte)0xFD;
		var results = new List<Result>();
		string error = null;
		try
		{
			foreach (var result in db.Run(sql, parameters)) results.Add(result);
		}
		catch (Exception e)
		{
			error = e is Microsoft.Data.Sqlite.SqliteException s ? s.Message.Replace("SQLite Error", "Error") : e.Message;
			Console.Error.WriteLine($"error: {error}\n  in: {sql}");
		}
		for (int i = 0; i < results.Count; i++)
		{
			var res = results[i];
			if (res.Columns != null) w.Result(res);
			bool last = i == results.Count - 1 && error == null && !rpc;
			w.Done(done, (ushort)((last ? 0 : 0x01) | (res.Count >= 0 ? 0x10 : 0)), res.Command, Math.Max(res.Count, 0));
		}
		if (error != null)
		{
			w.Error(error);
			if (!rpc) w.Done(0xFD, 0x02, 0, 0);
		}
		if (rpc)
		{
			w.Byte(0x79); w.Int(error == null ? 0 : -6);  // RETURNSTATUS
			w.Done(0xFE, (ushort)(error == null ? 0 : 0x02), 0, 0);
		}
		if (results.Count == 0 && error == null && !rpc) w.Done(0xFD, 0, 0, 0);
	}

	void TransactionRequest(byte[] data, Writer w)
	{
		ushort request = BitConverter.ToUInt16(data, SkipHeaders(data));
		var descriptor = BitConverter.GetBytes(transaction);
		try
		{
			switch (request)
			{
				case 5:  // begin
					if (transaction == 0) { db.Exec("BEGIN"); transaction = Interlocked.Increment(ref transactions); }
					w.EnvChange(8, Writer.BVarByte(BitConverter.GetBytes(transaction)), Writer.BVarByte(Array.Empty<byte>()));
					break;
				case 7:  // commit
				case 8:  // rollback
					long open = transaction;
					transaction = 0;
					if (open != 0) db.Exec(request == 7 ? "COMMIT" : "ROLLBACK");
					w.EnvChange((byte)(request == 7 ? 9 : 10), Writer.BVarByte(Array.Empty<byte>()), Writer.BVarByte(descriptor));
					break;
				default:
					throw new NotSupportedException($"transaction request {request} is not supported by the stand-in");
			}
			w.Done(0xFD, 0, 0, 0);
		}
		catch (Exception e)
		{
			w.Error(e.Message);
			w.Done(0xFD, 0x02, 0, 0);
		}
	}
}

// Reads the typed parameter values of an RPC request (TYPE_INFO followed by the value).
class Reader(byte[] data, int pos)
{
	public bool More => pos < data.Length;
	public byte Peek => data[pos];
	public byte Byte() => data[pos++];
	public ushort UShort() { pos += 2; return BitConverter.ToUInt16(data, pos - 2); }
	public int Int() { pos += 4; return BitConverter.ToInt32(data, pos - 4); }
	public byte[] Bytes(int n) { pos += n; return data[(pos - n)..pos]; }
	public string Chars(int n) => Encoding.Unicode.GetString(Bytes(n * 2));

	public object Value()
	{
		byte type = Byte();
		switch (type)
		{
			case 0x30: return Byte();                                   // tinyint
			case 0x34: return BitConverter.ToInt16(Bytes(2));           // smallint
			case 0x38: return Int();                                    // int
			case 0x7F: return BitConverter.ToInt64(Bytes(8));           // bigint
			case 0x32: return Byte() != 0;                              // bit
			case 0x3E: return BitConverter.ToDouble(Bytes(8));          // float
			case 0x3D: return DateTime(Bytes(8));                       // datetime
			case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x24:     // int, bit, float, datetime, uniqueidentifier (nullable)
				{
					Byte();
					int n = Byte();
					if (n == 0) return null;
					var b = Bytes(n);
					return type switch
					{
						0x26 => n switch { 1 => b[0], 2 => BitConverter.ToInt16(b), 4 => BitConverter.ToInt32(b), _ => BitConverter.ToInt64(b) },
						0x68 => b[0] != 0,
						0x6D => n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b),
						0x6F => DateTime(b),
						_ => new Guid(b)
					};
				}
			case 0x6A: case 0x6C:                                       // decimal, numeric
				{
					Byte(); Byte();
					byte scale = Byte();
					int n = Byte();
					if (n == 0) return null;
					var b = Bytes(n);
					var m = new BigInteger(b.AsSpan(1), isUnsigned: true);
					return (decimal)m / (decimal)BigInteger.Pow(10, scale) * (b[0] == 0 ? -1 : 1);
				}
			case 0x28:                                                  // date
				{
					int n = Byte();
					return n == 0 ? null : new DateTime(1, 1, 1).AddDays(Days(Bytes(3)));
				}
			case 0x2A:                                                  // datetime2
				{
					byte scale = Byte();
					int n = Byte();
					if (n == 0) return null;
					var b = Bytes(n);
					long ticks = 0;
					for (int i = n - 4; i >= 0; i--) ticks = ticks * 256 + b[i];
					return new DateTime(1, 1, 1).AddDays(Days(b[(n - 3)..])).AddTicks(ticks * (long)Math.Pow(10, 7 - scale));
				}
			case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:  // nvarchar, nchar, varchar, char, varbinary, binary
				{
					ushort max = UShort();
					bool text = type != 0xA5 && type != 0xAD;
					if (text) Bytes(5);
					byte[] b = max == 0xFFFF ? Plp() : (UShort() is var n && n == 0xFFFF ? null : Bytes(n));
					if (b == null || !text) return b;
					return type is 0xE7 or 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
				}
			case 0x63: case 0x23: case 0x22:                            // ntext, text, image
				{
					Int();
					if (type != 0x22) Bytes(5);
					int n = Int();
					if (n == -1) return null;
					var b = Bytes(n);
					return type == 0x63 ? Encoding.Unicode.GetString(b) : type == 0x23 ? Encoding.Latin1.GetString(b) : b;
				}
			default:
				// Parameter types not listed here, such as money, time or datetimeoffset, are
				// rejected by this stub, whereas SQL Server accepts them.
				throw new NotSupportedException($"parameter type 0x{type:X2} is not supported by the stand-in");
		}
	}

	byte[] Plp()
	{
		ulong total = BitConverter.ToUInt64(Bytes(8));
		if (total == ulong.MaxValue) return null;
		var all = new MemoryStream();
		for (int n = Int(); n != 0; n = Int()) all.Write(Bytes(n));
		return all.ToArray();
	}

	static int Days(byte[] b) => b[0] | b[1] << 8 | b[2] << 16;

	static DateTime DateTime(byte[] b) =>
		new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
}

// Builds a response: tokens in little-endian order.
class Writer
{
	readonly MemoryStream ms = new();
	public byte[] ToArray() => ms.ToArray();
	public void Byte(byte b) => ms.WriteByte(b);
	public void Bytes(byte[] b) => ms.Write(b);
	public void UShort(ushort v) => Bytes(BitConverter.GetBytes(v));
	public void Int(int v) => Bytes(BitConverter.GetBytes(v));
	public void Long(long v) => Bytes(BitConverter.GetBytes(v));
	public static byte[] BVarChar(string s) => [(byte)s.Length, .. Encoding.Unicode.GetBytes(s)];
	public static byte[] BVarByte(byte[] b) => [(byte)b.Length, .. b];

	public void Token(byte token, byte[] body)
	{
		Byte(token);
		UShort((ushort)body.Length);
		Bytes(body);
	}

	public void Done(byte token, ushort status, ushort command, long count)
	{
		Byte(token);
		UShort(status);
		UShort(command);
		Long(count);
	}

	public void EnvChange(byte type, byte[] newValue, byte[] oldValue) => Token(0xE3, [type, .. newValue, .. oldValue]);

	/// <summary>
	/// Every error gets number 50000 and class 16 unless a number is passed, whereas SQL Server
	/// sends each error's own number and severity.
	/// </summary>
	public void Error(string message, int number = 50000)
	{
		var e = new Writer();
		e.Int(number);
		e.Byte(1);   // state
		e.Byte(16);  // class: raised as SqlException
		e.UShort((ushort)message.Length);
		e.Bytes(Encoding.Unicode.GetBytes(message));
		e.Bytes(BVarChar("SqlServerStandIn"));
		e.Bytes(BVarChar(""));
		e.Int(1);
		Token(0xAA, e.ToArray());
	}

	// COLMETADATA, then a ROW per row.
	public void Result(Result r)
	{
		var scales = r.Columns.Select((c, i) => c.Type == "decimal" ? r.Rows.Select(row => row[i] is decimal d ? d.Scale : 0).DefaultIfEmpty(0).Max() : 0).ToArray();
		Byte(0x81);
		UShort((ushort)r.Columns.Count);
		for (int i = 0; i < r.Columns.Count; i++)
		{
			Int(0);             // user type
			UShort(0x0009);     // nullable, updatable unknown
			switch (r.Columns[i].Type)
			{
				case "int": Bytes([0x26, 4]); break;
				case "tinyint": Bytes([0x26, 1]); break;
				case "smallint": Bytes([0x26, 2]); break;
				case "bigint": Bytes([0x26, 8]); break;
				case "bit": Bytes([0x68, 1]); break;
				case "float": Bytes([0x6D, 8]); break;
				case "datetime": Bytes([0x6F, 8]); break;
				case "uniqueidentifier": Bytes([0x24, 16]); break;
				case "decimal": Bytes([0x6A, 17, 38, (byte)scales[i]]); break;
				case "varbinary": Bytes([0xA5, 0xFF, 0xFF]); break;
				default: Bytes([0xE7, 0xFF, 0xFF, .. Session.Collation]); break;
			}
			Bytes(BVarChar(r.Columns[i].Name));
		}
		foreach (var row in r.Rows)
		{
			Byte(0xD1);
			for (int i = 0; i < row.Length; i++) Value(row[i], r.Columns[i].Type, scales[i]);
		}
	}

	void Value(object v, string type, int scale)
	{
		bool plp = type is "nvarchar" or "varbinary";
		if (v is DBNull) { if (plp) Long(-1); else Byte(0); return; }
		switch (v)
		{
			case int x: Byte(4); Int(x); break;
			case byte x: Byte(1); Byte(x); break;
			case short x: Byte(2); Bytes(BitConverter.GetBytes(x)); break;
			case long x: Byte(8); Long(x); break;
			case bool x: Byte(1); Byte((byte)(x ? 1 : 0)); break;
			case double x: Byte(8); Bytes(BitConverter.GetBytes(x)); break;
			case Guid x: Byte(16); Bytes(x.ToByteArray()); break;
			case DateTime x:
				{
					var day = x.Date;
					long ticks = (long)Math.Round((x - day).TotalMilliseconds * 0.3);
					if (ticks >= 25920000) { day = day.AddDays(1); ticks = 0; }
					Byte(8); Int((day - new DateTime(1900, 1, 1)).Days); Int((int)ticks);
					break;
				}
			case decimal x:
				{
					var m = BigInteger.Abs(new BigInteger(decimal.Round(x, scale) * (decimal)Math.Pow(10, scale)));
					var b = new byte[16];
					m.TryWriteBytes(b, out _, isUnsigned: true);
					Byte(17); Byte((byte)(x < 0 ? 0 : 1)); Bytes(b);
					break;
				}
			default:
				{
					var b = v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
					Long(b.Length);
					if (b.Length > 0) { Int(b.Length); Bytes(b); }
					Int(0);
					break;
				}
		}
	}
}
