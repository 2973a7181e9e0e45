// Stand-in for a SQL Server, which no machine here has and no package serves. It speaks the
// part of TDS (7.4) that SqlConnection.Open, ExecuteNonQuery and SqlDataAdapter.Fill need:
// PRELOGIN without encryption, LOGIN7 (any login is taken) and SQL batches. Each batch runs in
// SQLite (Mono.Data.Sqlite), one in-memory database shared by all connections, and comes back
// as column metadata with rows (bigint, float or nvarchar columns), the done token with the row
// count, or an error token for SQL that fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace StandIns {
	public class SqlServer {
		private const int Text = 0, Float = 1, Integer = 2;
		private TcpListener _listener;
		private SqliteConnection _database = new SqliteConnection("Data Source=:memory:");

		public SqlServer(int port) {
			_database.Open();
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public int Port {
			get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
		}

		private void Serve() {
			while (true) {
				TcpClient client = _listener.AcceptTcpClient();
				new Thread(delegate() { Talk(client); }) { IsBackground = true }.Start();
			}
		}

		private void Talk(TcpClient client) {
			using (client) {
				NetworkStream stream = client.GetStream();
				byte type;
				byte[] request;
				while ((request = ReadMessage(stream, out type)) != null) {
					MemoryStream reply = new MemoryStream();
					BinaryWriter writer = new BinaryWriter(reply);
					if (type == 0x12) {
						// VERSION and ENCRYPTION options, then their data: encryption not supported.
						writer.Write(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 11, 0, 0, 0, 0, 0, 0x02 });
					} else if (type == 0x10) {
						writer.Write((byte)0xAD);
						writer.Write((ushort)(1 + 4 + 1 + 16 + 4));
						writer.Write(new byte[] { 1, 0x74, 0, 0, 4, 8 });
						writer.Write(Encoding.Unicode.GetBytes("StandIns"));
						writer.Write(new byte[] { 11, 0, 0, 0 });
						Done(writer, 0, 0);
					} else if (type == 0x01) {
						// A batch starts with its ALL_HEADERS block, whose first four bytes give its length.
						int headers = BitConverter.ToInt32(request, 0);
						Run(writer, Encoding.Unicode.GetString(request, headers, request.Length - headers));
					} else {
						continue;
					}
					Send(stream, reply.ToArray());
				}
			}
		}

		private void Run(BinaryWriter writer, string sql) {
			lock (_database) {
				try {
					using (SqliteCommand command = new SqliteCommand(sql, _database))
					using (SqliteDataReader reader = command.ExecuteReader()) {
						do {
							if (reader.FieldCount > 0) WriteResult(writer, reader);
						} while (reader.NextResult());
						Done(writer, 0x10, Math.Max(reader.RecordsAffected, 0));
					}
				} catch (Exception e) {
					MemoryStream error = new MemoryStream();
					BinaryWriter body = new BinaryWriter(error);
					body.Write(50000);
					body.Write(new byte[] { 1, 16 });
					body.Write((ushort)e.Message.Length);
					body.Write(Encoding.Unicode.GetBytes(e.Message));
					body.Write(new byte[] { 0, 0 });
					body.Write(1);
					writer.Write((byte)0xAA);
					writer.Write((ushort)error.Length);
					writer.Write(error.ToArray());
					Done(writer, 0x02, 0);
				}
			}
		}

		private static void WriteResult(BinaryWriter writer, SqliteDataReader reader) {
			List<object[]> rows = new List<object[]>();
			while (reader.Read()) {
				object[] row = new object[reader.FieldCount];
				reader.GetValues(row);
				rows.Add(row);
			}
			int[] kinds = new int[reader.FieldCount];
			writer.Write((byte)0x81);
			writer.Write((ushort)kinds.Length);
			for (int i = 0; i < kinds.Length; i++) {
				kinds[i] = rows.Count == 0 ? Kind(Type.GetTypeCode(reader.GetFieldType(i))) : Integer;
				foreach (object[] row in rows) kinds[i] = Math.Min(kinds[i], Kind(Convert.GetTypeCode(row[i])));
				writer.Write(0);
				writer.Write((ushort)1);
				if (kinds[i] == Integer) writer.Write(new byte[] { 0x26, 8 });
				else if (kinds[i] == Float) writer.Write(new byte[] { 0x6D, 8 });
				else writer.Write(new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 });
				string name = reader.GetName(i);
				writer.Write((byte)name.Length);
				writer.Write(Encoding.Unicode.GetBytes(name));
			}
			foreach (object[] row in rows) {
				writer.Write((byte)0xD1);
				for (int i = 0; i < kinds.Length; i++) {
					if (kinds[i] == Text) {
						byte[] text = Encoding.Unicode.GetBytes(row[i].ToString());
						writer.Write(row[i] is DBNull ? (ushort)0xFFFF : (ushort)text.Length);
						writer.Write(text);
					} else if (row[i] is DBNull) {
						writer.Write((byte)0);
					} else {
						writer.Write((byte)8);
						if (kinds[i] == Integer) writer.Write(Convert.ToInt64(row[i]));
						else writer.Write(Convert.ToDouble(row[i]));
					}
				}
			}
			Done(writer, 0x11, rows.Count);
		}

		private static int Kind(TypeCode code) {
			if (code == TypeCode.DBNull || (code >= TypeCode.SByte && code <= TypeCode.UInt64)) return Integer;
			if (code >= TypeCode.Single && code <= TypeCode.Decimal) return Float;
			return Text;
		}

		private static void Done(BinaryWriter writer, ushort status, long count) {
			writer.Write((byte)0xFD);
			writer.Write(status);
			writer.Write((ushort)0xC1);
			writer.Write(count);
		}

		// Reads the packets of one message up to the one marked as its end; null when the client is gone.
		private static byte[] ReadMessage(Stream stream, out byte type) {
			MemoryStream message = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			do {
				if (!ReadFully(stream, header)) return null;
				type = header[0];
				byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
				if (!ReadFully(stream, payload)) return null;
				message.Write(payload, 0, payload.Length);
			} while ((header[1] & 1) == 0);
			return message.ToArray();
		}

		private static bool ReadFully(Stream stream, byte[] buffer) {
			for (int read = 0, got; read < buffer.Length; read += got)
				if ((got = stream.Read(buffer, read, buffer.Length - read)) == 0) return false;
			return true;
		}

		// Sends a reply as tabular result packets of at most 4096 bytes.
		private static void Send(Stream stream, byte[] reply) {
			int offset = 0;
			byte packet = 1;
			do {
				int length = Math.Min(4088, reply.Length - offset);
				byte last = (byte)(offset + length == reply.Length ? 1 : 0);
				stream.Write(new byte[] { 0x04, last, (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 }, 0, 8);
				stream.Write(reply, offset, length);
				offset += length;
			} while (offset < reply.Length);
		}
	}
}
