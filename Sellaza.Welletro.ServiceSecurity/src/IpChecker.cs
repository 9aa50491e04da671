/*
 * Decides whether an IPv4 address matches an allow list whose entries are single addresses, where
 * "*" stands for any octet, or ranges written as two addresses joined by "-".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.ServiceSecurity
{
    public static class IpChecker
    {
        internal class ip
        {
            public Int32 a, b, c, d;
            /// <summary>
            /// Spaces are removed and "*" becomes -1; fewer than four parts or a non-numeric part
            /// throws, and the exception reaches the caller of CheckIpList.
            /// </summary>
            public ip(string ipString)
            {
                string[] strIpConv = ipString.Replace(" ", "").Split('.');
                this.a = strIpConv[0] == "*" ? -1 : Convert.ToInt32(strIpConv[0]);
                this.b = strIpConv[1] == "*" ? -1 : Convert.ToInt32(strIpConv[1]);
                this.c = strIpConv[2] == "*" ? -1 : Convert.ToInt32(strIpConv[2]);
                this.d = strIpConv[3] == "*" ? -1 : Convert.ToInt32(strIpConv[3]);
            }
        }
        internal class ipRange
        {
            public ip ipLeft, ipRight;
            public ipRange(string ipRangeString)
            {
                string[] strIpRangeConv = ipRangeString.Split('-');
                this.ipLeft = new ip(strIpRangeConv[0]);
                this.ipRight = new ip(strIpRangeConv[1]);
            }
        }
        public static Boolean CheckIpList(List<string> ipStringList, string ipToCompare)
        {
            if (ipStringList == null)
                return false;
            if (ipStringList.Count == 0)
                return false;

            if (ipToCompare == "::1")
            {
                ipToCompare = "127.0.0.1";
            }

            ip ipCompare = new ip(ipToCompare);

            var arrIp = ipStringList.Where(i => i.Contains("-") == false).Select(i => new ip(i));
            // A single entry matches when each octet is equal or a wildcard, e.g. "10.0.*.*"
            // matches 10.0.5.7.
            var arrIpC = arrIp.ToList()
                              .Where(i => (i.a.Equals(ipCompare.a) || i.a.Equals(-1)) &&
                                                       (i.b.Equals(ipCompare.b) || i.b.Equals(-1)) &&
                                                       (i.c.Equals(ipCompare.c) || i.c.Equals(-1)) &&
                                                       (i.d.Equals(ipCompare.d) || i.d.Equals(-1)));

            var arrIpRange = ipStringList.Where(i => i.Contains("-") == true).Select(i => new ipRange(i));
            var arrIpRangeC = arrIpRange.ToList()
                                        .Where(i => CompareIp(ipCompare, i.ipLeft) >= 0 &&
                                                      CompareIp(ipCompare, i.ipRight) <= 0);

            if (arrIpC.Count() > 0 || arrIpRangeC.Count() > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the comparison at the first octet that differs from a non-wildcard bound octet,
        /// or 0 when none does.
        /// </summary>
        private static int CompareIp(ip address, ip bound)
        {
            int[] x = { address.a, address.b, address.c, address.d };
            int[] y = { bound.a, bound.b, bound.c, bound.d };
            for (int k = 0; k < 4; k++)
                if (y[k] != -1 && x[k] != y[k])
                    return x[k].CompareTo(y[k]);
            return 0;
        }
    }
}
