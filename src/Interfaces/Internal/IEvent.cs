/*
 * Proxy for the Java IEvent interface. Java calls CallbackResult by name, and the default body
 * ignores it.
 */
using UnityEngine;

namespace Interfaces.Internal
{
	public class IEvent : AndroidJavaProxy 
	{
		private static readonly string CLASS = "com.adp.advertising.interfaces.IEvent";

		public IEvent() : base( CLASS ){}


		public virtual void CallbackResult( AndroidJavaObject e ){}
	}
}
