// Stand-in for the publisher's banner manager: there is no banner to hide.
using UnityEngine;

public class MyAdsManager : MonoSingleton<MyAdsManager>
{
    public void hideBaner()
    {
        Debug.Log("[ads] banner hidden");
    }
}
