// Stand-in for the maker's backend server (SBS): the key-value store. Each user's buckets are files in the user's
// folder, each with an ETag that every write changes. A write whose ETag is not the bucket's current one is
// refused with the server's copy, which the client merges with and writes again. Answers come a frame after the
// request, as answers over the network would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Alsanor.Backend
{
	public static partial class SbsServer
	{
		public class StoredBucket
		{
			public string Json;
			public int FormatVersion;
			public string ETag;
		}

		// The reply is the bucket, or null when the user has never written it.
		public static void ReadBucket(string userId, string bucket, Action<StoredBucket> reply)
		{
			var stored = LoadBucket(BucketPath(userId, bucket));
			BucketReplies.Reply(() => reply(stored));
		}

		// ifMatch is the ETag the client last saw (null if none). The reply says whether the data was stored, with the
		// bucket as the server now holds it: the new copy, or on a stale ETag the server's copy, left untouched.
		public static void WriteBucket(string userId, string bucket, string json, int formatVersion, string ifMatch, Action<bool, StoredBucket> reply)
		{
			string path = BucketPath(userId, bucket);
			var stored = LoadBucket(path);
			bool written = stored == null || stored.ETag == ifMatch;
			if (written)
			{
				stored = new StoredBucket { Json = json, FormatVersion = formatVersion, ETag = Guid.NewGuid().ToString("N") };
				File.WriteAllText(path, JsonSerializer.Serialize(stored, s_bucketJson));
			}
			Debug.Log("SBS: bucket " + bucket + (written ? " written, ETag " + stored.ETag : " not written, stale ETag " + ifMatch));
			BucketReplies.Reply(() => reply(written, stored));
		}

		static readonly JsonSerializerOptions s_bucketJson = new JsonSerializerOptions { IncludeFields = true };

		static string BucketPath(string userId, string bucket)
		{
			if (!IsKnownUser(userId))
				throw new UnauthorizedAccessException("SBS: unknown user " + userId);
			if (string.IsNullOrEmpty(bucket) || bucket.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || bucket.StartsWith("."))
				throw new ArgumentException("SBS: no bucket can be named " + bucket);
			string folder = Path.Combine(UserFolder(userId), "buckets");
			Directory.CreateDirectory(folder);
			return Path.Combine(folder, bucket + ".json");
		}

		static StoredBucket LoadBucket(string path)
		{
			return File.Exists(path) ? JsonSerializer.Deserialize<StoredBucket>(File.ReadAllText(path), s_bucketJson) : null;
		}

		// The way back to the client: a reply arrives in the frame after the request.
		static class BucketReplies
		{
			static readonly List<(int frame, Action reply)> s_replies = new List<(int, Action)>();

			static BucketReplies()
			{
				Player.s_onUpdate += Deliver;
				Player.s_onReset += s_replies.Clear;
			}

			public static void Reply(Action reply)
			{
				s_replies.Add((Time.frameCount, reply));
			}

			static void Deliver()
			{
				var due = s_replies.Where(r => r.frame < Time.frameCount).ToList();
				s_replies.RemoveAll(r => r.frame < Time.frameCount);
				foreach (var r in due)
				{
					try
					{
						r.reply();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
		}
	}
}
