// Stand-in for the Unity engine (UnityEngine.Purchasing.Security, Unity IAP receipt validation): every receipt is
// refused with IAPSecurityException, except one issued by StandInStore.CompletePurchaseForTest. The tangle classes
// (generated key data in a real project) hold no keys.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public interface IPurchaseReceipt
    {
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string productId = StandInStore.TestReceiptProduct(unityIAPReceipt);
            if (productId == null)
                throw new IAPSecurityException("The receipt could not be validated.");
            return new IPurchaseReceipt[] { new TestReceipt(productId) };
        }

        sealed class TestReceipt : IPurchaseReceipt
        {
            public TestReceipt(string productID)
            {
                this.productID = productID;
            }

            public string productID { get; }
        }
    }

    public static class GooglePlayTangle
    {
        public static byte[] Data() => new byte[0];
    }

    public static class AppleTangle
    {
        public static byte[] Data() => new byte[0];
    }
}
