using System;
using StateManagement;
using UnityEngine;

/// <summary>
/// This class handles the instatiated Building's logic, such as cost, and production logic.
/// </summary>
public class BuildingObject : MonoBehaviour {
    /// <summary>
    /// The building this gameobject holds as reference, this helps to get the cost, and production values
    /// </summary>
    public Building building;
    /// <summary>
    /// Per-object fields kept for the inspector; the shared Building asset holds the live cost and
    /// curve.
    /// </summary>
    [SerializeField] private float buyCurveIncrement = 0.0f;
    [SerializeField] private float productionTimer;
    [SerializeField] private int moneyBlock;
    [SerializeField] private UnityEngine.UI.Image timerImage;
    [SerializeField] private int standardCost;
    /// <summary>
    /// Awake function, we call PostGameManagerinitialize() here, as soon as the building is instantiated.
    /// </summary>
    private void Awake() {
        PostGameManagerinitialize();
    }

    /// <summary>
    /// If the gameobjects productiontimer is higher than the building's productionInvokeTimer, attempt to produce.
    /// </summary>
    private void Update() {
        // The timer keeps accumulating outside the Game state, so the first production after the
        // tutorial can fire on the first Game frame.
        productionTimer += Time.deltaTime;
        if (productionTimer >= building.productionInvokeTimer && StateManager.GetState() == StateManager.GameState.Game) {
            Produce();
        }
    }

    /// <summary>
    /// Handles building production logic.
    /// Does not go through if the building costs money we can't afford.
    /// </summary>
    void Produce() {
        // Resetting first means a thrown exception below still restarts the cycle.
        productionTimer = 0.0f;
        if (GameManager.instance == null) { throw new Exception("Error! GameManager is null"); }

        // Money is gained only while semiconductors reach the moneyBlock threshold.
        if (GameManager.instance.Semiconductors >= moneyBlock) {
            GameManager.instance.Money += building.moneyGain;
        }
        if (building.semicondGain > 0) {
            // Score adds semicondGain scaled by morale plus 3% of moneyGain per production point,
            // truncated; e.g. gain 10, morale 1.2, moneyGain 50, productionIncrease 4 gives 12 + 6
            // = 18.
            GameManager.instance.totalSemiconductors += Mathf.RoundToInt(building.semicondGain*GameManager.instance.morale) + (int)(building.moneyGain*(0.03f*GameManager.instance.productionIncrease));
        }
        // A consuming building (gain zero or negative) stops here when stock is below moneyBlock,
        // so it does not drain further.
        if (building.semicondGain <= 0 && GameManager.instance.Semiconductors < moneyBlock) { return; }
        GameManager.instance.Semiconductors += Mathf.RoundToInt(building.semicondGain);
    }
    /// <summary>
    /// Since this function is called post GameManager.start(), we can make changes to the GameManager before
    /// the beginning of Run time.
    /// 
    /// Should the player not have enough money to buy the building, we destroy the building before RunTime.
    ///
    /// Otherwise we continue the function and input expected values into the Building's GO.
    /// </summary>
    void PostGameManagerinitialize() {
        // Destroy is deferred, so the return is needed to keep the rest of setup from charging the
        // player.
        if(GameManager.instance.Money < building.cost) { Destroy(gameObject); return; }

        // Morale changes once per successful purchase, before the cost is deducted.
        if (building.name == "Factory") {
            GameManager.instance.CheckMorale("Factory");
        }
        if (building.name == "Store") {
            GameManager.instance.CheckMorale("Store");
        }
        if (building.name == "Office") {
            GameManager.instance.CheckMorale("Office");
        }

        GameManager.instance.Money -= building.cost;
        name = building.name;
        gameObject.AddComponent<SpriteRenderer>().sprite = building.sprite;
        // Places the building at a random whole-degree angle around the planet centre.
        transform.RotateAround(GameObject.Find("earth").transform.position, Vector3.forward,UnityEngine.Random.Range(0,360));
        GameManager.instance.productionIncrease += building.productionIncrease;
        // Compounds the shared asset's cost for every later purchase; e.g. cost 100 with increment
        // 0.1 becomes 110, then 121.
        building.cost *= 1 + building.buyCurveIncrement;        
    }
}
