// Stand-in for the outside pathfinding package that the survival scripts use (not that package):
// a square grid over the x-y plane whose nodes are walkable unless a collider on an obstacle layer
// covers them, searched with A*.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Pathfinding
{
    public class GridGraph
    {
        /// <summary>The centre of the grid, its size in nodes along x (width) and y (depth), and a node's side.</summary>
        public Vector3 center;
        public int width, depth;
        public float nodeSize = 1f;
        /// <summary>The layers whose colliders block nodes, as a bit mask.</summary>
        public LayerMask obstacleLayers;

        private bool[,] walkable;

        internal Vector3 NodePosition(int x, int y) =>
            center + new Vector3((x - width / 2f + 0.5f) * nodeSize, (y - depth / 2f + 0.5f) * nodeSize, 0f);

        internal (int x, int y) NodeAt(Vector3 p) => (
            Math.Clamp((int)Math.Floor((p.x - center.x) / nodeSize + width / 2f), 0, width - 1),
            Math.Clamp((int)Math.Floor((p.y - center.y) / nodeSize + depth / 2f), 0, depth - 1));

        public bool Walkable(Vector3 position) { var (x, y) = NodeAt(position); return walkable != null && walkable[x, y]; }

        /// <summary>Marks each node unwalkable where an enabled collider of an active object on an obstacle layer covers it.</summary>
        internal void Scan()
        {
            walkable = new bool[width, depth];
            var blockers = EngineHost.Live().Where(g => (obstacleLayers.value & 1 << g.layer) != 0)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToList();
            float half = nodeSize * 0.4f;
            for (int x = 0; x < width; x++)
                for (int y = 0; y < depth; y++)
                {
                    Vector3 p = NodePosition(x, y);
                    walkable[x, y] = !blockers.Any(c =>
                        Math.Abs(c.Center.x - p.x) < c.HalfSize.x + half && Math.Abs(c.Center.y - p.y) < c.HalfSize.y + half);
                }
        }

        /// <summary>A* over the walkable nodes, four ways; null when the target cannot be reached.</summary>
        internal List<Vector3> FindPath(Vector3 from, Vector3 to)
        {
            if (walkable == null) return null;
            var start = NodeAt(from);
            var goal = NodeAt(to);
            var cameFrom = new Dictionary<(int, int), (int, int)>();
            var cost = new Dictionary<(int, int), int> { [start] = 0 };
            var open = new PriorityQueue<(int x, int y), int>();
            open.Enqueue(start, 0);
            while (open.TryDequeue(out var node, out _))
            {
                if (node == goal)
                {
                    var path = new List<Vector3> { to };
                    for (var n = node; n != start; n = cameFrom[n]) path.Insert(0, NodePosition(n.x, n.y));
                    return path;
                }
                foreach (var (dx, dy) in new[] { (1, 0), (-1, 0), (0, 1), (0, -1) })
                {
                    var next = (x: node.x + dx, y: node.y + dy);
                    if (next.x < 0 || next.y < 0 || next.x >= width || next.y >= depth) continue;
                    if (!walkable[next.x, next.y] && next != goal) continue;
                    int c = cost[node] + 1;
                    if (cost.TryGetValue(next, out int old) && old <= c) continue;
                    cost[next] = c;
                    cameFrom[next] = node;
                    open.Enqueue(next, c + Math.Abs(goal.x - next.x) + Math.Abs(goal.y - next.y));
                }
            }
            return null;
        }
    }

    public class AstarData
    {
        public GridGraph gridGraph;
    }
}
