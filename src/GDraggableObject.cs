/*
 * Holds the id of a page element and its drag options. ToString emits script that wraps that
 * element in a draggable object, placing whatever the options' string form yields directly after
 * the element argument.
 */
using System;

namespace Subgurim.Controles
{
    [Serializable]
	public class GDraggableObject
	{
		private string _source;

		GDraggableObjectOptions _options = new GDraggableObjectOptions();

		public string source { get { return _source; } set { _source = value; } }
		public GDraggableObjectOptions options { get { return _options; } set { _options = value; } }

		public GDraggableObject()
		{

		}

		public GDraggableObject(string source)
			: this()
		{
			this.source = source;
		}

		public GDraggableObject(string source, GDraggableObjectOptions options)
			: this(source)
		{
			this.options = options;
		}

		public override string ToString()
		{
			return string.Format("var objectToDrag = new GDraggableObject(document.getElementById('{0}'){1}); ", source, options);
		}
	}
}
