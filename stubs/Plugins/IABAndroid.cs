// Stand-in for the In-App Billing (IAB) Android plugin: billing is supported, every purchase is answered unpaid unless a test's own call makes it answer paid, a restore restores nothing.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: InternalsVisibleTo("Game.Tests")]

public static class IABAndroid
{
	// Set only by a test's own call; no option, input line or setting reaches it.
	internal static bool answersPaid;

	public static void init(string publicKey)
	{
		Host.Print("[billing] init");
		Host.Later(() => IABAndroidManager.billingSupported(true));
	}

	public static void purchaseProduct(string productId)
	{
		bool paid = answersPaid;
		Host.Print("[billing] purchase " + productId + ": " + (paid ? "paid" : "unpaid"));
		if(paid)
			Host.Later(() => IABAndroidManager.purchaseSucceeded(productId));
		else
			Host.Later(() => IABAndroidManager.purchaseFailed(productId));
	}

	public static void restoreTransactions()
	{
		Host.Print("[billing] restore purchases: nothing bought");
		Host.Later(IABAndroidManager.transactionsRestored);
	}
}

public static class IABAndroidManager
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
#pragma warning disable 0067 // nothing is bought here, so no purchase is ever cancelled or refunded
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseRefundedEvent;
#pragma warning restore 0067
	public static event Action transactionsRestoredEvent;

	internal static void billingSupported(bool isSupported)
	{
		if(billingSupportedEvent != null)
			billingSupportedEvent(isSupported);
	}

	internal static void purchaseSucceeded(string productId)
	{
		if(purchaseSucceededEvent != null)
			purchaseSucceededEvent(productId);
	}

	internal static void purchaseFailed(string productId)
	{
		if(purchaseFailedEvent != null)
			purchaseFailedEvent(productId);
	}

	internal static void transactionsRestored()
	{
		if(transactionsRestoredEvent != null)
			transactionsRestoredEvent();
	}
}
