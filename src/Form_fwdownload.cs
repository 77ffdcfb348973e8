/*
 * Asks the update server for a firmware list and shows it as model and file choices. The server
 * reply comes through a callback that fills the model box from shdata.hwfwList. Picking a model
 * fills the file box with that model's firmware names. On OK the chosen model and file are stored
 * in ShareData and the dialog returns DialogResult.OK. Cancel and window close both stop the
 * pending request.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Web;
using Microsoft.Win32;
using System.Runtime.Serialization.Json;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Net.Http;

namespace GarleTra
{
	public class Form_fwdownload : Form
	{
		private CustConf custconf;
		private ShareData shdata;
		private LogFile debugfile;
		private ComServer UpdateServer;

		private System.Windows.Forms.Label label_fd_message;
		private System.Windows.Forms.Label label_type;
		private System.Windows.Forms.Label label_version;
		private System.Windows.Forms.ComboBox comboBox_miner;
		private System.Windows.Forms.ComboBox comboBox_filename;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Button button_ok;
		private System.ComponentModel.IContainer components = null;

		//-----------------------------------------界面及控件初始化
		public Form_fwdownload(CustConf cf, ShareData sd, LogFile df, ComServer us)
		{
			InitializeComponent();

			custconf = cf;
			shdata = sd;
			debugfile = df;
			UpdateServer = us;
			
			// Cleared so the null checks in ShowFwInfo and the model handler skip stale data until
			// the server reply fills it.
			shdata.hwfwList = null;

			shdata.change_language(this, custconf.language);
			// The request starts as soon as the form is built, and its callback may run on another
			// thread.
			UpdateServer.getFWinfo(new ComServerCallBack(fwinfocallback));
		}

		// 接收固件列表
		private void fwinfocallback(bool ret, string message)
		{
			ShowFwInfo(ret, message);
		}

		// 显示固件列表到界面
		public delegate void deleShowFwInfo(bool ret, string message);
		public void ShowFwInfo(bool ret, string message)
		{
			if (this.InvokeRequired)
			{
				deleShowFwInfo InvokeShowFwInfo = new deleShowFwInfo(ShowFwInfo);
				this.Invoke(InvokeShowFwInfo, new object[] { ret, message });
			}
			else
			{
				// The server message is shown on failure as well as success.
				label_fd_message.Text = message;
				if (!ret)
				{
					return;
				}
				if (shdata.hwfwList != null)
				{
					foreach (Hw_Fw it in shdata.hwfwList)
					{
						comboBox_miner.Items.Add(it.MinerName);
					}
					// Setting the index raises SelectedIndexChanged, which fills the file list for
					// the first model.
					comboBox_miner.SelectedIndex = 0;
				}
			}
			
		}

		//-----------------------------------------事件
		private void button_cancel_Click(object sender, EventArgs e)
		{
			// Stops the request so its callback does not update a disposed form.
			UpdateServer.getFWinfo_stop();
			this.DialogResult = DialogResult.Cancel;
			this.Dispose();
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			// Both a model and a file must be chosen, otherwise a red prompt is shown and the
			// dialog stays open.
			if (comboBox_miner.SelectedItem == null || comboBox_filename.SelectedItem == null)
			{
				label_fd_message.Text = shdata.res_language.GetString("res_msg_selectfwidle");
				label_fd_message.ForeColor = System.Drawing.Color.Red;
			}
			else
			{
				string chkmodel = comboBox_miner.SelectedItem.ToString();
				string chkfile = comboBox_filename.SelectedItem.ToString();
				Console.WriteLine("Miner : " + chkmodel + " File : " + chkfile);
				// The caller reads the choice back from ShareData after DialogResult.OK.
				shdata.fwtype = chkmodel;
				shdata.filename = chkfile;
				this.DialogResult = DialogResult.OK;
				this.Dispose();
			}
		}

		// 关闭窗口后不再接收固件列表
		private void Form_fwdownload_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Covers closing from the title bar, which skips the cancel button.
			UpdateServer.getFWinfo_stop();
		}

		private void comboBox_miner_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (shdata.hwfwList != null)
			{
				// Cleared first so files from the previously chosen model do not remain. The combo
				// index matches hwfwList order because models were added in list order.
				comboBox_filename.Items.Clear();
				comboBox_filename.Text = "";
				foreach (string fn in shdata.hwfwList[comboBox_miner.SelectedIndex].FwNameList)
				{
					comboBox_filename.Items.Add(fn);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_fwdownload));
			this.label_fd_message = new System.Windows.Forms.Label();
			this.label_type = new System.Windows.Forms.Label();
			this.label_version = new System.Windows.Forms.Label();
			this.comboBox_miner = new System.Windows.Forms.ComboBox();
			this.comboBox_filename = new System.Windows.Forms.ComboBox();
			this.button_cancel = new System.Windows.Forms.Button();
			this.button_ok = new System.Windows.Forms.Button();
			this.SuspendLayout();

			this.label_fd_message.AutoSize = true;
			this.label_fd_message.Location = new System.Drawing.Point(12, 18);
			this.label_fd_message.Name = "label_fd_message";
			this.label_fd_message.Size = new System.Drawing.Size(176, 15);
			this.label_fd_message.TabIndex = 0;
			this.label_fd_message.Text = "正在连接服务器 ... ...";

			this.label_type.AutoSize = true;
			this.label_type.Location = new System.Drawing.Point(12, 55);
			this.label_type.Name = "label_type";
			this.label_type.Size = new System.Drawing.Size(45, 15);
			this.label_type.TabIndex = 1;
			this.label_type.Text = "机型:";

			this.label_version.AutoSize = true;
			this.label_version.Location = new System.Drawing.Point(12, 91);
			this.label_version.Name = "label_version";
			this.label_version.Size = new System.Drawing.Size(45, 15);
			this.label_version.TabIndex = 3;
			this.label_version.Text = "版本:";

			this.comboBox_miner.FormattingEnabled = true;
			this.comboBox_miner.Location = new System.Drawing.Point(96, 51);
			this.comboBox_miner.Name = "comboBox_miner";
			this.comboBox_miner.Size = new System.Drawing.Size(692, 23);
			this.comboBox_miner.TabIndex = 4;
			this.comboBox_miner.SelectedIndexChanged += new System.EventHandler(this.comboBox_miner_SelectedIndexChanged);

			this.comboBox_filename.FormattingEnabled = true;
			this.comboBox_filename.Location = new System.Drawing.Point(96, 87);
			this.comboBox_filename.Name = "comboBox_filename";
			this.comboBox_filename.Size = new System.Drawing.Size(692, 23);
			this.comboBox_filename.TabIndex = 6;

			this.button_cancel.Location = new System.Drawing.Point(632, 130);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Size = new System.Drawing.Size(75, 30);
			this.button_cancel.TabIndex = 7;
			this.button_cancel.Text = "取消";
			this.button_cancel.UseVisualStyleBackColor = true;
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);

			this.button_ok.Location = new System.Drawing.Point(713, 130);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new System.Drawing.Size(75, 30);
			this.button_ok.TabIndex = 8;
			this.button_ok.Text = "下载";
			this.button_ok.UseVisualStyleBackColor = true;
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);

			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(809, 175);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.comboBox_filename);
			this.Controls.Add(this.comboBox_miner);
			this.Controls.Add(this.label_version);
			this.Controls.Add(this.label_type);
			this.Controls.Add(this.label_fd_message);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_fwdownload";
			this.Text = "Firmware Download";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_fwdownload_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
