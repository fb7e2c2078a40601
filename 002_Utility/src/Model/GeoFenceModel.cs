
/*
 * Adds named areas, In and Out deploy delays and an applied-job state to the shared fence
 * settings. The state starts at JobAppliedType.None.
 */
namespace Utility.Model
{
    public class GeoFenceModel : BaseFenceModel
    {
        public GeoFenceRows[] Fence { get; set; }

        public double FenceJobInDeployDelay { get; set; }

        public double FenceJobOutDeployDelay { get; set; }

        public JobAppliedType jobAppliedType { get; set; }

        public GeoFenceModel()
        {
            jobAppliedType = JobAppliedType.None;
        }
    }
}
