/*
 * Receives rewarded-video results and runs a one-shot reward callback. It also delays full-screen
 * ads by a real-time wait, and each frame turns a tap on the shown video icon into a video-ad
 * request. Evledex4Unity's Init creates this component, so Instance stays null until
 * Evledex4Unity.Instance has been read once.
 */
using System;
using System.Collections;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour
{
    private Action callback;
    private static AdVedioCallBack mInstance;

    public int gold;
    public int cash;
    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }

    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // Only a result of 1 fires the callback, and the callback is cleared so one result
            // pays out once. The text must parse as an int.
            int order = int.Parse(result);
            if (order == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback();
                    callback = null;
                }
            }
        }

    }

    public void SetCallback(Action action)
    {
        callback = action;
    }

    IEnumerator IEShowDelay(string adNumber)
    {
        float interval = 0;
        Debug.Log("+++ IEnumerator IEShowDelay()");
        // 退出广告 5秒后展示广告
        if(adNumber == "11")
        {
            interval = 5f;
        }
        else
        {
            interval = 0.3f;
        }
        // Real time is polled, so a Time.timeScale of zero does not stall the wait. adNumber "11"
        // waits 5 s; anything else waits 0.3 s.
        float time = Time.realtimeSinceStartup + interval;
        while (Time.realtimeSinceStartup < time)
        {
            yield return 0;
        }
        Evledex4Unity.Instance.ShowFullScreenAd(adNumber);

        Debug.Log("+++ Show Delay Ad after " + interval + " seconds");
    }

    public void ShowDelayFullScreen(string adNumber)
    {
        // The pending IEShowDelay is stopped first, and the coroutine is started by name so
        // StopCoroutine can find it. Together these keep at most one delayed ad queued.
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        StartCoroutine("IEShowDelay",adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }

    public void LateUpdate()
    {
        
        // A touch that begins on the icon picks ad "15" for the triple icon, and "14" for the
        // double icon or any other name.
        if(Evledex4Unity.Instance.CheckInVideoIconArea())
        {
            // 判断 当前是哪个Icon
            if(Evledex4Unity.Instance.curIconName.Equals("doublereward_icon"))
            {
                Evledex4Unity.Instance.ShowVideoAd("14");
            }else if(Evledex4Unity.Instance.curIconName.Equals("triblereward_icon"))
            {
                Evledex4Unity.Instance.ShowVideoAd("15");
            }else
            {
                Evledex4Unity.Instance.ShowVideoAd("14");
            }
        }
            
    }

    public void VideoDoubleTrible()
    {
        Evledex4Unity.Instance.HiddenVideoIcon();
        if(Evledex4Unity.Instance.isTrible)
        {
            // With isTrible set, twice the base gold and cash are added; otherwise they are added
            // once. The toast states three or two times the base.
            GameSetting.GetInstance().addGold(gold * 2);
            GameSetting.GetInstance().addCash(cash * 2);
            string congratulation = string.Format("Congratulations! Get a trible rewards, Gold: {0}, Cash: {1}", gold * 3, cash * 3);
            Evledex4Unity.Instance.Toast(congratulation);
        }
        else
        {
            GameSetting.GetInstance().addGold(gold);
            GameSetting.GetInstance().addCash(cash);
            string congratulation = string.Format("Congratulations! Get a double rewards, Gold: {0}, Cash: {1}", gold * 2, cash * 2);
            Evledex4Unity.Instance.Toast(congratulation);
        }
        

    }
}
