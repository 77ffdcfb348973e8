namespace GarleTra {
    /// <summary>
    ///   一個類別，用於查詢當地語系化字串等等...
    /// </summary>
    // 此類別是System.Resources.Tools.StronglyTypedResourceBuilder
    // 類別透過類似 ResGen 或 Visual Studio 的工具，
    // 會自動產生的。
    // 若要加入或移除成員，請編輯您的 .ResX 檔，
    // 然後重新執行 ResGen
    // (利用 /str 選項)，或重建您的 VS 專案。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class language_en {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal language_en() {
        }
        
        /// <summary>
        ///   傳回這個類別使用的快取的 ResourceManager 執行個體。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarleTra.language_en", typeof(language_en).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   覆寫目前執行緒的 CurrentUICulture 屬性，對象是所有
        ///   使用這個強式型別資源類別的資源查閱。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ChangeIPList_dns {
            get {
                return ResourceManager.GetString("ChangeIPList_dns", resourceCulture);
            }
        }
        
        internal static string ChangeIPList_gate {
            get {
                return ResourceManager.GetString("ChangeIPList_gate", resourceCulture);
            }
        }
        
        internal static string ChangeIPList_mac {
            get {
                return ResourceManager.GetString("ChangeIPList_mac", resourceCulture);
            }
        }
        
        internal static string ChangeIPList_mask {
            get {
                return ResourceManager.GetString("ChangeIPList_mask", resourceCulture);
            }
        }
        
        internal static string ChangeIPList_newIP {
            get {
                return ResourceManager.GetString("ChangeIPList_newIP", resourceCulture);
            }
        }
        
        internal static string ChangeIPList_orgIP {
            get {
                return ResourceManager.GetString("ChangeIPList_orgIP", resourceCulture);
            }
        }
        
        internal static string ChangeIPList_result {
            get {
                return ResourceManager.GetString("ChangeIPList_result", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_account1 {
            get {
                return ResourceManager.GetString("minerlistcolumn_account1", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_account2 {
            get {
                return ResourceManager.GetString("minerlistcolumn_account2", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_account3 {
            get {
                return ResourceManager.GetString("minerlistcolumn_account3", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_barcode {
            get {
                return ResourceManager.GetString("minerlistcolumn_barcode", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_duration {
            get {
                return ResourceManager.GetString("minerlistcolumn_duration", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_error {
            get {
                return ResourceManager.GetString("minerlistcolumn_error", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_fanduty {
            get {
                return ResourceManager.GetString("minerlistcolumn_fanduty", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_fanspeed {
            get {
                return ResourceManager.GetString("minerlistcolumn_fanspeed", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_freq {
            get {
                return ResourceManager.GetString("minerlistcolumn_freq", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_fwversion {
            get {
                return ResourceManager.GetString("minerlistcolumn_fwversion", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_hashAVG {
            get {
                return ResourceManager.GetString("minerlistcolumn_hashAVG", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_hashPH {
            get {
                return ResourceManager.GetString("minerlistcolumn_hashPH", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_hashRT {
            get {
                return ResourceManager.GetString("minerlistcolumn_hashRT", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_IP {
            get {
                return ResourceManager.GetString("minerlistcolumn_IP", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_mac {
            get {
                return ResourceManager.GetString("minerlistcolumn_mac", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_macro {
            get {
                return ResourceManager.GetString("minerlistcolumn_macro", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_mode {
            get {
                return ResourceManager.GetString("minerlistcolumn_mode", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_network {
            get {
                return ResourceManager.GetString("minerlistcolumn_network", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_pool1 {
            get {
                return ResourceManager.GetString("minerlistcolumn_pool1", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_pool2 {
            get {
                return ResourceManager.GetString("minerlistcolumn_pool2", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_pool3 {
            get {
                return ResourceManager.GetString("minerlistcolumn_pool3", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_state {
            get {
                return ResourceManager.GetString("minerlistcolumn_state", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_swverion {
            get {
                return ResourceManager.GetString("minerlistcolumn_swverion", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_tempAvg {
            get {
                return ResourceManager.GetString("minerlistcolumn_tempAvg", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_tempBoard {
            get {
                return ResourceManager.GetString("minerlistcolumn_tempBoard", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_tempMax {
            get {
                return ResourceManager.GetString("minerlistcolumn_tempMax", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_tempMin {
            get {
                return ResourceManager.GetString("minerlistcolumn_tempMin", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_type {
            get {
                return ResourceManager.GetString("minerlistcolumn_type", resourceCulture);
            }
        }
        
        internal static string minerlistcolumn_volt {
            get {
                return ResourceManager.GetString("minerlistcolumn_volt", resourceCulture);
            }
        }
        
        internal static string res_msg_askconfig_1 {
            get {
                return ResourceManager.GetString("res_msg_askconfig_1", resourceCulture);
            }
        }
        
        internal static string res_msg_askconfig_2 {
            get {
                return ResourceManager.GetString("res_msg_askconfig_2", resourceCulture);
            }
        }
        
        internal static string res_msg_asknewversion {
            get {
                return ResourceManager.GetString("res_msg_asknewversion", resourceCulture);
            }
        }
        
        internal static string res_msg_canNOTcnectserver {
            get {
                return ResourceManager.GetString("res_msg_canNOTcnectserver", resourceCulture);
            }
        }
        
        internal static string res_msg_changing {
            get {
                return ResourceManager.GetString("res_msg_changing", resourceCulture);
            }
        }
        
        internal static string res_msg_chgIP_1 {
            get {
                return ResourceManager.GetString("res_msg_chgIP_1", resourceCulture);
            }
        }
        
        internal static string res_msg_chgIP_2 {
            get {
                return ResourceManager.GetString("res_msg_chgIP_2", resourceCulture);
            }
        }
        
        internal static string res_msg_chgpd {
            get {
                return ResourceManager.GetString("res_msg_chgpd", resourceCulture);
            }
        }
        
        internal static string res_msg_chgpding {
            get {
                return ResourceManager.GetString("res_msg_chgpding", resourceCulture);
            }
        }
        
        internal static string res_msg_config {
            get {
                return ResourceManager.GetString("res_msg_config", resourceCulture);
            }
        }
        
        internal static string res_msg_config_done {
            get {
                return ResourceManager.GetString("res_msg_config_done", resourceCulture);
            }
        }
        
        internal static string res_msg_configing {
            get {
                return ResourceManager.GetString("res_msg_configing", resourceCulture);
            }
        }
        
        internal static string res_msg_control_done_2 {
            get {
                return ResourceManager.GetString("res_msg_control_done_2", resourceCulture);
            }
        }
        
        internal static string res_msg_control_done_3 {
            get {
                return ResourceManager.GetString("res_msg_control_done_3", resourceCulture);
            }
        }
        
        internal static string res_msg_control_done_4 {
            get {
                return ResourceManager.GetString("res_msg_control_done_4", resourceCulture);
            }
        }
        
        internal static string res_msg_control_done_5 {
            get {
                return ResourceManager.GetString("res_msg_control_done_5", resourceCulture);
            }
        }
        
        internal static string res_msg_detectnewIP {
            get {
                return ResourceManager.GetString("res_msg_detectnewIP", resourceCulture);
            }
        }
        
        internal static string res_msg_dhcp {
            get {
                return ResourceManager.GetString("res_msg_dhcp", resourceCulture);
            }
        }
        
        internal static string res_msg_diffnewpwd {
            get {
                return ResourceManager.GetString("res_msg_diffnewpwd", resourceCulture);
            }
        }
        
        internal static string res_msg_duplicateIP_1 {
            get {
                return ResourceManager.GetString("res_msg_duplicateIP_1", resourceCulture);
            }
        }
        
        internal static string res_msg_duplicateIP_2 {
            get {
                return ResourceManager.GetString("res_msg_duplicateIP_2", resourceCulture);
            }
        }
        
        internal static string res_msg_dwload_done {
            get {
                return ResourceManager.GetString("res_msg_dwload_done", resourceCulture);
            }
        }
        
        internal static string res_msg_dwload_fail {
            get {
                return ResourceManager.GetString("res_msg_dwload_fail", resourceCulture);
            }
        }
        
        internal static string res_msg_dwload_to {
            get {
                return ResourceManager.GetString("res_msg_dwload_to", resourceCulture);
            }
        }
        
        internal static string res_msg_error {
            get {
                return ResourceManager.GetString("res_msg_error", resourceCulture);
            }
        }
        
        internal static string res_msg_errorwhenwritedebugfile {
            get {
                return ResourceManager.GetString("res_msg_errorwhenwritedebugfile", resourceCulture);
            }
        }
        
        internal static string res_msg_exporterror {
            get {
                return ResourceManager.GetString("res_msg_exporterror", resourceCulture);
            }
        }
        
        internal static string res_msg_exportfail {
            get {
                return ResourceManager.GetString("res_msg_exportfail", resourceCulture);
            }
        }
        
        internal static string res_msg_failtodetectnewIP {
            get {
                return ResourceManager.GetString("res_msg_failtodetectnewIP", resourceCulture);
            }
        }
        
        internal static string res_msg_filesaveto {
            get {
                return ResourceManager.GetString("res_msg_filesaveto", resourceCulture);
            }
        }
        
        internal static string res_msg_fillpoolfromminer {
            get {
                return ResourceManager.GetString("res_msg_fillpoolfromminer", resourceCulture);
            }
        }
        
        internal static string res_msg_findnewversion {
            get {
                return ResourceManager.GetString("res_msg_findnewversion", resourceCulture);
            }
        }
        
        internal static string res_msg_fwdownloadfail {
            get {
                return ResourceManager.GetString("res_msg_fwdownloadfail", resourceCulture);
            }
        }
        
        internal static string res_msg_fwdownloading {
            get {
                return ResourceManager.GetString("res_msg_fwdownloading", resourceCulture);
            }
        }
        
        internal static string res_msg_fwup {
            get {
                return ResourceManager.GetString("res_msg_fwup", resourceCulture);
            }
        }
        
        internal static string res_msg_fwup_complate {
            get {
                return ResourceManager.GetString("res_msg_fwup_complate", resourceCulture);
            }
        }
        
        internal static string res_msg_fwuping {
            get {
                return ResourceManager.GetString("res_msg_fwuping", resourceCulture);
            }
        }
        
        internal static string res_msg_fwuping_note {
            get {
                return ResourceManager.GetString("res_msg_fwuping_note", resourceCulture);
            }
        }
        
        internal static string res_msg_getlog {
            get {
                return ResourceManager.GetString("res_msg_getlog", resourceCulture);
            }
        }
        
        internal static string res_msg_getloging {
            get {
                return ResourceManager.GetString("res_msg_getloging", resourceCulture);
            }
        }
        
        internal static string res_msg_inputpwdidle {
            get {
                return ResourceManager.GetString("res_msg_inputpwdidle", resourceCulture);
            }
        }
        
        internal static string res_msg_inputwrong {
            get {
                return ResourceManager.GetString("res_msg_inputwrong", resourceCulture);
            }
        }
        
        internal static string res_msg_inputwrongDNS {
            get {
                return ResourceManager.GetString("res_msg_inputwrongDNS", resourceCulture);
            }
        }
        
        internal static string res_msg_inputwronggate {
            get {
                return ResourceManager.GetString("res_msg_inputwronggate", resourceCulture);
            }
        }
        
        internal static string res_msg_inputwrongIP {
            get {
                return ResourceManager.GetString("res_msg_inputwrongIP", resourceCulture);
            }
        }
        
        internal static string res_msg_inputwrongmask {
            get {
                return ResourceManager.GetString("res_msg_inputwrongmask", resourceCulture);
            }
        }
        
        internal static string res_msg_iprangealreadythere {
            get {
                return ResourceManager.GetString("res_msg_iprangealreadythere", resourceCulture);
            }
        }
        
        internal static string res_msg_no_fw {
            get {
                return ResourceManager.GetString("res_msg_no_fw", resourceCulture);
            }
        }
        
        internal static string res_msg_oldnewsamepwd {
            get {
                return ResourceManager.GetString("res_msg_oldnewsamepwd", resourceCulture);
            }
        }
        
        internal static string res_msg_poweroff {
            get {
                return ResourceManager.GetString("res_msg_poweroff", resourceCulture);
            }
        }
        
        internal static string res_msg_poweroffing {
            get {
                return ResourceManager.GetString("res_msg_poweroffing", resourceCulture);
            }
        }
        
        internal static string res_msg_preparing {
            get {
                return ResourceManager.GetString("res_msg_preparing", resourceCulture);
            }
        }
        
        internal static string res_msg_reboot {
            get {
                return ResourceManager.GetString("res_msg_reboot", resourceCulture);
            }
        }
        
        internal static string res_msg_rebooting {
            get {
                return ResourceManager.GetString("res_msg_rebooting", resourceCulture);
            }
        }
        
        internal static string res_msg_sameIP {
            get {
                return ResourceManager.GetString("res_msg_sameIP", resourceCulture);
            }
        }
        
        internal static string res_msg_scan_1 {
            get {
                return ResourceManager.GetString("res_msg_scan_1", resourceCulture);
            }
        }
        
        internal static string res_msg_scan_2 {
            get {
                return ResourceManager.GetString("res_msg_scan_2", resourceCulture);
            }
        }
        
        internal static string res_msg_scan_3 {
            get {
                return ResourceManager.GetString("res_msg_scan_3", resourceCulture);
            }
        }
        
        internal static string res_msg_scan_4 {
            get {
                return ResourceManager.GetString("res_msg_scan_4", resourceCulture);
            }
        }
        
        internal static string res_msg_selectfanctrl {
            get {
                return ResourceManager.GetString("res_msg_selectfanctrl", resourceCulture);
            }
        }
        
        internal static string res_msg_selectfw {
            get {
                return ResourceManager.GetString("res_msg_selectfw", resourceCulture);
            }
        }
        
        internal static string res_msg_selectfwidle {
            get {
                return ResourceManager.GetString("res_msg_selectfwidle", resourceCulture);
            }
        }
        
        internal static string res_msg_selectgoodminer {
            get {
                return ResourceManager.GetString("res_msg_selectgoodminer", resourceCulture);
            }
        }
        
        internal static string res_msg_selectIPrange {
            get {
                return ResourceManager.GetString("res_msg_selectIPrange", resourceCulture);
            }
        }
        
        internal static string res_msg_selectminer {
            get {
                return ResourceManager.GetString("res_msg_selectminer", resourceCulture);
            }
        }
        
        internal static string res_msg_selectmode {
            get {
                return ResourceManager.GetString("res_msg_selectmode", resourceCulture);
            }
        }
        
        internal static string res_msg_stopmine {
            get {
                return ResourceManager.GetString("res_msg_stopmine", resourceCulture);
            }
        }
        
        internal static string res_msg_stopmining {
            get {
                return ResourceManager.GetString("res_msg_stopmining", resourceCulture);
            }
        }
        
        internal static string res_msg_thisminerpoolinfoerror {
            get {
                return ResourceManager.GetString("res_msg_thisminerpoolinfoerror", resourceCulture);
            }
        }
        
        internal static string res_msg_wrongfirmwarepath {
            get {
                return ResourceManager.GetString("res_msg_wrongfirmwarepath", resourceCulture);
            }
        }
        
        internal static string res_s_complate {
            get {
                return ResourceManager.GetString("res_s_complate", resourceCulture);
            }
        }
        
        internal static string res_s_day {
            get {
                return ResourceManager.GetString("res_s_day", resourceCulture);
            }
        }
        
        internal static string res_s_fail {
            get {
                return ResourceManager.GetString("res_s_fail", resourceCulture);
            }
        }
        
        internal static string res_s_fw {
            get {
                return ResourceManager.GetString("res_s_fw", resourceCulture);
            }
        }
        
        internal static string res_s_fwselect {
            get {
                return ResourceManager.GetString("res_s_fwselect", resourceCulture);
            }
        }
        
        internal static string res_s_hash {
            get {
                return ResourceManager.GetString("res_s_hash", resourceCulture);
            }
        }
        
        internal static string res_s_hour {
            get {
                return ResourceManager.GetString("res_s_hour", resourceCulture);
            }
        }
        
        internal static string res_s_minute {
            get {
                return ResourceManager.GetString("res_s_minute", resourceCulture);
            }
        }
        
        internal static string res_s_scaning {
            get {
                return ResourceManager.GetString("res_s_scaning", resourceCulture);
            }
        }
        
        internal static string res_s_sdr {
            get {
                return ResourceManager.GetString("res_s_sdr", resourceCulture);
            }
        }
        
        internal static string res_s_second {
            get {
                return ResourceManager.GetString("res_s_second", resourceCulture);
            }
        }
        
        internal static string res_s_setting {
            get {
                return ResourceManager.GetString("res_s_setting", resourceCulture);
            }
        }
        
        internal static string res_s_stopscan {
            get {
                return ResourceManager.GetString("res_s_stopscan", resourceCulture);
            }
        }
        
        internal static string res_s_temperature {
            get {
                return ResourceManager.GetString("res_s_temperature", resourceCulture);
            }
        }
        
        internal static string res_s_warn {
            get {
                return ResourceManager.GetString("res_s_warn", resourceCulture);
            }
        }
        
        internal static string string_button_autoscan {
            get {
                return ResourceManager.GetString("string_button_autoscan", resourceCulture);
            }
        }
        
        internal static string string_button_cancel {
            get {
                return ResourceManager.GetString("string_button_cancel", resourceCulture);
            }
        }
        
        internal static string string_button_chgpaswd {
            get {
                return ResourceManager.GetString("string_button_chgpaswd", resourceCulture);
            }
        }
        
        internal static string string_button_DHCP {
            get {
                return ResourceManager.GetString("string_button_DHCP", resourceCulture);
            }
        }
        
        internal static string string_button_download {
            get {
                return ResourceManager.GetString("string_button_download", resourceCulture);
            }
        }
        
        internal static string string_button_exlog {
            get {
                return ResourceManager.GetString("string_button_exlog", resourceCulture);
            }
        }
        
        internal static string string_button_export {
            get {
                return ResourceManager.GetString("string_button_export", resourceCulture);
            }
        }
        
        internal static string string_button_firmwareupdate {
            get {
                return ResourceManager.GetString("string_button_firmwareupdate", resourceCulture);
            }
        }
        
        internal static string string_button_IPAuto {
            get {
                return ResourceManager.GetString("string_button_IPAuto", resourceCulture);
            }
        }
        
        internal static string string_button_led {
            get {
                return ResourceManager.GetString("string_button_led", resourceCulture);
            }
        }
        
        internal static string string_button_minerconfig {
            get {
                return ResourceManager.GetString("string_button_minerconfig", resourceCulture);
            }
        }
        
        internal static string string_button_ok {
            get {
                return ResourceManager.GetString("string_button_ok", resourceCulture);
            }
        }
        
        internal static string string_button_reboot {
            get {
                return ResourceManager.GetString("string_button_reboot", resourceCulture);
            }
        }
        
        internal static string string_button_scan {
            get {
                return ResourceManager.GetString("string_button_scan", resourceCulture);
            }
        }
        
        internal static string string_button_scansp {
            get {
                return ResourceManager.GetString("string_button_scansp", resourceCulture);
            }
        }
        
        internal static string string_button_setIP {
            get {
                return ResourceManager.GetString("string_button_setIP", resourceCulture);
            }
        }
        
        internal static string string_button_start {
            get {
                return ResourceManager.GetString("string_button_start", resourceCulture);
            }
        }
        
        internal static string string_button_stopminer {
            get {
                return ResourceManager.GetString("string_button_stopminer", resourceCulture);
            }
        }
        
        internal static string string_checkBox_autochange {
            get {
                return ResourceManager.GetString("string_checkBox_autochange", resourceCulture);
            }
        }
        
        internal static string string_checkBox_csvupload {
            get {
                return ResourceManager.GetString("string_checkBox_csvupload", resourceCulture);
            }
        }
        
        internal static string string_checkBox_fanctrl {
            get {
                return ResourceManager.GetString("string_checkBox_fanctrl", resourceCulture);
            }
        }
        
        internal static string string_checkBox_goodmineronly {
            get {
                return ResourceManager.GetString("string_checkBox_goodmineronly", resourceCulture);
            }
        }
        
        internal static string string_checkBox_keeporgdebug {
            get {
                return ResourceManager.GetString("string_checkBox_keeporgdebug", resourceCulture);
            }
        }
        
        internal static string string_checkBox_keepsetting {
            get {
                return ResourceManager.GetString("string_checkBox_keepsetting", resourceCulture);
            }
        }
        
        internal static string string_checkBox_LogFileEn {
            get {
                return ResourceManager.GetString("string_checkBox_LogFileEn", resourceCulture);
            }
        }
        
        internal static string string_checkBox_pool1 {
            get {
                return ResourceManager.GetString("string_checkBox_pool1", resourceCulture);
            }
        }
        
        internal static string string_checkBox_pool2 {
            get {
                return ResourceManager.GetString("string_checkBox_pool2", resourceCulture);
            }
        }
        
        internal static string string_checkBox_pool3 {
            get {
                return ResourceManager.GetString("string_checkBox_pool3", resourceCulture);
            }
        }
        
        internal static string string_checkBox_workmode {
            get {
                return ResourceManager.GetString("string_checkBox_workmode", resourceCulture);
            }
        }
        
        internal static string string_groupBox_debug {
            get {
                return ResourceManager.GetString("string_groupBox_debug", resourceCulture);
            }
        }
        
        internal static string string_groupBox_mineracc {
            get {
                return ResourceManager.GetString("string_groupBox_mineracc", resourceCulture);
            }
        }
        
        internal static string string_label_account1 {
            get {
                return ResourceManager.GetString("string_label_account1", resourceCulture);
            }
        }
        
        internal static string string_label_account2 {
            get {
                return ResourceManager.GetString("string_label_account2", resourceCulture);
            }
        }
        
        internal static string string_label_account3 {
            get {
                return ResourceManager.GetString("string_label_account3", resourceCulture);
            }
        }
        
        internal static string string_label_autoscantime {
            get {
                return ResourceManager.GetString("string_label_autoscantime", resourceCulture);
            }
        }
        
        internal static string string_label_chgipstatus {
            get {
                return ResourceManager.GetString("string_label_chgipstatus", resourceCulture);
            }
        }
        
        internal static string string_label_columnshow {
            get {
                return ResourceManager.GetString("string_label_columnshow", resourceCulture);
            }
        }
        
        internal static string string_label_fd_message {
            get {
                return ResourceManager.GetString("string_label_fd_message", resourceCulture);
            }
        }
        
        internal static string string_label_freq {
            get {
                return ResourceManager.GetString("string_label_freq", resourceCulture);
            }
        }
        
        internal static string string_label_fwfile {
            get {
                return ResourceManager.GetString("string_label_fwfile", resourceCulture);
            }
        }
        
        internal static string string_label_indicate {
            get {
                return ResourceManager.GetString("string_label_indicate", resourceCulture);
            }
        }
        
        internal static string string_label_IP_range {
            get {
                return ResourceManager.GetString("string_label_IP_range", resourceCulture);
            }
        }
        
        internal static string string_label_iphead {
            get {
                return ResourceManager.GetString("string_label_iphead", resourceCulture);
            }
        }
        
        internal static string string_label_iprange {
            get {
                return ResourceManager.GetString("string_label_iprange", resourceCulture);
            }
        }
        
        internal static string string_label_iprangeremark {
            get {
                return ResourceManager.GetString("string_label_iprangeremark", resourceCulture);
            }
        }
        
        internal static string string_label_iptail {
            get {
                return ResourceManager.GetString("string_label_iptail", resourceCulture);
            }
        }
        
        internal static string string_label_led_sec {
            get {
                return ResourceManager.GetString("string_label_led_sec", resourceCulture);
            }
        }
        
        internal static string string_label_ledcycle {
            get {
                return ResourceManager.GetString("string_label_ledcycle", resourceCulture);
            }
        }
        
        internal static string string_label_ledsel {
            get {
                return ResourceManager.GetString("string_label_ledsel", resourceCulture);
            }
        }
        
        internal static string string_label_minertype {
            get {
                return ResourceManager.GetString("string_label_minertype", resourceCulture);
            }
        }
        
        internal static string string_label_minfanspeed {
            get {
                return ResourceManager.GetString("string_label_minfanspeed", resourceCulture);
            }
        }
        
        internal static string string_label_netgate {
            get {
                return ResourceManager.GetString("string_label_netgate", resourceCulture);
            }
        }
        
        internal static string string_label_netmask {
            get {
                return ResourceManager.GetString("string_label_netmask", resourceCulture);
            }
        }
        
        internal static string string_label_new_password {
            get {
                return ResourceManager.GetString("string_label_new_password", resourceCulture);
            }
        }
        
        internal static string string_label_new_password_conf {
            get {
                return ResourceManager.GetString("string_label_new_password_conf", resourceCulture);
            }
        }
        
        internal static string string_label_nextip {
            get {
                return ResourceManager.GetString("string_label_nextip", resourceCulture);
            }
        }
        
        internal static string string_label_org_password {
            get {
                return ResourceManager.GetString("string_label_org_password", resourceCulture);
            }
        }
        
        internal static string string_label_scanresult {
            get {
                return ResourceManager.GetString("string_label_scanresult", resourceCulture);
            }
        }
        
        internal static string string_label_scantimeout {
            get {
                return ResourceManager.GetString("string_label_scantimeout", resourceCulture);
            }
        }
        
        internal static string string_label_sec1 {
            get {
                return ResourceManager.GetString("string_label_sec1", resourceCulture);
            }
        }
        
        internal static string string_label_sec2 {
            get {
                return ResourceManager.GetString("string_label_sec2", resourceCulture);
            }
        }
        
        internal static string string_label_staticip_indicate {
            get {
                return ResourceManager.GetString("string_label_staticip_indicate", resourceCulture);
            }
        }
        
        internal static string string_label_suffix1 {
            get {
                return ResourceManager.GetString("string_label_suffix1", resourceCulture);
            }
        }
        
        internal static string string_label_suffix2 {
            get {
                return ResourceManager.GetString("string_label_suffix2", resourceCulture);
            }
        }
        
        internal static string string_label_suffix3 {
            get {
                return ResourceManager.GetString("string_label_suffix3", resourceCulture);
            }
        }
        
        internal static string string_label_temptarget {
            get {
                return ResourceManager.GetString("string_label_temptarget", resourceCulture);
            }
        }
        
        internal static string string_label_type {
            get {
                return ResourceManager.GetString("string_label_type", resourceCulture);
            }
        }
        
        internal static string string_label_version {
            get {
                return ResourceManager.GetString("string_label_version", resourceCulture);
            }
        }
        
        internal static string string_label_webpwd {
            get {
                return ResourceManager.GetString("string_label_webpwd", resourceCulture);
            }
        }
        
        internal static string string_label_webuser {
            get {
                return ResourceManager.GetString("string_label_webuser", resourceCulture);
            }
        }
        
        internal static string string_label_workmode {
            get {
                return ResourceManager.GetString("string_label_workmode", resourceCulture);
            }
        }
        
        internal static string string_radioButton_autotuning {
            get {
                return ResourceManager.GetString("string_radioButton_autotuning", resourceCulture);
            }
        }
        
        internal static string string_radioButton_fanauto {
            get {
                return ResourceManager.GetString("string_radioButton_fanauto", resourceCulture);
            }
        }
        
        internal static string string_radioButton_fanduty {
            get {
                return ResourceManager.GetString("string_radioButton_fanduty", resourceCulture);
            }
        }
        
        internal static string string_radioButton_green {
            get {
                return ResourceManager.GetString("string_radioButton_green", resourceCulture);
            }
        }
        
        internal static string string_radioButton_manualfreq {
            get {
                return ResourceManager.GetString("string_radioButton_manualfreq", resourceCulture);
            }
        }
        
        internal static string string_radioButton_red {
            get {
                return ResourceManager.GetString("string_radioButton_red", resourceCulture);
            }
        }
    }
}
