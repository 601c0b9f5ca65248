/*
 * Controls the player: Update moves, strafes and turns the body from input axes, jumps only when
 * vertical speed is near zero, polls for death, then handles Drop and Fire1 for a held item.
 * Touching a Pickupable with empty hands picks it up; firing uses its Shootable or else throws it.
 * Health changes rewrite the HealthText label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterMovement : MonoBehaviour, IHasHealth
{
    public float health { get; set; }
    private float speed = 10, jumpStrength = 450000000, rotateSensitivity = 200;
    /// <summary>
    /// Set together on pickup and cleared together in drop; the flag guards every use of
    /// itemInHand.
    /// </summary>
    private bool isItemInHand = false;
    private GameObject itemInHand;
    // Start is called before the first frame update
    void Start()
    {
        health = 200;
        GameObject.Find("HealthText").GetComponent<Text>().text = "Health: " + health;
       
    }

    private void OnTriggerEnter(Collider col)
    {
        col.gameObject.name.Equals("Terrain");
        
    }
    

    void OnCollisionEnter(Collision collision){
        Pickupable p = collision.gameObject.GetComponent<Pickupable>();

        // Only one item is held; further touches are ignored until it is dropped.
        if ((p != null) && !isItemInHand)        
        {
            itemInHand = p.Pickup(gameObject);
            isItemInHand = true;
        }
        
        
    }
    // Update is called once per frame
    void Update()
    {
        
        bool airborne = checkForAirborne();

        
        
            float rotation = Input.GetAxis("Horizontal");
            float translation = Input.GetAxis("Vertical");
            float strafe = Input.GetAxis("HorizontalStrafe");

            if (Input.GetButtonDown("Jump") && !airborne) {
                GetComponent<Rigidbody>().AddForce(transform.TransformDirection(Vector3.up) * jumpStrength);
            }

            transform.Translate(0, 0, translation * Time.deltaTime * speed);
            transform.Translate(strafe * Time.deltaTime * speed, 0, 0);
            transform.Rotate(0, rotation * Time.deltaTime * rotateSensitivity, 0);

            // Polled every frame, so the player is removed on the first Update after health
            // reaches zero or below.
            die();

        if (Input.GetButtonDown("Drop") && isItemInHand)
        {
            drop();
        }
        if(Input.GetButtonDown("Fire1") && isItemInHand)
        {
            shoot();
        }
    }

    public void takeDamage(float amount)
    {
        health -= amount;
        GameObject.Find("HealthText").GetComponent<Text>().text = "Health: " + health;
    }
    public void heal(float amount)
    {
        health += amount;
        GameObject.Find("HealthText").GetComponent<Text>().text = "Health: " + health;
    }

    public void die()
    {
        if (health <= 0)
        {
            Destroy(gameObject);
            Text gameOverText = GameObject.Find("GameOver").GetComponent<Text>();
            gameOverText.enabled = true;
            // Runs on the GameOver text because this object is being destroyed and its own
            // coroutines would stop with it.
            gameOverText.StartCoroutine(terminate());
        }
    }

    IEnumerator terminate()
    {
        yield return new WaitForSeconds(5f);
        Application.Quit();
    }

    private bool checkForAirborne()
    {
        // Example: a vertical speed of 0.0005 counts as grounded, 0.5 as airborne.
        if (GetComponent<Rigidbody>().velocity.y <= 0.001f && GetComponent<Rigidbody>().velocity.y >= -0.001f) return false;
        else return true;
    }
    private void drop()
    {
        itemInHand.GetComponent<Pickupable>().Drop();
        itemInHand = null;
        isItemInHand = false;
    }

    private void shoot()
    {
        Shootable s = itemInHand.GetComponent<Shootable>();
        if(s != null) s.shoot(); else throwItem();
    }

    private void throwItem()
    {
        // Kept aside because drop sets itemInHand to null.
        GameObject itemThrown = itemInHand;
        drop();
        itemThrown.AddComponent<Rigidbody>();
        // Pushes 250 up and 1000 forward along the player's local axes, converted to world space.
        itemThrown.GetComponent<Rigidbody>().AddForce(transform.TransformDirection(new Vector3(0, 250, 1000)));
        //via https://docs.unity3d.com/ScriptReference/Rigidbody.AddForce.htm


    }

}
