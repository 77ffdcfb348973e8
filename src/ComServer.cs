/*
 * Talks to an HTTP update server whose pages are directory-style HTML listings: it extracts
 * anchors, picks the highest-versioned application link, downloads files and collects firmware
 * folders into shdata.hwfwList. checkAppNewVersion, downloadApp and getFWinfo each hand their work
 * to a CmdHandler thread and report back through ComServerCallBack delegates with localized
 * messages. downloadApp reuses serverAppitem, which only app_check sets, so a version check must
 * come first. FwDownLoad blocks its caller until the asynchronous download's completion handler
 * clears fwloading, and fwDownLoadCancel is meant to be called from another thread meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.ComponentModel;
using System.Threading;

namespace GarleTra
{
    public class ComServer
    {
        CustConf custconf;
        ShareData shdata;
        LogFile debugfile;
        string remoteUri;
        string apppath = "/GarleTra/";
        ComServerCallBack checknewappcb;
        System.Version localVersion;

        /// <summary>
        /// One anchor from a server listing: Href is the raw href attribute and Text is the anchor
        /// content with tags removed.
        /// </summary>
        public struct LinkItem
        {
            public string Href;
            public string Text;
            /// <summary>
            /// Recomputed on every read. Takes the text between the first "v" and the last "." in
            /// Href, e.g. "GarleTra_v1.2.3.zip" gives "1.2.3". A missing Href or unparsable text is
            /// caught and yields 0.0.0.
            /// </summary>
            public Version appver
            {
                get
                {
                    Version ver = new Version("0.0.0");
                    try
                    {
                        string tempstr = Href.Substring(Href.IndexOf("v")+1, Href.LastIndexOf(".")- Href.IndexOf("v")-1);
                        Console.WriteLine("APP version = " + tempstr);
                        ver = new Version(tempstr);

                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Parse version Error :" + ex.Message);
                    }
                    return ver;
                }
            }
        }

        /// <summary>
        /// Best application link found by the latest app_check; downloadApp sends its Href as the
        /// file to fetch.
        /// </summary>
        LinkItem serverAppitem;

        ComServerCallBack appdownloadcallback;
        ComServerCallBack getFwInfocallback;
        DownLoadCallBack fwdownloadcallback;

        /// <summary>
        /// Set before the asynchronous download starts and cleared in client_DownloadFileCompleted;
        /// FwDownLoad polls it and fwDownLoadCancel checks it.
        /// </summary>
        bool fwloading = false;
        WebClient downloadClient;

        public ComServer (CustConf cf, ShareData sd, LogFile df)
        {
            custconf = cf;
            shdata = sd;
            debugfile = df;
            remoteUri = custconf.updateserver;
        }

        /// <summary>
        /// Stores the callback and the running version for app_check, then returns while the check
        /// runs on its own thread.
        /// </summary>
        public void checkAppNewVersion(ComServerCallBack cb, Version version)
        {

            checknewappcb = cb;
            localVersion = version;
            new CmdHandler(app_check, null, null);
        }

        /// <summary>
        /// Runs on a CmdHandler thread. The callback fires only when the server has a newer
        /// version; an unreachable server or no newer build produces no callback.
        /// </summary>
        private bool app_check(string strinput)
        {
            bool getserver = false;
            string html = MinerDetector.GET(remoteUri + apppath);
            if (html != null)
            {
                List<LinkItem> urls = FindItem(html);
                Version maxversion = new Version("0.0.0");
                // Reset on every check, so Href stays null when no matching link is found.
                serverAppitem = new LinkItem();
                foreach (LinkItem url in urls)
                {
                    if (url.Href.Contains("GarleTra"))
                    {
                        // Strict comparison: among links with equal versions the first one listed
                        // is kept.
                        if(maxversion.CompareTo(url.appver)<0)
                        {
                            maxversion = url.appver;
                            serverAppitem = url;
                        }
                    }
                }
                // Local 1.2.0 against server 1.2.3 compares below zero, so the callback receives
                // the link plus the localized prompt.
                if(localVersion.CompareTo(maxversion)<0)
                {
                    getserver = true;
                    checknewappcb(getserver, serverAppitem.Href + "\n" + shdata.res_language.GetString("res_msg_asknewversion"));
                }

            }
            else
            {
                System.Console.WriteLine("Response from update server is NULL ");
            }
            return getserver;
        }

        /// <summary>
        /// Regex-based anchor scan. Any exception is logged and the links collected so far are
        /// returned, so callers always get a list, possibly empty.
        /// </summary>
        public List<LinkItem> FindItem(string html)
        {
            List<LinkItem> urls = new List<LinkItem>();

            try
            {
                // Lazy, single-line match so each anchor is taken separately even when it spans
                // lines.
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(html, "(<a.*?>.*?</a>)", System.Text.RegularExpressions.RegexOptions.Singleline);

                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    string anchor = match.Groups[1].Value;
                    LinkItem item = new LinkItem();

                    // get href
                    System.Text.RegularExpressions.Match tempmatch = System.Text.RegularExpressions.Regex.Match(anchor, "href=\\\"(.*?)\\\"", System.Text.RegularExpressions.RegexOptions.Singleline);
                    // Only double-quoted href values are read; otherwise Href stays null.
                    if (tempmatch.Success)
                    {
                        item.Href = tempmatch.Groups[1].Value;
                    }

                    // get text
                    string text = System.Text.RegularExpressions.Regex.Replace(anchor, @"\s*<.*?>\s*", "", System.Text.RegularExpressions.RegexOptions.Singleline);
                    item.Text = text;

                    urls.Add(item);
                }
            }
            catch(System.Exception ex)
            {
                debugfile.exceptionwrite("Parse Server Html Error : " + ex.Message);
            }

            return urls;
        }

        /// <summary>
        /// Passes the stored href as the file name, relative to the application folder on the
        /// server.
        /// </summary>
        public void downloadApp(ComServerCallBack cb)
        {
            appdownloadcallback = cb;
            new CmdHandler(app_download, serverAppitem.Href, null);
        }

        /// <summary>
        /// strinput is a server-relative file name. It is saved under the same name in the
        /// process's current directory, and the callback runs for both success and failure.
        /// </summary>
        private bool app_download(string strinput)
        {
            bool getapp = false;
            string getUrl = remoteUri + apppath;
            string currentdir = System.IO.Directory.GetCurrentDirectory() + System.IO.Path.DirectorySeparatorChar;
            string filename = strinput;
            WebClient client = new WebClient();
            debugfile.writeline("Download APP from " + getUrl + filename + " to " + currentdir + filename);
            try
            {
                client.DownloadFile(getUrl + filename, currentdir + filename);
                getapp = true;
            }
            catch (Exception ex)
            {
                debugfile.exceptionwrite("App Download Error : " + ex.Message);
            }
            // Disposed on both paths, since the exception is caught above.
            client.Dispose();
            if (getapp)
            {
                appdownloadcallback(getapp, filename + shdata.res_language.GetString("res_msg_dwload_to") + currentdir);
                debugfile.writeline("App Download Done!");
            }
            else
            {
                appdownloadcallback(getapp, shdata.res_language.GetString("res_msg_dwload_fail"));
            }

            return getapp;
        }

        /// <summary>
        /// Starts firmware discovery on a CmdHandler thread; results land in shdata.hwfwList before
        /// the callback runs.
        /// </summary>
        public void getFWinfo(ComServerCallBack cb)
        {
            getFwInfocallback = cb;
            new CmdHandler(fw_getinfo, null, null);
        }

        /// <summary>
        /// Clearing the callback lets a running fw_getinfo finish and update hwfwList without
        /// reporting anything.
        /// </summary>
        public void getFWinfo_stop()
        {
            getFwInfocallback = null;
        }

        /// <summary>
        /// Reads the root listing, then each subfolder whose href contains "_rom" or "_sdrecovery".
        /// getserver means only that the root page was reachable.
        /// </summary>
        private bool fw_getinfo(string strinput)
        {
            bool getserver = false;
            List<Hw_Fw> hw_fw = new List<Hw_Fw>();
            string html = MinerDetector.GET(remoteUri);
            if (html != null)
            {
                getserver = true;
                List<LinkItem> urls = FindItem(html);

                foreach (LinkItem url in urls)
                {
                    if (url.Href.Contains("_rom"))
                    {
                        // The displayed miner name swaps the folder marker for localized text;
                        // FwDownLoad reverses this swap to rebuild the folder path.
                        string minertype = url.Href.Replace("_rom", shdata.res_language.GetString("res_s_fw"));
                        html = MinerDetector.GET(remoteUri + url.Href);
                        if (html != null)
                        {
                            List<LinkItem> fwurls = FindItem(html);

                            // A listing needs more than one anchor because one of them is a parent
                            // link, which the ".." check drops.
                            if (fwurls.Count > 1)
                            {
                                List<string> tmp = new List<string>();
                                foreach (LinkItem fw in fwurls)
                                {
                                    if (!fw.Href.Contains(".."))
                                    {
                                        tmp.Add(fw.Href);
                                    }
                                }
                                if (tmp.Count > 0)
                                {
                                    Hw_Fw hwfw = new Hw_Fw();
                                    hwfw.MinerName = minertype;
                                    hwfw.FwNameList = tmp;
                                    hw_fw.Add(hwfw);
                                }
                            }
                        }
                    }
                    else if (url.Href.Contains("_sdrecovery"))
                    {
                        string minertype = url.Href.Replace("_sdrecovery", shdata.res_language.GetString("res_s_sdr"));
                        html = MinerDetector.GET(remoteUri + url.Href);
                        if (html != null)
                        {
                            List<LinkItem> fwurls = FindItem(html);

                            if (fwurls.Count > 1)
                            {
                                List<string> tmp = new List<string>();
                                foreach (LinkItem fw in fwurls)
                                {
                                    if (!fw.Href.Contains(".."))
                                    {
                                        tmp.Add(fw.Href);
                                    }
                                }
                                if (tmp.Count > 0)
                                {
                                    Hw_Fw hwfw = new Hw_Fw();
                                    hwfw.MinerName = minertype;
                                    hwfw.FwNameList = tmp;
                                    hw_fw.Add(hwfw);
                                }
                            }
                        }
                    }
                }    
            }


            if (hw_fw.Count>0)
            {
                shdata.hwfwList = hw_fw;
            }
            else
            {
                // Null rather than an empty list, so readers can test for null; the callback then
                // reports the no-firmware message with false.
                shdata.hwfwList = null;
            }

            ComServerCallBack cb = getFwInfocallback;   // getFWinfo_stop可能在另一线程中清空它
            if (cb != null)
            {
                if (getserver)
                {

                    if (shdata.hwfwList == null)
                    {
                        cb(false, shdata.res_language.GetString("res_msg_no_fw"));
                    }
                    else
                    {
                        cb(getserver, shdata.res_language.GetString("res_msg_selectfw"));
                    }

                }
                else
                {
                    cb(getserver, shdata.res_language.GetString("res_msg_canNOTcnectserver"));
                }
            }

            return getserver;
        }


        /// <summary>
        /// Blocks the calling thread, checking every 500 ms, until the download completes or fails.
        /// Returns true once the download has started, even if it later fails; the real outcome
        /// arrives through the callback.
        /// </summary>
        public bool FwDownLoad(string fwtype, string filename, string localpath, DownLoadCallBack cb)
        {
            bool getfw = false;

            fwdownloadcallback = cb;

            // Turns the localized name back into the folder href; fwtype must still end with the
            // folder separator, because filename is appended directly.
            fwtype = fwtype.Replace(shdata.res_language.GetString("res_s_sdr"), "_sdrecovery");
            fwtype = fwtype.Replace(shdata.res_language.GetString("res_s_fw"), "_rom");

            string getUrl = remoteUri + fwtype + filename;
            downloadClient = new WebClient();

            debugfile.writeline("Download fw from " + getUrl + " to " + localpath);
            try
            {
                // Both handlers call fwdownloadcallback, which must already be set, as it is
                // above.
                downloadClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(this.fw_download_progress);
                downloadClient.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
                fwloading = true;
                downloadClient.DownloadFileAsync(new Uri(getUrl), localpath + filename);
                getfw = true;
            }
            catch(Exception ex)
            {
                debugfile.exceptionwrite("Firmware Download Error (A) : " + ex.Message);
                fwdownloadcallback(false,0);
            }
            if (getfw)
            {
                while (fwloading)
                {
                    Thread.Sleep(500);
                }
                downloadClient.Dispose();
            }

            return getfw;
        }

        public void fwDownLoadCancel()
        {
            if(fwloading)
            {
                if(downloadClient!=null)
                {
                    downloadClient.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Reports progress as true with a percentage from 0 to 100.
        /// </summary>
        private void fw_download_progress(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            fwdownloadcallback(true,e.ProgressPercentage);
        }

        /// <summary>
        /// Clears fwloading first so the waiting FwDownLoad can dispose the client. On success it
        /// reports 101, a value above any percentage, to mark completion; on error it reports false
        /// with 0.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {

            fwloading = false;
            if (e.Error == null)
            {
                fwdownloadcallback(true, 101);
                debugfile.writeline("Firmware Download Done!");
            }
            else
            {
                fwdownloadcallback(false, 0);
                debugfile.exceptionwrite("Firmware Download Error (B) : " + e.Error.Message);
            }
        }

        /// <summary>
        /// Runs one Func&lt;string, bool&gt; on a new thread started from the constructor and then
        /// passes its result to an optional callback. Every call in this class passes a null
        /// callback, so those results go unused.
        /// </summary>
        class CmdHandler
        {
            Func<string, bool> method;
            string strinput;
            HandlerCallBack callback;

            Thread t;
            public CmdHandler(Func<string, bool> md, string sit, HandlerCallBack cb)
            {
                method = md;
                strinput = sit;
                callback = cb;
                t = new Thread(mainloop);
                t.Start();

            }

            void mainloop()
            {
                bool getmethod = false;

                if (method != null)
                {
                    getmethod = method(strinput);
                }

                if (callback != null)
                {
                    callback(getmethod);
                }

            }

        }

    }
}
