/*
 * Relays parameterless and Int32 events to Action fields. Each public OnEvent method, which a
 * Unity animation event can call, invokes its matching delegate only when one is set.
 * BaccaratDealerRoot subscribes to onEvent0 and onEvent1.
 */
using UnityEngine;
using System;

public class BaccaratEventDelegate : MonoBehaviour
{
    public Action onEvent0 = null;
    public Action onEvent1 = null;
    public Action onEvent2 = null;

    public Action< Int32 > onEventInt0 = null;
    public Action< Int32 > onEventInt1 = null;
    public Action< Int32 > onEventInt2 = null;

	public void OnEvent0()
	{
		if ( onEvent0 != null ) onEvent0();
	}

    public void OnEvent1()
	{
		if ( onEvent1 != null ) onEvent1();
	}

    public void OnEvent2()
	{
		if ( onEvent2 != null ) onEvent2();
	}

    public void OnEventInt0( Int32 value )
    {
		if ( onEventInt0 != null ) onEventInt0( value );
	}

    public void OnEventInt1( Int32 value )
    {
		if ( onEventInt1 != null ) onEventInt1( value );
	}

    public void OnEventInt2( Int32 value )
    {
		if ( onEventInt2 != null ) onEventInt2( value );
	}
}
