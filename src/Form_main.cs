/*
 * Implements the main window, which keeps the saved IP ranges, scans them for miners, shows the
 * results in a list view and runs control jobs on the selected miners. Checked ranges are mirrored
 * into an IPRange and saved back to custconf whenever a check box changes. Scans and control jobs
 * run on worker tasks while the window stays responsive, and their callbacks are marshalled back
 * to the UI thread before they touch controls or counters. The scanning, jobrunning and
 * fwdownloading flags stop a second operation of the same kind from starting, and
 * shdata.ipSelectedMiners carries the current selection to the detector and control calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GarleTra
{
    // 主界面：IP段、扫描矿机、矿机列表及矿机控制
    public partial class Form_main : Form
    {
        private CustConf custconf;
        private ShareData shdata;
        private LogFile debugfile;
        private MinerDetector mdetector;
        private MinerControl mctrl;
        private ComServer comserver;
        private IPRange iprange;

        /// <summary>
        /// Latest scan data per IP; each list-view row uses the same IP as its Name, so a row can
        /// be found by key and rewritten in place.
        /// </summary>
        private Dictionary<string, MinerProperty> minerlist = new Dictionary<string, MinerProperty>();
        /// <summary>
        /// Indexes into the miner_cells array, in display order; for example {0, 1, 5} shows IP,
        /// status and real-time hashrate.
        /// </summary>
        private List<int> columnshown = new List<int>();

        /// <summary>
        /// True from the start of scan_miners until its worker task returns; while set, the scan
        /// button stops the scan instead of starting one.
        /// </summary>
        private bool scanning = false;
        private bool fwdownloading = false;
        /// <summary>
        /// scancnt counts every callback and scanfoundcnt counts only detected miners; both are
        /// changed only on the UI thread through Invoke.
        /// </summary>
        private int scancnt;
        private int scanfoundcnt;
        private int scantotal;

        /// <summary>
        /// Held so only one change-IP window exists; it is recreated once it has been disposed.
        /// </summary>
        private Form_changeIP form_changeip;
        /// <summary>
        /// Guards miner_job so two control jobs never overlap; jobcnt and jobgoodcnt are updated
        /// from worker callbacks through Interlocked.
        /// </summary>
        private bool jobrunning = false;
        private string jobtext;
        private int jobcnt;
        private int jobgoodcnt;

        public Form_main(CustConf cf, ShareData sd, LogFile df, MinerDetector md, MinerControl mc, ComServer cs)
        {
            InitializeComponent();

            custconf = cf;
            shdata = sd;
            debugfile = df;
            mdetector = md;
            mctrl = mc;
            comserver = cs;
            // Holds the checked ranges that a full scan walks; it is filled from the saved list
            // below and kept in step by the ItemCheck handler.
            iprange = new IPRange(debugfile);

            //软件界面中文字按语言配置初始化
            shdata.change_language(this, custconf.language);
            // Set after change_language, so these two resource strings win over whatever the
            // language pass put on these buttons.
            button_poweroff.Text = res("res_msg_poweroff");
            button_setting.Text = res("res_s_setting");

            textBox_ipadd_1.Text = custconf.ipadd_1.ToString();
            textBox_ipadd_2.Text = custconf.ipadd_2.ToString();
            textBox_ipadd_3_head.Text = custconf.ipadd_3_head.ToString();
            textBox_ipadd_4_head.Text = custconf.ipadd_4_head.ToString();
            textBox_ipadd_3_tail.Text = custconf.ipadd_3_tail.ToString();
            textBox_ipadd_4_tail.Text = custconf.ipadd_4_tail.ToString();
            textBox_ipadd_remark.Text = custconf.ipadd_remark;

            // IP段列表，格式：enabled#[remark:]range;
            foreach (string item in custconf.iprange.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] part = item.Split('#');
                bool enabled = part.Length > 1 && part[0] == "true";
                checkedListBox_iprange.Items.Add(part[part.Length - 1], enabled);
                // Checked ranges are added here by hand because the ItemCheck handler is not
                // attached yet; attaching it earlier would also rewrite and flush the config for
                // every loaded item.
                if (enabled)
                    iprange.Add(range_of(part[part.Length - 1]));
            }
            checkedListBox_iprange.ItemCheck += new ItemCheckEventHandler(this.checkedListBox_iprange_ItemCheck);

            checkBox_pool1.Checked = custconf.PoolSel_1;
            textBox_pool1.Text = custconf.Pool_1;
            textBox_account1.Text = custconf.Account_1;
            textBox_suffix1.Text = custconf.suffix1;
            checkBox_suffixip1.Checked = custconf.suffix_ip_1;
            checkBox_pool2.Checked = custconf.PoolSel_2;
            textBox_pool2.Text = custconf.Pool_2;
            textBox_account2.Text = custconf.Account_2;
            textBox_suffix2.Text = custconf.suffix2;
            checkBox_suffixip2.Checked = custconf.suffix_ip_2;
            checkBox_pool3.Checked = custconf.PoolSel_3;
            textBox_pool3.Text = custconf.Pool_3;
            textBox_account3.Text = custconf.Account_3;
            textBox_suffix3.Text = custconf.suffix3;
            checkBox_suffixip3.Checked = custconf.suffix_ip_3;
            textBox_temptarget.Text = shdata.targetTemp.ToString();
            textBox_minfanspeed.Text = shdata.minFanSpeed.ToString();

            // Builds the columns last, once custconf and shdata are in place; the miner list is
            // still empty at this point.
            show_columns();
        }

        private string res(string name)
        {
            return shdata.res_language.GetString(name);
        }

        private static string range_of(string item)
        {
            return item.Substring(item.LastIndexOf(':') + 1);
        }

        //-----------------------------------------IP段
        private void button_setIP_Click(object sender, EventArgs e)
        {
            try
            {
                custconf.ipadd_1 = int.Parse(textBox_ipadd_1.Text);
                custconf.ipadd_2 = int.Parse(textBox_ipadd_2.Text);
                custconf.ipadd_3_head = int.Parse(textBox_ipadd_3_head.Text);
                custconf.ipadd_4_head = int.Parse(textBox_ipadd_4_head.Text);
                custconf.ipadd_3_tail = int.Parse(textBox_ipadd_3_tail.Text);
                custconf.ipadd_4_tail = int.Parse(textBox_ipadd_4_tail.Text);
            }
            catch (FormatException ex)
            {
                MessageBox.Show(res("res_msg_inputwrong") + ex.Message, res("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            custconf.ipadd_remark = textBox_ipadd_remark.Text.Trim();

            string item = custconf.ipadd_1 + "." + custconf.ipadd_2 + "." + custconf.ipadd_3_head + "." + custconf.ipadd_4_head + "~" + custconf.ipadd_3_tail + "." + custconf.ipadd_4_tail;
            if (custconf.ipadd_remark != "")
                item = custconf.ipadd_remark + ":" + item;

            // The duplicate check compares the full text, remark included.
            if (checkedListBox_iprange.Items.Contains(item))
            {
                MessageBox.Show(res("res_msg_iprangealreadythere"), res("res_s_warn"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            int index = checkedListBox_iprange.Items.Add(item);
            // Checking the new item raises checkedListBox_iprange_ItemCheck, which adds the range
            // to iprange and saves the whole list, so no separate save is needed here.
            checkedListBox_iprange.SetItemChecked(index, true);
        }

        // 勾选的IP段参与扫描，并保存到配置文件
        private void checkedListBox_iprange_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Only the range part is handed to iprange; the remark is display text only.
            string range = range_of(checkedListBox_iprange.Items[e.Index].ToString());
            if (e.NewValue == CheckState.Checked)
                iprange.Add(range);
            else
                iprange.Remove(range);

            string str = "";
            for (int i = 0; i < checkedListBox_iprange.Items.Count; i++)
            {
                // ItemCheck is raised before the state changes, so GetItemChecked still returns
                // the old value for e.Index and the new value has to be taken from e.NewValue.
                bool enabled = (i == e.Index) ? e.NewValue == CheckState.Checked : checkedListBox_iprange.GetItemChecked(i);
                str += (enabled ? "true" : "false") + "#" + checkedListBox_iprange.Items[i] + ";";
            }
            // The whole list is rebuilt in the "enabled#item;" format that the constructor parses,
            // then written to the config file at once.
            custconf.iprange = str;
            custconf.flush();
        }

        //-----------------------------------------扫描
        private async void button_scan_Click(object sender, EventArgs e)
        {
            // The scan button doubles as a stop button; after the stop request the pending
            // scan_miners call finishes and restores the buttons.
            if (scanning)
            {
                mdetector.MinerScanStop();
                return;
            }
            if (iprange.count == 0)
            {
                MessageBox.Show(res("res_msg_selectIPrange"), res("res_s_warn"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            await scan_miners(false);
        }

        private void button_autoscan_Click(object sender, EventArgs e)
        {
            if (timer_autoscan.Enabled)
            {
                timer_autoscan.Stop();
                button_autoscan.Text = res("string_button_autoscan");
                return;
            }
            if (iprange.count == 0)
            {
                MessageBox.Show(res("res_msg_selectIPrange"), res("res_s_warn"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // autoscantime is in seconds and Interval is in milliseconds; 60 becomes 60000.
            timer_autoscan.Interval = custconf.autoscantime * 1000;
            timer_autoscan.Start();
            button_autoscan.Text = res("res_s_stopscan");
            // Runs one scan at once so the first scan does not wait a full interval.
            timer_autoscan_Tick(sender, e);
        }

        private async void timer_autoscan_Tick(object sender, EventArgs e)
        {
            // A tick that falls during a running scan is skipped rather than queued.
            if (!scanning && iprange.count > 0)
                await scan_miners(false);
        }

        private async void button_scansp_Click(object sender, EventArgs e)
        {
            // A selected-miners scan needs at least one selected row; select_miners stores the
            // selection in shdata before the scan reads it.
            if (scanning || !select_miners())
                return;
            await scan_miners(true);
        }

        // 扫描全部勾选的IP段，或只刷新选中的矿机
        private async Task scan_miners(bool selected)
        {
            scanning = true;
            scancnt = 0;
            scanfoundcnt = 0;
            // The total shown in the progress text is either the number of selected IPs or the
            // number of addresses in all checked ranges.
            scantotal = selected ? shdata.ipSelectedMiners.Count : iprange.totalip;
            button_scan.Text = res("res_s_stopscan");
            // During a selected-miners scan the scan button is disabled, so stopping is only
            // offered for a full range scan.
            button_scan.Enabled = !selected;
            button_scansp.Enabled = false;
            label_scanresult.Text = res("res_s_scaning");

            // The worker gets its own list, so checking or unchecking ranges on the UI thread
            // during the scan does not change the list it walks.
            List<stIPRange> ranges = new List<stIPRange>(iprange.ranges);
            if (selected)
                await Task.Run(() => mdetector.SpMinerScan(new ScanMinerCallBack(ScanCallBack)));
            else
                await Task.Run(() => mdetector.MinerScan(ranges, new ScanMinerCallBack(ScanCallBack)));

            // Runs on the UI thread once the worker returns, whether the scan ended or was
            // stopped.
            scanning = false;
            button_scan.Text = res("string_button_scan");
            button_scan.Enabled = true;
            button_scansp.Enabled = true;
            label_scanresult.Text = res("res_msg_scan_4") + scan_text();
        }

        private string scan_text()
        {
            return res("res_msg_scan_1") + scancnt + "/" + scantotal + res("res_msg_scan_2") + scanfoundcnt + res("res_msg_scan_3");
        }

        // 扫描线程回调，转到界面线程显示
        private void ScanCallBack(MinerProperty mdata)
        {
            // Invoke blocks the scan thread until ShowMiner has run, so the counters and minerlist
            // are only touched on the UI thread.
            if (!this.IsDisposed)
                this.Invoke(new ScanMinerCallBack(ShowMiner), new object[] { mdata });
        }

        private void ShowMiner(MinerProperty mdata)
        {
            // Every reply counts toward progress, found or not.
            scancnt++;
            if (mdata.detected)
                scanfoundcnt++;
            // An undetected IP is added only if it is already listed, so its row is refreshed with
            // the new state; IPs that never answered stay out of the list.
            if (mdata.detected || minerlist.ContainsKey(mdata.IP))
            {
                minerlist[mdata.IP] = mdata;
                update_row(mdata.IP);
            }
            if (scanning)
                label_scanresult.Text = res("res_s_scaning") + " " + scan_text();
        }

        //-----------------------------------------矿机列表
        // 与ShareData.MinerlistColumnName的顺序一致
        private static string[] miner_cells(MinerProperty m)
        {
            // The array index is the column key used by columnshown and show_columns, so adding a
            // field here means adding it at the same position in the column table.
            return new string[] { m.IP, m.status, m.type, m.workmode, m.ErrorCode, m.rthashrate, m.avhashrate, m.physicalhashrate,
                m.tempboard, m.tempMax, m.tempMin, m.tempAvg, m.fanspeed, m.fanduty, m.duration, m.corevolt, m.actmacro,
                m.pool1, m.pool2, m.pool3, m.account1, m.account2, m.account3, m.freq, m.network, m.swversion, m.fwversion, m.hwversion, m.mac };
        }

        private void update_row(string ip)
        {
            string[] cells = miner_cells(minerlist[ip]);
            // Items[ip] looks the row up by Name and returns null when there is none, so new IPs
            // get a row and known IPs are rewritten.
            ListViewItem lvi = listView_miner.Items[ip];
            if (lvi == null)
            {
                lvi = new ListViewItem();
                lvi.Name = ip;
                listView_miner.Items.Add(lvi);
            }
            // Clearing and refilling the sub-items lets a row follow a changed column set; the
            // item text is the first shown column.
            lvi.SubItems.Clear();
            lvi.Text = cells[columnshown[0]];
            for (int i = 1; i < columnshown.Count; i++)
                lvi.SubItems.Add(cells[columnshown[i]]);
        }

        // 按设置显示列表的列
        private void show_columns()
        {
            // column_checked holds one bool per column key separated by ';'; "true;false;true"
            // shows keys 0 and 2.
            string[] cs = custconf.column_checked.Split(';');
            columnshown.Clear();
            listView_miner.Columns.Clear();
            foreach (KeyValuePair<int, string> col in shdata.MinerlistColumn)
            {
                // Key 0 is always shown, and the noInit value means no saved choice, so every
                // column is shown.
                bool show = custconf.column_checked == custconf.noInit || col.Key == 0;
                // Keys past the end of the saved list stay hidden, and TryParse sets show to false
                // when a value does not parse.
                if (!show && col.Key < cs.Length)
                    bool.TryParse(cs[col.Key], out show);
                if (show)
                {
                    columnshown.Add(col.Key);
                    listView_miner.Columns.Add(col.Value, 100);
                }
            }
            // Existing rows are rebuilt so their cells match the new columnshown.
            foreach (string ip in minerlist.Keys)
                update_row(ip);
        }

        // 列表中选中的矿机
        private bool select_miners()
        {
            // The selection is saved in shared data because the control and selected-scan calls
            // receive no IP list of their own.
            shdata.ipSelectedMiners = listView_miner.SelectedItems.Cast<ListViewItem>().Select(x => x.Name).ToList();
            if (shdata.ipSelectedMiners.Count == 0)
            {
                MessageBox.Show(res("res_msg_selectminer"), res("res_s_warn"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        //-----------------------------------------工作模式
        private void comboBox_minertype_SelectedIndexChanged(object sender, EventArgs e)
        {
            comboBox_workmode.Items.Clear();
            // "B2S" gets its own mode table; any other type uses the SIMBA table.
            Dictionary<string, int> modes = comboBox_minertype.SelectedItem.ToString() == "B2S" ? shdata.WorkMode_B2S : shdata.WorkMode_SIMBA;
            comboBox_workmode.Items.AddRange(modes.Keys.ToArray());
        }

        //-----------------------------------------矿机控制
        // 询问后在后台控制选中的矿机，界面显示进度及成功、失败的台数
        private async Task<bool> miner_job(string ask, string doing, string done, Action<MinerControlCallBack> job)
        {
            // Returns false when a job is running, nothing is selected or the user says no, and
            // true once the job has finished; callers use this to decide on follow-up messages.
            if (jobrunning || !select_miners())
                return false;
            // ask is already translated text, while doing and done are resource names resolved
            // below; a null ask skips the confirmation when a dialog has already asked.
            if (ask != null && DialogResult.Yes != MessageBox.Show(ask + "\n" + res("res_msg_askconfig_1") + shdata.ipSelectedMiners.Count + res("res_msg_askconfig_2"),
                res("res_s_warn"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return false;

            jobrunning = true;
            jobcnt = 0;
            jobgoodcnt = 0;
            jobtext = res(doing);
            show_job();
            // The job gets MinerJobCallBack for per-miner results and runs on a worker task while
            // the window stays usable.
            await Task.Run(() => job(new MinerControlCallBack(MinerJobCallBack)));
            jobtext = res(done);
            show_job();
            jobrunning = false;
            return true;
        }

        private void MinerJobCallBack(string ip, bool done)
        {
            // Interlocked keeps the counts right if results come from several threads at once, and
            // BeginInvoke lets the worker go on without waiting for the label.
            Interlocked.Increment(ref jobcnt);
            if (done)
                Interlocked.Increment(ref jobgoodcnt);
            this.BeginInvoke(new Action(show_job));
        }

        private void show_job()
        {
            // Failures are derived as jobcnt minus jobgoodcnt; with 5 selected, 3 good and 4
            // reported, the label shows 5, 3 and 1.
            label_scanresult.Text = jobtext + res("res_msg_control_done_2") + shdata.ipSelectedMiners.Count + res("res_msg_control_done_3") + jobgoodcnt
                + res("res_msg_control_done_4") + (jobcnt - jobgoodcnt) + res("res_msg_control_done_5");
        }

        private async void button_minerconfig_Click(object sender, EventArgs e)
        {
            // A work mode change needs both a miner type and a mode; fan control needs one of the
            // two fan options.
            if (checkBox_workmode.Checked && (comboBox_minertype.SelectedItem == null || comboBox_workmode.SelectedItem == null))
            {
                MessageBox.Show(res("res_msg_selectmode"), res("res_s_warn"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (checkBox_fanctrl.Checked && !radioButton_fanauto.Checked && !radioButton_fanduty.Checked)
            {
                MessageBox.Show(res("res_msg_selectfanctrl"), res("res_s_warn"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {
                shdata.targetTemp = int.Parse(textBox_temptarget.Text);
                shdata.minFanSpeed = int.Parse(textBox_minfanspeed.Text);
            }
            catch (FormatException ex)
            {
                MessageBox.Show(res("res_msg_inputwrong") + ex.Message, res("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            custconf.PoolSel_1 = checkBox_pool1.Checked;
            custconf.Pool_1 = textBox_pool1.Text.Trim();
            custconf.Account_1 = textBox_account1.Text.Trim();
            custconf.suffix1 = textBox_suffix1.Text.Trim();
            custconf.suffix_ip_1 = checkBox_suffixip1.Checked;
            custconf.PoolSel_2 = checkBox_pool2.Checked;
            custconf.Pool_2 = textBox_pool2.Text.Trim();
            custconf.Account_2 = textBox_account2.Text.Trim();
            custconf.suffix2 = textBox_suffix2.Text.Trim();
            custconf.suffix_ip_2 = checkBox_suffixip2.Checked;
            custconf.PoolSel_3 = checkBox_pool3.Checked;
            custconf.Pool_3 = textBox_pool3.Text.Trim();
            custconf.Account_3 = textBox_account3.Text.Trim();
            custconf.suffix3 = textBox_suffix3.Text.Trim();
            custconf.suffix_ip_3 = checkBox_suffixip3.Checked;
            custconf.flush();

            // The keep flags are the inverse of the check boxes: an unchecked box tells the job to
            // leave that setting on the miner as it is.
            shdata.keepworkmode = !checkBox_workmode.Checked;
            if (checkBox_workmode.Checked)
            {
                shdata.ConfigMinerType = comboBox_minertype.SelectedItem.ToString();
                shdata.SetWorkMode = comboBox_workmode.SelectedItem.ToString();
            }
            shdata.keepfanctrlorg = !checkBox_fanctrl.Checked;
            // AutoFan follows the radio button even when fan control is off.
            shdata.AutoFan = radioButton_fanauto.Checked;

            // The pool settings are saved to the config file before the user is asked, so they
            // stay saved even if the job is declined.
            await miner_job(res("res_msg_config"), "res_msg_configing", "res_msg_config_done", cb => mctrl.config_miners(cb));
        }

        private async void button_reboot_Click(object sender, EventArgs e)
        {
            await miner_job(res("res_msg_reboot"), "res_msg_rebooting", "res_s_complate", cb => mctrl.reboot_miners(cb));
        }

        private async void button_poweroff_Click(object sender, EventArgs e)
        {
            await miner_job(res("res_msg_poweroff"), "res_msg_poweroffing", "res_s_complate", cb => mctrl.poweroff_miners(cb));
        }

        private async void button_stopminer_Click(object sender, EventArgs e)
        {
            await miner_job(res("res_msg_stopmine"), "res_msg_stopmining", "res_s_complate", cb => mctrl.stop_miners(cb));
        }

        private async void button_DHCP_Click(object sender, EventArgs e)
        {
            await miner_job(res("res_msg_dhcp"), "res_msg_configing", "res_s_complate", cb => mctrl.config_miners_dhcp(cb));
        }

        private async void button_chgpaswd_Click(object sender, EventArgs e)
        {
            // Checked before the password dialog opens, so it never shows when nothing can be
            // done; the dialog itself is the confirmation, hence the null ask.
            if (jobrunning || !select_miners())
                return;
            if (show_dialog(new Form_chgpassword(custconf, shdata, debugfile)) == DialogResult.OK)
                await miner_job(null, "res_msg_chgpding", "res_s_complate", cb => mctrl.changepassword_miners(cb));
        }

        private async void button_exlog_Click(object sender, EventArgs e)
        {
            if (jobrunning || !select_miners())
                return;
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() != DialogResult.OK)
                return;
            // The separator is appended so the job gets a folder path ready for file names to be
            // appended.
            string folder = fbd.SelectedPath + Path.DirectorySeparatorChar;
            // The saved-to message appears only when the job really ran.
            if (await miner_job(null, "res_msg_getloging", "res_s_complate", cb => mctrl.getlog_miners(cb, folder)))
                MessageBox.Show(res("res_msg_filesaveto") + folder, res("res_msg_getlog"), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private async void button_firmwareupdate_Click(object sender, EventArgs e)
        {
            if (jobrunning || !select_miners())
                return;
            // Per-miner progress goes to MinerJobCallBack and each miner's upload result goes to
            // FwUploadCallBack, which writes it into the list's status column.
            if (show_dialog(new Form_fwupdate(custconf, shdata)) == DialogResult.OK)
                await miner_job(res("res_msg_fwup") + "\n" + res("res_msg_fwuping_note"), "res_msg_fwuping", "res_msg_fwup_complate",
                    cb => mctrl.upgrade_miners(cb, new MinerControlCallBack(FwUploadCallBack)));
        }

        // 模态窗口关闭后释放：点右上角关闭时它只是隐藏
        private static DialogResult show_dialog(Form f)
        {
            // The dialog result is returned before the using block disposes the form.
            using (f)
                return f.ShowDialog();
        }

        // 每台矿机固件上传的结果显示在列表的状态中
        private void FwUploadCallBack(string ip, bool done)
        {
            this.BeginInvoke(new Action(() =>
            {
                // Results for IPs that are not in the list are dropped.
                if (!minerlist.ContainsKey(ip))
                    return;
                // The entry is read, changed and stored back, which keeps minerlist updated
                // whether MinerProperty is a class or a struct.
                MinerProperty m = minerlist[ip];
                m.status = res(done ? "res_s_complate" : "res_s_fail");
                minerlist[ip] = m;
                update_row(ip);
            }));
        }

        private void button_led_Click(object sender, EventArgs e)
        {
            // Form_led关闭时自行Dispose，非模态显示
            if (!jobrunning && select_miners())
                new Form_led(custconf, shdata, mctrl).Show(this);
        }

        //-----------------------------------------静态IP
        // 同一时间只开一个：它的监听占用IP Report端口
        private void button_IPAuto_Click(object sender, EventArgs e)
        {
            // After the window is closed it is disposed, so a new one is created; otherwise the
            // open one is brought to the front.
            if (form_changeip == null || form_changeip.IsDisposed)
            {
                form_changeip = new Form_changeIP(custconf, shdata, debugfile);
                form_changeip.Show(this);
            }
            form_changeip.Activate();
        }

        //-----------------------------------------下载固件
        private async void button_download_Click(object sender, EventArgs e)
        {
            // While a download runs, the button cancels it; the awaiting call below resets the
            // button when the download returns.
            if (fwdownloading)
            {
                comserver.fwDownLoadCancel();
                return;
            }
            // The download dialog comes first and the folder second; cancelling either one starts
            // nothing.
            if (show_dialog(new Form_fwdownload(custconf, shdata, debugfile, comserver)) != DialogResult.OK)
                return;
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (fbd.ShowDialog() != DialogResult.OK)
                return;
            string folder = fbd.SelectedPath + Path.DirectorySeparatorChar;
            fwdownloading = true;
            button_download.Text = res("string_button_cancel");
            // The firmware type and file name come from shdata.
            await Task.Run(() => comserver.FwDownLoad(shdata.fwtype, shdata.filename, folder, new DownLoadCallBack(FwDownloadCallBack)));
            fwdownloading = false;
            button_download.Text = res("string_button_download");
        }

        // 下载进度，101为下载完成
        private void FwDownloadCallBack(bool ret, int per)
        {
            this.BeginInvoke(new Action(() =>
            {
                // A failure message wins over progress; per goes up to 100 as a percentage, and
                // 101 marks the finished download.
                if (!ret)
                    label_scanresult.Text = res("res_msg_fwdownloadfail");
                else if (per == 101)
                    label_scanresult.Text = res("res_msg_dwload_done") + " " + shdata.filename;
                else
                    label_scanresult.Text = res("res_msg_fwdownloading") + per + "%";
            }));
        }

        //-----------------------------------------新版本
        private void Form_main_Shown(object sender, EventArgs e)
        {
            // The running assembly's version is passed in for the comparison.
            comserver.checkAppNewVersion(new ComServerCallBack(NewVersionCallBack), System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
        }

        private void NewVersionCallBack(bool ret, string message)
        {
            this.BeginInvoke(new Action(() =>
            {
                // The prompt appears on every callback, whatever ret holds; Yes starts the
                // application download, whose result is shown by AppDownloadCallBack.
                if (DialogResult.Yes == MessageBox.Show(message, res("res_msg_findnewversion"), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    comserver.downloadApp(new ComServerCallBack(AppDownloadCallBack));
            }));
        }

        private void AppDownloadCallBack(bool ret, string message)
        {
            this.BeginInvoke(new Action(() =>
            {
                MessageBox.Show(message, res("res_msg_findnewversion"), MessageBoxButtons.OK, ret ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            }));
        }

        //-----------------------------------------导出列表
        private void button_export_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "CSV (*.csv)|*.csv";
            if (sfd.ShowDialog() == DialogResult.OK)
                export_list(sfd.FileName);
        }

        private void export_list(string filename)
        {
            try
            {
                // Only the shown columns are written, in the order the list view has them; the
                // file is overwritten and written as UTF-8.
                using (StreamWriter sw = new StreamWriter(filename, false, Encoding.UTF8))
                {
                    // The header row comes from the column titles, so each field lines up with the
                    // sub-items written for every row.
                    sw.WriteLine(string.Join(",", listView_miner.Columns.Cast<ColumnHeader>().Select(c => csv_field(c.Text))));
                    foreach (ListViewItem lvi in listView_miner.Items)
                        sw.WriteLine(string.Join(",", lvi.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => csv_field(c.Text))));
                }
                MessageBox.Show(res("res_msg_filesaveto") + filename, res("string_button_export"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(res("res_msg_exporterror") + ex.Message, res("res_msg_exportfail"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static string csv_field(string text)
        {
            text = text ?? "";
            // Fields with a comma, quote or newline are quoted with inner quotes doubled: a,b
            // becomes "a,b" and say "hi" becomes "say ""hi""".
            return text.IndexOfAny(new char[] { ',', '"', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        //-----------------------------------------设置
        private void button_setting_Click(object sender, EventArgs e)
        {
            if (show_dialog(new Form_setting(custconf, shdata, debugfile)) == DialogResult.OK)
            {
                // 语言在下次启动时生效
                custconf.language = shdata.language;
                custconf.flush();
                // Changing Interval on a running timer takes effect for the next tick.
                timer_autoscan.Interval = custconf.autoscantime * 1000;
                // Rebuilds the columns from the column_checked setting.
                show_columns();
            }
        }

        private void Form_main_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer_autoscan.Stop();
            // The change-IP window is closed together with the main window.
            if (form_changeip != null && !form_changeip.IsDisposed)
                form_changeip.Close();
            // A running scan is asked to stop so its worker does not go on calling back into a
            // closing form.
            if (scanning)
                mdetector.MinerScanStop();
        }
    }
}
