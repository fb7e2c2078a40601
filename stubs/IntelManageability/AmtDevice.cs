// Stand-in for the Intel AMT firmware, a device: it keeps in memory what the SDK stand-in tells it,
// where a test can read it, and has a UUID of its own.
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Intel.Manageability.RemoteAccess;

namespace Intel.Manageability
{
    public static class AmtDevice
    {
        public static readonly Guid UUID = Guid.NewGuid();

        public static readonly List<KeyValuePair<PeriodicTrigger, MPS>> Triggers = new List<KeyValuePair<PeriodicTrigger, MPS>>();

        public static readonly List<X509Certificate2> Certificates = new List<X509Certificate2>();

        /// <summary>
        /// The WS-Management instances written by Put, by the query that selected them.
        /// </summary>
        public static readonly Dictionary<string, Dictionary<string, object>> Instances = new Dictionary<string, Dictionary<string, object>>();
    }
}
