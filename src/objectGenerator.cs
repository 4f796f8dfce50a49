/*
 * Builds the endless level ahead of a generation point. Five spawner markers each step forward
 * whenever they fall behind that point in z. Each step instantiates a random prefab from the
 * matching array at the marker's new position.
 */
using UnityEngine;

public class objectGenerator : MonoBehaviour
{
    public GameObject generationPoint;

    public GameObject[] roads;
    public GameObject roadSpawner;

    public GameObject[] buildings;
    public GameObject[] buildingsRight;
    public GameObject buildingSpawner;
    public GameObject buildingSpawnerRight;

    public GameObject[] roadSide;
    public GameObject roadSideSpawner;

    public GameObject[] bariyerler;
    public GameObject bariyerSpawn;

    void Start()
    {
    }

    void Update()
    {
        if (roadSpawner.transform.position.z < generationPoint.transform.position.z)
        {
            // A marker moves at most one 10-unit step per frame, so it trails a faster generation
            // point and catches up over later frames. For example, a marker at 40 with the point
            // at 55 spawns at 50 this frame and at 60 the next.
            roadSpawner.transform.position = new Vector3(roadSpawner.transform.position.x, roadSpawner.transform.position.y, roadSpawner.transform.position.z + 10f);
            // Random.Range with int arguments excludes the upper bound, so the index stays inside
            // the array, but an empty array throws here.
            Instantiate(roads[Random.Range(0, roads.Length)], roadSpawner.transform.position, transform.rotation);
        }

        if (roadSideSpawner.transform.position.z < generationPoint.transform.position.z)
        {
            roadSideSpawner.transform.position = new Vector3(roadSideSpawner.transform.position.x, roadSideSpawner.transform.position.y, roadSideSpawner.transform.position.z + 10f);
            Instantiate(roadSide[Random.Range(0, roadSide.Length)], roadSideSpawner.transform.position, transform.rotation);
        }

        if (buildingSpawner.transform.position.z < generationPoint.transform.position.z)
        {
            int rnd = Random.Range(0, buildings.Length);

            // Buildings take their x, y and rotation from the chosen prefab, so each prefab sets
            // its own placement, while z advances by the 30-unit building spacing.
            buildingSpawner.transform.position = new Vector3(buildings[rnd].transform.position.x, buildings[rnd].transform.position.y, buildingSpawner.transform.position.z + 30f);
            Instantiate(buildings[rnd], buildingSpawner.transform.position, buildings[rnd].transform.rotation);
        }

        if (buildingSpawnerRight.transform.position.z < generationPoint.transform.position.z)
        {
            int rndRight = Random.Range(0, buildingsRight.Length);

            buildingSpawnerRight.transform.position = new Vector3(buildingsRight[rndRight].transform.position.x, buildingsRight[rndRight].transform.position.y, buildingSpawnerRight.transform.position.z + 30f);
            Instantiate(buildingsRight[rndRight], buildingSpawnerRight.transform.position, buildingsRight[rndRight].transform.rotation);
        }

        if (bariyerSpawn.transform.position.z < generationPoint.transform.position.z)
        {
            // Barriers advance 10 units like road pieces and use this generator's rotation.
            bariyerSpawn.transform.position = new Vector3(bariyerSpawn.transform.position.x, bariyerSpawn.transform.position.y, bariyerSpawn.transform.position.z + 10);
            Instantiate(bariyerler[Random.Range(0, bariyerler.Length)], bariyerSpawn.transform.position, transform.rotation);
        }
    }
}
