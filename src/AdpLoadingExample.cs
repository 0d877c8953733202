/*
 * Registers a listener with Adp when the object wakes. The listener's callbacks write loading
 * progress and a completion flag into fields, and Update copies them onto the slider each frame.
 * Once completion is seen, Update hides the slider and shows the panel. The three public Show
 * methods hand one shared CustomEvent to Advertising, whose CallbackResult logs each result.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdpLoadingExample : MonoBehaviour
{
	// The listener you implement to be notified of Event.
	private Listener mListener;
	private CustomEvent mEvent;
	public Slider UiProgress;
	public GameObject Panel;
	// The listener runs on Java's thread, so it only notes the news; Update shows it on Unity's.
	private float mProgress;
	/// <summary>
	/// One-shot flag: onLoadingComplete sets it and Update clears it after swapping the slider for
	/// the panel.
	/// </summary>
	private bool mCompleteLoadingAd;

	private void Awake ()
	{
		// Constructing the Listener hides Panel, so the panel stays hidden until Update sees
		// completion.
		mListener = new Listener (this);
		mEvent = new CustomEvent ();
		Adp.setListener (mListener);
	}

	private void Update ()
	{
		if (UiProgress != null) {
			UiProgress.value = mProgress;
		}

		if (mCompleteLoadingAd) {
			// Cleared before acting so the swap runs once per completion signal, not every frame.
			mCompleteLoadingAd = false;
			if (UiProgress != null) {
				UiProgress.gameObject.SetActive (false);
			}

			if (Panel != null)
				Panel.gameObject.SetActive (true);
		}

		// Exit application
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	public void ShowInterstitalInOut ()
	{
		// All three Show methods share the single mEvent, so every result goes through the same
		// CallbackResult.
		Advertising.showMediationInOut (mEvent);
	}

	public void ShowInterstital ()
	{
		Advertising.showMediationInterstitial (mEvent);
	}

	public void ShowVideo ()
	{
		Advertising.showMediationVideo (mEvent);
	}

	private class Listener : AdpListener
	{
		private AdpLoadingExample mAdpLoadingExample;

		public Listener (AdpLoadingExample adpLoadingExample)
		{
			mAdpLoadingExample = adpLoadingExample;
			if (mAdpLoadingExample.Panel != null)
				mAdpLoadingExample.Panel.gameObject.SetActive (false);
		}

		public override void onLoadingError (int code)
		{
			Debug.Log ("ADP Event onLoadingError(int code)\n code = " + code);
		}

		public override void onLoading ()
		{
			Debug.Log ("ADP Event onLoading()\n");
		}

		public override void onLoadingChange (float progress)
		{
			Debug.Log ("ADP Event onLoadingChange(float progress)\n progress = " + progress);
			// Only the field is written here; the slider picks the value up on the next Update.
			mAdpLoadingExample.mProgress = progress;
		}

		public override void onLoadingTimeOut ()
		{
			Debug.Log ("ADP Event onLoadingTimeOut()\n");
		}

		public override void onLoadingComplete ()
		{
			Debug.Log ("ADP Event onLoadingComplete()\n Name = " + Adp.getName ()
			+ "\n PackageName = " + Adp.getPackageName ()
			+ "\n VersionCode = " + Adp.getVersionCode ()
			+ "\n VersionName = " + Adp.getVersionName ()
			+ "\n VersionSdk = " + Adp.getVersionSdk ()
			+ "\n Account = " + Adp.getAccount ());

			// Update reads this flag and shows the panel.
			mAdpLoadingExample.mCompleteLoadingAd = true;
		}

		public override void onLoadingNetworkUnavailable ()
		{
			Debug.Log ("ADP Event onLoadingNetworkUnavailable()\n");
		}
	}

	private class CustomEvent : Interfaces.IEvent
	{
		public CustomEvent () : base ()
		{
		}

		public override void CallbackResult (Event e)
		{
			Debug.Log ("ADP Event CallbackResult(Event e)\n" +
			" Event Type = "
			+ e.getType () + " Advertising Type = "
			+ e.getTypeAdvertising ().ToString () 
			+ " Advertising Name = "+
			e.getAdvertising().getName());
		}
	}
}
