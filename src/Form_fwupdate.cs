/*
 * Dialog for choosing a firmware file and a keep-settings flag, filled from the path and flag
 * saved in CustConf. Confirming with an existing file passes both to ShareData, saves them back
 * into CustConf and flushes it. Cancel instead resets the ShareData values. Either button sets
 * DialogResult and then disposes the form.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace GarleTra
{
    public partial class Form_fwupdate : Form
    {
        private CustConf custconf;
        private ShareData shdata;

        public Form_fwupdate(CustConf ccf, ShareData sdata)
        {
            this.InitializeComponent();

            this.custconf = ccf;
            this.shdata = sdata;

            shdata.change_language(this, custconf.language);

            // The checkbox and path start from the last confirmed values, so reopening the dialog
            // offers the previous file.
            checkBox_keepsetting.Checked = custconf.fwupd_kpst;
            textBox_fwpath.Text = custconf.fwupd_path;
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            // Cancel puts the keep-settings flag back to true and clears the file, so values left
            // in ShareData by an earlier confirm do not carry over.
            shdata.FwUpKpSt = true;
            shdata.strFirmwareFile = null;
            DialogResult = DialogResult.Cancel;
            this.Dispose();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Only a path that exists on disk is accepted. Otherwise an error box appears and the
            // dialog stays open with the text unchanged.
            if (File.Exists(textBox_fwpath.Text))
            {
                shdata.FwUpKpSt = checkBox_keepsetting.Checked;
                shdata.strFirmwareFile = textBox_fwpath.Text;

                custconf.fwupd_path = textBox_fwpath.Text;
                custconf.fwupd_kpst = checkBox_keepsetting.Checked;
                custconf.flush();

                DialogResult = DialogResult.OK;
                this.Dispose();
            }
            else
            {
                MessageBox.Show(shdata.res_language.GetString("res_msg_wrongfirmwarepath"), shdata.res_language.GetString("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button_fileselect_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = shdata.res_language.GetString("res_s_fwselect");
            // The first filter entry lists .tar.gz, .tgz and .bin files. The second lets any file
            // be picked.
            ofd.Filter = "(*.tar.gz;*.tgz;*.bin)|*.tar.gz;*.tgz;*.bin|(*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                textBox_fwpath.Text = ofd.FileName;
            }
        }

        private void Form_fwupdate_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

    }
}
