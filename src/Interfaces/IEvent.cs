/*
 * Wraps the raw Java callback object in an Event and passes it to the overridable
 * CallbackResult(Event).
 */
using UnityEngine;

namespace Interfaces
{
	public class IEvent : Internal.IEvent 
	{
		public virtual void CallbackResult( Event e ){}
		public override void CallbackResult( AndroidJavaObject e ) { CallbackResult( new Event(e) ); }
	}
}
