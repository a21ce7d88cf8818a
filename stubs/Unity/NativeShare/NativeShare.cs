// Stand-in for NativeShare: there is no share sheet here; the share is logged.
using UnityEngine;

public static class NativeShare
{
	public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText) =>
		Debug.Log($"NativeShare: '{subject}' '{body}' {url} ({mimeType}) not shared");
}
