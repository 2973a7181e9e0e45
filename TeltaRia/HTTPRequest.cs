using System;
using System.Net;
using System.IO;
using System.Text;

namespace TeltaRia {
	public class HTTPRequest {
		/// <summary>
		/// All calls on one instance share this container, so a cookie set by one response is sent
		/// with the next request.
		/// </summary>
		private CookieContainer cookies = new CookieContainer();

		public string postToURL(string URL, string PostData) {
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
			string returnString = "";
			request.Referer = URL;
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			request.CookieContainer = cookies;

			if (PostData != null) {
				this.writeToURL(request, PostData);
			} else {
				// With no data the length is set to zero, so the POST goes out with an empty body.
				request.ContentLength = 0;
			}

			string gotResponseString;
			if ((gotResponseString = this.retrieveFromURL(request)) != null) {
				returnString = returnString + gotResponseString;
			}

			return returnString;
		}

		private void writeToURL(System.Net.WebRequest request, string data) {
			// ASCII encoding turns any non-ASCII character into '?', so the data must already be
			// URL-encoded.
			byte[] bytes = Encoding.ASCII.GetBytes(data);
			request.ContentLength = bytes.Length;
			Stream outputStream = request.GetRequestStream();
			outputStream.Write(bytes,0,bytes.Length);
			outputStream.Close();
		}

		public string GetURL(string URL) {
			// Only the empty string returns early; null goes on to WebRequest.Create, which
			// throws.
			if (URL == "") {
				return ("");
			}

			string returnString = "";
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
			request.CookieContainer = cookies;
			string gotResponseString;
			if ((gotResponseString = retrieveFromURL(request)) != null) {
				returnString = returnString + gotResponseString;
			}

			return returnString;
		}
	

		public bool isBasicAuthentication(string URL) {
			bool isBasicAuthentication = false;
			try {
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
				HttpWebResponse response = (HttpWebResponse)request.GetResponse();
				response.Close();
			} catch (Exception e) {
				// Any failure whose message contains "401" counts. Other errors and successful
				// responses give false.
				if (e.Message.IndexOf("401") > -1) {
					isBasicAuthentication = true;
				}
			}
			return isBasicAuthentication;
		}

		private string retrieveFromURL(WebRequest request) {
			WebResponse response = request.GetResponse();
			try {
				Stream responseStream = response.GetResponseStream();
				// The body is decoded as UTF-8, or by its byte order mark, not by the response's
				// charset.
				StreamReader reader = new StreamReader(responseStream);
				return reader.ReadToEnd();
			} finally {
				response.Close();
			}
		}
	}
}
