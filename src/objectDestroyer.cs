/*
 * Destroys its object once it falls behind, in z, the scene object named dp, which is found by
 * name once in Start.
 */
using UnityEngine;

public class objectDestroyer : MonoBehaviour
{
    [HideInInspector]
    public GameObject destructionPoint;

    void Start()
    {
        destructionPoint = GameObject.Find("dp");
    }

    void Update()
    {
        if (transform.position.z < destructionPoint.transform.position.z)
        {
            Destroy(gameObject);
        }
    }
}
