// Stand-in for Unity IAP's PurchaseFailureReason: why the store refused a purchase.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PurchasingUnavailable, UserCancelled, PaymentDeclined, Unknown }
}
