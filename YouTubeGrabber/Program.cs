using System;
using YouTubeGrabber.SoftwareProtection;

namespace YouTubeGrabber
{
	public class Program
	{
		[STAThread]
		public static void Main()
		{
			Registration regInformation = new Registration();
			string code = regInformation.getRegistrationCode();
			// The nag screen opens modally when no code is stored or the stored code fails the
			// check.
			if (code == "" || !regInformation.isRegistrationCodeValid(code, "YTD"))
				new FormNagScreen().ShowDialog();
		}
	}
}
