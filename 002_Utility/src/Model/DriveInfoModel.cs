/*
 * Describes one drive by name, with available and total storage as long values. The only
 * constructor requires all three values, so the class cannot be built empty.
 */
namespace Utility.Model
{
    public class DriveInfoModel
    {
        public string DriveName
        {
            get;
            set;
        }

        public DriveInfoModel(string name, long availStorage, long totalStorage)
        {
            this.DriveName = name;
            this.AvailableStorage = availStorage;
            this.TotalStorage = totalStorage;
        }

        public long AvailableStorage
        {
            get;
            set;
        }

        public long TotalStorage
        {
            get;
            set;
        }
    }
}
