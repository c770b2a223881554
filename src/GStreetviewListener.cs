/*
 * Builds one line of client script that registers a handler for a street-view event. The
 * constructor turns the enum value into its name through a write-only property, and ToString
 * formats source, event name and handler into a GEvent.addListener call.
 */
using System;

namespace Subgurim.Controles
{
	/// <summary>
    /// http://code.google.com/intl/en-US/apis/maps/documentation/reference.html#GEvent
    /// </summary>
    [Serializable]
	public class GStreetviewListener
	{
        public enum Event { yawchanged, pitchchanged, zoomchanged, error, initialized }

        private string _handler;
            
        private string _my_sEvent;

        private string _source = string.Empty;

		public string source { get { return _source; } set { _source = value; } }
		public string handler
		{
			// The handler is trimmed on every read, so surrounding whitespace never reaches the
			// emitted script.
			get { return _handler?.Trim(); }
			set { _handler = value; }
		}
        public string my_sEvent { get { return _my_sEvent; } set { _my_sEvent = value; } }
        private Event my_Event { set { my_sEvent = getEvent(value); } }
        
        public GStreetviewListener()
        {
        }

        public GStreetviewListener(string source, Event my_Event, string handler)
        {
            this.source = source;
            this.my_Event = my_Event;
            this.handler = handler;
        }

        private static string getEvent(Event my_Event)
        {
            // The "F" format yields the member name, so Event.yawchanged gives "yawchanged", which
            // ToString then quotes as the event name.
            return my_Event.ToString("F");
        }

		public override string ToString()
		{
			return string.Format("GEvent.addListener({0}, \"{1}\", {2});", source, my_sEvent, handler);
		}

	}
}
