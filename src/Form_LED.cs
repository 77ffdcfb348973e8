/*
 * Shows a small dialog that starts or stops LED blinking on the selected miners. The chosen colour
 * and cycle go into ShareData, and MinerControl runs the command on a background task. Each
 * miner's reply calls back into the form. When the reply count reaches the number of selected
 * miners, ShowUI flips the blinking state on the UI thread. After a stop round the form disposes
 * itself, and closing the window while blinking first runs a stop round.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Runtime.CompilerServices;
using System.Resources;
using Microsoft.Win32;

namespace GarleTra
{
	public class Form_led : Form
	{
		private CustConf custconf;
		private ShareData shdata;
		private MinerControl mctrl;
		/// <summary>
		/// Flipped only in ShowUI after every selected miner has answered, not when the request is
		/// sent.
		/// </summary>
		private bool ledblinking;
		/// <summary>
		/// Counts callbacks in the current round. With 3 selected miners, the third callback
		/// triggers ShowUI whether or not each one succeeded.
		/// </summary>
		private int blinkminercnt;
		/// <summary>
		/// Counts only callbacks reported with done true.
		/// </summary>
		private int blinkminergoodcnt;

		private System.Windows.Forms.Label label_ledsel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.RadioButton radioButton_red;
		private System.Windows.Forms.RadioButton radioButton_green;
		private System.Windows.Forms.Label label_ledcycle;
		private System.Windows.Forms.TextBox textBox_cycle;
		private System.Windows.Forms.Button button_start;
		private System.Windows.Forms.Label label_led_sec;
		private System.ComponentModel.IContainer components = null;

		public delegate void deleShowUI();

		//界面初始化
		public Form_led(CustConf ccf, ShareData ssd, MinerControl mt)
		{
			InitializeComponent();

			custconf = ccf;
			shdata = ssd;
			mctrl = mt;

			//软件界面中文字按语言配置初始化
			shdata.change_language(this, custconf.language);
			foreach (System.Windows.Forms.Control ct in this.Controls)
			{
				Console.WriteLine(ct.Name + "\t\t\t\t" + ct.Text);
			}

			textBox_cycle.Text = "0.1";
			ledblinking = false;
			radioButton_red.Checked = true;
		}

		//LED控制界面开始按钮事件
		private void button_start_Click(object sender, EventArgs e)
		{
			if (ledblinking)	// led是否正在点亮状态
			{
				led_blink_stop();
			}
			else
			{
				shdata.LedBlinkCycle = textBox_cycle.Text;	// 矿机选择的LED闪烁周期
				if (radioButton_green.Checked)
				{
					// Green maps to "0" and red to "1"; the cycle is passed on as the raw text.
					shdata.LedSelect = "0";
				}
				else
				{
					shdata.LedSelect = "1";
				}
				led_blink_start();
			}
			// The button stays disabled until ShowUI re-enables it, so a second click cannot start
			// an overlapping round.
			button_start.Text = shdata.res_language.GetString("res_s_setting");
			button_start.Enabled = false;
		}

		// 控制矿机LED闪烁 Start
		private async void led_blink_start()
		{
			// Reset so the comparison with the selected-miner count applies to this round only.
			blinkminercnt = 0;
			blinkminergoodcnt = 0;
			
			// 采用Task异步实现控制矿机点灯
			await Task.Run(() =>
			{
				mctrl.led_blink_miners(true, new MinerControlCallBack(LedBlinkMinerCallback));
			});

			Console.WriteLine("LED Blinking");
		}

		// 控制矿机LED闪烁 Stop
		private async void led_blink_stop()
		{
			blinkminercnt = 0;
			blinkminergoodcnt = 0;

			// 采用Task异步实现控制矿机点灭
			await Task.Run(() =>
			{
				mctrl.led_blink_miners(false, new MinerControlCallBack(LedBlinkMinerCallback));
			});

			Console.WriteLine("LED stop Blinking");
		}

		// 界面按钮回调
		public void ShowUI()
		{
			// Callbacks can arrive off the UI thread, so the call is re-posted through Invoke
			// before touching controls.
			if (this.InvokeRequired)
			{
				deleShowUI InvokeShowUI = new deleShowUI(ShowUI);
				this.Invoke(InvokeShowUI, new object[] { });
			}
			else
			{
				// After a start round this becomes true and the button offers stop. After a stop
				// round it becomes false and the form is disposed, which closes it.
				ledblinking = !ledblinking;
				button_start.Enabled = true;
				if (ledblinking)
				{
					button_start.Text = shdata.res_language.GetString("res_s_stopscan");
				}
				else
				{
					this.Dispose();
				}
			}
		}

		// 矿机led控制回调函数
		private void LedBlinkMinerCallback(string ip, bool done)
		{
			blinkminercnt++;
			if (done)
			{
				blinkminergoodcnt++;
			}
			// 到达最后一台矿机
			if (blinkminercnt == shdata.ipSelectedMiners.Count)
			{
				// Reached once per round, on the callback whose count equals
				// ipSelectedMiners.Count.
				ShowUI();
			}
		}

		private void Form_Led_Closing(object sender, FormClosingEventArgs e)
		{
			// While a round is pending the button is disabled, so the close is cancelled until
			// ShowUI runs. If blinking is active, a stop round is started and this close is also
			// cancelled.
			if(ledblinking && button_start.Enabled)
			{
				led_blink_stop();
				button_start.Enabled = false;
			}
			// 矿机回应前不关闭（回调还要用到窗口），停止闪烁后由ShowUI关闭
			e.Cancel = !button_start.Enabled;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_led));
			this.label_ledsel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.radioButton_red = new System.Windows.Forms.RadioButton();
			this.radioButton_green = new System.Windows.Forms.RadioButton();
			this.label_ledcycle = new System.Windows.Forms.Label();
			this.textBox_cycle = new System.Windows.Forms.TextBox();
			this.button_start = new System.Windows.Forms.Button();
			this.label_led_sec = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			this.label_ledsel.AutoSize = true;
			this.label_ledsel.Location = new System.Drawing.Point(54, 22);
			this.label_ledsel.Name = "label_ledsel";
			this.label_ledsel.Size = new System.Drawing.Size(77, 15);
			this.label_ledsel.TabIndex = 0;
			this.label_ledsel.Text = "Led 选择:";

			this.panel1.Controls.Add(this.radioButton_red);
			this.panel1.Controls.Add(this.radioButton_green);
			this.panel1.Location = new System.Drawing.Point(138, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(108, 27);
			this.panel1.TabIndex = 1;

			this.radioButton_red.AutoSize = true;
			this.radioButton_red.Location = new System.Drawing.Point(54, 4);
			this.radioButton_red.Name = "radioButton_red";
			this.radioButton_red.Size = new System.Drawing.Size(43, 19);
			this.radioButton_red.TabIndex = 1;
			this.radioButton_red.TabStop = true;
			this.radioButton_red.Text = "红";
			this.radioButton_red.UseVisualStyleBackColor = true;

			this.radioButton_green.AutoSize = true;
			this.radioButton_green.Location = new System.Drawing.Point(4, 4);
			this.radioButton_green.Name = "radioButton_green";
			this.radioButton_green.Size = new System.Drawing.Size(43, 19);
			this.radioButton_green.TabIndex = 0;
			this.radioButton_green.TabStop = true;
			this.radioButton_green.Text = "绿";
			this.radioButton_green.UseVisualStyleBackColor = true;

			this.label_ledcycle.AutoSize = true;
			this.label_ledcycle.Location = new System.Drawing.Point(54, 61);
			this.label_ledcycle.Name = "label_ledcycle";
			this.label_ledcycle.Size = new System.Drawing.Size(75, 15);
			this.label_ledcycle.TabIndex = 2;
			this.label_ledcycle.Text = "闪烁周期:";

			this.textBox_cycle.Location = new System.Drawing.Point(138, 56);
			this.textBox_cycle.Name = "textBox_cycle";
			this.textBox_cycle.Size = new System.Drawing.Size(72, 25);
			this.textBox_cycle.TabIndex = 3;

			this.button_start.Location = new System.Drawing.Point(81, 96);
			this.button_start.Name = "button_start";
			this.button_start.Size = new System.Drawing.Size(132, 30);
			this.button_start.TabIndex = 4;
			this.button_start.Text = "开始";
			this.button_start.UseVisualStyleBackColor = true;
			this.button_start.Click += new System.EventHandler(this.button_start_Click);

			this.label_led_sec.AutoSize = true;
			this.label_led_sec.Location = new System.Drawing.Point(217, 61);
			this.label_led_sec.Name = "label_led_sec";
			this.label_led_sec.Size = new System.Drawing.Size(22, 15);
			this.label_led_sec.TabIndex = 6;
			this.label_led_sec.Text = "秒";

			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(313, 139);
			this.Controls.Add(this.label_led_sec);
			this.Controls.Add(this.button_start);
			this.Controls.Add(this.textBox_cycle);
			this.Controls.Add(this.label_ledcycle);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label_ledsel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_led";
			this.Text = "Led";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Led_Closing);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
