using UnityEngine;

/// <summary>
/// This is a scriptable object, that defines a building.
/// Handled in Unity from create asset menu.
/// </summary>
[CreateAssetMenu(menuName = "New Building", fileName = "New Building")]
public class Building : ScriptableObject {
    /// <summary>
    /// Name of the building
    /// </summary>
    public new string name;
    /// <summary>
    /// Sprite/texture of the scriptable object
    /// </summary>
    public Sprite sprite;
    /// <summary>
    /// Description of the building
    /// </summary>
    public string description;
    /// <summary>
    /// The buildings buy cost
    /// </summary>
    public float cost;
    /// <summary>
    /// The timer between each invoke of building production/failure (addition/subtraction)
    /// </summary>
    public float productionInvokeTimer;
    /// <summary>
    /// The amount of Semiconductors that is subtracted/added per invoke
    /// </summary>
    public float semicondGain;
    /// <summary>
    /// The amount of money that is subtracted/added per invoke
    /// </summary>
    public float moneyGain;
    /// <summary>
    /// The buildings production multiplier, which is later used for calculating semiconductor production and cost
    /// </summary>
    public int productionIncrease;
    /// <summary>
    /// The building buy curve, the fraction the cost increases per purchase
    /// </summary>
    public float buyCurveIncrement;
}
