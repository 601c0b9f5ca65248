/*
 * Items that fire when the player presses Fire1 while holding them.
 */
using UnityEngine;
public interface Shootable
{
    void shoot();
}
