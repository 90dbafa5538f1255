// Stand-in for the ad service, which can't be had here: it logs that an ad was asked for and shows none.
using UnityEngine;

public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public void Show(string placement)
    {
        Debug.Log("ad asked for at " + placement);
    }
}
