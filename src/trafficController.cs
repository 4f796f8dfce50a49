/*
 * Sets a traffic car's z velocity to trafficCarsSpeed every frame and leaves the physics-driven x
 * and y velocity unchanged.
 */
using UnityEngine;

public class trafficController : MonoBehaviour
{
    private Rigidbody rb;
    public float trafficCarsSpeed = 10f;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        rb.velocity = new Vector3(rb.velocity.x, rb.velocity.y, trafficCarsSpeed);
    }
}
