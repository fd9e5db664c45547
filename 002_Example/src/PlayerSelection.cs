/*
 * Shows either a price or a select button for the wrestler currently browsed under PlayerPrefs
 * clipno, and lets the player select an owned wrestler or buy one with TotalCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSelection : MonoBehaviour
{
    public GameObject[] cost;
    public GameObject[] playerselect;
    // Start is called before the first frame update
    void Start()
    {
        // Wrestler 0 is marked as owned on every start, so one wrestler is always selectable.
        PlayerPrefs.SetInt("wrestler0",1);
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayerPrefs.GetInt("wrestler"+PlayerPrefs.GetInt("clipno"))==1)
        {
            cost[PlayerPrefs.GetInt("clipno")].SetActive(false);
            playerselect[PlayerPrefs.GetInt("clipno")].SetActive(true);
        }
        else
        {
              cost[PlayerPrefs.GetInt("clipno")].SetActive(true);
            playerselect[PlayerPrefs.GetInt("clipno")].SetActive(false);
        }
    }
    public void buyselect()
    {
        if(PlayerPrefs.GetInt("wrestler"+PlayerPrefs.GetInt("clipno"))==1)
        {
            PlayerPrefs.SetInt("selectedplayer",PlayerPrefs.GetInt("clipno"));
           MatchManagerScript.mms.MainMenu();
        }
        else if(PlayerPrefs.GetInt("TotalCoins")>MatchManagerScript.mms.playercost[PlayerPrefs.GetInt("clipno")])
        {
             // The check is strictly greater, so with 500 coins and a price of 500 the purchase is
             // refused.
             PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")-MatchManagerScript.mms.playercost[PlayerPrefs.GetInt("clipno")]);
             PlayerPrefs.SetInt("wrestler"+PlayerPrefs.GetInt("clipno"),1);

        }
         else
        {
            Debug.Log("not enough coins");
             MatchManagerScript.mms.DonthaveCoins();
        }
    }

}
