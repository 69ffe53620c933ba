/*
 * Holds inspector-set price, status and description data for one item.
 */
using UnityEngine;

public class ItemEntity : MonoBehaviour {
    public int itemID;
    public int price;
    public string status = "No";
    public string description = "null";
}
