/*
 * Holds the user name, display name, email, customer ID and device ID as strings.
 */
namespace Utility.Model
{
    public class OAuthModel
    {
        public string Username { get; set; }
        public string DisplayName { get; set; }
        public string Email { get; set; }
        public string CustomerID { get; set; }
        public string DeviceID { get; set; }

    }
}
