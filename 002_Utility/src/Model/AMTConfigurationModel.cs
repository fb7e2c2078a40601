/*
 * Holds two user name and password pairs, a server, a common name and a port. XmlSerializer reads
 * and writes it under an AMTConfiguration root element.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Utility.Model
{
    /// <summary>
    /// AMTConfigurationModel
    /// </summary>
    [Serializable, XmlRoot("AMTConfiguration"), Obfuscation(Exclude = true)]
    public class AMTConfigurationModel
    {
        public string AMTUsername { get; set; }

        public string AMTPassword { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string MPSServer { get; set; }

        public string CommonName { get; set; }

        public int Port { get; set; }
    }
}
