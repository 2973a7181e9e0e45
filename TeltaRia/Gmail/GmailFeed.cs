using System.Net;
using System.IO;
using System.Xml;

namespace TeltaRia.Gmail {
	public class GmailFeed {
		private CookieContainer cookies = new CookieContainer();

		public XmlDocument GetGmailFeed(string userName, string password) {
			// An appSettings entry under this key overrides the default feed address.
			string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["TeltaRia.Gmail.GmailFeed"];
			HttpWebRequest request =
				(HttpWebRequest)WebRequest.Create(urlSetting != null ? urlSetting : "https://gmail.google.com/gmail/feed/atom/");
			request.CookieContainer = cookies;
			request.Credentials = new NetworkCredential(userName, password);
			XmlDocument xmlDoc = new XmlDocument();
			
			// A refused login surfaces as a WebException from GetResponse. A response that does
			// not throw but is not 200 gives an empty document.
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			try
			{
				if(response.StatusCode==HttpStatusCode.OK)
				{
					XmlTextReader xmlRead = new XmlTextReader(response.GetResponseStream());
					xmlDoc.Load(xmlRead);
					xmlRead.Close();
				}
			}
			finally
			{
				response.Close();
			}

			return xmlDoc;
		}
	}
}
