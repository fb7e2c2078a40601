// Stand-in for Intel's AMT SDK: the connection to the local AMT firmware and the parts of it that
// AMTHelper uses, working on AmtDevice.
using System;
using System.Security.Cryptography.X509Certificates;
using Intel.Manageability.RemoteAccess;

namespace Intel.Manageability
{
    public class ConnectionInfoEX
    {
        public enum AuthMethod
        {
            Digest
        }

        /// <summary>
        /// The stand-in device answers any connection.
        /// </summary>
        public ConnectionInfoEX(string host, string userName, string password, bool secure, string certificate, AuthMethod auth, string proxy, string proxyUserName, string proxyPassword)
        {
        }
    }

    public static class AMTInstanceFactory
    {
        public static IAMTInstance CreateEX(ConnectionInfoEX connectionInfo)
        {
            return new AMTInstance();
        }
    }

    public interface IAMTInstance : IDisposable
    {
        HardwareAsset HardwareAsset { get; }

        Configuration Config { get; }

        RemoteAccessManagement RemoteAccess { get; }
    }

    public class HardwareAsset
    {
        public ComputerSystem ComputerSystem { get; } = new ComputerSystem();
    }

    public class ComputerSystem
    {
        public Guid UUID
        {
            get { return AmtDevice.UUID; }
        }
    }

    public class Configuration
    {
        public CertificateManagement CertificateManagement { get; } = new CertificateManagement();
    }

    public class CertificateManagement
    {
        public void RemoveAllCertificates(bool removeRootCertificates)
        {
            AmtDevice.Certificates.Clear();
        }

        public void AddCertificate(X509Certificate2 certificate)
        {
            AmtDevice.Certificates.Add(certificate);
        }
    }

    public class RemoteAccessManagement
    {
        public void RemoveAllTriggers()
        {
            AmtDevice.Triggers.Clear();
        }

        public void CreateTrigger(PeriodicTrigger trigger, MPS mps)
        {
            AmtDevice.Triggers.Add(new System.Collections.Generic.KeyValuePair<PeriodicTrigger, MPS>(trigger, mps));
        }

        /// <summary>
        /// The stand-in device holds no open connection.
        /// </summary>
        public void CloseRemoteAccessConnection()
        {
        }
    }

    internal class AMTInstance : IAMTInstance
    {
        public HardwareAsset HardwareAsset { get; } = new HardwareAsset();

        public Configuration Config { get; } = new Configuration();

        public RemoteAccessManagement RemoteAccess { get; } = new RemoteAccessManagement();

        public void Dispose()
        {
        }
    }
}
