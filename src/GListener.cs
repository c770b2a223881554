/*
 * Renders a GEvent.addListener statement that binds a handler to an event on a source object, each
 * named by its script identifier. The typed constructor turns the Event enum into its member name
 * through the private write-only my_Event property, which stores the text in my_sEvent. my_sEvent
 * can also be set directly to any event name. ToString writes source and handler as raw
 * identifiers and puts the event name in double quotes.
 */
using System;

namespace Subgurim.Controles
{
    /// <summary>
    /// Description of GListener.
    /// </summary>
    /// 

    [Serializable]
    public class GListener
    {
        /// <summary>
        /// source defaults to empty, but _handler has no initial value; the handler getter trims it
        /// when set and gives null while unset, so ToString writes an empty handler.
        /// </summary>
        private string _source = string.Empty;
        private string _handler;
        private string _my_sEvent;

        /// <summary>
        /// Who lauches the event
        /// </summary>
        public string source { get { return this._source; } set { this._source = value; } }
        /// <summary>
        /// Server method name
        /// </summary>
        public string handler { get { return this._handler?.Trim(); } set { this._handler = value; } }
        /// <summary>
        /// Event type, like click
        /// </summary>
        public string my_sEvent { get { return this._my_sEvent; } set { this._my_sEvent = value; } }
        /// <summary>
        /// A write-only property. It exists so the constructor can assign an enum and have the
        /// matching string stored in my_sEvent.
        /// </summary>
        private Event my_Event { set { my_sEvent = getEvent(value); } }

        /// <summary>
        /// Member names are emitted verbatim as event names, so each must be spelled exactly as the
        /// script event it stands for, for example click becomes "click".
        /// </summary>
        public enum Event
        {
            addmaptype,
            removemaptype,
            click,
            movestart,
            move,
            moveend,
            zoomend,
            maptypechanged,
            infowindowopen,
            infowindowbeforeclose,
            infowindowclose,
            addoverlay,
            removeoverlay,
            clearoverlays,
            mouseover,
            mouseout,
            mousemove,
            dragstart,
            drag,
            dragend,
            dblclick,
            singlerightclick,
            serverEvent,
            load,  // Event are defined in GControl, GMap2, GMarker, GIcon, GInfoWindowTab, GInfoWindowFormat, GDragCrossHair
            closeclick,
            maximizeclick,
            maximizeend,
            restoreclick,
            restoreend
        }

        /// <summary>
        /// Blank GListener
        /// </summary>
        public GListener() { }

        /// <summary>
        /// New GListener instance
        /// </summary>
        /// <param name="source">Who lauches the event</param>
        /// <param name="my_Event">Event type, like click</param>
        /// <param name="handler">Server method name</param>
        public GListener(string source, GListener.Event my_Event, string handler)
        {
            this.source = source;
            this.my_Event = my_Event;
            this.handler = handler;
        }

        private static string getEvent(GListener.Event my_Event)
        {
            // The "F" format returns the member name for a defined value. A numeric value with no
            // member comes out as its number instead.
            return my_Event.ToString("F");
        }

        /// <summary>
        /// Javascript object of the event
        /// </summary>
        /// <returns>Javascript object of the event</returns>
        public override string ToString()
        {
            // With source "map", Event.click and handler "onClick", the result is:
            // GEvent.addListener(map, "click", onClick);
            return string.Format("GEvent.addListener({0}, \"{1}\", {2});", source, my_sEvent, handler);
        }
    }
}
