
/*
 * Shared fence settings that GeoFenceModel and TimeFenceModel inherit: an enable flag, an In job
 * array and an Out job array, and for each side device, MDM and email alert flags plus an email
 * address.
 */
namespace Utility.Model
{
    public class BaseFenceModel
    {
        public bool EnableFence { get; set; }

        public FenceJobModel[] JobOut { get; set; }

        public FenceJobModel[] JobIn { get; set; }

        public bool FenceJobInDeviceAlert { get; set; }

        public bool FenceJobInMDMAlert { get; set; }

        public bool FenceJobInEmailAlert { get; set; }

        public string FenceJobInEmailId { get; set; }

        public bool FenceJobOutDeviceAlert { get; set; }

        public bool FenceJobOutMDMAlert { get; set; }

        public bool FenceJobOutEmailAlert { get; set; }

        public string FenceJobOutEmailId { get; set; }
    }
}
