// AWS Cognito stand-ins: RegionEndpoint, AmazonCognitoSyncConfig and CognitoAWSCredentials are
// plain; the sync service is a small replacement whose service side is one file a dataset in the
// folder named by COGNITO_SYNC_SERVICE_DIR (without it, Synchronize fails as offline). Local
// records live under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Amazon.CognitoIdentity;
using Amazon.CognitoSync;

namespace Amazon {
	public class RegionEndpoint {
		public static readonly RegionEndpoint EUWest1 = new RegionEndpoint();
	}
}

namespace Amazon.CognitoIdentity {
	public class CognitoAWSCredentials {
		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) { }
		/// <summary>
		/// The provider and token are ignored in this stub, unlike the AWS SDK, where the login is
		/// added to the credentials so the identity is obtained as an authenticated one.
		/// </summary>
		public void AddLogin(string providerName, string token) { }
	}
}

namespace Amazon.CognitoSync {
	public class AmazonCognitoSyncConfig {
		public RegionEndpoint RegionEndpoint { get; set; }
	}
}

namespace Amazon.CognitoSync.SyncManager {

	public class CognitoSyncManager {
		/// <summary>
		/// The credentials and config are ignored in this stub, unlike the AWS SDK, where they
		/// decide which identity and region the sync manager talks to.
		/// </summary>
		public CognitoSyncManager(CognitoAWSCredentials credentials, AmazonCognitoSyncConfig config) { }

		public Dataset OpenOrCreateDataset(string datasetName) { return new Dataset(datasetName); }
	}

	public class SyncSuccessEvent : EventArgs { }

	public class SyncFailureEvent : EventArgs {
		public Exception Exception { get; internal set; }
	}

	public class DatasetMetadata {
		public string DatasetName { get; internal set; }
	}

	public class Record {
		public string Key { get; internal set; }
		public string Value { get; internal set; }
		internal long SyncCount;
	}

	public class SyncConflict {
		public Record LocalRecord { get; internal set; }
		public Record RemoteRecord { get; internal set; }

		public Record ResolveWithLocalRecord() {
			return new Record { Key = LocalRecord.Key, Value = LocalRecord.Value, SyncCount = RemoteRecord.SyncCount };
		}

		public Record ResolveWithRemoteRecord() { return RemoteRecord; }
	}

	public delegate bool SyncConflictDelegate(Dataset dataset, List<SyncConflict> conflicts);

	public class Dataset {
		/// <summary>A record's value (null when removed), the service count it was last synced at, and whether it changed since.</summary>
		class Entry {
			public string Value { get; set; }
			public long SyncCount { get; set; }
			public bool Dirty { get; set; }
		}

		public DatasetMetadata Metadata { get; private set; }
		public event EventHandler<SyncSuccessEvent> OnSyncSuccess;
		public event EventHandler<SyncFailureEvent> OnSyncFailure;
		public SyncConflictDelegate OnSyncConflict;
		Dictionary<string, Entry> local;

		internal Dataset(string name) {
			Metadata = new DatasetMetadata { DatasetName = name };
			local = Read(LocalPath);
		}

		string LocalPath { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "cognito-" + Metadata.DatasetName + ".json"); } }

		static Dictionary<string, Entry> Read(string path) {
			return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(path)) : new Dictionary<string, Entry>();
		}

		static void Write(string path, Dictionary<string, Entry> records) { File.WriteAllText(path, JsonSerializer.Serialize(records)); }

		public string Get(string key) { return local.TryGetValue(key, out Entry e) ? e.Value : null; }

		public void Put(string key, string value) { Change(key, value); }

		public void Remove(string key) { Change(key, null); }

		void Change(string key, string value) {
			if (!local.TryGetValue(key, out Entry e)) local[key] = e = new Entry();
			e.Value = value;
			e.Dirty = true;
			Write(LocalPath, local);
		}

		/// <summary>Takes the resolved records as local changes based on the service's present count.</summary>
		public void Resolve(List<Record> remoteRecords) {
			foreach (Record r in remoteRecords) local[r.Key] = new Entry { Value = r.Value, SyncCount = r.SyncCount, Dirty = true };
			Write(LocalPath, local);
		}

		/// <summary>Pulls records changed only on the service, hands those changed on both sides to OnSyncConflict, then pushes the local changes.</summary>
		public void Synchronize() {
			string folder = Environment.GetEnvironmentVariable("COGNITO_SYNC_SERVICE_DIR");
			if (string.IsNullOrEmpty(folder)) {
				if (OnSyncFailure != null) OnSyncFailure(this, new SyncFailureEvent { Exception = new IOException("The sync service can't be reached") });
				return;
			}
			Directory.CreateDirectory(folder);
			string servicePath = Path.Combine(folder, Metadata.DatasetName + ".json");
			Dictionary<string, Entry> remote = Read(servicePath);
			List<SyncConflict> conflicts = new List<SyncConflict>();
			foreach (KeyValuePair<string, Entry> r in remote) {
				local.TryGetValue(r.Key, out Entry mine);
				if (mine != null && r.Value.SyncCount <= mine.SyncCount) continue;
				if (mine == null || !mine.Dirty || mine.Value == r.Value.Value)
					local[r.Key] = new Entry { Value = r.Value.Value, SyncCount = r.Value.SyncCount };
				else
					conflicts.Add(new SyncConflict {
						LocalRecord = new Record { Key = r.Key, Value = mine.Value, SyncCount = mine.SyncCount },
						RemoteRecord = new Record { Key = r.Key, Value = r.Value.Value, SyncCount = r.Value.SyncCount }
					});
			}
			if (conflicts.Count > 0 && (OnSyncConflict == null || !OnSyncConflict(this, conflicts))) {
				if (OnSyncFailure != null) OnSyncFailure(this, new SyncFailureEvent { Exception = new IOException("Sync conflicts were not resolved") });
				return;
			}
			foreach (KeyValuePair<string, Entry> l in local)
				if (l.Value.Dirty) {
					// The service count is kept by this stub itself: a key starts at 1 and goes up
					// by one on each push.
					long count = remote.TryGetValue(l.Key, out Entry r) ? r.SyncCount + 1 : 1;
					remote[l.Key] = new Entry { Value = l.Value.Value, SyncCount = count };
					l.Value.SyncCount = count;
					l.Value.Dirty = false;
				}
			Write(servicePath, remote);
			Write(LocalPath, local);
			if (OnSyncSuccess != null) OnSyncSuccess(this, new SyncSuccessEvent());
		}
	}
}
