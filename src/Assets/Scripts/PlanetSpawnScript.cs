using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlanetSpawnScript : MonoBehaviour
{

    public float OuterGravityMutiplier;
    public float InnerGravityMultiplier;
    public float NumberOfPlanets;
    public float PlanetScaleMin;
    public float PlanetScaleMax;
    public float MapSize;

    public GameObject PlanetPrefab;

    int randSeed;

    List<Vector3> planetSpawns;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    //Establish planet stuff
    void Awake()
    {
        //Planets spawn on a grid of size 100, this is the random seed for the grid
        randSeed = UnityEngine.Random.Range(0, 1000);
        // Must exist before SpawnPlanets, which both checks and fills it.
        planetSpawns = new List<Vector3>();
        SpawnPlanets();
    }

    //Spawns the planets
    public void SpawnPlanets()
    {
        //Initialize grid seed
        UnityEngine.Random.InitState(randSeed);

        //Get player object
        GameObject player = GameObject.Find("PlayerObject");
        float mapSize = MapSize;
        float minScaleFactor = PlanetScaleMin;
        float maxScaleFactor = PlanetScaleMax;
        float scaleFactor;

        //Base map size around player
        float playerSpawnX = player.transform.position.x;
        float playerSpawnY = player.transform.position.y;
        // The spawn square is MapSize wide and centred on the player: a player at (0,0) with
        // MapSize 1000 gives -500 to 500 on both axes.
        float xMin = playerSpawnX - mapSize / 2;
        float xMax = playerSpawnX + mapSize / 2;
        float yMin = playerSpawnY - mapSize / 2;
        float yMax = playerSpawnY + mapSize / 2;

        //Set the grid spacing
        float gridSize = 100;

        //For how many planets are wanted
        for (int count = 0; count < NumberOfPlanets; count++)
        {
            //Setup random values for the planet and then instantiate it
            scaleFactor = UnityEngine.Random.Range(minScaleFactor, maxScaleFactor);
            // Values are drawn in the order scale, x, y, so a given seed always gives the same
            // layout.
            GameObject planet = Instantiate(PlanetPrefab);
            Vector3 spawn = new Vector3(UnityEngine.Random.Range(xMin, xMax), UnityEngine.Random.Range(yMin, yMax), 1);
            // Cells are keyed by the ceiling of each coordinate divided by 100: x of 150 and 199
            // both give 2, x of 100 gives 1. Each cell holds at most one planet.
            Vector3 gridCheck = new Vector3(Mathf.Ceil(spawn.x / gridSize), Mathf.Ceil(spawn.y / gridSize), 1);

            //Check to make sure a planet hasn't already been added to that spot
            while (planetSpawns.Contains(gridCheck))
            {
                // Redraws until a free cell turns up, so NumberOfPlanets must not exceed the
                // number of cells in the square, or this loop cannot finish.
                spawn = new Vector3(UnityEngine.Random.Range(xMin, xMax), UnityEngine.Random.Range(yMin, yMax), 1);
                gridCheck = new Vector3(Mathf.Ceil(spawn.x / gridSize), Mathf.Ceil(spawn.y / gridSize), 1);
            }

            //Place on map, register as current spawn, and scale the planet
            planet.transform.position = spawn;
            planetSpawns.Add(gridCheck);
            planet.transform.localScale = new Vector3(scaleFactor, scaleFactor, 1);
        }
    }
}
