using UnityEngine;

namespace Interfaces
{
	/// <summary>
	/// Null-tolerant wrapper. When no Java object is present, the string getters return empty and
	/// the bool getters return false.
	/// </summary>
	public class IAdvertisingInfo
	{
		public IAdvertisingInfo( AndroidJavaObject instance ) { mInsatnce = instance; }
		public string getName()
		{
			if( mInsatnce != null )return mInsatnce.Call<string>( "getName" );
			return "";
		}
		public bool getEnabled()
		{
			if( mInsatnce != null )return mInsatnce.Call<bool>( "getEnabled" );
			return false;
		}
		public bool isCreate()
		{
			if( mInsatnce != null )return mInsatnce.Call<bool>( "isCreate" );
			return false;
		}
		public string status()
		{
			if( mInsatnce != null )return mInsatnce.Call<string>( "status" );
			return "";
		}

		private AndroidJavaObject mInsatnce = null;
	}
}
