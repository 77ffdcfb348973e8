/*
 * Assigns static network settings to devices on the local network as they announce themselves over
 * UDP. A background thread in IPReport_Monitor receives comma-separated reports on port 14235. It
 * echoes the second field back to the sender and passes the reported IPv4 address and that field
 * to the form. The form drops a repeat of the same IP within ten seconds, moves to the UI thread
 * and runs ProcessMiner. ProcessMiner validates the four boxes, probes addresses with ARP until
 * one looks free, posts the settings to the device's web pages, then pings the new address to
 * decide success. Worker callbacks and ProcessMiner share the form fields newipavailable and
 * changeIPdone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.Text;

namespace GarleTra
{
    public class Form_changeIP:Form
    {
        /// <summary>
        /// Settings handed by value to changeip on a worker task; each field becomes one form field
        /// of the POST body.
        /// </summary>
        struct ChangeIPInfo
        {
            public string setIP;
            public string Mask;
            public string gate;
            public string dns;
            public string hostname;
        }
        private CustConf custconf;
        private ShareData shdata;
        private IPReport_Monitor monitor;
        private LogFile debugfile;

        /// <summary>
        /// Written by ckipcallback inside isIPavailable on a worker task and read by ProcessMiner
        /// after each await; ProcessMiner resets it to false before searching for the following
        /// address.
        /// </summary>
        private bool newipavailable = false;
        /// <summary>
        /// Cleared at the start of changeip and set by pingIP, true only on a successful echo
        /// reply; ProcessMiner reads it after the ping task to mark the row done or failed.
        /// </summary>
        private bool changeIPdone = false;

        /// <summary>
        /// recip and rectime hold the address and Unix-seconds time of the last report that was
        /// handled; FindMinerCallBack compares new reports against them.
        /// </summary>
        private string recip = "";                                                  //避免IPReport 因为网络延迟导致的重复报文
        private long rectime = 0;


        /// <summary>
        /// Windows IP helper ARP request; a return of zero means a reply with a MAC arrived, which
        /// isIPavailable reads as the address being in use.
        /// </summary>
        [DllImport("Iphlpapi.dll", EntryPoint = "SendARP")]
        internal static extern int SendArp(int destIpAddress, int srcIpAddress, byte[] macAddress, ref int macAddressLength);

        #region Designer
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_nextip;
        private System.Windows.Forms.TextBox textBox_nextIP;
        private System.Windows.Forms.Label label_netmask;
        private System.Windows.Forms.TextBox textBox_mask;
        private System.Windows.Forms.Label label_netgate;
        private System.Windows.Forms.TextBox textBox_gate;
        private System.Windows.Forms.TextBox textBox_DNS;
        private System.Windows.Forms.Label label_dns;
        private System.Windows.Forms.CheckBox checkBox_autochange;
        private System.Windows.Forms.ListView listView_IPchanged;
        private System.Windows.Forms.Label label_staticip_indicate;
        private System.Windows.Forms.Label label_chgipstatus;

        /// <summary>
        /// Loads the saved change-IP settings into the boxes and builds the result list. The
        /// monitor is created last because its constructor starts the listening thread, so reports
        /// can arrive as soon as it runs.
        /// </summary>
        public Form_changeIP(CustConf ccf, ShareData ssd, LogFile ddf)
        {
            InitializeComponent();

            custconf = ccf;
            shdata = ssd;
            debugfile = ddf;

            shdata.change_language(this, custconf.language);

            textBox_nextIP.Text = custconf.chgip_next;
            textBox_mask.Text = custconf.chgip_mask;
            textBox_gate.Text = custconf.chgip_gate;
            textBox_DNS.Text = custconf.chgip_dns;
            checkBox_autochange.Checked = custconf.chgip_auto;

            listView_IPchanged.View = View.Details;
            foreach(string str in shdata.ChangeIPList)
            {
                listView_IPchanged.Columns.Add(str, -2, HorizontalAlignment.Center);
            }
            foreach(ColumnHeader colh in listView_IPchanged.Columns)
            {
                // Columns are first added auto-sized (-2), then each gets an equal integer share
                // of the list width, e.g. 989 pixels over 7 columns gives 141 each.
                colh.Width = listView_IPchanged.Width / listView_IPchanged.Columns.Count;
            }


            monitor = new IPReport_Monitor(FindMinerCallBack, debugfile);
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: the four address boxes sit in one row, the auto checkbox and status
        /// label below, and the list is anchored on all sides so it resizes with the form; also
        /// hooks Form_changeIP_Closed.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_changeIP));

            this.label_nextip = new System.Windows.Forms.Label();
            this.textBox_nextIP = new System.Windows.Forms.TextBox();
            this.label_netmask = new System.Windows.Forms.Label();
            this.textBox_mask = new System.Windows.Forms.TextBox();
            this.label_netgate = new System.Windows.Forms.Label();
            this.textBox_gate = new System.Windows.Forms.TextBox();
            this.textBox_DNS = new System.Windows.Forms.TextBox();
            this.label_dns = new System.Windows.Forms.Label();
            this.checkBox_autochange = new System.Windows.Forms.CheckBox();
            this.listView_IPchanged = new System.Windows.Forms.ListView();
            this.label_staticip_indicate = new System.Windows.Forms.Label();
            this.label_chgipstatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label_nextip
            // 
            this.label_nextip.AutoSize = true;
            this.label_nextip.Location = new System.Drawing.Point(12, 44);
            this.label_nextip.Name = "label_nextip";
            this.label_nextip.Size = new System.Drawing.Size(106, 15);
            this.label_nextip.TabIndex = 0;
            this.label_nextip.Text = "下一个填充IP:";
            // 
            // textBox_nextIP
            // 
            this.textBox_nextIP.Location = new System.Drawing.Point(126, 39);
            this.textBox_nextIP.Name = "textBox_nextIP";
            this.textBox_nextIP.Size = new System.Drawing.Size(171, 25);
            this.textBox_nextIP.TabIndex = 0;
            // 
            // label_netmask
            // 
            this.label_netmask.AutoSize = true;
            this.label_netmask.Location = new System.Drawing.Point(302, 44);
            this.label_netmask.Name = "label_netmask";
            this.label_netmask.Size = new System.Drawing.Size(75, 15);
            this.label_netmask.TabIndex = 2;
            this.label_netmask.Text = "子网掩码:";
            // 
            // textBox_mask
            // 
            this.textBox_mask.Location = new System.Drawing.Point(382, 39);
            this.textBox_mask.Name = "textBox_mask";
            this.textBox_mask.Size = new System.Drawing.Size(171, 25);
            this.textBox_mask.TabIndex = 1;
            // 
            // label_netgate
            // 
            this.label_netgate.AutoSize = true;
            this.label_netgate.Location = new System.Drawing.Point(558, 44);
            this.label_netgate.Name = "label_netgate";
            this.label_netgate.Size = new System.Drawing.Size(45, 15);
            this.label_netgate.TabIndex = 0;
            this.label_netgate.Text = "网关:";
            // 
            // textBox_gate
            // 
            this.textBox_gate.Location = new System.Drawing.Point(608, 39);
            this.textBox_gate.Name = "textBox_gate";
            this.textBox_gate.Size = new System.Drawing.Size(171, 25);
            this.textBox_gate.TabIndex = 2;
            // 
            // textBox_DNS
            // 
            this.textBox_DNS.Location = new System.Drawing.Point(828, 39);
            this.textBox_DNS.Name = "textBox_DNS";
            this.textBox_DNS.Size = new System.Drawing.Size(171, 25);
            this.textBox_DNS.TabIndex = 3;
            // 
            // label_dns
            // 
            this.label_dns.AutoSize = true;
            this.label_dns.Location = new System.Drawing.Point(784, 44);
            this.label_dns.Name = "label_dns";
            this.label_dns.Size = new System.Drawing.Size(39, 15);
            this.label_dns.TabIndex = 2;
            this.label_dns.Text = "DNS:";
            // 
            // checkBox_autochange
            // 
            this.checkBox_autochange.AutoSize = true;
            this.checkBox_autochange.Location = new System.Drawing.Point(18, 76);
            this.checkBox_autochange.Name = "checkBox_autochange";
            this.checkBox_autochange.Size = new System.Drawing.Size(89, 19);
            this.checkBox_autochange.TabIndex = 4;
            this.checkBox_autochange.Text = "自动配置";
            this.checkBox_autochange.UseVisualStyleBackColor = true;
            // 
            // listView_IPchanged
            // 
            this.listView_IPchanged.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_IPchanged.HideSelection = false;
            this.listView_IPchanged.Location = new System.Drawing.Point(12, 109);
            this.listView_IPchanged.Name = "listView_IPchanged";
            this.listView_IPchanged.Size = new System.Drawing.Size(989, 374);
            this.listView_IPchanged.TabIndex = 5;
            this.listView_IPchanged.UseCompatibleStateImageBehavior = false;
            // 
            // label_staticip_indicate
            // 
            this.label_staticip_indicate.AutoSize = true;
            this.label_staticip_indicate.Location = new System.Drawing.Point(12, 9);
            this.label_staticip_indicate.Name = "label_staticip_indicate";
            this.label_staticip_indicate.Size = new System.Drawing.Size(276, 15);
            this.label_staticip_indicate.TabIndex = 6;
            this.label_staticip_indicate.Text = "点击矿机 IP Report 按键，获取矿机IP";
            // 
            // label_chgipstatus
            // 
            this.label_chgipstatus.AutoSize = true;
            this.label_chgipstatus.ForeColor = System.Drawing.Color.ForestGreen;
            this.label_chgipstatus.Location = new System.Drawing.Point(123, 78);
            this.label_chgipstatus.Name = "label_chgipstatus";
            this.label_chgipstatus.Size = new System.Drawing.Size(269, 15);
            this.label_chgipstatus.TabIndex = 7;
            this.label_chgipstatus.Text = "请按住 IP Report 按键 3 秒钟后松开";
            // 
            // Form_changeIP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 495);
            this.Controls.Add(this.label_chgipstatus);
            this.Controls.Add(this.label_staticip_indicate);
            this.Controls.Add(this.listView_IPchanged);
            this.Controls.Add(this.checkBox_autochange);
            this.Controls.Add(this.label_dns);
            this.Controls.Add(this.label_netmask);
            this.Controls.Add(this.textBox_DNS);
            this.Controls.Add(this.textBox_gate);
            this.Controls.Add(this.textBox_mask);
            this.Controls.Add(this.label_netgate);
            this.Controls.Add(this.textBox_nextIP);
            this.Controls.Add(this.label_nextip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "Form_changeIP";
            this.Text = "Static IP";
            this.Closed += new System.EventHandler(this.Form_changeIP_Closed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        
        /// <summary>
        /// Handles one reported device on the UI thread: confirmation, validation, free-address
        /// search, configuration push and verification. Each blocking step runs through Task.Run so
        /// the form stays responsive between steps.
        /// </summary>
        private async Task ProcessMiner(string orgip, string mac)
        {
            bool chg_en = true;
            // With auto configuration off the user confirms each change; answering No ends here
            // without touching the status label.
            if (!checkBox_autochange.Checked)
            {
                if (DialogResult.Yes == MessageBox.Show(shdata.res_language.GetString("res_msg_chgIP_1") + orgip + shdata.res_language.GetString("res_msg_chgIP_2") + textBox_nextIP.Text, shdata.res_language.GetString("res_s_warn"), MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                    chg_en = true;
                else
                    chg_en = false;
            }
            if (chg_en == false)
                return;

            // 这里 先测试下一个IP可用，不可用则顺着测试 可用IP（）


            string newip = textBox_nextIP.Text;
            // ipa is only a scratch output; each box is just checked to parse as an IP address,
            // and the first failure shows its own message and stops.
            IPAddress ipa;
            if (false == IPAddress.TryParse(newip, out ipa))
            {
                MessageBox.Show(shdata.res_language.GetString("res_msg_inputwrongIP"), shdata.res_language.GetString("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if(newip.Equals(orgip))
            {
                MessageBox.Show(shdata.res_language.GetString("res_msg_sameIP"), shdata.res_language.GetString("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string mask = textBox_mask.Text;
            if (false == IPAddress.TryParse(mask, out ipa))
            {
                MessageBox.Show(shdata.res_language.GetString("res_msg_inputwrongmask"), shdata.res_language.GetString("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string gate = textBox_gate.Text;
            if (false == IPAddress.TryParse(gate, out ipa))
            {
                MessageBox.Show(shdata.res_language.GetString("res_msg_inputwronggate"), shdata.res_language.GetString("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string dns = textBox_DNS.Text;
            if (false == IPAddress.TryParse(dns, out ipa))
            {
                MessageBox.Show(shdata.res_language.GetString("res_msg_inputwrongDNS"), shdata.res_language.GetString("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            label_chgipstatus.Text = shdata.res_language.GetString("res_msg_preparing");
            string setIP = newip;

            // isIPavailable reports through ckipcallback, so newipavailable is set before this
            // await resumes.
            await Task.Run(() => { isIPavailable(newip, ckipcallback); });
            if(newipavailable == false)
            {
                long newip_int = MinerDetector.IpToInt(newip);
                string tryip = newip;
                while (newipavailable == false)
                {
                    newip_int++;
                    tryip = MinerDetector.IntToIp(newip_int);
                    await Task.Run(() => { isIPavailable(tryip, ckipcallback); });
                }
                if (!checkBox_autochange.Checked)
                {
                    if (DialogResult.Yes == MessageBox.Show(newip + shdata.res_language.GetString("res_msg_duplicateIP_1") + tryip + shdata.res_language.GetString("res_msg_duplicateIP_2"), shdata.res_language.GetString("res_msg_error"), MessageBoxButtons.YesNo, MessageBoxIcon.Information))
                        setIP = tryip;
                    else
                        chg_en = false;
                }
                else
                {
                    setIP = tryip;
                }
                // The box now shows setIP: the found address if it was accepted or auto mode is
                // on, otherwise the typed one.
                textBox_nextIP.Text = setIP;
            }

            if (chg_en == false)
            {
                label_chgipstatus.Text = shdata.res_language.GetString("string_button_cancel");
                return;
            }

            // Row cells: original IP, new IP, status at index 2 (updated below), then the reported
            // second field, mask, gateway and DNS.
            ListViewItem lvi = new ListViewItem();
            lvi.Text = orgip;
            lvi.SubItems.Add(setIP);
            lvi.SubItems.Add(shdata.res_language.GetString("res_msg_changing"));
            lvi.SubItems.Add(mac);
            lvi.SubItems.Add(textBox_mask.Text);
            lvi.SubItems.Add(textBox_gate.Text);
            lvi.SubItems.Add(textBox_DNS.Text);
            listView_IPchanged.Items.Add(lvi);


            ChangeIPInfo data;
            data.setIP = setIP;
            data.Mask = mask;
            data.gate = gate;
            data.dns = dns;
            // Every device is given this same hostname.
            data.hostname = "Comp";
            label_chgipstatus.Text = shdata.res_language.GetString("res_msg_changing");
            await Task.Run(() => { changeip(orgip, data); });              // 让动作等待 换ip 的操作
            label_chgipstatus.Text = shdata.res_language.GetString("res_msg_detectnewIP");
            // Waits up to 15 seconds for the device to answer at its new address; only a reply
            // sets changeIPdone.
            await Task.Run(() => { pingIP(setIP); });
            if (changeIPdone)
            {
                // On success the box advances to the next address above setIP that gets no ARP
                // reply, ready for the following device.
                string nextIP = setIP;
                long nexIP_int = MinerDetector.IpToInt(nextIP);
                newipavailable = false;
                while (newipavailable == false)
                {
                    nexIP_int++;
                    nextIP = MinerDetector.IntToIp(nexIP_int);
                    await Task.Run(() => { isIPavailable(nextIP, ckipcallback); });
                }
                lvi.SubItems[2].Text = shdata.res_language.GetString("res_s_complate");
                textBox_nextIP.Text = nextIP;
                label_chgipstatus.Text = shdata.res_language.GetString("res_s_complate");
                debugfile.writeline("Change " + orgip + " to " + setIP + " done!");
            }
            else
            {
                lvi.SubItems[2].Text = shdata.res_language.GetString("res_s_fail");
                label_chgipstatus.Text = shdata.res_language.GetString("res_msg_failtodetectnewIP");
                debugfile.writeline("Change " + orgip + " to " + setIP + " fault!");
            }            
        }

        /// <summary>
        /// One ping with a 15000 ms timeout; any status other than Success, including TimedOut,
        /// records the change as not done.
        /// </summary>
        private void pingIP(string newIP)
        {
            Ping ping = new Ping();
            int timeout = 15000;
            PingReply pr = ping.Send(newIP, timeout);
            ping.Dispose();
            if (pr.Status == IPStatus.Success)
            {
                changeIPdone = true;
            }
            else
            {
                changeIPdone = false;
            }
        }


        /// <summary>
        /// A GET of the network info page serves as a reachability check; a null result leaves
        /// changeIPdone false and skips the POST. The POST result is not read here, so ProcessMiner
        /// judges success only by the later ping.
        /// </summary>
        private void changeip(string strIP, ChangeIPInfo data)
        {
            changeIPdone = false;
            // 先get 静态IP的信息
            string status = MinerDetector.GET("http://" + strIP + "/cgi-bin/get_network_info.cgi", null);
            if (status == null)
            {
                changeIPdone = false;
                return;
            }

            Dictionary<string, string> dic_data = new Dictionary<string, string>();
            // Network type Static plus hostname, address, mask, gateway and DNS from data, posted
            // with 5000 passed as the timeout argument.
            dic_data.Add("_ant_conf_nettype", "Static");
            dic_data.Add("_ant_conf_hostname", data.hostname);
            dic_data.Add("_ant_conf_ipaddress", data.setIP);
            dic_data.Add("_ant_conf_netmask", data.Mask);
            dic_data.Add("_ant_conf_gateway", data.gate);
            dic_data.Add("_ant_conf_dnsservers", data.dns);
            status = MinerDetector.POST("http://" + strIP + "/cgi-bin/set_network_conf.cgi", dic_data, 5000);
        }
        /// <summary>
        /// Runs on the worker thread inside isIPavailable; the last call before the await resumes
        /// decides the value.
        /// </summary>
        private void ckipcallback(string ip, bool ok)
        {
            newipavailable = ok;
        }
        /// <summary>
        /// An address counts as free unless SendArp returns zero, so any ARP failure, including no
        /// reply, reports it as available. The answer goes through callback, not a return value.
        /// </summary>
        private void isIPavailable(string strip, ChIPckipCallBack callback)
        {
            bool available = true;
            byte[] macAddr = new byte[6];
            int macAddrLen = macAddr.Length;
            // Send the arp   
            IPAddress foundip;
            IPAddress.TryParse(strip, out foundip);
            int destIpInInt = MinerDetector.IpToInt(foundip);
            int result = SendArp(destIpInInt, 0, macAddr, ref macAddrLen);

            if (result == 0)              //已存在设备
            {
                available = false;
            }

            if (callback != null)
                callback(strip, available);
        }


        private delegate Task deleFindMiner(string ip, string mac);
        /// <summary>
        /// Called on the monitor thread. Invoke runs ProcessMiner on the UI thread and returns its
        /// Task, and Wait blocks the monitor thread until the whole change ends, so no UDP report
        /// is received meanwhile.
        /// </summary>
        private void findminerhandler(string ip, string mac)
        {
            if (this.InvokeRequired)
            {
                deleFindMiner dele = new deleFindMiner(ProcessMiner);
                // 一台矿机换完IP后再处理下一个IP Report，各自的检测结果不会互相覆盖
                ((Task)this.Invoke(dele, new object[] { ip, mac })).Wait();
            }
            else
            {
                // On the UI thread the Task is not awaited, so this call returns at ProcessMiner's
                // first await.
                ProcessMiner(ip, mac);
            }

        }
        private void FindMinerCallBack(string ip, string mac)                           //收到 IP report 时 的回调
        {
            bool newdev = false;
            long newtime = DateTimeOffset.Now.ToUnixTimeSeconds();
            if (!ip.Equals(recip))
            {
                newdev = true;
            }
            else
            {
                if (newtime - rectime > 10)
                {
                    newdev = true;
                }
            }
            if (newdev == true)
            {
                Console.WriteLine("Change IP Find Miner IP = " + ip + "MAC = " + mac);
                findminerhandler(ip, mac);
                recip = ip;
                rectime = DateTimeOffset.Now.ToUnixTimeSeconds();
            }
        }
        /// <summary>
        /// Stops the listener, then saves the four boxes only if every one parses; a
        /// FormatException at any box skips all four assignments, while the auto flag is saved and
        /// flushed regardless. ToString stores each address in normalized form.
        /// </summary>
        private void Form_changeIP_Closed(object sender, EventArgs e)
        {
            monitor.stop();
            try
            {
                IPAddress ipadd = IPAddress.Parse(textBox_nextIP.Text);
                IPAddress ipmask = IPAddress.Parse(textBox_mask.Text);
                IPAddress ipgate = IPAddress.Parse(textBox_gate.Text);
                IPAddress ipdns = IPAddress.Parse(textBox_DNS.Text);

                custconf.chgip_next = ipadd.ToString();
                custconf.chgip_mask = ipmask.ToString();
                custconf.chgip_gate = ipgate.ToString();
                custconf.chgip_dns = ipdns.ToString();
            }
            catch (FormatException)
            {        
                Console.WriteLine("Set IP Error Input!");
            }
            custconf.chgip_auto = checkBox_autochange.Checked;
            custconf.flush();
        
        }
    }



    /// <summary>
    /// Owns one background thread that listens for UDP reports until stop is called; the
    /// constructor starts it at once.
    /// </summary>
    class IPReport_Monitor
    {
        private Thread t = null;
        


        /// <summary>
        /// Holds the socket created on the listener thread so stop, called from another thread, can
        /// close it.
        /// </summary>
        struct UdpState
        {
            public UdpClient udp;
            public IPEndPoint ept;
        };
        private bool stoping = false;
        private UdpState ste;

        private ChIPFindMinerCallBack callback = null;
        private LogFile debugfile;
        public IPReport_Monitor(ChIPFindMinerCallBack cb, LogFile df)
        {
            callback = cb;
            debugfile = df;
            ste = new UdpState();
            t = new Thread(mainloop);
            t.Name = "td_IPReprot_Monitor";
            t.Start();
        }
        private void mainloop()
        {
            // Binds all local interfaces on this port; if the port is already in use the UdpClient
            // constructor throws on this thread.
            int port = 14235;                   //服务器端口。
            IPEndPoint ept = new IPEndPoint(IPAddress.Any, port);
            UdpClient  udp = new UdpClient(ept);
            ste.udp = udp;
            ste.ept = ept;
            udp.EnableBroadcast = true;
            debugfile.writeline("Begin to Listen the IPReprot for changing IP");

            while (stoping == false)
            {
                try
                {
                    // Receive blocks and overwrites ept with the sender's endpoint, where the
                    // reply is sent. Closing the socket in stop makes Receive throw, the catch
                    // logs it, and the loop then sees stoping and exits.
                    byte[] recv = udp.Receive(ref ept);
                    string str = Encoding.ASCII.GetString(recv);
                    Console.WriteLine("Received IPReport Data : " + str);
                    if(str.Contains(","))
                    {
                        // The IP comes from the payload's first field, trimmed and required to be
                        // IPv4, not from the packet source. For "a.b.c.d,XX" the text XX is sent
                        // back to the sender and callback gets (a.b.c.d, "XX"); fields after the
                        // second are ignored.
                        string[] parts = str.Split(',');
                        IPAddress reportip;
                        if(parts[0] != null && callback != null
                            && IPAddress.TryParse(parts[0].Trim(), out reportip)
                            && reportip.AddressFamily == AddressFamily.InterNetwork)
                        {
                            byte[] stbyte = Encoding.UTF8.GetBytes(parts[1]);
                            udp.SendAsync(stbyte, stbyte.Length, ept);
                            callback(reportip.ToString(), parts[1]);
                        }

                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Monitor IP Report Error : " + ex.Message);
                }
            }
            Console.WriteLine("Monitor IP Report stoped!");
            debugfile.writeline("Listen IP Report stoped!");
        }

        /// <summary>
        /// The flag is set before closing so the loop exits after the Receive that the close
        /// interrupts. If called before mainloop has created the socket, only the flag is set.
        /// </summary>
        public void stop()
        {
            stoping = true;
            if (ste.udp != null)
                ste.udp.Close();
        }
    }
}
