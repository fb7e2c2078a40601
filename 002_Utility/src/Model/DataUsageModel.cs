/*
 * Stores traffic counters as long values, along with interface details and a start and end time.
 * Each of the three constructors fills a different subset of properties, so which fields hold
 * meaningful values depends on the constructor that made the instance.
 */
using System;
using System.Reflection;

namespace Utility.Model
{
    [Serializable, Obfuscation(Exclude = true)]
    public class DataUsageModel
    {
        /// <summary>
        /// The numeric properties end up zero and the two interface strings empty. StartTime and
        /// EndTime are not set here and stay null.
        /// </summary>
        public DataUsageModel()
        {
            InterfaceId = 0;
            NetworkDescription = string.Empty;
            PhysicalAddress = string.Empty;
            Sent = 0;
            Received = 0;
            TotalSent = 0;
            TotalReceived = 0;
            Sync = 0;
            TotalMobileData = 0;
            SentWiFi = 0;
            ReceivedWiFi = 0;
            SentMobile = 0;
            ReceivedWiFi = 0;
        }

        /// <summary>
        /// Fills the time window and the split Wi-Fi and mobile counts. The interface strings stay
        /// null, and Sent, Received, the totals, Sync and TotalMobileData stay zero.
        /// </summary>
        public DataUsageModel(string startTime, string endTime, long sent_WiFi, long received_WiFi, long sent_Mobile, long received_Mobile)
        {
            StartTime = startTime;
            EndTime = endTime;
            SentWiFi = sent_WiFi;
            ReceivedWiFi = received_WiFi;
            SentMobile = sent_Mobile;
            ReceivedMobile = received_Mobile;
        }

        /// <summary>
        /// Fills only the plain and total sent and received counts. Both time strings and both
        /// interface strings stay null.
        /// </summary>
        public DataUsageModel(long sentBytes, long receivedBytes, long totalSentBytes, long totalReceivedBytes)
        {
            Sent = sentBytes;
            Received = receivedBytes;
            TotalSent = totalSentBytes;
            TotalReceived = totalReceivedBytes;
        }

        public int InterfaceId
        {
            get;
            set;
        }

        public string NetworkDescription
        {
            get;
            set;
        }

        public string PhysicalAddress
        {
            get;
            set;
        }

        /// <summary>
        /// StartTime and EndTime are kept as plain strings, so no format is checked or parsed here.
        /// </summary>
        public string StartTime
        {
            get;
            set;
        }

        public long Sent
        {
            get;
            set;
        }

        public long Received
        {
            get;
            set;
        }

        public long TotalSent
        {
            get;
            set;
        }

        public long TotalReceived
        {
            get;
            set;
        }

        public long SentWiFi
        {
            get;
            set;
        }

        public long ReceivedWiFi
        {
            get;
            set;
        }

        public long SentMobile
        {
            get;
            set;
        }

        public long ReceivedMobile
        {
            get;
            set;
        }

        public string EndTime
        {
            get;
            set;
        }

        public long Sync
        {
            get;
            set;
        }

        public long TotalMobileData
        {
            get;
            set;
        }
    }
}
