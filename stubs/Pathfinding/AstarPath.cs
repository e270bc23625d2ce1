// Stand-in for the outside pathfinding package that the survival scripts use (not that package):
// the scene's pathfinder, which holds the grid graph.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;
    public AstarData data = new AstarData();

    void Awake()
    {
        active = this;
    }

    public void Scan(GridGraph graph)
    {
        graph.Scan();
    }
}
