namespace GarleTra
{
    partial class Form_fwupdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label_fwfile;
        private System.Windows.Forms.TextBox textBox_fwpath;
        private System.Windows.Forms.Button button_fileselect;
        private System.Windows.Forms.CheckBox checkBox_keepsetting;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_fwupdate));
            this.label_fwfile = new System.Windows.Forms.Label();
            this.textBox_fwpath = new System.Windows.Forms.TextBox();
            this.button_fileselect = new System.Windows.Forms.Button();
            this.checkBox_keepsetting = new System.Windows.Forms.CheckBox();
            this.button_ok = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_fwfile
            // 
            this.label_fwfile.AutoSize = true;
            this.label_fwfile.Location = new System.Drawing.Point(12, 14);
            this.label_fwfile.Name = "label_fwfile";
            this.label_fwfile.Size = new System.Drawing.Size(75, 15);
            this.label_fwfile.TabIndex = 0;
            this.label_fwfile.Text = "固件文件:";
            // 
            // textBox_fwpath
            // 
            this.textBox_fwpath.Location = new System.Drawing.Point(98, 9);
            this.textBox_fwpath.Name = "textBox_fwpath";
            this.textBox_fwpath.Size = new System.Drawing.Size(637, 25);
            this.textBox_fwpath.TabIndex = 1;
            // 
            // button_fileselect
            // 
            this.button_fileselect.Location = new System.Drawing.Point(741, 8);
            this.button_fileselect.Name = "button_fileselect";
            this.button_fileselect.Size = new System.Drawing.Size(50, 27);
            this.button_fileselect.TabIndex = 2;
            this.button_fileselect.Text = "...";
            this.button_fileselect.UseVisualStyleBackColor = true;
            this.button_fileselect.Click += new System.EventHandler(this.button_fileselect_Click);
            // 
            // checkBox_keepsetting
            // 
            this.checkBox_keepsetting.AutoSize = true;
            this.checkBox_keepsetting.Location = new System.Drawing.Point(15, 53);
            this.checkBox_keepsetting.Name = "checkBox_keepsetting";
            this.checkBox_keepsetting.Size = new System.Drawing.Size(89, 19);
            this.checkBox_keepsetting.TabIndex = 3;
            this.checkBox_keepsetting.Text = "保留配置";
            this.checkBox_keepsetting.UseVisualStyleBackColor = true;
            // 
            // button_ok
            // 
            this.button_ok.Location = new System.Drawing.Point(718, 79);
            this.button_ok.Name = "button_ok";
            this.button_ok.Size = new System.Drawing.Size(75, 30);
            this.button_ok.TabIndex = 4;
            this.button_ok.Text = "确认";
            this.button_ok.UseVisualStyleBackColor = true;
            this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
            // 
            // button_cancel
            // 
            this.button_cancel.Location = new System.Drawing.Point(637, 79);
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.Size = new System.Drawing.Size(75, 30);
            this.button_cancel.TabIndex = 5;
            this.button_cancel.Text = "取消";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // Form_fwupdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(805, 121);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_ok);
            this.Controls.Add(this.checkBox_keepsetting);
            this.Controls.Add(this.button_fileselect);
            this.Controls.Add(this.textBox_fwpath);
            this.Controls.Add(this.label_fwfile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_fwupdate";
            this.Text = "Firmware Upgrade";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_fwupdate_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
