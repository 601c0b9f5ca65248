/*
 * A holdable sword with no attack: Pickup makes its Rigidbody kinematic and massless, parents it
 * to the picker and places it beside them; Drop reverses those changes.
 */
using UnityEngine;

public class Sword : MonoBehaviour, Pickupable
{
    public void Drop()
    {
        transform.GetComponent<Rigidbody>().isKinematic = false;
        transform.GetComponent<Rigidbody>().mass = 1;
        transform.parent = null;
    }

    public GameObject Pickup(GameObject upPicker)
    {
        // Kinematic while held so physics does not pull it off its parent.
        gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;
        gameObject.transform.GetComponent<Rigidbody>().mass = 0;
        gameObject.transform.parent = upPicker.transform;
        gameObject.transform.position = upPicker.transform.position + upPicker.transform.TransformDirection(Vector3.right) + new Vector3(0, 0.7f, 0);
        gameObject.transform.rotation = Quaternion.identity;
        return gameObject;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {   

    }

    

    
}
