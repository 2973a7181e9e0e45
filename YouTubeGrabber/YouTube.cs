/*
 * Produces numbered output file names from a counter kept in ApplicationStorage, and scrapes a
 * video page for a direct fetch URL and a title. GetPSPFileName advances and saves the counter on
 * every call. GetFLVFile downloads the page once and fills a FileInfo from regex matches.
 */
using System.IO;
using System.Text;
using System.Net;
using System;
using TeltaRia.CustomStorage;
using System.Text.RegularExpressions;
namespace YouTubeGrabber
{
	public class YouTube
	{
		public YouTube()
		{
			
		}
		public struct FileInfo
		{
			public string URL;
			public string Title;
			public string Description;
		}

		/// <summary>
		/// The first call stores 1 and returns m4v00001.mp4; later calls increment, e.g. 41 becomes
		/// m4v00042.mp4; Convert.ToInt16 throws above 32767.
		/// </summary>
		public string GetPSPFileName()
		{
			ApplicationStorage oAppStore = new ApplicationStorage();
			if(oAppStore["PSPFilename"]==null)
			{
				oAppStore["PSPFilename"]="1";
				oAppStore.Save();
				return "m4v00001.mp4";
			}
			else
			{
				oAppStore["PSPFilename"]=Convert.ToString(Convert.ToInt16(oAppStore["PSPFilename"].ToString())+1);
				oAppStore.Save();
				return "m4v" + PadZeros(oAppStore["PSPFilename"].ToString(),5) + ".mp4";
			}
		}

		/// <summary>
		/// Inputs already at or past the length come back unchanged, e.g. "123456" with length 5.
		/// </summary>
		private string PadZeros(string strNumber,int intPadLength)
		{
			int i;
			string strResult ="";
			for(i=0;i<intPadLength-strNumber.Length;i++)
			{
				strResult=strResult + "0";
			}
			return strResult + strNumber;
		}

		public FileInfo GetFLVFile(string URL)
		{
			Stream strm;
			StreamReader tr;
			FileInfo f;
			f = new FileInfo();
			// The matched query text is kept whole and its leading page name is replaced with the
			// get_video path.
			string RE = "watch_fullscreen\\?video_id=(.*?)&l=(.*?)+&t=(.*?)&";
			try
			{
				WebClient wc = new WebClient();
				strm = wc.OpenRead(URL);
				tr = new StreamReader(strm,Encoding.UTF8,false);
				string strHTML = tr.ReadToEnd();
				tr.Close();
			
				f.URL = Regex.Match(strHTML,RE).ToString();
				f.URL = f.URL.Replace("watch_fullscreen","http://www.youtube.com/get_video");

				// Takes the page title, lower-cased, with its "youtube - " prefix removed.
				f.Title = Regex.Match(strHTML, "(?<=<(title)>).*(?=<\\/\\1>)").ToString().ToLower().Replace("youtube - ","");
			}
			catch
			{
			}
			// A failed download leaves the fields null, while a missing match gives empty strings.
			return f;
		}
	}
}
