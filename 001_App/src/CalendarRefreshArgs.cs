/*
 * Event arguments that carry no data of their own, so raising the event is itself the signal.
 */
using System;
using CalendarService;

public sealed class CalendarRefreshArgs : EventArgs
{ }
