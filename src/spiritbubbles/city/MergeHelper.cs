/*
 * Merges two dictionaries in one of two ways. MergeWithoutConflictHandling copies the first, adds
 * keys found only in the second, and passes shared keys to a merge function that cannot fail.
 * MergeWithConflictHandling walks the union of keys, takes a lone non-null value directly, and
 * lets the merge function decide every other case. It gives up, leaving the result null, as soon
 * as one merge fails.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    public static class MergeHelper
    {
        public delegate T MergeWithoutConflictHandlingFunc<T>(T value1, T value2);
        /// <summary>
        /// Example: {a:1, b:2} and {b:5, c:3} merged with a maximum function give {a:1, b:5, c:3}.
        /// For shared keys the first dictionary's value is passed first.
        /// </summary>
        public static Dictionary<TKey, TValue> MergeWithoutConflictHandling<TKey, TValue>(Dictionary<TKey, TValue> dict1, Dictionary<TKey, TValue> dict2, MergeWithoutConflictHandlingFunc<TValue> mergeFunc)
        {
            if (dict1 == null)
            {
                // When either side is null, the other dictionary object itself is returned, not a
                // copy. Both null returns null.
                return dict2;
            }
            if (dict2 == null)
            {
                return dict1;
            }

            // Copying dict1 leaves both input dictionaries unchanged, though the values in them
            // are shared with the result.
            Dictionary<TKey, TValue> result = new Dictionary<TKey, TValue> (dict1);

            foreach (KeyValuePair<TKey, TValue> kvp in dict2)
            {
                if (result.ContainsKey(kvp.Key))
                {
                    // The merge function is needed, and checked, only when a key occurs on both
                    // sides.
                    if (mergeFunc == null)
                    {
                        throw new UnityException("Merge function is missing");
                    }
                    result[kvp.Key] = mergeFunc (result[kvp.Key], kvp.Value);
                }
                else
                {
                    result.Add (kvp.Key, kvp.Value);
                }
            }

            return result;
        }

        // Returns true if the merge was possible. result is the merged result then
        public delegate bool MergeWithConflictHandlingFunc<T>(T value1, T value2, out T result);
        /// <summary>
        /// dict1 and dict2 must not be null, since this method has no null check.
        /// </summary>
        public static bool MergeWithConflictHandling<TKey, TValue>(Dictionary<TKey, TValue> dict1, Dictionary<TKey, TValue> dict2, out Dictionary<TKey, TValue> result, MergeWithConflictHandlingFunc<TValue> mergeFunc)
        {
            result = null;

            Dictionary<TKey, TValue> mergedResult = new Dictionary<TKey, TValue>();

            // The key list keeps dict1's key order, followed by keys that appear only in dict2.
            List<TKey> keyList = new List<TKey>(dict1.Keys);
            foreach (TKey key in dict2.Keys)
            {
                if (!keyList.Contains(key))
                {
                    keyList.Add(key);
                }
            }

            foreach (TKey key in keyList)
            {
                TValue value1;
                dict1.TryGetValue(key, out value1);
                TValue value2;
                dict2.TryGetValue(key, out value2);

                TValue mergedValue;
                bool success = false;
                // A key missing on one side gets default from TryGetValue. For reference types
                // that is null, so the other value is taken. For value types these checks never
                // hold, so every key goes to mergeFunc, with the default, such as 0, for the
                // missing side. Two null values also go to mergeFunc.
                if (value1 == null && value2 != null)
                {
                    mergedValue = value2;
                    success = true;
                }
                else if (value2 == null && value1 != null)
                {
                    mergedValue = value1;
                    success = true;
                }
                else
                {
                    if (mergeFunc == null)
                    {
                        throw new UnityException("Merge function is missing");
                    }
                    success = mergeFunc(value1, value2, out mergedValue);
                }

                // One failed merge ends the whole call with result null, and the keys already
                // merged are discarded.
                if (!success)
                {
                    return false;
                }

                mergedResult[key] = mergedValue;
            }

            result = mergedResult;
            return true;
        }
    }
}
