// Stand-in for the cross-promotion service: it is never enabled.
using UnityEngine;

public class FFCrossPromotion : MonoSingleton<FFCrossPromotion>
{
    public bool IsEnable
    {
        get { return false; }
    }
}
