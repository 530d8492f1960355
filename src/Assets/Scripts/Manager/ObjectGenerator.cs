/*
 * Pools GameObjects by name. Inactive copies wait in a per-name queue, GenerateObject reuses one
 * or instantiates a new copy, and UnActiveObject returns a copy to its queue. The key is the
 * object's name, so each copy is renamed to its prefab's name to return to that prefab's queue,
 * and two prefabs sharing a name share one queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectGenerator : MonoSingleton<ObjectGenerator>
{
    Dictionary<string, Queue<GameObject>> unActiveObjectList = new Dictionary<string, Queue<GameObject>>();

    public GameObject GenerateObject(GameObject obj, Transform parent = null)
    {
        if (obj == null)
            return null;

        GameObject result;

        string key = obj.name;

        if(unActiveObjectList.ContainsKey(key) && unActiveObjectList[key].Count > 0) // 대기웨이팅에서 게임오브젝트를 가져옴
        {
            if (key == "WillUpdateSongButton")
                Debug.Log(key + "Create : " + unActiveObjectList[key].Count);
            result = unActiveObjectList[key].Dequeue();
            result.SetActive(true);
        }
        else // 새로 생성
        {
            result = Instantiate(obj, Vector3.zero, Quaternion.identity);
            result.gameObject.name = obj.gameObject.name;
        }

        result.transform.SetParent(parent);

        // A reused copy gets the prefab's scale and a zero local position, as a new copy would.
        result.transform.localScale = obj.transform.localScale;
        result.transform.localPosition = Vector3.zero;

        return result;
    }

    public void UnActiveObject(GameObject obj)
    {
        string key = obj.name;

        obj.SetActive(false);
        obj.transform.SetParent(transform);

        if (!unActiveObjectList.ContainsKey(key))
            unActiveObjectList.Add(key, new Queue<GameObject>());

        unActiveObjectList[key].Enqueue(obj);
    }

    public void GenerateInAdvance(GameObject obj, int generateCount) // 미리 오브젝트 생성시켜주는 함수
    {
        // When no queue exists for the name, at least one copy is made even if generateCount is
        // zero or less.
        while (!unActiveObjectList.ContainsKey(obj.name) || unActiveObjectList[obj.name].Count < generateCount)
        {
            GameObject temp = Instantiate(obj, Vector3.zero, Quaternion.identity);
            temp.gameObject.name = obj.gameObject.name;
            UnActiveObject(temp);
        }
    }
}
