using UnityEngine;

/// <summary>
/// It is a database just to see what are the value in each item, it
/// is shared in all items.
/// </summary>
[System.Serializable]
public class ItemData
{
    /// <summary>
    /// Serializable, so Unity can store and edit it as a field of components.
    /// </summary>
    public int itemNo;
    public string itemName;
    public string itemDes;

    public int costCurrency;
    public float costAmount;
    public int sellCurrency;
    public int sellAmount;
    public int consumable;

    public int itemFunc;
    public float funcValue;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
