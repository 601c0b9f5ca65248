/*
 * Flies along the main camera's forward direction taken at Start; on a trigger contact it destroys
 * itself unless the collider is named Tip or Staff, and ignites any Ignitable on that collider's
 * object or its parents.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    Vector3 direction;
    private float speed = 25;
    private float constantGravity = .0012f, currentGravity;

    private void OnTriggerEnter(Collider col)
    {
        if (!col.gameObject.name.Equals("Tip") && !col.gameObject.name.Equals("Staff")) Destroy(gameObject);
        igniteIfIgnitable(col);
    }

    private void igniteIfIgnitable(Collider col)
    {
        Ignitable i = col.gameObject.GetComponentInParent<Ignitable>();

        if (i != null)
        {
            i.ignite();
        }
    }

    private void LateUpdate()
    {
        transform.Translate(direction * speed * Time.deltaTime);
    }
    void Start()
    {
        currentGravity += constantGravity;
        this.direction = Camera.main.transform.forward;
    }
}
