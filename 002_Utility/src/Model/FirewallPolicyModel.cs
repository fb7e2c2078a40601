/*
 * Firewall policy: an enabled flag, a list-mode value kept as an int, and the domain names it
 * covers.
 */
using System.Collections.Generic;

namespace Utility.Model
{
    public class FirewallPolicyModel
    {
        public bool PolicyEnabled { get; set; }

        public int IsBlacklist { get; set; }

        public List<string> DomainNames { get; set; }
    }
}
