/*
 * Singleton wrapper around one Java advertising object, fetched once through the static
 * getInstance and held in jo_instance. Static show and hide methods go through Instance, while the
 * availability queries and Status are instance methods. Every call checks jo_instance first, so
 * when getInstance returns null, show and hide calls do nothing and queries return false. An
 * IEvent passed in is a Java proxy, so the Java side can report results back through its
 * CallbackResult; it defaults to null.
 */
using UnityEngine;

public class Advertising : Utility.Singleton<Advertising>
{
	private static readonly string CLASS = "com.adp.advertising.Advertising";


	/// <summary>
	/// Runs once, when Utility.Singleton creates the object on the first read of Instance;
	/// jo_instance is set only here.
	/// </summary>
	public Advertising()
	{
		jo_instance = null;
		AndroidJavaClass jc = new AndroidJavaClass( CLASS );
		jo_instance = jc.CallStatic<AndroidJavaObject>( "getInstance" );
	}


	private void _showMediationInOut( Interfaces.IEvent e ){ if( jo_instance != null )jo_instance.Call( "showMediationInOut", e ); }
	public static void showMediationInOut( Interfaces.IEvent e = null ) { Instance._showMediationInOut( e ); }
	

	private void _showMediationInterstitial( Interfaces.IEvent e ) { if( jo_instance != null ) jo_instance.Call( "showMediationInterstitial", e ); }
	/// <summary>
	/// The force flag is sent as an extra argument, so it selects the two-argument Java overload.
	/// </summary>
	private void _showMediationInterstitial( Interfaces.IEvent e, bool force ) { if( jo_instance != null ) jo_instance.Call( "showMediationInterstitial", e, force ); }
	public static void showMediationInterstitial( Interfaces.IEvent e = null ) { Instance._showMediationInterstitial( e ); }
	public static void showMediationInterstitial( Interfaces.IEvent e, bool force ) { Instance._showMediationInterstitial( e, force ); }


	private void _showMediationVideo( Interfaces.IEvent e ) { if( jo_instance != null ) jo_instance.Call( "showMediationVideo", e ); }
	public static void showMediationVideo( Interfaces.IEvent e = null ) { Instance._showMediationVideo( e ); }


	private void _showMediationBanner( Interfaces.IEvent e ) { if( jo_instance != null ) jo_instance.Call( "showMediationBanner", e ); }
	public static void showMediationBanner( Interfaces.IEvent e = null ) { Instance._showMediationBanner( e ); }

		
	private void _hideBanner( Interfaces.IEvent e ) { if( jo_instance != null ) jo_instance.Call( "hideBanner", e ); }
	public static void hideBanner( Interfaces.IEvent e = null ){ Instance._hideBanner( e ); }


	/// <summary>
	/// Not static: call through Advertising.Instance. The named overload passes the name on to
	/// Java, and the plain one calls the Java overload with no arguments.
	/// </summary>
	public bool isAvailableInterstitial( string name ){ if( jo_instance != null ) return jo_instance.Call<bool>( "isAvailableInterstitial", name ); return false; }
	public bool isAvailableInterstitial(){ if( jo_instance != null ) return jo_instance.Call<bool>( "isAvailableInterstitial" ); return false; }

	public bool isAvailableVideo( string name ){ if( jo_instance != null ) return jo_instance.Call<bool>( "isAvailableVideo", name ); return false; }
	public bool isAvailableVideo(){ if( jo_instance != null ) return jo_instance.Call<bool>( "isAvailableVideo" ); return false; }


	public void Status(){ if( jo_instance != null ) jo_instance.Call( "Status" ); }


	private AndroidJavaObject jo_instance;
}
