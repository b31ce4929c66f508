// Stand-in for the RGSK racing kit: only the members the game's scripts call, written from those
// callers. Coins are kept in PlayerPrefs under the key the game's coin store uses; singletons set
// their instance in Awake. Not the kit's code.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RGSK
{
    public static class PlayerData
    {
        const string CurrencyKey = "totalCoins_Earned";
        public static int GetCurrency() => PlayerPrefs.GetInt(CurrencyKey);
        public static void AddCurrency(int amount) => PlayerPrefs.SetInt(CurrencyKey, GetCurrency() + amount);
        public static void DeductCurrency(int amount) => PlayerPrefs.SetInt(CurrencyKey, GetCurrency() - amount);
    }

    public class RaceUI : MonoBehaviour
    {
        [System.Serializable]
        public class VehicleUI { public Text Noscounter; }

        public static RaceUI instance;
        public VehicleUI vehicleUI;
        public GameObject watchVideoForNitroDialog;
        public GameObject store;
        void Awake() { instance = this; }
    }

    public class RaceManager : MonoBehaviour
    {
        public static RaceManager instance;
        public float eliminationTime;
        public int LevelCompleteDialog_StarCount;
        void Awake() { instance = this; }
    }

    public class SoundManager : MonoBehaviour
    {
        [System.Serializable]
        public class DefaultSounds { public AudioClip countdownSound; }

        public static SoundManager instance;
        public DefaultSounds defaultSounds;
        void Awake() { instance = this; }

        public void PlayDefaultSound(AudioClip clip)
        {
            var source = GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    public class Statistics : MonoBehaviour
    {
        public int rank;
        public bool completeOnTrigger;
    }

    public class Car_Controller : MonoBehaviour
    {
        /// <summary>Nitro left in the tank, from 0 (empty) to 1 (full).</summary>
        public float nitroCapacity = 1;

        public IEnumerator nosRefil()
        {
            NosHandler._noshandler.UpdateRewardedNos(1);
            nitroCapacity = 1;
            yield break;
        }
    }

    public class MenuManager : MonoBehaviour
    {
        [System.Serializable]
        public class MenuVehicle
        {
            public bool unlocked;
            public int price;
        }

        public static MenuManager _menumanger;
        public Image loadingBar;
        public MenuVehicle[] menuVehicles;
        void Awake() { _menumanger = this; }

        public void UnlockAllCars()
        {
            foreach (var vehicle in menuVehicles)
            {
                vehicle.unlocked = true;
                vehicle.price = 0;
            }
        }
    }
}
