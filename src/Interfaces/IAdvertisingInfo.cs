/*
 * Wraps a Java advertising info object. Each getter calls the Java method of the same name, or
 * returns "" or false when built with null.
 */
using UnityEngine;

namespace Interfaces
{
	public class IAdvertisingInfo
	{
		public IAdvertisingInfo( AndroidJavaObject instance ) { mInstance = instance; }
		public string getName()
		{
			if( mInstance != null )return mInstance.Call<string>( "getName" );
			return "";
		}
		public bool getEnabled()
		{
			if( mInstance != null )return mInstance.Call<bool>( "getEnabled" );
			return false;
		}
		public bool isCreate()
		{
			if( mInstance != null )return mInstance.Call<bool>( "isCreate" );
			return false;
		}
		public string status()
		{
			if( mInstance != null )return mInstance.Call<string>( "status" );
			return "";
		}

		private AndroidJavaObject mInstance = null;
	}
}
