// Stand-in for the Android ad SDK (Java packages com.adp and com.adp.advertising, and the app's activity), driven by its host as Android would.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace android.app
{
	public class Activity
	{
		public void finish() { com.adp.Adp.onDestroy(); }
	}
}

namespace com.adp
{
	using com.adp.advertising;

	public static class Adp
	{
		// Settings, as the app's manifest and the device give them.
		public static string name, account, packageName, versionName;
		public static int versionCode, versionSdk;

		private static readonly android.app.Activity activity = new android.app.Activity();
		private static AndroidJavaProxy listener;
		private static bool created, initializated, completed, timedOut, allowed;

		public static object getContext() { return activity; }
		public static object getActivity() { return activity; }

		/// <summary>
		/// While the SDK is created it closes the activity itself; otherwise the caller quits.
		/// </summary>
		public static bool Quit()
		{
			if( !created ) return false;
			activity.finish();
			return true;
		}

		public static void allowComplete() { allowed = true; }
		public static bool isAllowComplete() { return allowed; }

		public static void setListener( AndroidJavaProxy l ) { listener = l; }
		public static AndroidJavaProxy getListener() { return listener; }

		public static string getName() { return name; }
		public static string getAccount() { return account; }
		public static string getPackageName() { return packageName; }
		public static string getVersionName() { return versionName; }
		public static int getVersionCode() { return versionCode; }
		public static int getVersionSdk() { return versionSdk; }

		public static bool isCreate() { return created; }
		public static bool isInitializate() { return initializated; }
		public static bool isComplete() { return completed; }
		public static bool isTimeOut() { return timedOut; }

		// The SDK's life, as the app's start, the ad networks and the activity's destroy drive it.
		public static void onCreate()
		{
			created = initializated = true;
			completed = timedOut = allowed = false;
			Advertising.networks.ForEach( n => n.created = false );
			tell( "onLoading" );
		}

		/// <summary>
		/// Creates the next ad network; the last one completes the loading.
		/// </summary>
		public static void loadNext()
		{
			List<AdvertisingInfo> all = Advertising.networks;
			AdvertisingInfo next = all.Find( n => !n.created );
			if( !created || next == null ) return;
			next.created = true;
			int loaded = all.FindAll( n => n.created ).Count;
			tell( "onLoadingChange", (float)loaded / all.Count );
			if( loaded < all.Count ) return;
			completed = true;
			tell( "onLoadingComplete" );
		}

		public static void onTimeOut() { timedOut = true; tell( "onLoadingTimeOut" ); }
		public static void onNetworkUnavailable() { tell( "onLoadingNetworkUnavailable" ); }
		public static void onError( int code ) { tell( "onLoadingError", code ); }
		public static void onDestroy() { created = initializated = completed = false; }

		/// <summary>
		/// Calls the listener on the SDK's own thread, as Java does; what the listener throws is logged.
		/// </summary>
		private static void tell( string method, params object[] args )
		{
			Thread java = new Thread( () => { try { listener?.Invoke( method, args ); } catch( Exception x ) { Console.WriteLine( x.GetBaseException().Message ); } } );
			java.Start();
			java.Join();
		}
	}
}

namespace com.adp.advertising
{
	public class Event
	{
		public enum Type { FetchFailed, FetchSuccess, Failed, Opened, Started, Skipped, Finished, Closed }
		public enum TypeAdvertising { Interstitial, Native, Video, Banner, Mediation }

		private readonly Type type;
		private readonly TypeAdvertising typeAdvertising;
		private readonly AdvertisingInfo advertising;

		public Event( Type type, TypeAdvertising typeAdvertising, AdvertisingInfo advertising ) { this.type = type; this.typeAdvertising = typeAdvertising; this.advertising = advertising; }

		public Type getType() { return type; }
		public TypeAdvertising getTypeAdvertising() { return typeAdvertising; }
		public AdvertisingInfo getAdvertising() { return advertising; }
	}

	/// <summary>
	/// One ad network the app is set up with; it is created when the loading reaches it.
	/// </summary>
	public class AdvertisingInfo
	{
		public readonly string name;
		public readonly Event.TypeAdvertising type;
		public readonly bool enabled;
		public bool created;

		public AdvertisingInfo( string name, Event.TypeAdvertising type, bool enabled ) { this.name = name; this.type = type; this.enabled = enabled; }

		public string getName() { return name; }
		public bool getEnabled() { return enabled; }
		public bool isCreate() { return created; }
		public string status() { return name + " " + type + ( enabled ? " enabled" : " disabled" ) + ( created ? ", created" : ", not created" ); }
	}

	public class Advertising
	{
		// The ad networks, as the host sets the app up.
		public static readonly List<AdvertisingInfo> networks = new List<AdvertisingInfo>();
		private static readonly Advertising instance = new Advertising();

		public static Advertising getInstance() { return Adp.isCreate() ? instance : null; }

		/// <summary>
		/// Answers through the callback: the given events with a network of that kind that is enabled
		/// and created, else Failed with no ad info.
		/// </summary>
		private void show( AndroidJavaProxy e, Event.TypeAdvertising kind, params Event.Type[] types )
		{
			AdvertisingInfo ad = find( kind, null );
			if( e == null ) return;
			foreach( Event.Type type in ad == null ? new[]{ Event.Type.Failed } : types ) e.Invoke( "CallbackResult", new object[]{ new Event( type, kind, ad ) } );
		}

		private AdvertisingInfo find( Event.TypeAdvertising kind, string name ) { return networks.Find( n => n.type == kind && n.enabled && n.created && ( name == null || n.name == name ) ); }

		public void showMediationInOut( AndroidJavaProxy e ) { showMediationInterstitial( e ); }
		public void showMediationInterstitial( AndroidJavaProxy e ) { show( e, Event.TypeAdvertising.Interstitial, Event.Type.Opened, Event.Type.Closed ); }
		// No pacing holds an interstitial back here, so forcing one shows it as usual.
		public void showMediationInterstitial( AndroidJavaProxy e, bool force ) { showMediationInterstitial( e ); }
		public void showMediationVideo( AndroidJavaProxy e ) { show( e, Event.TypeAdvertising.Video, Event.Type.Opened, Event.Type.Closed ); }
		public void showMediationBanner( AndroidJavaProxy e ) { show( e, Event.TypeAdvertising.Banner, Event.Type.Opened ); }
		public void hideBanner( AndroidJavaProxy e ) { show( e, Event.TypeAdvertising.Banner, Event.Type.Closed ); }

		public bool isAvailableInterstitial( string name ) { return find( Event.TypeAdvertising.Interstitial, name ) != null; }
		public bool isAvailableInterstitial() { return find( Event.TypeAdvertising.Interstitial, null ) != null; }
		public bool isAvailableVideo( string name ) { return find( Event.TypeAdvertising.Video, name ) != null; }
		public bool isAvailableVideo() { return find( Event.TypeAdvertising.Video, null ) != null; }

		public void Status() { networks.ForEach( n => Console.WriteLine( n.status() ) ); }
	}
}
