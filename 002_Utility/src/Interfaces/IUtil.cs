using System.ServiceModel;

namespace Utility.Interfaces
{
    /// <summary>
    /// One operation, used to stop an ongoing stream.
    /// </summary>
    [ServiceContract]
    public interface IUtil
    {
        [OperationContract]
        void StopStreaming();
    }
}
