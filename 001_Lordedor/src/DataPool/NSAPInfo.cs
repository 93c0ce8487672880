/*
 * Holds a host, port, timeout and policy port list as plain settable properties.
 */
using UnityEngine;
using DrareVo.Common;

namespace DataPool
{
    public class NSAPInfo : NmSingleton<NSAPInfo>
    {
        public string host { get; set; }
        public int port { get; set; }
        public int timeout { get; set; }
        public int[] policy_ports { get; set; }
    }
}
