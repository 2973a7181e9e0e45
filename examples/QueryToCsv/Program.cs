// Runs a query through TeltaRia.SQLFunction and writes its result with TeltaRia.CSVWriter:
//   QueryToCsv.exe CONNECTION-STRING QUERY FILE
using TeltaRia;

public class Program {
	public static void Main(string[] args) {
		SQLFunction sql = new SQLFunction();
		sql.ConnectionString = args[0];
		new CSVWriter().WriteCSVFile(sql.RunSQLQuery(args[1]), args[2]);
	}
}
