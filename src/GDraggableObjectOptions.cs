/*
 * Collects optional drag settings and renders them through JSONCollection. Each setting is paired
 * with a flag that is true only when it differs from its unset default.
 */
using System;
using System.Web;
using Subgurim.Helpers;
namespace Subgurim.Controles
{
    [Serializable()]
    public class GDraggableObjectOptions
    {
        /// <summary>
        /// -1 means no position was given, so ToString flags left and top only when they are zero
        /// or more.
        /// </summary>
        private int _left=-1;
        private int _top = -1;
        private string _container;
        private cursor _draggableCursor;
        private cursor _draggingCursor;
        private bool _delayDrag;

        public int left
        {
            get { return _left; }
            set { _left = value; }
        }

        public int top
        {
            get { return _top; }
            set { _top = value; }
        }

        public string container
        {
            get { return _container; }
            set { _container = value; }
        }

        public cursor draggableCursor
        {
            get { return _draggableCursor; }
            set { _draggableCursor = value; }
        }

        public cursor draggingCursor
        {
            get { return _draggingCursor; }
            set { _draggingCursor = value; }
        }

        public bool delayDrag
        {
            get { return _delayDrag; }
            set { _delayDrag = value; }
        }

        public override string ToString()
        {
            JSONCollection js = new JSONCollection();
            js.Add("left", this.left, this.left >= 0);
            js.Add("top", this.top, this.top >= 0);
            // The container is emitted as a lookup expression rather than as a plain string. For
            // example, container "box" becomes document.getElementById('box'), with the id
            // inserted between single quotes as given.
            js.Add("container", string.Format("document.getElementById('{0}')", this.container), !string.IsNullOrEmpty(this.container));
            // cursor.none is the enum's default value, so a cursor property that was never
            // assigned yields a false flag.
            js.Add("draggableCursor", this.draggableCursor, this.draggableCursor != Controles.cursor.none, typeof(string));
            js.Add("draggingCursor", this.draggingCursor, this.draggingCursor != Controles.cursor.none, typeof(string));
            // The flag is the value itself, so false is never flagged and only true is passed on.
            js.Add("delayDrag", this.delayDrag, this.delayDrag, typeof(bool));
            return js.ToString();
        }
    }
}
