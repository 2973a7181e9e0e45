using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TeltaRia.CustomStorage;
using Xunit;
using YouTubeGrabber;

public class FormNagScreenTests {
	[Fact]
	public void StartShowsTheNagScreenWhoseTrialButtonEndsItWithOk() {
		Support.NewStore();
		string days = null;
		DialogResult result = DialogResult.None;
		// Program.Main blocks in ShowDialog, so the form is driven from a WinForms timer that
		// ticks inside that dialog's message loop.
		using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer()) {
			timer.Interval = 200;
			timer.Tick += delegate {
				FormNagScreen form = Application.OpenForms.OfType<FormNagScreen>().FirstOrDefault();
				if (form == null) return;
				// A later tick that finds days already set means the click left the dialog open.
				// Closing it lets Main return, so the asserts fail instead of the test hanging.
				if (days != null) {
					form.Close(); // the trial button did not end the dialog
					return;
				}
				days = Support.Get<Label>(form, "labelDaysRemaining").Text;
				Support.Get<Button>(form, "buttonUseFreeTrial").PerformClick();
				result = form.DialogResult;
			};
			timer.Start();
			Program.Main();
		}
		Assert.Equal("7", days);
		Assert.Equal(DialogResult.OK, result);
	}

	/// <summary>
	/// Installed 0 days ago gives 7 days and 6 days ago gives 1 with the singular. At 8 days the
	/// trial is over: it shows 0, the expired text and no trial button.
	/// </summary>
	[Theory]
	[InlineData(0, "7", "Days!", "Your Free Trial Expires in ")]
	[InlineData(6, "1", "Day!", "Your Free Trial Expires in ")]
	[InlineData(8, "0", "Days!", "Your Free Trial has Expired")]
	public void TheCountdownShowsTheDaysLeftOfTheTrial(int daysAgo, string days, string unit, string countdown) {
		Support.NewStore();
		ApplicationStorage store = new ApplicationStorage();
		store["installationDate"] = DateTime.Now.AddDays(-daysAgo).ToString();
		store.Save();
		using (FormNagScreen form = new FormNagScreen()) {
			form.Show();
			Assert.Equal(days, Support.Get<Label>(form, "labelDaysRemaining").Text);
			Assert.Equal(unit, Support.Get<Label>(form, "labelDays").Text);
			Assert.Equal(countdown, Support.Get<Label>(form, "labelCountdown").Text);
			Assert.Equal(days != "0", Support.Get<Button>(form, "buttonUseFreeTrial").Visible);
		}
	}

	[Fact]
	public void AnActivationThatTheLicenceServerRefusesShowsTheError() {
		Support.NewStore();
		Support.StartLicenceServer();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Support.LicencePort);
		try {
			using (FormNagScreen form = new FormNagScreen()) {
				form.Show();
				Support.Get<Button>(form, "buttonActivateBegin").PerformClick();
				Assert.True(Support.Get<Panel>(form, "panelEnterEmail").Visible);
				// Both a filled-in and an empty address must end back on the email panel with the
				// error shown.
				foreach (string text in new[] { "me@example.org", "" }) {
					Support.Get<TextBox>(form, "textBoxEmail").Text = text;
					Support.Get<Button>(form, "buttonActiveSoftware").PerformClick();
					Assert.True(Support.Get<Panel>(form, "panelActivatingSoftware").Visible);
					System.Windows.Forms.Timer timer = Support.Get<System.Windows.Forms.Timer>(form, "timerActivateSoftware");
					// Polls for up to ten seconds, pumping messages so the activation timer can
					// tick, until the timer stops.
					for (int wait = 0; wait < 100 && timer.Enabled; wait++) {
						Thread.Sleep(100);
						Application.DoEvents();
					}
					Assert.True(Support.Get<Panel>(form, "panelEnterEmail").Visible);
					Assert.True(Support.Get<Label>(form, "labelErrorMessage").Visible);
				}
			}
			// A refused activation must leave no registration code in storage.
			Assert.Null(new ApplicationStorage()["registrationCode"]);
		} finally {
			Environment.SetEnvironmentVariable("http_proxy", null);
		}
	}

	[Fact]
	public void ThePurchaseLinkDropsTopMostAndHandsTheOrderPageToTheBrowser() {
		string folder = Support.NewFolder(), opened = Path.Combine(folder, "opened");
		// A fake xdg-open placed first on PATH writes the URL it is given to a file instead of
		// starting a browser.
		File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
		Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
		string path = Environment.GetEnvironmentVariable("PATH");
		Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
		try {
			Support.NewStore();
			using (FormNagScreen form = new FormNagScreen()) {
				form.Show();
				// The handler is private, so it is called by reflection with null sender and
				// arguments.
				form.GetType().GetMethod("linkLabelPurchaseURL_LinkClicked_1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(form, new object[] { null, null });
				Assert.False(form.TopMost);
			}
			// The script runs in another process, so wait up to five seconds for its file.
			for (int wait = 0; wait < 50 && !File.Exists(opened); wait++) Thread.Sleep(100);
			Assert.Equal("http://www.vendor-shop.example/order.php", File.ReadAllText(opened).Trim());
		} finally {
			Environment.SetEnvironmentVariable("PATH", path);
		}
	}
}
