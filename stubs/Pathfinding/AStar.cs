// Stand-in for Games.Pathfinding.AStar (A* pathfinding sample library), written from the project's call sites.
using System.Collections;
using System.Collections.Generic;

namespace Games.Pathfinding
{
	/// <summary>A* search over AStarNode states.</summary>
	public class AStar
	{
		private readonly ArrayList solution = new ArrayList();

		/// <summary>The nodes of the last path found, from start to goal; empty when there is none.</summary>
		public ArrayList Solution
		{
			get { return solution; }
		}

		public void FindPath(AStarNode start, AStarNode goal)
		{
			solution.Clear();
			if (start.GoalNode == null)
			{
				start.GoalNode = goal;
			}

			StateComparer comparer = new StateComparer();
			PriorityQueue<AStarNode, double> open = new PriorityQueue<AStarNode, double>();
			Dictionary<AStarNode, double> bestCost = new Dictionary<AStarNode, double>(comparer);
			HashSet<AStarNode> closed = new HashSet<AStarNode>(comparer);
			List<AStarNode> successors = new List<AStarNode>();

			open.Enqueue(start, start.Cost + start.GoalEstimate);
			bestCost[start] = start.Cost;

			AStarNode node;
			double priority;
			while (open.TryDequeue(out node, out priority))
			{
				// A state queued again at a lower cost leaves stale entries behind; the cheapest
				// one comes out first and closes the state.
				if (!closed.Add(node))
				{
					continue;
				}

				if (node.IsSameState(goal))
				{
					for (AStarNode step = node; step != null; step = step.Parent)
					{
						solution.Insert(0, step);
					}
					return;
				}

				successors.Clear();
				node.GetSuccessors(successors);
				foreach (AStarNode next in successors)
				{
					double known;
					if (closed.Contains(next) || (bestCost.TryGetValue(next, out known) && known <= next.Cost))
					{
						continue;
					}

					bestCost[next] = next.Cost;
					open.Enqueue(next, next.Cost + next.GoalEstimate);
				}
			}
		}

		private class StateComparer : IEqualityComparer<AStarNode>
		{
			public bool Equals(AStarNode pA, AStarNode pB)
			{
				return pA.IsSameState(pB);
			}

			public int GetHashCode(AStarNode pNode)
			{
				return pNode.GetStateHash();
			}
		}
	}
}
