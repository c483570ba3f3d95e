/*
 * Asks a web address for the latest released version, compares it with the running version and
 * reports the result in a viewUpdate dialog. The constructor stores the registry key path and
 * parses the running version into an integer once. CheckUpdate applies its gating rules and calls
 * GetOfficialVersionString to download the version text. Only when that download and parse succeed
 * does it write the current UTC time to the LastUpdateCheck registry value, which the next call
 * reads.
 */
using System;
using System.Net;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Globalization;
using Flaresim.ErrorHandling;

namespace Flaresim
{
    public class updateCheck
    {
        /// <summary>
        /// Integer form of the running version, compared directly against the parsed official
        /// version to decide whether an update exists.
        /// </summary>
        int _currentVersion;
        string _keyName = "";

        public updateCheck(string Current)
        {
            _keyName = globals.FSWRegKey;

            _currentVersion = generics.ParseVersion(Current);
        }

        /// <summary>
        /// Force marks a user-requested check: it skips the timestamp and interval rules and makes
        /// failures and the up-to-date result visible, while unforced checks stay silent unless a
        /// newer version is found.
        /// </summary>
        public void CheckUpdate(bool Force)
        {
            bool DoCheck = false;
            bool UpdateAvailable = false;
            int OfficialVersion = 0;

            // Server mode never checks, even when forced.
            if (fswFlaresim.ServerMode)
            {
                DoCheck = false;
            }
            else
            {
                if (Force)
                    DoCheck = true;
                else
                {
                    //check registry for date last checked
                    string LastChecked = (string)Registry.GetValue(_keyName, "LastUpdateCheck", "");

                    // A missing or empty timestamp triggers a check before the CheckForUpdates
                    // preference is consulted, so a run with no recorded check queries the server
                    // even with that preference off.
                    if (LastChecked == null || LastChecked == string.Empty)
                        DoCheck = true;
                    else
                    {
                        if (!fswFlaresim.Preferences.CheckForUpdates)
                            DoCheck = false;
                        else
                        {
                            //get date of last check (stored value is in UTC)
                            DateTime prevDate = DateTime.Parse(LastChecked, CultureInfo.InvariantCulture);
                            DateTime currentTime = DateTime.Now.ToUniversalTime();
                            TimeSpan timeSpan = currentTime.Subtract(prevDate);

                            // Only whole elapsed days count, so a check needs more than seven
                            // days: 7 days 23 hours gives Days = 7 and no check, while 8 days
                            // gives Days = 8 and a check.
                            if (timeSpan.Days > 7)
                                DoCheck = true;
                        }
                    }
                }
            }

            if (DoCheck)
            {
                string OfficialVersionString;

                try
                {
                    OfficialVersionString = GetOfficialVersionString();
                    OfficialVersion = generics.ParseVersion(OfficialVersionString);
                    UpdateAvailable = (OfficialVersion > _currentVersion);
                }
                catch (Exception ex)
                {
                    if(Force)
                    {
                        //only show in case user forces update check
                        if (ex.Message.Contains("The remote name could not be resolved:")
                         || ex.Message.Contains("Unable to connect to the remote server"))
                            new fsexFlaresimException("Unable to check latest official version due to problems accessing the site. Check your internet connection or try again later.");
                        else
                            new fsexFlaresimException("Unable to check latest official version:", ex);
                    }
                    // Returning here skips the registry write at the end, so after a failed
                    // attempt the old timestamp stays and the next unforced call tries again.
                    return;
                }

                List<string> ResultMsg = new List<string>();

                if (UpdateAvailable)
                {
                    // Splits the downloaded text on dots for display; for example "2024.1.5"
                    // becomes v2024.1 (Build 5), while a two-part "2024.1" falls back to v2024.1.
                    int[] OfficialVerisonNumeric = OfficialVersionString.Split('.').Select(v => Convert.ToInt32(v)).ToArray();
                    string OfficialVersionDisplay = OfficialVerisonNumeric.Length >= 3 ? 
                        string.Format("v{0}.{1} (Build {2})", OfficialVerisonNumeric[0], OfficialVerisonNumeric[1], OfficialVerisonNumeric[2]) : 
                        "v" + OfficialVersionString.Trim();

                    ResultMsg.Add("A newer version, " + OfficialVersionDisplay + ", is available for download.");

                    List<HyperLinkPair> ResultHyperlinks = new List<HyperLinkPair>()
                    {
                        new HyperLinkPair("Download latest version from: ", "Software Download Center (SDC)" , @"https://downloads.example/") ,
                        new HyperLinkPair("For more info visit: ", "Flaresim product page", @"https://www.products.example/products/flaresim")
                    };

                    viewUpdate fsupdate = new viewUpdate(ResultMsg, ResultHyperlinks);
                    fsupdate.ShowDialog();
                }
                else
                {
                    if(Force)
                    {
                        // With no newer version found, a positive parsed value means the running
                        // copy is current; zero is treated as a failed check and gets the
                        // connection hint and download link instead.
                        if (OfficialVersion > 0)
                        {
                            ResultMsg.Add("Your version of Flaresim is up to date");

                            viewUpdate fsupdate = new viewUpdate(ResultMsg, null);
                            fsupdate.ShowDialog();
                        }
                        else
                        {
                            ResultMsg.Add("Update check failed!");
                            ResultMsg.Add("");
                            ResultMsg.Add("Please check your Internet connection or review your IT policies.");

                            List<HyperLinkPair> ResultHyperlinks = new List<HyperLinkPair>()
                            {
                                new HyperLinkPair("Download latest version from: ", "Software Download Center (SDC)" , @"https://downloads.example/")
                            };

                            viewUpdate fsupdate = new viewUpdate(ResultMsg, ResultHyperlinks);
                            fsupdate.ShowDialog();
                        }
                    }
                }

                //update registry, done after the GetOfficialVersion in case it failed   
                DateTime currentTime = DateTime.Now;
                currentTime = currentTime.ToUniversalTime();
                // Invariant culture lets the DateTime.Parse call above read the value back the
                // same way whatever the user's regional settings.
                string ut = currentTime.ToString(CultureInfo.InvariantCulture);
                Registry.SetValue(_keyName, "LastUpdateCheck", ut);
            }
        }

        public string GetOfficialVersionString()
        {
            string versionString = null;

            //pull official version
            try
            {
                // Sets the protocol for all later requests in the process, not only this one.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                WebRequest myWebRequest = WebRequest.Create(Properties.Settings.Default.UpdateVersionAddress);

                HttpWebResponse webResponse = null;
                try
                {
                    webResponse = (HttpWebResponse)myWebRequest.GetResponse();

                    // Any status other than OK leaves versionString null, and that null is what
                    // the method returns.
                    if (webResponse.StatusCode == HttpStatusCode.OK)
                        using (Stream responseStream = webResponse.GetResponseStream())
                            using (StreamReader streamReader = new StreamReader(responseStream))
                            {
                                versionString = streamReader.ReadToEnd();
                            }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // Runs whether reading succeeded or threw, so the response is released in both
                    // cases.
                    if (webResponse != null)
                        webResponse.Dispose();
                }
            }
            catch (fsexFlaresimException ex)
            {
                new fsexFlaresimException("GetOfficialVersionString:", ex);
            }

            return versionString;
        }

    } //class updateCheck

    /// <summary>
    /// Groups the three strings viewUpdate receives for each link: a lead message, the link's text
    /// and its target address.
    /// </summary>
    public class HyperLinkPair
    {
        public string Text        { get; set; }
        public string LeadMsg     { get; set; }
        public string HyperLink   { get; set; }

        public HyperLinkPair(string leadMsg, string text, string hyperlink)
        {
            LeadMsg     = leadMsg;
            Text        = text;
            HyperLink   = hyperlink;
        }
    }
}
