using UnityEngine;

/// <summary>
/// Instantiate gameObjects from this class.
/// Every building gameobject will be child to the planet.
/// This script also act as a singleton.
/// </summary>
public class Builder : MonoBehaviour {
    /// <summary>
    /// Set by the first Builder to start; Build itself never reads it.
    /// </summary>
    static Builder instance;

    /// <summary>
    /// Check for instance of the builder.
    /// If it does not exist, this one becomes the instance.
    /// </summary>
    private void Start() {
        if (instance == null) {
            instance = this;
        }
    }

    /// <summary>
    /// A static build function to spawn in new buildings.
    /// </summary>
    /// <param name="buildingPrefab">string, the name of the prefab. </param>
    public static void Build(string buildingPrefab) {
        // Loads the prefab by name from a Resources "Prefabs" folder and parents it to the object
        // named "earth"; a wrong name makes Resources.Load return null.
        Instantiate(Resources.Load("Prefabs/"+buildingPrefab),GameObject.Find("earth").transform);
    }
}
