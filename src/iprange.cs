/*
 * Keeps a list of IPv4 address slices, each a head and tail string that share their first three
 * octets, built from range text such as "a.b.c.d~e" or "a.b.c.d~c.e". Add parses the text, expands
 * it into one slice per third-octet value and appends the slices not already present. Remove
 * rebuilds the slices from the same text and deletes exact matches, so it only affects slices that
 * produce identical strings. totalip sums the addresses the slices cover. Parse problems go to the
 * LogFile given to the constructor and to the console.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;


namespace GarleTra
{
    public class IPRange
    {
        /// <summary>
        /// Receives parse and add errors; every error path writes to it, so it must be set.
        /// </summary>
        private LogFile debugfile;
        public IPRange(LogFile df)
        {
            ranges = new List<stIPRange>();
            debugfile = df;
        }
        /// <summary>
        /// Number of slices, not of addresses.
        /// </summary>
        public int count
        {
            get { return ranges.Count; }
        }
        public List<stIPRange> ranges { get; }
        public int totalip
        {
            get
            {
                int ret = 0;
                foreach (stIPRange item in ranges)
                {
                    string ip1 = item.head;
                    string ip2 = item.tail;
                    // Each slice counts tail minus head plus one, so both ends are included: if
                    // IpToInt of the tail is 4 above that of the head, the slice adds 5.
                    Int64 rg = MinerDetector.IpToInt(ip2) - MinerDetector.IpToInt(ip1) + 1;
                    // The Int64 difference is narrowed to int before it is summed.
                    ret = ret + (int)rg;
                }
                return ret;
            }
        }
        public void Add(string strIpRange)
        {
            // Text without '~' is ignored and nothing is logged.
            if (strIpRange.Contains("~"))
            {
                string[] sip = strIpRange.Split('~');
                int[] head = new int[4];
                int[] tail = new int[4];

                // The part before '~' must give four dotted integers; a missing octet throws
                // IndexOutOfRangeException and a non-number throws FormatException, both caught
                // below and ending the call with nothing added.
                string[] spip = sip[0].Split('.');
                try
                {
                    head[0] = int.Parse(spip[0]);
                    head[1] = int.Parse(spip[1]);
                    head[2] = int.Parse(spip[2]);
                    head[3] = int.Parse(spip[3]);

                }
                catch (Exception ex)
                {
                    debugfile.writeline("add parse iprange head :" + strIpRange+" Error! "+ex.Message);
                    System.Console.WriteLine("add parse iprange head :" + strIpRange + " Error! " + ex.Message);
                    return;
                }
                if(sip[1].Contains("."))
                {
                    spip = sip[1].Split('.');
                    try
                    {
                        tail[0] = head[0];
                        tail[1] = head[1];
                        tail[2] = int.Parse(spip[0]);
                        tail[3] = int.Parse(spip[1]);
                    }
                    catch (Exception ex)
                    {
                        debugfile.writeline("add parse iprange tail 1 :" + strIpRange + " Error! " + ex.Message);
                        System.Console.WriteLine("add parse iprange tail 1 :" + strIpRange + " Error! " + ex.Message);
                        return;
                    }
                }
                else
                {
                    try
                    {
                        tail[0] = head[0];
                        tail[1] = head[1];
                        tail[2] = head[2];
                        tail[3] = int.Parse(sip[1]);

                    }
                    catch (Exception ex)
                    {
                        debugfile.writeline("add parse iprange tail 2 :" + strIpRange + " Error! " + ex.Message);
                        System.Console.WriteLine("add parse iprange tail 2 :" + strIpRange + " Error! " + ex.Message);
                        return;
                    }
                }
                int[] indx = new int[4];
                for (indx[0] = head[0]; indx[0] <= tail[0]; indx[0]++)
                {
                    for (indx[1] = head[1]; indx[1] <= tail[1]; indx[1]++)
                    {
                        for (indx[2] = head[2]; indx[2] <= tail[2]; indx[2]++)
                        {
                            stIPRange st;
                            st.head = indx[0].ToString()+"."+ indx[1].ToString()+"."+ indx[2].ToString()+"."+ head[3].ToString();
                            st.tail = indx[0].ToString() + "." + indx[1].ToString() + "." + indx[2].ToString() + "." + tail[3].ToString();
                            try
                            {
                                // IPAddress.Parse serves only as a check; a slice whose ends it
                                // rejects is logged and skipped while the loop goes on.
                                IPAddress ipaddr = IPAddress.Parse(st.head);
                                ipaddr = IPAddress.Parse(st.tail);
                                // stIPRange is a struct, so Contains compares head and tail by
                                // value and an identical slice is kept only once.
                                if (!ranges.Contains(st))
                                {
                                    ranges.Add(st);
                                }
                            }
                            catch (Exception ex)
                            {
                                System.Console.WriteLine("Add IP Range Error : " + strIpRange );
                                debugfile.exceptionwrite(ex.Message + " Add IP Range Error : " + strIpRange);
                            }
                        }
                    }
                }
            }
            
        }
        public void Remove(string strIpRange)
        {
            if (strIpRange.Contains("~"))
            {
                string[] sip = strIpRange.Split('~');
                int[] head = new int[4];
                int[] tail = new int[4];

                // Parsing follows Add step for step, so the same text yields the same slice
                // strings; any parse error ends the call with nothing removed.
                string[] spip = sip[0].Split('.');
                try
                {
                    head[0] = int.Parse(spip[0]);
                    head[1] = int.Parse(spip[1]);
                    head[2] = int.Parse(spip[2]);
                    head[3] = int.Parse(spip[3]);

                }
                catch (Exception ex)
                {
                    debugfile.writeline("remove parse iprange :" + strIpRange+" Error! "+ex.Message);
                    System.Console.WriteLine("remove parse iprange :" + strIpRange + " Error! " + ex.Message);
                    return;
                }
                if (sip[1].Contains("."))
                {
                    spip = sip[1].Split('.');
                    try
                    {
                        tail[0] = head[0];
                        tail[1] = head[1];
                        tail[2] = int.Parse(spip[0]);
                        tail[3] = int.Parse(spip[1]);
                    }
                    catch (Exception ex)
                    {
                        debugfile.writeline("remove parse iprange tail 1 :" + strIpRange + " Error! " + ex.Message);
                        System.Console.WriteLine("remove parse iprange tail 1 :" + strIpRange + " Error! " + ex.Message);
                        return;
                    }
                }
                else
                {
                    try
                    {
                        tail[0] = head[0];
                        tail[1] = head[1];
                        tail[2] = head[2];
                        tail[3] = int.Parse(sip[1]);

                    }
                    catch (Exception ex)
                    {
                        debugfile.writeline("remove parse iprange tail 2 :" + strIpRange + " Error! " + ex.Message);
                        System.Console.WriteLine("remove parse iprange tail 2 :" + strIpRange + " Error! " + ex.Message);
                        return;
                    }
                }
                int[] indx = new int[4];
                for (indx[0] = head[0]; indx[0] <= tail[0]; indx[0]++)
                {
                    for (indx[1] = head[1]; indx[1] <= tail[1]; indx[1]++)
                    {
                        for (indx[2] = head[2]; indx[2] <= tail[2]; indx[2]++)
                        {
                            stIPRange st;
                            st.head = indx[0].ToString() + "." + indx[1].ToString() + "." + indx[2].ToString() + "." + head[3].ToString();
                            st.tail = indx[0].ToString() + "." + indx[1].ToString() + "." + indx[2].ToString() + "." + tail[3].ToString();
                            if (ranges.Contains(st))
                            {
                                ranges.Remove(st);
                            }
                        }
                    }
                }
            }
        }

    }
}
