/*
 * One time window: an int time-zone code, start and end times kept as unparsed strings, and the
 * day names it covers.
 */
using System.Collections.Generic;

namespace Utility.Model
{
    public class TimeFenceRow
    {
        public int TimeZoneType
        {
            get;
            set;
        }

        public string StartTime
        {
            get;
            set;
        }

        public string EndTime
        {
            get;
            set;
        }

        public List<string> Days
        {
            get;
            set;
        }
    }
}
