// Stand-ins for outside plug-ins: DOTween's path component (DG.Tweening.DOTweenPath), the ads
// helper (UnityAdsHelper), the banner plug-in (admobdemo) and the share plug-in (ShareUtils). Ads
// are supported and ready: the ad "plays" and its finish callback runs. Banners and shares print
// what they do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenPath : MonoBehaviour
	{
		public List<Vector3> wps = new List<Vector3> ();
	}
}

public static class UnityAdsHelper
{
	public static bool isSupported = true;
	public static bool isInitialized = true;
	public static bool isShowing;

	public static void ShowAd (string zone, Action onFinish)
	{
		Console.WriteLine ("ad: a video plays to the end");
		onFinish ();
	}
}

public class admobdemo
{
	public static admobdemo m_builder = new admobdemo ();

	public void ShowRelativeBanner ()
	{
		Console.WriteLine ("banner: shown");
	}

	public void RemoveBanner ()
	{
		Console.WriteLine ("banner: removed");
	}
}

public class ShareUtils
{
	public static ShareUtils m_builder = new ShareUtils ();
	string m_capture;

	/// <summary>The screenshot is the text of the labels on screen.</summary>
	public void CaptureScreenshot ()
	{
		m_capture = string.Join (" | ", UnityEngine.Object.FindObjectsOfType<UILabel> ().Select (l => l.text));
		Console.WriteLine ("share: screen captured");
	}

	public void OnShareImage ()
	{
		Console.WriteLine ("share: image shared: " + m_capture);
	}
}
