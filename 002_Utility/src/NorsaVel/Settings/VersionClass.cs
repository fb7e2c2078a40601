/*
 * Exposes the running application's product version as a static read-only string.
 */
using System;

namespace NorsaVel.Settings
{
    public class VersionClass
    {
        public static string Version
        {
            get
            {
                return System.Windows.Forms.Application.ProductVersion;
            }
        }
    }
}
