using System;
using System.Data;
using System.IO;

namespace TeltaRia {
	/// <summary>
	/// Only the first table of the set is written; other tables are ignored.
	/// </summary>
	public class CSVWriter {
		public void WriteCSVFile(DataSet oData, string FileName) {
			StreamWriter oWrite = new StreamWriter(FileName, false);
			try {
				DataTable oTable = oData.Tables[0].Copy();
				int x, iColCount = oTable.Columns.Count;
				for (x = 0; x < iColCount; x++) {
					oWrite.Write(CSVField(oTable.Columns[x].ToString()));
					if (x < iColCount - 1) oWrite.Write(",");
				}
				oWrite.Write(oWrite.NewLine);
				foreach (DataRow oRow in oTable.Rows) {
					for (x = 0; x < iColCount; x++) {
						// CRLF pairs become the four characters \r\n so each record stays on one
						// line; a DBNull cell writes nothing, leaving an empty field between
						// commas.
						if (!Convert.IsDBNull(oRow[x])) oWrite.Write(CSVField(oRow[x].ToString().Replace("\r\n","\\r\\n")));
						if (x < iColCount - 1) oWrite.Write(",");
					}
					oWrite.Write(oWrite.NewLine);
				}
			} finally {
				oWrite.Close();
			}
		}

		// A field holding a comma, a quote or a line break goes in quotes, its quotes doubled.
		private string CSVField(string value) {
			if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) < 0) return value;
			return "\"" + value.Replace("\"", "\"\"") + "\"";
		}
	}
}
