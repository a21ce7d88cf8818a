// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): only the namespace is imported; no push service here.
using System;

namespace Firebase.Messaging
{
	public sealed class TokenReceivedEventArgs : EventArgs
	{
		public TokenReceivedEventArgs(string token) { Token = token; }
		public string Token { get; }
	}
}
