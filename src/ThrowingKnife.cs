using UnityEngine;

public class ThrowingKnife : MonoBehaviour, Shootable
{
    public void shoot()
    {
        // Each call adds another copy of this knife at its current position.
        Instantiate(gameObject);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
