/*
 * Defines request bodies for a log server: a common block with platform, project, device, ad id
 * and event fields, and a data block with the price, order id and receipt of an in-app purchase.
 * GameServerLogManager holds the server URL and advertising id as statics and keeps a session
 * timestamp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NetReqCommon
{
    public string platform = "android";
    public string project = "pt2";
    public string deviceId = "test";
    public string adId = "";
    public string byEvent = "";
}

[Serializable]
public class NetReqInAppLogData
{
    public string price = "";
    public string order_id = "";
    public string receipt = "";
}

[Serializable]
public class NetReqBody
{
    /// <summary>
    /// The nested blocks are created with the body, so a new request already carries the default
    /// common fields.
    /// </summary>
    public NetReqCommon COMMON = new NetReqCommon();
}

public class NetReqBodyInAppLog
{
    public NetReqCommon COMMON = new NetReqCommon();
    public NetReqInAppLogData DATA = new NetReqInAppLogData();
}

public class GameServerLogManager : MonoBehaviour
{
    public static readonly string Url = "https://logserver.example/log_ng/";

    public static string AdvertisingID;

    /// <summary>
    /// Initialized when the component is created.
    /// </summary>
    private DateTime lastSessionTime = DateTime.Now;

    private void Start()
    {
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
    }

    private void OnApplicationPause(bool pause)
    {
    }
    
    private IEnumerator connectGameServer(bool isAppStart)
    {
        yield break;
    }

    public static void SendInAppLog(string order_id, string price, string receipt)
    {
    }
}
