using SHDocVw;

namespace TeltaRia {
	/// <summary>
	/// Inherits the SHDocVw Internet Explorer COM class, so it needs that interop assembly.
	/// </summary>
	public class WebBrowser : InternetExplorerClass {
		private string _AdditionalHeaders;

		public string AdditionalHeaders {
			get { return _AdditionalHeaders; }
			set { _AdditionalHeaders = value; }
		}

		private void WebBrowser_BeforeNavigate(string URL, int Flags, string TargetFrameName,
			ref object PostData, string Headers, ref bool Cancel) {}
	}
}
