/*
 * Holds the file store's shared values: its storage folder and file names, path templates for
 * shared and per-user folders, and the prompts and status texts shown to users.
 */
using System;
using System.Linq;

namespace FileStore.Common
{
    /// <summary>
    /// This class defines all the constants used in the application
    /// </summary>
    public class ApplicationConstants
    {
        /// <summary>
        /// It is computed at run time from the machine-wide application-data folder, so it is a
        /// static field rather than a const.
        /// </summary>
        public static string DefaultFolderPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),"selriRen\\FileStore");

        public const string FileStoreFileName = "File_Store.txt";

        public const string SharedString = "{0}/File Store/Shared/";
        /// <summary>
        /// String.Format(HomeString, "root", "u1") gives "root/File Store/Users/u1/".
        /// </summary>
        public const string HomeString = "{0}/File Store/Users/{1}/";

        public const string devServiceURL = "deviceservices.ashx";

        
        public const string WelrevanServerSettings = "WelrevanServerSettings.txt";

        /// <summary>
        /// {0} takes the file name and {1} its size, and the line breaks put each on its own line.
        /// </summary>
        public const string SingleFileDelMsg= "Are you sure you want to delete this file ?\n{0} \nSize : {1}";

        public const string MultipleFileDelMsg= "Are you sure you want to delete {0} downloaded files?";

        public const string FileNotFound = "No downloaded file found to delete";

        public const string FilesNotFound = "No downloaded files found to delete";

        public const string DeletePermissionMessage= "Your administrator has disabled deleting files from SureMDM file store.";

        public const string UploadPermissionMessage = "Your administrator has disabled uploading files to SureMDM file store.";

        public const string Downloading = "Downloading..";

        public const string WaitingForNetwork = "Waiting For Network..";

        public const string Waiting = "Waiting..";

        public const string Uploading = "Uploading..";

        /// <summary>
        /// Ends with a space so the file name can be appended directly.
        /// </summary>
        public const string FilePresentMsg = "The destination already has a file named ";

        public const string UploadErrorMsg = "Can't upload this File";
    }
}
