/*
 * Stores reply templates as Tag/BodyText rows in an XML file, read and written through a DataSet
 * whose first table holds the rows. Each method reloads the file, works on that table, and the
 * editing methods write it back. Methods that take no path resolve it through GetXMLFileName,
 * which reads the "XMLFile" key from ApplicationStorage, falls back to MyTemplate.xml beside the
 * executable, and creates an empty two-column file when none exists. MergeFiles appends one
 * template file into another, renaming clashing tags, and ReplyItem carries a single tag/body
 * pair.
 */
using System;
using System.Collections;
using System.Data;
using TeltaRia.CustomStorage;
using System.Windows.Forms;
using System.IO;

namespace EmailReplyApp
{
	public class ReplyTemplate
	{
		public ReplyTemplate()
		{
		}

		/// <summary>
		/// Appends every row of the source file's first table to the destination's first table,
		/// then rewrites the destination with its schema; the source file is never written back.
		/// </summary>
		public void MergeFiles(string strSourceFile, string strDestinationFile)
		{
			DataSet dsSource = new DataSet();
			DataSet dsDestination = new DataSet();
			dsSource.ReadXml(strSourceFile);
			dsDestination.ReadXml(strDestinationFile);
			
			foreach(DataRow drSourceRow in dsSource.Tables[0].Rows)
			{
				foreach(DataRow drDestinationRow in dsDestination.Tables[0].Rows)
				{
					// On a tag clash the source tag gets the source file name as a prefix, e.g.
					// "Sales.xml" with tag "Hello" becomes "Sales-Hello"; the prefixed tag is not
					// checked again.
					if(drSourceRow["TAG"].ToString()==drDestinationRow["TAG"].ToString())
					{
						drSourceRow["TAG"]=Path.GetFileNameWithoutExtension(strSourceFile) + "-" + drSourceRow["TAG"].ToString();
						break;
					}
				}
				DataRow drNewRow = dsDestination.Tables[0].NewRow() ;
				drNewRow["Tag"]=drSourceRow["Tag"];
				drNewRow["BodyText"]=drSourceRow["BodyText"];
				dsDestination.Tables[0].Rows.Add(drNewRow);
			}
			dsDestination.WriteXml(strDestinationFile, XmlWriteMode.WriteSchema);
		}

		/// <summary>
		/// Returns the first row with an exactly matching tag; with no match the ReplyItem is still
		/// returned, with Tag and BodyText left null.
		/// </summary>
		public ReplyItem GetItem(string strTagName)
		{
			DataSet ds = new DataSet();
			ReplyItem it = new ReplyItem();
			ds.ReadXml(this.GetXMLFileName());
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				if(r["Tag"].ToString() ==strTagName) 
				{
					it.Tag=r["Tag"].ToString();
					it.BodyText=r["BodyText"].ToString();
					break;
				}
			}
			return it;
		}

		/// <summary>
		/// Items come back sorted by tag; any read or parse failure is swallowed and yields the
		/// items gathered so far, usually an empty list.
		/// </summary>
		public ArrayList GetEntries(string strFileName)
		{
			DataSet ds = new DataSet();
			ArrayList arr  = new ArrayList();
			try
			{
				ds.ReadXml(strFileName);
				DataView dv = new DataView(ds.Tables[0]);
				dv.Sort="Tag ASC";
				foreach (DataRowView row in dv)
				{
					ReplyItem it = new ReplyItem();
					it.Tag=row["Tag"].ToString();
					it.BodyText=row["BodyText"].ToString();
					arr.Add(it);
				}
			}
			catch
			{
			}
			return arr;
		}

		public ArrayList GetEntries()
		{
			return this.GetEntries(this.GetXMLFileName());
		}

		/// <summary>
		/// Deletes only the first row with this tag and rewrites the file; returns true whether or
		/// not a row was found.
		/// </summary>
		public bool RemoveItem(string strTagName)
		{
			DataSet ds = new DataSet();
			ds.ReadXml(this.GetXMLFileName());
			foreach(DataRow r in ds.Tables[0].Rows)
			{
				if(r["Tag"].ToString()==strTagName) 
				{
					r.Delete();
					break;
				}
			}
			ds.WriteXml(this.GetXMLFileName(), XmlWriteMode.WriteSchema);
			return true;
		}

		/// <summary>
		/// Duplicate tags are not checked, so GetItem and RemoveItem reach only the first of
		/// several equal tags.
		/// </summary>
		public bool AddItem(string strTag , string strBodyText)
		{
			DataSet ds = new DataSet();
			ds.ReadXml(this.GetXMLFileName());
			DataRow r = ds.Tables[0].NewRow() ;
			r["Tag"] = strTag;
			r["BodyText"] = strBodyText;
			ds.Tables[0].Rows.Add(r);
			ds.WriteXml(this.GetXMLFileName());
			return true;
		}

		/// <summary>
		/// Writing the schema lets an empty file still define both columns, so a later ReadXml
		/// yields a Tables[0].
		/// </summary>
		private void CreateXMLFile(string strFileName)
		{
			DataSet ds = new DataSet();
			ds.Tables.Add();
			ds.Tables[0].Columns.Add("Tag");
			ds.Tables[0].Columns.Add("BodyText");
			ds.WriteXml(strFileName, XmlWriteMode.WriteSchema);
		}

		public string GetXMLFileName()
		{
			ApplicationStorage oAppStore = new ApplicationStorage();
			// The default path is saved to storage only when this call creates the file.
			if(oAppStore["XMLFile"]==null)
			{
				String strFilename = Application.StartupPath+"\\MyTemplate.xml";
				if(File.Exists(strFilename) ==false)
				{
					this.CreateXMLFile(strFilename);
					oAppStore["XMLFile"]=strFilename;
					oAppStore.Save();
				} 
				return strFilename;
			} 
			else 
			{
				// A stored path whose file has gone is given a fresh empty file.
				if(File.Exists(oAppStore["XMLFile"].ToString())==false) this.CreateXMLFile(oAppStore["XMLFile"].ToString());
				return oAppStore["XMLFile"].ToString();
			}
		}

		public class ReplyItem
		{
			private string _Tag;
			private string _BodyText;

			public string Tag
			{
				get{return _Tag;}
				set{_Tag=value;}
			}

			public string BodyText
			{
				get{return _BodyText;}
				set{_BodyText=value;}
			}


		}
	}
}
