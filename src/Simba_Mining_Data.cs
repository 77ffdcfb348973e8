/*
 * These types hold the data from miner API replies: one summary reply made of a status array and
 * SUMMARY records, and two stats replies whose STATS arrays hold per-chain readings. Only the
 * summary types carry DataContract and DataMember attributes, so a DataContract serializer reads
 * just their marked members. The other classes are plain settable properties. Simba_summary_STATUS
 * is the status element type shared by all three reply classes.
 */
using System;
using System.Runtime.Serialization;

namespace GarleTra
{
    [DataContract]
    public class Simba_cgmapi_summary
    {
        /// <summary>
        /// DataMember sets no Name, so the serializer matches keys to these property names exactly,
        /// including case, such as STATUS, SUMMARY and id.
        /// </summary>
        [DataMember] public Simba_summary_STATUS[] STATUS { get; set; }
        [DataMember] public Simba_cgmapi_SUMMARY[] SUMMARY { get; set; }
        [DataMember] public int id { get; set; }
    }

    [DataContract]
    public class Simba_summary_STATUS
    {
        [DataMember] public string STATUS { get; set; }
        [DataMember] public int When { get; set; }
        [DataMember] public int Code { get; set; }
        [DataMember] public string Msg { get; set; }
        [DataMember] public string Description { get; set; }
    }

    [DataContract]
    public class Simba_cgmapi_SUMMARY
    {
        /// <summary>
        /// Most counters here are int, so a value outside Int32 range fails conversion. LocalWork
        /// and BestShare are long, so they accept larger totals.
        /// </summary>
        [DataMember] public int Elapsed { get; set; }
        [DataMember] public float GHS5s { get; set; }
        [DataMember] public float GHSav { get; set; }
        [DataMember] public int FoundBlocks { get; set; }
        [DataMember] public int Getworks { get; set; }
        [DataMember] public int Accepted { get; set; }
        [DataMember] public int Rejected { get; set; }
        [DataMember] public int HardwareErrors { get; set; }
        [DataMember] public float Utility { get; set; }
        [DataMember] public int Discarded { get; set; }
        [DataMember] public int Stale { get; set; }
        [DataMember] public int GetFailures { get; set; }
        [DataMember] public long LocalWork { get; set; }
        [DataMember] public int RemoteFailures { get; set; }
        [DataMember] public int NetworkBlocks { get; set; }
        [DataMember] public float TotalMH { get; set; }
        [DataMember] public float WorkUtility { get; set; }
        [DataMember] public float DifficultyAccepted { get; set; }
        [DataMember] public float DifficultyRejected { get; set; }
        [DataMember] public float DifficultyStale { get; set; }
        [DataMember] public long BestShare { get; set; }
        [DataMember] public float DeviceHardware { get; set; }
        [DataMember] public float DeviceRejected { get; set; }
        [DataMember] public float PoolRejected { get; set; }
        [DataMember] public float PoolStale { get; set; }
        [DataMember] public int Lastgetwork { get; set; }
    }

    public class SimbaAPI_Status
    {
        public Simba_summary_STATUS[] STATUS { get; set; }
        public SimbaAPI_STAT[] STATS { get; set; }
        public int id { get; set; }
    }

    public class SimbaAPI_STAT
    {
        public string BMMiner { get; set; }
        public string Miner { get; set; }
        public string CompileTime { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// This STATS is an int inside each element, separate from the STATS array on the reply
        /// classes.
        /// </summary>
        public int STATS { get; set; }
        public string ID { get; set; }
        public int Elapsed { get; set; }
        public int chain_id { get; set; }
        public int asic_cnt { get; set; }
        public int freq { get; set; }
        public float hash_rt { get; set; }
        public float hash_actual_avg_target { get; set; }
        public float hash_expected_avg_target { get; set; }
        public float hash_actual_avg_rt { get; set; }
        public int hw { get; set; }
        public int temp_pcb { get; set; }
        /// <summary>
        /// temp_chip, barcode and asic_status are kept as strings, so any per-chip breakdown they
        /// contain stays unparsed here.
        /// </summary>
        public string temp_chip { get; set; }
        public string barcode { get; set; }
        public string asic_status { get; set; }
        public int fan1 { get; set; }
        public int fan2 { get; set; }
    }

    public class Simba_cgmapi_stats
    {
        public Simba_summary_STATUS[] STATUS { get; set; }
        /// <summary>
        /// This follows the same STATUS, STATS and id layout as SimbaAPI_Status, but its STATS
        /// elements are simba_STAT rather than SimbaAPI_STAT.
        /// </summary>
        public simba_STAT[] STATS { get; set; }
        public int id { get; set; }
    }
}
