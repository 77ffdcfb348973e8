namespace GarleTra
{
    partial class Form_setting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label_autoscantime;
        private System.Windows.Forms.Label label_scantimeout;
        private System.Windows.Forms.TextBox textBox_autoscantime;
        private System.Windows.Forms.TextBox textBox_scantimeout;
        private System.Windows.Forms.Label label_sec1;
        private System.Windows.Forms.Label label_sec2;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.CheckedListBox checkedListBox_column;
        private System.Windows.Forms.Label label_columnshow;
        private System.Windows.Forms.GroupBox groupBox_debug;
        private System.Windows.Forms.ComboBox comboBox_loglevel;
        private System.Windows.Forms.CheckBox checkBox_logen;
        private System.Windows.Forms.CheckBox checkBox_LogFileEn;
        private System.Windows.Forms.GroupBox groupBox_mineracc;
        private System.Windows.Forms.TextBox textBox_webpwd;
        private System.Windows.Forms.TextBox textBox_webuser;
        private System.Windows.Forms.Label label_webpwd;
        private System.Windows.Forms.Label label_webuser;
        private System.Windows.Forms.CheckBox checkBox_keeporgdebug;
        private System.Windows.Forms.CheckBox checkBox_csvupload;
        private System.Windows.Forms.Label label_language;
        private System.Windows.Forms.ComboBox comboBox_language;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_setting));
            this.label_autoscantime = new System.Windows.Forms.Label();
            this.label_scantimeout = new System.Windows.Forms.Label();
            this.textBox_autoscantime = new System.Windows.Forms.TextBox();
            this.textBox_scantimeout = new System.Windows.Forms.TextBox();
            this.label_sec1 = new System.Windows.Forms.Label();
            this.label_sec2 = new System.Windows.Forms.Label();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.checkedListBox_column = new System.Windows.Forms.CheckedListBox();
            this.label_columnshow = new System.Windows.Forms.Label();
            this.groupBox_debug = new System.Windows.Forms.GroupBox();
            this.checkBox_keeporgdebug = new System.Windows.Forms.CheckBox();
            this.comboBox_loglevel = new System.Windows.Forms.ComboBox();
            this.checkBox_logen = new System.Windows.Forms.CheckBox();
            this.checkBox_LogFileEn = new System.Windows.Forms.CheckBox();
            this.groupBox_mineracc = new System.Windows.Forms.GroupBox();
            this.textBox_webpwd = new System.Windows.Forms.TextBox();
            this.textBox_webuser = new System.Windows.Forms.TextBox();
            this.label_webpwd = new System.Windows.Forms.Label();
            this.label_webuser = new System.Windows.Forms.Label();
            this.checkBox_csvupload = new System.Windows.Forms.CheckBox();
            this.label_language = new System.Windows.Forms.Label();
            this.comboBox_language = new System.Windows.Forms.ComboBox();
            this.groupBox_debug.SuspendLayout();
            this.groupBox_mineracc.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_autoscantime
            // 
            this.label_autoscantime.AutoSize = true;
            this.label_autoscantime.Location = new System.Drawing.Point(13, 18);
            this.label_autoscantime.Name = "label_autoscantime";
            this.label_autoscantime.Size = new System.Drawing.Size(105, 15);
            this.label_autoscantime.TabIndex = 0;
            this.label_autoscantime.Text = "监控刷新周期:";
            // 
            // label_scantimeout
            // 
            this.label_scantimeout.AutoSize = true;
            this.label_scantimeout.Location = new System.Drawing.Point(13, 50);
            this.label_scantimeout.Name = "label_scantimeout";
            this.label_scantimeout.Size = new System.Drawing.Size(105, 15);
            this.label_scantimeout.TabIndex = 1;
            this.label_scantimeout.Text = "扫描超时时间:";
            // 
            // textBox_autoscantime
            // 
            this.textBox_autoscantime.Location = new System.Drawing.Point(134, 12);
            this.textBox_autoscantime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBox_autoscantime.Name = "textBox_autoscantime";
            this.textBox_autoscantime.Size = new System.Drawing.Size(100, 25);
            this.textBox_autoscantime.TabIndex = 2;
            // 
            // textBox_scantimeout
            // 
            this.textBox_scantimeout.Location = new System.Drawing.Point(134, 45);
            this.textBox_scantimeout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBox_scantimeout.Name = "textBox_scantimeout";
            this.textBox_scantimeout.Size = new System.Drawing.Size(100, 25);
            this.textBox_scantimeout.TabIndex = 3;
            // 
            // label_sec1
            // 
            this.label_sec1.AutoSize = true;
            this.label_sec1.Location = new System.Drawing.Point(241, 18);
            this.label_sec1.Name = "label_sec1";
            this.label_sec1.Size = new System.Drawing.Size(22, 15);
            this.label_sec1.TabIndex = 4;
            this.label_sec1.Text = "秒";
            // 
            // label_sec2
            // 
            this.label_sec2.AutoSize = true;
            this.label_sec2.Location = new System.Drawing.Point(241, 50);
            this.label_sec2.Name = "label_sec2";
            this.label_sec2.Size = new System.Drawing.Size(22, 15);
            this.label_sec2.TabIndex = 5;
            this.label_sec2.Text = "秒";
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(467, 475);
            this.button_ok.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 30);
            this.button_ok.TabIndex = 7;
            this.button_ok.Text = "确认";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(387, 475);
            this.button_cancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 30);
            this.button_cancel.TabIndex = 8;
            this.button_cancel.Text = "取消";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // checkedListBox_column
            // 
            this.checkedListBox_column.CheckOnClick = true;
            this.checkedListBox_column.FormattingEnabled = true;
            this.checkedListBox_column.Location = new System.Drawing.Point(309, 28);
            this.checkedListBox_column.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkedListBox_column.Name = "checkedListBox_column";
            this.checkedListBox_column.Size = new System.Drawing.Size(231, 424);
            this.checkedListBox_column.TabIndex = 9;
            this.checkedListBox_column.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBox_column_ItemCheck);
            // 
            // label_columnshow
            // 
            this.label_columnshow.AutoSize = true;
            this.label_columnshow.Location = new System.Drawing.Point(307, 9);
            this.label_columnshow.Name = "label_columnshow";
            this.label_columnshow.Size = new System.Drawing.Size(97, 15);
            this.label_columnshow.TabIndex = 10;
            this.label_columnshow.Text = "列表展示选择";
            // 
            // groupBox_debug
            // 
            this.groupBox_debug.Controls.Add(this.checkBox_keeporgdebug);
            this.groupBox_debug.Controls.Add(this.comboBox_loglevel);
            this.groupBox_debug.Controls.Add(this.checkBox_logen);
            this.groupBox_debug.Location = new System.Drawing.Point(16, 330);
            this.groupBox_debug.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox_debug.Name = "groupBox_debug";
            this.groupBox_debug.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox_debug.Size = new System.Drawing.Size(237, 82);
            this.groupBox_debug.TabIndex = 11;
            this.groupBox_debug.TabStop = false;
            this.groupBox_debug.Text = "调试矿机";
            // 
            // checkBox_keeporgdebug
            // 
            this.checkBox_keeporgdebug.AutoSize = true;
            this.checkBox_keeporgdebug.Location = new System.Drawing.Point(7, 55);
            this.checkBox_keeporgdebug.Margin = new System.Windows.Forms.Padding(4);
            this.checkBox_keeporgdebug.Name = "checkBox_keeporgdebug";
            this.checkBox_keeporgdebug.Size = new System.Drawing.Size(89, 19);
            this.checkBox_keeporgdebug.TabIndex = 3;
            this.checkBox_keeporgdebug.Text = "保持不变";
            this.checkBox_keeporgdebug.UseVisualStyleBackColor = true;
            this.checkBox_keeporgdebug.CheckedChanged += new System.EventHandler(this.checkBox_keeporgdebug_CheckedChanged);
            // 
            // comboBox_loglevel
            // 
            this.comboBox_loglevel.FormattingEnabled = true;
            this.comboBox_loglevel.Location = new System.Drawing.Point(85, 22);
            this.comboBox_loglevel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.comboBox_loglevel.Name = "comboBox_loglevel";
            this.comboBox_loglevel.Size = new System.Drawing.Size(121, 23);
            this.comboBox_loglevel.TabIndex = 1;
            // 
            // checkBox_logen
            // 
            this.checkBox_logen.AutoSize = true;
            this.checkBox_logen.Location = new System.Drawing.Point(7, 25);
            this.checkBox_logen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBox_logen.Name = "checkBox_logen";
            this.checkBox_logen.Size = new System.Drawing.Size(61, 19);
            this.checkBox_logen.TabIndex = 0;
            this.checkBox_logen.Text = "Log:";
            this.checkBox_logen.UseVisualStyleBackColor = true;
            this.checkBox_logen.CheckedChanged += new System.EventHandler(this.checkBox_logen_CheckedChanged);
            // 
            // checkBox_LogFileEn
            // 
            this.checkBox_LogFileEn.AutoSize = true;
            this.checkBox_LogFileEn.Location = new System.Drawing.Point(16, 449);
            this.checkBox_LogFileEn.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBox_LogFileEn.Name = "checkBox_LogFileEn";
            this.checkBox_LogFileEn.Size = new System.Drawing.Size(129, 19);
            this.checkBox_LogFileEn.TabIndex = 12;
            this.checkBox_LogFileEn.Text = "记录Debug信息";
            this.checkBox_LogFileEn.UseVisualStyleBackColor = true;
            this.checkBox_LogFileEn.CheckedChanged += new System.EventHandler(this.checkBox_LogFileEn_CheckedChanged);
            // 
            // groupBox_mineracc
            // 
            this.groupBox_mineracc.Controls.Add(this.textBox_webpwd);
            this.groupBox_mineracc.Controls.Add(this.textBox_webuser);
            this.groupBox_mineracc.Controls.Add(this.label_webpwd);
            this.groupBox_mineracc.Controls.Add(this.label_webuser);
            this.groupBox_mineracc.Location = new System.Drawing.Point(16, 80);
            this.groupBox_mineracc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox_mineracc.Name = "groupBox_mineracc";
            this.groupBox_mineracc.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox_mineracc.Size = new System.Drawing.Size(237, 92);
            this.groupBox_mineracc.TabIndex = 3;
            this.groupBox_mineracc.TabStop = false;
            this.groupBox_mineracc.Text = "矿机登录";
            // 
            // textBox_webpwd
            // 
            this.textBox_webpwd.Location = new System.Drawing.Point(85, 58);
            this.textBox_webpwd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBox_webpwd.Name = "textBox_webpwd";
            this.textBox_webpwd.Size = new System.Drawing.Size(125, 25);
            this.textBox_webpwd.TabIndex = 3;
            // 
            // textBox_webuser
            // 
            this.textBox_webuser.Location = new System.Drawing.Point(85, 25);
            this.textBox_webuser.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.textBox_webuser.Name = "textBox_webuser";
            this.textBox_webuser.Size = new System.Drawing.Size(125, 25);
            this.textBox_webuser.TabIndex = 2;
            // 
            // label_webpwd
            // 
            this.label_webpwd.AutoSize = true;
            this.label_webpwd.Location = new System.Drawing.Point(7, 62);
            this.label_webpwd.Name = "label_webpwd";
            this.label_webpwd.Size = new System.Drawing.Size(45, 15);
            this.label_webpwd.TabIndex = 1;
            this.label_webpwd.Text = "密码:";
            // 
            // label_webuser
            // 
            this.label_webuser.AutoSize = true;
            this.label_webuser.Location = new System.Drawing.Point(7, 30);
            this.label_webuser.Name = "label_webuser";
            this.label_webuser.Size = new System.Drawing.Size(45, 15);
            this.label_webuser.TabIndex = 0;
            this.label_webuser.Text = "账号:";
            // 
            // checkBox_csvupload
            // 
            this.checkBox_csvupload.AutoSize = true;
            this.checkBox_csvupload.Location = new System.Drawing.Point(16, 421);
            this.checkBox_csvupload.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.checkBox_csvupload.Name = "checkBox_csvupload";
            this.checkBox_csvupload.Size = new System.Drawing.Size(104, 19);
            this.checkBox_csvupload.TabIndex = 14;
            this.checkBox_csvupload.Text = "导出后上传";
            this.checkBox_csvupload.UseVisualStyleBackColor = true;
            // 
            // label_language
            // 
            this.label_language.AutoSize = true;
            this.label_language.Location = new System.Drawing.Point(16, 489);
            this.label_language.Name = "label_language";
            this.label_language.Size = new System.Drawing.Size(117, 15);
            this.label_language.TabIndex = 15;
            this.label_language.Text = "语言/Language:";
            // 
            // comboBox_language
            // 
            this.comboBox_language.FormattingEnabled = true;
            this.comboBox_language.Items.AddRange(new object[] {
            "简体中文",
            "English"});
            this.comboBox_language.Location = new System.Drawing.Point(140, 485);
            this.comboBox_language.Name = "comboBox_language";
            this.comboBox_language.Size = new System.Drawing.Size(121, 23);
            this.comboBox_language.TabIndex = 16;
            // 
            // Form_setting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(555, 525);
            this.Controls.Add(this.comboBox_language);
            this.Controls.Add(this.label_language);
            this.Controls.Add(this.checkBox_csvupload);
            this.Controls.Add(this.groupBox_mineracc);
            this.Controls.Add(this.checkBox_LogFileEn);
            this.Controls.Add(this.groupBox_debug);
            this.Controls.Add(this.label_columnshow);
            this.Controls.Add(this.checkedListBox_column);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.label_sec2);
            this.Controls.Add(this.label_sec1);
            this.Controls.Add(this.textBox_scantimeout);
            this.Controls.Add(this.textBox_autoscantime);
            this.Controls.Add(this.label_scantimeout);
            this.Controls.Add(this.label_autoscantime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_setting";
            this.Text = "Setting";
            this.groupBox_debug.ResumeLayout(false);
            this.groupBox_debug.PerformLayout();
            this.groupBox_mineracc.ResumeLayout(false);
            this.groupBox_mineracc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
