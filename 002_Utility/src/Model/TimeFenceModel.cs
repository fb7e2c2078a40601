
/*
 * Time fence settings: the shared fence fields plus a wrapper that holds the array of time rows.
 */
namespace Utility.Model
{
    public class SelectFenceModel
    {
        public TimeFenceRow[] TimeFenceRows
        {
            get;
            set;
        }
    }

    public class TimeFenceModel : BaseFenceModel
    {
        public SelectFenceModel SelectFence
        {
            get;
            set;
        }
    }
}
