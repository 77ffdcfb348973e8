/*
 * Holds the state shared by the program's forms and miner operations: the language resource set,
 * localised titles for the miner list and the IP-change list, and the settings chosen for
 * firmware, password, LED, log, fan and work-mode actions. The constructor and change_language
 * both call set_language, which picks a ResourceManager and rebuilds the title collections from
 * it. change_language then walks a form's controls and replaces their text. The file also declares
 * the plain structs used elsewhere for miner data, MAC/IP pairs, firmware lists and IP slices.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;

namespace GarleTra
{
    // 程序各界面与矿机控制共用的数据
    public class ShareData
    {
        /// <summary>
        /// Replaced on each language change; all text lookups go through it.
        /// </summary>
        public ResourceManager res_language;
        public int language;

        public Dictionary<int, string> MinerlistColumn = new Dictionary<int, string>();
        public List<string> ChangeIPList = new List<string>();

        public List<string> ipSelectedMiners = new List<string>();
        public List<Hw_Fw> hwfwList;
        public string fwtype;
        public string filename;
        public string strFirmwareFile;
        public bool FwUpKpSt = true;
        public string chgpsd_old;
        public string chgpsd_new;
        public string LedSelect;
        public string LedBlinkCycle;

        public bool LogEnable = false;
        public bool keepdebugorg = true;
        public string SetLogLvl;
        /// <summary>
        /// Maps the level text "0" to "5" to the same number.
        /// </summary>
        public Dictionary<string, int> LogLevel = new Dictionary<string, int>()
        {
            {"0", 0}, {"1", 1}, {"2", 2}, {"3", 3}, {"4", 4}, {"5", 5}
        };

        public bool keepfanctrlorg = true;
        public bool AutoFan = true;
        public int targetTemp = 70;
        public int minFanSpeed = 35;

        public bool keepworkmode = true;
        public string ConfigMinerType;
        public string SetWorkMode;
        // 工作模式名称 -> BCmining
        public Dictionary<string, int> WorkMode_SIMBA = new Dictionary<string, int>()
        {
            {"Balance", 0}, {"Efficiency", 1}, {"Performance", 2}
        };
        // 工作模式名称 -> BCauto_tuning
        public Dictionary<string, int> WorkMode_B2S = new Dictionary<string, int>()
        {
            {"Balance", 1}, {"Efficiency", 3}, {"Performance", 4}
        };

        // 矿机列表的列，顺序与MinerProperty一致
        public static readonly string[] MinerlistColumnName = { "IP", "state", "type", "mode", "error", "hashRT", "hashAVG", "hashPH",
            "tempBoard", "tempMax", "tempMin", "tempAvg", "fanspeed", "fanduty", "duration", "volt", "macro",
            "pool1", "pool2", "pool3", "account1", "account2", "account3", "freq", "network", "swverion", "fwversion", "barcode", "mac" };
        /// <summary>
        /// Titles for this list are looked up as "ChangeIPList_" plus each name, in this order.
        /// </summary>
        private static readonly string[] ChangeIPListName = { "orgIP", "newIP", "result", "mac", "mask", "gate", "dns" };

        public ShareData(int lang)
        {
            language = lang;
            set_language(lang);
        }

        private void set_language(int lang)
        {
            // A lang of 1 selects language_en; every other value, including 0, selects
            // language_ch.
            res_language = (lang == 1) ? language_en.ResourceManager : language_ch.ResourceManager;

            // Clearing first lets set_language run again, because Dictionary.Add would throw on
            // keys already present.
            MinerlistColumn.Clear();
            // Key i is the position in MinerlistColumnName, so key 0 holds the title for "IP";
            // GetString returns null for a missing resource, which leaves a null title.
            for (int i = 0; i < MinerlistColumnName.Length; i++)
                MinerlistColumn.Add(i, res_language.GetString("minerlistcolumn_" + MinerlistColumnName[i]));

            ChangeIPList.Clear();
            foreach (string name in ChangeIPListName)
                ChangeIPList.Add(res_language.GetString("ChangeIPList_" + name));
        }

        // 按语言设置界面上所有控件的文字："string_" + 控件名
        public void change_language(Form form, int lang)
        {
            set_language(lang);
            // Titles are rebuilt before the control texts, so both come from the same resource
            // set.
            set_control_text(form.Controls);
        }

        private void set_control_text(Control.ControlCollection controls)
        {
            foreach (Control ct in controls)
            {
                // Controls without a "string_" resource keep their current text; the recursion
                // also covers controls nested inside containers.
                string str = res_language.GetString("string_" + ct.Name);
                if (str != null)
                    ct.Text = str;
                set_control_text(ct.Controls);
            }
        }
    }

    public struct MinerProperty
    {
        public string IP;
        public bool detected;
        public string status;
        public string type;
        public string workmode;
        public string ErrorCode;
        public string rthashrate;
        public string avhashrate;
        public string physicalhashrate;
        public string tempboard;
        public string tempMax;
        public string tempMin;
        public string tempAvg;
        public string fanspeed;
        public string fanduty;
        public string duration;
        public string corevolt;
        public string actmacro;
        public string pool1;
        public string pool2;
        public string pool3;
        public string account1;
        public string account2;
        public string account3;
        public string freq;
        public string network;
        public string accepted;
        public string rejected;
        public string hwerror;
        public string swversion;
        public string fwversion;
        public string hwversion;
        public string mac;
    }

    public struct MacIpPair
    {
        public string MacAddress;
        public string IpAddress;
    }
    /// <summary>
    /// FwNameList is not created here and stays null until it is assigned.
    /// </summary>
    public struct Hw_Fw
    {
        public string MinerName;
        public List<string> FwNameList;
    }
    /// <summary>
    /// IPRange compares these by value, so two slices with equal head and tail strings count as the
    /// same.
    /// </summary>
    public struct stIPRange
    {
        public string head;
        public string tail;
    }
}
