// Stand-in for Unity's tilemaps: cells of size 1 holding tiles; a tile with a GameObject gets a copy
// of it at the cell centre, removed again when the cell changes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuleTile : Tilemaps.TileBase
    {
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject
    {
        /// <summary>The object placed in each cell that holds this tile, or null.</summary>
        public GameObject gameObject;
    }

    public class GridLayout : Behaviour
    {
        public Vector3 CellToLocal(Vector3Int cell)
        {
            return cell;
        }

        public Vector3Int WorldToCell(Vector3 world)
        {
            // Only the transform's position is subtracted here, so the tilemap's rotation and
            // scale and the grid's cell size are ignored, unlike Unity, which converts through the
            // full transform and cell layout.
            var p = world - transform.position;
            return new Vector3Int((int)System.Math.Floor(p.x), (int)System.Math.Floor(p.y), (int)System.Math.Floor(p.z));
        }
    }

    public class Tilemap : GridLayout
    {
        Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
        Dictionary<Vector3Int, GameObject> objects = new Dictionary<Vector3Int, GameObject>();

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (objects.TryGetValue(position, out var old))
            {
                objects.Remove(position);
                Destroy(old);
            }
            if (tile == null)
            {
                tiles.Remove(position);
                return;
            }
            tiles[position] = tile;
            if (tile.gameObject != null)
            {
                var go = (GameObject)Instantiate(tile.gameObject, transform, false);
                go.transform.localPosition = new Vector3(position.x + 0.5f, position.y + 0.5f, position.z);
                objects[position] = go;
            }
        }

        public TileBase GetTile(Vector3Int position)
        {
            return tiles.TryGetValue(position, out var t) ? t : null;
        }

        public bool HasTile(Vector3Int position)
        {
            return tiles.ContainsKey(position);
        }

        public GameObject GetInstantiatedObject(Vector3Int position)
        {
            return objects.TryGetValue(position, out var go) ? go : null;
        }

        public int GetUsedTilesCount()
        {
            return tiles.Count;
        }

        public void ClearAllTiles()
        {
            foreach (var go in objects.Values) Destroy(go);
            objects.Clear();
            tiles.Clear();
        }
    }
}
