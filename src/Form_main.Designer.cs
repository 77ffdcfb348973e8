namespace GarleTra
{
    partial class Form_main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label_iphead;
        private System.Windows.Forms.Label label_iptail;
        private System.Windows.Forms.Label label_IP_range;
        private System.Windows.Forms.TextBox textBox_ipadd_1;
        private System.Windows.Forms.TextBox textBox_ipadd_2;
        private System.Windows.Forms.TextBox textBox_ipadd_3_head;
        private System.Windows.Forms.TextBox textBox_ipadd_4_head;
        private System.Windows.Forms.Label label_iprangeto;
        private System.Windows.Forms.TextBox textBox_ipadd_3_tail;
        private System.Windows.Forms.TextBox textBox_ipadd_4_tail;
        private System.Windows.Forms.Label label_iprangeremark;
        private System.Windows.Forms.TextBox textBox_ipadd_remark;
        private System.Windows.Forms.Button button_setIP;
        private System.Windows.Forms.Label label_iprange;
        private System.Windows.Forms.CheckedListBox checkedListBox_iprange;
        private System.Windows.Forms.CheckBox checkBox_pool1;
        private System.Windows.Forms.TextBox textBox_pool1;
        private System.Windows.Forms.Label label_account1;
        private System.Windows.Forms.TextBox textBox_account1;
        private System.Windows.Forms.Label label_suffix1;
        private System.Windows.Forms.TextBox textBox_suffix1;
        private System.Windows.Forms.CheckBox checkBox_suffixip1;
        private System.Windows.Forms.CheckBox checkBox_pool2;
        private System.Windows.Forms.TextBox textBox_pool2;
        private System.Windows.Forms.Label label_account2;
        private System.Windows.Forms.TextBox textBox_account2;
        private System.Windows.Forms.Label label_suffix2;
        private System.Windows.Forms.TextBox textBox_suffix2;
        private System.Windows.Forms.CheckBox checkBox_suffixip2;
        private System.Windows.Forms.CheckBox checkBox_pool3;
        private System.Windows.Forms.TextBox textBox_pool3;
        private System.Windows.Forms.Label label_account3;
        private System.Windows.Forms.TextBox textBox_account3;
        private System.Windows.Forms.Label label_suffix3;
        private System.Windows.Forms.TextBox textBox_suffix3;
        private System.Windows.Forms.CheckBox checkBox_suffixip3;
        private System.Windows.Forms.CheckBox checkBox_workmode;
        private System.Windows.Forms.Label label_minertype;
        private System.Windows.Forms.ComboBox comboBox_minertype;
        private System.Windows.Forms.Label label_workmode;
        private System.Windows.Forms.ComboBox comboBox_workmode;
        private System.Windows.Forms.CheckBox checkBox_fanctrl;
        private System.Windows.Forms.RadioButton radioButton_fanauto;
        private System.Windows.Forms.RadioButton radioButton_fanduty;
        private System.Windows.Forms.Label label_temptarget;
        private System.Windows.Forms.TextBox textBox_temptarget;
        private System.Windows.Forms.Label label_minfanspeed;
        private System.Windows.Forms.TextBox textBox_minfanspeed;
        private System.Windows.Forms.Button button_scan;
        private System.Windows.Forms.Button button_autoscan;
        private System.Windows.Forms.Button button_scansp;
        private System.Windows.Forms.Label label_scanresult;
        private System.Windows.Forms.Button button_minerconfig;
        private System.Windows.Forms.Button button_reboot;
        private System.Windows.Forms.Button button_poweroff;
        private System.Windows.Forms.Button button_stopminer;
        private System.Windows.Forms.Button button_chgpaswd;
        private System.Windows.Forms.Button button_DHCP;
        private System.Windows.Forms.Button button_exlog;
        private System.Windows.Forms.Button button_firmwareupdate;
        private System.Windows.Forms.Button button_led;
        private System.Windows.Forms.Button button_IPAuto;
        private System.Windows.Forms.Button button_download;
        private System.Windows.Forms.Button button_export;
        private System.Windows.Forms.Button button_setting;
        private System.Windows.Forms.ListView listView_miner;
        private System.Windows.Forms.Timer timer_autoscan;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_main));
            this.label_iphead = new System.Windows.Forms.Label();
            this.label_iptail = new System.Windows.Forms.Label();
            this.label_IP_range = new System.Windows.Forms.Label();
            this.textBox_ipadd_1 = new System.Windows.Forms.TextBox();
            this.textBox_ipadd_2 = new System.Windows.Forms.TextBox();
            this.textBox_ipadd_3_head = new System.Windows.Forms.TextBox();
            this.textBox_ipadd_4_head = new System.Windows.Forms.TextBox();
            this.label_iprangeto = new System.Windows.Forms.Label();
            this.textBox_ipadd_3_tail = new System.Windows.Forms.TextBox();
            this.textBox_ipadd_4_tail = new System.Windows.Forms.TextBox();
            this.label_iprangeremark = new System.Windows.Forms.Label();
            this.textBox_ipadd_remark = new System.Windows.Forms.TextBox();
            this.button_setIP = new System.Windows.Forms.Button();
            this.label_iprange = new System.Windows.Forms.Label();
            this.checkedListBox_iprange = new System.Windows.Forms.CheckedListBox();
            this.checkBox_pool1 = new System.Windows.Forms.CheckBox();
            this.textBox_pool1 = new System.Windows.Forms.TextBox();
            this.label_account1 = new System.Windows.Forms.Label();
            this.textBox_account1 = new System.Windows.Forms.TextBox();
            this.label_suffix1 = new System.Windows.Forms.Label();
            this.textBox_suffix1 = new System.Windows.Forms.TextBox();
            this.checkBox_suffixip1 = new System.Windows.Forms.CheckBox();
            this.checkBox_pool2 = new System.Windows.Forms.CheckBox();
            this.textBox_pool2 = new System.Windows.Forms.TextBox();
            this.label_account2 = new System.Windows.Forms.Label();
            this.textBox_account2 = new System.Windows.Forms.TextBox();
            this.label_suffix2 = new System.Windows.Forms.Label();
            this.textBox_suffix2 = new System.Windows.Forms.TextBox();
            this.checkBox_suffixip2 = new System.Windows.Forms.CheckBox();
            this.checkBox_pool3 = new System.Windows.Forms.CheckBox();
            this.textBox_pool3 = new System.Windows.Forms.TextBox();
            this.label_account3 = new System.Windows.Forms.Label();
            this.textBox_account3 = new System.Windows.Forms.TextBox();
            this.label_suffix3 = new System.Windows.Forms.Label();
            this.textBox_suffix3 = new System.Windows.Forms.TextBox();
            this.checkBox_suffixip3 = new System.Windows.Forms.CheckBox();
            this.checkBox_workmode = new System.Windows.Forms.CheckBox();
            this.label_minertype = new System.Windows.Forms.Label();
            this.comboBox_minertype = new System.Windows.Forms.ComboBox();
            this.label_workmode = new System.Windows.Forms.Label();
            this.comboBox_workmode = new System.Windows.Forms.ComboBox();
            this.checkBox_fanctrl = new System.Windows.Forms.CheckBox();
            this.radioButton_fanauto = new System.Windows.Forms.RadioButton();
            this.radioButton_fanduty = new System.Windows.Forms.RadioButton();
            this.label_temptarget = new System.Windows.Forms.Label();
            this.textBox_temptarget = new System.Windows.Forms.TextBox();
            this.label_minfanspeed = new System.Windows.Forms.Label();
            this.textBox_minfanspeed = new System.Windows.Forms.TextBox();
            this.button_scan = new System.Windows.Forms.Button();
            this.button_autoscan = new System.Windows.Forms.Button();
            this.button_scansp = new System.Windows.Forms.Button();
            this.label_scanresult = new System.Windows.Forms.Label();
            this.button_minerconfig = new System.Windows.Forms.Button();
            this.button_reboot = new System.Windows.Forms.Button();
            this.button_poweroff = new System.Windows.Forms.Button();
            this.button_stopminer = new System.Windows.Forms.Button();
            this.button_chgpaswd = new System.Windows.Forms.Button();
            this.button_DHCP = new System.Windows.Forms.Button();
            this.button_exlog = new System.Windows.Forms.Button();
            this.button_firmwareupdate = new System.Windows.Forms.Button();
            this.button_led = new System.Windows.Forms.Button();
            this.button_IPAuto = new System.Windows.Forms.Button();
            this.button_download = new System.Windows.Forms.Button();
            this.button_export = new System.Windows.Forms.Button();
            this.button_setting = new System.Windows.Forms.Button();
            this.listView_miner = new System.Windows.Forms.ListView();
            this.timer_autoscan = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label_iphead
            // 
            this.label_iphead.AutoSize = true;
            this.label_iphead.Location = new System.Drawing.Point(90, 8);
            this.label_iphead.Name = "label_iphead";
            this.label_iphead.TabIndex = 0;
            // 
            // label_iptail
            // 
            this.label_iptail.AutoSize = true;
            this.label_iptail.Location = new System.Drawing.Point(300, 8);
            this.label_iptail.Name = "label_iptail";
            this.label_iptail.TabIndex = 1;
            // 
            // label_IP_range
            // 
            this.label_IP_range.AutoSize = true;
            this.label_IP_range.Location = new System.Drawing.Point(10, 31);
            this.label_IP_range.Name = "label_IP_range";
            this.label_IP_range.TabIndex = 2;
            // 
            // textBox_ipadd_1
            // 
            this.textBox_ipadd_1.Location = new System.Drawing.Point(90, 28);
            this.textBox_ipadd_1.Name = "textBox_ipadd_1";
            this.textBox_ipadd_1.Size = new System.Drawing.Size(40, 25);
            this.textBox_ipadd_1.TabIndex = 3;
            // 
            // textBox_ipadd_2
            // 
            this.textBox_ipadd_2.Location = new System.Drawing.Point(135, 28);
            this.textBox_ipadd_2.Name = "textBox_ipadd_2";
            this.textBox_ipadd_2.Size = new System.Drawing.Size(40, 25);
            this.textBox_ipadd_2.TabIndex = 4;
            // 
            // textBox_ipadd_3_head
            // 
            this.textBox_ipadd_3_head.Location = new System.Drawing.Point(180, 28);
            this.textBox_ipadd_3_head.Name = "textBox_ipadd_3_head";
            this.textBox_ipadd_3_head.Size = new System.Drawing.Size(40, 25);
            this.textBox_ipadd_3_head.TabIndex = 5;
            // 
            // textBox_ipadd_4_head
            // 
            this.textBox_ipadd_4_head.Location = new System.Drawing.Point(225, 28);
            this.textBox_ipadd_4_head.Name = "textBox_ipadd_4_head";
            this.textBox_ipadd_4_head.Size = new System.Drawing.Size(40, 25);
            this.textBox_ipadd_4_head.TabIndex = 6;
            // 
            // label_iprangeto
            // 
            this.label_iprangeto.AutoSize = true;
            this.label_iprangeto.Location = new System.Drawing.Point(276, 31);
            this.label_iprangeto.Name = "label_iprangeto";
            this.label_iprangeto.TabIndex = 7;
            this.label_iprangeto.Text = "~";
            // 
            // textBox_ipadd_3_tail
            // 
            this.textBox_ipadd_3_tail.Location = new System.Drawing.Point(300, 28);
            this.textBox_ipadd_3_tail.Name = "textBox_ipadd_3_tail";
            this.textBox_ipadd_3_tail.Size = new System.Drawing.Size(40, 25);
            this.textBox_ipadd_3_tail.TabIndex = 8;
            // 
            // textBox_ipadd_4_tail
            // 
            this.textBox_ipadd_4_tail.Location = new System.Drawing.Point(345, 28);
            this.textBox_ipadd_4_tail.Name = "textBox_ipadd_4_tail";
            this.textBox_ipadd_4_tail.Size = new System.Drawing.Size(40, 25);
            this.textBox_ipadd_4_tail.TabIndex = 9;
            // 
            // label_iprangeremark
            // 
            this.label_iprangeremark.AutoSize = true;
            this.label_iprangeremark.Location = new System.Drawing.Point(395, 31);
            this.label_iprangeremark.Name = "label_iprangeremark";
            this.label_iprangeremark.TabIndex = 10;
            // 
            // textBox_ipadd_remark
            // 
            this.textBox_ipadd_remark.Location = new System.Drawing.Point(455, 28);
            this.textBox_ipadd_remark.Name = "textBox_ipadd_remark";
            this.textBox_ipadd_remark.Size = new System.Drawing.Size(110, 25);
            this.textBox_ipadd_remark.TabIndex = 11;
            // 
            // button_setIP
            // 
            this.button_setIP.Click += new System.EventHandler(this.button_setIP_Click);
            this.button_setIP.Location = new System.Drawing.Point(575, 26);
            this.button_setIP.Name = "button_setIP";
            this.button_setIP.Size = new System.Drawing.Size(95, 30);
            this.button_setIP.TabIndex = 12;
            this.button_setIP.UseVisualStyleBackColor = true;
            // 
            // label_iprange
            // 
            this.label_iprange.AutoSize = true;
            this.label_iprange.Location = new System.Drawing.Point(10, 62);
            this.label_iprange.Name = "label_iprange";
            this.label_iprange.TabIndex = 13;
            // 
            // checkedListBox_iprange
            // 
            this.checkedListBox_iprange.CheckOnClick = true;
            this.checkedListBox_iprange.FormattingEnabled = true;
            this.checkedListBox_iprange.Location = new System.Drawing.Point(10, 80);
            this.checkedListBox_iprange.Name = "checkedListBox_iprange";
            this.checkedListBox_iprange.Size = new System.Drawing.Size(660, 88);
            this.checkedListBox_iprange.TabIndex = 14;
            // 
            // checkBox_pool1
            // 
            this.checkBox_pool1.AutoSize = true;
            this.checkBox_pool1.Location = new System.Drawing.Point(690, 13);
            this.checkBox_pool1.Name = "checkBox_pool1";
            this.checkBox_pool1.TabIndex = 15;
            this.checkBox_pool1.UseVisualStyleBackColor = true;
            // 
            // textBox_pool1
            // 
            this.textBox_pool1.Location = new System.Drawing.Point(770, 10);
            this.textBox_pool1.Name = "textBox_pool1";
            this.textBox_pool1.Size = new System.Drawing.Size(250, 25);
            this.textBox_pool1.TabIndex = 16;
            // 
            // label_account1
            // 
            this.label_account1.AutoSize = true;
            this.label_account1.Location = new System.Drawing.Point(1030, 14);
            this.label_account1.Name = "label_account1";
            this.label_account1.TabIndex = 17;
            // 
            // textBox_account1
            // 
            this.textBox_account1.Location = new System.Drawing.Point(1095, 10);
            this.textBox_account1.Name = "textBox_account1";
            this.textBox_account1.Size = new System.Drawing.Size(90, 25);
            this.textBox_account1.TabIndex = 18;
            // 
            // label_suffix1
            // 
            this.label_suffix1.AutoSize = true;
            this.label_suffix1.Location = new System.Drawing.Point(1192, 14);
            this.label_suffix1.Name = "label_suffix1";
            this.label_suffix1.TabIndex = 19;
            // 
            // textBox_suffix1
            // 
            this.textBox_suffix1.Location = new System.Drawing.Point(1245, 10);
            this.textBox_suffix1.Name = "textBox_suffix1";
            this.textBox_suffix1.Size = new System.Drawing.Size(50, 25);
            this.textBox_suffix1.TabIndex = 20;
            // 
            // checkBox_suffixip1
            // 
            this.checkBox_suffixip1.AutoSize = true;
            this.checkBox_suffixip1.Location = new System.Drawing.Point(1302, 13);
            this.checkBox_suffixip1.Name = "checkBox_suffixip1";
            this.checkBox_suffixip1.TabIndex = 21;
            this.checkBox_suffixip1.Text = "IP";
            this.checkBox_suffixip1.UseVisualStyleBackColor = true;
            // 
            // checkBox_pool2
            // 
            this.checkBox_pool2.AutoSize = true;
            this.checkBox_pool2.Location = new System.Drawing.Point(690, 43);
            this.checkBox_pool2.Name = "checkBox_pool2";
            this.checkBox_pool2.TabIndex = 22;
            this.checkBox_pool2.UseVisualStyleBackColor = true;
            // 
            // textBox_pool2
            // 
            this.textBox_pool2.Location = new System.Drawing.Point(770, 40);
            this.textBox_pool2.Name = "textBox_pool2";
            this.textBox_pool2.Size = new System.Drawing.Size(250, 25);
            this.textBox_pool2.TabIndex = 23;
            // 
            // label_account2
            // 
            this.label_account2.AutoSize = true;
            this.label_account2.Location = new System.Drawing.Point(1030, 44);
            this.label_account2.Name = "label_account2";
            this.label_account2.TabIndex = 24;
            // 
            // textBox_account2
            // 
            this.textBox_account2.Location = new System.Drawing.Point(1095, 40);
            this.textBox_account2.Name = "textBox_account2";
            this.textBox_account2.Size = new System.Drawing.Size(90, 25);
            this.textBox_account2.TabIndex = 25;
            // 
            // label_suffix2
            // 
            this.label_suffix2.AutoSize = true;
            this.label_suffix2.Location = new System.Drawing.Point(1192, 44);
            this.label_suffix2.Name = "label_suffix2";
            this.label_suffix2.TabIndex = 26;
            // 
            // textBox_suffix2
            // 
            this.textBox_suffix2.Location = new System.Drawing.Point(1245, 40);
            this.textBox_suffix2.Name = "textBox_suffix2";
            this.textBox_suffix2.Size = new System.Drawing.Size(50, 25);
            this.textBox_suffix2.TabIndex = 27;
            // 
            // checkBox_suffixip2
            // 
            this.checkBox_suffixip2.AutoSize = true;
            this.checkBox_suffixip2.Location = new System.Drawing.Point(1302, 43);
            this.checkBox_suffixip2.Name = "checkBox_suffixip2";
            this.checkBox_suffixip2.TabIndex = 28;
            this.checkBox_suffixip2.Text = "IP";
            this.checkBox_suffixip2.UseVisualStyleBackColor = true;
            // 
            // checkBox_pool3
            // 
            this.checkBox_pool3.AutoSize = true;
            this.checkBox_pool3.Location = new System.Drawing.Point(690, 73);
            this.checkBox_pool3.Name = "checkBox_pool3";
            this.checkBox_pool3.TabIndex = 29;
            this.checkBox_pool3.UseVisualStyleBackColor = true;
            // 
            // textBox_pool3
            // 
            this.textBox_pool3.Location = new System.Drawing.Point(770, 70);
            this.textBox_pool3.Name = "textBox_pool3";
            this.textBox_pool3.Size = new System.Drawing.Size(250, 25);
            this.textBox_pool3.TabIndex = 30;
            // 
            // label_account3
            // 
            this.label_account3.AutoSize = true;
            this.label_account3.Location = new System.Drawing.Point(1030, 74);
            this.label_account3.Name = "label_account3";
            this.label_account3.TabIndex = 31;
            // 
            // textBox_account3
            // 
            this.textBox_account3.Location = new System.Drawing.Point(1095, 70);
            this.textBox_account3.Name = "textBox_account3";
            this.textBox_account3.Size = new System.Drawing.Size(90, 25);
            this.textBox_account3.TabIndex = 32;
            // 
            // label_suffix3
            // 
            this.label_suffix3.AutoSize = true;
            this.label_suffix3.Location = new System.Drawing.Point(1192, 74);
            this.label_suffix3.Name = "label_suffix3";
            this.label_suffix3.TabIndex = 33;
            // 
            // textBox_suffix3
            // 
            this.textBox_suffix3.Location = new System.Drawing.Point(1245, 70);
            this.textBox_suffix3.Name = "textBox_suffix3";
            this.textBox_suffix3.Size = new System.Drawing.Size(50, 25);
            this.textBox_suffix3.TabIndex = 34;
            // 
            // checkBox_suffixip3
            // 
            this.checkBox_suffixip3.AutoSize = true;
            this.checkBox_suffixip3.Location = new System.Drawing.Point(1302, 73);
            this.checkBox_suffixip3.Name = "checkBox_suffixip3";
            this.checkBox_suffixip3.TabIndex = 35;
            this.checkBox_suffixip3.Text = "IP";
            this.checkBox_suffixip3.UseVisualStyleBackColor = true;
            // 
            // checkBox_workmode
            // 
            this.checkBox_workmode.AutoSize = true;
            this.checkBox_workmode.Location = new System.Drawing.Point(690, 103);
            this.checkBox_workmode.Name = "checkBox_workmode";
            this.checkBox_workmode.TabIndex = 36;
            this.checkBox_workmode.UseVisualStyleBackColor = true;
            // 
            // label_minertype
            // 
            this.label_minertype.AutoSize = true;
            this.label_minertype.Location = new System.Drawing.Point(820, 104);
            this.label_minertype.Name = "label_minertype";
            this.label_minertype.TabIndex = 37;
            // 
            // comboBox_minertype
            // 
            this.comboBox_minertype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_minertype.FormattingEnabled = true;
            this.comboBox_minertype.Items.AddRange(new object[] {
            "SIMBA",
            "B2T",
            "B2S"});
            this.comboBox_minertype.Location = new System.Drawing.Point(870, 100);
            this.comboBox_minertype.Name = "comboBox_minertype";
            this.comboBox_minertype.SelectedIndexChanged += new System.EventHandler(this.comboBox_minertype_SelectedIndexChanged);
            this.comboBox_minertype.Size = new System.Drawing.Size(90, 23);
            this.comboBox_minertype.TabIndex = 38;
            // 
            // label_workmode
            // 
            this.label_workmode.AutoSize = true;
            this.label_workmode.Location = new System.Drawing.Point(975, 104);
            this.label_workmode.Name = "label_workmode";
            this.label_workmode.TabIndex = 39;
            // 
            // comboBox_workmode
            // 
            this.comboBox_workmode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_workmode.FormattingEnabled = true;
            this.comboBox_workmode.Location = new System.Drawing.Point(1030, 100);
            this.comboBox_workmode.Name = "comboBox_workmode";
            this.comboBox_workmode.Size = new System.Drawing.Size(130, 23);
            this.comboBox_workmode.TabIndex = 40;
            // 
            // checkBox_fanctrl
            // 
            this.checkBox_fanctrl.AutoSize = true;
            this.checkBox_fanctrl.Location = new System.Drawing.Point(690, 133);
            this.checkBox_fanctrl.Name = "checkBox_fanctrl";
            this.checkBox_fanctrl.TabIndex = 41;
            this.checkBox_fanctrl.UseVisualStyleBackColor = true;
            // 
            // radioButton_fanauto
            // 
            this.radioButton_fanauto.AutoSize = true;
            this.radioButton_fanauto.Location = new System.Drawing.Point(820, 133);
            this.radioButton_fanauto.Name = "radioButton_fanauto";
            this.radioButton_fanauto.TabIndex = 42;
            this.radioButton_fanauto.UseVisualStyleBackColor = true;
            // 
            // radioButton_fanduty
            // 
            this.radioButton_fanduty.AutoSize = true;
            this.radioButton_fanduty.Location = new System.Drawing.Point(890, 133);
            this.radioButton_fanduty.Name = "radioButton_fanduty";
            this.radioButton_fanduty.TabIndex = 43;
            this.radioButton_fanduty.UseVisualStyleBackColor = true;
            // 
            // label_temptarget
            // 
            this.label_temptarget.AutoSize = true;
            this.label_temptarget.Location = new System.Drawing.Point(1000, 134);
            this.label_temptarget.Name = "label_temptarget";
            this.label_temptarget.TabIndex = 44;
            // 
            // textBox_temptarget
            // 
            this.textBox_temptarget.Location = new System.Drawing.Point(1090, 130);
            this.textBox_temptarget.Name = "textBox_temptarget";
            this.textBox_temptarget.Size = new System.Drawing.Size(40, 25);
            this.textBox_temptarget.TabIndex = 45;
            // 
            // label_minfanspeed
            // 
            this.label_minfanspeed.AutoSize = true;
            this.label_minfanspeed.Location = new System.Drawing.Point(1140, 134);
            this.label_minfanspeed.Name = "label_minfanspeed";
            this.label_minfanspeed.TabIndex = 46;
            // 
            // textBox_minfanspeed
            // 
            this.textBox_minfanspeed.Location = new System.Drawing.Point(1290, 130);
            this.textBox_minfanspeed.Name = "textBox_minfanspeed";
            this.textBox_minfanspeed.Size = new System.Drawing.Size(40, 25);
            this.textBox_minfanspeed.TabIndex = 47;
            // 
            // button_scan
            // 
            this.button_scan.Click += new System.EventHandler(this.button_scan_Click);
            this.button_scan.Location = new System.Drawing.Point(10, 174);
            this.button_scan.Name = "button_scan";
            this.button_scan.Size = new System.Drawing.Size(90, 30);
            this.button_scan.TabIndex = 48;
            this.button_scan.UseVisualStyleBackColor = true;
            // 
            // button_autoscan
            // 
            this.button_autoscan.Click += new System.EventHandler(this.button_autoscan_Click);
            this.button_autoscan.Location = new System.Drawing.Point(104, 174);
            this.button_autoscan.Name = "button_autoscan";
            this.button_autoscan.Size = new System.Drawing.Size(90, 30);
            this.button_autoscan.TabIndex = 49;
            this.button_autoscan.UseVisualStyleBackColor = true;
            // 
            // button_scansp
            // 
            this.button_scansp.Click += new System.EventHandler(this.button_scansp_Click);
            this.button_scansp.Location = new System.Drawing.Point(198, 174);
            this.button_scansp.Name = "button_scansp";
            this.button_scansp.Size = new System.Drawing.Size(120, 30);
            this.button_scansp.TabIndex = 50;
            this.button_scansp.UseVisualStyleBackColor = true;
            // 
            // label_scanresult
            // 
            this.label_scanresult.AutoSize = true;
            this.label_scanresult.Location = new System.Drawing.Point(330, 181);
            this.label_scanresult.Name = "label_scanresult";
            this.label_scanresult.TabIndex = 51;
            // 
            // button_minerconfig
            // 
            this.button_minerconfig.Click += new System.EventHandler(this.button_minerconfig_Click);
            this.button_minerconfig.Location = new System.Drawing.Point(10, 208);
            this.button_minerconfig.Name = "button_minerconfig";
            this.button_minerconfig.Size = new System.Drawing.Size(100, 30);
            this.button_minerconfig.TabIndex = 52;
            this.button_minerconfig.UseVisualStyleBackColor = true;
            // 
            // button_reboot
            // 
            this.button_reboot.Click += new System.EventHandler(this.button_reboot_Click);
            this.button_reboot.Location = new System.Drawing.Point(114, 208);
            this.button_reboot.Name = "button_reboot";
            this.button_reboot.Size = new System.Drawing.Size(100, 30);
            this.button_reboot.TabIndex = 53;
            this.button_reboot.UseVisualStyleBackColor = true;
            // 
            // button_poweroff
            // 
            this.button_poweroff.Click += new System.EventHandler(this.button_poweroff_Click);
            this.button_poweroff.Location = new System.Drawing.Point(218, 208);
            this.button_poweroff.Name = "button_poweroff";
            this.button_poweroff.Size = new System.Drawing.Size(100, 30);
            this.button_poweroff.TabIndex = 54;
            this.button_poweroff.UseVisualStyleBackColor = true;
            // 
            // button_stopminer
            // 
            this.button_stopminer.Click += new System.EventHandler(this.button_stopminer_Click);
            this.button_stopminer.Location = new System.Drawing.Point(322, 208);
            this.button_stopminer.Name = "button_stopminer";
            this.button_stopminer.Size = new System.Drawing.Size(100, 30);
            this.button_stopminer.TabIndex = 55;
            this.button_stopminer.UseVisualStyleBackColor = true;
            // 
            // button_chgpaswd
            // 
            this.button_chgpaswd.Click += new System.EventHandler(this.button_chgpaswd_Click);
            this.button_chgpaswd.Location = new System.Drawing.Point(426, 208);
            this.button_chgpaswd.Name = "button_chgpaswd";
            this.button_chgpaswd.Size = new System.Drawing.Size(100, 30);
            this.button_chgpaswd.TabIndex = 56;
            this.button_chgpaswd.UseVisualStyleBackColor = true;
            // 
            // button_DHCP
            // 
            this.button_DHCP.Click += new System.EventHandler(this.button_DHCP_Click);
            this.button_DHCP.Location = new System.Drawing.Point(530, 208);
            this.button_DHCP.Name = "button_DHCP";
            this.button_DHCP.Size = new System.Drawing.Size(100, 30);
            this.button_DHCP.TabIndex = 57;
            this.button_DHCP.UseVisualStyleBackColor = true;
            // 
            // button_exlog
            // 
            this.button_exlog.Click += new System.EventHandler(this.button_exlog_Click);
            this.button_exlog.Location = new System.Drawing.Point(634, 208);
            this.button_exlog.Name = "button_exlog";
            this.button_exlog.Size = new System.Drawing.Size(100, 30);
            this.button_exlog.TabIndex = 58;
            this.button_exlog.UseVisualStyleBackColor = true;
            // 
            // button_firmwareupdate
            // 
            this.button_firmwareupdate.Click += new System.EventHandler(this.button_firmwareupdate_Click);
            this.button_firmwareupdate.Location = new System.Drawing.Point(738, 208);
            this.button_firmwareupdate.Name = "button_firmwareupdate";
            this.button_firmwareupdate.Size = new System.Drawing.Size(100, 30);
            this.button_firmwareupdate.TabIndex = 59;
            this.button_firmwareupdate.UseVisualStyleBackColor = true;
            // 
            // button_led
            // 
            this.button_led.Click += new System.EventHandler(this.button_led_Click);
            this.button_led.Location = new System.Drawing.Point(842, 208);
            this.button_led.Name = "button_led";
            this.button_led.Size = new System.Drawing.Size(100, 30);
            this.button_led.TabIndex = 60;
            this.button_led.UseVisualStyleBackColor = true;
            // 
            // button_IPAuto
            // 
            this.button_IPAuto.Click += new System.EventHandler(this.button_IPAuto_Click);
            this.button_IPAuto.Location = new System.Drawing.Point(946, 208);
            this.button_IPAuto.Name = "button_IPAuto";
            this.button_IPAuto.Size = new System.Drawing.Size(100, 30);
            this.button_IPAuto.TabIndex = 61;
            this.button_IPAuto.UseVisualStyleBackColor = true;
            // 
            // button_download
            // 
            this.button_download.Click += new System.EventHandler(this.button_download_Click);
            this.button_download.Location = new System.Drawing.Point(1050, 208);
            this.button_download.Name = "button_download";
            this.button_download.Size = new System.Drawing.Size(100, 30);
            this.button_download.TabIndex = 62;
            this.button_download.UseVisualStyleBackColor = true;
            // 
            // button_export
            // 
            this.button_export.Click += new System.EventHandler(this.button_export_Click);
            this.button_export.Location = new System.Drawing.Point(1154, 208);
            this.button_export.Name = "button_export";
            this.button_export.Size = new System.Drawing.Size(100, 30);
            this.button_export.TabIndex = 63;
            this.button_export.UseVisualStyleBackColor = true;
            // 
            // button_setting
            // 
            this.button_setting.Click += new System.EventHandler(this.button_setting_Click);
            this.button_setting.Location = new System.Drawing.Point(1258, 208);
            this.button_setting.Name = "button_setting";
            this.button_setting.Size = new System.Drawing.Size(100, 30);
            this.button_setting.TabIndex = 64;
            this.button_setting.UseVisualStyleBackColor = true;
            // 
            // listView_miner
            // 
            this.listView_miner.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView_miner.FullRowSelect = true;
            this.listView_miner.GridLines = true;
            this.listView_miner.HideSelection = false;
            this.listView_miner.Location = new System.Drawing.Point(10, 244);
            this.listView_miner.Name = "listView_miner";
            this.listView_miner.Size = new System.Drawing.Size(1342, 504);
            this.listView_miner.TabIndex = 65;
            this.listView_miner.UseCompatibleStateImageBehavior = false;
            this.listView_miner.View = System.Windows.Forms.View.Details;
            // 
            // timer_autoscan
            // 
            this.timer_autoscan.Tick += new System.EventHandler(this.timer_autoscan_Tick);
            // 
            // Form_main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1362, 758);
            this.Controls.Add(this.listView_miner);
            this.Controls.Add(this.button_setting);
            this.Controls.Add(this.button_export);
            this.Controls.Add(this.button_download);
            this.Controls.Add(this.button_IPAuto);
            this.Controls.Add(this.button_led);
            this.Controls.Add(this.button_firmwareupdate);
            this.Controls.Add(this.button_exlog);
            this.Controls.Add(this.button_DHCP);
            this.Controls.Add(this.button_chgpaswd);
            this.Controls.Add(this.button_stopminer);
            this.Controls.Add(this.button_poweroff);
            this.Controls.Add(this.button_reboot);
            this.Controls.Add(this.button_minerconfig);
            this.Controls.Add(this.label_scanresult);
            this.Controls.Add(this.button_scansp);
            this.Controls.Add(this.button_autoscan);
            this.Controls.Add(this.button_scan);
            this.Controls.Add(this.textBox_minfanspeed);
            this.Controls.Add(this.label_minfanspeed);
            this.Controls.Add(this.textBox_temptarget);
            this.Controls.Add(this.label_temptarget);
            this.Controls.Add(this.radioButton_fanduty);
            this.Controls.Add(this.radioButton_fanauto);
            this.Controls.Add(this.checkBox_fanctrl);
            this.Controls.Add(this.comboBox_workmode);
            this.Controls.Add(this.label_workmode);
            this.Controls.Add(this.comboBox_minertype);
            this.Controls.Add(this.label_minertype);
            this.Controls.Add(this.checkBox_workmode);
            this.Controls.Add(this.checkBox_suffixip3);
            this.Controls.Add(this.textBox_suffix3);
            this.Controls.Add(this.label_suffix3);
            this.Controls.Add(this.textBox_account3);
            this.Controls.Add(this.label_account3);
            this.Controls.Add(this.textBox_pool3);
            this.Controls.Add(this.checkBox_pool3);
            this.Controls.Add(this.checkBox_suffixip2);
            this.Controls.Add(this.textBox_suffix2);
            this.Controls.Add(this.label_suffix2);
            this.Controls.Add(this.textBox_account2);
            this.Controls.Add(this.label_account2);
            this.Controls.Add(this.textBox_pool2);
            this.Controls.Add(this.checkBox_pool2);
            this.Controls.Add(this.checkBox_suffixip1);
            this.Controls.Add(this.textBox_suffix1);
            this.Controls.Add(this.label_suffix1);
            this.Controls.Add(this.textBox_account1);
            this.Controls.Add(this.label_account1);
            this.Controls.Add(this.textBox_pool1);
            this.Controls.Add(this.checkBox_pool1);
            this.Controls.Add(this.checkedListBox_iprange);
            this.Controls.Add(this.label_iprange);
            this.Controls.Add(this.button_setIP);
            this.Controls.Add(this.textBox_ipadd_remark);
            this.Controls.Add(this.label_iprangeremark);
            this.Controls.Add(this.textBox_ipadd_4_tail);
            this.Controls.Add(this.textBox_ipadd_3_tail);
            this.Controls.Add(this.label_iprangeto);
            this.Controls.Add(this.textBox_ipadd_4_head);
            this.Controls.Add(this.textBox_ipadd_3_head);
            this.Controls.Add(this.textBox_ipadd_2);
            this.Controls.Add(this.textBox_ipadd_1);
            this.Controls.Add(this.label_IP_range);
            this.Controls.Add(this.label_iptail);
            this.Controls.Add(this.label_iphead);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form_main";
            this.Text = "GarleTra";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_main_FormClosing);
            this.Shown += new System.EventHandler(this.Form_main_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
