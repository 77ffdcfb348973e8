/*
 * Settings dialog that loads scan timing, the miner web login, logging switches, the language and
 * the visible miner-list columns from CustConf and ShareData, and writes them back on confirm.
 * Column choices are kept as a semicolon-separated string of booleans, one per MinerlistColumn
 * entry in order. The constructor parses that string, and col_ck is rebuilt on every check change.
 * The log and keep-original checkboxes clear each other. A language change only shows a restart
 * notice until confirm hands the index to ShareData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace GarleTra
{
    public partial class Form_setting : Form
    {
        public CustConf custconf;
        public ShareData shdata;

        /// <summary>
        /// Holds the column string that confirm writes back, for example "true;True;False;" for
        /// three columns with the last one hidden.
        /// </summary>
        private string col_ck;

        private LogFile debugfile;

        public Form_setting(CustConf ccf, ShareData ssd, LogFile df)
        {
            this.InitializeComponent();
            this.custconf = ccf;
            this.shdata = ssd;
            this.debugfile = df;

            shdata.change_language(this, custconf.language);

            textBox_autoscantime.Text = custconf.autoscantime.ToString();
            textBox_scantimeout.Text = custconf.scantimeout.ToString();

            textBox_webuser.Text = custconf.webuser;
            textBox_webpwd.Text = custconf.webpwd;

            checkBox_LogFileEn.Checked = custconf.logfileenable;

            // Log level names fill the combo in the dictionary's enumeration order, and no item is
            // preselected here.
            foreach (KeyValuePair<String, Int32> llv in shdata.LogLevel)
            {
                comboBox_loglevel.Items.Add(llv.Key);
            }
            comboBox_language.SelectedIndex = custconf.language;
            // The handler is attached only after the saved index is set, so loading the form does
            // not show the restart notice.
            comboBox_language.SelectedIndexChanged += new EventHandler(this.comboBox_language_SelectedIndexChanged);

            checkBox_logen.Checked = shdata.LogEnable;
            checkBox_keeporgdebug.Checked = shdata.keepdebugorg;

            this.col_ck = custconf.column_checked;
            // An uninitialised column setting shows every column checked.
            if (col_ck == custconf.noInit)
            {
                foreach (KeyValuePair<int, String> miclb in shdata.MinerlistColumn)
                {
                    checkedListBox_column.Items.Add(miclb.Value, true);
                }
            }
            else
            {
                Int32 cv = 0;
                // The saved string ends with ';', so the split yields a trailing empty element.
                // For "true;False;" the third column parses "" and hits FormatException.
                String[] cs = col_ck.Split(new char[] { ';' });
                foreach (KeyValuePair<int, String> miclb in shdata.MinerlistColumn)
                {
                    Boolean cck = false;
                    try
                    {
                        // Any column without a parsable entry is shown unchecked, and the stored
                        // setting is reset to noInit.
                        if (cv < cs.Length)
                        { cck = Boolean.Parse(cs[cv++]); }
                        else
                        { custconf.column_checked = custconf.noInit; }
                    }
                    catch (FormatException) { custconf.column_checked = custconf.noInit; }
                    catch (ArgumentNullException) { custconf.column_checked = custconf.noInit; }
                    checkedListBox_column.Items.Add(miclb.Value, cck);
                }
            }
            // The first column is forced on to match the fixed "true;" prefix that the ItemCheck
            // handler writes.
            checkedListBox_column.SetItemChecked(0, true);

            // Only the exact string "yes" checks the box. Any other value leaves it unchecked.
            if (custconf.csvuploaden == "yes")
            {
                checkBox_csvupload.Checked = true;
            }
            else
            {
                checkBox_csvupload.Checked = false;
            }

        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Dispose();
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Both numbers are parsed before flush, so non-numeric input shows the error and keeps
            // the dialog open without flushing.
            try
            {
                custconf.autoscantime = Int32.Parse(textBox_autoscantime.Text);

                custconf.scantimeout = Int32.Parse(textBox_scantimeout.Text);

                custconf.column_checked = this.col_ck;

                custconf.flush();

                shdata.LogEnable = checkBox_logen.Checked;
                shdata.keepdebugorg = checkBox_keeporgdebug.Checked;
                // With no level chosen, SetLogLvl receives null.
                if (comboBox_loglevel.SelectedItem != null)
                { shdata.SetLogLvl = comboBox_loglevel.SelectedItem.ToString(); }
                else
                { shdata.SetLogLvl = null; }

                custconf.webuser = textBox_webuser.Text;
                custconf.webpwd = textBox_webpwd.Text;

                custconf.logfileenable = checkBox_LogFileEn.Checked;

                if (checkBox_csvupload.Checked)
                { custconf.csvuploaden = "yes"; }
                else
                { custconf.csvuploaden = "no"; }

                // The log-file switch is applied to the live LogFile here, not only saved in
                // CustConf.
                debugfile.SetEnable(custconf.logfileenable);

                shdata.language = comboBox_language.SelectedIndex;

                DialogResult = DialogResult.OK;
                this.Dispose();
            }
            catch (FormatException ex)
            {
                MessageBox.Show(shdata.res_language.GetString("res_msg_inputwrong") + ex.Message, shdata.res_language.GetString("res_msg_error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ItemCheck fires before the state changes, so the item being toggled is read from
        /// e.NewValue and every other item from GetItemChecked. Index 0 is skipped and always
        /// written as true.
        /// </summary>
        private void checkedListBox_column_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            String chk = "true;";
            for (int i = 1; i < checkedListBox_column.Items.Count; i++)
            {
                if (i != e.Index)
                { chk += checkedListBox_column.GetItemChecked(i).ToString() + ";"; }
                else
                { chk += (e.NewValue == CheckState.Checked).ToString() + ";"; }
            }
            this.col_ck = chk;
        }

        private void checkBox_logen_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_logen.Checked)
            {
                checkBox_keeporgdebug.Checked = false;
                // Turning logging on unchecks keep-original and selects the fourth log level in
                // the list.
                comboBox_loglevel.SelectedIndex = 3;
            }
        }

        private void checkBox_LogFileEn_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void checkBox_keeporgdebug_CheckedChanged(object sender, EventArgs e)
        {
            // Checking keep-original turns logging off, so at most one of the two stays checked.
            if (checkBox_keeporgdebug.Checked)
            { checkBox_logen.Checked = false; }
        }

        private void comboBox_language_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 shows the notice in Chinese and index 1 in English. The new language itself
            // only takes effect through ShareData on confirm.
            switch (comboBox_language.SelectedIndex)
            {
                case 0:
                    MessageBox.Show("切换语言需要关闭软件，重新开启后生效！");
                    break;
                case 1:
                    MessageBox.Show("Switch Language should be effect after restart this App!");
                    break;
            }
        }
    }
}
