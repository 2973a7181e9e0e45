// Stand-in for Gmail's unread-mail feed, which no machine here reaches. Behind basic
// authentication with the user and password it was started with, it answers an Atom feed built
// from the message files of a folder: one entry per file, with its Subject and From headers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace StandIns {
	public class GmailFeedServer : HttpStandIn {
		private string _authorization;
		private string _folder;

		public GmailFeedServer(int port, string userName, string password, string folder) : base(port) {
			_authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
			_folder = folder;
		}

		protected override string Answer(Dictionary<string, string> headers, string body, out string status, out string extraHeaders) {
			string authorization;
			if (!headers.TryGetValue("Authorization", out authorization) || authorization != _authorization) {
				status = "401 Unauthorized";
				extraHeaders = "WWW-Authenticate: Basic realm=\"New mail feed\"\r\n";
				return "";
			}
			string[] files = Directory.GetFiles(_folder);
			StringWriter text = new StringWriter();
			XmlTextWriter feed = new XmlTextWriter(text);
			feed.WriteStartElement("feed", "http://purl.org/atom/ns#");
			feed.WriteAttributeString("version", "0.3");
			feed.WriteElementString("title", "Gmail - Inbox");
			feed.WriteElementString("fullcount", files.Length.ToString());
			foreach (string file in files) {
				Dictionary<string, string> message = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				foreach (string line in File.ReadAllLines(file)) {
					if (line == "") break;
					int colon = line.IndexOf(':');
					if (colon > 0) message[line.Substring(0, colon)] = line.Substring(colon + 1).Trim();
				}
				string subject, from;
				message.TryGetValue("Subject", out subject);
				message.TryGetValue("From", out from);
				feed.WriteStartElement("entry");
				feed.WriteElementString("title", subject);
				feed.WriteStartElement("author");
				feed.WriteElementString("name", from);
				feed.WriteEndElement();
				feed.WriteEndElement();
			}
			feed.WriteEndElement();
			status = "200 OK";
			extraHeaders = "Content-Type: application/atom+xml\r\n";
			return text.ToString();
		}
	}
}
