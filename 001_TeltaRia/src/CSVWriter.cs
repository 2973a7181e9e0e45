using System;
using System.Data;
using System.IO;

namespace TeltaRia {
	public class CSVWriter {
		public void WriteCSVFile(DataSet oData, string FileName) {
			StreamWriter oWrite = new StreamWriter(FileName, false);
			DataTable oTable = oData.Tables[0].Copy();
			int x, iColCount = oTable.Columns.Count;
			for (x = 0; x < iColCount; x++) {
				oWrite.Write(oTable.Columns[x]);
				if (x < iColCount - 1) oWrite.Write(",");
			}
			oWrite.Write(oWrite.NewLine);
			foreach (DataRow oRow in oTable.Rows) {
				for (x = 0; x < iColCount; x++) {
					if (!Convert.IsDBNull(oRow[x])) oWrite.Write(oRow[x].ToString().Replace("\r\n","\\r\\n"));
					if (x < iColCount - 1) oWrite.Write(",");
				}
				oWrite.Write(oWrite.NewLine);
			}
			oWrite.Close();
		}
	}
}
