using System.Collections.Generic;
using Utility.Enums;
using Utility.Model;
using System.ServiceModel;

namespace Utility.Interfaces
{
    /// <summary>
    /// Entry point used by the other processes to pass tokens, jobs and remote-support data to the
    /// service.
    /// </summary>
    [ServiceContract]

    public interface IService
    {
        [OperationContract]
        void HandleToken(string token);

        [OperationContract]
        ConnectionStatus GetDeviceStatus();

        [OperationContract]
        void AddJob(JobInfo job);

        [OperationContract]
        void RefreshSettings();


        /// <summary>
        /// The permission decides whether the session is allowed, denied or first prompted.
        /// </summary>
        [OperationContract]
        void HandleRSupportRequest(string rsSessionID, RSPermission _userPermission);

        [OperationContract]
        void HandleAnalyticsRequest(string path, string secretKey);

        [OperationContract]
        void HandleCertificateResponse(List<string> serialNumbers);

        /// <summary>
        /// Each chunk carries its session id so frames are routed to the right session.
        /// </summary>
        [OperationContract]
        void HandleH264Data(byte[] data, string rsSessionID);
        [OperationContract]
        void UWPApplications(List<ApplicationInfoModel> apps);

        [OperationContract]
        void RemoveUWPApps(bool result);

        [OperationContract]
        void GetPlatformGUID(string platformGUID);
    }
}
