/*
 * Shows the starter pack offer with a countdown of its remaining time. A coroutine refreshes the
 * countdown each second; it starts on show and stops on close. The purchase callback processes the
 * product right away, and the popup closes on the next Update.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PopupStarterPack : Popup
{
    [Header("PopupStarterPack")]
    [SerializeField] private Text remainText;

    private bool purchaseComplete;
    private IEnumerator remainTimeReduceCoroutine;


    public override void OnPopupShow()
    {
        base.OnPopupShow();
        // Runs on each show, before the coroutine reads the remaining time.
        MonoSingleton<PlayerDataManager>.Instance.SetStarterPackFirstOpenTime();

        if(remainTimeReduceCoroutine != null)
        {
            StopCoroutine(remainTimeReduceCoroutine);
        }
        remainTimeReduceCoroutine = RemainTimeReduceCoroutine();
        StartCoroutine(remainTimeReduceCoroutine);

		IAPManager.purchasePlacement = PurchasePlacement.ETC;
    }

    public override void SetCurrencyLayer()
    {
        MonoSingleton<UIManager>.Instance.SetJewelCurrencyLayer(true, true);
    }

    public override void OnPopupClose()
    {
        base.OnPopupClose();
        if(remainTimeReduceCoroutine != null)
        {
            StopCoroutine(remainTimeReduceCoroutine);
        }
    }

    private IEnumerator RemainTimeReduceCoroutine()
    {
        TimeSpan remainTime = MonoSingleton<PlayerDataManager>.Instance.GetStarterPackRemainTime();

        TimeSpan oneSecond = new TimeSpan(0, 0, 1);
        string remainTimeIntroText = MonoSingleton<LocalizingStringManager>.Instance.GetLangValue("Popup_Starter_Pack_Remain_Time");

        // Runs until stopped, which OnPopupClose does.
        while (true)
        {
            if (remainTime.TotalSeconds < 0)
            {
                OnPopupClose();
            }
            // Hours come from TotalHours so spans over a day keep counting up, e.g. 26 h 5 m 9 s
            // shows "26:05:09".
            string txt = string.Format("{0} {1}{2}", remainTimeIntroText, (int)remainTime.TotalHours, remainTime.ToString("\\:mm\\:ss"));
            MonoSingleton<LocalizingStringManager>.Instance.SetTextString(remainText, txt);
            remainTime -= oneSecond;

            // Turns red once less than an hour is left.
            remainText.color = remainTime.TotalHours < 1 ? Color.red : Color.white;
            yield return new WaitForSeconds(1f);
        }
    }

    private void Update()
    {
        if (purchaseComplete)
        {
            OnPopupClose();
            purchaseComplete = false;
        }
    }

    public void PurchaseComplete(Product product)
    {
        MonoSingleton<IAPManager>.Instance.PurchaseProcess(product);
        purchaseComplete = true;
    }
}
