// Stand-in for Intel's AMT SDK: the trigger and the management presence server of remote access.
using System;

namespace Intel.Manageability.RemoteAccess
{
    public class PeriodicTrigger
    {
        public PeriodicTrigger(int startTime, TimeSpan interval)
        {
            StartTime = startTime;
            Interval = interval;
        }

        public int StartTime { get; }

        public TimeSpan Interval { get; }
    }

    public class MPS
    {
        public MPS(string host, ushort port, string userName, string password, string commonName)
        {
            Host = host;
            Port = port;
            UserName = userName;
            Password = password;
            CommonName = commonName;
        }

        public string Host { get; }

        public ushort Port { get; }

        public string UserName { get; }

        public string Password { get; }

        public string CommonName { get; }
    }
}
