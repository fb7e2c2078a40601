using Utility.Enums;
using Utility.Settings;
using System.ServiceModel;

namespace Utility.Interfaces
{
    /// <summary>
    /// Operations run in the other process, so launches and window lookups happen in its session.
    /// </summary>
    [ServiceContract]
    public interface IJob
    {
        [OperationContract]
        bool LockDevice();

        /// <summary>
        /// The handle crosses processes as a number; it is only meaningful on this machine.
        /// </summary>
        [OperationContract]
        System.IntPtr FindWindow(string lpClassName, string lpWindowName);

        [OperationContract]
        bool LaunchProcess(string filePath, string args, bool useStartInfo);

        [OperationContract]
        void ShellExecute(string fileName, string args);

        [OperationContract]
        void SignalApplication(ApplicationType application);

        [OperationContract]
        void NotifyUser(NotificationType notificationType);
    }
}
