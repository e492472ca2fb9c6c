// Plain stand-ins for the analytics, ads and billing plug-ins: each prints what it was asked. No service is
// reached; billing always answers that the product is not paid for, and nothing else changes.
using UnityEngine;

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics Instance = new GoogleAnalytics();

    public void LogScreen(string screen)
    {
        Host.Log("analytics screen " + screen);
    }
}

public class ManagerGoogle
{
    public static readonly ManagerGoogle Instance = new ManagerGoogle();

    public void ShowSmallBanner()
    {
        Host.Log("ad small banner shown");
    }

    public void HideSmallBanner()
    {
        Host.Log("ad small banner hidden");
    }

    public void ShowFullscreenBanner()
    {
        Host.Log("ad full-screen shown");
    }
}

public class BillingManager
{
    public static readonly BillingManager Instance = new BillingManager();

    public void Purchase(string product)
    {
        Host.Log("purchase " + product + ": not paid");
    }
}
