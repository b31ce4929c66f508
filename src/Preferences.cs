using UnityEngine;

	/// <summary>
	/// Plain C# singleton for the stunt mode's saved settings; every value lives in PlayerPrefs.
	/// </summary>
	public class Preferences
	{
		private static Preferences instance;
		public static Preferences Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Preferences();
				}
				return instance;
			}
		}

		/// <summary>
		/// The highest stunt level open, one-based; 1 on a new install.
		/// </summary>
		public int Level
		{
			get { return PlayerPrefs.GetInt("Level", 1); }
			set { PlayerPrefs.SetInt("Level", value); }
		}

		/// <summary>
		/// 1 once ads are removed, under the key the ads plug-in and MyStoreHandler_pelvedor use.
		/// </summary>
		public int RemoveAds
		{
			get { return PlayerPrefs.GetInt("RemoveAds", 0); }
		}

		private Preferences()
		{
		}
	}
