/*
 * Drives a splash-screen bar that blends two equal halves: loading of the next scene by build
 * index, and Adp loading reported through the Listener callbacks. Start begins the async scene
 * load with activation held back. Update rescales the scene's progress, eases the shown bar toward
 * the average of both halves, and releases activation once both halves are done and the bar
 * reaches 1. Most Listener outcomes, including error, timeout, no network and completion, mark the
 * ad half finished, so the scene can still open when ads fail.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdpLoadingSplashscreem : MonoBehaviour
{
	public Slider uiProgress;

	private Listener mListener;

	private int mCurrentIndexScene;

	public int CurrentIndexScene {
		get {
			return mCurrentIndexScene;
		}
	}

	private AsyncOperation mAsync;

	public AsyncOperation LoadingScene {
		get {
			return mAsync;
		}
	}

	private float mProgress;
	private float mProgressLoadingAds;
	private float mProgressLoadingScene;

	public float ProgressLoadingScene {
		get {
			return mProgressLoadingScene;
		}
		set {
			mProgressLoadingScene = value;
		}
	}

	private bool mCompleteLoadingAd;
	private bool mCompleteLoadingScene;
	private bool mSceneActivation;

	public bool CompleteLoadingScene {
		get {
			return mCompleteLoadingScene;
		}
		set {
			mCompleteLoadingScene = value;
		}
	}

	public bool CompleteLoadingAd {
		get {
			return mCompleteLoadingAd;
		}
		set {
			mCompleteLoadingAd = value;
		}
	}

	public float ProgressLoadingAds {
		get {
			return mProgressLoadingAds;
		}
		set {
			mProgressLoadingAds = value;
		}
	}

	/// <summary>
	/// When true, Escape quits the application from this screen.
	/// </summary>
	public bool backButtomQuit = true;

	void Awake ()
	{
		mCurrentIndexScene = SceneManager.GetActiveScene ().buildIndex;
		mListener = new Listener (this);
		Adp.setListener (mListener);
		// When Adp has already completed, the ad half starts full, so the bar does not wait on it.
		if (Adp.isComplete ()) {
			mProgressLoadingAds = 1f;
			mCompleteLoadingAd = true;
		}
	}

	void Start ()
	{
		StartCoroutine (LoadScene ());
	}

	private IEnumerator LoadScene ()
	{
		// The Application loads the Scene in the background as the current Scene runs.
		// This is particularly good for creating loading screens.
		mAsync = SceneManager.LoadSceneAsync (++mCurrentIndexScene);

		// The pre-increment leaves mCurrentIndexScene holding the scene being loaded, e.g. an
		// active index of 0 loads and logs 1.
		Debug.Log ("Scence Start Loading : " + mCurrentIndexScene);

		// With activation held, Unity stops progress at 0.9 and keeps isDone false until Update
		// releases it.
		mAsync.allowSceneActivation = false;

		yield return mAsync;
	}

	void Update ()
	{
		if (mAsync != null) {
			if (!mAsync.isDone && mCompleteLoadingScene == false) {
				Debug.Log ("Scence Loading Progress : " + mAsync.progress / 0.9f);
				// Dividing by 0.9 rescales Unity's 0–0.9 range to 0–1, e.g. 0.45 becomes 0.5.
				mProgressLoadingScene = mAsync.progress / 0.9f;
			}

			// Since progress halts at 0.9 while activation is held, reaching 0.9 is what marks the
			// scene half done.
			if (mAsync.progress >= 0.9f || mAsync.isDone) {
				if (mCompleteLoadingScene == false) {
					Debug.Log ("Scence Loading Complete : " + mCurrentIndexScene);
					mCompleteLoadingScene = true;
				}
			}
		}

		// This simplifies to the blended target itself, e.g. scene 1 and ads 0.5 give 0.75.
		float progressBeforeUp = 1 - (1 - ((ProgressLoadingScene * 0.5f) + (mProgressLoadingAds * 0.5f)));
		// The bar moves target/10 of the remaining gap per frame, e.g. from 0.5 toward 0.75 it
		// gains about 0.019.
		mProgress = Mathf.Lerp (mProgress, (mProgressLoadingScene * 0.5f) + (mProgressLoadingAds * 0.5f), progressBeforeUp / 10);

		// Rounding up to hundredths lets the bar actually reach 1 instead of only approaching it,
		// which the activation test needs, e.g. 0.991 becomes 1.
		mProgress = Mathf.Ceil (mProgress * 100) / 100f;

		uiProgress.value = mProgress;

		// mSceneActivation ensures activation is released only once.
		if (mCompleteLoadingScene == true && mCompleteLoadingAd == true && !mSceneActivation && mProgress >= 1) {
			Debug.Log ("SceneActivation : " + mCurrentIndexScene);
			mAsync.allowSceneActivation = mSceneActivation = true;
		}

		// Exit application
		if (backButtomQuit && Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	private class Listener : AdpListener
	{
		private AdpLoadingSplashscreem mLoading;

		public Listener (AdpLoadingSplashscreem adpLoadingSplashscreem)
		{
			mLoading = adpLoadingSplashscreem;
		}

		public override void onLoadingError (int code)
		{
			Debug.Log ("ADP Event onLoadingError(int code)\n code = " + code);

			// An error counts as a finished ad half so the scene is not blocked.
			mLoading.ProgressLoadingAds = 1;
			mLoading.CompleteLoadingAd = true;
		}

		public override void onLoading ()
		{
			Debug.Log ("ADP Event onLoading()\n");

			// A new load start resets the ad half, pulling the bar's target back down.
			mLoading.ProgressLoadingAds = 0;
			mLoading.CompleteLoadingAd = false;
		}

		public override void onLoadingChange (float progress)
		{
			Debug.Log ("ADP Event onLoadingChange(float progress)\n progress = " + progress);

			mLoading.ProgressLoadingAds = progress;

			// Progress of 1 or more also counts as done, even if no completion callback follows.
			if (progress >= 1) {
				mLoading.CompleteLoadingAd = true;
			}
		}

		public override void onLoadingTimeOut ()
		{
			Debug.Log ("ADP Event onLoadingTimeOut()\n");

			mLoading.ProgressLoadingAds = 1;
			mLoading.CompleteLoadingAd = true;
		}

		public override void onLoadingComplete ()
		{
			Debug.Log ("ADP Event onLoadingComplete()\n Name = " + Adp.getName ()
			+ "\n PackageName = " + Adp.getPackageName ()
			+ "\n VersionCode = " + Adp.getVersionCode ()
			+ "\n VersionName = " + Adp.getVersionName ()
			+ "\n VersionSdk = " + Adp.getVersionSdk ()
			+ "\n Account = " + Adp.getAccount ());

			mLoading.ProgressLoadingAds = 1;
			mLoading.CompleteLoadingAd = true;
		}

		public override void onLoadingNetworkUnavailable ()
		{
			Debug.Log ("ADP Event onLoadingNetworkUnavailable()\n");

			mLoading.ProgressLoadingAds = 1;
			mLoading.CompleteLoadingAd = true;
		}
	}
}
