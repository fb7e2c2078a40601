using FileStore.Common;
using FileStore.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Welrevan.Tests
{
    public class ObjectComparatorTests
    {
        [Fact]
        public void PoliciesAreEqualOnlyWithTheSameSubItems()
        {
            var comparator = new ObjectComparator();
            var items = JArray.Parse("[\"a\", \"b\"]");
            var policy = new FileSharingPolicyModel { subItemsJsonArray = items };

            Assert.True(comparator.Equals(policy, new FileSharingPolicyModel { subItemsJsonArray = items }));
            Assert.False(comparator.Equals(policy, new FileSharingPolicyModel { subItemsJsonArray = JArray.Parse("[\"a\"]") }));
            Assert.False(comparator.Equals(policy, new FileSharingPolicyModel { subItemsJsonArray = JArray.Parse("[\"a\", \"c\"]") }));

            var copy = new FileSharingPolicyModel { subItemsJsonArray = JArray.Parse("[\"a\", \"b\"]") };
            Assert.True(comparator.Equals(policy, copy));
            Assert.Equal(comparator.GetHashCode(policy), comparator.GetHashCode(copy));
        }

        [Fact]
        public void NullPolicyHashesToZero()
        {
            var comparator = new ObjectComparator();
            Assert.Equal(0, comparator.GetHashCode(null));
        }
    }
}
