/*
 * Indexes the inspector-assigned clips by asset name during Awake, so sounds are fetched by string
 * and unknown names return null.
 */
using System.Collections.Generic;
using UnityEngine;

public class SFXList : MonoSingleton<SFXList>
{
    public Dictionary<string, AudioClip> dicSFXList = new Dictionary<string, AudioClip>();
    public List<AudioClip> listSFXClip = new List<AudioClip>();
    
    public override void Awake()
    {
        for (int i = 0; i < listSFXClip.Count; i++)
        {
            // Two clips with the same name make Add throw.
            dicSFXList.Add(listSFXClip[i].name, listSFXClip[i]);
        }
    }

    public AudioClip GetSFX(string type)
    {
        if(dicSFXList.ContainsKey(type))
            return dicSFXList[type];
        return null;
    }
}
