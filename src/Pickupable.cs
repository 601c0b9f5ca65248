/*
 * Holdable items: Pickup attaches and returns the item, Drop releases it.
 */
using UnityEngine;
public interface Pickupable
{
    GameObject Pickup(GameObject upPicker);

    void Drop();
}
