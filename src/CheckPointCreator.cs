using UnityEngine;

/// <summary>
/// While inside a checkpoint's area, a left click makes that checkpoint the only active one.
/// </summary>
public class CheckPointCreator : MonoBehaviour {

    public bool triggerWithPlayer;
    Collider checkPointCollider;
    private CheckPoint checkPoint;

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

        // checkPoint is the checkpoint that the player is in, set by CheckPointEnter.
        checkPoint.ActiveCheckPoint();
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == "CheckPoint")
        {
            CheckPointEnter(c.GetComponent<CheckPoint>());
            checkPointCollider = c;
        }
    }

    void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "CheckPoint")
        {
            CheckPointExit(c.GetComponent<CheckPoint>());
            checkPointCollider = null;
        }
    }

    /// <summary>
    /// Called by the trigger callbacks, passing the checkpoint that was entered.
    /// </summary>
    void CheckPointEnter(CheckPoint c)
    {
        triggerWithPlayer = true;
        checkPoint = c;
    }

    void CheckPointExit(CheckPoint c)
    {
        triggerWithPlayer = false;
        checkPoint = null;
    }
}
