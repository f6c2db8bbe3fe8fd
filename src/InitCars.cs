/*
 * Sets up a race. It restarts the music with a random level track and swaps the scene's car for
 * the one picked in Garage. It then spawns one bot per Track.bots_type entry in a grid beside and
 * ahead of the player. A countdown from start_t runs on CenterText. When the countdown passes
 * zero, it sets the static is_start and enables the player's PlayerControl and every bot's
 * CarBotAI.
 */
using UnityEngine;

public class InitCars : MonoBehaviour
{
    public Transform[] bot_car_types = new Transform[0];
    Transform player;
    Transform[] bots;
    public static bool is_start = false;
    float t1 = 0;
    float start_t = 4.0f;
    void screenShoote()
    {
        // Only in the Windows editor: saves a screenshot under a random name and schedules itself
        // again in 2 seconds, so once called it repeats.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Application.CaptureScreenshot(Application.persistentDataPath + "/screen" + Random.Range(0, 11111).ToString() + ".png");
            Invoke("screenShoote", 2);
        }
    }
    void Start()
    {
        is_start = false;
        if (FindObjectOfType<MyMusic>())
        {
            // Random.Range with ints excludes the upper bound, so this picks Level_1 to Level_3.
            FindObjectOfType<MyMusic>().Reload("Level_"+Random.Range(1,4));
        }
      
        
        
        bots = new Transform[Track.bots_type.Count];

        if (Garage.selected_car)
        {
            print(Random.value);
            // Colliders go off before Destroy, which is deferred to the end of the frame, so the
            // old car cannot collide with the new one spawned in its place.
            foreach (Collider col in FindObjectOfType<MoveCar>().transform.GetComponentsInChildren<Collider>())
            {
                col.enabled = false;
            }
            Vector3 p_last = FindObjectOfType<MoveCar>().transform.position;
            Quaternion r_last = FindObjectOfType<MoveCar>().transform.rotation;
            Destroy(FindObjectOfType<MoveCar>().transform.gameObject);
            Transform new_car = (Transform)Instantiate(Garage.selected_car, p_last, r_last);
            new_car.rigidbody.useGravity = true;
            player = new_car;


            // The camera follows the new car's rigidbody instead of the destroyed one.
            FindObjectOfType<CameraFollowCar>().target = player.rigidbody;
        }
        else
        {
            player = FindObjectOfType<MoveCar>().transform;
        }
        player.GetComponent<PlayerControl>().enabled = true;
        player.GetComponent<CarBotAI>().enabled = false;
        Vector3 new_pos = Vector3.zero;
        // Bots fill a row to the player's right, then every 2nd, 3rd or 5th bot starts a new row
        // further ahead. With fewer than 7 bots: i=0 sits 10 right, i=1 sits 15 ahead, i=2 sits 15
        // ahead and 10 right, and i=3 sits 30 ahead.
        for (int i = 0; i < Track.bots_type.Count; i++)
        {
            if (Track.bots_type.Count < 7)
            {
                new_pos += player.right * 10;
                if ((i + 1) % 2 == 0)
                {
                    new_pos = player.forward * 15 * (i + 1) / 2;
                }
            }
            else if (Track.bots_type.Count < 10)
            {
                new_pos += player.right * 5;
                if ((i + 1) % 3 == 0)
                {
                    new_pos = player.forward * 15 * (i + 1) / 3;
                }
            }
            else
            {
                new_pos += player.right * 3;
                if ((i + 1) % 5 == 0)
                {
                    new_pos = player.forward * 10 * (i + 1) / 5;
                }

            }
            // With no bot prefabs set, the bots are clones of the player car.
            if (bot_car_types.Length == 0)
            {
                bots[i] = (Transform)Instantiate(player,
                                     player.position + new_pos, player.rotation);
            }
            else
            {
                bots[i] = (Transform)Instantiate(bot_car_types[Random.Range(0, bot_car_types.Length)],
                                     player.position + new_pos, player.rotation);
            }
            // Both controllers stay off until the countdown ends.
            bots[i].GetComponent<PlayerControl>().enabled = false;
            bots[i].GetComponent<CarBotAI>().enabled = false;
        }

        
        GameObject.Find("CenterText").GetComponent<tk2dTextMesh>().text = string.Empty + start_t;
    }
    void SetRandomColor(Transform car)
    {
        // The listed body and wheel parts must exist under these exact names, or the lookups fail.
        Material new_mat = new Material(car.FindChild("adskaya_tachila").FindChild("Line005").renderer.material);
        // Picks a mostly red, blue or green tint: one channel falls in 0.8..1, the other two in
        // 0..0.2, and the alpha is kept.
        switch (Random.Range(0, 3))
        {
            case 0:
                new_mat.color = new Color(Random.Range(0.8f, 1), Random.Range(0, 0.2f),Random.Range(0, 0.2f),
                    new_mat.color.a);
                break;
            case 1:
                new_mat.color = new Color(Random.Range(0f, 0.2f), Random.Range(0, 0.2f),
                    Random.Range(0.8f, 1), new_mat.color.a);
                break;
            case 2:
                new_mat.color = new Color(Random.Range(0f, 0.2f), Random.Range(0.8f, 1),
                    Random.Range(0, 0.2f), new_mat.color.a);
                break;
        }
        car.FindChild("adskaya_tachila").FindChild("Line005").renderer.material = new_mat;
        car.FindChild("adskaya_tachila").FindChild("Line004").renderer.material = new_mat;
        car.FindChild("adskaya_tachila").FindChild("Box015").renderer.material = new_mat;

        car.FindChild("wheelBR").FindChild("wheel").FindChild("wheel").FindChild("Cylinder04").renderer.material = new_mat;
        car.FindChild("wheelFR").FindChild("wheel").FindChild("wheel").FindChild("Cylinder07").renderer.material = new_mat;

        car.FindChild("wheelBL").FindChild("wheel").FindChild("wheel").FindChild("Cylinder05").renderer.material = new_mat;
        car.FindChild("wheelFL").FindChild("wheel").FindChild("wheel").FindChild("Cylinder06").renderer.material = new_mat;
    }
    // Update is called once per frame
    void Update()
    {
        t1 += Time.deltaTime;
        
        // The centre label is cleared 3 seconds after the start.
        if (t1 > start_t + 3 && GameObject.Find("CenterText"))
        {
            GameObject.Find("CenterText").GetComponent<tk2dTextMesh>().text = string.Empty;
        }
        if (is_start)
        {
            return;
        }

        // The cast truncates, so the label counts 3, 2, 1 and shows GO! in the last second. For
        // example, at t1 = 3.5, 4 - 3.5 = 0.5 becomes 0.
        if ((int)(start_t - t1) == 0)
        {
            GameObject.Find("CenterText").GetComponent<tk2dTextMesh>().text = "GO!";
        }
        else if (GameObject.Find("CenterText"))
        {
            GameObject.Find("CenterText").GetComponent<tk2dTextMesh>().text =
                string.Empty + (int)(start_t - t1);
        }
        else
        {
            // Without a CenterText object, the countdown is skipped by jumping past start_t.
            t1 = start_t + 1;
        }
        if (t1 > start_t)
        {
            is_start = true;

            player.GetComponent<PlayerControl>().enabled = true;
            for (int i = 0; i < bots.Length; i++)
            {
                bots[i].GetComponent<CarBotAI>().enabled = true;
            }
        }
    }
}
