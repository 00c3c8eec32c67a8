using System;
using UnityEngine;

// Stand-in for the ad service: it shows no ad.
public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void showAd()
    {
        Console.WriteLine("ad: asked for, none shown");
    }
}
