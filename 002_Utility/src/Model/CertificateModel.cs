namespace Utility.Model
{
    /// <summary>
    /// A class (NOT APP SERVICE META DATA DERIVATION CLASS) meant to add certificate in the user
    /// meta data.
    /// </summary>
    public class CertificateModel
    {
        /// <summary>
        /// Gets or sets a value indicating whether the Name.
        /// </summary>
        public string Name
        {
            // Display name of the certificate entry.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the scep.
        /// </summary>
        public bool scep
        {
            // Selects SCEP enrolment rather than supplying the certificate directly in Data.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Data.
        /// </summary>
        public string Data
        {
            // Certificate content as a string.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the GUID.
        /// </summary>
        public string GUID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Password.
        /// </summary>
        public string Password
        {
            // Held as a plain string.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the CredentialType.
        /// </summary>
        public string CredentialType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the SCEPOverride.
        /// </summary>
        public bool SCEPOverride
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the AddressCaServer.
        /// </summary>
        public string AddressCaServer
        {
            // CA server address; together with TemplateName it is used for SCEP enrolment.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the TemplateName.
        /// </summary>
        public string TemplateName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Wildcard.
        /// </summary>
        public string Wildcard
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the CertificateRenewal.
        /// </summary>
        public int CertificateRenewal
        {
            // Renewal amount, counted in the unit given by CertificateRenewalUnit.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the CertificateRenewalUnit.
        /// </summary>
        public string CertificateRenewalUnit
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the SAN Wildcard .
        /// </summary>
        public string SANWildcard
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the OTP username.
        /// </summary>
        public string OTPusername
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the OTP password.
        /// </summary>
        public string OTPpassword
        {
            // Held as a plain string, like Password.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the certificate store location.
        /// </summary>
        public string StoreLocation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the serialnumber.
        /// </summary>
        public string SerialNumber
        {
            get;
            set;
        }
    }
}
