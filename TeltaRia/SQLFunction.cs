using System;
using System.Data;
using System.Data.OleDb;

namespace TeltaRia {
	public class SQLFunction {
		private string _connString = "";

		public string ConnectionString {
			get { return _connString; }
			set { _connString = value; }
		}

		public DataSet RunSQLQuery(string queryString) {
			return RunSQLQuery(_connString, queryString);
		}

		public DataSet RunSQLQuery(string ConnString, string queryString) {
			// The OLE DB path is taken only when "ole" appears after the first character. "ole" at
			// index 0, or no "ole" at all, goes to SqlClient.
			if (ConnString.ToLower().IndexOf("ole") > 0) {
				OleDbConnection conn = new OleDbConnection(ConnString);
				OleDbCommand cmd = new OleDbCommand();
				cmd.CommandText = queryString;
				cmd.Connection = conn;
				OleDbDataAdapter sqlAdapter = new OleDbDataAdapter();
				sqlAdapter.SelectCommand = cmd;
				DataSet sqlData = new DataSet();
				try {
					// On OLE DB a failed query gives a set with one empty table instead of
					// throwing, so Tables[0] still exists. SqlClient errors propagate to the
					// caller.
					sqlAdapter.Fill(sqlData);
				} catch {
					sqlData.Tables.Add();
				}
				conn.Close();
				return sqlData;
			} else {
				IDbConnection conn = new System.Data.SqlClient.SqlConnection(ConnString);
				IDbCommand cmd = new System.Data.SqlClient.SqlCommand();
				cmd.CommandText = queryString;
				cmd.Connection = conn;
				IDbDataAdapter sqlAdapter = new System.Data.SqlClient.SqlDataAdapter();
				sqlAdapter.SelectCommand = cmd;
				DataSet sqlData = new DataSet();
				sqlAdapter.Fill(sqlData);
				conn.Close();
				return sqlData;
			}
		}

		public void RunSQLNONQuery(string queryString) {
			RunSQLNONQuery(_connString, queryString);
		}

		public void RunSQLNONQuery(string ConnString, string queryString) {
			if (ConnString.ToLower().IndexOf("ole") > 0) {
				OleDbConnection conn = new OleDbConnection(ConnString);
				OleDbCommand cmd = new OleDbCommand();
				// Open comes before the try, so a failed Open leaves no connection to close.
				conn.Open();
				cmd.CommandText = queryString;
				cmd.Connection = conn;
				try {
					cmd.ExecuteNonQuery();
				} finally {
					conn.Close();
				}
			} else {
				IDbConnection conn = new System.Data.SqlClient.SqlConnection(ConnString);
				IDbCommand cmd = new System.Data.SqlClient.SqlCommand();
				conn.Open();
				cmd.Connection = conn;
				cmd.CommandText = queryString;
				try {
					cmd.ExecuteNonQuery();
				} finally {
					conn.Close();
				}
			}
		}
	}
}
