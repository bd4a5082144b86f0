using System;
using System.Collections.Generic;

namespace Games.Pathfinding.AStar2DTest
{
	/// <summary>
	/// A cell (X, Y) of MainClass's map. Its successors are the 8 neighbouring cells that
	/// MainClass.GetMap does not report as blocked (-1); GetMap's value is the step cost.
	/// </summary>
	class AStarNode2D : AStarNode
	{
		public AStarNode2D(AStarNode pParent, AStarNode pGoalNode, double pCost, int pX, int pY)
			: base(pParent, pGoalNode, pCost)
		{
			X = pX;
			Y = pY;
		}

		public int X { get; private set; }

		public int Y { get; private set; }

		/// <summary>
		/// Diagonal distance: with 8 neighbours and steps costing at least 1 it never overestimates.
		/// </summary>
		public override double GoalEstimate
		{
			get
			{
				AStarNode2D goal = GoalNode as AStarNode2D;
				if (goal == null)
				{
					return 0.0;
				}

				return Math.Max(Math.Abs(X - goal.X), Math.Abs(Y - goal.Y));
			}
		}

		public override bool IsSameState(AStarNode pNode)
		{
			AStarNode2D other = pNode as AStarNode2D;
			return other != null && other.X == X && other.Y == Y;
		}

		public override int GetStateHash()
		{
			return HashCode.Combine(X, Y);
		}

		public override void GetSuccessors(List<AStarNode> pSuccessors)
		{
			for (int dy = -1; dy <= 1; dy++)
			{
				for (int dx = -1; dx <= 1; dx++)
				{
					if (dx == 0 && dy == 0)
					{
						continue;
					}

					int cost = MainClass.GetMap(X + dx, Y + dy);
					if (cost == -1)
					{
						continue;
					}

					pSuccessors.Add(new AStarNode2D(this, GoalNode, Cost + cost, X + dx, Y + dy));
				}
			}
		}
	}
}
