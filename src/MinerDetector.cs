/*
 * Finds and profiles mining devices, either across IPv4 address ranges or across a chosen list of
 * addresses, using a pool of up to 128 worker threads that each probe one address at a time. A
 * scan method hands each address to a worker. It either creates a new worker or rewrites the
 * address of a worker that has reported itself idle. That worker's thread then calls
 * GetDataFromMiner and passes the filled MinerProperty to the stored callback. GetDataFromMiner
 * reads a JSON description over HTTP, then sends stats, pools, summary and info commands to the
 * cgminer API on TCP port 4028, and finally reads the web miner configuration. Configuration,
 * shared data and the log file live in static fields set by the constructor, so the static HTTP
 * helpers rely on an instance having been constructed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;
using System.Web;

namespace GarleTra
{
    public class MinerDetector
    {
        /// <summary>
        /// Ranges passed to the most recent MinerScan call; they are only read inside that call.
        /// </summary>
        private List<stIPRange> ipranges;
        /// <summary>
        /// Upper bound on the worker pool. Once this many workers exist, each further address waits
        /// until some worker reports idle.
        /// </summary>
        private int MaxThreadNum = 128;

        /// <summary>
        /// Invoked on worker threads, not on the thread that started the scan. MinerScan's
        /// forced-stop path sets it to null, so a worker that finishes afterwards reports nothing.
        /// </summary>
        private ScanMinerCallBack callback;
        /// <summary>
        /// Snapshot of the ARP table, filled by UpdateMacIPPair the first time GetMacAddr runs. It
        /// is rebuilt only when this field is null again.
        /// </summary>
        public List<MacIpPair> mipList;

        /// <summary>
        /// Set from another thread by MinerScanStop and polled by MinerScan's dispatch loops. Both
        /// scan methods reset it to false when they finish, so a request left over from one scan
        /// does not cancel the next.
        /// </summary>
        private bool forcestop = false;

        /// <summary>
        /// Windows SendARP from Iphlpapi.dll, declared with IPv4 addresses as 32-bit integers, an
        /// output buffer for the MAC bytes, and an in/out buffer length.
        /// </summary>
        [DllImport("Iphlpapi.dll", EntryPoint = "SendARP")]
        internal static extern int SendArp(Int32 destIpAddress, Int32 srcIpAddress, [Out] byte[] macAddress, ref Int32 macAddressLength);

        /// <summary>
        /// These are static, so they are shared by every instance and by the static GET and POST
        /// helpers; each construction overwrites the values set by the previous one.
        /// </summary>
        private static CustConf custconf;
        private static ShareData shdata;
        private static LogFile debugfile;

        public MinerDetector(CustConf cf, ShareData sd, LogFile df)
        {
            MinerDetector.custconf = cf;
            MinerDetector.shdata = sd;
            MinerDetector.debugfile = df;
        }


        /// <summary>
        /// Scans the addresses in shdata.ipSelectedMiners and blocks until every worker has
        /// finished. Unlike MinerScan, it never checks forcestop while dispatching.
        /// </summary>
        public void SpMinerScan(ScanMinerCallBack cb)
        {

            callback = cb;

            // Worker pool for this call only; each entry owns one running thread.
            List<detector> lD = new List<detector>();


            int cnt = 0;
            foreach (string ip in shdata.ipSelectedMiners)
            {
                // Each of the first MaxThreadNum addresses gets its own worker, whose thread
                // starts scanning inside the constructor.
                if (lD.Count < MaxThreadNum)
                {
                    detector dd = new detector(this, ip, cnt++);
                    lD.Add(dd);
                }
                else
                {
                    // With the pool full, this spins over the workers without sleeping until one
                    // reports idle. detIP is written before idle is cleared because the worker
                    // reads detIP only after it sees idle become false.
                    bool hasidle = false;
                    while (!hasidle)
                    {

                        foreach (detector d in lD)
                        {
                            if (d.idle)
                            {
                                d.detIP = ip;
                                d.idle = false;
                                hasidle = true;
                                break;
                            }
                        }
                    }
                }
            }

            //wait all detector complete work
            foreach (detector d in lD)
            {
                // Polls each worker every 20 ms until its current scan is done. Setting stop
                // afterwards makes the worker's loop exit at its next check.
                while (!d.idle)
                {
                    Thread.Sleep(20);
                }
                d.stop = true;
            }
            lD.Clear();
            lD = null;
            forcestop = false;  // 此扫描不响应停止，清除期间的停止请求


        }

        /// <summary>
        /// Only raises the flag. MinerScan notices it while assigning addresses; SpMinerScan
        /// ignores it and clears it when it ends.
        /// </summary>
        public void MinerScanStop()
        {
            forcestop = true;
        }

        /// <summary>
        /// Scans every address from head to tail, inclusive, in each range, and dispatches the
        /// addresses to workers in the same way as SpMinerScan, with checks for a stop request.
        /// </summary>
        public void MinerScan(List<stIPRange> ipr, ScanMinerCallBack cb)
        {
            ipranges = ipr;
            callback = cb;

            List<detector> lD = new List<detector>();
            


            int cnt = 0;
            foreach (stIPRange ipaddr in ipranges)
            {

                Int64 IP1 = IpToInt(ipaddr.head);
                Int64 IP2 = IpToInt(ipaddr.tail);

                debugfile.writeline("scan from " + ipaddr.head + " to " + ipaddr.tail);

                for (Int64 i = IP1; i <= IP2; i++)
                {
                    string ip = IntToIp(i);

                    if (lD.Count < MaxThreadNum)
                    {
                        detector dd = new detector(this, ip, cnt++);
                        lD.Add(dd);
                    }
                    else
                    {
                        bool hasidle = false;
                        while (!hasidle)
                        {

                            foreach (detector d in lD)
                            {
                                if (d.idle)
                                {
                                    d.detIP = ip;
                                    d.idle = false;
                                    hasidle = true;
                                    break;
                                }

                                // Checking inside the inner foreach lets a long wait for an idle
                                // worker end promptly. The breaks below then carry the stop out
                                // through the wait loop, the address loop and the range loop in
                                // turn.
                                if (forcestop)
                                {
                                    break;
                                }
                            }

                            if(forcestop)
                            {
                                break;
                            }
                        }
                    }
                    if(forcestop)
                    {
                        break;
                    }
                }
                if(forcestop)
                {
                    break;
                }
            }

            //wait all detector complete work
            
            if(forcestop)
            {
                // Forced stop: the method does not wait. Each worker's stop flag is set and its
                // thread is aborted, and any error from aborting is only logged inside
                // detector.forcestop.
                foreach (detector d in lD)
                {
                    d.stop = true;
                    d.forcestop();
                }
                lD.Clear();
                lD = null;
                // Clearing the callback means a worker that still reaches its report step finds it
                // null and skips the report.
                callback = null;
                forcestop = false;
            }
            else
            {
                // Normal completion: waits for every worker to go idle, then tells each one to
                // exit.
                foreach (detector d in lD)
                {
                    while (!d.idle)
                    {
                        Thread.Sleep(20);
                    }
                    d.stop = true;
                }
                lD.Clear();
                lD = null;
                forcestop = false;  // 全部IP已分配后的停止请求不留给下一次扫描
            }
        }

        // cgminer API 取得函数
        private object GetDataFromCgminerAPI(string mIP, string strCmd, Type dt, object data, ref MinerProperty mData)
        {
            // Each call opens a new TCP connection to the fixed cgminer port, sends one command
            // and reads until the peer closes. On any failure the caller gets back the object it
            // passed in, not null.
            int cgapiport = 4028;

            // IPAddress.Parse throws on a malformed address, and nothing in this method catches
            // that.
            IPAddress ip = IPAddress.Parse(mIP);
            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint accessPoint = new IPEndPoint(ip, cgapiport);

            try
            {
                // A failed connect is only logged. The Connected check below then chooses between
                // the API path and the exitstatus.cgi fallback.
                s.Connect(accessPoint);

                Console.WriteLine(mIP + " Connect cgminer(4028) OK!");
            }
            catch
            {
                Console.WriteLine(mIP + "Connect cgminer Fail!");
            }

            if(s.Connected)
            {
                Byte[] cmdData = System.Text.Encoding.ASCII.GetBytes(strCmd);
                s.Send(cmdData, cmdData.Length, 0);

                // A 102,400-byte buffer is reused for every Receive. Replies longer than one read
                // are concatenated across loop iterations.
                byte[] recvData = new byte[10240 * 10];

                string rdat = "";

                int rcvlen = 0;

                // custconf.scantimeout is in seconds; for example, 3 becomes a 3000 ms receive
                // timeout.
                s.ReceiveTimeout = custconf.scantimeout * 1000;

                // Ends when the peer closes the connection (Receive returns 0) or when a read
                // fails or times out, which also forces rcvlen to 0. Any text received before that
                // point is kept and parsed.
                while (true)
                {
                    try
                    {
                        rcvlen = s.Receive(recvData, recvData.Length, 0);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Receive from cgminer-api " + mIP + "," + strCmd + " Error : " + e.Message);
                        debugfile.exceptionwrite(mIP + "," + strCmd + " : " + e.Message);
                        rcvlen = 0;
                    }
                    if (rcvlen == 0) break;
                    rdat += System.Text.Encoding.UTF8.GetString(recvData, 0, rcvlen);
                }

                // An empty reply leaves rdat as an empty string. The deserializer rejects it
                // inside the try below, so data keeps the value passed in.
                if(rdat!=null)
                {
                    // Strips every whitespace character, including those inside JSON string
                    // values, and every '(' ')' '%'. A compile time such as "Mmm d yyyy HH:mm:ss"
                    // therefore arrives as "Mmmdyyyy" followed by the time, which is why the
                    // compile-time parser below uses formats with no spaces.
                    rdat = Regex.Replace(rdat, @"\s+", "");
                    rdat = rdat.Replace("(", "");
                    rdat = rdat.Replace(")", "");
                    rdat = rdat.Replace("%", "");

                    // The target type comes from the caller, so the same routine serves stats,
                    // pools, summary and info replies.
                    DataContractJsonSerializer js;
                    js = new DataContractJsonSerializer(dt);

                    try
                    {
                        data = js.ReadObject(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(rdat)));
                    }
                    catch(Exception e)
                    {
                        Console.WriteLine(mIP + " : Parse cgminer-api error = " + e.Message);
                        debugfile.exceptionwrite(mIP + "," + strCmd + " , Parse error = " + e.Message);
                    }

                }


                // The socket is closed only on this path; an exception thrown by Send before it is
                // reached propagates to the caller.
                s.Close();


            }
            else
            {
                s.Close();
                //如果无法连接cgminer-api，则通过查询exitstatus，判断处于什么状态。
                string errstr = GET("http://" + mIP + "/cgi-bin/exitstatus.cgi", null);
                // GET returns null on an HTTP failure. Trim here removes only newline characters
                // at either end, and the remaining text becomes ErrorCode.
                if (errstr != null)
                {
                    errstr = errstr.Trim(new char[] { '\n' });
                    Console.WriteLine("exitstatus.cgi from " + mIP + " = " + errstr);
                    mData.ErrorCode = errstr;
                }
            }



            return data;
        }

        /// <summary>
        /// Resets the fields that later stages test or fall back to. Fields not set here, such as
        /// pools, temperatures and versions, keep whatever the MinerProperty already held.
        /// </summary>
        private void SetDefaultProperty(ref MinerProperty mData)
        {
            mData.avhashrate = "0";
            mData.rthashrate = "0";
            mData.duration = "0";
            mData.ErrorCode = "NO";
            mData.status = "idle";

            mData.workmode = "NO";

            mData.detected = false;
            mData.type = "";
            mData.network = "";
            mData.mac = "xxxx";
        }
        /// <summary>
        /// Fills mData in stages: check_miner.cgi, then the cgminer stats, pools, summary and info
        /// commands, then get_miner_conf.cgi. Any stage can return early and leave later fields at
        /// their defaults.
        /// </summary>
        private void GetDataFromMiner(string mIP, ref MinerProperty mData)
        {

            SysInfo sysinfo;
            SetDefaultProperty(ref mData);
            //先尝试读取web机器信息，如果无法读取则退出
            string chkstr = GET("http://" + mIP + "/cgi-bin/check_miner.cgi", null);


            // No reply from check_miner.cgi (a timeout, a refused connection or an HTTP error)
            // leaves the defaults in place with detected false, and no cgminer query is made.
            if (chkstr == null) return;

            byte[] chkdata = System.Text.Encoding.UTF8.GetBytes(chkstr);
            sysinfo = new SysInfo();
            DataContractJsonSerializer ser = new DataContractJsonSerializer(sysinfo.GetType());

            try
            {
                sysinfo = ser.ReadObject(new MemoryStream(chkdata)) as SysInfo;

                // detected becomes true as soon as the JSON parses, before the cgminer API has
                // confirmed anything.
                mData.detected = true;

                // A null field in the reply keeps the default set by SetDefaultProperty.
                mData.type = sysinfo.minertype == null ? mData.type : sysinfo.minertype;
                mData.network = sysinfo.nettype == null ? mData.network : sysinfo.nettype;
                mData.mac = sysinfo.macaddr == null ? mData.mac : sysinfo.macaddr;

                // BCauto_tuning selects workmode. "0" gives Manual and "2" gives FixFreq. "3" and
                // "4" give the WorkMode_B2S key whose value equals that number, or null if no
                // entry matches.
                if (sysinfo.BCauto_tuning != null && sysinfo.BCauto_tuning.Equals("0"))
                {
                    mData.workmode = "Manual";
                }
                if (sysinfo.BCauto_tuning != null && sysinfo.BCauto_tuning.Equals("2"))
                {
                    mData.workmode = "FixFreq";
                }

                if (sysinfo.BCauto_tuning != null && sysinfo.BCauto_tuning.Equals("3"))
                {
                    mData.workmode = shdata.WorkMode_B2S.FirstOrDefault(x => x.Value == int.Parse(sysinfo.BCauto_tuning)).Key;
                }

                if (sysinfo.BCauto_tuning != null && sysinfo.BCauto_tuning.Equals("4"))
                {
                    mData.workmode = shdata.WorkMode_B2S.FirstOrDefault(x => x.Value == int.Parse(sysinfo.BCauto_tuning)).Key;
                }

                // For "1" the mode depends on the device type. B2S looks the value up in
                // WorkMode_B2S. SIMBA and B2T take the WorkMode_SIMBA key whose value, as text,
                // equals BCmining; if several entries match, the last one wins.
                if (sysinfo.BCauto_tuning != null && sysinfo.BCauto_tuning.Equals("1"))
                {
                    if (mData.type.ToUpper().Equals("B2S"))
                    {
                        mData.workmode = shdata.WorkMode_B2S.FirstOrDefault(x => x.Value == int.Parse(sysinfo.BCauto_tuning)).Key;
                    }

                    if (mData.type.ToUpper().Equals("SIMBA") || mData.type.ToUpper().Equals("B2T"))
                    {
                        if(sysinfo.BCmining!=null)
                        {
                            foreach(KeyValuePair<string,int> sipd in shdata.WorkMode_SIMBA)
                            {
                                if(sysinfo.BCmining.Equals(sipd.Value.ToString()))
                                {
                                    mData.workmode = sipd.Key;
                                }
                            }
                        }
                       
                    }
                }



            }
            catch (Exception e)
            {
                // A parse failure here is logged, and the method carries on to the cgminer stage
                // with detected still false.
                Console.WriteLine("Parse web system info error! " + e.Message);
                debugfile.exceptionwrite(mIP + ", A : " + e.Message);
            }

            // The same rename is repeated after the stats stage, because stats can replace type
            // with the API's own type string.
            if(mData.type == "Pumbaa" || mData.type== "PUMBAA")
            {
                mData.type = "B2S";
            }

            //继续通过cgminer api的stats获得机器状态信息
            {
                string jcmd;

                jcmd = "{ \"command\":\"stats\"}";
                SimbaAPI_Status sbapD = new SimbaAPI_Status();
                // If the device cannot be reached, this returns the empty instance created above,
                // whose STATS is left as it was constructed.
                sbapD = (SimbaAPI_Status)GetDataFromCgminerAPI(mIP, jcmd, sbapD.GetType(), sbapD, ref mData);

                // physicalhashrate stays empty when stats yields no STATS entries.
                mData.physicalhashrate = "";
                float phyhash = 0;

                if(sbapD!=null)
                {
                    if(sbapD.STATS!=null && sbapD.STATS.Length > 0)
                    {

                        // If the type string names none of SIMBA, B2T or PUMBAA, the method
                        // returns at once and keeps whatever check_miner.cgi set. A null type
                        // skips this test.
                        if(sbapD.STATS[0].Type!=null)
                        {
                            if(sbapD.STATS[0].Type.Contains("SIMBA")|| sbapD.STATS[0].Type.Contains("B2T")|| sbapD.STATS[0].Type.Contains("PUMBAA"))
                            {
                                mData.detected = true;
                                mData.type = sbapD.STATS[0].Type;
                            }
                            else
                            {
                                return;
                            }
                        }

                        // STATUS is indexed without a length check, so the reply is expected to
                        // carry at least one STATUS entry whenever it has STATS entries.
                        if(sbapD.STATUS[0].Description!=null)
                        {
                            mData.swversion = sbapD.STATUS[0].Description;
                        }

                        // After whitespace stripping, a value with a time part and a one-digit day
                        // is 16 characters, one short of fmt2's 17. A "0" is inserted after the
                        // three-letter month and the value is parsed with fmt2. A date-only value
                        // is handled the same way against fmt1's 9 characters.
                        if(sbapD.STATS[0].CompileTime!=null)
                        {
                            string cpltime = sbapD.STATS[0].CompileTime;
                            DateTime dt;
                            dt = new DateTime();

                            cpltime = Regex.Replace(cpltime, @"\s+", " ");

                            try
                            {
                                string fmt1 = "MMMddyyyy";
                                string fmt2 = "MMMddyyyyHH:mm:ss";

                               
                                if(cpltime.Length > fmt1.Length)
                                {
                                    if(cpltime.Length < fmt2.Length)
                                    {
                                        cpltime = cpltime.Insert(3, "0");
                                    }

                                    dt = DateTime.ParseExact(cpltime, fmt2, new System.Globalization.CultureInfo("en-US"));
                                }
                                else
                                {

                                    if (cpltime.Length < fmt1.Length)
                                    {
                                        cpltime = cpltime.Insert(3, "0");
                                    }

                                    dt = DateTime.ParseExact(cpltime, fmt1, new System.Globalization.CultureInfo("en-US"));
                                }

                                // Stored as yyyyMMdd HH:mm:ss. If parsing fails, fwversion keeps
                                // its prior value and the failing text is logged.
                                mData.fwversion = dt.ToString("yyyyMMdd HH:mm:ss");
                            }
                            catch(Exception e)
                            {
                                Console.WriteLine("Parse the compiledate from cgminer api fail! " + cpltime);
                                debugfile.exceptionwrite(mIP + ", C : compiletime = " + cpltime + ";" + e.Message);
                            }
                            
                        }

                        try
                        {
                            TimeSpan t0;
                            // Elapsed is in seconds. For example, 93784 formats as "01:02:03:04"
                            // and is stored as "01", then the localized day word, then "02:03:04".
                            t0 = TimeSpan.FromSeconds(sbapD.STATS[0].Elapsed);
                            string cd = t0.ToString(@"dd\:hh\:mm\:ss");
                            string[] cdday = cd.Split(':');
                            mData.duration = cdday[0] + shdata.res_language.GetString("res_s_day") + cdday[1] + ":" + cdday[2] + ":" + cdday[3];
                        }
                        catch(Exception e)
                        {
                            Console.WriteLine("Caculate run time error : " + e.Message);
                            debugfile.exceptionwrite(mIP + ", E : " + e.Message);
                        }


                        

                        // Fan speeds are taken from the first STATS entry only.
                        mData.fanspeed = sbapD.STATS[0].fan1.ToString() + "|" + sbapD.STATS[0].fan2.ToString();

                        // Each non-null entry appends its barcode and PCB temperature, each
                        // followed by '|', and adds its hash_actual_avg_target to the physical
                        // total. hwversion and tempboard are appended to, not reset.
                        foreach (SimbaAPI_STAT sbapDs in sbapD.STATS)
                        {
                            if (sbapDs != null)
                            {
                                mData.hwversion += sbapDs.barcode + "|";
                                mData.tempboard += sbapDs.temp_pcb.ToString() + "|";

                                phyhash += sbapDs.hash_actual_avg_target;

                            }
                        }

                        // The trailing '|' is removed only when the string is longer than 3
                        // characters. "25|30|" becomes "25|30", but "25|" keeps its bar.
                        if (mData.hwversion.Length > 3)
                        {
                            mData.hwversion = mData.hwversion.Substring(0, mData.hwversion.Length - 1);
                        }

                        if (mData.tempboard.Length > 3)
                        {
                            mData.tempboard = mData.tempboard.Substring(0, mData.tempboard.Length - 1);
                        }

                        mData.physicalhashrate = hashtounit(phyhash);




                    }
                }
                else
                {
                    // Reached only when the stats call returned a null object.
                    return;
                }




                if (mData.type == "Pumbaa" || mData.type == "PUMBAA")
                {
                    mData.type = "B2S";
                }
                //继续通过pools，获得池信息、
                cgmapi_pools sbapP = new cgmapi_pools();

                // Pools, summary and info are queried only when check_miner.cgi or the stats type
                // has marked the device as detected.
                if (mData.detected == true)
                {
                    jcmd = "{ \"command\":\"pools\"}";
                    sbapP = (cgmapi_pools)GetDataFromCgminerAPI(mIP, jcmd, sbapP.GetType(), sbapP, ref mData);

                    if (sbapP != null)
                    {
                        if (sbapP.POOLS != null)
                        {
                            if (sbapP.POOLS.Length > 0)
                            {
                                // Only the first three pools are kept. When pools has STATUS, its
                                // first description overwrites the swversion taken from stats.
                                mData.pool1 = sbapP.POOLS[0].URL;
                                mData.account1 = sbapP.POOLS[0].User;
                            }
                            if (sbapP.POOLS.Length > 1)
                            {
                                mData.pool2 = sbapP.POOLS[1].URL;
                                mData.account2 = sbapP.POOLS[1].User;
                            }
                            if (sbapP.POOLS.Length > 2)
                            {
                                mData.pool3 = sbapP.POOLS[2].URL;
                                mData.account3 = sbapP.POOLS[2].User;
                            }

                            if (sbapP.STATUS != null)
                            {
                                mData.swversion = sbapP.STATUS[0].Description;
                            }
                        }
                    }

                    //继续查询summary，获得算力信息

                    jcmd = "{ \"command\":\"summary\"}";
                    Simba_cgmapi_summary sbapS = new Simba_cgmapi_summary();
                    sbapS = (Simba_cgmapi_summary)GetDataFromCgminerAPI(mIP, jcmd, sbapS.GetType(), sbapS, ref mData);

                    // SUMMARY is indexed inside the try, so a missing or empty summary is only
                    // logged, and both hashrates keep the "0" defaults.
                    try
                    {
                        mData.rthashrate = hashtounit(sbapS.SUMMARY[0].GHS5s);
                        mData.avhashrate = hashtounit(sbapS.SUMMARY[0].GHSav);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(mIP + " : cgminer-api summary parse error = " + e.Message);
                        debugfile.exceptionwrite(mIP + ", F : " + e.Message);
                    }

                    //最终，获取info，获得温度等信息。
                    jcmd = "{ \"command\":\"info\"}";
                    Simba_cgmapi_stats cgmD = new Simba_cgmapi_stats();
                    cgmD = (Simba_cgmapi_stats)GetDataFromCgminerAPI(mIP, jcmd, cgmD.GetType(), cgmD, ref mData);

                    // Each block below handles one more board and rebuilds the joined strings from
                    // index 0, so with four boards the last block's values are final. status and
                    // ErrorCode are instead appended to, giving one '|'-separated segment per
                    // board. fanduty comes from the first entry only.
                    if (cgmD.STATS != null)
                    {
                        if (cgmD.STATS.Length > 0)
                        {
                            mData.tempMax = cgmD.STATS[0].TempmaxC.ToString();
                            mData.tempMin = cgmD.STATS[0].TempminC.ToString();
                            mData.tempAvg = cgmD.STATS[0].TempavgC.ToString();
                            mData.fanduty = cgmD.STATS[0].Fanduty.ToString();
                            mData.freq = cgmD.STATS[0].PLLMHz.ToString();
                            mData.corevolt = cgmD.STATS[0].CoreVoltV.ToString("0.000");
                            mData.status = cgmD.STATS[0].CurrState == null ? "" : cgmD.STATS[0].CurrState;

                            string errorchip = "";
                            if (cgmD.STATS[0].IDErrorChip != null)
                            {
                                // Any text containing "None" clears the chip note; other text is
                                // wrapped in parentheses. If it holds both "idx" and "gid", only
                                // the text between them is kept. For example, "idx3gid" becomes
                                // "(idx3gid)", then "3", then "(3)".
                                errorchip = cgmD.STATS[0].IDErrorChip.Contains("None") ? "" : "(" + cgmD.STATS[0].IDErrorChip + ")";

                                if (errorchip.Contains("idx") && errorchip.Contains("gid"))
                                {
                                    errorchip = errorchip.Substring(errorchip.IndexOf("idx") + 3, errorchip.IndexOf("gid") - errorchip.IndexOf("idx") - 3);
                                    errorchip = "(" + errorchip + ")";
                                }

                            }

                            
                    
                            // Replaces any ErrorCode set earlier with the first board's error
                            // string plus its chip note.
                            mData.ErrorCode = (cgmD.STATS[0].ErrorCodeString == null ? "" : cgmD.STATS[0].ErrorCodeString) + errorchip;
                            mData.actmacro = cgmD.STATS[0].Numactivemacros.ToString();
                        }
                        // Second board: appends its state and error to the first board's values
                        // and rebuilds the other fields as "a|b".
                        if (cgmD.STATS.Length > 1)
                        {
                            mData.tempMax = cgmD.STATS[0].TempmaxC.ToString() + "|" + cgmD.STATS[1].TempmaxC.ToString();
                            mData.tempMin = cgmD.STATS[0].TempminC.ToString() + "|" + cgmD.STATS[1].TempminC.ToString();
                            mData.tempAvg = cgmD.STATS[0].TempavgC.ToString() + "|" + cgmD.STATS[1].TempavgC.ToString();
                            mData.freq = cgmD.STATS[0].PLLMHz.ToString() + "|" + cgmD.STATS[1].PLLMHz.ToString();
                            mData.corevolt = cgmD.STATS[0].CoreVoltV.ToString("0.000") + "|" + cgmD.STATS[1].CoreVoltV.ToString("0.000");
                            mData.status = mData.status + "|" + (cgmD.STATS[1].CurrState == null ? "" : cgmD.STATS[1].CurrState);
                            string errorchip = "";
                            if (cgmD.STATS[1].IDErrorChip != null)
                            {
                                errorchip = cgmD.STATS[1].IDErrorChip.Contains("None") ? "" : "(" + cgmD.STATS[1].IDErrorChip + ")";

                                if (errorchip.Contains("idx") && errorchip.Contains("gid"))
                                {
                                    errorchip = errorchip.Substring(errorchip.IndexOf("idx") + 3, errorchip.IndexOf("gid") - errorchip.IndexOf("idx") - 3);
                                    errorchip = "(" + errorchip + ")";
                                }

                            }

                            mData.ErrorCode = mData.ErrorCode + "|" + (cgmD.STATS[1].ErrorCodeString == null ? "" : cgmD.STATS[1].ErrorCodeString) + errorchip;
                            mData.actmacro = cgmD.STATS[0].Numactivemacros.ToString() + "|" + cgmD.STATS[1].Numactivemacros.ToString();
                        }
                        // Third board: same pattern, giving three '|'-separated values.
                        if (cgmD.STATS.Length > 2)
                        {
                            mData.tempMax = cgmD.STATS[0].TempmaxC.ToString() + "|" + cgmD.STATS[1].TempmaxC.ToString() + "|" + cgmD.STATS[2].TempmaxC.ToString();
                            mData.tempMin = cgmD.STATS[0].TempminC.ToString() + "|" + cgmD.STATS[1].TempminC.ToString() + "|" + cgmD.STATS[2].TempminC.ToString();
                            mData.tempAvg = cgmD.STATS[0].TempavgC.ToString() + "|" + cgmD.STATS[1].TempavgC.ToString() + "|" + cgmD.STATS[2].TempavgC.ToString();
                            mData.freq = cgmD.STATS[0].PLLMHz.ToString() + "|" + cgmD.STATS[1].PLLMHz.ToString() + "|" + cgmD.STATS[2].PLLMHz.ToString();
                            mData.corevolt = cgmD.STATS[0].CoreVoltV.ToString("0.000") + "|" + cgmD.STATS[1].CoreVoltV.ToString("0.000") + "|" + cgmD.STATS[2].CoreVoltV.ToString("0.000");
                            mData.status = mData.status + "|" + (cgmD.STATS[2].CurrState == null ? "" : cgmD.STATS[2].CurrState);

                            string errorchip = "";
                            if (cgmD.STATS[2].IDErrorChip != null)
                            {
                                errorchip = cgmD.STATS[2].IDErrorChip.Contains("None") ? "" : "(" + cgmD.STATS[2].IDErrorChip + ")";

                                if (errorchip.Contains("idx") && errorchip.Contains("gid"))
                                {
                                    errorchip = errorchip.Substring(errorchip.IndexOf("idx") + 3, errorchip.IndexOf("gid") - errorchip.IndexOf("idx") - 3);
                                    errorchip = "(" + errorchip + ")";
                                }

                            }

                            mData.ErrorCode = mData.ErrorCode + "|" + (cgmD.STATS[2].ErrorCodeString == null ? "" : cgmD.STATS[2].ErrorCodeString) + errorchip;
                            mData.actmacro = cgmD.STATS[0].Numactivemacros.ToString() + "|" + cgmD.STATS[1].Numactivemacros.ToString() + "|" + cgmD.STATS[2].Numactivemacros.ToString();
                        }

                        // Fourth board: same pattern again. Entries beyond the fourth are not
                        // read.
                        if (cgmD.STATS.Length > 3)
                        {
                            mData.tempMax = cgmD.STATS[0].TempmaxC.ToString() + "|" + cgmD.STATS[1].TempmaxC.ToString() + "|" + cgmD.STATS[2].TempmaxC.ToString() + "|" + cgmD.STATS[3].TempmaxC.ToString();
                            mData.tempMin = cgmD.STATS[0].TempminC.ToString() + "|" + cgmD.STATS[1].TempminC.ToString() + "|" + cgmD.STATS[2].TempminC.ToString() + "|" + cgmD.STATS[3].TempminC.ToString();
                            mData.tempAvg = cgmD.STATS[0].TempavgC.ToString() + "|" + cgmD.STATS[1].TempavgC.ToString() + "|" + cgmD.STATS[2].TempavgC.ToString() + "|" + cgmD.STATS[3].TempavgC.ToString();

                            mData.freq = cgmD.STATS[0].PLLMHz.ToString() + "|" + cgmD.STATS[1].PLLMHz.ToString() + "|" + cgmD.STATS[2].PLLMHz.ToString() + "|" + cgmD.STATS[3].PLLMHz.ToString();
                            mData.corevolt = cgmD.STATS[0].CoreVoltV.ToString("0.000") + "|" + cgmD.STATS[1].CoreVoltV.ToString("0.000") + "|" + cgmD.STATS[2].CoreVoltV.ToString("0.000") + "|" + cgmD.STATS[3].CoreVoltV.ToString("0.000");
                            mData.status = mData.status + "|" + (cgmD.STATS[3].CurrState == null ? "" : cgmD.STATS[3].CurrState);

                            string errorchip = "";
                            if (cgmD.STATS[3].IDErrorChip != null)
                            {
                                errorchip = cgmD.STATS[3].IDErrorChip.Contains("None") ? "" : "(" + cgmD.STATS[3].IDErrorChip + ")";

                                if (errorchip.Contains("idx") && errorchip.Contains("gid"))
                                {
                                    errorchip = errorchip.Substring(errorchip.IndexOf("idx") + 3, errorchip.IndexOf("gid") - errorchip.IndexOf("idx") - 3);
                                    errorchip = "(" + errorchip + ")";
                                }

                            }

                            mData.ErrorCode = mData.ErrorCode + "|" + (cgmD.STATS[3].ErrorCodeString == null ? "" : cgmD.STATS[3].ErrorCodeString) + errorchip;

                            mData.actmacro = cgmD.STATS[0].Numactivemacros.ToString() + "|" + cgmD.STATS[1].Numactivemacros.ToString() + "|" + cgmD.STATS[2].Numactivemacros.ToString() + "|" + cgmD.STATS[3].Numactivemacros.ToString();
                        }

                        
                    }
                }


                // Devices that are still undetected skip the web configuration stage.
                if(!mData.detected)
                {
                    return;
                }


                string mstr = GET("http://" + mIP + "/cgi-bin/get_miner_conf.cgi", null);

                // An empty or missing reply skips both the work-mode override and the pool
                // fallback.
                if (mstr != null && mstr!="")
                {
                    chkdata = System.Text.Encoding.UTF8.GetBytes(mstr);
                    PoolInfo pinfo = new PoolInfo();
                    ser = new DataContractJsonSerializer(pinfo.GetType());

                    try
                    {
                        pinfo = ser.ReadObject(new MemoryStream(chkdata)) as PoolInfo;
                    }
                    catch(Exception e)
                    {
                        Console.WriteLine("Parse web miner conf error! " + e.Message);
                        debugfile.exceptionwrite(mIP + ", B : " + e.Message);
                        pinfo = null;
                    }

                    // Uses the same BCauto_tuning mapping as the check_miner.cgi stage. Because it
                    // runs later, its result replaces the earlier workmode whenever a code
                    // matches.
                    if (pinfo != null)
                    {

                        if (pinfo.BCauto_tuning != null && pinfo.BCauto_tuning.Equals("0"))
                        {
                            mData.workmode = "Manual";
                        }
                        if (pinfo.BCauto_tuning != null && pinfo.BCauto_tuning.Equals("2"))
                        {
                            mData.workmode = "FixFreq";
                        }
                        if (pinfo.BCauto_tuning != null && pinfo.BCauto_tuning.Equals("3"))
                        {
                            mData.workmode = shdata.WorkMode_B2S.FirstOrDefault(x => x.Value == int.Parse(pinfo.BCauto_tuning)).Key;
                        }

                        if (pinfo.BCauto_tuning != null && pinfo.BCauto_tuning.Equals("4"))
                        {
                            mData.workmode = shdata.WorkMode_B2S.FirstOrDefault(x => x.Value == int.Parse(pinfo.BCauto_tuning)).Key;
                        }

                        if (pinfo.BCauto_tuning != null && pinfo.BCauto_tuning.Equals("1"))
                        {
                            if (mData.type.ToUpper().Equals("B2S"))
                            {
                                mData.workmode = shdata.WorkMode_B2S.FirstOrDefault(x => x.Value == int.Parse(pinfo.BCauto_tuning)).Key;
                            }

                            if (mData.type.ToUpper().Equals("SIMBA") || mData.type.ToUpper().Equals("B2T"))
                            {
                                if (pinfo.BCmining != null)
                                {
                                    foreach (KeyValuePair<string, int> sipd in shdata.WorkMode_SIMBA)
                                    {
                                        if (pinfo.BCmining.Equals(sipd.Value.ToString()))
                                        {
                                            mData.workmode = sipd.Key;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //如果从cgminer api获取池信息失败，则从代理web获取。
                    if (pinfo != null && pinfo.pools != null )
                    {
                        // A pool slot is filled here only if it is still null, so values from the
                        // cgminer API take precedence.
                        if ( pinfo.pools.Length > 0 && mData.pool1 == null)
                        {
                            mData.pool1 = pinfo.pools[0].url;
                            mData.account1 = pinfo.pools[0].user;
                        }
                        if (pinfo.pools.Length > 1 && mData.pool2 == null)
                        {
                            mData.pool2 = pinfo.pools[1].url;
                            mData.account2 = pinfo.pools[1].user;
                        }
                        if (pinfo.pools.Length > 2 && mData.pool3 == null)
                        {
                            mData.pool3 = pinfo.pools[2].url;
                            mData.account3 = pinfo.pools[2].user;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Divides by 1000 while the value exceeds 1000 and picks a suffix from the number of
        /// divisions. 950 gives "950.00 G", 13500 gives "13.50 T", and 2,000,000 divides twice and
        /// gives "2.00" with no unit. Exactly 1000 stays "1000.00 G".
        /// </summary>
        private string hashtounit(float hashvalue)
        {
            int cnt = 0;


            while (hashvalue > 1000)
            {
                hashvalue = hashvalue / 1000;
                cnt++;
            }

            string unit;

            switch(cnt)
            {
                case 0:
                    unit = " G";
                    break;
                case 1:
                    unit = " T";
                    break;
                default:
                    unit = "";
                    break;
            }

            string rts = hashvalue.ToString("0.00") + unit;

            return rts;
        }


        /// <summary>
        /// The credential cache answers Digest challenges for this exact URI only.
        /// </summary>
        private static CredentialCache GetCredentialCache(string uri, string username, string password)
        {
            CredentialCache cche = new CredentialCache();
            cche.Add(new Uri(uri), "Digest", new NetworkCredential(username, password));
            return cche;
        }

        /// <summary>
        /// Builds an HTTP Basic header value from the ASCII bytes of "user:password".
        /// </summary>
        public static string GetAuthorization(string username, string password)
        {
            string credential = string.Format("{0}:{1}", username, password);
            return "Basic " + Convert.ToBase64String(new System.Text.ASCIIEncoding().GetBytes(credential));
        }

        public static string GET(string url)
        {
            return GET(url, null);
        }

        /// <summary>
        /// Uses the configured scan timeout, converted from seconds to milliseconds, and the
        /// configured web credentials.
        /// </summary>
        public static string GET(string url, Dictionary<string, string> param)
        {
            return GET(url, param,custconf.scantimeout*1000, custconf.webuser, custconf.webpwd);
        }

        public static string GET(string url, Dictionary<string, string> param, int timeout)
        {
            return GET(url, param, timeout, custconf.webuser, custconf.webpwd);
        }
        /// <summary>
        /// Returns the response body as UTF-8 text, or null when the request fails with a
        /// WebException.
        /// </summary>
        public static string GET(string url, Dictionary<string, string> param, int timeout, string username, string password)
        {
            string html = null;
            // The query string is appended without URL encoding, and the trailing '&' is removed.
            // For example, {a:1, b:2} gives "?a=1&b=2".
            if (param != null)
            {
                url += "?";
                foreach (KeyValuePair<string, string> pair in param)
                {
                    url = url + pair.Key + "=" + pair.Value + "&";
                }

                url = url.Substring(0, url.Length - 1);
            }

            // WebRequest.Create is outside the try, so a malformed URL throws to the caller
            // instead of returning null.
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.Method = "GET";
            request.UserAgent = "RalveMex";
            request.KeepAlive = false;
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            // Digest credentials are attached, and PreAuthenticate lets later requests to the same
            // URI send them without waiting for a challenge first.
            request.Credentials = GetCredentialCache(url, username, password);
            request.PreAuthenticate = true;

            try
            {
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                if (response != null)
                {
                    StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    html = sr.ReadToEnd();
                    sr.Close();
                    response.Close();
                }
            }
            catch (WebException exp)
            {
                // On an HTTP error status the error response is closed, and html stays null.
                HttpWebResponse response = (HttpWebResponse)exp.Response;
                Console.WriteLine("ex : " + exp.Message + ";" + exp.Response + ";" + exp.Status);
                if (response != null)
                    response.Close();
            }

            return html;
        }

        /// <summary>
        /// Uses a fixed 30-second timeout.
        /// </summary>
        public static string POST(string url, Dictionary<string, string> dic)
        {
            return POST(url, dic, 30000);
        }

        /// <summary>
        /// Sends the dictionary as a UTF-8 form body and returns the response text. It returns an
        /// empty string if the body cannot be written or no response object is available.
        /// </summary>
        public static string POST(string url, Dictionary<string, string> dic, int timeout)
        {
            StringBuilder builder = new StringBuilder();
            int i = 0;
            foreach (var item in dic)
            {
                if (i++ > 0) builder.Append("&");
                builder.AppendFormat("{0}={1}", HttpUtility.UrlEncode(item.Key, System.Text.Encoding.UTF8), HttpUtility.UrlEncode(item.Value, Encoding.UTF8));

            }

            string data = builder.ToString();


            string result = "";
            string username = custconf.webuser;
            string password = custconf.webpwd;


            Uri urlx = new Uri(url);
            HttpWebRequest request = WebRequest.Create(urlx) as HttpWebRequest;
            request.Method = "POST";
            request.UserAgent = "RalveMex";
            request.KeepAlive = false;
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            request.Credentials = GetCredentialCache(url, username, password);
            request.PreAuthenticate = true;
            // Sends an explicit Basic Authorization header as well as the Digest credentials set
            // above.
            request.Headers.Add("Authorization", GetAuthorization(username, password));
            // Disabling Expect: 100-continue makes the body go out with the headers, without
            // waiting for an interim reply.
            request.ServicePoint.Expect100Continue = false;
            request.ContentType = "application/x-www-form-urlencoded";

            // HttpUtility.UrlEncode emits lowercase hex escapes; this uppercases each distinct
            // one, so "%2f" becomes "%2F".
            var encodings = Regex.Matches(data, "%[a-f0-9]{2}", RegexOptions.Compiled)
                    .Cast<Match>().Select(m => m.Value).Distinct();

            data = encodings.Aggregate(data,
                               (current, enc) => current.Replace(enc, enc.ToUpper()));

            byte[] bodyBytes = Encoding.UTF8.GetBytes(data);
            request.ContentLength = bodyBytes.Length;

            try
            {
                Stream newStream = request.GetRequestStream();
                newStream.Write(bodyBytes, 0, bodyBytes.Length);
                newStream.Close();
            }
            catch (Exception exp)
            {
                Console.WriteLine("ex : " + exp.Message + ";");
                LogFile.excepstaticwrite(url + ", A : " + exp.Message);
                return result;
            }

            Console.WriteLine("POST " + url + " : " + data);

            HttpWebResponse response;

            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException exp)
            {
                // An HTTP error status still yields a response object, so its body is read and
                // returned like a success.
                response = (HttpWebResponse)exp.Response;
                Console.WriteLine("ex : " + exp.Message + ";" + exp.Response + ";" + exp.Status);
                LogFile.excepstaticwrite(url + ", B : " + exp.Message);
            }
            if (response == null)
            {
                return result;
            }
            Stream stream = response.GetResponseStream();
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                result = reader.ReadToEnd();
            }

            return result;
        }

        public static int IpToInt(IPAddress IP)
        {

            byte[] bytes = IP.GetAddressBytes();

            return BitConverter.ToInt32(bytes, 0);
        }

        public static Int64 IpToInt(string ip)
        {
            char[] separator = new char[] { '.' };
            string[] items = ip.Split(separator);
            return Int64.Parse(items[0]) << 24
                    | Int64.Parse(items[1]) << 16
                    | Int64.Parse(items[2]) << 8
                    | Int64.Parse(items[3]);
        }

        //convert integer to IPv4 address
        public static string IntToIp(Int64 ipInt)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append((ipInt >> 24) & 0xFF).Append(".");
            sb.Append((ipInt >> 16) & 0xFF).Append(".");
            sb.Append((ipInt >> 8) & 0xFF).Append(".");
            sb.Append(ipInt & 0xFF);
            return sb.ToString();
        }


        /// <summary>
        /// Builds the ARP snapshot on first use. It returns the MAC of the last entry whose IP text
        /// equals ipaddr exactly, or null if there is none.
        /// </summary>
        string GetMacAddr(string ipaddr)
        {
            string macr = null;

            if (mipList == null)
            {
                UpdateMacIPPair();
            }

            foreach (MacIpPair mip in mipList)
            {
                if (ipaddr == mip.IpAddress)
                {
                    macr = mip.MacAddress;
                }
            }

            return macr;
        }
        void UpdateMacIPPair()
        {
            // Replaces the list before parsing, so a failure part-way through leaves a partial
            // list in place.
            mipList = new List<MacIpPair>();

            Process arpProcess = new Process();
            // StartInfo包含了启动进程时的一些信息，如文件名、参数
            arpProcess.StartInfo.FileName = "arp";
            arpProcess.StartInfo.Arguments = "-a ";

            arpProcess.StartInfo.UseShellExecute = false;//是否使用操作系统shell启动进程
            arpProcess.StartInfo.RedirectStandardOutput = true;//是否重定向程序输出
            arpProcess.StartInfo.CreateNoWindow = true;//不创建新窗口
            arpProcess.Start();//启动进程
                                   // 读取重定向输出(注意:必须在调用了Start()方法后读取输出)
            string str = arpProcess.StandardOutput.ReadToEnd();
            arpProcess.WaitForExit();
            arpProcess.Close();
            // 正则表达式
            string matchPartrn = @"(?<ip>([0-9]{1,3}\.?){4})\s*(?<mac>([a-f0-9]{2}-?){6})";
            foreach (Match match in Regex.Matches(str, matchPartrn, RegexOptions.IgnoreCase))
            {
                mipList.Add(new MacIpPair { MacAddress = match.Groups["mac"].Value, IpAddress = match.Groups["ip"].Value });
            }
        }

        /// <summary>
        /// One scanning thread with a reusable target. The dispatcher and the thread coordinate
        /// only through the detIP, idle and stop fields.
        /// </summary>
        private class detector
        {
            public string detIP;
            /// <summary>
            /// The worker sets idle to true after reporting; the dispatcher sets it back to false
            /// after writing a new detIP.
            /// </summary>
            public bool idle;
            public bool stop;

            MinerDetector dad;
            Thread t;
            public string name;

            /// <summary>
            /// A new worker starts busy, with idle false, so its thread scans the given address as
            /// soon as it starts.
            /// </summary>
            public detector(MinerDetector d, string ip, int tcnt)
            {
                dad = d;
                detIP = ip;
                idle = false;
                stop = false;

                name = "td_Det_" + tcnt.ToString();
                t = new Thread(detect);
                t.Name = name;
                t.Start();
            }

            public void forcestop()
            {
                try
                {
                    // Aborts the thread wherever it is, including in the middle of a network call;
                    // any exception raised by the abort request is only printed.
                    t.Abort();
                }
                catch(Exception e)
                {
                    Console.WriteLine("Force stop detector " + t.Name + " Error : " + e.Message);
                }
            }
            void scan_getdata()
            {
                // Copying detIP first keeps a later reassignment from changing the address in the
                // middle of this scan.
                string ip = detIP;


                MinerProperty mdata;
                mdata = new MinerProperty();
                mdata.IP = ip;

                dad.GetDataFromMiner(ip, ref mdata);

                // The callback is read again at report time, so clearing it during a forced stop
                // suppresses reports from workers that are still running.
                if (dad.callback != null)
                {
                    dad.callback(mdata);
                }
            }
            /// <summary>
            /// Scans whenever idle is false and then marks itself idle; otherwise it sleeps 10 ms
            /// between checks. stop is tested only between scans, so the thread exits after
            /// finishing its current scan.
            /// </summary>
            void detect()
            {
                while(!stop)
                {
                    if(!idle)
                    {
                        scan_getdata();
                        idle = true;
                    }
                    else
                    {
                        Thread.Sleep(10);
                    }
                }
            }
        }
    }
}
