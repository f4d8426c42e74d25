using UnityEngine;

/// <summary>
/// While inside a checkpoint's area, a left click makes that checkpoint the only active one.
/// </summary>
public class CheckPointCreator : MonoBehaviour {

    public bool triggerWithPlayer;
    Collider cp;
    private CheckPoint CP;

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0) && triggerWithPlayer)
        {
            ActivateCheckPoint();
        }
    }

    private void ActivateCheckPoint()
    {
        // Every active checkpoint is switched off first, so at most one stays active.
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("CheckPoint"))
        {
            if (g.GetComponent<CheckPoint>().currentlyActive == true)
            {
                g.GetComponent<CheckPoint>().DeactiveCheckPoint();
            }
        }

        // CP is the checkpoint that the player is in, set by CheckPointEnter.
        CP.ActiveCheckPoint();
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "CheckPoint")
        {
            CheckPointEnter(c.GetComponent<CheckPoint>());
            cp = c;
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "CheckPoint")
        {
            CheckPointExit(c.GetComponent<CheckPoint>());
            cp = null;
        }
    }

    /// <summary>
    /// Called by the trigger callbacks, passing the checkpoint that was entered.
    /// </summary>
    void CheckPointEnter(CheckPoint c)
    {
        triggerWithPlayer = true;
        CP = c;
    }

    void CheckPointExit(CheckPoint c)
    {
        triggerWithPlayer = false;
        CP = null;
    }
}
