/*
 * Lets a log pile be carried and burned: Pickup freezes its Rigidbody and parents it to the
 * picker, Drop restores physics and unparents it, and ignite swaps it for a copy of the scene's
 * Fire object.
 */
using UnityEngine;

public class Logs : MonoBehaviour, Pickupable, Ignitable
{
    public void Drop()
    {
        transform.GetComponent<Rigidbody>().isKinematic = false;
        transform.GetComponent<Rigidbody>().mass = 1;
        transform.parent = null;
    }

    public void ignite()
    {
        Debug.Log("Ignited");
        GameObject fire = Instantiate(GameObject.Find("Fire"), transform.position, transform.rotation);
        Destroy(gameObject);
        Destroy(fire, 75.0f);
    }

    public GameObject Pickup(GameObject upPicker)
    {

        gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
        gameObject.transform.GetComponent<Rigidbody>().mass = 0;
        gameObject.transform.parent = upPicker.transform;
        // Placed 1.1 right and 0.7 up in the picker's local axes.
        gameObject.transform.position = upPicker.transform.position + upPicker.transform.TransformDirection(new Vector3(1.1f,0,0) + new Vector3(0, 0.7f, 0));
        gameObject.transform.rotation = Quaternion.identity;
        return gameObject;
    }


}
