using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace TeltaRia.CustomStorage {
	// Key/value settings of one program for one user, kept in an XML file under the user's
	// application data folder.
	public class ApplicationStorage {
		private Hashtable _values = new Hashtable();
		/// <summary>
		/// The file is named after the running AppDomain, so each executable keeps its own settings
		/// file under the TeltaRia folder.
		/// </summary>
		private string _fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
			Path.Combine("TeltaRia", AppDomain.CurrentDomain.FriendlyName + ".xml"));

		public ApplicationStorage() {
			if (!File.Exists(_fileName)) return;
			XmlDocument doc = new XmlDocument();
			doc.Load(_fileName);
			// Values are read back as the element's text, so every value is a string after a
			// reload, whatever type was stored.
			foreach (XmlElement item in doc.DocumentElement.ChildNodes) _values[item.GetAttribute("key")] = item.InnerText;
		}

		public object this[string key] {
			get { return _values[key]; }
			set { _values[key] = value; }
		}

		public void Save() {
			// The TeltaRia folder does not exist before the first save.
			Directory.CreateDirectory(Path.GetDirectoryName(_fileName));
			XmlDocument doc = new XmlDocument();
			doc.AppendChild(doc.CreateElement("ApplicationStorage"));
			foreach (DictionaryEntry entry in _values) {
				XmlElement item = doc.CreateElement("item");
				item.SetAttribute("key", entry.Key.ToString());
				item.InnerText = entry.Value.ToString();
				doc.DocumentElement.AppendChild(item);
			}
			doc.Save(_fileName);
		}
	}
}
