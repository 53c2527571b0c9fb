/*
 * Receives purchase results as comma-separated strings, logs them, and passes the purchased item
 * string to a one-shot callback registered through SetCallback. The live instance is reachable
 * through Instance once its GameObject has woken.
 */
using System;
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
    private Action<string> callback_Str;
    private static AdPayCallback mInstance;
    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    
    }

    /// <summary>
    /// 返回结果类型1：购买成功
    /// </summary>
    /// <param name="result"></param>
    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if(!string.IsNullOrEmpty(result))
        {
            // The expected form is "1,payid,payStr". For "1,3,abc", pay id 3 goes to CheckADFree
            // and the callback receives "abc". sp[1] must parse as an int.
            string[] sp = result.Split(',');
            if (sp[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + sp[1]);
                Debug.Log("+++AdPayCallback payStr : " + sp[2]);
                // 回传payid sp[1]
                //免广告
                CheckADFree(int.Parse(sp[1]));
                if (callback_Str != null)
                {
                    callback_Str(sp[2]);
                    // Clearing the callback after one call means a second result pays nothing
                    // until SetCallback runs again.
                    callback_Str = null;
                }
            }
        }
        
    }

    public  void SetCallback(Action<string> action)
    {
        callback_Str = action;
    }

    //检测是否免广告
    public void CheckADFree(int payID)
    {
    }
    
}
