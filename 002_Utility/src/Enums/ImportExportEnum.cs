namespace Utility.Enums
{
    /// <summary>
    /// Numbers are explicit so a persisted value stays meaningful.
    /// </summary>
    public enum ImportExportEnum
    {
        Import = 0,
        Export = 1,
    }
}
