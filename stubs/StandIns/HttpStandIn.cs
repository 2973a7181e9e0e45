// Part of the stand-in servers in stubs/: the least of HTTP/1.1 that they need, on 127.0.0.1.
// It also takes requests sent to it as a proxy (an absolute URI in the request line).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace StandIns {
	public abstract class HttpStandIn {
		private TcpListener _listener;

		protected HttpStandIn(int port) {
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public int Port {
			get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
		}

		// Gives the status line's code and text, extra header lines and the body of the answer.
		protected abstract string Answer(Dictionary<string, string> headers, string body, out string status, out string extraHeaders);

		private void Serve() {
			while (true) {
				TcpClient client = _listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(delegate { Handle(client); });
			}
		}

		private void Handle(TcpClient client) {
			using (client) {
				NetworkStream stream = client.GetStream();
				Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				string line = ReadLine(stream);
				while ((line = ReadLine(stream)) != "") {
					int colon = line.IndexOf(':');
					headers[line.Substring(0, colon)] = line.Substring(colon + 1).Trim();
				}
				string value;
				if (headers.TryGetValue("Expect", out value) && value.ToLower() == "100-continue") Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
				// Only Content-Length bodies are read; a chunked body is left unread, unlike
				// HTTP/1.1, which requires servers to accept chunked bodies.
				byte[] body = new byte[headers.TryGetValue("Content-Length", out value) ? int.Parse(value) : 0];
				for (int read = 0; read < body.Length; ) read += stream.Read(body, read, body.Length - read);
				string status, extraHeaders, answer;
				try {
					answer = Answer(headers, Encoding.UTF8.GetString(body), out status, out extraHeaders);
				} catch (Exception e) {
					status = "500 Internal Server Error";
					extraHeaders = "";
					answer = e.Message;
				}
				byte[] answerBytes = Encoding.UTF8.GetBytes(answer);
				Write(stream, "HTTP/1.1 " + status + "\r\nConnection: close\r\n" + extraHeaders + "Content-Length: " + answerBytes.Length + "\r\n\r\n");
				stream.Write(answerBytes, 0, answerBytes.Length);
			}
		}

		private static string ReadLine(Stream stream) {
			StringBuilder line = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) != '\n' && b != -1) if (b != '\r') line.Append((char)b);
			return line.ToString();
		}

		private static void Write(Stream stream, string text) {
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
