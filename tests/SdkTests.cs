// Tests of the Adp and Advertising facades, the loading events and the ad events, through the ad SDK stand-in.
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Info = com.adp.advertising.AdvertisingInfo;
using Kind = com.adp.advertising.Event.TypeAdvertising;
using Sdk = com.adp.Adp;

public class SdkTests
{
	/// <summary>
	/// Records each loading callback with its argument. tell joins the SDK's thread before
	/// returning, so the list keeps the order of the calls.
	/// </summary>
	class Listener : AdpListener
	{
		public readonly List<string> heard = new List<string>();
		public override void onLoadingError( int code ){ heard.Add( "onLoadingError " + code ); }
		public override void onLoading(){ heard.Add( "onLoading" ); }
		public override void onLoadingChange( float progress ){ heard.Add( "onLoadingChange " + progress ); }
		public override void onLoadingTimeOut(){ heard.Add( "onLoadingTimeOut" ); }
		public override void onLoadingComplete(){ heard.Add( "onLoadingComplete" ); }
		public override void onLoadingNetworkUnavailable(){ heard.Add( "onLoadingNetworkUnavailable" ); }
	}

	class Events : Interfaces.IEvent
	{
		public readonly List<Event> got = new List<Event>();
		public override void CallbackResult( Event e ){ got.Add( e ); }
		public string Seen() { return string.Join( ", ", got.Select( e => e.getType() + " " + e.getTypeAdvertising() + " " + e.getAdvertising().getName() ) ); }
	}

	/// <summary>
	/// Sets the app up with an interstitial, a video and a banner network, starts the SDK and
	/// loads the networks when asked.
	/// </summary>
	static void Start( bool load, bool videoEnabled = true )
	{
		// These settings and the network list are static, so each test overwrites what an earlier
		// one left.
		Sdk.name = "Tester"; Sdk.account = "acc-1"; Sdk.packageName = "org.test"; Sdk.versionName = "2.1"; Sdk.versionCode = 21; Sdk.versionSdk = 34;
		com.adp.advertising.Advertising.networks.Clear();
		// With videoEnabled false the Vid network is disabled, so find never returns it, even once
		// it is created.
		com.adp.advertising.Advertising.networks.AddRange( new[]{ new Info( "Inter", Kind.Interstitial, true ), new Info( "Vid", Kind.Video, videoEnabled ), new Info( "Ban", Kind.Banner, true ) } );
		// onCreate clears completed, timedOut, allowed and every network's created flag. Each
		// loadNext then creates one network, and the third one sets completed.
		Sdk.onCreate();
		while( load && !Adp.isComplete() ) Sdk.loadNext();
	}

	[Fact]
	public void AdpGivesAppInfoStateAndTheSameListener()
	{
		Start( false );
		Assert.Equal( new object[]{ "Tester", "acc-1", "org.test", "2.1", 21, 34 }, new object[]{ Adp.getName(), Adp.getAccount(), Adp.getPackageName(), Adp.getVersionName(), Adp.getVersionCode(), Adp.getVersionSdk() } );
		Assert.True( Adp.isCreate() && Adp.isInitializate() );
		// Start(false) runs only onCreate, which leaves created and initializated set and the
		// other three flags cleared.
		Assert.False( Adp.isComplete() || Adp.isTimeOut() || Adp.isAllowComplete() );
		Adp.allowComplete();
		Assert.True( Adp.isAllowComplete() );
		Assert.NotNull( Adp.getContext() );
		Assert.NotNull( Adp.getActivity() );
		Listener listener = new Listener();
		Adp.setListener( listener );
		Assert.Same( listener, Adp.getListener() );
	}

	[Fact]
	public void QuitIsJavasWhileTheSdkIsCreatedElseUnitys()
	{
		Start( false );
		Assert.Equal( 0, ScreenTests.Quits( Adp.Quit ) );
		Assert.False( Adp.isCreate() );
		Assert.Equal( 1, ScreenTests.Quits( Adp.Quit ) );
	}

	[Fact]
	public void EachLoadingCallbackReachesTheListener()
	{
		Listener listener = new Listener();
		// The listener is set before Start so that it also hears the onLoading that onCreate
		// sends.
		Adp.setListener( listener );
		Start( true );
		Assert.True( Adp.isComplete() && !Adp.isTimeOut() );
		Sdk.onTimeOut();
		Sdk.onNetworkUnavailable();
		Sdk.onError( 7 );
		// Progress is the count of loaded networks over all three: 1/3, 2/3, then 1, which prints
		// as 1. The later calls leave completed set.
		Assert.Equal( new[]{ "onLoading", "onLoadingChange " + 1f / 3, "onLoadingChange " + 2f / 3, "onLoadingChange 1", "onLoadingComplete",
			"onLoadingTimeOut", "onLoadingNetworkUnavailable", "onLoadingError 7" }, listener.heard );
		Assert.True( Adp.isTimeOut() );
	}

	[Fact]
	public void AdvertisingShowsEachKindAndAnswersThroughTheCallback()
	{
		Start( true );
		Events e = new Events();
		// showMediationInOut and the forced call both end in showMediationInterstitial, giving
		// three Opened/Closed interstitial pairs. The banner show sends only Opened, and
		// hideBanner sends only Closed.
		Advertising.showMediationInOut( e );
		Advertising.showMediationInterstitial( e );
		Advertising.showMediationInterstitial( e, true );
		Advertising.showMediationVideo( e );
		Advertising.showMediationBanner( e );
		Advertising.hideBanner( e );
		Assert.Equal( "Opened Interstitial Inter, Closed Interstitial Inter, Opened Interstitial Inter, Closed Interstitial Inter, Opened Interstitial Inter, Closed Interstitial Inter, "
			+ "Opened Video Vid, Closed Video Vid, Opened Banner Ban, Closed Banner Ban", e.Seen() );
		Assert.True( Advertising.Instance.isAvailableInterstitial( "Inter" ) && Advertising.Instance.isAvailableInterstitial() && Advertising.Instance.isAvailableVideo( "Vid" ) && Advertising.Instance.isAvailableVideo() );
		// find matches kind and name together, so the video network's name finds no interstitial.
		Assert.False( Advertising.Instance.isAvailableInterstitial( "Vid" ) );
		Advertising.Instance.Status();
	}

	[Fact]
	public void AShowWithNoAvailableNetworkFailsAndANullCallbackGetsNothing()
	{
		Start( false );
		Events e = new Events();
		// No network is created yet, so show sends a single Failed event with no network.
		Advertising.showMediationInterstitial( e );
		Start( true, false );
		// The disabled video network fails again, even after loading.
		Advertising.showMediationVideo( e );
		// With no callback, the SDK's show returns before sending anything, so e still holds two
		// events.
		Advertising.showMediationVideo();
		Assert.Equal( "Failed Interstitial , Failed Video ", e.Seen() );
		Assert.False( Advertising.Instance.isAvailableVideo() );
	}

	[Fact]
	public void AdEventsAreWrappedAndReadBack()
	{
		Start( true );
		Events e = new Events();
		Advertising.showMediationVideo( e );
		// showMediationVideo sends Opened first, then Closed.
		Assert.Equal( Event.Types.Opened, e.got[0].getType() );
		Assert.Equal( Event.TypeAdvertising.Video, e.got[0].getTypeAdvertising() );
		Interfaces.IAdvertisingInfo info = e.got[0].getAdvertising();
		Assert.Equal( "Vid", info.getName() );
		Assert.True( info.getEnabled() && info.isCreate() );
		// status joins the name, the kind, and the enabled and created states.
		Assert.Equal( "Vid Video enabled, created", info.status() );
	}

	[Fact]
	public void WithoutJavaObjectsTheWrappersDoNothingAndAnswerEmpty()
	{
		// onDestroy clears created, so the SDK's getInstance now gives null.
		Sdk.onDestroy();
		Advertising none = new Advertising();
		Assert.False( none.isAvailableInterstitial() || none.isAvailableInterstitial( "Inter" ) || none.isAvailableVideo() || none.isAvailableVideo( "Vid" ) );
		none.Status();
		Event e = new Event( null );
		Assert.Equal( Event.Types.AndroidCallError, e.getType() );
		Assert.Equal( Event.TypeAdvertising.AndroidCallError, e.getTypeAdvertising() );
		Interfaces.IAdvertisingInfo info = e.getAdvertising();
		Assert.Equal( "", info.getName() + info.status() );
		Assert.False( info.getEnabled() || info.isCreate() );
	}
}
