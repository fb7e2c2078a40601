namespace Utility.Enums
{
    /// <summary>
    /// Numbers are explicit so jobs already queued or sent keep their meaning; append new names
    /// with new numbers.
    /// </summary>
    public enum JobName
    {
        DEVICEINFO = 0,
        LOCATIONINFO = 1,
        NIXMESSAGE = 2,
        DATAUSAGE = 3,
        SENDMAIL = 4,
        SENDMAILALERT = 5,
        ANALYTICS = 6,
        JOBACK = 7,
        JOBPROGRESSACK = 8,
        JOBDOWNLOADPROGRESSACK = 9,
        INSTALL = 10,
        AMTHELPER = 11
    }
}
