/*
 * Keeps a 3D grid of spawned prefab instances centred on this object. As the object travels one
 * spawnDistance along an endless axis, the grid slides by one cell: the trailing layer is
 * destroyed, the references move down, and the leading layer is rebuilt. ChooseObject picks a type
 * per cell by cumulative chance, and GridToWorld with a random jitter and InBounds decide where,
 * and whether, it appears. Start must run UpdateOrigin, CheckErrors and Initialize before Update
 * does any work, and errorless blocks everything after a configuration error. Other components
 * such as ChangeChanceAlongAxis change the chances at runtime through GetObjectType.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

[Serializable]
public class Universe : MonoBehaviour
{
    /// <summary>
    /// Chances act as consecutive slices of [0,1]. Whatever remains below 1 is the probability that
    /// a cell stays empty.
    /// </summary>
    public ObjectType[] objectTypes;
    /// <summary>
    /// Serves as both the spacing between cells and the distance this object must travel before the
    /// grid shifts one cell.
    /// </summary>
    public Vector3 spawnDistance;
    /// <summary>
    /// Components are truncated to int for the array dimensions.
    /// </summary>
    public Vector3 gridSize;
    public Vector3 originOffset;
    public bool generateInitially;
    public Vector3 maxOffset;
    public bool useMaxX;
    public float maxX;
    public bool useMinX;
    public float minX;
    public bool useMaxY;
    public float maxY;
    public bool useMinY;
    public float minY;
    public bool useMaxZ;
    public float maxZ;
    public bool useMinZ;
    public float minZ;
    public bool endlessAlongX;
    public bool endlessAlongY;
    public bool endlessAlongZ;
    public bool showHandles;
    /// <summary>
    /// A null entry marks an empty cell, either because no type was chosen or because the position
    /// was out of bounds.
    /// </summary>
    Transform[,,] grid;

    /// <summary>
    /// Counts the cells the grid has slid along each axis. GridToWorld adds it to the indices so
    /// that newly built layers land ahead of the old ones.
    /// </summary>
    public Vector3 gridPos;
    /// <summary>
    /// World position of cell 0,0,0 while gridPos is zero. It is set in Start only.
    /// </summary>
    Vector3 origin;
    /// <summary>
    /// Position at the last shift on each axis, advanced by exactly spawnDistance on every shift.
    /// </summary>
    Vector3 lastCheckpoint;
    Vector3 offset;
    /// <summary>
    /// Cleared by CheckErrors, which stops both Initialize and every later Update shift.
    /// </summary>
    bool errorless;
    
    public Universe() {
        objectTypes = new ObjectType[0];
        spawnDistance = Vector3.one * 5;
        gridSize = new Vector3(6, 6, 6);
        originOffset = Vector3.zero;
        generateInitially = true;
        endlessAlongX = true;
        endlessAlongY = true;
        endlessAlongZ = true;
        showHandles = true;
        gridPos = Vector3.zero;
        errorless = true;
    }
    
    /// <summary>
    /// UpdateOrigin must come before Initialize, because TryBuilding uses origin through
    /// GridToWorld.
    /// </summary>
    public virtual void  Start ()
    {
        UpdateOrigin();
        lastCheckpoint = transform.position;
        CheckErrors();
        if (errorless)
            Initialize();
        // StartCoroutine runs loopGlitchFixer up to its first yield here, so its two lookups
        // happen during Start.
        if (Application.loadedLevelName == "Level1")
            StartCoroutine("loopGlitchFixer");
    }
    
    /// <summary>
    /// Two seconds after Start, and so after the initial grid is built, overrides the chances of
    /// two named types.
    /// </summary>
    public virtual IEnumerator loopGlitchFixer()
    {
        var type3 = GetObjectType("type 3");
        var type4start = GetObjectType("type 4 start");
        yield return new WaitForSeconds(2);
        type3.chance = 0.3f;
        type4start.chance = 0;
    }
    
    /// <summary>
    /// Returns the first entry whose name matches exactly, or null when none does.
    /// </summary>
    public virtual ObjectType GetObjectType(string name)
    {
        return (from t in objectTypes
                where t.name == name
                select t).FirstOrDefault();
    }
    
    /// <summary>
    /// Without generateInitially, every cell starts null and fills only when a shift rebuilds its
    /// layer.
    /// </summary>
    public virtual void  Initialize ()
    {
        grid = new Transform[(int) gridSize.x, (int) gridSize.y, (int) gridSize.z];
        if (generateInitially)
        {
            for (var x = 0; x < gridSize.x; x++)
            {
                for (var y = 0; y < gridSize.y; y++)
                {
                    for (var z = 0; z < gridSize.z; z++)
                    {
                        TryBuilding(x, y, z);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Walks the types, summing the chances up to each index, and returns the first type whose
    /// running sum exceeds the random pick. Example: chances 0.2 and 0.5 with pick 0.6 gives sum
    /// 0.2, then 0.7, so the second type is chosen. A pick of 0.8 returns null. An empty array
    /// returns null.
    /// </summary>
    public virtual ObjectType ChooseObject()
    {
        var pick = UnityEngine.Random.Range(0.0f, 1.0f);
        var index = 0;
        while (index < objectTypes.Length)
        {
            var chanceSum = 0.0f;
            // The prefix sum is recomputed from index 0 for each index.
            for (var earlier = index; earlier >= 0; earlier--)
                chanceSum += objectTypes[earlier].chance;
            if (chanceSum > pick)
                return objectTypes[index];
            index += 1;
        }
        return null;
    }
    
    /// <summary>
    /// Each axis shifts at most once per direction per frame. A jump of several spawnDistances is
    /// therefore caught up one cell per frame. gridPos changes before the shift, so the rebuilt
    /// layer uses the new position.
    /// </summary>
    public virtual void  Update ()
    {
        if (errorless)
        {
            if (endlessAlongX)
            {
                if (transform.position.x >= lastCheckpoint.x + spawnDistance.x)
                {
                    lastCheckpoint.x += spawnDistance.x;
                    gridPos.x++;
                    ShiftRight();
                }
                if (transform.position.x <= lastCheckpoint.x - spawnDistance.x)
                {
                    lastCheckpoint.x -= spawnDistance.x;
                    gridPos.x--;
                    ShiftLeft();
                }
            }
            if (endlessAlongZ)
            {
                if (transform.position.z >= lastCheckpoint.z + spawnDistance.z)
                {
                    lastCheckpoint.z += spawnDistance.z;
                    gridPos.z++;
                    ShiftForward();
                }
                if (transform.position.z <= lastCheckpoint.z - spawnDistance.z)
                {
                    lastCheckpoint.z -= spawnDistance.z;
                    gridPos.z--;
                    ShiftBack();
                }
            }
            if (endlessAlongY)
            {
                if (transform.position.y >= lastCheckpoint.y + spawnDistance.y)
                {
                    lastCheckpoint.y += spawnDistance.y;
                    gridPos.y++;
                    ShiftUp();
                }
                if (transform.position.y <= lastCheckpoint.y - spawnDistance.y)
                {
                    lastCheckpoint.y -= spawnDistance.y;
                    gridPos.y--;
                    ShiftDown();
                }
            }
        }
    }
    
    /// <summary>
    /// Example: gridSize 6, spawnDistance 5 and position 0 give an origin of -12.5 per axis. Cell x
    /// 5 then lies at 12.5. After one ShiftRight, gridPos.x is 1 and the same cell lies at 17.5.
    /// </summary>
    public virtual Vector3 GridToWorld(int x, int y, int z, Vector3 offset)
    {
        return this.origin + new Vector3((x + gridPos.x) * spawnDistance.x + offset.x, (y + gridPos.y) * spawnDistance.y + offset.y, (z + gridPos.z) * spawnDistance.z + offset.z);
    }
    
    public virtual Vector3 GridToWorld(int x, int y, int z)
    {
        return GridToWorld(x, y, z, Vector3.zero);
    }
    
    /// <summary>
    /// Each limit applies only when its use flag is set, and the limits are inclusive.
    /// </summary>
    public virtual bool InBounds(Vector3 pos)
    {
        return (!useMinX || pos.x >= minX) && (!useMaxX || pos.x <= maxX) && (!useMinY || pos.y >= minY) && (!useMaxY || pos.y <= maxY) && (!useMinZ || pos.z >= minZ) && (!useMaxZ || pos.z <= maxZ);
    }
    
    /// <summary>
    /// Centres the grid on this transform: it moves back half the span between the first and last
    /// cell centres, which is (gridSize - 1) * spawnDistance / 2, then adds originOffset.
    /// </summary>
    public virtual void  UpdateOrigin()
    {
        origin = transform.position - new Vector3((gridSize.x - 1) * spawnDistance.x / 2, (gridSize.y - 1) * spawnDistance.y / 2, (gridSize.z - 1) * spawnDistance.z / 2) +
        originOffset;
    }
    
    /// <summary>
    /// Clears the slot without destroying it. Callers either fill a fresh grid or have already
    /// moved or destroyed the old reference.
    /// </summary>
    public virtual void  TryBuilding(int x, int y, int z)
    {
        grid[x, y, z] = null;
        var objectType = ChooseObject();
        if (objectType != null)
        {
            // The jitter is drawn per axis within ±maxOffset, and the bounds test uses the
            // jittered position.
            var offset = new Vector3(UnityEngine.Random.Range(- maxOffset.x, maxOffset.x), UnityEngine.Random.Range(- maxOffset.y, maxOffset.y), UnityEngine.Random.Range(- maxOffset.z, maxOffset.z));
            var worldpos = GridToWorld(x, y, z, offset);
            if (InBounds(worldpos))
            {
                grid[x, y, z] = (Transform) Instantiate(objectType.transform, worldpos, Quaternion.identity);
                grid[x, y, z].gameObject.name = objectType.transform.gameObject.name + "_new";
            }
        }
    }
    
    /// <summary>
    /// Checks every entry rather than stopping at the first problem, so each missing prefab logs
    /// its own message.
    /// </summary>
    void  CheckErrors ()
    {
        var totalChance = 0.0f;
        foreach (var ot in objectTypes)
        {
            totalChance += ot.chance;
            if (ot.transform == null)
            {
                errorless = false;
                Debug.Log("Be sure to assign your object types.");
            }
        }
        if (totalChance > 1)
        {
            errorless = false;
            Debug.Log("Sum of the spawn chances should be <= 1 to work properly");
        }
    }
    
    /// <summary>
    /// Moves toward +x: layer 0 is destroyed, each layer takes the one after it, and the last layer
    /// is rebuilt. The ascending loop reads x + 1 before that slot is overwritten.
    /// </summary>
    void  ShiftRight()
    {
        for (var x = 0; x < gridSize.x; x++)
        {
            for (var y = 0; y < gridSize.y; y++)
            {
                for (var z = 0; z < gridSize.z; z++)
                {
                    if (x < gridSize.x - 1)
                    {
                        // Only layer 0 is destroyed, because every other reference is moved down a
                        // slot rather than lost.
                        if (x == 0)
                            if (grid[x, y, z] != null)
                                Destroy(grid[x, y, z].gameObject);
                        grid[x, y, z] = grid[x + 1, y, z];
                    }
                    else
                    {
                        TryBuilding(x, y, z);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Mirror of ShiftRight: the descending loop reads x - 1 before it is overwritten. It destroys
    /// the last layer and rebuilds layer 0.
    /// </summary>
    void  ShiftLeft()
    {
        for (var x = (int) gridSize.x - 1; x >= 0; x--)
        {
            for (var y = 0; y < gridSize.y; y++)
            {
                for (var z = 0; z < gridSize.z; z++)
                {
                    if (x > 0)
                    {
                        if (x == gridSize.x - 1)
                            if (grid[x, y, z] != null)
                                Destroy(grid[x, y, z].gameObject);
                        grid[x, y, z] = grid[x - 1, y, z];
                    }
                    else
                    {
                        TryBuilding(x, y, z);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Same pattern as ShiftRight, applied along z.
    /// </summary>
    void  ShiftForward()
    {
        for (var x = 0; x < gridSize.x; x++)
        {
            for (var y = 0; y < gridSize.y; y++)
            {
                for (var z = 0; z < gridSize.z; z++)
                {
                    if (z < gridSize.z - 1)
                    {
                        if (z == 0)
                            if (grid[x, y, z] != null)
                                Destroy(grid[x, y, z].gameObject);
                        grid[x, y, z] = grid[x, y, z + 1];
                    }
                    else
                    {
                        TryBuilding(x, y, z);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Same pattern as ShiftLeft, applied along z.
    /// </summary>
    void  ShiftBack()
    {
        for (var x = 0; x < gridSize.x; x++)
        {
            for (var y = 0; y < gridSize.y; y++)
            {
                for (var z = (int) gridSize.z - 1; z >= 0; z--)
                {
                    if (z > 0)
                    {
                        if (z == gridSize.z - 1)
                            if (grid[x, y, z] != null)
                                Destroy(grid[x, y, z].gameObject);
                        grid[x, y, z] = grid[x, y, z - 1];
                    }
                    else
                    {
                        TryBuilding(x, y, z);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Same pattern as ShiftRight, applied along y.
    /// </summary>
    void  ShiftUp()
    {
        for (var x = 0; x < gridSize.x; x++)
        {
            for (var y = 0; y < gridSize.y; y++)
            {
                for (var z = 0; z < gridSize.z; z++)
                {
                    if (y < gridSize.y - 1)
                    {
                        if (y == 0)
                            if (grid[x, y, z] != null)
                                Destroy(grid[x, y, z].gameObject);
                        grid[x, y, z] = grid[x, y + 1, z];
                    }
                    else
                    {
                        TryBuilding(x, y, z);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Same pattern as ShiftLeft, applied along y.
    /// </summary>
    void  ShiftDown()
    {
        for (var x = 0; x < gridSize.x; x++)
        {
            for (var y = (int) gridSize.y - 1; y >= 0; y--)
            {
                for (var z = 0; z < gridSize.z; z++)
                {
                    if (y > 0)
                    {
                        if (y == gridSize.y - 1)
                            if (grid[x, y, z] != null)
                                Destroy(grid[x, y, z].gameObject);
                        grid[x, y, z] = grid[x, y - 1, z];
                    }
                    else
                    {
                        TryBuilding(x, y, z);
                    }
                }
            }
        }
    }
    
}
