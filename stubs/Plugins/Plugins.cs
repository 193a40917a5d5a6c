// Stands in for the billing, alert, Game Center, vehicle, locomotion and look plug-ins the game's scripts use.
using System;
using UnityEngine;

// Billing never takes money here: every purchase is answered as failed. Only a test's own code can
// report a success, through IABAndroidManager.RaisePurchaseSucceeded.
public static class IABAndroid
{
	public static void init(string publicKey)
	{
		EngineHost.Record("IABAndroid.init");
	}

	public static void startCheckBillingAvailableRequest()
	{
		EngineHost.Record("startCheckBillingAvailableRequest");
	}

	public static void purchaseProduct(string productId)
	{
		EngineHost.Record("purchaseProduct:" + productId);
		IABAndroidManager.RaisePurchaseFailed(productId);
	}

	public static void stopBillingService()
	{
		EngineHost.Record("stopBillingService");
	}
}

public static class IABAndroidManager
{
	public static event Action<string> purchaseSucceededEvent;
#pragma warning disable CS0067 // a user's cancel never happens here
	public static event Action<string> purchaseCancelledEvent;
#pragma warning restore CS0067
	public static event Action<string> purchaseFailedEvent;

	// For tests only: nothing in the stand-ins calls it.
	public static void RaisePurchaseSucceeded(string productId)
	{
		purchaseSucceededEvent?.Invoke(productId);
	}

	internal static void RaisePurchaseFailed(string productId)
	{
		purchaseFailedEvent?.Invoke(productId);
	}
}

public static class EtceteraAndroid
{
	/// <summary>
	/// Only records the call and ignores buttonLabel; the plug-in's showAlert shows a native
	/// Android alert dialog, which never appears here.
	/// </summary>
	public static void showAlert(string title, string message, string buttonLabel)
	{
		EngineHost.Record("showAlert:" + title + ":" + message);
	}

	public static void askForReviewNow(string title, string message, bool amazonStore)
	{
		EngineHost.Record("askForReviewNow");
	}
}

public enum GameCenterLeaderboardTimeScope { Today, Week, AllTime }

public static class GameCenterBinding
{
	/// <summary>
	/// Only records the call; the plug-in opens the Game Center achievements view, which is never
	/// shown here.
	/// </summary>
	public static void showAchievements()
	{
		EngineHost.Record("showAchievements");
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		EngineHost.Record("showLeaderboardWithTimeScope:" + timeScope);
	}
}

public class StoreKitEventListener : MonoBehaviour { }

public class CarControl : MonoBehaviour
{
	public int gearInput;
	public float steerInput, motorInput, brakeInput, handbrakeInput;
}

public class CarSettings : MonoBehaviour { }

public class CarWheel : MonoBehaviour
{
	public bool CanJeepDrive;
}

public class LegAnimator : MonoBehaviour { }

public class NormalCharacterMotor : MonoBehaviour
{
	public bool AnimalPause;
}

public class HeadLookController : MonoBehaviour
{
	public bool NoLook, RangerLook;
}

public class DontGoThroughtThings : MonoBehaviour { }
