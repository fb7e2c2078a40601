/*
 * Holds one application's name, version, ID, package name and type in public fields. Its
 * constructors chain, and each one adds fields to those the previous one set.
 */
namespace Utility.Model
{
    /// <summary>
    /// Application details
    /// </summary>
    public class ApplicationInfoModel
    {
        public ApplicationInfoModel()
        {

        }
        /// <summary>
        /// appID defaults to the name. The three-argument overload replaces it after this body
        /// runs.
        /// </summary>
        public ApplicationInfoModel(string _appName, string _appVersion)
        {
            appName = _appName;
            appID = _appName;
            appVersion = _appVersion;
        }

        public ApplicationInfoModel(string _appName, string _appVersion, string _appID)
            : this(_appName, _appVersion)
        {
            appID = _appID;
        }

        /// <summary>
        /// The other constructors leave packageFullName null and appType zero.
        /// </summary>
        public ApplicationInfoModel(string _appName, string _appVersion, string _appID, string _packageFullName, int _appType)
            : this(_appName, _appVersion, _appID)
        {
            appType = _appType;
            packageFullName = _packageFullName;
        }

        public string packageFullName;
        public string appName;
        public string appVersion;
        public string appID;
        public int appType;
    }
}
