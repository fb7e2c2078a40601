namespace Utility.Enums
{
    public enum DataUnit
    {
        MB,
        GB
    }
}
