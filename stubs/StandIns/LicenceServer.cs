// Stand-in for the licence SOAP service behind YouTubeDriver and TeltaRia.DaldaTiaWS, which
// can't be had. Reached directly (DaldaTiaWS's appSettings key) or as the http_proxy of
// YouTubeDriver's requests, it answers every isRegistered call with false, in the request's own
// namespace: no code is ever taken as registered.
using System.Collections.Generic;
using System.Xml;

namespace StandIns {
	public class LicenceServer : HttpStandIn {
		private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

		public LicenceServer(int port) : base(port) {
		}

		protected override string Answer(Dictionary<string, string> headers, string body, out string status, out string extraHeaders) {
			XmlDocument request = new XmlDocument();
			request.LoadXml(body);
			XmlNode call = request.GetElementsByTagName("Body", SoapNamespace)[0].FirstChild;
			status = "200 OK";
			extraHeaders = "Content-Type: text/xml; charset=utf-8\r\n";
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+ "<soap:Envelope xmlns:soap=\"" + SoapNamespace + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\""
				+ " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">"
				+ "<soap:Body><ns:" + call.LocalName + "Response xmlns:ns=\"" + call.NamespaceURI + "\">"
				+ "<return xsi:type=\"xsd:boolean\">false</return></ns:" + call.LocalName + "Response></soap:Body></soap:Envelope>";
		}
	}
}
