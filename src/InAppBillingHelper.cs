/*
 * Wraps the CrossInAppBilling plugin for one in-app product, the first entry of productIds.
 * LoadPurchases caches that product's price in the static price field. Purchase buys the product,
 * and RestorePurchases looks for it among the store's owned purchases. Both record success as a
 * true setting under the product id plus "-Purchased", and IsUpgradePurchased reads that setting
 * back without contacting the store. Each store call connects, does its work, then disconnects and
 * disposes the billing object in a finally block.
 */
using System.Linq;
using Android.Content;
using Plugin.InAppBilling;
using P = Plugin.InAppBilling.Abstractions;

namespace LogicGames2
{
  public static class InAppBillingHelper
  {
    private static string[] testIds = new string[] { "android.test.purchased", "android.test.canceled", "android.test.refunded", "android.test.item_unavailable" };

    /// <summary>
    /// Only productIds[0] is bought, restored or checked, and its id also forms the settings key.
    /// </summary>
    private static string[] productIds = new string[] { "lg2_remove_ads" };
    /// <summary>
    /// Passed to PurchaseAsync as the purchase payload string.
    /// </summary>
    private const string payload = "LG_payload";

    public class InAppBillingProduct
    {
      public string Name { get; set; }
      public string Description { get; set; }
      public string ProductId { get; set; }
      public string LocalizedPrice { get; set; }
      public string CurrencyCode { get; set; }
      public long MicrosPrice { get; set; }
    }

    /// <summary>
    /// Price in micros, so 990000 means 0.99 in the store currency; zero means not loaded yet, and
    /// any nonzero value makes LoadPurchases return true at once without contacting the store.
    /// </summary>
    public static long price = 0;

    public static async System.Threading.Tasks.Task<bool> LoadPurchases(Context context)
    {
      // On an unsupported platform this returns false before the billing object is touched.
      if (!CrossInAppBilling.IsSupported)
        return false;

      if (price != 0)
        return true;

      var billing = CrossInAppBilling.Current;

      try
      {
        var connected = await billing.ConnectAsync(P.ItemType.InAppPurchase);
        if (!connected)
          return false;

        var items = await billing.GetProductInfoAsync(P.ItemType.InAppPurchase, productIds);

        // The loop keeps the price of the last item returned; an empty result leaves price at 0,
        // so the method still returns true but the next call queries the store again.
        foreach (var item in items)
          price = item.MicrosPrice;

        return true;
      }
      catch (P.InAppBillingPurchaseException pEx)
      {
      }
      catch (System.Exception ex)
      {
      }
      finally
      {
        // Runs on every path, including the early return after a failed connection, so the
        // connection is released before any result reaches the caller.
        await billing.DisconnectAsync();
        billing.Dispose();
      }

      // Reached only when an exception was caught.
      return false;
    }

    internal static async System.Threading.Tasks.Task<bool> Purchase(Context context)
    {
      var billing = CrossInAppBilling.Current;

      if (!CrossInAppBilling.IsSupported)
        return false;

      try
      {
        var connected = await billing.ConnectAsync(P.ItemType.InAppPurchase);
        if (!connected)
          return false;

        // A null result counts as failure, and nothing is recorded.
        var purchase = await billing.PurchaseAsync(productIds[0], P.ItemType.InAppPurchase, payload, null);

        ////Possibility that a null came through.
        if (purchase == null)
          return false;
        else
        {
          // Stores ownership locally under the key "lg2_remove_ads-Purchased", which
          // IsUpgradePurchased reads.
          SettingsHelper.SetBool(productIds[0] + "-Purchased", true);
          return true;
        }
      }
      catch (P.InAppBillingPurchaseException purchaseEx)
      {
        var str = string.Empty;

        // Only these four errors produce an alert; any other purchase error leaves str empty, and
        // the method returns false silently.
        switch (purchaseEx.PurchaseError)
        {
          case P.PurchaseError.AppStoreUnavailable: str = "Currently the app store seems to be unavailble. Try again later."; break;
          case P.PurchaseError.BillingUnavailable: str = "Billing seems to be unavailable, please try again later."; break;
          case P.PurchaseError.PaymentInvalid: str = "Payment seems to be invalid, please try again."; break;
          case P.PurchaseError.PaymentNotAllowed: str = "Payment does not seem to be enabled/allowed, please try again."; break;
        }

        if (!string.IsNullOrEmpty(str))
          Helpers.ShowAlert(context, str);
      }
      catch (System.Exception ex2)
      {
      }
      finally
      {
        await billing.DisconnectAsync();
        billing.Dispose();
      }

      return false;
    }

    internal static async System.Threading.Tasks.Task<bool> RestorePurchases(Context context)
    {
      var billing = CrossInAppBilling.Current;

      if (!CrossInAppBilling.IsSupported)
        return false;

      try
      {
        var connected = await billing.ConnectAsync(P.ItemType.InAppPurchase);
        if (!connected)
          return false;

        //check purchases
        var purchases = await billing.GetPurchasesAsync(P.ItemType.InAppPurchase, null);

        if (purchases != null)
        {
          // Success needs an owned purchase whose ProductId matches exactly; a null or
          // non-matching list falls through to false and does not clear a flag that is already
          // set.
          if (purchases.Any(p => p.ProductId == productIds[0]))
          {
            SettingsHelper.SetBool(productIds[0] + "-Purchased", true);
            return true;
          }
        }
      }
      catch (P.InAppBillingPurchaseException purchaseEx)
      {
        var str = string.Empty;

        switch (purchaseEx.PurchaseError)
        {
          case P.PurchaseError.AppStoreUnavailable: str = "Currently the app store seems to be unavailble. Try again later."; break;
          case P.PurchaseError.BillingUnavailable: str = "Billing seems to be unavailable, please try again later."; break;
          case P.PurchaseError.PaymentInvalid: str = "Payment seems to be invalid, please try again."; break;
          case P.PurchaseError.PaymentNotAllowed: str = "Payment does not seem to be enabled/allowed, please try again."; break;
        }

        if (!string.IsNullOrEmpty(str))
          Helpers.ShowAlert(context, str);
      }
      catch (System.Exception ex2)
      {
      }
      finally
      {
        await billing.DisconnectAsync();
        billing.Dispose();
      }

      // False covers no matching purchase, a failed connection, and any caught exception.
      return false;
    }

    internal static void Trial(Context context)
    {
    }

    internal static bool IsUpgradePurchased(Context context, GamePuzzle gamePuzzle)
    {
      // Neither argument is read; the result depends only on the stored flag.
      return SettingsHelper.BoolForKey(productIds[0] + "-Purchased");     
    }
  }
}
