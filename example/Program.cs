// The start: plays the engine's part (frames, a tap) and calls the bridge as a game script would.
using System.Threading;
using UnityEngine;

Evledex4Unity bridge = Evledex4Unity.Instance;

AdPayCallback.Instance.SetCallback(sku => Debug.Log("+++ game: bought " + sku));
bridge.Pay("ft_zas_g_2");
bridge.Toast("Welcome back!");

bridge.ShowBanner("bottom");
bridge.CloseBanner();

bridge.LevelAd("shop");
Engine.Frame();
Thread.Sleep(400);
Engine.Frame();

AdVedioCallBack.Instance.gold = 100;
AdVedioCallBack.Instance.cash = 10;
AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoDoubleTrible);
bridge.ShowVideoIcon("doublereward_icon", "right", 600, 40, 96, 96, true);
Debug.Log("+++ game: tap at (640, 80)");
Engine.Frame(new Vector2(640, 80));

bridge.MoreGame();
bridge.ExitGame();
