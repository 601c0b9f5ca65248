using UnityEngine;

public class Tree : MonoBehaviour
{
	public GameObject logs;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter(Collider collision)
    {
        // Only objects with this exact name fell trees; a renamed projectile copy will not.
        if (collision.gameObject.name.Equals("Projectile(Clone)"))
        {

            Destroy(gameObject);
            // The logs spawn with the tree's position and rotation.
            Instantiate(logs, transform.position, transform.rotation);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
