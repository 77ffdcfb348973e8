/*
 * A modal dialog that collects the current password, a new password and its confirmation, and
 * checks them in a fixed order. Each failed check shows a red message in the top label and keeps
 * the dialog open. Only when all checks pass are the old and new values copied into the shared
 * data object, and the dialog closes with OK. Cancel closes with Cancel and leaves the shared data
 * untouched.
 */
using System;
using System.ComponentModel;
using System.Drawing;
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
	// 修改矿机密码的对话框
	public class Form_chgpassword : Form
	{
		private CustConf custconf;
		private ShareData shdata;
		private LogFile debugfile ;

		private System.Windows.Forms.Label label_org_password;
		private System.Windows.Forms.Label label_new_password;
		private System.Windows.Forms.Label label_new_password_conf;
		private System.Windows.Forms.TextBox textBox_psdold;
		private System.Windows.Forms.TextBox textBox_psdnew;
		private System.Windows.Forms.TextBox textBox_psdconfirm;
		private System.Windows.Forms.Button button_cancel;
		private System.Windows.Forms.Button button_ok;
		private System.Windows.Forms.Label label_indicate;
		private System.ComponentModel.IContainer components = null;

		public Form_chgpassword(CustConf ccf, ShareData ssd, LogFile df)
		{
			InitializeComponent();

			custconf = ccf;
			shdata = ssd;
			debugfile = df;
			// Runs after InitializeComponent, because the form's controls are only created there.
			shdata.change_language(this, custconf.language);
		}
		
		private void button_cancel_Click(object sender, EventArgs e)
		{
			//取消直接退出
			this.DialogResult = DialogResult.Cancel;
			this.Dispose();
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			// Checks run in this order and only the first failing one is reported. An empty
			// confirmation is not tested on its own: with new "b" and confirm "", the mismatch
			// branch below catches it.
			if (textBox_psdold.Text == "" || textBox_psdnew.Text == "")
			{
				label_indicate.Text = shdata.res_language.GetString("res_msg_inputpwdidle");
				label_indicate.ForeColor = System.Drawing.Color.Red;
			}
			else if (textBox_psdnew.Text != textBox_psdconfirm.Text)
			{
				label_indicate.Text = shdata.res_language.GetString("res_msg_diffnewpwd");
				label_indicate.ForeColor = System.Drawing.Color.Red;
			}
			else if (textBox_psdnew.Text == textBox_psdold.Text)
			{
				label_indicate.Text = shdata.res_language.GetString("res_msg_oldnewsamepwd");
				label_indicate.ForeColor = System.Drawing.Color.Red;
			}
			else
			{
				// Both values are stored before DialogResult is set, so they are in place once the
				// dialog closes with OK.
				shdata.chgpsd_old = textBox_psdold.Text;
				shdata.chgpsd_new = textBox_psdnew.Text;
				this.DialogResult = DialogResult.OK;
				this.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_chgpassword));
			this.label_org_password = new System.Windows.Forms.Label();
			this.label_new_password = new System.Windows.Forms.Label();
			this.label_new_password_conf = new System.Windows.Forms.Label();
			this.textBox_psdold = new System.Windows.Forms.TextBox();
			this.textBox_psdnew = new System.Windows.Forms.TextBox();
			this.textBox_psdconfirm = new System.Windows.Forms.TextBox();
			this.button_cancel = new System.Windows.Forms.Button();
			this.button_ok = new System.Windows.Forms.Button();
			this.label_indicate = new System.Windows.Forms.Label();
			this.SuspendLayout();

			this.label_org_password.AutoSize = true;
			this.label_org_password.Location = new System.Drawing.Point(22, 61);
			this.label_org_password.Name = "label_org_password";
			this.label_org_password.Size = new System.Drawing.Size(82, 15);
			this.label_org_password.TabIndex = 0;
			this.label_org_password.Text = "当前密码：";

			this.label_new_password.AutoSize = true;
			this.label_new_password.Location = new System.Drawing.Point(22, 93);
			this.label_new_password.Name = "label_new_password";
			this.label_new_password.Size = new System.Drawing.Size(67, 15);
			this.label_new_password.TabIndex = 1;
			this.label_new_password.Text = "新密码：";

			this.label_new_password_conf.AutoSize = true;
			this.label_new_password_conf.Location = new System.Drawing.Point(22, 125);
			this.label_new_password_conf.Name = "label_new_password_conf";
			this.label_new_password_conf.Size = new System.Drawing.Size(97, 15);
			this.label_new_password_conf.TabIndex = 2;
			this.label_new_password_conf.Text = "确认新密码：";

			this.textBox_psdold.Location = new System.Drawing.Point(126, 56);
			this.textBox_psdold.Name = "textBox_psdold";
			this.textBox_psdold.Size = new System.Drawing.Size(244, 25);
			this.textBox_psdold.TabIndex = 3;

			this.textBox_psdnew.Location = new System.Drawing.Point(126, 88);
			this.textBox_psdnew.Name = "textBox_psdnew";
			this.textBox_psdnew.Size = new System.Drawing.Size(244, 25);
			this.textBox_psdnew.TabIndex = 4;

			this.textBox_psdconfirm.Location = new System.Drawing.Point(126, 120);
			this.textBox_psdconfirm.Name = "textBox_psdconfirm";
			this.textBox_psdconfirm.Size = new System.Drawing.Size(244, 25);
			this.textBox_psdconfirm.TabIndex = 5;

			this.button_cancel.Location = new System.Drawing.Point(224, 179);
			this.button_cancel.Name = "button_cancel";
			this.button_cancel.Size = new System.Drawing.Size(75, 30);
			this.button_cancel.TabIndex = 6;
			this.button_cancel.Text = "取消";
			this.button_cancel.UseVisualStyleBackColor = true;
			this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);

			this.button_ok.Location = new System.Drawing.Point(304, 179);
			this.button_ok.Name = "button_ok";
			this.button_ok.Size = new System.Drawing.Size(75, 30);
			this.button_ok.TabIndex = 7;
			this.button_ok.Text = "确认";
			this.button_ok.UseVisualStyleBackColor = true;
			this.button_ok.Click += new System.EventHandler(this.button_ok_Click);

			this.label_indicate.AutoSize = true;
			this.label_indicate.Location = new System.Drawing.Point(22, 25);
			this.label_indicate.Name = "label_indicate";
			this.label_indicate.Size = new System.Drawing.Size(157, 15);
			this.label_indicate.TabIndex = 8;
			this.label_indicate.Text = "输入前，请确认大小写";

			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(391, 221);
			this.Controls.Add(this.label_indicate);
			this.Controls.Add(this.button_ok);
			this.Controls.Add(this.button_cancel);
			this.Controls.Add(this.textBox_psdconfirm);
			this.Controls.Add(this.textBox_psdnew);
			this.Controls.Add(this.textBox_psdold);
			this.Controls.Add(this.label_new_password_conf);
			this.Controls.Add(this.label_new_password);
			this.Controls.Add(this.label_org_password);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_chgpassword";
			this.Text = "Change Miner Password";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
