using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/*
 * GameManager utilisé pour la gestion des checkpoints et pour les pop d'ecran 
*/
/// <summary>
/// Handles the pause and end screens and keeps only one checkpoint active at a time.
/// </summary>
public class GameManager : MonoBehaviour {

    public Material mat;

    public CanvasGroup PauseMenu;
	public CanvasGroup GUI_Game;
	public CanvasGroup END_Game;

    List<CheckPoint> listCheckpoint = new List<CheckPoint>();

    int shroomPoints;


	// Use this for initialization
	void Start () 
    {
        // Active obj if not actived
        if (PauseMenu.gameObject.activeSelf == false)
        {
            // The pause menu object is switched on so that it is hidden by alpha and not by being
            // inactive; Update checks its alpha.
            PauseMenu.gameObject.SetActive(true);
			
			Cursor.visible = false;
        }
        HidePauseMenu();
		HideEndGame();

		
		
		// Active obj if not actived
		if(GUI_Game.gameObject.activeSelf == false)
		{
			GUI_Game.gameObject.SetActive(true);
		}

		
		
        // Get all checkpoints in the scene
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("CheckPoint"))
        {
            this.listCheckpoint.Add(g.GetComponent<CheckPoint>());
        }

		// The black screen starts see-through; TrapVortex fades it in and out during a respawn.
		GameObject.Find("BlackScreen").GetComponent<CanvasRenderer>().SetAlpha(0);
	}

    void Awake()
    {
        // Runs before Start and caps the frame rate at 60.
        Application.targetFrameRate = 60;
    }

	// Update is called once per frame
	void Update () 
    {
        if(Input.GetButtonDown("Pause"))
        {
            // The menu's alpha is used as the pause state, so the Pause button toggles between
            // paused and running.
            if(PauseMenu.alpha == 1)
            {
                Resume();
            }
            else
            {
                Pause();
            }
        }
    }
	
	public void endGame()
	{
		this.ShowEndGame();
	}

	public void ShowEndGame()
	{
		END_Game.alpha = 1;
        END_Game.interactable = true;
        END_Game.blocksRaycasts = true;
	}

	public void HideEndGame()
	{
		END_Game.alpha = 0;
		END_Game.interactable = false;
		END_Game.blocksRaycasts = false;
	}
	
	
    public void ShowPauseMenu()
    {
		Cursor.visible = true;

		// Locking and then unlocking the cursor in turn leaves it free to click the menu.
		Screen.lockCursor = true;
        Screen.lockCursor = false;
		
        PauseMenu.alpha = 1;
        PauseMenu.interactable = true;
        PauseMenu.blocksRaycasts = true;
    }

    public void HidePauseMenu()
    {
		Cursor.visible = false;

        PauseMenu.alpha = 0;
        PauseMenu.interactable = false;
        PauseMenu.blocksRaycasts = false;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        HidePauseMenu();
    }

    public void Pause()
    {
        // A time scale of zero stops physics and deltaTime-based motion until Resume sets it back
        // to 1.
        Time.timeScale = 0;
        ShowPauseMenu();
    }

    public void ClickOnQuitButton()
    {
        // Time scale is reset first, since it stays at zero after leaving the pause menu.
        Time.timeScale = 1;
        Application.Quit();
    }

    public void ClickOnHelpButton()
    {
        // The help scene is added on top of the current scene, so the game state stays loaded.
        SceneManager.LoadScene("help", LoadSceneMode.Additive);
    }

	public void ClickOnMainMenuButton()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("home");
	}

    /// <summary>
    /// Called through SendMessage from CheckPoint; turning all checkpoints off first leaves only
    /// the new one active.
    /// </summary>
    void changeCheckPoint(CheckPoint newCheckPoint)
    {
        // deactive All
        foreach(CheckPoint c in this.listCheckpoint)
        {
            c.DeactiveCheckPoint();
        }

        newCheckPoint.ActiveCheckPoint();
    }

    /// <summary>
    /// Called through SendMessage from PickUpShroom with the shroom's points.
    /// </summary>
    void PickShroom(int points)
    {
        this.shroomPoints += points;
        Debug.Log(this.shroomPoints);
    }
}
