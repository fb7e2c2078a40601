using FileStore.Model;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace FileStore.Common
{ 
    /// <summary>
    /// Compares file-sharing policies by their sub-item arrays.
    /// </summary>
    public class ObjectComparator : IEqualityComparer<FileSharingPolicyModel>
    {
        /// <summary>
        /// This method compares the two objects
        /// </summary>
        public bool Equals(FileSharingPolicyModel x, FileSharingPolicyModel y)
        {
            // The count check only short-circuits; the items are then compared by value.
            return x.subItemsJsonArray.Count == y.subItemsJsonArray.Count && JToken.DeepEquals(x.subItemsJsonArray, y.subItemsJsonArray);
        }

        /// <summary>
        /// This method returns the hashcode for the object
        /// </summary>
        /// <param name="obj"></param>
        public int GetHashCode(FileSharingPolicyModel obj)
        {
            // A null policy hashes to 0.
            if (obj == null)
            {
                return 0;
            }
            return JToken.EqualityComparer.GetHashCode(obj.subItemsJsonArray);
        }
    }
}
