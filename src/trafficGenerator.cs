/*
 * Moves itself along z at generalTrafficSpeed. Whenever it falls behind the generation point, it
 * jumps 20 units ahead into a random lane and spawns a random car there.
 */
using UnityEngine;

public class trafficGenerator : MonoBehaviour
{
    private Rigidbody rb;
    public GameObject[] cars;
    public GameObject generationPoint;
    public float[] linePos;

    public float generalTrafficSpeed = 10f;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        rb.velocity = new Vector3(0, 0, generalTrafficSpeed);

        if (transform.position.z < generationPoint.transform.position.z)
        {
            int rnd = Random.Range(0, cars.Length);

            // The lane and the car are chosen independently, and y comes from the chosen car
            // prefab, so each car keeps its own height.
            transform.position = new Vector3(linePos[Random.Range(0, linePos.Length)], cars[rnd].transform.position.y, transform.position.z + 20f);
            Instantiate(cars[rnd], transform.position, cars[rnd].transform.rotation);
        }
    }
}
