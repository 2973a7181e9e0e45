/*
 * Implements a trial period and a registration check, keeping their state in ApplicationStorage
 * under four keys. isRegistrationCodeValid asks the web service only when no successful check is
 * recorded or more than seven days have passed; otherwise it reports valid. A successful answer
 * refreshes lastCheckDate. getDaysRemaining counts trial days from a stored installation date, and
 * setRegistrationCode and getRegistrationCode store and read the code.
 */
using TeltaRia.CustomStorage;
using System;
using EmailReplyApp.com.selratix.www;
using System.Net;

namespace YouTubeGrabber.SoftwareProtection
{
	public class Registration
	{
		/// <summary>
		/// Storage keys; inside isRegistrationCodeValid the registrationCode parameter shadows the
		/// constant of the same name.
		/// </summary>
		const string installationDate ="installationDate";
		const string registrationCode ="registrationCode";
		const string lastCheckDate = "lastCheckDate";
		const string lastRunDate = "lastRunDate";

		public bool isRegistrationCodeValid(string registrationCode,string productCode,bool internetRequired)
		{
			// Here bIsValid means a server check is due, e.g. nine days since the last check gives
			// Days 9 > 7.
			bool bIsValid = false;
		
			ApplicationStorage oAppStore = new ApplicationStorage();
			//validate regcode server side only every 7 days
			if(oAppStore[lastCheckDate]==null) bIsValid=true;
			else if((DateTime.Now - Convert.ToDateTime(oAppStore[lastCheckDate].ToString())).Days>7)bIsValid=true;
			
			try
			{

				if(bIsValid)
				{
					YouTubeDriver yt = new YouTubeDriver();

					// The default proxy is attached, with the logged-on user's credentials, only
					// when it has an address.
					WebProxy wp = new WebProxy();
					wp = System.Net.WebProxy.GetDefaultProxy();

					if(wp.Address!=null)
					{
						yt.Proxy=wp;
						yt.Proxy.Credentials= System.Net.CredentialCache.DefaultCredentials;
					}

					//call the web service
					bool bReturn=yt.isRegistered(registrationCode,productCode,Environment.MachineName);
					// Only a positive answer resets the seven-day window, so after a negative
					// answer the next call asks the server again.
					if(bReturn)
					{
						oAppStore[lastCheckDate]=Convert.ToString(DateTime.Now);
						oAppStore.Save();
					}
					return bReturn;
				}
				else
				{
					// Within the seven-day window no call is made and the code counts as valid.
					return true;
				}

			}
			catch
			{
				//if the internet isn't available then allow it to run ok
				if(internetRequired)return false;
				// Any exception in the proxy setup or service call counts as valid unless
				// internetRequired is set.
				return true;
			}
			
		}

		/// <summary>
		/// Never requires the internet, so a failed call counts as valid.
		/// </summary>
		public bool isRegistrationCodeValid(string registrationCode,string productCode)
		{
			return this.isRegistrationCodeValid(registrationCode,productCode,false);
		}

		public string getRegistrationCode()
		{
			ApplicationStorage oAppStore = new ApplicationStorage();
			if(oAppStore[registrationCode]!=null)
			{
				String strRegCode = oAppStore[registrationCode].ToString();
				return strRegCode;
			}
			return "";

		}

		/// <summary>
		/// The stored run date only moves forward: a stored date later than now is used as the
		/// current date, so setting the clock back adds no days.
		/// </summary>
		public int getDaysRemaining(int trialDays)
		{
			
			ApplicationStorage oAppStore = new ApplicationStorage();
			if(oAppStore[lastRunDate]==null)
			{
				oAppStore[lastRunDate]=DateTime.Now.ToString();
				oAppStore.Save();
			}

			DateTime currentDate;

			//make sure this date isn't later than the last run date
			if(Convert.ToDateTime(oAppStore[lastRunDate].ToString())> DateTime.Now)
			{
				currentDate = Convert.ToDateTime(oAppStore[lastRunDate].ToString());
			}
			else
			{
				currentDate = DateTime.Now;
				oAppStore[lastRunDate]=DateTime.Now;
				oAppStore.Save();
			}

			if(oAppStore[installationDate]==null)
			{
				// The first call records the installation date and grants the full trial.
				oAppStore[installationDate]=(DateTime.Now).ToString();
				oAppStore.Save();
				return trialDays;

			}
			else
			{
				TimeSpan ts = new TimeSpan();
				try
				{
					string s = oAppStore[installationDate].ToString();
					
					ts = currentDate.Subtract(Convert.ToDateTime(oAppStore[installationDate].ToString()));
				}
				catch
				{
					// An installation date that cannot be parsed is reset to now, which restarts
					// the full trial.
					oAppStore[installationDate]=(DateTime.Now).ToString();
					oAppStore.Save();
					return trialDays;
				}
			
				// Counts whole days only, clamped at zero, e.g. 30 trial days and 10.5 days
				// elapsed gives 20, while 31 days gives -1, returned as 0.
				int intDaysRemaining = trialDays - ts.Days;

				if(intDaysRemaining <=0) return 0;
				else return intDaysRemaining;
			}

		}



		public void setRegistrationCode(string regCode)
		{
			ApplicationStorage oAppStore = new ApplicationStorage();
			oAppStore[registrationCode]=regCode;
			oAppStore.Save();
		}
	}
}
