/*
 * Drives level selection and per-level setup for a one-scene game. Progress is kept in PlayerPrefs
 * keys such as "unlock", "lastLevel", "Reload", "Next" and "tube", so it survives scene reloads.
 * Start pauses time and refreshes the lock icons from "unlock", then either replays the stored
 * level or picks which canvas to show from those flags. OnLevelCount configures a level by writing
 * static fields on ColliderObject and BoxScript, toggling scenery through ColliderObject.instance,
 * and resuming time. nextLevel and on_lvl_unlock advance "unlock", write the flags, and reload
 * scene 0 so that Start reads them again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class scene2 : MonoBehaviour
{

    /// <summary>
    /// Static, so it belongs to the type rather than to this component. OnLevelClickd is the only
    /// method here that writes it.
    /// </summary>
    public static int currentlevel = 1;


    /// <summary>
    /// Indexed by level number. updateLevelScene reads locks with the same index, so locks needs at
    /// least as many entries as lvls.
    /// </summary>
    public lvl[] lvls;
    public Text levelValue;
    public Text peopleValue;
    public GameObject[] locks;
    public GameObject nextBtn;
    public GameObject homeBtn;
    public GameObject instruction1;
    public GameObject instruction2;
    public GameObject next;
    public GameObject close;
    public GameObject instructionPanel;
    public Canvas LevelCanvas;
    public Canvas MenuCanvas;
    public SpriteRenderer Smoke, buliding1, tunnel, House, House1, House2, House3, House4;
    /// <summary>
    /// Number of people each level requires, from 3 at level 0 to 52 at level 8. OnLevelCount
    /// copies the chosen value into ColliderObject.levelCount and then into BoxScript.peopleCount.
    /// </summary>
    int level0Count = 3, level1Count = 6, level2Count = 10, level3Count = 15, level4Count = 21, level5Count = 27, level6Count = 35, level7Count = 43, level8Count = 52;
    bool canvasOn = true;


    /// <summary>
    /// Set in Start, so it is null until this component's Start has run.
    /// </summary>
    public static scene2 instance { get; set; }


    
    void Start()
    {
        // Freezes time-scaled movement until OnLevelCount sets timeScale back to 1. Start relies
        // on ColliderObject.instance already being set, because the lines below dereference it.
        Time.timeScale = 0;

        instance = this;
        
            
        // Matches the house order that case 0 and case 10 use.
        House.sortingOrder = 16;
        ColliderObject.instance.tunnel.SetActive(false);

        ColliderObject.instance.Smoke.SetActive(false);

       

        // Enabled here because the loop in updateLevelScene starts at index 1 and never touches
        // level 0.
        lvls[0].GetComponent<Button>().interactable = true;
        updateLevelScene();


        
            // PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install neither branch
            // replays a level. nextLevel sets "Reload" to 1, which makes the stored level run
            // again immediately after the reload.
            if (PlayerPrefs.GetInt("Reload") == 1)
            {
                OnLevelCount(PlayerPrefs.GetInt("lastLevel"));
            }
            // "Next" is written as 1 by both nextLevel and on_lvl_unlock. When it is 1 the level
            // canvas is shown; otherwise the menu canvas is shown.
            if (PlayerPrefs.GetInt("Next") == 1)
            {
                PlayerPrefs.SetInt("Next", 1);
                LevelCanvas.enabled = true;
                MenuCanvas.enabled = false;
            }
            else
            {
                LevelCanvas.enabled = false;
                MenuCanvas.enabled = true;
    }

    }





    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Marks the current level complete, may unlock one more level, and reloads scene 0. The
    /// PlayerPrefs values written here are the only state that carries across the load.
    /// </summary>
    public void nextLevel()
    {
        PlayerPrefs.SetInt("Reload", 1);

        // Both keys read as 0 if they were never written.
        int unlockLevelIndex = PlayerPrefs.GetInt("unlock");
        int lastLevel = PlayerPrefs.GetInt("lastLevel");

        if (unlockLevelIndex < lvls.Length)
        {


            // Unlock advances only when the finished level is at or beyond the highest unlocked
            // index, so replaying an older level does not unlock another. Example: unlock 2 with
            // lastLevel 2 becomes 3, while unlock 3 with lastLevel 1 stays 3.
            if (unlockLevelIndex <= lastLevel)
            {
                unlockLevelIndex++;

                PlayerPrefs.SetInt("unlock", unlockLevelIndex);

            }

            BoxScript.instance.MenuCanvas.sortingOrder = 3;
            LevelCanvas.enabled = false;
            MenuCanvas.enabled = true;
            PlayerPrefs.SetInt("Next", 1);
            print("level count : " + PlayerPrefs.GetInt("lastLevel"));
            print("Unlock count : " + PlayerPrefs.GetInt("unlock"));
            // Only nextLevel writes "levelComplete"; on_lvl_unlock does not.
            PlayerPrefs.SetInt("levelComplete", 1);

            // Loads build index 0.
            SceneManager.LoadScene(0);
        }

        // Reached whether or not the block above ran. When unlock equals 9, the next button is
        // swapped for the home button.
        if (unlockLevelIndex == 9)
        {
            nextBtn.SetActive(false);
            homeBtn.SetActive(true);
        }
    }


    /// <summary>
    /// Applies the same unlock step and scene-0 reload as nextLevel. It does not set "Reload" or
    /// "levelComplete", so after the load Start replays a level only if "Reload" was already 1.
    /// </summary>
    public void on_lvl_unlock()
    {

        int unlockLevelIndex = PlayerPrefs.GetInt("unlock");
        int lastLevel = PlayerPrefs.GetInt("lastLevel");

        if (unlockLevelIndex < lvls.Length)
        {


            if (unlockLevelIndex <= lastLevel)
            {
                unlockLevelIndex++;

                PlayerPrefs.SetInt("unlock", unlockLevelIndex);

            }

            BoxScript.instance.MenuCanvas.sortingOrder = 3;
            LevelCanvas.enabled = false;
            MenuCanvas.enabled = true;
            PlayerPrefs.SetInt("Next", 1);

            SceneManager.LoadScene(0);
        }

        if (unlockLevelIndex == 9)
        {
            nextBtn.SetActive(false);
            homeBtn.SetActive(true);
        }






    }

    /// <summary>
    /// Only records the choice and updates the label; OnLevelCount is what actually sets up the
    /// level.
    /// </summary>
    public void OnLevelClickd(int level)
    {
        currentlevel = level;
        // For example, level 3 shows "Level :3".
        levelValue.text = "Level :" + currentlevel.ToString();





    }
    /// <summary>
    /// Unlocks every button whose index is at most "unlock" and locks the rest. Example: with
    /// unlock 2, buttons 1 and 2 are open and their lock icons hidden, while 3 onward are locked.
    /// </summary>
    public void updateLevelScene()
    {

        int unlockLevelIndex = PlayerPrefs.GetInt("unlock");
        for (int i = 1; i < lvls.Length; i++)
        {

            if (i <= unlockLevelIndex)
            {
                lvls[i].GetComponent<Button>().interactable = true;
                locks[i].SetActive(false);

            }
            else
            {
                lvls[i].GetComponent<Button>().interactable = false;
                locks[i].SetActive(true);

            }

        }

    }
    /// <summary>
    /// Values 0 to 8 set up playable levels; 9 and 10 step through the instruction panel. Every
    /// value, including one with no matching case, then runs the shared tail. That tail copies
    /// whatever ColliderObject.levelCount holds into BoxScript.peopleCount and the label.
    /// </summary>
    public void OnLevelCount(int level)
    {
        switch (level)
        {
            case 0:
                // Level 0 keeps time frozen unless the "tube" branch below resumes it. Unlike
                // levels 1 to 8, it leaves waitingForNextSpawn unchanged.
                Time.timeScale = 0;
                ColliderObject.levelCount = level0Count;
                BoxScript.peopleCount = level0Count;
                BoxScript.spawnFlag = true;
                // "tube" reads 0 on the first play of level 0, which opens the instruction panel.
                // It is then set to 1, so later plays of level 0 take this first branch and start
                // at once.
                if (PlayerPrefs.GetInt("tube") == 1)
                {
                    ColliderObject.instance.House.SetActive(true);
                    ColliderObject.instance.House1.SetActive(true);
                    ColliderObject.instance.House2.SetActive(true);
                    ColliderObject.instance.House3.SetActive(true);
                    ColliderObject.instance.House4.SetActive(true);

                    ColliderObject.instance.Smoke.SetActive(true);
                    House.sortingOrder = 16;
                    House1.sortingOrder = 7;
                    House2.sortingOrder = 12;
                    House3.sortingOrder = 7;
                    House4.sortingOrder = 10;
                    Smoke.sortingOrder = 6;
                    ColliderObject.instance.congratulationPanel.SetActive(false);
                    ColliderObject.instance.replayPanel.SetActive(false);
                    ColliderObject.instance.tunnel.SetActive(true);

                    // Time resumes only in this branch. On the first play it stays at 0 until case
                    // 10 closes the instructions.
                    Time.timeScale = 1;
                }
                else if (PlayerPrefs.GetInt("tube") == 0)
                {
                    // Written before the panel shows, so leaving mid-instructions still skips them
                    // on the next play.
                    PlayerPrefs.SetInt("tube", 1);


                    ColliderObject.instance.tunnel.SetActive(false);
                    instructionPanel.SetActive(true);

                    ColliderObject.instance.House.SetActive(false);
                    ColliderObject.instance.House1.SetActive(false);
                    ColliderObject.instance.House2.SetActive(false);
                    ColliderObject.instance.House3.SetActive(false);
                    ColliderObject.instance.House4.SetActive(false);
                    ColliderObject.instance.Smoke.SetActive(false);

                    ColliderObject.instance.congratulationPanel.SetActive(false);
                    ColliderObject.instance.replayPanel.SetActive(false);

                }
                // Applies to both "tube" branches.
                tunnel.sortingOrder = 3;
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                LevelCanvas.sortingOrder = 20;
                // Level 0 uses 1.2. Levels 1 to 8 rise by 0.5 each, from 1.5 to 5.
                BoxScript.speed = 1.2f;


                break;
            case 1:
                ColliderObject.levelCount = level1Count;
                BoxScript.speed = 1.5f;
                // The spawn wait is the scene's wait less the level's step. Example: with a wait
                // of 3, level 3 gives 1.75, however often it is picked.
                BoxScript.instance.waitingForNextSpawn = BoxScript.instance.baseWaitingForNextSpawn - 0.5f;


                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                // Levels 1 to 8 draw the smoke at order 0, while level 0 and case 10 use 6.
                Smoke.sortingOrder = 0;
                ColliderObject.instance.congratulationPanel.SetActive(false);
                ColliderObject.instance.replayPanel.SetActive(false);
                Time.timeScale = 1;
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                break;
            case 2:
                ColliderObject.levelCount = level2Count;
                BoxScript.speed = 2f;
                // The subtracted step is 0.5 at level 1, then 1 at level 2, and grows by 0.25 per
                // level up to 2.5 at level 8. Example: with a base wait of 4, level 8 gives 1.5.
                BoxScript.instance.waitingForNextSpawn = BoxScript.instance.baseWaitingForNextSpawn - 1f;

                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                Smoke.sortingOrder = 0;
                ColliderObject.instance.congratulationPanel.SetActive(false);
                ColliderObject.instance.replayPanel.SetActive(false);
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                Time.timeScale = 1;


                break;
            case 3:
                ColliderObject.levelCount = level3Count;
                BoxScript.speed = 2.5f;
                BoxScript.instance.waitingForNextSpawn = BoxScript.instance.baseWaitingForNextSpawn - 1.25f;


                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                Smoke.sortingOrder = 0;
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                ColliderObject.instance.congratulationPanel.SetActive(false);
                ColliderObject.instance.replayPanel.SetActive(false);
                Time.timeScale = 1;

                break;
            case 4:
                ColliderObject.levelCount = level4Count;
                BoxScript.speed = 3f;
                BoxScript.instance.waitingForNextSpawn = BoxScript.instance.baseWaitingForNextSpawn - 1.5f;


                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                Smoke.sortingOrder = 0;
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                ColliderObject.instance.congratulationPanel.SetActive(false);
                ColliderObject.instance.replayPanel.SetActive(false);
                Time.timeScale = 1;


                break;
            case 5:
                ColliderObject.levelCount = level5Count;
                BoxScript.speed = 3.5f;
                BoxScript.instance.waitingForNextSpawn = BoxScript.instance.baseWaitingForNextSpawn - 1.75f;


                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                Smoke.sortingOrder = 0;
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                ColliderObject.instance.congratulationPanel.SetActive(false);
                ColliderObject.instance.replayPanel.SetActive(false);
                Time.timeScale = 1;


                break;
            case 6:
                ColliderObject.levelCount = level6Count;
                BoxScript.speed = 4f;
                BoxScript.instance.waitingForNextSpawn = BoxScript.instance.baseWaitingForNextSpawn - 2f;

                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                Smoke.sortingOrder = 0;
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                ColliderObject.instance.congratulationPanel.SetActive(false);
                ColliderObject.instance.replayPanel.SetActive(false);
                Time.timeScale = 1;


                break;
            case 7:
                ColliderObject.levelCount = level7Count;
                BoxScript.speed = 4.5f;
                BoxScript.instance.waitingForNextSpawn = BoxScript.instance.baseWaitingForNextSpawn - 2.25f;

                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                Smoke.sortingOrder = 0;
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                ColliderObject.instance.congratulationPanel.SetActive(false);
                ColliderObject.instance.replayPanel.SetActive(false);
                Time.timeScale = 1;

                break;
            case 8:
                ColliderObject.levelCount = level8Count;
                BoxScript.speed = 5f;
                BoxScript.instance.waitingForNextSpawn = BoxScript.instance.baseWaitingForNextSpawn - 2.5f;


                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                Smoke.sortingOrder = 0;
                BoxScript.instance.MenuCanvas.sortingOrder = 0;
                ColliderObject.instance.congratulationPanel.SetActive(false);
                ColliderObject.instance.replayPanel.SetActive(false);
                Time.timeScale = 1;
                break;
            // Second instruction page: hides the first page and the next button, then shows the
            // second. No level values change here, so the tail reapplies the current
            // ColliderObject.levelCount.
            case 9:

                instruction1.SetActive(false);
                instruction2.SetActive(true);
                next.SetActive(false);

                break;

            // Closes the instructions and shows the same scenery and sorting orders as the "tube"
            // branch of case 0, then resumes time.
            case 10:
                MenuCanvas.enabled = true;
                instructionPanel.SetActive(false);

                ColliderObject.instance.House.SetActive(true);
                ColliderObject.instance.House1.SetActive(true);
                ColliderObject.instance.House2.SetActive(true);
                ColliderObject.instance.House3.SetActive(true);
                ColliderObject.instance.House4.SetActive(true);

                ColliderObject.instance.Smoke.SetActive(true);
                ColliderObject.instance.tunnel.SetActive(true);
                House.sortingOrder = 16;
                House1.sortingOrder = 7;
                House2.sortingOrder = 12;
                House3.sortingOrder = 7;
                House4.sortingOrder = 10;
                Smoke.sortingOrder = 6;
                // Uses 2 here, compared with 0 in the level cases and 3 before a reload in
                // nextLevel.
                BoxScript.instance.MenuCanvas.sortingOrder = 2;
                Time.timeScale = 1;
                break;

        }
        // The people to deliver always equal the level's target. Example: level 2 gives 10 for
        // both values.
        BoxScript.peopleCount = ColliderObject.levelCount;
        BoxScript.spawnFlag = true;
        // Stores the level, which Start later replays when "Reload" is 1, and its speed, which
        // screen 10 lowers. nextLevel also compares the level with "unlock". 9 and 10 belong to
        // level 0, which case 0 has already stored.
        if (level < 9)
        {
            PlayerPrefs.SetInt("lastLevel", level);
            BoxScript.levelSpeed = BoxScript.speed;
        }



        Debug.Log("Level no " + level);

        // Shows the target count, for example "21" for level 4.
        peopleValue.text = ColliderObject.levelCount.ToString();
    }


}
