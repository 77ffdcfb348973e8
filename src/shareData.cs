using System.Collections.Generic;

namespace GarleTra
{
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
    public struct Hw_Fw
    {
        public string MinerName;
        public List<string> FwNameList;
    }
    public struct stIPRange
    {
        public string head;
        public string tail;
    }
}
