/*
 * A carriable staff that fires: Pickup and Drop toggle its Rigidbody and parent as the other held
 * items do, and shoot clones the scene's Projectile object at the first child's position.
 */
using UnityEngine;

public class Staff : MonoBehaviour, Pickupable, Shootable
{
    private float speed = 25;
    
    public GameObject Pickup(GameObject upPicker)
    {
        gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
        gameObject.transform.GetComponent<Rigidbody>().mass = 0;
        gameObject.transform.parent = upPicker.transform;
        // One unit toward the picker's local right, then 0.7 up in world space rather than local.
        gameObject.transform.position = upPicker.transform.position + upPicker.transform.TransformDirection(Vector3.right) + new Vector3(0, 0.7f, 0);
        gameObject.transform.rotation = Quaternion.identity;
        return gameObject;
    }

    public void Drop()
    {
        transform.GetComponent<Rigidbody>().isKinematic = false;
        transform.GetComponent<Rigidbody>().mass = 1;
        transform.parent = null;
    }

    public void shoot()
    {
        GameObject projectile = Instantiate(GameObject.Find("Projectile"), transform.GetChild(0).transform.position, Quaternion.identity);
        projectile.transform.Translate(Vector3.forward * 1 * Time.deltaTime);
        // Clones last five seconds.
        Destroy(projectile, 5.0f);
    }

    private void OnTriggerEnter(Collider other)
    {

    }
}
