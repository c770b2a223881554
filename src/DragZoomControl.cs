/*
 * Wraps a drag-zoom control for use on a map. Building an instance registers its script resource
 * under the key "dragzoom_packed". ToString writes the constructor expression for the browser from
 * three option objects. As an IGControl, an instance can be passed to a GControl constructor,
 * which uses this string as its js and so as the argument of map.addControl.
 */
#region using

using System;
using System.Web.UI;
using Subgurim.Helpers;


#endregion

namespace Subgurim.Controles
{
    /// <summary>
    /// GMap DragZoomControl Interactive Implementation. 
    /// It's made from the Google Maps API v2 DragZoomControl utility library.
    /// </summary>

    [Serializable]
    public class DragZoomControl : IUtilityLibrary, IGControl
    {
        #region Fields
        /// <summary>
        /// All three option objects start as new instances, so a default control always has objects
        /// for ToString to call. Setting any of them to null makes ToString throw a
        /// NullReferenceException.
        /// </summary>
        private DragZoomBoxStyleOptions _dragZoomBoxStyleOptions = new DragZoomBoxStyleOptions();
        private DragZoomOtherOptions _dragZoomOtherOptions = new DragZoomOtherOptions();
        private DragZoomCallbacks _dragZoomCallbacks = new DragZoomCallbacks();
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the dragZoomBoxStyleOptions.
        /// </summary>
        /// <value>The dragZoomBoxStyleOptions.</value>
        public DragZoomBoxStyleOptions dragZoomBoxStyleOptions
        {
            get
            {
                return this._dragZoomBoxStyleOptions;
            }
            set
            {
                this._dragZoomBoxStyleOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets the dragZoomOtherOptions.
        /// </summary>
        /// <value>The dragZoomOtherOptions.</value>
        public DragZoomOtherOptions dragZoomOtherOptions
        {
            get
            {
                return this._dragZoomOtherOptions;
            }
            set
            {
                this._dragZoomOtherOptions = value;
            }
        }

        /// <summary>
        /// Gets or sets the dragZoomCallbacks.
        /// </summary>
        /// <value>The dragZoomCallbacks.</value>
        public DragZoomCallbacks dragZoomCallbacks
        {
            get
            {
                return this._dragZoomCallbacks;
            }
            set
            {
                this._dragZoomCallbacks = value;
            }
        }

        /// <summary>
        /// Gets the Javascript file key.
        /// </summary>
        /// <value></value>
        public string JavascriptFileKey { get { return "dragzoom_packed"; }}
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DragZoomControl"/> class.
        /// </summary>
        public DragZoomControl()
        {
            // Every construction registers the resource again, including the one reached through
            // the three-argument constructor.
            this.AddJavascriptFileResource();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DragZoomControl"/> class.
        /// </summary>
        /// <param name="dragZoomBoxStyleOptions">The dragZoomBoxStyleOptions.</param>
        /// <param name="dragZoomOtherOptions">The dragZoomOtherOptions.</param>
        /// <param name="dragZoomCallbacks">The dragZoomCallbacks.</param>
        public DragZoomControl(DragZoomBoxStyleOptions dragZoomBoxStyleOptions, DragZoomOtherOptions dragZoomOtherOptions, DragZoomCallbacks dragZoomCallbacks):this()
        {
            // These run after this(), so the resource is already registered. The arguments are
            // stored as they are, without a null check.
            this.dragZoomBoxStyleOptions = dragZoomBoxStyleOptions;
            this.dragZoomOtherOptions = dragZoomOtherOptions;
            this.dragZoomCallbacks = dragZoomCallbacks;
        }

        #endregion

        #region Methods

        public void AddJavascriptFileResource()
        {
            // Passes the key defined by JavascriptFileKey to the shared helper.
            Web.GMapHelper.AddJavascriptFileResource(this.JavascriptFileKey);
        }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // The three strings are read in the order box, callbacks, other, but they are added
            // below in the order box, other, callbacks. That added order is the argument order in
            // the output.
            MethodAttributesCollection collection = new MethodAttributesCollection();
            string boxDef  = dragZoomBoxStyleOptions.ToString();
            string callBck = dragZoomCallbacks.ToString();
            string other   = dragZoomOtherOptions.ToString();

            // An empty string becomes "{}", so each option keeps its argument position even when
            // it contributes nothing.
            collection.Add(!string.IsNullOrEmpty(boxDef)? boxDef: "{}");
            collection.Add(!string.IsNullOrEmpty(other) ? other : "{}");
            collection.Add(!string.IsNullOrEmpty(callBck) ? callBck : "{}");

            
            // The collection's string form goes directly after "new DragZoomControl", with nothing
            // between them.
            return string.Format("new DragZoomControl{0}", collection);
        }

        #endregion

    }
}
