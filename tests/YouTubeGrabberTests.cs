using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using EmailReplyApp;
using EmailReplyApp.com.selratix.www;
using TeltaRia.CustomStorage;
using TeltaRia.DaldaTiaWS;
using Xunit;
using YouTubeGrabber;
using YouTubeGrabber.SoftwareProtection;

public class YouTubeGrabberTests {
	[Fact]
	public void PspFileNamesCountUpAcrossInstances() {
		// The counter persists in the store across instances, and a new store starts it at 1.
		Support.NewStore();
		Assert.Equal("m4v00001.mp4", new YouTube().GetPSPFileName());
		Assert.Equal("m4v00002.mp4", new YouTube().GetPSPFileName());
	}

	[Fact]
	public void GetFlvFileReadsTheVideoAddressAndTitle() {
		string url = Support.Serve(context => Support.Write(context, "<html><head><title>YouTube - My First Video</title></head>"
			+ "<body><a href=\"/watch_fullscreen?video_id=abc123&l=61&t=OEgsToPDskK&fs=1\">full screen</a></body></html>"));
		YouTube.FileInfo file = new YouTube().GetFLVFile(url + "watch?v=abc123");
		// The fs parameter is dropped and the trailing & stays.
		Assert.Equal("http://www.youtube.com/get_video?video_id=abc123&l=61&t=OEgsToPDskK&", file.URL);
		// The "YouTube - " prefix is removed and the title is lowercased.
		Assert.Equal("my first video", file.Title);
		// Nothing listens on this port, so both fields stay null.
		YouTube.FileInfo nothing = new YouTube().GetFLVFile("http://127.0.0.1:" + Support.FreePort() + "/watch?v=abc123");
		Assert.Null(nothing.URL);
		Assert.Null(nothing.Title);
	}

	private static ReplyTemplate TemplatesIn(string file) {
		Support.NewStore();
		ApplicationStorage store = new ApplicationStorage();
		// The setting is saved before construction so the constructor uses this file.
		store["XMLFile"] = file;
		store.Save();
		return new ReplyTemplate();
	}

	private static string[] Tags(ArrayList entries) {
		return entries.Cast<ReplyTemplate.ReplyItem>().Select(item => item.Tag).ToArray();
	}

	[Fact]
	public void TemplatesAreAddedToANewFileAndFoundSortedByTag() {
		string folder = Support.NewFolder();
		ReplyTemplate templates = TemplatesIn(Path.Combine(folder, "templates.xml"));
		templates.AddItem("thanks", "Thank you!");
		templates.AddItem("hello", "Hello there.");
		Assert.Equal(new[] { "hello", "thanks" }, Tags(templates.GetEntries()));
		Assert.Equal("Thank you!", templates.GetItem("thanks").BodyText);
		Assert.Null(templates.GetItem("unknown").Tag);
		Assert.Empty(templates.GetEntries(Path.Combine(folder, "missing.xml")));
	}

	[Fact]
	public void AFileEmptiedByRemoveItemTakesNewTemplates() {
		ReplyTemplate templates = TemplatesIn(Path.Combine(Support.NewFolder(), "templates.xml"));
		templates.AddItem("thanks", "Thank you!");
		templates.AddItem("hello", "Hello there.");
		templates.RemoveItem("thanks");
		templates.RemoveItem("hello");
		Assert.Empty(templates.GetEntries());
		templates.AddItem("again", "Back again.");
		Assert.Equal(new[] { "again" }, Tags(templates.GetEntries()));
	}

	[Fact]
	public void MergeFilesPrefixesTagsThatTheDestinationHolds() {
		string folder = Support.NewFolder();
		ReplyTemplate templates = TemplatesIn(Path.Combine(folder, "templates.xml"));
		// File.Copy throws if the source is missing, so constructing ReplyTemplate must already
		// have created the file.
		File.Copy(templates.GetXMLFileName(), Path.Combine(folder, "empty.xml"));
		templates.MergeFiles(Path.Combine(folder, "empty.xml"), templates.GetXMLFileName());
		templates.AddItem("hello", "Hello from here.");
		DataSet source = new DataSet();
		DataTable table = source.Tables.Add();
		table.Columns.Add("Tag");
		table.Columns.Add("BodyText");
		table.Rows.Add("hello", "Hello from there.");
		table.Rows.Add("bye", "Goodbye.");
		source.WriteXml(Path.Combine(folder, "other.xml"));
		templates.MergeFiles(Path.Combine(folder, "other.xml"), templates.GetXMLFileName());
		// Only the clashing "hello" gets the prefix, which matches the source file's name. "bye"
		// keeps its tag.
		Assert.Equal(new[] { "bye", "hello", "other-hello" }, Tags(templates.GetEntries()));
		Assert.Equal("Hello from there.", templates.GetItem("other-hello").BodyText);
	}

	[Fact]
	public void DaysRemainingCountFromALastRunDateLaterThanNow() {
		Support.NewStore();
		ApplicationStorage store = new ApplicationStorage();
		store["installationDate"] = DateTime.Today.AddDays(-1).ToString();
		store["lastRunDate"] = DateTime.Today.AddDays(3).AddHours(12).ToString();
		store.Save();
		// The last run is three and a half days ahead of today, and the test expects 3 of the 7
		// days to remain.
		Assert.Equal(3, new Registration().getDaysRemaining(7));
	}

	[Fact]
	public void AnUnreachableLicenceServerFailsTheCheckOnlyWhenTheInternetIsRequired() {
		Support.NewStore();
		// Requests go through a proxy on a port with nothing listening, so the licence server
		// can't be reached. The variable is cleared in finally so later tests are unaffected.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Support.FreePort());
		try {
			// Passing true requires the internet, so the failed request fails the check. Without
			// it, the same failure still passes.
			Assert.False(new Registration().isRegistrationCodeValid("me@example.org", "YTD", true));
			Assert.True(new Registration().isRegistrationCodeValid("me@example.org", "YTD"));
		} finally {
			Environment.SetEnvironmentVariable("http_proxy", null);
		}
	}

	[Fact]
	public void LicenceClientsReadTheStandInsAnswer() {
		Support.StartLicenceServer();
		YouTubeDriver driver = new YouTubeDriver();
		driver.Proxy = new WebProxy("http://127.0.0.1:" + Support.LicencePort);
		Assert.False(driver.isRegistered("me@example.org", "YTD", "machine"));
		DaldaTiaWS service = new DaldaTiaWS();
		Assert.False(service.isRegistered("me@example.org", "YTD", "machine"));
		// The asynchronous pair must give the same answer as the direct call.
		Assert.False(service.EndisRegistered(service.BeginisRegistered("me@example.org", "YTD", "machine", null, null)));
	}
}
