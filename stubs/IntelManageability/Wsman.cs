// Stand-in for Intel's AMT SDK: WS-Management on the local AMT firmware, reading and writing the
// instances that AmtDevice keeps.
using System.Collections.Generic;

namespace Intel.Management.Wsman
{
    public class WsmanConnection
    {
        public string Address { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public ManagedReference NewReference(string query)
        {
            return new ManagedReference(query);
        }
    }

    public class ManagedReference
    {
        private readonly string query;

        internal ManagedReference(string query)
        {
            this.query = query;
        }

        public ManagedInstance Get()
        {
            Dictionary<string, object> stored;
            Intel.Manageability.AmtDevice.Instances.TryGetValue(query, out stored);
            return new ManagedInstance(stored == null ? new Dictionary<string, object>() : new Dictionary<string, object>(stored));
        }

        public void Put(ManagedInstance instance)
        {
            Intel.Manageability.AmtDevice.Instances[query] = new Dictionary<string, object>(instance.Properties);
        }
    }

    public class ManagedInstance
    {
        internal readonly Dictionary<string, object> Properties;

        internal ManagedInstance(Dictionary<string, object> properties)
        {
            Properties = properties;
        }

        public void SetProperty(string name, object value)
        {
            Properties[name] = value;
        }
    }
}
