/*
 * Holds a shop event's active flag, title, description and time window.
 */
using System;

public class ShopEventInfo
{
	public bool isActive;
	public string title;
	public string desc;
	public DateTime startDateTime;
	public DateTime endDateTime;
}
