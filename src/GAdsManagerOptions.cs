/*
 * Holds the options for an ads manager on a map and turns them into a JSON object string. Each
 * option is written only when it carries a usable value: a non-empty channel, a positive ad count,
 * or a zoom level of zero or more.
 */
using System;
using Subgurim.Helpers;

namespace Subgurim.Controles
{
	/// <summary>
	/// GoogleMaps GAdsManagerOptions
	/// </summary>
	[Serializable]
	public class GAdsManagerOptions
	{
		/// <summary>
		/// -1 marks these two options as unset, and ToString leaves an option out while it keeps
		/// this value.
		/// </summary>
		private int _maxAdsOnMap = -1;
		private int _minZoomLevel = -1;
		private string _channel;

		#region Constructors

		public GAdsManagerOptions()
		{
		}

		public GAdsManagerOptions(int minZoomLevel, int maxAdsOnMap)
			: this()
		{
			this.maxAdsOnMap = maxAdsOnMap;
			this.minZoomLevel = minZoomLevel;
		}

		public GAdsManagerOptions(int minZoomLevel, int maxAdsOnMap, string channel)
			: this(minZoomLevel, maxAdsOnMap)
		{
			this.channel = channel;
		}

		#endregion

		#region Properties

		public int maxAdsOnMap
		{
			get { return _maxAdsOnMap; }
			set { _maxAdsOnMap = value; }
		}

		public string channel
		{
			get { return _channel; }
			set { _channel = value; }
		}

		public int minZoomLevel
		{
			get { return _minZoomLevel; }
			set { _minZoomLevel = value; }
		}
		#endregion

		#region public string ToString()
		/// <summary>
		/// This method is declared without override, so it hides object.ToString, and only calls
		/// made through a GAdsManagerOptions reference reach it.
		/// </summary>
		public string ToString()
		{
			var jsonOptions = new JSONCollection();
			jsonOptions.Add("channel", channel, (!string.IsNullOrEmpty(channel)), typeof(string));
			// A maxAdsOnMap of 0 is left out just like -1, while a minZoomLevel of 0 is still
			// written.
			jsonOptions.Add("maxAdsOnMap", maxAdsOnMap, (maxAdsOnMap > 0));
			jsonOptions.Add("minZoomLevel", minZoomLevel, (minZoomLevel >= 0));
			return jsonOptions.ToString();
		}
		#endregion

	}
}
