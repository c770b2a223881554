/*
 * Carries the old and new zoom levels of a map zoom event sent back to the server, on top of the
 * map and centre data kept by the base arguments. The constructors that take string levels parse
 * each level before delegating to the integer constructors.
 */
using System.Web.UI;

namespace Subgurim.Controles
{
	public class GAjaxServerEventZoomArgs : GAjaxServerEventArgs
	{
		private int _newLevel;
		private int _oldLevel;

		public GAjaxServerEventZoomArgs(string map, GLatLng center, int oldLevel, int newLevel)
			: base(map, center)
		{
			this.oldLevel = oldLevel;
			this.newLevel = newLevel;
		}

		public GAjaxServerEventZoomArgs(string map, string sCenter, int oldLevel, int newLevel)
			: base(map, sCenter)
		{
			this.oldLevel = oldLevel;
			this.newLevel = newLevel;
		}

		public GAjaxServerEventZoomArgs(string map, GLatLng center, string oldLevel, string newLevel)
			: this(map, center, getLevelValue(oldLevel), getLevelValue(newLevel))
		{
		}

		public GAjaxServerEventZoomArgs(string map, string sCenter, string oldLevel, string newLevel)
			: this(map, sCenter, getLevelValue(oldLevel), getLevelValue(newLevel))
		{
		}
		public GAjaxServerEventZoomArgs(string[] commonArgs, string oldLevel, string newLevel) : base(commonArgs)
		{
			this.oldLevel = getLevelValue(oldLevel);
			this.newLevel = getLevelValue(newLevel);
		}

		/// <summary>
		/// Any text that is not a whole number, including null or empty, falls back to level 1. For
		/// example, "7" gives 7 and "abc" gives 1.
		/// </summary>
		private static int getLevelValue(string level)
		{
			int nLevel;
			if (!int.TryParse(level, out nLevel))
			{
				nLevel = 1;
			}
			return nLevel;
		}

		public int oldLevel
		{
			get { return _oldLevel; }
			set{_oldLevel = value;}
		}
		public int newLevel
		{
			get { return _newLevel; }
			set { _newLevel = value; }
		}
	}
}
