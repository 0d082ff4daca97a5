/*
 * Tests for the city scene's tile chain, each starting from Program.BuildCityScene and a Start
 * message. A shared table of portal offsets checks where linked tiles sit, and portal info 1 marks
 * an open exit. CheckCreateExits and GetRandomExitTile must link tiles both ways at opposite
 * portals, DestroyTileAndExitTiles must recycle all but the kept branch, and ObjectPool must hand
 * the recycled instances back before it makes new ones.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CityTests
{
    /// <summary>
    /// Directions[i] is the offset of the tile behind portal i, and the opposite portal is (i + 2)
    /// % 4. For example, portal 2 leads to +5 on z, and that tile's entrance is portal 0.
    /// </summary>
    static readonly Vector3[] Directions = { new Vector3(0, 0, -5), new Vector3(-5, 0, 0), new Vector3(0, 0, 5), new Vector3(5, 0, 0) };

    static TileControl StartCity()
    {
        TileControl control = Program.BuildCityScene();
        control.gameObject.SendMessage("Start");
        return control;
    }

    static IEnumerable<int> OpenExits(Transform tile)
    {
        // Portal info 1 marks an open exit. The first tile's entrance, portal 0, reads -1, so it
        // is never counted.
        return Enumerable.Range(0, 4).Where(i => tile.GetComponent<CityTile>().GetPortalInfo(i) == 1);
    }

    [Fact]
    public void StartSpawnsTheFirstTileAndHandsItOn()
    {
        TileControl control = StartCity();
        Transform tile = control.protoEnemy.currentTile;
        CityTile city = tile.GetComponent<CityTile>();

        Assert.Same(tile, control.protoPlayer.currentTile);
        Assert.Equal(0, city.GetEntrancePortalID());
        Assert.Equal(-1, city.GetPortalInfo(0));
        Assert.NotEmpty(OpenExits(tile));
        // Any nonzero portal, entrance included, maps to digit "1", so the shown piece must match
        // all four portals.
        string digits = string.Concat(Enumerable.Range(0, 4).Select(i => city.GetPortalInfo(i) != 0 ? "1" : "0"));
        Assert.Equal("StraightTile" + digits, Program.ShownPiece(tile));
        Assert.True(city.HasEnemyBeenToTile());
    }

    [Fact]
    public void CheckCreateExitsLinksOneTilePerOpenExitOnce()
    {
        TileControl control = StartCity();
        Transform tile = control.protoEnemy.currentTile;
        CityTile city = tile.GetComponent<CityTile>();

        control.CheckCreateExits(tile);
        Assert.True(city.AllExitTilesExist());
        foreach (int i in OpenExits(tile))
        {
            Transform exit = city.GetExitTile(i);
            Assert.Equal(tile.position + Directions[i], exit.position);
            // The new tile's entrance faces back. For example, exit 1 at -5 on x gives a tile
            // whose entrance is portal 3, linked to the original tile.
            Assert.Equal((i + 2) % 4, exit.GetComponent<CityTile>().GetEntrancePortalID());
            Assert.Same(tile, exit.GetComponent<CityTile>().GetExitTile((i + 2) % 4));
        }

        // The exit tiles from the first call are kept, so a second call must leave every link
        // unchanged.
        Transform[] exits = Enumerable.Range(0, 4).Select(city.GetExitTile).ToArray();
        control.CheckCreateExits(tile);
        Assert.Equal(exits, Enumerable.Range(0, 4).Select(city.GetExitTile));
    }

    [Fact]
    public void GetRandomExitTileReusesOrCreatesTheTileBehindAnExit()
    {
        TileControl control = StartCity();
        Transform tile = control.protoEnemy.currentTile;
        control.CheckCreateExits(tile);
        Transform[] grown = OpenExits(tile).Select(tile.GetComponent<CityTile>().GetExitTile).ToArray();

        Transform step = control.GetRandomExitTile(tile);
        Assert.Contains(step, grown);
        Assert.True(step.GetComponent<CityTile>().HasEnemyBeenToTile());

        Transform next = control.GetRandomExitTile(step);
        CityTile stepCity = step.GetComponent<CityTile>();
        // The step's entrance reads -1, so it is not in OpenExits. Single therefore checks that
        // exactly one open exit got a tile, the one GetRandomExitTile returned.
        int exit = OpenExits(step).Single(i => stepCity.GetExitTile(i) != null);
        Assert.Same(next, stepCity.GetExitTile(exit));
        Assert.Equal(step.position + Directions[exit], next.position);
        Assert.Same(step, next.GetComponent<CityTile>().GetExitTile((exit + 2) % 4));
        Assert.True(next.GetComponent<CityTile>().HasEnemyBeenToTile());
    }

    [Fact]
    public void DestroyRecyclesTheTileAndAllBeyondItsExitsButTheKeptOne()
    {
        TileControl control = StartCity();
        Transform first = control.protoEnemy.currentTile;
        control.CheckCreateExits(first);
        Transform kept = control.GetRandomExitTile(first);
        Transform second = control.GetRandomExitTile(kept);
        Transform third = control.GetRandomExitTile(second);
        // The first tile's other exit tiles and the first tile itself must end up recycled; kept,
        // second and third must stay active.
        List<Transform> recycled = OpenExits(first).Select(first.GetComponent<CityTile>().GetExitTile).Where(t => t != kept).ToList();
        recycled.Add(first);

        first.GetComponent<CityTile>().DestroyTileAndExitTiles(kept);
        Assert.True(kept.gameObject.activeSelf && second.gameObject.activeSelf && third.gameObject.activeSelf);
        // The entrance slot leads back to kept, which stays.
        second.GetComponent<CityTile>().DestroyTileAndExitTiles(null);
        Assert.True(kept.gameObject.activeSelf);
        recycled.Add(second);
        recycled.Add(third);
        foreach (Transform tile in recycled)
        {
            Assert.False(tile.gameObject.activeSelf);
            Assert.Equal("", Program.ShownPiece(tile));
        }

        // The pool gives back its kept instances before it instantiates, so spawning as many tiles
        // as were recycled must return exactly those. One spawn more must make a new tile.
        Transform[] spawned = recycled.Select(t => control.tilePrefab.Spawn(Vector3.zero)).ToArray();
        Assert.True(new HashSet<Transform>(recycled).SetEquals(spawned));
        Assert.All(spawned, t => Assert.True(t.gameObject.activeSelf));
        Assert.DoesNotContain(control.tilePrefab.Spawn(Vector3.zero), recycled);
    }

    [Fact]
    public void TileQueriesAnswerFromTheGivenPortals()
    {
        TileControl control = StartCity();
        Transform from = control.protoEnemy.currentTile;
        CityTile city = control.tilePrefab.Spawn().GetComponent<CityTile>();

        // The arguments are the portal infos, the tile to link, the entrance portal and the exit
        // count. The exit count is reported as given (5), although only portals 0 and 3 are open.
        city.SetEntrancePortal2ForLightmappedTiles(new[] { 1, -1, 0, 1 }, from, 1, 5);
        Assert.Equal(new[] { 1, -1, 0, 1 }, Enumerable.Range(0, 4).Select(city.GetPortalInfo));
        Assert.Equal(5, city.GetNumExits());
        Assert.Equal(new[] { 0, 3, -2 }, new[] { city.GetExitID(0), city.GetExitID(1), city.GetExitID(2) });
        Assert.Equal(1, city.GetEntrancePortalID());
        Assert.Same(from, city.GetExitTile(1));
        // Portal 0 is open but nothing is linked behind it yet, so the lookup gives null.
        Assert.Null(city.GetExitTile(0));
        Assert.False(city.HasEnemyBeenToTile());
        city.EnemyHasBeenToTile();
        Assert.True(city.HasEnemyBeenToTile());
    }
}
