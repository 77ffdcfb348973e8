/*
 * Declares callback delegate types: one takes a MinerProperty, the others take combinations of an
 * IP string, a bool result, a progress int, a MAC or a message.
 */
namespace GarleTra
{
    public delegate void ScanMinerCallBack(MinerProperty Mdata);
    public delegate void MinerControlCallBack(string ip, bool done);
    public delegate void HandlerCallBack(bool ret);
    public delegate void DownLoadCallBack(bool ret, int per);
    public delegate void ChIPFindMinerCallBack(string ip, string mac);
    public delegate void ComServerCallBack(bool ret, string message);
    public delegate void ChIPckipCallBack(string ip,bool ok);

}
