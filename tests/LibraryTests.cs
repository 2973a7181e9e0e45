using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using StandIns;
using TeltaRia;
using TeltaRia.Gmail;
using Xunit;

public class LibraryTests {
	[Fact]
	public void CsvWriterWritesTheHeaderThenRowsWithNullsEmptyAndLineBreaksEscaped() {
		DataSet data = new DataSet();
		DataTable table = data.Tables.Add();
		table.Columns.Add("Name");
		table.Columns.Add("Note");
		table.Rows.Add("a", DBNull.Value);
		table.Rows.Add("b", "two\r\nlines");
		table.Rows.Add("c, d", "say \"hi\"");
		string file = Path.Combine(Support.NewFolder(), "out.csv");
		new CSVWriter().WriteCSVFile(data, file);
		// A DBNull gives an empty field and CRLF becomes the literal \r\n. A comma or quote puts
		// the field in quotes, with its quotes doubled.
		Assert.Equal(new[] { "Name,Note", "a,", "b,two\\r\\nlines", "\"c, d\",\"say \"\"hi\"\"\"" }, File.ReadAllLines(file));
	}

	[Fact]
	public void EncodeThenDeCodeGivesTheTextBack() {
		// Covers every character in the table; "ab" pins each code group to three characters.
		string text = "abcdefghijklmnopqrstuvwxyz ABCDEFGHIJKLMNOPQRSTUVWXYZ 0123456789 !@#$%^&*()_-=+[]{}:;'\",.<>/?\\|";
		Encryption encryption = new Encryption();
		Assert.Equal("coewer", encryption.Encode("ab"));
		Assert.Equal(text, encryption.DeCode(encryption.Encode(text)));
	}

	[Fact]
	public void GetUrlReturnsTheBodyAndSendsCookiesBack() {
		string url = Support.Serve(context => {
			string cookie = context.Request.Headers["Cookie"];
			// Only the first request, which has no cookie, gets Set-Cookie; the second must send
			// it back.
			if (cookie == null) context.Response.AppendHeader("Set-Cookie", "session=42; path=/");
			Support.Write(context, "cookie:" + cookie);
		});
		HTTPRequest http = new HTTPRequest();
		Assert.Equal("cookie:", http.GetURL(url));
		Assert.Equal("cookie:session=42", http.GetURL(url + "next"));
		// The empty URL returns without any request.
		Assert.Equal("", http.GetURL(""));
	}

	[Fact]
	public void PostToUrlSendsTheForm() {
		string url = Support.Serve(context => Support.Write(context, context.Request.HttpMethod + " "
			+ context.Request.ContentType + " " + new StreamReader(context.Request.InputStream).ReadToEnd()));
		Assert.Equal("POST application/x-www-form-urlencoded a=1&b=2", new HTTPRequest().postToURL(url, "a=1&b=2"));
	}

	[Fact]
	public void IsBasicAuthenticationIsTrueOnlyFor401() {
		string url = Support.Serve(context => context.Response.StatusCode = context.Request.Url.AbsolutePath == "/locked" ? 401 : 200);
		HTTPRequest http = new HTTPRequest();
		Assert.True(http.isBasicAuthentication(url + "locked"));
		Assert.False(http.isBasicAuthentication(url + "open"));
	}

	[Fact]
	public void FlushMemoryLeavesTheWindowsCallOutElsewhere() {
		// Only checks that nothing throws; off Windows NT the kernel32 call is skipped.
		new MemoryManagement().FlushMemory();
	}

	[Fact]
	public void GmailFeedGivesTheUnreadMailOnlyForTheRightPassword() {
		string folder = Support.NewFolder();
		File.WriteAllText(Path.Combine(folder, "1.eml"), "From: Ann <ann@example.org>\r\nSubject: Lunch\r\n\r\nAt noon?\r\n");
		File.WriteAllText(Path.Combine(folder, "2.eml"), "From: Bob <bob@example.org>\r\nSubject: Report\r\n\r\nAttached.\r\n");
		new GmailFeedServer(Support.GmailPort, "user", "secret", folder);
		XmlDocument feed = new GmailFeed().GetGmailFeed("user", "secret");
		Assert.Equal(new[] { "Lunch", "Report" },
			feed.GetElementsByTagName("entry").Cast<XmlNode>().Select(entry => entry.FirstChild.InnerText).OrderBy(title => title));
		// A wrong password makes GetResponse throw rather than return an empty document.
		Assert.Throws<WebException>(() => new GmailFeed().GetGmailFeed("user", "wrong"));
	}

	[Fact]
	public void SqlFunctionRunsQueriesThroughSqlClient() {
		SQLFunction sql = new SQLFunction();
		// The string holds no "ole", so SQLFunction takes the SqlClient path.
		sql.ConnectionString = "Data Source=127.0.0.1," + new SqlServer(0).Port + ";User ID=sa;Password=secret";
		sql.RunSQLNONQuery("CREATE TABLE videos (id INTEGER, title TEXT)");
		sql.RunSQLNONQuery("INSERT INTO videos VALUES (1, 'First'), (2, 'Second')");
		DataTable all = sql.RunSQLQuery("SELECT * FROM videos ORDER BY id").Tables[0];
		// The id column comes back as a long, hence 2L.
		Assert.Equal(new object[] { 2L, "Second" }, all.Rows[1].ItemArray);
		Assert.Equal(2, all.Rows.Count);
		// A fresh instance with the two-argument overload must reach the same data.
		DataTable one = new SQLFunction().RunSQLQuery(sql.ConnectionString, "SELECT title FROM videos WHERE id = 1").Tables[0];
		Assert.Equal("First", one.Rows[0][0]);
		// On the SqlClient path errors propagate for both queries and non-queries. The OLE DB
		// query path instead returns an empty table.
		Assert.Throws<SqlException>(() => sql.RunSQLNONQuery("INSERT INTO missing VALUES (1)"));
		Assert.Throws<SqlException>(() => sql.RunSQLQuery("SELECT * FROM missing"));
	}
}
