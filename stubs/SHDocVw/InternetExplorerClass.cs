// Stand-in for Internet Explorer's automation interop assembly (SHDocVw), which no machine
// here has. It holds only the class that TeltaRia.WebBrowser derives from; there is no browser
// behind it.
namespace SHDocVw {
	public class InternetExplorerClass {
	}
}
