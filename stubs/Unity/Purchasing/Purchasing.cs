// Stand-in for Unity IAP (UnityEngine.Purchasing): only the namespace is imported; billing goes through the client's store wrapper.
namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
}
