/*
 * Sets up chapter cards from saved progress. On enable it shows currency and available stars. In
 * Start, when isoneVOnce is false and chapter 1 is selected, each card whose star threshold
 * GameConstant.TotalStars reaches gets its first child hidden and its Button enabled. Saved star
 * icons can also be lit on each card. When isoneVOnce is true, only cards[1] unlocks, and only if
 * currency covers oneVoneCost. Any of three "yes" flags then unlocks every card.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockChilds : MonoBehaviour
{

    [System.Serializable]
    public class StarData
    {
        public int starsRequiredPerChapter;
        public int earnedStar;
    }
    /// <summary>
    /// starData[i] gives the threshold for cards[i], so it needs at least as many entries as cards.
    /// </summary>
    public StarData[] starData;

    public GameObject[] cards;
    public bool chkStarsOnCard;
    public int oneVoneCost;
    public Text coinTextfield,starTextField;
    int temp;
    public bool isoneVOnce = false;

    private void OnEnable()
    {
        
        coinTextfield.text = RGSK.PlayerData.GetCurrency().ToString();
        starTextField.text = PlayerPrefs.GetInt(GameConstant.availablestars).ToString();
        
    }
    void Start()
    {
        if (!isoneVOnce)
        {
            if (PlayerPrefs.GetInt(GameConstant.selectedChapter) == 1)
            {
            for (int i = 0; i < cards.Length; i++)
            {

                // Cards below the threshold keep whatever state the scene gave them; nothing locks
                // them here.
                if (GameConstant.TotalStars >= starData[i].starsRequiredPerChapter)
                {
                    cards[i].transform.GetChild(0).gameObject.SetActive(false);
                    cards[i].GetComponent<Button>().interactable = true;
                }
                if (chkStarsOnCard)
                {
                    // The saved count picks how many leading children of the card's last child to
                    // activate; for example, 2 turns on children 0 and 1.
                    temp = PlayerPrefs.GetInt(GameConstant.episode + i + GameConstant.star, 0);

                    for (int c = 0; c < temp; c++)
                    {
                        cards[i].transform.GetChild(cards[i].transform.childCount - 1).GetChild(c).gameObject.SetActive(true);
                    }
                    cards[i].transform.GetChild(cards[i].transform.childCount - 1).gameObject.SetActive(true);
                }

            }
            }
            
            
        }
        else
        {
            // isoneVOnce is always true in this branch, and cards needs an element at index 1.
            if (isoneVOnce && RGSK.PlayerData.GetCurrency() >= oneVoneCost)
            {
                cards[1].transform.GetChild(0).gameObject.SetActive(false);
                cards[1].GetComponent<Button>().interactable = true;
            }
        }
        // This check runs after either branch, so these flags override the star and cost checks.
        if (PlayerPrefs.GetString(GameConstant.unlockAllepisode, "no") == "yes" || PlayerPrefs.GetString(GameConstant.unlockAllepisode_stunt, "no") == "yes" || PlayerPrefs.GetString(GameConstant.unlockEverything, "no") == "yes")
        {
            unlockallEpisdoes();
        }
        
        
    }

    public void unlockallEpisdoes()
    {
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].transform.GetChild(0).gameObject.SetActive(false);
            cards[i].GetComponent<Button>().interactable = true;
        }
    }


}
