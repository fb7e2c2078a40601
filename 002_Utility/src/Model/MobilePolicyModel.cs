using System;
using System.Globalization;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Utility.Enums;

namespace Utility.Model
{
    /// <summary>
    /// XML-serialized as the "MobilePolicy" element. Numeric settings are kept as strings, and the
    /// [XmlIgnore] *Prop members below parse them on read, so malformed input never fails
    /// deserialization.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("MobilePolicy")]
    [Obfuscation(Exclude = true)]
    public class MobilePolicyModel
    {
        public MobilePolicyModel()
        {
            // Data-usage tracking is on unless the payload sets EnableDataUsage to false.
            EnableDataUsage = true;
        }
        public bool EnableDataUsage { get; set; }
        public string DataUsageCycle { get; set; }
        public string DataUsageCycleDay { get; set; }
        public string CustomNoOfDays { get; set; }
        public bool Warning { get; set; }
        public string WarningLimit { get; set; }
        public string WarningLimitType { get; set; }
        public bool Threshold { get; set; }
        public string ThresholdLimit { get; set; }
        public string ThresholdLimitType { get; set; }
        public bool AlertToMDM { get; set; }
        public bool AlertToDevice { get; set; }
        public bool AlertToEmail { get; set; }
        public string EmailAddress { get; set; }
        public string WarningEmailAddress { get; set; }
        public bool WarningAlertToEmail { get; set; }
        public bool WarningAlertToDevice { get; set; }
        public bool WarningBlockDataUsage { get; set; }
        public bool ThresholdBlockDataUsage { get; set; }
        public bool WarningAlertToMDM { get; set; }
        public bool WarningBlockDataProfile { get; set; }
        public bool BlockDataProfile { get; set; }
        public bool ApplyJobWarning { get; set; }
        public bool ApplyJobThreshold { get; set; }
        public string ApplyJobIdWarning { get; set; }
        public string ApplyJobIdThreshold { get; set; }
        [XmlIgnore]
        public int DataUsageCycleProp
        {
            // Returns -1 when the string is empty or whitespace. A non-numeric string also yields
            // 0, because TryParse overwrites result with 0 on failure.
            get
            {
                int result = -1;
                if (!string.IsNullOrWhiteSpace(DataUsageCycle))
                {
                    int.TryParse(DataUsageCycle, out result);
                }
                return result;
            }
        }
        [XmlIgnore]
        public int CustomNoOfDaysProp
        {
            // Same rule as DataUsageCycleProp: -1 when blank, 0 when unparsable.
            get
            {
                int result = -1;
                if (!string.IsNullOrWhiteSpace(CustomNoOfDays))
                {
                    int.TryParse(CustomNoOfDays, out result);
                }
                return result;
            }
        }
        [XmlIgnore]
        public int WarningLimitTypeProp
        {
            // Same rule: -1 when blank, 0 when unparsable. The limit properties below compare this
            // to DataUsageLimitType.
            get
            {
                int result = -1;
                if (!string.IsNullOrWhiteSpace(WarningLimitType))
                {
                    int.TryParse(WarningLimitType, out result);
                }
                return result;
            }
        }
        [XmlIgnore]
        public int ThresholdLimitTypeProp
        {
            // Same rule: -1 when blank, 0 when unparsable.
            get
            {
                int result = -1;
                if (!string.IsNullOrWhiteSpace(ThresholdLimitType))
                {
                    int.TryParse(ThresholdLimitType, out result);
                }
                return result;
            }
        }
        [XmlIgnore]
        public int DataUsageCycleDayProp
        {
            // The day number is only read for the CurrentMonth and NextMonth cycles. Every other
            // cycle, and blank or invalid text, gives 0.
            get
            {
                int result = 0;
                if (DataUsageCycleProp == (int)Enums.DataUsageCycle.CurrentMonth || DataUsageCycleProp == (int)Enums.DataUsageCycle.NextMonth)
                {
                    if (!string.IsNullOrWhiteSpace(DataUsageCycleDay))
                    {
                        int.TryParse(DataUsageCycleDay, out result);
                    }
                }
                return result;
            }
        }
        [XmlIgnore]
        public DateTime DataUsageCycleDayCustom
        {
            // Only read for the Custom cycle, and only in exact "MM/dd/yyyy" form with the
            // invariant culture. "03/15/2024" parses, but "3/15/2024" does not. Anything else
            // yields DateTime.MinValue.
            get
            {
                DateTime result = DateTime.MinValue;
                if (DataUsageCycleProp == (int)Enums.DataUsageCycle.Custom)
                {
                    if (!string.IsNullOrWhiteSpace(DataUsageCycleDay))
                    {
                        DateTime.TryParseExact(DataUsageCycleDay, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
                    }
                }
                return result;
            }
        }
        [XmlIgnore]
        public long WarningLimitProp
        {
            // Converts the limit to bytes using the unit in WarningLimitTypeProp. Blank text, or a
            // unit that is neither MB nor GB, returns 0. Unparsable text is converted as 0.0.
            // double.TryParse uses the current culture, so the decimal separator follows the
            // machine locale.
            get
            {
                double warningLimitParsed = 0.0;
                long result = 0;
                if (!string.IsNullOrWhiteSpace(WarningLimit))
                {
                    double.TryParse(WarningLimit, out warningLimitParsed);
                    if (WarningLimitTypeProp == (int)DataUsageLimitType.MB)
                    {
                        return UtilityClass.ConvertToBytes(warningLimitParsed, Enums.DataUnit.MB);
                    }
                    else if (WarningLimitTypeProp == (int)DataUsageLimitType.GB)
                    {
                        return UtilityClass.ConvertToBytes(warningLimitParsed, Enums.DataUnit.GB);
                    }
                }
                return result;
            }
        }
        [XmlIgnore]
        public long ThresholdLimitProp
        {
            // Mirrors WarningLimitProp for the threshold: bytes for MB or GB, otherwise 0.
            get
            {
                double thresholdLimitParsed = 0.0;
                long result = 0;
                if (!string.IsNullOrWhiteSpace(ThresholdLimit))
                {
                    double.TryParse(ThresholdLimit, out thresholdLimitParsed);
                    if (ThresholdLimitTypeProp == (int)DataUsageLimitType.MB)
                    {
                        return UtilityClass.ConvertToBytes(thresholdLimitParsed, Enums.DataUnit.MB);
                    }
                    else if (ThresholdLimitTypeProp == (int)DataUsageLimitType.GB)
                    {
                        return UtilityClass.ConvertToBytes(thresholdLimitParsed, Enums.DataUnit.GB);
                    }
                }
                return result;
            }
        }
    }
}
