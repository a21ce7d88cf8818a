// Stand-in for the Google Analytics v4 plugin: hits are built and logged, then dropped; nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public string bundleVersion;

	/// <summary>
	/// Each Log method only writes a console line here, while the plugin sends the hit to Google
	/// Analytics.
	/// </summary>
	public void LogScreen(string title) => Debug.Log("GA: screen " + title + " (dropped)");
	public void LogEvent(EventHitBuilder builder) => Debug.Log("GA: event " + builder + " (dropped)");
	public void LogItem(string transID, string name, string sku, string category, double price, long quantity, string currencyCode) =>
		Debug.Log($"GA: item {transID} {name} {sku} {category} {price} x{quantity} {currencyCode} (dropped)");
}

public class EventHitBuilder
{
	readonly Dictionary<string, object> fields = new Dictionary<string, object>();

	EventHitBuilder Set(string key, object value) { fields[key] = value; return this; }
	public EventHitBuilder SetEventCategory(string eventCategory) => Set("category", eventCategory);
	public EventHitBuilder SetEventAction(string eventAction) => Set("action", eventAction);
	public EventHitBuilder SetEventLabel(string eventLabel) => Set("label", eventLabel);
	public EventHitBuilder SetEventValue(long eventValue) => Set("value", eventValue);
	public EventHitBuilder SetDataSource(string dataSource) => Set("source", dataSource);
	public EventHitBuilder SetCustomDimension(int dimensionNumber, string value) => Set("cd" + dimensionNumber, value);
	public EventHitBuilder SetCustomMetric(int metricNumber, int value) => Set("cm" + metricNumber, value);

	public override string ToString() => string.Join(" ", fields.Select(kv => kv.Key + "=" + kv.Value));
}
