using UnityEngine;

public class LOADLvl : MonoBehaviour
{
    void Start()
    {
        // This loads the race scene stored in Track.lvl_name.
        Application.LoadLevel(Track.lvl_name);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
