/*
 * Static C# bridge to the Java class named by CLASS: each Adp method opens that class over JNI,
 * calls one static method by name and returns its result converted to the matching C# type.
 * AdpListener is an AndroidJavaProxy that Java can hold and call back with loading progress and
 * errors. setListener passes a listener to Java and also keeps it in mListener, which getListener
 * returns, so a listener is only seen as AdpListener when it was set through setListener.
 */
using UnityEngine;

/// <summary>
/// Java reaches these methods by name through the proxy, so their names and parameter types must
/// match the Java interface named by CLASS. Each body is empty, so a subclass overrides only the
/// callbacks it needs.
/// </summary>
public class AdpListener : AndroidJavaProxy
{
	private static readonly string CLASS = "com.adp.AdpListener";
	public AdpListener() : base( CLASS ){}

	/// <summary>
	/// The error code arrives as a plain int and is passed on unchanged.
	/// </summary>
	public virtual void onLoadingError( int code ){}
	public virtual void onLoading(){}
	public virtual void onLoadingChange( float progress ){}
	public virtual void onLoadingTimeOut(){}
	public virtual void onLoadingComplete(){}
	public virtual void onLoadingNetworkUnavailable(){}
}


public class Adp
{
	private static readonly string CLASS = "com.adp.Adp";
	private static AdpListener mListener;

	/// <summary>
	/// Each wrapper builds a new AndroidJavaClass for each call; the generic argument of CallStatic
	/// must match the Java return type or the call fails.
	/// </summary>
	public static AndroidJavaObject getContext(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic<AndroidJavaObject>( "getContext" ); }
	public static AndroidJavaObject getActivity(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic<AndroidJavaObject>( "getActivity" ); }
	/// <summary>
	/// If the Java Quit returns false, the app falls back to Unity's Application.Quit.
	/// </summary>
	public static void Quit(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); bool isQuit = jc.CallStatic< System.Boolean >( "Quit" ); if( !isQuit )Application.Quit(); }

	public static void allowComplete(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); jc.CallStatic( "allowComplete" ); }
	public static bool isAllowComplete(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.Boolean >( "isAllowComplete" ); }

	/// <summary>
	/// mListener is stored before the Java call, so getListener can hand back this same C# object
	/// later.
	/// </summary>
	public static void setListener( AdpListener listener ){ mListener = listener; AndroidJavaClass jc = new AndroidJavaClass( CLASS ); jc.CallStatic( "setListener", listener ); }
	/// <summary>
	/// Java hands its listener back as a plain Java object, not as AdpListener, so the one set from
	/// C# is returned while Java holds a listener. This works only when the listener was set from C#.
	/// </summary>
	public static AdpListener getListener(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic<AndroidJavaObject>( "getListener" ) == null ? null : mListener; }
	
	public static string getName(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.String >( "getName" ); }
	public static string getAccount(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.String >( "getAccount" ); }
	public static string getPackageName(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.String >( "getPackageName" ); }
	public static string getVersionName(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.String >( "getVersionName" ); }
	public static int getVersionCode(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.Int32 >( "getVersionCode" ); }
	public static int getVersionSdk(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.Int32 >( "getVersionSdk" ); }
	
	public static bool isCreate(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.Boolean >( "isCreate" ); }
	public static bool isInitializate(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.Boolean >( "isInitializate" ); }
	public static bool isComplete(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.Boolean >( "isComplete" ); }
	public static bool isTimeOut(){ AndroidJavaClass jc = new AndroidJavaClass( CLASS ); return jc.CallStatic< System.Boolean >( "isTimeOut" ); }
}
