/*
 * Plain settable data holders for miner configuration: PoolInfo carries an array of Pool entries
 * (url, user, pass) plus API, debug and BC-prefixed settings, and SysInfo carries identity and
 * mode fields.
 */
namespace GarleTra
{
    public class PoolInfo
    {
        public Pool[] pools { get; set; }
        /// <summary>
        /// apilisten and debug are bools, while every BC-prefixed setting below is held as a
        /// string, even those whose names suggest numbers.
        /// </summary>
        public bool apilisten { get; set; }
        public string apiallow { get; set; }
        public bool debug { get; set; }
        public string BCdebug_lvl { get; set; }
        public string BCauto_fan { get; set; }
        public string BCtemp_target { get; set; }
        public string BCfan_limit { get; set; }
        public string BCmining { get; set; }
        public string BCauto_tuning { get; set; }
        public string BCFreq { get; set; }
        public string BCVoltCeil { get; set; }
        public string BCVoltFloor { get; set; }
        public string BCplug { get; set; }
    }
    public class SysInfo
    {
        public string minertype { get; set; }
        public string nettype { get; set; }
        public string macaddr { get; set; }
        /// <summary>
        /// BCauto_tuning and BCmining also appear on PoolInfo, with the same string type.
        /// </summary>
        public string BCauto_tuning { get; set; }
        public string BCmining { get; set; }
    }
    public class Pool
    {
        public string url { get; set; }
        public string user { get; set; }
        public string pass { get; set; }
    }
}
