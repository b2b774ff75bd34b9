using System.Collections.Generic;
using StateManagement;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// GameManager handles all the data and objects between scenes, usually with the Dont_Destroy_Onload attached.
/// </summary>
public class GameManager : MonoBehaviour {
    /// <summary>
    /// Singleton for this class
    /// </summary>
    public static GameManager instance;
    /// <summary>
    /// Current player money
    /// </summary>
    public float Money;
    /// <summary>
    /// Current amount of player semiconductors
    /// </summary>
    public int Semiconductors;
    /// <summary>
    /// Current production multiplier
    /// </summary>
    public int productionIncrease;
    /// <summary>
    /// In-game timer that makes switches to HIGHSCORE STATE when reaches 0
    /// </summary>
    public float gameLimitTimer;
    /// <summary>
    /// List of <see cref="Building"/>scriptableobjects, that holds data for Factory buildings
    /// </summary>
    public Building[] factory;
    /// <summary>
    /// List of <see cref="Building"/>scriptableobjects, that holds data for Store buildings
    /// </summary>
    public Building[] store;
    /// <summary>
    /// List of <see cref="Building"/>scriptableobjects, that holds data for Office buildings
    /// </summary>
    public Building[] office;
    /// <summary>
    /// List of standard values(cost) of factory buildings
    /// </summary>
    public float[] factoryStdCost;
    /// <summary>
    /// List of standard values(cost) of store buildings
    /// </summary>
    public float[] storeStdCost;
    /// <summary>
    /// List of standard values(cost) of office buildings
    /// </summary>
    public float[] officeStdCost;
    [SerializeField] private float timeoutTimer = 0.0f;
    /// <summary>
    /// The menu scene that is tagged to this script in Unity, as string
    /// </summary>
    public string Scene;
    /// <summary>
    /// Number of total generated semiconductors during the current run
    /// </summary>
    public int totalSemiconductors;
    [SerializeField] private GameObject endgameUI;
    public float morale;

    /// <summary>
    /// Our start function, sets up the singleton and keeps it alive between scenes
    /// </summary>
    private void Start() {
        // Inactivity timeout is 120 seconds at start, but any key resets it to 50 in Update.
        timeoutTimer = 120.0f;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked; 
        // A second GameManager destroys itself, so only the instance builds starting buildings and
        // resets costs.
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
            return;
        }
        
        // Resets first too, as the assets keep the costs that the last round raised.
        ResetBuildingCost();
        // The starting buildings are paid for from Money, so it must cover their cost.
        BuildOnStart();
        // Runs after BuildOnStart, so costs raised by the starting purchases are reset to
        // standard.
        ResetBuildingCost();
        
    }

    /// <summary>
    /// When buying/destroying a building, we check for the existance of a certain building. If there is, it
    /// will either decrease or increase moral.
    /// </summary>
    /// <param name="building">string, building prefab name</param>
    public void CheckMorale(string building) {
        if(building == "Factory") { morale -= 0.1f; }
        if (building == "Office") { morale += 0.1f; }
        if (building == "Store") { morale += 0.1f; }
        // Clamps after adjusting, so morale stays within 0.1 to 2.
        morale = Mathf.Clamp(morale, 0.1f, 2);
    }
    /// <summary>
    /// Resets the cost of every building
    /// </summary>
    private void ResetBuildingCost() {
        // Loops over the cost arrays' lengths, so each building array must be at least as long as
        // its cost array.
        for (int i = 0; i < factoryStdCost.Length; i++) {
            factory[i].cost = factoryStdCost[i];
        }

        for (int i = 0; i < storeStdCost.Length; i++) {
            store[i].cost = storeStdCost[i];
        }

        for (int i = 0; i < officeStdCost.Length; i++) {
            office[i].cost = officeStdCost[i];
        }
    }

    /// <summary>
    /// This class handles the ingame timers, either managing ingame timer or timeout(Inactivity).
    /// </summary>
    private void Update() {

        // Both timers only run in Game state, so menu and tutorial time never counts.
        if(StateManager.GetState() == StateManager.GameState.Game) {
            timeoutTimer -= Time.deltaTime;
        }
        if (StateManager.GetState() == StateManager.GameState.Game) {
            gameLimitTimer -= Time.deltaTime;
        }

        // Holding any key keeps resetting the timeout, in every state.
        if (Input.anyKey) { timeoutTimer = 50.0f; }
        if(timeoutTimer <= 0.0f) {
            // Reloads the menu scene and removes this persistent manager so a fresh one takes
            // over.
            SceneManager.LoadScene(Scene);
            Destroy(gameObject);
        }
        // Stays true once reached, so Highscore state and the end UI are reapplied every frame.
        if(gameLimitTimer <= 0) {
            StateManager.SetState(StateManager.GameState.Highscore);
            endgameUI.SetActive(true);
        }
    }
    /// <summary>
    /// Build base buildings, to give player assets to start with
    /// </summary>
    void BuildOnStart() {
        // Each Build runs BuildingObject's purchase logic, charging Money and shifting morale.
        Builder.Build("prefab_Store");
        Builder.Build("prefab_Factory");
    }
}
