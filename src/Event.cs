/*
 * Wraps a Java event object passed to a callback, and reads its type and advertising info through
 * JNI.
 */
using UnityEngine;

public class Event
{
	public Event( AndroidJavaObject instance ) { mInstance = instance; }

	/// <summary>
	/// Values are taken from the Java enum's ordinal(), so this order must match the Java enum;
	/// ordinal 3 maps to Opened.
	/// </summary>
	public enum    Types : int { FetchFailed = 0, FetchSuccess, Failed, Opened, Started, Skipped, Finished, Closed, AndroidCallError };
	public Types   getType() { if( mInstance != null ) return (Types)mInstance.Call<AndroidJavaObject>( "getType" ).Call<int>( "ordinal" ); return Types.AndroidCallError; }

	public enum    TypeAdvertising : int { Interstitial = 0, Native, Video, Banner, Mediation, AndroidCallError };
	public TypeAdvertising getTypeAdvertising() { if( mInstance != null ) return (TypeAdvertising)mInstance.Call<AndroidJavaObject>( "getTypeAdvertising" ).Call<int>( "ordinal" ); return TypeAdvertising.AndroidCallError; }

	/// <summary>
	/// With no Java object it still returns a wrapper, whose getters then return "" or false.
	/// </summary>
	public Interfaces.IAdvertisingInfo getAdvertising() { if( mInstance != null ) return new Interfaces.IAdvertisingInfo( mInstance.Call<AndroidJavaObject>( "getAdvertising" ) ); return new Interfaces.IAdvertisingInfo( null ); }


	private AndroidJavaObject mInstance = null;
}
