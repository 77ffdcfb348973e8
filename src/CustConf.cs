using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Security.Permissions;

namespace GarleTra
{
    public class CustConf  //define class name is CustConf
    {
        private LogFile debugfile;
        private System.Configuration.Configuration config;

        //define default value for default pool and account
        private Dictionary<string, string> DefaultConf =
        new Dictionary<string, string>()
        {
            {"Pool_1", "stratum+tcp://cn02.stratum.slushpool.eu:3333"},
            {"Pool_2", "stratum+tcp://cn03.stratum.slushpool.eu:3333"},
            {"Pool_3", "stratum+tcp://cn.stratum.slushpool.eu:3333"},
            {"Account_1", "MelroFen"},
            {"Account_2", "MelroFen"},
            {"Account_3", "MelroFen"},
            {"suffix1", ""},
            {"suffix2", ""},
            {"suffix3", ""},
            {"IPADD_remark", ""},
            {"ChgIP_Next", "192.168.188.188"},
            {"ChgIP_Mask", "255.255.255.0"},
            {"ChgIP_Gate", "1.1.1.1"},
            {"ChgIP_DNS", "114.114.114.114"},
            {"IPRange", "true#192.168.10.10~254;false#lab_s:192.168.2.100~254;"},
            {"FWup_Path", "" },
            {"webuser", "root"},
            {"webpwd", "root"},
            {"UploadCSV_En", "yes"},
            {"UpdateServer", "http://203.0.113.10:8099/pub/"}
        };
        //default value for auto scan time
        private Dictionary<string, int> DefaultValue =
        new Dictionary<string, int>()
        {
            {"AutoScanTime", (5*60)},
            {"ScanTimeOut", 3}
        };
        public string noInit = "No Init Value";
        public CustConf(LogFile df)  //the function name is the same with class name is __constructor__
        {
            //open garletra.config and store it in config variable
            string fileName = "garletra.config";
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = fileName;
            config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            debugfile = df;

        }
        //write config file
        public void flush()
        {
            try
            {
                config.Save(ConfigurationSaveMode.Modified); //save as Modified status
                ConfigurationManager.RefreshSection("appSettings");  //reload the appSettings section
            }
            catch (Exception ex)
            {
                Console.WriteLine("Write Config File Error : " + ex.Message); //print error log to debug
                debugfile.exceptionwrite("Write Config File Error : " + ex.Message);
            }
        }
        private string get_string(string strKey)
        {
            string Str;

            if (!DefaultConf.TryGetValue(strKey, out Str) )
            {
                Str = noInit;
            }

            foreach (string key in config.AppSettings.Settings.AllKeys)
            {

                if (key == strKey) //found key is the same as input key
                {
                    Str = config.AppSettings.Settings[strKey].Value; //get value from garletra.config file
                   
                }
            }
            return Str;
        }
        private void set_string(string strKey, string value)
        {
            //delete if the same key exist
            foreach (string key in config.AppSettings.Settings.AllKeys)
            {
                if (key == strKey)
                {
                    config.AppSettings.Settings.Remove(strKey);
                }
            }
           //add a new item into list
            config.AppSettings.Settings.Add(strKey, value);

        }
        private int get_int(string strKey)
        {
            int Value = 0;
            int defaultvalue;

            DefaultValue.TryGetValue(strKey, out defaultvalue); //get the default value if the key is missing in config file
            Value = defaultvalue;

            foreach (string key in config.AppSettings.Settings.AllKeys)
            {

                if (key == strKey)//found key is the same as input key
                {
                    try
                    {
                        Value = int.Parse(config.AppSettings.Settings[strKey].Value); //get value from garletra.config file
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error value in config file : "+ strKey);
                        debugfile.exceptionwrite(ex.Message + " Error value in config file : " + strKey);
                    }
                }
            }

            return Value;
        }
        private void set_int(string strKey, int value)
        {
            //delete if the same key exist
            foreach (string key in config.AppSettings.Settings.AllKeys)
            {
                if (key == strKey)
                {
                    config.AppSettings.Settings.Remove(strKey);
                }
            }
            //add a new item into list
            config.AppSettings.Settings.Add(strKey, value.ToString());

        }
        private bool get_bool(string strKey)
        {
            bool Value = false;

            foreach (string key in config.AppSettings.Settings.AllKeys)
            {

                if (key == strKey)//found key is the same as input key
                {
                     
                      Value = bool.Parse(config.AppSettings.Settings[strKey].Value); //get value from garletra.config file
                    
                }
            }

            return Value;
        }
        private void set_bool(string strKey, bool value)
        {
            //delete if the same key exist
            foreach (string key in config.AppSettings.Settings.AllKeys)
            {
                if (key == strKey)
                {
                    config.AppSettings.Settings.Remove(strKey);
                }
            }
            //add a new item into list
            config.AppSettings.Settings.Add(strKey, value.ToString());

        }

        /// <summary> <br/> 
        /// get or set attribute for pool1 address 
        /// </summary>
        public string Pool_1
        {
            get { return get_string("Pool_1"); }
            set { set_string("Pool_1", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool2 address 
        /// </summary>
        public string Pool_2
        {
            get { return get_string("Pool_2"); }
            set { set_string("Pool_2", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool3 address 
        /// </summary>
        public string Pool_3
        {
            get { return get_string("Pool_3"); }
            set { set_string("Pool_3", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool1 account 
        /// </summary>
        public string Account_1
        {
            get { return get_string("Account_1"); }
            set { set_string("Account_1", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool2 account 
        /// </summary>
        public string Account_2
        {
            get { return get_string("Account_2"); }
            set { set_string("Account_2", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool3 account 
        /// </summary>
        public string Account_3
        {
            get { return get_string("Account_3"); }
            set { set_string("Account_3", value); }
        }

        /// <summary> <br/> 
        /// get or set attribute for pool1 default suffix  
        /// </summary>
        public string suffix1
        {
            get { return get_string("suffix1"); }
            set { set_string("suffix1", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool2 default suffix  
        /// </summary>
        public string suffix2
        {
            get { return get_string("suffix2"); }
            set { set_string("suffix2", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool3 default suffix  
        /// </summary>
        public string suffix3
        {
            get { return get_string("suffix3"); }
            set { set_string("suffix3", value); }
        }

        ///pool selection
        /// <summary> <br/> 
        /// get or set attribute for pool1 selection 
        /// </summary>
        public bool PoolSel_1
        {
            get { return get_bool("PoolSel_1"); }
            set { set_bool("PoolSel_1", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool2 selection 
        /// </summary>
        public bool PoolSel_2
        {
            get { return get_bool("PoolSel_2"); }
            set { set_bool("PoolSel_2", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool3 selection 
        /// </summary>
        public bool PoolSel_3
        {
            get { return get_bool("PoolSel_3"); }
            set { set_bool("PoolSel_3", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool1 none radiobtn selection 
        /// </summary>
        public bool suffix_none_1
        {
            get { return get_bool("suffix_none_1"); }
            set { set_bool("suffix_none_1", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool2 none radiobtn selection 
        /// </summary>
        public bool suffix_none_2
        {
            get { return get_bool("suffix_none_2"); }
            set { set_bool("suffix_none_2", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool3 none radiobtn selection 
        /// </summary>
        public bool suffix_none_3
        {
            get { return get_bool("suffix_none_3"); }
            set { set_bool("suffix_none_3", value); }
        }

        /// <summary> <br/> 
        /// get or set attribute for pool1 keep current radiobtn selection 
        /// </summary>
        public bool suffix_keep_1
        {
            get { return get_bool("suffix_keep_1"); }
            set { set_bool("suffix_keep_1", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool2 keep current radiobtn selection 
        /// </summary>
        public bool suffix_keep_2
        {
            get { return get_bool("suffix_keep_2"); }
            set { set_bool("suffix_keep_2", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool3 keep current radiobtn selection 
        /// </summary>
        public bool suffix_keep_3
        {
            get { return get_bool("suffix_keep_3"); }
            set { set_bool("suffix_keep_3", value); }
        }

        /// <summary> <br/> 
        /// get or set attribute for pool1 miner IP radiobtn selection 
        /// </summary>
        public bool suffix_ip_1
        {
            get { return get_bool("suffix_ip_1"); }
            set { set_bool("suffix_ip_1", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool2 miner ip radiobtn selection 
        /// </summary>
        public bool suffix_ip_2
        {
            get { return get_bool("suffix_ip_2"); }
            set { set_bool("suffix_ip_2", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for pool3 miner ip radiobtn selection 
        /// </summary>
        public bool suffix_ip_3
        {
            get { return get_bool("suffix_ip_3"); }
            set { set_bool("suffix_ip_3", value); }
        }

        public bool goodmineronly
        {
            get { return get_bool("goodmineronly"); }
            set { set_bool("goodmineronly", value); }
        }

        /// <summary> <br/> 
        /// get or set attribute for auto scan interval time
        /// </summary>
        public int autoscantime
        {
            get { return get_int("AutoScanTime"); }
            set { set_int("AutoScanTime", value); }
        }

        public int scantimeout
        {
            get { return get_int("ScanTimeOut"); }
            set { set_int("ScanTimeOut", value); }
        }

        /// <summary> <br/> 
        /// get or set attribute for IP address header
        /// </summary>
        public int ipadd_1
        {
            get { return get_int("IPADD_1"); }
            set { set_int("IPADD_1", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for IP address header
        /// </summary>
        public int ipadd_2
        {
            get { return get_int("IPADD_2"); }
            set { set_int("IPADD_2", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for IP address header
        /// </summary>
        public int ipadd_3_head
        {
            get { return get_int("IPADD_3_head"); }
            set { set_int("IPADD_3_head", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for IP address tail
        /// </summary>
        public int ipadd_3_tail
        {
            get { return get_int("IPADD_3_tail"); }
            set { set_int("IPADD_3_tail", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for IP address header
        /// </summary>
        public int ipadd_4_head
        {
            get { return get_int("IPADD_4_head"); }
            set { set_int("IPADD_4_head", value); }
        }
        /// <summary> <br/> 
        /// get or set attribute for IP address tail
        /// </summary>
        public int ipadd_4_tail
        {
            get { return get_int("IPADD_4_tail"); }
            set { set_int("IPADD_4_tail", value); }
        }

        public string ipadd_remark
        {
            get { return get_string("IPADD_remark"); }
            set { set_string("IPADD_remark", value); }
        }



        /// <summary> <br/> 
        /// get or set attribute for autochange IP address
        /// </summary>
        public bool chgip_auto
        {
            get { return get_bool("ChgIP_Auto"); }
            set { set_bool("ChgIP_Auto", value); }
        }
        public string chgip_next
        {
            get { return get_string("ChgIP_Next"); }
            set { set_string("ChgIP_Next", value); }
        }
        public string chgip_mask
        {
            get { return get_string("ChgIP_Mask"); }
            set { set_string("ChgIP_Mask", value); }
        }
        public string chgip_gate
        {
            get { return get_string("ChgIP_Gate"); }
            set { set_string("ChgIP_Gate", value); }
        }

        public string chgip_dns
        {
            get { return get_string("ChgIP_DNS"); }
            set { set_string("ChgIP_DNS", value); }
        }
        public string iprange
        {
            get { return get_string("IPRange"); }
            set { set_string("IPRange", value); }
        }

        public bool fwupd_kpst
        {
            get { return get_bool("FWup_Kpst"); }
            set { set_bool("FWup_Kpst", value); }
        }

        public string fwupd_path
        {
            get { return get_string("FWup_Path"); }
            set { set_string("FWup_Path", value); }
        }

        public string column_checked
        {
            get { return get_string("Column_Checked"); }
            set { set_string("Column_Checked", value); }
        }

        public string webuser
        {
            get { return get_string("webuser"); }
            set { set_string("webuser", value); }
        }
        public string webpwd
        {
            get { return get_string("webpwd"); }
            set { set_string("webpwd", value); }
        }
        public bool logfileenable
        {
            get { return get_bool("LogFile_En"); }
            set { set_bool("LogFile_En", value); }
        }

        public string csvuploaden
        {
            get { return get_string("UploadCSV_En"); }
            set { set_string("UploadCSV_En", value); }
        }

        public string updateserver
        {
            get { return get_string("UpdateServer"); }
            set { set_string("UpdateServer", value); }
        }

        public int language
        {
            get { return get_int("UI_Language"); }
            set { set_int("UI_Language", value); }
        }
    }
}
