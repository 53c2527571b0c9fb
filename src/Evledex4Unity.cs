/*
 * Wraps the Android-side ad and payment classes behind a lazily created singleton. First access to
 * Instance runs Init, which loads both Java classes, fetches the current activity, initialises the
 * plugins and creates the two GameObjects whose components receive results. The other methods
 * forward ad, banner, toast and charge requests as static Java calls, mostly passing the activity.
 * The video icon's name and visibility are kept here so AdVedioCallBack can test taps against the
 * icon each frame.
 */
using UnityEngine;

public class Evledex4Unity
{
    private readonly string AndroidAdClassName =
        "com.sdkUnity.UnityApiNov";

    private readonly string UnityPlayerName =
        "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName =
        "pay.unity.UnityPayNov";

    private bool isShowVideoIcon = false;
    
    private static Evledex4Unity mInstance;

    private AndroidJavaClass mAndroidAdClass;

    private AndroidJavaClass mAndroidPayClass;

    /// <summary>
    /// The Unity player's current activity, fetched once in Init and passed to most Java calls.
    /// </summary>
    private  AndroidJavaObject mActivity;

    //unity 调用android side
    //android side 反馈Unity side
    //unity 的 消息接收 AdVedioCallBack.cs 和 AdPayCallback.cs


    public string curIconName = string.Empty;

    /// <summary>
    /// Read by VideoDoubleTrible to choose the triple reward branch.
    /// </summary>
    public bool isTrible = false;

   

    /// <summary>
    /// A SKU's index in this array is the pay id that Pay(string) sends, so "ft_zas_c_1" is sent as
    /// 5. Reordering entries changes the ids.
    /// </summary>
    public string[] skuArr = new string[] {
        "ft_zas_g_6",
        "ft_zas_g_2",
        "ft_zas_g_3",
        "ft_zas_g_4",
        "ft_zas_g_5",
        "ft_zas_c_1",
        "ft_zas_c_2",
        "ft_zas_c_3",
        "ft_zas_c_4",
        "ft_zas_c_5"
    };


    public static Evledex4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                // Init runs only on the first access. Its AddComponent calls run each component's
                // Awake at once, so both callback Instance properties are set before this getter
                // returns.
                mInstance = new Evledex4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    //初始化Android环境
    private void Init()
    {
        if (null == mAndroidAdClass)
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);

        if (null == mAndroidPayClass)
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);

        if (null == mActivity)
        {
            using (AndroidJavaClass up = new AndroidJavaClass(UnityPlayerName))
            {
                mActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
       
        //调用java 方法 java 方法全都是 static
        if (mAndroidAdClass != null && mActivity != null)
            mAndroidAdClass.CallStatic("init", mActivity);
        
        if (mAndroidPayClass != null && mActivity != null)
            mAndroidPayClass.CallStatic("onCreate", mActivity);

        //adVedioCallBack
        GameObject videoCallbackObject = new GameObject();
        videoCallbackObject.name = "AdVedioCallBack";
        // The handle name is the GameObject's name, which is set just before, and it matches the
        // object that gets AdVedioCallBack next.
        SetHandleName(videoCallbackObject.name);    //这里字符名称取于 GameObject 上挂载的消息接收脚本名
        videoCallbackObject.AddComponent<AdVedioCallBack>();

        //adpayCallBack
        GameObject payCallbackObject = new GameObject();
        payCallbackObject.name = "PayCallback";
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("setHandleName", payCallbackObject.name);
        payCallbackObject.AddComponent<AdPayCallback>();
    }

    //获取广告句柄
    private void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
        Debug.Log("+++ ShowBanner: " + position);
        mAndroidAdClass.CallStatic("showBanner", mActivity, position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner: ");
        mAndroidAdClass.CallStatic("closeBanner", mActivity);
    }



    public void ShowFullScreenAd(string type)
    {
        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullScreenAd", mActivity, type);
    }


    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideoAd", mActivity, type);
    }

    public void MoreGame()
    {
        Debug.Log("+++ MoreGame: ");
        mAndroidAdClass.CallStatic("moreGame", mActivity);
    }

    //退出游戏
    public void ExitGame()
    {
        if(mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
        }
    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        // 新建 dialog
        mAndroidAdClass.CallStatic("showAlertDialog",msg);
    }

    public void Pay(string payStr)
    {
        // A string not in skuArr charges nothing. A match is charged with its index as the pay id.
        for(int i = 0; i < skuArr.Length; i++)
        {
            if (skuArr[i].Equals(payStr))
            {
                Pay(i, payStr);
            }
        }
    }

    //展开计费
    public void Pay(int payid)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            mAndroidPayClass.CallStatic("doCharge", payid);
        }
    }

    public void Pay(int payid,string payStr)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay Str: " + payStr);
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }

    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        // The image name is kept so AdVedioCallBack.LateUpdate can pick the video ad for this
        // icon, and the flag enables tap checks.
        curIconName = imgName;
        Debug.Log("+++ ShowVideoIcon: " + imgName);
        isShowVideoIcon = true;
        mAndroidAdClass.CallStatic("showVideoIcon", mActivity, imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        // Clearing the name and flag stops CheckInVideoIconArea from reporting taps until an icon
        // is shown again.
        curIconName = string.Empty;
        Debug.Log("+++ HiddenVideoIcon()");
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        Debug.Log("+++ ShowVideoIcon()");
        // This overload sets the flag but keeps the last curIconName, which HiddenVideoIcon may
        // have emptied. In that case taps fall through to ad "14".
        isShowVideoIcon = true;
        mAndroidAdClass.CallStatic("showVideoIcon");
    }


    //触摸坐标，当触发到Icon 区域时调用视频
    public bool CheckInVideoIconArea()
    {
        // Only the first touch in its Began phase counts, so a held finger triggers once. The
        // Android side tests the screen coordinates against the icon.
        if (!isShowVideoIcon)
            return false;
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                float _x = Input.GetTouch(0).position.x;
                float _y = Input.GetTouch(0).position.y;

                bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", _x, _y);
                Debug.Log("+++ CheckInVideoIconArea : x: " + _x + " y: " + _y + "flag: " + flag);
                return flag;
            }
            else
                return false;
            
        }
        else
            return false;
        
    }
    // 有广告
    public void LevelAd(string levelName)
    {
        // Names are matched case-sensitively. "Equip", "weapon" and "shop" queue delayed ads "31",
        // "32" and "33", and other names show nothing.
        switch(levelName)
        {
            case "Equip":
                AdVedioCallBack.Instance.ShowDelayFullScreen("31");
                break;
            case "weapon":
                AdVedioCallBack.Instance.ShowDelayFullScreen("32");
                break;
            case "shop":
                AdVedioCallBack.Instance.ShowDelayFullScreen("33");
                break;
            default:
                break;
        }
        
    }
}
