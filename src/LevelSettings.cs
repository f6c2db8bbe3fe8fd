/*
 * Drives the race setup screen. Three level buttons store the choice in Track.lvl_name. Arrow
 * buttons change the player and lap counts, which are held only as text in the PlayersText and
 * LapsText labels. Play charges Track.cur_prize_minus from the saved Balance, copies the lap count
 * into Track.loop_count, fills Track.bots_type with one entry per opponent and loads the Game
 * scene.
 */
using UnityEngine;

public class LevelSettings : MScene
{
    const float c_v = 0.7f;

    /// <summary>
    /// Greys all three buttons to 0.7 and hides each one's first child. It then restores white and
    /// the child for the button whose Level_i matches Track.lvl_name. With no match, all three stay
    /// grey.
    /// </summary>
    void AllLvlsOff()
    {
        GameObject.Find("Lvl3Btn").GetComponent<Renderer>().material.color = new Color(
            c_v, c_v, c_v, 1);
        GameObject.Find("Lvl2Btn").GetComponent<Renderer>().material.color = new Color(
            c_v, c_v, c_v, 1);
        GameObject.Find("Lvl1Btn").GetComponent<Renderer>().material.color = new Color(
            c_v, c_v, c_v, 1);
        GameObject.Find("Lvl1Btn").transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        GameObject.Find("Lvl2Btn").transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        GameObject.Find("Lvl3Btn").transform.GetChild(0).GetComponent<Renderer>().enabled = false;
        for (int i = 1; i < 4; i++)
        {
            if (Track.lvl_name.Equals("Level_" + i))
            {
                GameObject.Find("Lvl" + i + "Btn").GetComponent<Renderer>().material.color = new Color(
            1,1,1, 1);
                GameObject.Find("Lvl" + i + "Btn").transform.GetChild(0).GetComponent<Renderer>().enabled = true;
            }
        }
    }
    /// <summary>
    /// Each level click stores the name and refreshes the highlight at once.
    /// </summary>
    void SetLvlName(string name)
    {
        Track.lvl_name = name;
        AllLvlsOff();
    }

    // Use this for initialization
    void Start()
    {
        // Errors while setting up the level buttons are swallowed, so the Play and arrow buttons
        // below are still wired.
        try
        {
            AllLvlsOff();
            getButton("Lvl1Btn").onDown = delegate(MButton a)
            {
                SetLvlName("Level_1");
            };
            getButton("Lvl2Btn").onDown = delegate(MButton a)
            {
                SetLvlName("Level_2");
            };
            getButton("Lvl3Btn").onDown = delegate(MButton a)
            {
                SetLvlName("Level_3");
            };
        }
        catch (System.Exception)
        {
        }
        getButton("PlayBtn").onDown = delegate(MButton a)
        {
            PlayerPrefs.SetInt("Balance", PlayerPrefs.GetInt("Balance") -
                Track.cur_prize_minus);
            // Convert.ToInt32 parses the label text, so each label must hold a plain integer.
            Track.loop_count = System.Convert.ToInt32(
                GameObject.Find("LapsText").GetComponent<LabelUpUi>().text);
            Track.bots_type.Clear();
            // The player counts as one of the players, so a label of N gives N - 1 bots. For
            // example, a label of 5 adds 4 entries and InitCars spawns 4 bot cars.
            for (int i = 0; i < System.Convert.ToInt32(
                GameObject.Find("PlayersText").GetComponent<LabelUpUi>().text) - 1; i++)
            {
                Track.bots_type.Add(1);
            }
            Application.LoadLevel("Game");


        };
        getButton("Up1Btn").onDown = delegate(MButton a)
        {
            // The player count rises only while below 40 and falls only while above 2, keeping it
            // within 2..40. Laps are kept within 1..100 the same way.
            if (System.Convert.ToInt32(
                GameObject.Find("PlayersText").GetComponent<LabelUpUi>().text) < 40)
            {
                GameObject.Find("PlayersText").GetComponent<LabelUpUi>().text = string.Empty +
                    (System.Convert.ToInt32(
                    GameObject.Find("PlayersText").GetComponent<LabelUpUi>().text) + 1);
            }
           
        };
        getButton("Up2Btn").onDown = delegate(MButton a)
        {
            if (System.Convert.ToInt32(
                GameObject.Find("LapsText").GetComponent<LabelUpUi>().text) < 100)
            {
                GameObject.Find("LapsText").GetComponent<LabelUpUi>().text = string.Empty +
                    (System.Convert.ToInt32(
                    GameObject.Find("LapsText").GetComponent<LabelUpUi>().text) + 1);
            }
        };
        getButton("Dwn1Btn").onDown = delegate(MButton a)
        {
            if (System.Convert.ToInt32(
                GameObject.Find("PlayersText").GetComponent<LabelUpUi>().text) > 2)
            {
                GameObject.Find("PlayersText").GetComponent<LabelUpUi>().text = string.Empty +
                    (System.Convert.ToInt32(
                    GameObject.Find("PlayersText").GetComponent<LabelUpUi>().text) - 1);
            }
        };
        getButton("Dwn2Btn").onDown = delegate(MButton a)
        {
            if (System.Convert.ToInt32(
                GameObject.Find("LapsText").GetComponent<LabelUpUi>().text) > 1)
            {
                GameObject.Find("LapsText").GetComponent<LabelUpUi>().text = string.Empty +
                    (System.Convert.ToInt32(
                    GameObject.Find("LapsText").GetComponent<LabelUpUi>().text) - 1);
            }
        };
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
