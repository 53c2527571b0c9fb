// Stand-ins for the Android side, under their Java names: Unity's player activity, the ad SDK and the billing SDK.
// Not the real SDKs: each prints one line of what the device would show, and answers through UnitySendMessage.
using System;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        /// <summary>
        /// Here the message reaches the components at once, inside this call; on a device Unity
        /// queues it and delivers it later on its main thread.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Engine.SendMessage(objectName, methodName, message);
        }
    }
}

namespace com.sdkUnity
{
    public class UnityApiNov
    {
        private static string handleName;
        private static int[] iconRect = new int[4];
        private static bool iconShown;

        public static void init(AndroidJavaObject activity)
        {
            Console.WriteLine("[ad sdk] init");
        }

        public static void setHandleName(AndroidJavaObject activity, string name)
        {
            handleName = name;
            Console.WriteLine("[ad sdk] answers to " + name);
        }

        public static void showExitDialog(AndroidJavaObject activity, string msg)
        {
            Console.WriteLine("[ad sdk] exit dialog: " + msg);
        }

        public static void showAlertDialog(string msg)
        {
            Console.WriteLine("[ad sdk] alert dialog: " + msg);
        }

        public static void showBanner(AndroidJavaObject activity, string position)
        {
            Console.WriteLine("[ad sdk] banner shown at " + position);
        }

        public static void closeBanner(AndroidJavaObject activity)
        {
            Console.WriteLine("[ad sdk] banner closed");
        }

        public static void showFullScreenAd(AndroidJavaObject activity, string type)
        {
            Console.WriteLine("[ad sdk] full-screen ad " + type);
        }

        public static void showVideoAd(AndroidJavaObject activity, string type)
        {
            Console.WriteLine("[ad sdk] video " + type + " played");
            com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void moreGame(AndroidJavaObject activity)
        {
            Console.WriteLine("[ad sdk] more games page");
        }

        public static void showVideoIcon(AndroidJavaObject activity, string imgName, string position,
            int x, int y, int w, int h, bool animation)
        {
            iconRect = new int[] { x, y, w, h };
            Console.WriteLine("[ad sdk] icon " + imgName + " at " + position + " (" + string.Join(",", iconRect) + ")");
            showVideoIcon();
        }

        public static void showVideoIcon()
        {
            iconShown = true;
            Console.WriteLine("[ad sdk] icon shown");
        }

        public static void hiddenVideoIcon()
        {
            iconShown = false;
            Console.WriteLine("[ad sdk] icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return iconShown && x >= iconRect[0] && x < iconRect[0] + iconRect[2]
                && y >= iconRect[1] && y < iconRect[1] + iconRect[3];
        }
    }
}

namespace pay.unity
{
    public class UnityPayNov
    {
        // Unpaid, unless a test's own call sets it.
        public static bool answerPaid = false;
        private static string handleName;

        public static void onCreate(AndroidJavaObject activity)
        {
            Console.WriteLine("[billing] onCreate");
        }

        public static void setHandleName(string name)
        {
            handleName = name;
            Console.WriteLine("[billing] answers to " + name);
        }

        public static void doCharge(int payid)
        {
            doCharge(payid, string.Empty);
        }

        public static void doCharge(int payid, string sku)
        {
            Console.WriteLine("[billing] charge " + payid + " " + sku + ": " + (answerPaid ? "paid" : "unpaid"));
            com.unity3d.player.UnityPlayer.UnitySendMessage(handleName, "handleResult",
                (answerPaid ? "1," : "0,") + payid + "," + sku);
        }
    }
}
