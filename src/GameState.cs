/*
 * Holds the game's state in one persistent object that survives scene loads, counts dungeon levels
 * and turns state changes into pausing or UI calls. Awake keeps the first instance found, loads
 * the UI scene additively when none exists, and has the kept instance start a new level. SetState
 * tells the UI about the change, lifts the pause when leaving Paused and applies the new state's
 * effect. NextDungeon and Restart reload scene 1, whose own copy then drives the next level
 * through Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

public class GameState : MonoBehaviour {

    public enum CurrentGameState {
        Uninitialized,
        Intro,
        Playing,
        Paused,
        GameOver
    }

    public Enemy[] AllEnemies;
    public int[] LevelDifficulties; //How much difficulty each level starts at
    [HideInInspector]
    public bool restarted = false;

    /// <summary>
    /// Filled lazily by Instance and reused after that.
    /// </summary>
    private static GameState m_Singleton;




    private CurrentGameState currentState;

    private int currentLevel = -1;

    #region Unity
    void Awake()
    {
        // A reloaded dungeon scene brings its own copy: the kept GameState starts the level instead.
        if (Instance() != this)
        {
            Destroy(this.gameObject);
        }
        if (UIScreenManager.Instance() == null)
        {
            // Scene index 2 is loaded additively so the UI joins the current scene. It only loads
            // when no UIScreenManager can be found.
            SceneManager.LoadScene(2, LoadSceneMode.Additive);
        }
        Instance().NewLevel();
        DontDestroyOnLoad(this.gameObject);
    }

    #endregion

    #region Methods
    public static GameState Instance()
    {

        if (m_Singleton == null)
        {
            // The first lookup searches the scene, and later calls return the cached reference.
            m_Singleton = GameObject.FindObjectOfType<GameState>();
        }

        return m_Singleton;

    }

    public CurrentGameState GetState()
    {
        return currentState;
    }

    public void SetState(CurrentGameState newState)
    {
        // The state is stored before the comparison, so setting the current state again changes
        // nothing else.
        CurrentGameState previousState = currentState;
        currentState = newState;
        if (newState != previousState)
        {
            if (UIScreenManager.Instance() != null)
                UIScreenManager.Instance().NotifyGameStateChanged(newState);
            // Leaving Paused resets the time scale before the new state's own effect runs. This is
            // why going from Paused to GameOver still unfreezes time.
            switch (previousState)
            {
                case CurrentGameState.Paused:
                    SetPaused(false);
                    break;
            }

            switch (newState)
            {
                case CurrentGameState.Paused:
                    SetPaused(true);
                    break;
                case CurrentGameState.Playing:
                    break;
                case CurrentGameState.GameOver:
                    UIScreenManager.Instance().GameOver();
                    break;
            }
        }
    }

    void SetPaused(bool paused)
    {
        //Set speed of enemies and player to 0
        if (paused)
        {
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1f;
        }

        FindObjectOfType<UIScreenManager>().Pause(paused);
    }

    public void DoQuit()
    {
        Debug.Log("Quitting...");
        Application.Quit();
    }

    //Called by the next level object
    public void NextDungeon()
    {
        SceneManager.LoadScene(1);
    }

    public void NewLevel()
    {
        currentLevel++;
        FindObjectOfType<Dungeonizer>().Generate();
        SetState(CurrentGameState.Playing);
    }

    public int GetLevelCount()
    {
        return currentLevel;
    }


    /// <summary>
    /// Restarts the game from the first level
    /// </summary>
    public void Restart()
    {
        // Time.timeScale carries across scene loads, so leaving Paused resets it to 1 first or the
        // reloaded level would start frozen.
        SetState(CurrentGameState.Playing);
        restarted = true;
        Destroy(UIScreenManager.Instance().gameObject);
        Destroy(Player.Instance().gameObject);
        // NewLevel increments before it generates, so the first level is index 0.
        currentLevel = -1;
        SceneManager.LoadScene(1);
    }

    #endregion

    #region Helpers
    public int GetLevelDifficulty()
    {
        // Levels past the end of the table reuse its last entry. For example, with three entries,
        // level 5 gets the value at index 2.
        if (currentLevel > LevelDifficulties.Length - 1)
        {
            return LevelDifficulties[LevelDifficulties.Length - 1];
        }
        return LevelDifficulties[currentLevel];
    }

    void Update()
    {
        // Pauses/Unpauses the game
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape only switches between Playing and Paused. Intro and GameOver ignore it.
            if (currentState == CurrentGameState.Paused)
            {
                SetState(CurrentGameState.Playing);
            }
            else if(currentState == CurrentGameState.Playing)
            {
                SetState(CurrentGameState.Paused);
            }
        }
    }
    #endregion
}
