/*
 * Defines a port rule, with UDP/TCP and public/private address match flags, an ignore flag, a
 * message and an integer type, and a pairing of one IP with a list of port numbers.
 */
using System;
using System.Collections.Generic;
namespace AlreRia.Core.Api.Models
{
    public class BlackPorts
    {
        public int Id { get; set; }
        public int Port { get; set; }
        public bool MatchUdp { get; set; }
        public bool MatchTcp { get; set; }
        public bool MatchPublicIPs { get; set; }
        public bool MatchPrivateIPs { get; set; }
        public bool Ignore { get; set; }
        public string Message { get; set; }
        public int Type { get; set; }
    }

    public class IpBlackPorts
    {
        /// <summary>
        /// Public fields; the constructor keeps the caller's list reference, so later changes to
        /// that list show here too.
        /// </summary>
        public string  ip;
        public List<int> ports;

        public IpBlackPorts(string ip, List<int> ports)
        {
            this.ip = ip;
            this.ports = ports;
        }
    }
}
