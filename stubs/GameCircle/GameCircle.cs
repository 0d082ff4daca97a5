// Plain stand-in for the Amazon GameCircle service (sign-in, Whispersync, leaderboards; not
// rebuilt), with the members TitleScreen calls. Whether the player is signed in is a static value
// that the host's part sets; numbers are kept in memory. Init on a service that is already ready,
// as after a scene reload, does not send the ready event again.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AGSClient
{
    public static bool isSignedIn;
    // Plain delegates rather than events, so the host's part can drop an unloaded scene's handlers.
    public static Action ServiceReadyEvent;
    public static Action<string> ServiceNotReadyEvent;
    static bool serviceReady;

    public static void Init(bool enableServicesInSandbox, bool callNewGameCircleInit, bool enableWhispersync)
    {
        bool wasReady = serviceReady;
        serviceReady = isSignedIn;
        if (serviceReady) { if (!wasReady) ServiceReadyEvent?.Invoke(); }
        else ServiceNotReadyEvent?.Invoke("The player is not signed in");
    }

    public static bool IsServiceReady()
    {
        return serviceReady;
    }
}

public class AGSWhispersyncClient
{
    static readonly AGSGameDataMap gameData = new AGSGameDataMap();

    public static AGSGameDataMap GetGameData()
    {
        return gameData;
    }
}

public class AGSGameDataMap : IDisposable
{
    readonly Dictionary<string, AGSSyncableNumber> numbers = new Dictionary<string, AGSSyncableNumber>();

    public AGSSyncableNumber GetHighestNumber(string name)
    {
        AGSSyncableNumber number;
        if (!numbers.TryGetValue(name, out number)) numbers[name] = number = new AGSSyncableNumber();
        return number;
    }

    public void Dispose()
    {
    }
}

public class AGSSyncableNumber : IDisposable
{
    int highest;

    /// <summary>
    /// Keeps the number when it is higher than the one kept; the host's part stores a score here.
    /// </summary>
    public void Set(int number)
    {
        if (number > highest) highest = number;
    }

    public int AsInt()
    {
        return highest;
    }

    public void Dispose()
    {
    }
}

public class AGSLeaderboardsClient
{
    public static int overlaysShown;

    public static void ShowLeaderboardsOverlay()
    {
        overlaysShown++;
        Debug.Log("Leaderboards overlay opened");
    }
}
