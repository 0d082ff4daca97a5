using UnityEngine;

/// <summary>
/// The player of the prototype level; it keeps the tile it is on.
/// </summary>
public class ProtoPlayer : MonoBehaviour {
    public Transform currentTile;

    public void SetCurrentTile(Transform tile)
    {
        currentTile = tile;
    }
}
