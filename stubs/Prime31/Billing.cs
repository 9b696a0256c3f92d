// Stand-in for the Prime31 billing plug-in (IAP, GoogleIAB): no store here, so every purchase answers
// unpaid (didSucceed false) and a restore restores nothing, unless a test's own call sets the answer.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public static class IAP
    {
        // Stand-in only: the answers a test set per product id (absent: unpaid).
        static readonly Dictionary<string, bool> testAnswers = new Dictionary<string, bool>();
        // Stand-in only: products a restore gives back (a test may add; a paid non-consumable is added).
        public static readonly List<string> restorableProducts = new List<string>();

        // Stand-in only: a test's own call deciding what buying productId answers.
        public static void SetTestPurchaseResult(string productId, bool didSucceed)
        {
            testAnswers[productId] = didSucceed;
        }

        // Stand-in only: back to no answers, nothing restorable.
        public static void ResetTestState()
        {
            testAnswers.Clear();
            restorableProducts.Clear();
        }

        public static void purchaseConsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            Purchase(productId, false, completionHandler);
        }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            Purchase(productId, true, completionHandler);
        }

        public static void restoreCompletedTransactions(Action<string> completionHandler)
        {
            foreach (string productId in restorableProducts.ToArray())
            {
                if (completionHandler != null)
                {
                    completionHandler(productId);
                }
            }
        }

        static void Purchase(string productId, bool nonconsumable, Action<bool, string> completionHandler)
        {
            bool paid;
            testAnswers.TryGetValue(productId, out paid);
            if (paid && nonconsumable && !restorableProducts.Contains(productId))
            {
                restorableProducts.Add(productId);
            }
            if (completionHandler != null)
            {
                completionHandler(paid, paid ? null : "billing unavailable: purchase of " + productId + " not paid");
            }
        }
    }

    public static class GoogleIAB
    {
        // No store here: a query finds no purchases to report.
        public static void queryInventory(string[] skus)
        {
        }
    }
}
