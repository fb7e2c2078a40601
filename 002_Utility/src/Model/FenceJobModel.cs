/*
 * One job linked to a fence, held entirely as strings, including its job XML and parent job ID.
 */
namespace Utility.Model
{
    public class FenceJobModel
    {
        public string JobName { get; set; }

        public string Platform { get; set; }

        public string JobID { get; set; }

        public string Type { get; set; }

        public string JobXml { get; set; }

        public string ParentJobID { get; set; }
    }
}
