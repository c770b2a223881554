/*
 * Holds JavaScript callback snippets for five drag-zoom events and turns them into a JSON object
 * literal. ToString passes each value to the collection with a flag that is true only when the
 * value is non-empty.
 */
using Subgurim.Helpers;
using System;
using Subgurim.Web;

namespace Subgurim.Controles
{
    [Serializable]
    public class DragZoomCallbacks
    {
        private string _buttonclick;
        private string _dragstart;
        private string _dragging;
        private string _dragend;
        private string _backbuttonclick;

        public string buttonclick { get { return this._buttonclick; } set { _buttonclick = value; } }
        public string dragstart { get { return this._dragstart; } set { _dragstart = value; } }
        public string dragging { get { return this._dragging; } set { _dragging = value; } }
        public string dragend { get { return this._dragend; } set { _dragend = value; } }
        public string backbuttonclick { get { return this._backbuttonclick; } set { _backbuttonclick = value; } }

        public override string ToString()
        {
            // Passing false makes the output start with "{" rather than ",{", so the result is a
            // standalone object and not a trailing argument.
            JSONCollection json = new JSONCollection(false);
            json.Add("buttonclick", this.buttonclick, !string.IsNullOrEmpty(this.buttonclick));
            json.Add("dragstart", this.dragstart, !string.IsNullOrEmpty(this.dragstart));
            json.Add("dragging", this.dragging, !string.IsNullOrEmpty(this.dragging));
            json.Add("dragend", this.dragend, !string.IsNullOrEmpty(this.dragend));
            json.Add("backbuttonclick", this.backbuttonclick, !string.IsNullOrEmpty(this.backbuttonclick));

            return json.ToString();
        }
    }
}
