// Stand-in for the OpenIAB billing plug-in (in-app purchases): not the billing service. It starts
// whenever it is given a public key and answers every purchase unpaid, with a message; only a
// test's own call can set it to pay.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

public static class BillingService
{
    internal static bool paysPurchases;
    internal static bool started;

    public static void Init(string publicKey, Action<string> onInitFailed)
    {
        started = !string.IsNullOrEmpty(publicKey);
        if (!started) onInitFailed("no public key");
    }

    public static void Purchase(string sku, Action<string> onSuccess, Action<string> onFailure)
    {
        if (started && paysPurchases) onSuccess(sku);
        else onFailure(started ? "purchase of " + sku + " was not paid" : "billing service not started");
    }
}
