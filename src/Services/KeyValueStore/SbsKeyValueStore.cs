/*
 * Reads and writes the signed-in user's buckets on the backend, resolving promises from the
 * server's callbacks. Each read or write attempt saves the bucket's ETag in PlayerPrefs under a
 * key built from user id and bucket, and the next write sends that ETag. A rejected write passes
 * the local and server data to the merge handler and writes the merged result against the server's
 * ETag. This repeats until MAX_WRITE_ATTEMPTS is used up. Errors thrown while calling the server,
 * or by the merge handler, reject the promise; running out of attempts fulfills it with Success
 * false.
 */
using System;
using System.Collections.Generic;
using Alsanor.Backend;
using Alsanor.Services.Core.Data;
using Promises;
using UnityEngine;

namespace Alsanor.Services.KeyValueStore
{
    /// <summary>
    /// The client of the backend's key-value store. It keeps the ETag of each bucket as last read or
    /// written, across restarts, and writes against it; when the server holds newer data, the merge
    /// handler merges the two and the merged data is written against the server's ETag.
    /// </summary>
    internal class SbsKeyValueStore : ISbsKeyValueStore
    {
        /// <summary>
        /// Enough for writes from other devices that keep landing in between.
        /// </summary>
        const int MAX_WRITE_ATTEMPTS = 5;

        const string ETAG_PREFS_PREFIX = "SBS_ETAG_";

        public Promise<SbsReadResult> ReadFromBucketAsync(string bucket)
        {
            var promise = new Promise<SbsReadResult>();
            // Before Login this id is null, and the ETag key then reads as the prefix followed by
            // "/" and the bucket.
            string userId = SBS.Authentication.GetUserContext().user_id;
            try
            {
                SbsServer.ReadBucket(userId, bucket, stored =>
                {
                    if (stored == null)
                    {
                        promise.Reject(new KeyNotFoundException("SBS: bucket " + bucket + " holds nothing"));
                        return;
                    }
                    // The ETag is saved before fulfilling, so a write started from the promise's
                    // handlers already sends it.
                    SaveETag(ETagKey(userId, bucket), stored.ETag);
                    promise.Fulfill(new SbsReadResult { Data = new SbsRichData(stored.Json, stored.FormatVersion), ETag = stored.ETag });
                });
            }
            catch (Exception e)
            {
                promise.Reject(e);
            }
            return promise;
        }

        public Promise<SbsWriteResult> WriteJsonToBucketAsync(string bucket, string json, int formatVersion, SbsMergeHandler mergeHandler)
        {
            var promise = new Promise<SbsWriteResult>();
            // merged is null on the first attempt, so a first-try success reports no
            // MergedSbsData.
            Write(SBS.Authentication.GetUserContext().user_id, bucket, new SbsRichData(json, formatVersion), null, mergeHandler, MAX_WRITE_ATTEMPTS, promise);
            return promise;
        }

        void Write(string userId, string bucket, ISbsData data, ISbsData merged, SbsMergeHandler mergeHandler, int attempts, Promise<SbsWriteResult> promise)
        {
            string key = ETagKey(userId, bucket);
            // With no saved ETag the write sends null.
            string eTag = PlayerPrefs.GetString(key, null);
            try
            {
                SbsServer.WriteBucket(userId, bucket, data.Data, data.FormatVersion, eTag, (written, stored) =>
                {
                    // Saved even when the write was refused, so the merged retry is sent against
                    // the server's current ETag.
                    SaveETag(key, stored.ETag);
                    if (written)
                    {
                        promise.Fulfill(new SbsWriteResult { Success = true, MergedSbsData = merged, ETag = stored.ETag });
                    }
                    else if (mergeHandler == null || attempts <= 1)
                    {
                        promise.Fulfill(new SbsWriteResult { Success = false, ETag = stored.ETag });
                    }
                    else
                    {
                        MergeAndWrite(userId, bucket, data, stored, mergeHandler, attempts - 1, promise);
                    }
                });
            }
            catch (Exception e)
            {
                promise.Reject(e);
            }
        }

        void MergeAndWrite(string userId, string bucket, ISbsData data, SbsServer.StoredBucket stored, SbsMergeHandler mergeHandler, int attempts, Promise<SbsWriteResult> promise)
        {
            ISbsData merged;
            try
            {
                // The handler gets the local data first and the server's data second.
                merged = mergeHandler(data, new SbsRichData(stored.Json, stored.FormatVersion));
            }
            catch (Exception e)
            {
                promise.Reject(e);
                return;
            }
            // The merged data is both sent and reported, so a success after merging returns it as
            // MergedSbsData.
            Write(userId, bucket, merged, merged, mergeHandler, attempts, promise);
        }

        static void SaveETag(string key, string eTag)
        {
            PlayerPrefs.SetString(key, eTag);
            // Writes the preferences to disk so the ETag survives a restart.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// The PlayerPrefs key that keeps the bucket's ETag.
        /// </summary>
        static string ETagKey(string userId, string bucket)
        {
            return ETAG_PREFS_PREFIX + userId + "/" + bucket;
        }
    }
}
