/*
 * Builds a grid of city tiles on demand from one pooled prefab. Start spawns the first tile and
 * hands it to both the enemy and the player. Neighbours are placed one tileSize step away:
 * direction 0 is -z, 1 is -x, 2 is +z and 3 is +x, and a new tile's entrance is always the
 * opposite side (index + 2 mod 4). PickNewTileTypeAndSpawnIt rolls random exits and turns on a
 * matching child layout. CheckCreateExits and GetRandomExitTile link tiles to neighbours through
 * CityTile's exit slots, spawning a neighbour only where a slot is empty.
 */
using UnityEngine;

public class TileControl : MonoBehaviour {
    public ProtoEnemy protoEnemy;
    public ProtoPlayer protoPlayer;

    /// <summary>
    /// Most recently spawned tile. Start sets it, and CheckCreateExits overwrites it with each
    /// neighbour it spawns.
    /// </summary>
    private Transform currentTile;
    public Transform tilePrefab;

    private float testInstantiateTimer;
    /// <summary>
    /// Scratch array with one slot per direction 0..3: -1 marks the entrance, 1 an exit and 0 a
    /// wall. Because it is a field, every call to PickNewTileTypeAndSpawnIt overwrites it.
    /// </summary>
    private int[] portalTemp = new int[4];

    /// <summary>
    /// World distance between neighbouring tile centres along x or z.
    /// </summary>
    public float tileSize = 5f;

    /// <summary>
    /// One generator is shared by all the exit rolls; the parameterless constructor seeds it from
    /// the clock.
    /// </summary>
    private System.Random randy = new System.Random();

    // Use this for initialization
	void Start () {
        ObjectPool.CreatePool(tilePrefab);
        currentTile = tilePrefab.Spawn();
        // The first tile gets entrance 0 and a null entrance tile, because no tile precedes it.
        currentTile.GetComponent<CityTile>().SetEntrancePortal(0, null);
        protoEnemy.SetCurrentTile(currentTile);
        protoPlayer.SetCurrentTile(currentTile);
        currentTile.GetComponent<CityTile>().EnemyHasBeenToTile();
	}

    /// <summary>
    /// Picks the type of the new tile and spawns the building.
    /// </summary>
    /// <returns>The new tile reference.</returns>
    /// <param name="entrancePortalID">Entrance portal I.</param>
    /// <param name="entranceTile">Entrance tile.</param>
    /// <param name="spawnPosition">Spawn position.</param>
    private Transform PickNewTileTypeAndSpawnIt(int entrancePortalID, Transform entranceTile, Vector3 spawnPosition)
    {
        Transform newTile;
        int numExits = 0;

        newTile = tilePrefab.Spawn(spawnPosition);
        // Clear all four slots, then mark the entrance with -1 so the random pass below skips it.
        for (int i = 0; i <= 3; i++)
        {
            portalTemp[i] = 0;
        }
        portalTemp[entrancePortalID] = -1;

        //For 4 portal exits, determine if tile is present
        for (int i = 0; i <= 3; i++)
        {
            if (portalTemp[i] != -1)
            {
                // Each non-entrance side independently becomes an exit with chance 1/2. For
                // example, entrance 0 with draws 1, 0, 1 gives {-1,1,0,1} and numExits 2.
                portalTemp[i] = randy.Next(2);
                if (portalTemp[i] == 1) numExits++;
            }
        }

        //If the tile is unsolveable, create an exit that makes it solvable
        if (numExits == 0)
        {
            // The forced exit is the side opposite the entrance, which gives a straight
            // pass-through. For example, entrance 1 gets exit 3.
            switch (entrancePortalID)
            {
                case 0:
                    portalTemp[2] = 1;
                    break;
                case 1:
                    portalTemp[3] = 1;
                    break;
                case 2:
                    portalTemp[0] = 1;
                    break;
                case 3:
                    portalTemp[1] = 1;
                    break;
            }
            numExits++;
        }

        //Convert to word for testing
        int myTestWord = 0;
        // Packs the slots into decimal digits, with slot 0 as thousands down to slot 3 as units.
        // The entrance (-1) also counts as open, so {-1,1,0,1} becomes 1101.
        if (portalTemp[0]!= 0) myTestWord += 1000;
        if (portalTemp[1]!= 0) myTestWord += 100;
        if (portalTemp[2]!= 0) myTestWord += 10;
        if (portalTemp[3]!= 0) myTestWord += 1;

        // The entrance plus at least one exit means two to four sides are open. All eleven such
        // patterns appear in the branches below, so each reachable word turns on exactly one child
        // layout.
        if (myTestWord == 1010)
        {
            Transform child = newTile.Find("StraightTile1010");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 101)
        {
            Transform child = newTile.Find("StraightTile0101");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 111)
        {
            Transform child = newTile.Find("StraightTile0111");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 11)
        {
            Transform child = newTile.Find("StraightTile0011");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 1011)
        {
            Transform child = newTile.Find("StraightTile1011");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 1001)
        {
            Transform child = newTile.Find("StraightTile1001");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 1101)
        {
            Transform child = newTile.Find("StraightTile1101");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 1100)
        {
            Transform child = newTile.Find("StraightTile1100");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 1111) //All
        {
            Transform child = newTile.Find("StraightTile1111");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 1110)
        {
            Transform child = newTile.Find("StraightTile1110");
            child.gameObject.SetActive(true);
        }
        if (myTestWord == 110)
        {
            Transform child = newTile.Find("StraightTile0110");
            child.gameObject.SetActive(true);
        }

        //Set the new tile's entrance portal
        newTile.GetComponent<CityTile>().SetEntrancePortal2ForLightmappedTiles(portalTemp, null, entrancePortalID, numExits);

        return newTile;
    }

    /// <summary>
    ///Check whether exits are necessary and creates them if needed
    /// </summary>
    /// <param name="tile">Tile.</param>
    public void CheckCreateExits(Transform tile)
    {
        // Spawns a neighbour only where the portal info is 1 and no exit tile is linked yet.
        // Calling this again on the same tile therefore spawns nothing new.
        for (int i = 0; i <= 3; i++)
        {
            //If there's a portal and no exits
            if ((tile.GetComponent<CityTile>().GetPortalInfo(i) == 1) && (tile.GetComponent<CityTile>().GetExitTile(i) == null))
            {
                Vector3 myPos = Vector3.zero;
                int myEntranceTileID = 0;

                // Offset and opposite entrance per direction. For example, exit 1 from a tile at
                // (10,0,0) with tileSize 5 spawns at (5,0,0) with entrance 3.
                switch(i)
                {
                    case 0:
                        myPos = tile.position + tileSize * new Vector3(0, 0, -1);
                        myEntranceTileID = 2;
                        break;

                    case 1:
                        myPos = tile.position + tileSize * new Vector3(-1, 0, 0);
                        myEntranceTileID = 3;
                        break; 

                    case 2:
                        myPos = tile.position + tileSize * new Vector3(0, 0, 1);
                        myEntranceTileID = 0;
                        break;

                    case 3:
                        myPos = tile.position + tileSize * new Vector3(1, 0, 0);
                        myEntranceTileID = 1;
                        break;                        
                }

                // Overwrites the shared currentTile, so after the loop it holds the last neighbour
                // spawned here.
                currentTile = tilePrefab.Spawn(myPos);
                currentTile.GetComponent<CityTile>().SetEntrancePortal(myEntranceTileID, tile);
                // Linking the exit slot is what stops a second tile from being spawned on this
                // side later.
                tile.GetComponent<CityTile>().SetExitTile(i, currentTile);
            }
        }
    }



    /// <summary>
    /// Moves through a random exit, spawning the neighbour if it is missing, and marks the returned
    /// tile as visited by the enemy. Next(numExits) draws an index in [0, numExits), and GetExitID
    /// turns that index into the direction used below. With numExits 0, Next returns 0.
    /// </summary>
    public Transform GetRandomExitTile(Transform tile)
    {
        CityTile cityTileComponent = tile.GetComponent<CityTile>();
        //pick random exit
        int numExits = cityTileComponent.GetNumExits();

        int randomID = randy.Next(numExits);
        int randomExitID = tile.GetComponent<CityTile>().GetExitID(randomID);


        //if exit is NULL, make a new exit in that direction
        if (cityTileComponent.GetExitTile(randomExitID) == null)
        {
            Vector3 myPos = Vector3.zero;
            int myEntranceTileID = 0;

            // Same direction-to-offset and opposite-entrance mapping as in CheckCreateExits.
            switch(randomExitID)
            {
                case 0:
                    myPos = tile.position + tileSize * new Vector3(0, 0, -1);
                    myEntranceTileID = 2;
                    break;

                case 1:
                    myPos = tile.position + tileSize * new Vector3(-1, 0, 0);
                    myEntranceTileID = 3;
                    break; 

                case 2:
                    myPos = tile.position + tileSize * new Vector3(0, 0, 1);
                    myEntranceTileID = 0;
                    break;

                case 3:
                    myPos = tile.position + tileSize * new Vector3(1, 0, 0);
                    myEntranceTileID = 1;
                    break;                        
            }

            Transform newTile = tilePrefab.Spawn(myPos);
            newTile.GetComponent<CityTile>().SetEntrancePortal(myEntranceTileID, tile);
            newTile.GetComponent<CityTile>().EnemyHasBeenToTile();
            // Linking the new tile means later picks of this direction reuse it instead of
            // spawning another.
            cityTileComponent.SetExitTile(randomExitID, newTile);
            return newTile;
        }
        else //return exit after marking it as discovered
        {
            Transform exitTile = cityTileComponent.GetExitTile(randomExitID);
            exitTile.GetComponent<CityTile>().EnemyHasBeenToTile();
            return exitTile;
        }
    }

    void Update()
    {
    }
}
