namespace Utility.Enums
{
    //Enum To Remote Support User Permission.
    public enum RSPermission
    {
        /// <summary>
        /// Allow is 0 and thus the default when no permission is given.
        /// </summary>
        Allow,
        Deny,
        Prompt,
    }
}
