// Tests of the splash screen and the sample screen, set up and driven as the example does.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
	/// <summary>
	/// Runs the example's frames until the condition holds; gives that frame, or 0 after 600. With
	/// no end, the ads' loading gets no news.
	/// </summary>
	static int Run( string end, System.Func<bool> until )
	{
		// Frame numbering starts again at 1 on each call. With end "" the three networks load at
		// frames 5, 10 and 15 of that run, and with any other end its event fires at frame 5. With
		// end null, neither happens.
		for( int frame = 1; frame <= 600; frame++ )
		{
			Example.Frame( frame, end, 3 );
			if( until() ) return frame;
		}
		return 0;
	}

	static bool SceneOneActive() { return SceneManager.GetActiveScene().buildIndex == 1; }

	static T Open<T>( System.Action scenes ) where T : Object
	{
		Example.StartApp();
		scenes();
		// LoadScene builds scene 0 at once and drops objects left by earlier tests unless they are
		// kept or hidden, so FindObjectOfType finds this test's component.
		SceneManager.LoadScene( 0 );
		return Object.FindObjectOfType<T>();
	}

	internal static int Quits( System.Action act )
	{
		int quits = 0;
		System.Action count = () => quits++;
		Application.quitting += count;
		act();
		// The handler is removed again so that quits raised later are not counted here.
		Application.quitting -= count;
		return quits;
	}

	/// <summary>
	/// A press only shows as down during the next Engine.Frame, so that frame runs right after it.
	/// </summary>
	static void Escape() { Engine.Press( KeyCode.Escape ); Engine.Frame(); }

	[Fact]
	public void SplashOpensTheNextSceneOnceSceneAndAdsAreLoadedAndTheBarIsFull()
	{
		Slider bar = Open<AdpLoadingSplashscreem>( Example.SplashScenes ).uiProgress;
		Assert.NotEqual( 0, Run( "", SceneOneActive ) );
		Assert.True( Adp.isComplete() );
		Assert.Equal( 1f, bar.value );
	}

	[Theory]
	[InlineData( "timeout" )]
	[InlineData( "offline" )]
	[InlineData( "error" )]
	public void SplashCountsAdsThatEndOtherwiseAsDone( string end )
	{
		Open<AdpLoadingSplashscreem>( Example.SplashScenes );
		Assert.NotEqual( 0, Run( end, SceneOneActive ) );
		Assert.False( Adp.isComplete() );
	}

	[Fact]
	public void SplashWaitsAgainWhenTheAdsRestartLoading()
	{
		Open<AdpLoadingSplashscreem>( Example.SplashScenes );
		Run( "", Adp.isComplete );
		com.adp.Adp.onCreate();
		// onCreate cleared the completed flag and every network's created flag. With no news for
		// 600 frames, the splash must not move on.
		Assert.Equal( 0, Run( null, SceneOneActive ) );
		Assert.NotEqual( 0, Run( "", SceneOneActive ) );
	}

	[Fact]
	public void SplashWithTheSdkCompleteAtAwakeWaitsOnlyForTheScene()
	{
		// All three networks are created before SplashScenes sets the scenes, so the SDK is
		// complete before the splash wakes and no loading news follows.
		Open<AdpLoadingSplashscreem>( () => { while( !Adp.isComplete() ) com.adp.Adp.loadNext(); Example.SplashScenes(); } );
		Assert.NotEqual( 0, Run( null, SceneOneActive ) );
	}

	[Fact]
	public void SplashQuitsOnEscapeOnlyWhileBackButtomQuitIsOn()
	{
		AdpLoadingSplashscreem splash = Open<AdpLoadingSplashscreem>( Example.SplashScenes );
		splash.backButtomQuit = false;
		Assert.Equal( 0, Quits( Escape ) );
		splash.backButtomQuit = true;
		Assert.Equal( 1, Quits( Escape ) );
	}

	[Fact]
	public void ScreenShowsThePanelOnceAdsAreLoadedAndItsButtonsLogTheirEvents()
	{
		AdpLoadingExample screen = Open<AdpLoadingExample>( Example.ScreenScenes );
		// The first loadNext, at frame 5, reports a third of the networks.
		Assert.NotEqual( 0, Run( "", () => screen.UiProgress.value > 0 ) );
		Assert.False( screen.Panel.activeSelf );
		// This run starts again at frame 1, so its loadNext calls at frames 5 and 10 create the
		// last two networks.
		Assert.NotEqual( 0, Run( "", () => screen.Panel.activeSelf ) );
		Assert.False( screen.UiProgress.gameObject.activeSelf );
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.Console.SetOut( log );
		screen.ShowInterstitalInOut();
		screen.ShowInterstital();
		screen.ShowVideo();
		System.Console.SetOut( console );
		// Each of the three shows answers with Opened and Closed, six events in all. A marker
		// found n times splits the text into n + 1 pieces.
		Assert.Equal( 6, log.ToString().Split( "Advertising Name = " ).Length - 1 );
		Assert.Contains( "Event Type = Closed Advertising Type = Video Advertising Name = Video network", log.ToString() );
		Assert.Equal( 1, Quits( Escape ) );
	}

	[Fact]
	public void ScreenKeepsThePanelHiddenAfterAnError()
	{
		AdpLoadingExample screen = Open<AdpLoadingExample>( Example.ScreenScenes );
		// All 600 frames run, and onError(3) at frame 5 is the only news, since loadNext is never
		// called.
		Run( "error", () => false );
		Assert.False( screen.Panel.activeSelf );
	}
}
