// Starts one of the stand-in servers of stubs/StandIns on 127.0.0.1 and serves until the
// process ends. They replace servers that no machine here can reach:
//   StandIns.exe licence PORT                        the licence SOAP service (LicenceServer.cs)
//   StandIns.exe gmail PORT USER PASSWORD FOLDER     the Gmail unread-mail feed (GmailFeedServer.cs)
//   StandIns.exe sql PORT                            a SQL Server over SQLite (SqlServer.cs)
using System;
using System.Threading;

namespace StandIns {
	public class Program {
		public static void Main(string[] args) {
			int port = int.Parse(args[1]);
			if (args[0] == "licence") new LicenceServer(port);
			else if (args[0] == "gmail") new GmailFeedServer(port, args[2], args[3], args[4]);
			else new SqlServer(port);
			Console.WriteLine(args[0] + " stand-in listening on 127.0.0.1:" + port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
