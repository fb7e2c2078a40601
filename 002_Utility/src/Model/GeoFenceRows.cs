/*
 * One area given by name, latitude, longitude and radius, plus an int unit code and a Fence
 * string. Nothing here checks coordinate ranges or the unit value.
 */
namespace Utility.Model
{
    public class GeoFenceRows
    {
        public string Name
        {
            get;
            set;
        }

        public double Latitude
        {
            get;
            set;
        }

        public double Longitude
        {
            get;
            set;
        }

        public double Radius
        {
            get;
            set;
        }

        public int GeoFenceUnit
        {
            get;
            set;
        }

        public string Fence
        {
            get;
            set;
        }
    }
}
