// Stand-in for the outside pathfinding package that the survival scripts use (not that package):
// moves its object along an A* path over the scanned grid toward the target.
using System.Collections.Generic;
using UnityEngine;

public class AIPath : MonoBehaviour
{
    public Transform target;
    /// <summary>Units per second; 0 stands still.</summary>
    public float speed = 3f;
    /// <summary>Seconds between searches for a new path.</summary>
    public float repathRate = 0.5f;

    private List<Vector3> path;
    private float nextRepath;

    void Update()
    {
        if (target == null || AstarPath.active == null) return;
        if (Time.time >= nextRepath)
        {
            nextRepath = Time.time + repathRate;
            path = AstarPath.active.data.gridGraph.FindPath(transform.position, target.position);
        }
        if (path == null || speed <= 0) return;
        float step = speed * Time.deltaTime;
        while (step > 0 && path.Count > 0)
        {
            Vector3 to = new Vector3(path[0].x, path[0].y, transform.position.z);
            float left = Vector3.Distance(transform.position, to);
            if (left > step)
            {
                transform.position += (to - transform.position).normalized * step;
                return;
            }
            transform.position = to;
            step -= left;
            path.RemoveAt(0);
        }
    }
}
