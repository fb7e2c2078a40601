using Utility.Enums;
using Utility.Settings;
using System.ServiceModel;

namespace Utility.Interfaces
{
    /// <summary>
    /// Every operation is a round trip to another process; a dead peer raises a communication
    /// exception on the caller.
    /// </summary>
    [ServiceContract]
    public interface IAgent
    {
        [OperationContract]
        void ShowWelrevanAgent();

        [OperationContract]
        void OpenBrowser(string url);

        [OperationContract]
        void SetDeviceStatus(bool online, bool longpollStarted);

        [OperationContract]
        void RefreshSettings(WelrevanSettings settings);

        [OperationContract]
        void AddTextMessage(long id, string subject, string message, string time, bool forceRead);

        /// <summary>
        /// The default of an empty message is applied only by callers that compile against this
        /// signature.
        /// </summary>
        [OperationContract]
        void NotifyUser(NotificationType notificationType, string msg = "");

        [OperationContract]
        void StopService();

        /// <summary>
        /// Has no effect of its own; a call that returns shows the peer can be reached.
        /// </summary>
        [OperationContract]
        void Ping();
    }
}
