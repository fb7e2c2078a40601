using System;
using System.IO;
using System.Linq;
using Utility.Common;
using Utility.Enums;
using Utility.Model;
using Utility.Settings;
using Xunit;

namespace Welrevan.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SettingsSavedAtAPathLoadBackAndABrokenFileGivesNull()
        {
            using (var folder = new TempFolder())
            {
                string path = Path.Combine(folder.Path, "sub", "settings.xml");
                var settings = new WelrevanSettings { ServerPath = "mdm.test", DeviceID = "D1", DeviceName = "Desk 7", UseHttps = false };
                SettingsHelper.Save(settings, path);

                var loaded = SettingsHelper.Load(path);
                Assert.Equal("mdm.test", loaded.ServerPath);
                Assert.Equal("D1", loaded.DeviceID);
                Assert.Equal("Desk 7", loaded.DeviceName);
                Assert.False(loaded.UseHttps);
                Assert.Equal(DeviceNameType.Manual, loaded.NameType);

                File.WriteAllText(path, "<WelrevanSettings><ServerPath>");
                Assert.Null(SettingsHelper.Load(path));
            }
        }

        [Fact]
        public void DeviceNameIsClassifiedOnce()
        {
            var machine = new WelrevanSettings();
            machine.CheckSettings();
            Assert.Equal(DeviceNameType.MachineName, machine.NameType);

            var manual = new WelrevanSettings { DeviceName = "Front desk" };
            manual.CheckSettings();
            Assert.Equal(DeviceNameType.Manual, manual.NameType);
            manual.DeviceName = Environment.MachineName;
            manual.CheckSettings();
            Assert.Equal(DeviceNameType.Manual, manual.NameType);

            var mac = AssetTrackingInfo.GetMacAddresses().FirstOrDefault();
            if (mac != null && mac.MacAddress != Environment.MachineName)
            {
                var byMac = new WelrevanSettings { DeviceName = mac.MacAddress };
                byMac.CheckSettings();
                Assert.Equal(DeviceNameType.MacAddress, byMac.NameType);
            }
        }

        [Fact]
        public void MobilePolicyLimitsAreBytesInTheirUnit()
        {
            var policy = new MobilePolicyModel
            {
                WarningLimit = "2", WarningLimitType = ((int)DataUsageLimitType.MB).ToString(),
                ThresholdLimit = "3", ThresholdLimitType = ((int)DataUsageLimitType.GB).ToString()
            };
            Assert.Equal(2L * 1024 * 1024, policy.WarningLimitProp);
            Assert.Equal(3L * 1024 * 1024 * 1024, policy.ThresholdLimitProp);

            policy.WarningLimitType = "7";
            policy.ThresholdLimit = " ";
            Assert.Equal(0, policy.WarningLimitProp);
            Assert.Equal(0, policy.ThresholdLimitProp);
        }

        [Fact]
        public void CycleDayIsReadPerCycle()
        {
            var policy = new MobilePolicyModel { DataUsageCycle = ((int)DataUsageCycle.NextMonth).ToString(), DataUsageCycleDay = "15" };
            Assert.Equal(15, policy.DataUsageCycleDayProp);
            Assert.Equal(DateTime.MinValue, policy.DataUsageCycleDayCustom);

            policy.DataUsageCycle = ((int)DataUsageCycle.Custom).ToString();
            policy.DataUsageCycleDay = "03/15/2024";
            Assert.Equal(0, policy.DataUsageCycleDayProp);
            Assert.Equal(new DateTime(2024, 3, 15), policy.DataUsageCycleDayCustom);

            policy.DataUsageCycle = "";
            Assert.Equal(-1, policy.DataUsageCycleProp);
        }
    }
}
