// Stand-in for Games.Pathfinding.AStarNode (A* pathfinding sample library), written from the project's call sites.
using System.Collections.Generic;

namespace Games.Pathfinding
{
	/// <summary>
	/// A search state for AStar. A subclass says which states are the same, what the estimate to
	/// GoalNode is, and which nodes follow (each built with this node as parent and its GoalNode).
	/// </summary>
	public abstract class AStarNode
	{
		protected AStarNode(AStarNode parent, AStarNode goalNode, double cost)
		{
			Parent = parent;
			GoalNode = goalNode;
			Cost = cost;
		}

		/// <summary>The node this one was reached from; null for the start.</summary>
		public AStarNode Parent { get; private set; }

		/// <summary>The target of the estimate.</summary>
		public AStarNode GoalNode { get; set; }

		/// <summary>Cost of the path from the start to this node.</summary>
		public double Cost { get; private set; }

		/// <summary>An estimate of the cost left to GoalNode that never overestimates it.</summary>
		public abstract double GoalEstimate { get; }

		public abstract bool IsSameState(AStarNode node);

		/// <summary>Equal for nodes whose IsSameState is true.</summary>
		public abstract int GetStateHash();

		public abstract void GetSuccessors(List<AStarNode> successors);
	}
}
