/*
 * Runs one command at a time against every IP in shdata.ipSelectedMiners, using a bounded pool of
 * worker threads that each call a per-miner function over the miner's HTTP CGI endpoints. Each
 * public *_miners method first stores its callback and any extra input (logpath, ledblink) in
 * instance fields, then calls cmd_handler, which blocks until every selected miner has been
 * handled. These fields are read by all workers while a command runs and stay in force until the
 * next command replaces them. Each per-miner function returns true or false and the worker passes
 * that, with the IP, to callback. A firmware upgrade is two passes: an upload pass that probes
 * check_miner.cgi for the miner type and picks one of three upload routines, then a reboot pass
 * over the same IPs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Http;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Globalization;


namespace GarleTra
{ 
    public class MinerControl
    {
        /// <summary>
        /// Upper bound on concurrent workers for a command when no explicit limit is given;
        /// upgrade_miners passes 5 for its upload pass instead.
        /// </summary>
        int MaxThreadNum = 64;
        CustConf custconf;
        ShareData shdata;
        MinerControlCallBack callback;
        /// <summary>
        /// Set only for the upload pass of upgrade_miners; the upload routines call it per miner
        /// right after the POST, separate from the worker's own call to callback.
        /// </summary>
        MinerControlCallBack fwuploadcallback;
        /// <summary>
        /// Concatenated directly in front of the generated file name in getlogminer, so it must end
        /// with a path separator to name a directory.
        /// </summary>
        string logpath;
        LogFile debugfile;

        /// <summary>
        /// Read by ledblinkminer on every worker to choose Start or Stop, so it is set before
        /// cmd_handler starts the workers.
        /// </summary>
        bool ledblink = false;

        public MinerControl(CustConf cf, ShareData sd, LogFile df)
        {
            this.custconf = cf;
            this.shdata = sd;
            this.debugfile = df;
        }


        /// <summary>
        /// Worker thread that handles one IP at a time. It is created non-idle, so it starts on its
        /// first IP at once; after running method and callback it sets idle, and cmd_handler hands
        /// it the next IP by writing strIP and then clearing idle. Setting stop ends the loop on
        /// its next check.
        /// </summary>
        private class miner_configer
        {
            public string strIP;
            MinerControl dad;
            /// <summary>
            /// Handshake flag with cmd_handler: false means strIP is assigned and pending or
            /// running, true means the worker is free to take another IP.
            /// </summary>
            public bool idle;
            public bool stop;
            Thread t;

            public string name;
            Func<string, bool> method;

            /// <summary>
            /// The thread starts inside the constructor, so strIP and method are assigned before
            /// t.Start for the first pass to see them; tcnt only numbers the thread name.
            /// </summary>
            public miner_configer(MinerControl d, string ip, Func<string, bool> md, int tcnt)
            {
                dad = d;
                strIP = ip;
                method = md;
                idle = false;
                stop = false;

                name = "td_MConfer_" + tcnt;
                t = new Thread(this.mainloop);
                t.Name = name;
                t.Start();
            }

            /// <summary>
            /// Polls every 100 ms while idle. The callback runs on this worker thread, not on the
            /// thread that called the public command method.
            /// </summary>
            private void mainloop()
            {
                while (!stop)
                {
                    if (!idle)
                    {
                        bool result = false;
                        if (method != null)
                            result = method(strIP);


                        if (dad.callback != null)
                            dad.callback(strIP, result);

                        // idle is set only after the callback returns, so cmd_handler cannot
                        // reassign strIP while a miner is still being processed or reported.
                        idle = true;
                    }
                    else
                        Thread.Sleep(100);
                }
            }
         }

        /// <summary>
        /// NoInlining keeps this overload as its own stack frame, so GetFrame(2) in the
        /// two-argument overload lands on the public command method, such as config_miners, for the
        /// log line. When upgrade_miners calls the two-argument overload directly, frame 2 is
        /// upgrade_miners' caller instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cmd_handler(Func<string, bool> method)
        {
            cmd_handler(method, MaxThreadNum);
        }
        /// <summary>
        /// The first threadmax IPs each get a new worker; every later IP waits for any worker to
        /// report idle and is assigned to it. Example with 8 IPs and threadmax 5: workers 0 to 4
        /// take IPs 1 to 5, and IPs 6 to 8 go to whichever workers free up first. Afterwards it
        /// waits for every worker to finish and then stops them. An empty selection creates no
        /// threads and returns at once.
        /// </summary>
        private void cmd_handler(Func<string, bool> method, int threadmax)
        {

            StackTrace stTrace = new StackTrace();
            debugfile.writeline("Miner Control : " + stTrace.GetFrame(2).GetMethod().Name + "() : " + shdata.ipSelectedMiners.Count);

            List<miner_configer> mlist = new List<miner_configer>();

            int tcnt = 0;
            foreach (string ip in shdata.ipSelectedMiners)
            {
                if (mlist.Count < threadmax)
                {
                    miner_configer mc = new miner_configer(this, ip, method, tcnt++);
                    mlist.Add(mc);
                }
                else
                {
                    // Re-scans the worker list with no pause until one is idle, so no IP is
                    // skipped; the outer foreach does not advance until this IP is placed.
                    bool cyc = false;
                    while (!cyc)
                    {
                        foreach (miner_configer mc in mlist)
                        {
                            if (mc.idle)
                            {
                                mc.strIP = ip;
                                mc.idle = false;
                                cyc = true;
                                break;
                            } 
                        }
                    }
                }
            }

            // Each worker is drained before it is told to stop, so the last IP it was given is
            // completed and reported before this method returns.
            foreach (miner_configer mc in mlist)
            {
                while (!mc.idle)
                    Thread.Sleep(100);

                mc.stop = true;
            }

            mlist.Clear();
            mlist = null;
        }

        /// <summary>
        /// Overwrites any callback left from an earlier command before dispatching.
        /// </summary>
        public void config_miners(MinerControlCallBack cb)
        {
            callback = cb;
            cmd_handler(setpoolinfo);
        }
        public void reboot_miners(MinerControlCallBack cb)
        {
            callback = cb;
            cmd_handler(rebootminer);
        }
        public void poweroff_miners(MinerControlCallBack cb)
        {
            callback = cb;
            cmd_handler(poweroffminer);
        }
        public void getlog_miners(MinerControlCallBack cb, string lp)
        {
            callback = cb;
            logpath = lp;
            cmd_handler(getlogminer);
        }

        /// <summary>
        /// The upload pass runs at most 5 concurrent workers. Both callbacks are then cleared, so
        /// the reboot pass reports nothing; it runs over every selected IP with the default thread
        /// limit, whatever each upload returned.
        /// </summary>
        public void upgrade_miners(MinerControlCallBack cb, MinerControlCallBack uploadcb)
        {
            callback = cb;
            fwuploadcallback = uploadcb;
            cmd_handler(upgrademiner, 5);
            callback = null;
            fwuploadcallback = null;
            cmd_handler(rebootafterupgrade);
        }
        public void stop_miners(MinerControlCallBack cb)
        {
            callback = cb;
            cmd_handler(stopminer);
        }
        public void changepassword_miners(MinerControlCallBack cb)
        {
            callback = cb;
            cmd_handler(changepassword);
        }

        public void config_miners_dhcp(MinerControlCallBack cb)
        {
            callback = cb;
            cmd_handler(dhcpminer);
        }

        /// <summary>
        /// The blink choice is stored before dispatch because ledblinkminer reads the field rather
        /// than taking a parameter.
        /// </summary>
        public void led_blink_miners(bool blink, MinerControlCallBack cb)
        {
            callback = cb;
            this.ledblink = blink;
            cmd_handler(ledblinkminer);
        }

        /// <summary>
        /// Posts the LED command with the type and cycle from shdata passed through as given, with
        /// a 2000 ms timeout. Success means the reply text contains "ok".
        /// </summary>
        private bool ledblinkminer(string strIP)
        {
            bool result = false;

            Dictionary<string, string> sBody = new Dictionary<string, string>();


            if (ledblink)
                sBody.Add("_ant_led_cmd", "Start");
            else
                sBody.Add("_ant_led_cmd", "Stop");

            sBody.Add("_ant_led_type", shdata.LedSelect);

            sBody.Add("_ant_led_cycle", shdata.LedBlinkCycle);

            string str = MinerDetector.POST("http://" + strIP + "/cgi-bin/led_blink.cgi", sBody, 2000);

            // Substring match, so any reply containing "ok" anywhere counts as success.
            if (str.Contains("ok"))
                result = true;

            Console.WriteLine(Thread.CurrentThread.Name + " : set LED " + strIP + " = " + result);

            return result;
        }

        /// <summary>
        /// The network-info GET is used only as a reachability check: a null reply returns false.
        /// Otherwise it posts DHCP mode with a fixed hostname and returns true without inspecting
        /// the POST reply.
        /// </summary>
        private bool dhcpminer(string strIP)
        {
            bool result = false;

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/get_network_info.cgi");
            if (json == null)
            {
                result = false;
                return result;
            }

            Dictionary<string, string> sBody = new Dictionary<string, string>();
            sBody.Add("_ant_conf_nettype", "DHCP");
            sBody.Add("_ant_conf_hostname", "Comp");


            json = MinerDetector.POST("http://" + strIP + "/cgi-bin/set_network_conf.cgi", sBody, 3000);
            result = true;


            return result;
        }

        /// <summary>
        /// Any non-null reply from the kill request counts as success; its content is only printed.
        /// </summary>
        private bool stopminer(string strIP)
        {
            bool result = false;
            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/kill_bmminer.cgi");
            if (json != null)
            {
                Console.WriteLine("Response of kill_bmminer from " + strIP + " = " + json);
                result = true;
            }


            return result;
        }

        /// <summary>
        /// Sends the old password plus the new one twice as form fields, and authenticates with
        /// custconf.webuser and shdata.chgpsd_old rather than custconf.webpwd. Any non-null reply
        /// counts as success.
        /// </summary>
        private bool changepassword(string strIP)
        {
            bool result = false;

            Dictionary<string, string> sBody = new Dictionary<string, string>();


            sBody.Add("current_pw", shdata.chgpsd_old);
            sBody.Add("new_pw", shdata.chgpsd_new);
            sBody.Add("new_pw_ctrl", shdata.chgpsd_new);

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/passwd.cgi", sBody, 3000, custconf.webuser, shdata.chgpsd_old);
            if (json != null)
                result = true;

            return result;
        }

        /// <summary>
        /// Success is exactly the result of fwfile_upload; this wrapper adds nothing else.
        /// </summary>
        private bool upgrademiner(string strIP)
        {
            bool result = false;

            if (fwfile_upload(strIP))
            {
                result = true;
            }
            else
                result = false;


            return result;
        }

        /// <summary>
        /// Probes the miner type again. For types containing B2T or Pumbaa it returns without
        /// sending anything, because those upload routines already issued their own upgrade
        /// request. Every other type, including "unknown", gets reboot.cgi. It returns true in
        /// every case.
        /// </summary>
        private bool rebootafterupgrade(string strIP)
        {
            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/check_miner.cgi");
            string mtype = "unknown";

            if (json != null)
            {
                byte[] jsonbuf = Encoding.UTF8.GetBytes(json);
                SysInfo mhInfo = new SysInfo();
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(mhInfo.GetType());
                try
                {
                    mhInfo = ser.ReadObject(new MemoryStream(jsonbuf)) as SysInfo;
                    // mtype stays "unknown" when the reply is null, lacks minertype or fails to
                    // parse.
                    mtype = mhInfo.minertype == null ? mtype : mhInfo.minertype;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Parse check_miner error! " + e.Message);
                }
            }

            if (mtype.Contains("B2T"))
                return true;

            if (mtype.Contains("Pumbaa"))
                return true;

            json = MinerDetector.GET("http://" + strIP + "/cgi-bin/reboot.cgi");

            debugfile.writeline(strIP + "(" + mtype + ") : reboot!");
            return true;
        }

        /// <summary>
        /// Probes check_miner.cgi and dispatches on substrings in the order Simba, B2T, Pumbaa, so
        /// a type string containing more than one of them goes to the first match. An unrecognised
        /// type returns false without calling fwuploadcallback.
        /// </summary>
        private bool fwfile_upload(string strIP)
        {
            

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/check_miner.cgi");
            string mtype = "unknown";

            if (json != null)
            {
                byte[] jsonbuf = Encoding.UTF8.GetBytes(json);
                SysInfo mhInfo = new SysInfo();
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(mhInfo.GetType());
                try
                {
                    mhInfo = ser.ReadObject(new MemoryStream(jsonbuf)) as SysInfo;
                    mtype = mhInfo.minertype == null ? mtype : mhInfo.minertype;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Parse check_miner error! " + e.Message);
                }
            }

            if (mtype.Contains("Simba"))
                return fwfile_upload_simba(strIP);

            if (mtype.Contains("B2T"))
                return fwfile_upload_b2t(strIP);

            if (mtype.Contains("Pumbaa"))
                return fwfile_upload_pumbaa(strIP);

            return false;
        }

        /// <summary>
        /// Order for this type: preupgrade, upload to upload_fw.cgi, and only on a successful
        /// upload stop mining and trigger the upgrade endpoint. Both routines for the other types
        /// stop mining before the upload.
        /// </summary>
        private bool fwfile_upload_b2t(string strIP)
        {
            bool result = false;

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/preupgrade.cgi");
            if (json != null)
                Console.WriteLine("Response of preupgrade from " + strIP + " = " + json);

            string pUri = "http://" + strIP + "/cgi-bin/upload_fw.cgi";

            // Credentials are supplied twice: through the handler and as an explicit Authorization
            // header built by MinerDetector.GetAuthorization from the same user and password.
            var clientHandler = new HttpClientHandler() { Credentials = new NetworkCredential(custconf.webuser, custconf.webpwd) };
            var httpClient = new HttpClient(clientHandler);
            // Caps how much of the response body is buffered at 256000 bytes; it does not limit
            // the size of the uploaded file.
            httpClient.MaxResponseContentBufferSize = 256000;
            httpClient.DefaultRequestHeaders.ExpectContinue = false;
            httpClient.DefaultRequestHeaders.Add("user-agent", "GarleTra");
            httpClient.DefaultRequestHeaders.Add("Authorization", MinerDetector.GetAuthorization(custconf.webuser, custconf.webpwd));
            // The five-minute timeout covers the whole POST, including streaming the firmware
            // file.
            httpClient.Timeout = TimeSpan.FromMinutes(5);

            // The multipart boundary embeds the current time, formatted with the invariant culture
            // so it does not depend on the machine's locale settings.
            var multiPartFormDataContent = new MultipartFormDataContent("Upload Fireware----" + DateTime.Now.ToString(CultureInfo.InvariantCulture));
  

            string fname = shdata.strFirmwareFile;
            var fileStream = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
            var streamContent = new StreamContent(fileStream);
            streamContent.Headers.Add("Content-Type", "application/x-gzip");
            // The file name sent in the form is the text after the last backslash, e.g.
            // C:\fw\image.tar.gz is sent as image.tar.gz; a path that uses forward slashes is sent
            // whole.
            multiPartFormDataContent.Add(streamContent, "datafile", fname.Split('\\').Last());


            debugfile.writeline(strIP + " : PostAysnc " + fname.Split('\\').Last());

            try
            {
                // .Result blocks this worker thread until the upload completes; network failures
                // and timeouts surface as exceptions and are handled by the catch below.
                var httpResponseMessage = httpClient.PostAsync(new Uri(pUri), multiPartFormDataContent).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    var responseText = httpResponseMessage.Content.ReadAsStringAsync().Result;
                    debugfile.writeline(strIP + " : POST fw Done!");
                    result = true;
                }
                else
                {
                    Console.WriteLine("Post fw Error : " + httpResponseMessage.StatusCode.ToString());
                    // The status code goes only to the console; the debug log records the
                    // IsSuccessStatusCode value, which is false on this branch.
                    debugfile.exceptionwrite(strIP + " : POST fw Response from miner : " + httpResponseMessage.IsSuccessStatusCode.ToString());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Response of POST fw : " + e.Message + "; " + e.Data);
                debugfile.exceptionwrite(strIP + " : POST fw : " + e.Message + "; " + e.Data);
            }
            multiPartFormDataContent.Dispose();
            httpClient.Dispose();


            // The follow-up requests run only after a successful upload, and their replies are
            // printed but do not change result.
            if (result)
            {

                json = MinerDetector.GET("http://" + strIP + "/cgi-bin/kill_bmminer.cgi");
                if(json != null)
                    Console.WriteLine("Response of Stop Mining from " + strIP + " = " + json);

                
                // FwUpKpSt picks upgrade2.cgi when set and upgrade_clear2.cgi otherwise.
                string uri = shdata.FwUpKpSt ? "http://" + strIP + "/cgi-bin/upgrade2.cgi" : "http://" + strIP + "/cgi-bin/upgrade_clear2.cgi";


                json = MinerDetector.GET(uri);
                if(json != null)
                    Console.WriteLine("Response of Upgrade from " + strIP + " = " + json);


            }

            // Reports the upload result right away; the worker later reports the same value
            // through callback.
            if (fwuploadcallback != null)
                fwuploadcallback(strIP, result);


            return result;
        }


        /// <summary>
        /// Stops mining and sends preupgrade first, then posts the firmware straight to upgrade.cgi
        /// or upgrade_clear.cgi, chosen by FwUpKpSt. No request follows the upload for this type.
        /// </summary>
        private bool fwfile_upload_simba(string strIP)
        {
            bool result = false;

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/kill_bmminer.cgi");
            if (json != null)
                Console.WriteLine("Response of Stop Mining from " + strIP + " = " + json);

            json = MinerDetector.GET("http://" + strIP + "/cgi-bin/preupgrade.cgi");
            if (json != null)
                Console.WriteLine("Response of preupgrade from " + strIP + " = " + json);


            string pUri = shdata.FwUpKpSt ? "http://" + strIP + "/cgi-bin/upgrade.cgi" : "http://" + strIP + "/cgi-bin/upgrade_clear.cgi";

            var clientHandler = new HttpClientHandler() { Credentials = new NetworkCredential(custconf.webuser, custconf.webpwd) };
            var httpClient = new HttpClient(clientHandler);
            httpClient.MaxResponseContentBufferSize = 256000;
            httpClient.DefaultRequestHeaders.ExpectContinue = false;
            httpClient.DefaultRequestHeaders.Add("user-agent", "GarleTra");
            httpClient.DefaultRequestHeaders.Add("Authorization", MinerDetector.GetAuthorization(custconf.webuser, custconf.webpwd));
            httpClient.Timeout = TimeSpan.FromMinutes(5);

            var multiPartFormDataContent = new MultipartFormDataContent("Upload Fireware----" + DateTime.Now.ToString(CultureInfo.InvariantCulture));
  

            string fname = shdata.strFirmwareFile;
            var fileStream = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
            var streamContent = new StreamContent(fileStream);
            streamContent.Headers.Add("Content-Type", "application/x-gzip");
            multiPartFormDataContent.Add(streamContent, "datafile", fname.Split('\\').Last());

            debugfile.writeline(strIP + " : PostAysnc " + fname.Split('\\').Last());

            try
            {
                var httpResponseMessage = httpClient.PostAsync(new Uri(pUri), multiPartFormDataContent).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    var responseText = httpResponseMessage.Content.ReadAsStringAsync().Result;
                    debugfile.writeline(strIP + " : POST fw Done!");
                    result = true;
                }
                else
                {
                    Console.WriteLine("Post fw Error : " + httpResponseMessage.StatusCode.ToString());
                    debugfile.exceptionwrite(strIP + " : POST fw Response from miner : " + httpResponseMessage.IsSuccessStatusCode.ToString());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Response of POST fw : " + e.Message + "; " + e.Data);
                debugfile.exceptionwrite(strIP + " : POST fw : " + e.Message + "; " + e.Data);
            }
            multiPartFormDataContent.Dispose();
            httpClient.Dispose();

            if (fwuploadcallback != null)
                fwuploadcallback(strIP, result);

            return result;

        }

        /// <summary>
        /// Stops mining and sends preupgrade, uploads to upload_firmware.cgi, then on success
        /// triggers the OTA update. The follow-up reply is written to both the console and the
        /// exception log.
        /// </summary>
        private bool fwfile_upload_pumbaa(string strIP)
        {
            bool result = false;

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/kill_bmminer.cgi");
            if (json != null)
                Console.WriteLine("Response of Stop Mining from " + strIP + " = " + json);

            json = MinerDetector.GET("http://" + strIP + "/cgi-bin/preupgrade.cgi");
            if (json != null)
                Console.WriteLine("Response of preupgrade from " + strIP + " = " + json);


            string pUri = "http://" + strIP + "/cgi-bin/upload_firmware.cgi";

            var clientHandler = new HttpClientHandler() { Credentials = new NetworkCredential(custconf.webuser, custconf.webpwd) };
            var httpClient = new HttpClient(clientHandler);
            httpClient.MaxResponseContentBufferSize = 256000;
            httpClient.DefaultRequestHeaders.ExpectContinue = false;
            httpClient.DefaultRequestHeaders.Add("user-agent", "GarleTra");
            httpClient.DefaultRequestHeaders.Add("Authorization", MinerDetector.GetAuthorization(custconf.webuser, custconf.webpwd));
            httpClient.Timeout = TimeSpan.FromMinutes(5);

            var multiPartFormDataContent = new MultipartFormDataContent("Upload Fireware----" + DateTime.Now.ToString(CultureInfo.InvariantCulture));


            string fname = shdata.strFirmwareFile;
            var fileStream = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read);
            var streamContent = new StreamContent(fileStream);
            streamContent.Headers.Add("Content-Type", "application/x-gzip");
            multiPartFormDataContent.Add(streamContent, "datafile", fname.Split('\\').Last());


            debugfile.writeline(strIP + " : PostAysnc " + fname.Split('\\').Last());

            try
            {
                var httpResponseMessage = httpClient.PostAsync(new Uri(pUri), multiPartFormDataContent).Result;

                if (httpResponseMessage.IsSuccessStatusCode)
                {
                    var responseText = httpResponseMessage.Content.ReadAsStringAsync().Result;
                    debugfile.writeline(strIP + " : POST fw Done!");
                    result = true;
                }
                else
                {
                    Console.WriteLine("Post fw Error : " + httpResponseMessage.StatusCode.ToString());
                    debugfile.exceptionwrite(strIP + " : POST fw Response from miner : " + httpResponseMessage.IsSuccessStatusCode.ToString());
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Response of POST fw : " + e.Message + "; " + e.Data);
                debugfile.exceptionwrite(strIP + " : POST fw : " + e.Message + "; " + e.Data);
            }
            multiPartFormDataContent.Dispose();
            httpClient.Dispose();

            if (result)
            {

                // FwUpKpSt picks update_ota.cgi when set and update_ota_clear.cgi otherwise.
                if (this.shdata.FwUpKpSt)
                    pUri = "http://" + strIP + "/cgi-bin/update_ota.cgi";
                else
                    pUri = "http://" + strIP + "/cgi-bin/update_ota_clear.cgi";

                json = MinerDetector.GET(pUri);
                if (json != null)
                {
                    Console.WriteLine("Response of Upgrade from " + strIP + " = " + json);
                    debugfile.exceptionwrite("Response of Upgrade from " + strIP + " = " + json);
                }

            }

            if (fwuploadcallback != null)
                fwuploadcallback(strIP, result);


            return result;
        }

        /// <summary>
        /// The reply to reboot.cgi is ignored. After a 5 s pause it polls get_miner_conf.cgi, and
        /// the first non-null reply counts as success. Worst case is about 5 s plus 100 times (500
        /// ms plus one GET timeout) before it returns false.
        /// </summary>
        private bool rebootminer(string strIP)
        {
            bool result = false;

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/reboot.cgi");

            Console.WriteLine("Send reboot cmd to miner " + strIP);

            Thread.Sleep(5000);
            // cnt-- > 0 allows exactly 100 polls; the count printed on failure runs from 99 down
            // to 0.
            int cnt = 100;
            while (cnt-- > 0)
            {
                json = MinerDetector.GET("http://" + strIP + "/cgi-bin/get_miner_conf.cgi");
                if (json == null)
                {
                    Console.WriteLine("try to commuit with " + strIP + " fail " +cnt);
                    Thread.Sleep(500);
                }
                else
                {
                    Console.WriteLine(strIP + " reboot done!");
                    result = true;
                    break;
                }

            }


            return result;
        }
        /// <summary>
        /// The inverse of rebootminer: success is the miner no longer answering. After 1 s it polls
        /// up to 10 times, 500 ms apart, and returns false if the miner still answers on every
        /// poll.
        /// </summary>
        private bool poweroffminer(string strIP)
        {
            bool result = false;

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/poweroff.cgi");
            
            Console.WriteLine("Send poweroff cmd to miner " + strIP);

            Thread.Sleep(1000);
            int cnt = 10;
            while (cnt-- > 0)
            {
                json = MinerDetector.GET("http://" + strIP + "/cgi-bin/get_miner_conf.cgi");
                if (json != null)
                {
                    Console.WriteLine("try to commuit with " + strIP + " success " + cnt);
                    Thread.Sleep(500);
                }
                else
                {
                    Console.WriteLine(strIP + " poweroff done!");
                    result = true;
                    break;
                }
                
            }

            return result;
        }


        /// <summary>
        /// Asks the miner to build a trace archive with a 30 s timeout and gives up if there is no
        /// reply. It reads the miner type to build the file name prefix, waits 500 ms, then
        /// downloads the archive with Digest credentials into logpath. For a miner with no reported
        /// type the file is &lt;logpath&gt;mLog-&lt;IP with dots as
        /// underscores&gt;-&lt;yyyyMMdd_HHmmss&gt;.tar.
        /// </summary>
        private bool getlogminer(string strIP)
        {
            bool result = false;

            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/dump_miner_trace.cgi", null, 30000);
            Console.WriteLine("Send generate log cmd to miner " + strIP);
            if (json == null)
                return result;


            json = MinerDetector.GET("http://" + strIP + "/cgi-bin/check_miner.cgi");

            string fnPrefix = "mLog-";
            if (json != null)
            {
                byte[] jsonbuf = Encoding.UTF8.GetBytes(json);
                SysInfo mhInfo = new SysInfo();
                var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(mhInfo.GetType());
                try
                {
                    mhInfo = ser.ReadObject(new MemoryStream(jsonbuf)) as SysInfo;
                    // minertype is passed through ToFileNamePart, so a reported type cannot put
                    // path characters into the saved file name.
                    fnPrefix = mhInfo.minertype == null ? fnPrefix : ToFileNamePart(mhInfo.minertype) + "-";
                }
                catch (Exception e)
                {
                    Console.WriteLine("Parse check_miner error! " + e.Message);
                }
            }



           Thread.Sleep(500);


            string logurl = "http://" + strIP + "/antminer_trace_log.tar";
            string file_name = logpath + fnPrefix + strIP.Replace('.', '_') + "-" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".tar";

            string User = custconf.webuser;
            string Pass = custconf.webpwd;

            // Digest credentials are registered only for this exact URL; PreAuthenticate lets
            // later requests to the same URI send them without waiting for a challenge.
            var credentialCache = new CredentialCache();
            credentialCache.Add(
                new Uri(logurl),
                "Digest",
                new NetworkCredential(User, Pass)
            );


            var webRequest = (HttpWebRequest)WebRequest.Create(logurl);
            webRequest.Method = "GET";
            webRequest.UserAgent = "RalveMex";
            webRequest.KeepAlive = false;
            // Timeout (2 s) bounds obtaining the response; ReadWriteTimeout (30 s) bounds each
            // read while copying the archive body.
            webRequest.Timeout = 2000;
            webRequest.ReadWriteTimeout = 30000;

            webRequest.Credentials = credentialCache;
            webRequest.PreAuthenticate = true;



            try
            {
                using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                using (Stream webStream = webResponse.GetResponseStream())
                using (Stream writer = File.OpenWrite(file_name))
                {
                    webStream.CopyTo(writer);
                    // result is set only after the whole response stream has been copied into the
                    // file.
                    result = true;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine("Save Log File Error : " + e.Message);
                debugfile.exceptionwrite(strIP + ";" + e.Message);
            }
            
            return result;
        }

        /// <summary>
        /// Replaces each character that is invalid in a file name on the current platform with '_',
        /// e.g. "A/B" becomes "A_B". An empty input returns an empty string.
        /// </summary>
        private static string ToFileNamePart(string s)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
                sb.Append(invalid.Contains(c) ? '_' : c);
            return sb.ToString();
        }

        /// <summary>
        /// Reads the miner's current configuration and posts a complete set_miner_conf form. Each
        /// pool slot either takes the user's setting or keeps the miner's existing pool, and debug,
        /// fan, work mode, frequency and voltage fields are each either overridden from shdata or
        /// carried over. It fails if the config cannot be read or parsed, or if the reply to the 60
        /// s POST lacks "ok".
        /// </summary>
        private bool setpoolinfo(string strIP)
        {
            bool result = false;
            string json = MinerDetector.GET("http://" + strIP + "/cgi-bin/get_miner_conf.cgi");
            if (json == null)
                return result;


            Console.WriteLine("Org Pool : " + json);

            byte[] jsonbuf = Encoding.UTF8.GetBytes(json);
            PoolInfo poInfo = new PoolInfo();
            var ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(poInfo.GetType());
            try
            {
                poInfo = ser.ReadObject(new MemoryStream(jsonbuf)) as PoolInfo;
            }
            catch (Exception e)
            {
                Console.WriteLine("Parse get_miner_conf error! " + e.Message);
                return result;
            }
            // A parse that yields something other than a PoolInfo returns null from the as cast,
            // and is treated as a failure.
            if (poInfo == null)
                return result;
            // A missing pools array becomes empty, so the Length checks below fall through to
            // blank slots instead of throwing.
            if (poInfo.pools == null)
                poInfo.pools = new Pool[0];

            Dictionary<string, string> sBody = new Dictionary<string, string>();



            string url;

            // Dots in the IP become 'x', e.g. a.b.c.d gives axbxcxd, for use in the worker name.
            string suffixip = strIP.Replace('.', 'x');


            // Builds the worker name from Account_1. With suffix1 empty and suffix_ip_1 set it
            // becomes acct.axbxcxd; with suffix1 "r1" it becomes acct.r1, or acct.r1xaxbxcxd when
            // suffix_ip_1 is also set. The pool password is a fixed literal.
            if (custconf.PoolSel_1)
            {
                url = custconf.Account_1;
                if (custconf.suffix1 == "")
                {
                    if (custconf.suffix_ip_1)
                        url += "." + suffixip;
                }
                else
                {
                    url += "." + custconf.suffix1;
                    if (custconf.suffix_ip_1)
                        url += "x" + suffixip;

                }

                sBody.Add("_ant_pool1url", custconf.Pool_1);
                sBody.Add("_ant_pool1user", url);
                sBody.Add("_ant_pool1pw", "123");
            }
            else
            {

                // An unselected slot keeps the miner's pool at the same index, or is sent blank
                // when the miner has fewer pools than that.
                if (poInfo.pools.Length != 0)
                {
                    sBody.Add("_ant_pool1url", poInfo.pools[0].url);
                    sBody.Add("_ant_pool1user", poInfo.pools[0].user);
                    sBody.Add("_ant_pool1pw", poInfo.pools[0].pass);
                }
                else
                {
                    sBody.Add("_ant_pool1url", "");
                    sBody.Add("_ant_pool1user", "");
                    sBody.Add("_ant_pool1pw", "");
                }
            }


            // Slots 2 and 3 follow the same naming and fallback rules as slot 1, using their own
            // account, suffix and pool-index fields.
            if (custconf.PoolSel_2)
            {
                url = custconf.Account_2;
                if (custconf.suffix2 == "")
                {
                    if (custconf.suffix_ip_2)
                        url += "." + suffixip;
                }
                else
                {
                    url += "." + custconf.suffix2;
                    if (custconf.suffix_ip_2)
                        url += "x" + suffixip;
                }

                sBody.Add("_ant_pool2url", custconf.Pool_2);
                sBody.Add("_ant_pool2user", url);
                sBody.Add("_ant_pool2pw", "123");
            }
            else
            {

                if (poInfo.pools.Length > 1)
                {
                    sBody.Add("_ant_pool2url", poInfo.pools[1].url);
                    sBody.Add("_ant_pool2user", poInfo.pools[1].user);
                    sBody.Add("_ant_pool2pw", poInfo.pools[1].pass);
                }
                else
                {
                    sBody.Add("_ant_pool2url", "");
                    sBody.Add("_ant_pool2user", "");
                    sBody.Add("_ant_pool2pw", "");
                }
            }


            if (custconf.PoolSel_3)
            {
                url = custconf.Account_3;
                if (custconf.suffix3 == "")
                {
                    if (custconf.suffix_ip_3)
                        url += "." + suffixip;
                }
                else
                {
                    url += "." + custconf.suffix3;
                    if (custconf.suffix_ip_3)
                        url += "x" + suffixip;
                }

                sBody.Add("_ant_pool3url", custconf.Pool_3);
                sBody.Add("_ant_pool3user", url);
                sBody.Add("_ant_pool3pw", "123");
            }
            else
            {

                if (poInfo.pools.Length > 2)
                {
                    sBody.Add("_ant_pool3url", poInfo.pools[2].url);
                    sBody.Add("_ant_pool3user", poInfo.pools[2].user);
                    sBody.Add("_ant_pool3pw", poInfo.pools[2].pass);
                }
                else
                {
                    sBody.Add("_ant_pool3url", "");
                    sBody.Add("_ant_pool3user", "");
                    sBody.Add("_ant_pool3pw", "");
                }
            }


            // With keepdebugorg the miner's current debug flag is resent; otherwise LogEnable
            // decides it.
            string debug;
            if(shdata.keepdebugorg)
                debug = poInfo.debug ? "true" : "false";
            else
                debug = (shdata.LogEnable) ? "true" : "false";

            sBody.Add("_ant_debug", debug);

            // With keepdebugorg the miner's level is kept. Otherwise SetLogLvl is used as a key
            // into LogLevel, and a null SetLogLvl also keeps the miner's level.
            string debuglvl = "3";
            if (shdata.keepdebugorg)
                debuglvl = poInfo.BCdebug_lvl;
            else
                debuglvl = (shdata.SetLogLvl == null ) ? poInfo.BCdebug_lvl: shdata.LogLevel[shdata.SetLogLvl].ToString();

            sBody.Add("_ant_debug_lvl", debuglvl);


            // Temperature and fan speed start from the defaults 70 and 35 and are replaced by the
            // miner's own values when present. Only when keepfanctrlorg is off and AutoFan is on
            // do targetTemp and minFanSpeed override them. With AutoFan off the switch is sent as
            // "0" alongside the existing values.
            string autofan;
            string ftemp = "70";
            string fspeed = "35";

            if (poInfo.BCtemp_target != null && poInfo.BCtemp_target != "")
                ftemp = poInfo.BCtemp_target;

            if (poInfo.BCfan_limit != null && poInfo.BCfan_limit != "")
                fspeed = poInfo.BCfan_limit;

            if (shdata.keepfanctrlorg)
                autofan = poInfo.BCauto_fan;
            else
            {
                autofan = shdata.AutoFan ? "1" : "0";
                if (shdata.AutoFan)
                {
                    ftemp = shdata.targetTemp.ToString();
                    fspeed = shdata.minFanSpeed.ToString();
                }
            }

            sBody.Add("_ant_auto_fan_sw", autofan);
            sBody.Add("_ant_avg_temp_target", ftemp);
            sBody.Add("_ant_fan_speed_min_limit", fspeed);


            // Work mode and auto tuning default to the miner's current values. They change only
            // when keepworkmode is off and the probed type, upper-cased and with Pumbaa mapped to
            // B2S, equals ConfigMinerType. The initial "xxknown" gives no match when the probe
            // fails.
            string sMm = poInfo.BCmining;
            string autotuning = poInfo.BCauto_tuning;

            if (!shdata.keepworkmode)
            {
                json = MinerDetector.GET("http://" + strIP + "/cgi-bin/check_miner.cgi");
                string mtype = "xxknown";
                if (json != null)
                {
                    jsonbuf = Encoding.UTF8.GetBytes(json);
                    SysInfo mhInfo = new SysInfo();
                    ser = new System.Runtime.Serialization.Json.DataContractJsonSerializer(mhInfo.GetType());
                    try
                    {
                        mhInfo = ser.ReadObject(new MemoryStream(jsonbuf)) as SysInfo;
                        mtype = mhInfo.minertype == null ? mtype : mhInfo.minertype;
                        if (mtype.ToUpper().Equals("PUMBAA"))
                            mtype = "B2S";
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Parse check_miner error! " + e.Message);
                    }
                }

                if (shdata.ConfigMinerType.Equals(mtype.ToUpper()))
                {
                    string ctype = shdata.ConfigMinerType;
                    // ConfigMinerType is compared against an upper-cased type, so only an
                    // upper-case value can match. SIMBA and B2T enable auto tuning and take the
                    // mode from WorkMode_SIMBA; B2S takes its tuning value from WorkMode_B2S with
                    // mode "0". Any other type leaves both values unchanged.
                    switch (ctype)
                    {

                        case "SIMBA":
                        case "B2T":
                            autotuning = "1";
                            sMm = shdata.WorkMode_SIMBA[shdata.SetWorkMode].ToString();
                            break;
                        case "B2S":
                            autotuning = shdata.WorkMode_B2S[shdata.SetWorkMode].ToString();
                            sMm = "0";
                            break;
                        default:
                            break;
                    }
                }

            }

            sBody.Add("_ant_mm", sMm);
            sBody.Add("_ant_auto_tuning", autotuning);


            // Frequency and voltage limits are never overridden here. The miner's own values are
            // resent, and these defaults are used only where the miner reported nothing.
            string freq = "550";
            string volfloor = "0.417";
            string volceil = "0.5";

            if (poInfo.BCVoltCeil != null && poInfo.BCVoltCeil != "")
                volceil = poInfo.BCVoltCeil;

            if (poInfo.BCFreq != null && poInfo.BCFreq != "")
                freq = poInfo.BCFreq;


             if (poInfo.BCVoltFloor != null && poInfo.BCVoltFloor != "")
                volfloor = poInfo.BCVoltFloor;



            sBody.Add("_ant_freq", freq);
            sBody.Add("_ant_volt_ceil", volceil);
            sBody.Add("_ant_volt_floor", volfloor);


            // The 60 s timeout allows for the miner applying the new configuration; success
            // requires "ok" in the reply, and a failure is logged per IP.
            json = MinerDetector.POST("http://" + strIP + "/cgi-bin/set_miner_conf.cgi", sBody, 60000);
            if (json.Contains("ok"))
                result = true;
            else
                debugfile.writeline(strIP + " : Config Miner Fail!");

            Console.WriteLine(Thread.CurrentThread.Name + " : Config Pool of " + strIP + " = " + result);


            


            return result;
        }




    }
}
