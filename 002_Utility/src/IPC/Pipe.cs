using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.ServiceModel;
using Utility.Interfaces;
using Utility.Model;
using Utility.Enums;

namespace Utility.IPC
{
    /// <summary>
    /// Thin WCF named-pipe clients for the agent service. Every call swallows failures, so callers
    /// cannot tell "service down" apart from success, except through AddJob's return value.
    /// </summary>
    public class Pipe
    {
        private static string WelrevanHelperFilePath = ApplicationConstants.WelrevanHelperFilePath;

        public static void GetPlatformGUID(string platformGUID)
        {
            var channel = GetServiceChannel();
            if (channel != null)
            {
                try
                {
                    channel.GetPlatformGUID(platformGUID);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Uses the remote-support endpoint with streamed transfer, so large frame buffers are not
        /// buffered whole in memory.
        /// </summary>
        public static void SendH264Data(byte[] data, string rsSessionID)
        {
            var channel = GetServiceChannel(true);
            if (channel != null)
            {
                try
                {
                    channel.HandleH264Data(data, rsSessionID);
                }
                catch (Exception)
                {
                }
            }
        }

        public static void SendToken(string token)
        {
            var channel = GetServiceChannel();
            if (channel != null)
            {
                try
                {
                    channel.HandleToken(token);
                }
                catch (Exception)
                {
                }
            }
        }

        public static void RemoveUWPApps(bool result)
        {
            var channel = GetServiceChannel();
            if (channel != null)
            {
                try
                {
                    channel.RemoveUWPApps(result);
                }
                catch (Exception)
                { }
            }
        }

        public static void SendUWPApps(List<ApplicationInfoModel> apps)
        {
            var channel = GetServiceChannel();
            if (channel != null)
            {
                try
                {
                    channel.UWPApplications(apps);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// True only when the call returned without throwing.
        /// </summary>
        public static bool AddJob(JobInfo job)
        {
            var result = false;
            var channel = GetServiceChannel();
            if (channel != null)
            {
                try
                {
                    channel.AddJob(job);
                    result = true;
                }
                catch (Exception)
                {
                }
            }
            return result;
        }

        public static void RefreshSettings()
        {
            var channel = GetServiceChannel();
            if (channel != null)
            {
                try
                {
                    channel.RefreshSettings();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// STOPPED is also what callers see when the service cannot be reached.
        /// </summary>
        public static ConnectionStatus GetDeviceStatus()
        {
            var channel = GetServiceChannel();
            var result = ConnectionStatus.STOPPED;
            if (channel != null)
            {
                try
                {
                    result = channel.GetDeviceStatus();
                }
                catch (Exception)
                {
                }
            }
            
            return result;
        }
        public static void SendCertificateResponse(List<string> certificates)
        {
            var channel = GetServiceChannel();
            if (channel != null)
            {
                try
                {
                    channel.HandleCertificateResponse(certificates);
                }
                catch (Exception)
                {
                }
            }
        }

        private static IUtil GetUtilChannel(string rsSessionID)
        {
            IUtil result = null;
            try
            {
                // Security mode None: messages on this pipe carry no transport authentication or
                // signing.
                NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                // Each remote-support session gets its own endpoint, suffixed with the session ID.
                string endPointAddress = string.Format("{0}/{1}", "net.pipe://localhost/selriren/nixutil", rsSessionID);
                EndpointAddress address = new EndpointAddress(endPointAddress);
                result = ChannelFactory<IUtil>.CreateChannel(binding, address);
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// CreateChannel does not connect. Ping forces a round trip, so an unreachable UI pipe
        /// yields null here instead of failing on the caller's first real call.
        /// </summary>
        private static IAgent GetUIChannel()
        {
            IAgent result = null;
            try
            {
                NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                EndpointAddress address = new EndpointAddress("net.pipe://localhost/selriren/nixui");
                result = ChannelFactory<IAgent>.CreateChannel(binding, address);
                if (result != null)
                {
                    result.Ping();
                }
            }
            catch (Exception)
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Channels are never closed or cached. A new proxy is created on every call.
        /// </summary>
        private static IService GetServiceChannel(bool remoteSupport = false)
        {
            IService result = null;
            try
            {
                NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None);
                // Streamed mode and the "RS" endpoint must match the host side. A mismatch in
                // either makes the call fail, and Pipe swallows that failure.
                binding.TransferMode = remoteSupport ? TransferMode.Streamed : TransferMode.Buffered;
                EndpointAddress address = new EndpointAddress(remoteSupport ? "net.pipe://localhost/selriren/nixserviceRS" : "net.pipe://localhost/selriren/nixservice");
                result = ChannelFactory<IService>.CreateChannel(binding, address);
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
