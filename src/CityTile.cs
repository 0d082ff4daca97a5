/*
 * Grows a branching chain of city tiles. Each tile marks each of its four portals as the entrance
 * (-1), an open exit (1) or closed (0), and keeps links to neighbouring tiles in four matching
 * slots. SetEntrancePortal resets the tile, rolls random exits and turns on the child graphic
 * named for the open portals. The lightmapped variant takes a ready-made layout and picks no
 * graphic. Callers link neighbours with SetExitTile, look them up with GetExitID and GetExitTile,
 * and remove a whole branch with DestroyTileAndExitTiles.
 */
using UnityEngine;
using System;

public class CityTile : MonoBehaviour {
	
	private Transform correctGraphicsChildTile;
	 
	private bool hasEnemyBeenHere;
	
	private Transform entranceTile;
	/// <summary>
	/// One slot per portal, using the same indices as portal; the entrance slot holds the tile this
	/// one grew from.
	/// </summary>
	private Transform [] exitTileTransform = new Transform[4];
	private int numExits;
	private int entrancePortal;
	System.Random randy = new System.Random();
	
	private int [] portal = new int[4];
	void Start () {
		for( int i = 0; i < 4; i++ )
		{
			exitTileTransform[i] = null;
		}
		
		// Clears every link but puts the entrance link back, so the tile stays joined to its
		// parent.
		if (entranceTile != null) exitTileTransform[entrancePortal] = entranceTile;
	}
	
	
	//Ask the tile if the enemy has been here
	public bool HasEnemyBeenToTile()
	{
		return hasEnemyBeenHere;
	}
	//Tell the tile that the enemy has been here before
	public void EnemyHasBeenToTile()
	{
		hasEnemyBeenHere = true;
	}
	
	public void DestroyTileAndExitTiles( Transform keepThisExitTile )
	{
		for( int i = 0; i < 4; i++ )
		{
			// Every tile beyond an exit, except keepThisExitTile, is recycled too. The entrance slot
			// links back to the tile this one grew from, so it is passed over.
			if (i == entrancePortal || keepThisExitTile == exitTileTransform[i]) continue;
			// Passing null makes each child tile recycle all of its own exit branches, so the
			// whole subtree is removed.
			if (null != exitTileTransform[i]) exitTileTransform[i].GetComponent<CityTile>().DestroyTileAndExitTiles( null );
		
		}
		Debug.Log("Call destroy on self" );
		// Needs correctGraphicsChildTile to have been set by SetEntrancePortal; otherwise it is
		// null here.
		TurnOffGraphicsChildTile();
		this.Recycle<CityTile>();
	}
	
	public void SetExitTile( int portalID, Transform exitTile )
	{
		exitTileTransform[portalID] = exitTile;
	}
	//Tell us which portal is our entrance portal
	public int GetEntrancePortalID()
	{
		return entrancePortal;
	}
	public Transform GetExitTile( int portalID )
	{
		return exitTileTransform[portalID];
	}
	
	public int GetPortalInfo( int portalID )
	{
		return portal[portalID];
	}
	
	public bool AllExitTilesExist()
	{
		for( int i = 0; i < 4; i++ )
		{
			// Only portals marked 1 need a link; the entrance (-1) and closed portals (0) are
			// ignored.
			if( (portal[i] == 1) && (null == exitTileTransform[i]) )
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Counts open exits in portal order and returns the portal index of the zero-based
	/// exitNumber-th one. For portal {1,-1,0,1}, exitNumber 1 gives 3. Returns -2 if there are not
	/// that many exits.
	/// </summary>
	public int GetExitID( int exitNumber )
	{
		int tmp = 0;
		for( int i = 0; i < 4; i++ )
		{
			if( portal[i] == 1 )
			{
				tmp++;
				if( tmp == (exitNumber+1) ) return i;
			}
		}
		
		return -2;
	}
	public int GetNumExits( )
	{
		return numExits;
	}
	
	void InitializeCityTile()
	{
		hasEnemyBeenHere = false;
	
		numExits = 0;
	
		entrancePortal = 0;
	
		for(int i = 0; i < 4; i++ )
		{
			exitTileTransform[i] = null;
			portal[i] = 0;
		}
	}
	
	/// <summary>
	/// Copies a given layout with no random rolls and activates no graphic. portalInfo needs at
	/// least four entries.
	/// </summary>
	public void SetEntrancePortal2ForLightmappedTiles(int [] portalInfo, Transform entranceTileIn, int entrancePortalID, int numExitsIn )
	{
		hasEnemyBeenHere = false;
	
		numExits = 0;
	
		entrancePortal = 0;
		
		for(int i = 0; i < 4; i++ )
		{
			exitTileTransform[i] = null;
			portal[i] = 0;
		}
		entranceTile = entranceTileIn;
		entrancePortal = entrancePortalID;
		if (entranceTile != null) exitTileTransform[entrancePortal] = entranceTile;
		for(int i = 0; i < 4; i++ )
		{
			portal[i] = portalInfo[i];
		}
		
		numExits = numExitsIn;
		
		
	}
	
	
	
	public void SetEntrancePortal( int portalID, Transform entranceTileIn )
	{
		InitializeCityTile();
 		entranceTile = entranceTileIn;
		entrancePortal = portalID;
		
		
		
		// Marking the entrance -1 keeps the random roll below from changing it.
		portal[entrancePortal] = -1;
		
		if (entranceTile != null) exitTileTransform[entrancePortal] = entranceTile;
		//Randomly decide how many exits to put on this tile
		for(int i = 0; i < 4; i++ )
		{
			if(portal[i] != -1)
			{
				portal[i] = randy.Next(2);
				if (portal[i] == 1) numExits++;
			}
		}
		// If no exits were rolled, the portal opposite the entrance, (entrance + 2) mod 4, is
		// opened so the path never ends here.
		if ( numExits == 0 )
		{	
			switch (entrancePortal)
			{
				case 0:  portal[2] = 1;
					break;
				case 1:  portal[3] = 1;
					break;
				case 2:  portal[0] = 1;
					break;
				case 3:  portal[1] = 1;
					break;
				
			}
			numExits++;
		}
		// Builds one decimal digit per portal, with the entrance counting as open. For example,
		// entrance 1 with exits 0 and 3 gives 1000+100+1 = 1101, which selects StraightTile1101.
		int tmp = 0;
		if ( portal[0] != 0) tmp += 1000;
		if ( portal[1] != 0) tmp += 100;
		if ( portal[2] != 0) tmp += 10;
		if ( portal[3] != 0) tmp += 1;
		
		switch( tmp)
		{
			case 1010:   	correctGraphicsChildTile = transform.Find("StraightTile1010");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 0101:   	correctGraphicsChildTile = transform.Find("StraightTile0101");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 0111:   	correctGraphicsChildTile = transform.Find("StraightTile0111");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 0011:   	correctGraphicsChildTile = transform.Find("StraightTile0011");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 1011:   	correctGraphicsChildTile = transform.Find("StraightTile1011");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 1001:   	correctGraphicsChildTile = transform.Find("StraightTile1001");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 1101:   	correctGraphicsChildTile = transform.Find("StraightTile1101");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 1100:   	correctGraphicsChildTile = transform.Find("StraightTile1100");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 1111:   	correctGraphicsChildTile = transform.Find("StraightTile1111");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 1110:   	correctGraphicsChildTile = transform.Find("StraightTile1110");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			case 0110:   	correctGraphicsChildTile = transform.Find("StraightTile0110");
							correctGraphicsChildTile.gameObject.SetActive(true);
							break;
			// Combinations that are not listed, such as a single open portal like 1000, turn on no
			// child and leave correctGraphicsChildTile unchanged.
			default:
				break;
		}		
	}
	
	
	public void TurnOffGraphicsChildTile()
	{
		correctGraphicsChildTile.gameObject.SetActive(false);
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
