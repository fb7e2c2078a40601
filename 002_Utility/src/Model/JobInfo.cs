using Utility.Enums;

namespace Utility.Model
{
    public class JobInfo
    {
        /// <summary>
        /// JobID
        /// </summary>
        public string jobId;

        /// <summary>
        /// JobXML
        /// </summary>
        public string jobXml;

        /// <summary>
        /// JobType
        /// </summary>
        public JobType jobType;

        /// <summary>
        /// JobStatus
        /// </summary>
        public JobStatus jobStatus;

        /// <summary>
        /// JobName
        /// </summary>
        public JobName jobName;

        /// <summary>
        /// JobInfo
        /// </summary>
        public JobInfo()
        {
            // New jobs start as SCHEDULED.
            jobStatus = JobStatus.SCHEDULED;
        }
    }
}
