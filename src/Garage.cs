/*
 * Runs the car showroom: buttons step through colour and model, and each change rebuilds the
 * displayed car in the same pose. The chosen prefab is kept in the static selected_car, which
 * InitCars uses to replace the player's car in the race scene. Models 2 and 3 carry a price and a
 * PlayerPrefs ownership key. While that key reads 0, the price is shown and the buy button
 * replaces the play button. Buying deducts the price from the stored Balance, sets the key to 1
 * and rebuilds to bring back the play button.
 */
using UnityEngine;

public class Garage : MScene
{
    const int car_clr_yellow = 0;
    const int car_clr_blue = 1;
    const int car_clr_orange = 2;
    const int car_clr_violet = 3;
    public Transform play_btn;
    public Transform bay_btn;
    /// <summary>
    /// Holds the prefab picked from a colour array, not the spawned display instance.
    /// </summary>
    public static Transform selected_car;
    public Transform[] car1_colors;
    public Transform[] car2_colors;
    public Transform[] car3_colors;
    public Transform[] car4_colors;


    int cur_color = 0;
    int cur_model = 0;
    int car_prise = 0;
    string cur_car = string.Empty;
    // Use this for initialization
    void Start()
    {
        getButton("PlayBtn").onDown = delegate(MButton a)
        {
            Application.LoadLevel("Levels");
        };
        getButton("BayBtn").onDown = delegate(MButton a)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved balance only a
            // price of 0 passes.
            if (PlayerPrefs.GetInt("Balance") >= car_prise)
            {
                PlayerPrefs.SetInt("Balance", PlayerPrefs.GetInt("Balance") - car_prise);
                PlayerPrefs.SetInt(cur_car, 1);
                BuildCar();
            }
            else
            {
                GameObject.Find("NeedMoney").GetComponent<ShowLabel>().Show("Need Money!", 2);
            }
        };
        QualitySettings.shadowDistance = 20;
        // Gravity is off so the display car does not fall.
        transform.FindChild("car").GetComponent<Rigidbody>().useGravity = false;
        BuildCar();
        getButton("Up1Btn").onDown = delegate(MButton a)
        {
            cur_color++;
            // Wraps by car1_colors' length for every model, so each other colour array needs at
            // least that many entries.
            if (cur_color >= car1_colors.Length)
            {
                cur_color = 0;
            }
            BuildCar();
        };
        getButton("Up2Btn").onDown = delegate(MButton a)
        {
            cur_model++;
            // The model index wraps between 0 and 1.
            if (cur_model >= 2)
            {
                cur_model = 0;
            }
            BuildCar();
        };
        getButton("Dwn1Btn").onDown = delegate(MButton a)
        {
            cur_color--;
            if (cur_color < 0)
            {
                cur_color = car1_colors.Length - 1;
            }
            BuildCar();
        };
        getButton("Dwn2Btn").onDown = delegate(MButton a)
        {
            cur_model--;
            if (cur_model < 0)
            {
                cur_model = 1;
            }
            BuildCar();
        };
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.FindChild("car"))
        {
            transform.FindChild("car").localRotation *= Quaternion.AngleAxis(
                Time.deltaTime * 5, transform.FindChild("car").up);
        }
        if (transform.FindChild("garage"))
        {
            transform.FindChild("garage").localRotation *= Quaternion.AngleAxis(
                Time.deltaTime * 5, transform.FindChild("car").up);
        } 
    }

    Transform BuildCar()
    {
        Vector3 p_last = transform.FindChild("car").position;
        Quaternion r_last = transform.FindChild("car").rotation;
        // Colliders are disabled first because Destroy takes effect at the end of the frame, and
        // the new car spawns in the same place.
        foreach (Collider col in transform.GetComponentsInChildren<Collider>())
        {
            col.enabled = false;
        }
        Destroy(transform.FindChild("car").gameObject);

        Transform new_car = null;
        GameObject.Find("CarPrise").GetComponent<ShowLabel>().Show(string.Empty,0);
        play_btn.gameObject.SetActive(true);
        bay_btn.gameObject.SetActive(false);

        if (cur_model == 3)
        {
            cur_car = "car_ar_evalible";
            car_prise = 3000;
            if (PlayerPrefs.GetInt(cur_car) == 0)
            {
                GameObject.Find("CarPrise").GetComponent<ShowLabel>().Show("$" +
                    car_prise,-1);
                play_btn.gameObject.SetActive(false);
                bay_btn.gameObject.SetActive(true);
            }
            new_car = (Transform)Instantiate(car4_colors[cur_color]);
            selected_car = car4_colors[cur_color];
        }
        if (cur_model == 2)
        {
            cur_car = "car_must_evalible";
            car_prise = 1000;
            if (PlayerPrefs.GetInt(cur_car) == 0)
            {
                GameObject.Find("CarPrise").GetComponent<ShowLabel>().Show("$" +
                    car_prise,-1);
                play_btn.gameObject.SetActive(false);
                bay_btn.gameObject.SetActive(true);
            }
            new_car = (Transform)Instantiate(car3_colors[cur_color]);
            selected_car = car3_colors[cur_color];
        }
        if (cur_model == 1)
        {
            new_car = (Transform)Instantiate(car2_colors[cur_color]);
            selected_car = car2_colors[cur_color];
        }
        // Any model other than 1, 2 or 3 falls back to the first car array.
        if (!new_car)
        {
            new_car = (Transform)Instantiate(car1_colors[cur_color]);
            selected_car = car1_colors[cur_color];
        }
        if (new_car)
        {
            // Renamed so that later FindChild("car") calls reach this car.
            new_car.name = "car";
            // Both driving scripts are switched off so the showroom car takes no player or bot
            // input.
            new_car.GetComponent<PlayerControl>().enabled = false;
            new_car.GetComponent<CarBotAI>().enabled = false;
            new_car.position = p_last;
            new_car.rotation = r_last;
            new_car.rigidbody.useGravity = false;

            new_car.parent = transform;
        }
        return new_car;
    }
}
