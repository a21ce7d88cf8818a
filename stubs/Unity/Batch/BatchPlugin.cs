// Stand-in for the Batch push SDK (namespace Batch): the plugin records its settings and logs; no push service here.
using UnityEngine;

namespace Batch
{
	public class Config
	{
		public string AndroidAPIKey;
	}

	public class PushModule
	{
		public string GCMSenderID;
		public bool IsSetUp { get; private set; }
		public void Setup() { IsSetUp = true; Debug.Log("Batch: push set up for sender " + GCMSenderID + " (no push service)"); }
	}

	public class BatchPlugin : MonoBehaviour
	{
		public PushModule Push { get; } = new PushModule();
		public Config Config { get; private set; }
		public void StartPlugin(Config config) { Config = config; Debug.Log("Batch: started (no push service)"); }
	}
}
