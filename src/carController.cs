/*
 * Drives the car forward along z at carSpeed, steers it sideways by device tilt, and each frame
 * updates engine pitch, the speed and distance labels, and speed-up milestones. Hitting an object
 * tagged trafficCars removes that object and sets the game-over flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class carController : MonoBehaviour
{
    private Rigidbody rb;
    private float currentSpeed;
    private float pitch;
    public float acc ;
    public float topSpeed = 100f;
    public float carSpeed = 10f;
    public float turnSpeed = 10f;
    public static int distance;
    public float kacMetredeArtacak = 100f;
    public float hizArttirici = 1.1f;
    public Text speedText;
    public Text distanceText;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Speed in km/h plus 200, so at rest with topSpeed 100 the pitch is 2.
        currentSpeed = 200 + transform.GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
        pitch = currentSpeed / topSpeed;
        transform.GetComponent<AudioSource>().pitch = pitch;

        distance = (int)transform.position.z;


        if (distance > kacMetredeArtacak)
        {
            // The threshold doubles each time, so with defaults the speed-ups come after passing
            // 100, 200 and 400 metres, each multiplying carSpeed by 1.1.
            kacMetredeArtacak = kacMetredeArtacak + kacMetredeArtacak;
            carSpeed = carSpeed * hizArttirici ;

        }

        speedText.text = "SPEED: " + (int)(transform.GetComponent<Rigidbody>().velocity.magnitude * 3.6f);
        distanceText.text = "DISTANCE: " + distance + "m";

        smartPhoneController();

    }

    void smartPhoneController()
    {
        
        // A tilt of 0.4 on x gives a sideways velocity of 10, while the vertical velocity is kept
        // so gravity still acts.
        acc = Input.acceleration.x * 25;
        rb.velocity = new Vector3(acc, rb.velocity.y, carSpeed);
        
    }

    void pcOrMacController()
    {
        rb.velocity = new Vector3(0, rb.velocity.y, carSpeed);

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            rb.velocity = new Vector3(-turnSpeed, rb.velocity.y, carSpeed);
        }

        else if (Input.GetKey(KeyCode.RightArrow))
        {
            rb.velocity = new Vector3(turnSpeed, rb.velocity.y, carSpeed);
        }
    }
    void OnCollisionEnter(Collision collision) //carpisma olayı
    {

        if (collision.gameObject.tag == "trafficCars")
        {
            Destroy(collision.gameObject);
            gameManager.gameOverBool = true;
        }

    }
}
