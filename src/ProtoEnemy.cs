using UnityEngine;

/// <summary>
/// The enemy of the prototype level; it keeps the tile it is on.
/// </summary>
public class ProtoEnemy : MonoBehaviour {
    public Transform currentTile;

    public void SetCurrentTile(Transform tile)
    {
        currentTile = tile;
    }
}
