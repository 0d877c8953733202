// The start: sets up the ad SDK stand-in as an app would, builds a screen's scenes and runs frames, clicks and key presses as Unity and Android would.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Example
{
	public static int Main( string[] args )
	{
		string end = args.Length > 1 ? args[1] : "";
		int code = 0;
		if( args.Length == 0 || args[0] != "splash" && args[0] != "screen"
			|| end != "" && end != "timeout" && end != "offline" && !( end == "error" && args.Length > 2 && int.TryParse( args[2], out code ) ) )
		{
			System.Console.Error.WriteLine( "usage: dotnet run --project example -- splash|screen [timeout|offline|error CODE]" );
			return 2;
		}

		bool quit = false;
		Application.quitting += () => quit = true;
		StartApp();
		if( args[0] == "splash" ) SplashScenes(); else ScreenScenes();
		SceneManager.LoadScene( 0 );

		for( int frame = 1; frame <= 600; frame++ )
		{
			Frame( frame, end, code );
			if( quit || SceneManager.GetActiveScene().buildIndex == 1 )
			{
				Debug.Log( quit ? "Quit after frame " + frame : "Scene 1 is active after frame " + frame );
				return 0;
			}
			Slider bar = Object.FindObjectOfType<Slider>();
			if( bar != null && bar.gameObject.activeSelf ) Debug.Log( "Frame " + frame + ": bar " + bar.value );

			AdpLoadingExample screen = Object.FindObjectOfType<AdpLoadingExample>();
			if( screen == null ) continue;
			if( screen.Panel.activeSelf )
			{
				Debug.Log( "Panel shown: clicking ShowInterstitalInOut, ShowInterstital and ShowVideo" );
				screen.ShowInterstitalInOut();
				screen.ShowInterstital();
				screen.ShowVideo();
			}
			if( screen.Panel.activeSelf || frame == 60 ) Engine.Press( KeyCode.Escape );
		}
		Debug.Log( "No end after 600 frames" );
		return 1;
	}

	/// <summary>
	/// Android's part at the app's start: its manifest, the device, three ad networks, then the SDK.
	/// </summary>
	public static void StartApp()
	{
		com.adp.Adp.name = "Adp Example";
		com.adp.Adp.account = "example-account";
		com.adp.Adp.packageName = "com.example.adp";
		com.adp.Adp.versionName = "1.0";
		com.adp.Adp.versionCode = 1;
		com.adp.Adp.versionSdk = 33;
		com.adp.advertising.Advertising.networks.Clear();
		com.adp.advertising.Advertising.networks.AddRange( new[]{
			new com.adp.advertising.AdvertisingInfo( "Interstitial network", com.adp.advertising.Event.TypeAdvertising.Interstitial, true ),
			new com.adp.advertising.AdvertisingInfo( "Video network", com.adp.advertising.Event.TypeAdvertising.Video, true ),
			new com.adp.advertising.AdvertisingInfo( "Banner network", com.adp.advertising.Event.TypeAdvertising.Banner, true ) } );
		com.adp.Adp.onCreate();
	}

	/// <summary>
	/// Scene 0: a bar and the splash screen filling it; scene 1: an empty game scene.
	/// </summary>
	public static void SplashScenes()
	{
		Engine.scenes = new System.Action[]{
			() => new GameObject().AddComponent<AdpLoadingSplashscreem>().uiProgress = new GameObject().AddComponent<Slider>(),
			() => {} };
	}

	/// <summary>
	/// Scene 0: a bar, a panel standing for the ad buttons and the sample screen.
	/// </summary>
	public static void ScreenScenes()
	{
		Engine.scenes = new System.Action[]{ () => {
			AdpLoadingExample screen = new GameObject().AddComponent<AdpLoadingExample>();
			screen.UiProgress = new GameObject().AddComponent<Slider>();
			screen.Panel = new GameObject();
		} };
	}

	/// <summary>
	/// One frame of the engine, then Android's: every 5 frames one ad network loads, or at frame 5
	/// the loading ends as asked (timeout, offline or error).
	/// </summary>
	public static void Frame( int frame, string end, int code )
	{
		Engine.Frame();
		if( end == "" && frame % 5 == 0 ) com.adp.Adp.loadNext();
		if( frame != 5 ) return;
		if( end == "timeout" ) com.adp.Adp.onTimeOut();
		else if( end == "offline" ) com.adp.Adp.onNetworkUnavailable();
		else if( end == "error" ) com.adp.Adp.onError( code );
	}
}
