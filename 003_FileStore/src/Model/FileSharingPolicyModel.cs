using Newtonsoft.Json.Linq;

namespace FileStore.Model
{
    /// <summary>
    /// A file-sharing policy; ObjectComparator compares policies by their sub-items.
    /// </summary>
    public class FileSharingPolicyModel
    {
        public JArray subItemsJsonArray { get; set; }
    }
}
