/*
 * Carries the name and arguments of a map event on top of the map and center kept by the base
 * event args. The arguments arrive either as one string joined by the separator, which is split
 * each time eventArgs is read, or as an array that is already split.
 */
using Subgurim.Helpers;

namespace Subgurim.Controles
{
	public class GAjaxServerEventOtherArgs : GAjaxServerEventArgs
	{
		/// <summary>
		/// The separator that splits s_eventArgs into eventArgs; a value of "a;b" reads back as
		/// {"a","b"}.
		/// </summary>
		internal static char separator = ';';

		private string _s_eventArgs;
		private string[] _eventArgs;
		private string _eventName;

		#region Constructor

		public GAjaxServerEventOtherArgs(string map, GLatLng center, string eventName, string s_eventArgs)
			: base(map, center)
		{
			this.s_eventArgs = s_eventArgs;
			this.eventName = eventName;
		}

		public GAjaxServerEventOtherArgs(string map, string sCenter, string eventName, string s_eventArgs)
			: base(map, sCenter)
		{
			this.s_eventArgs = s_eventArgs;
			this.eventName = eventName;
		}

		/// <summary>
		/// extraArgs must hold at least one element, since its first element becomes the event
		/// name. The rest are copied in order, so {"click","a","b"} gives eventArgs {"a","b"}.
		/// </summary>
		public GAjaxServerEventOtherArgs(string[] commonArgs, string[] extraArgs)
			: base(commonArgs)
		{
			this.eventName = extraArgs[0];
			if (extraArgs.Length > 1)
			{
				_eventArgs = new string[extraArgs.Length - 1];
				for (int i = 1; i < extraArgs.Length; i++)
				{
					_eventArgs[i - 1] = extraArgs[i];
				}
			}
		}

		#endregion

		#region Properties

		public string eventName
		{
			get { return _eventName; }
			set { _eventName = value; }
		}

		private string s_eventArgs
		{
			get { return _s_eventArgs; }
			set { _s_eventArgs = value; }
		}

		public string[] eventArgs
		{
			// The order is a stored array, then a split of the string, then an empty array, so the
			// getter never returns null.
			get { return _eventArgs ?? _s_eventArgs?.Split(separator) ?? new string[0]; }
			set { _eventArgs = value; }
		}

		#endregion
	}
}
