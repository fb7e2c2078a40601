namespace Utility.Enums
{
    /// <summary>
    /// The agent service's connection to the server; STOPPED also stands for a service that
    /// cannot be reached.
    /// </summary>
    public enum ConnectionStatus
    {
        STOPPED,
        ONLINE,
        CONNECTING,
        OFFLINE
    }
}
