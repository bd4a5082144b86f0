/*
 * Console test that runs an A* search on a 10 by 10 grid from (0,0) to (9,9) and prints the
 * result. GetMap rates each cell from world blocks around the level Z: -1 means blocked, 1 means
 * open. PrintSolution draws S for path cells, X for blocked cells and a dot otherwise.
 */
using CraftingDead;
using System;
using System.Collections;

namespace Games.Pathfinding.AStar2DTest
{
	class MainClass
	{
        public static int Z { get; set; }
        public static int Height { get; set; }

        public static int GetMap(int x, int y)
        {
            // A cell is blocked when neither of the two levels just below Z has a block, so there
            // is nothing to stand on.
            if (CInGameController.Instance.world.GetBlock(new CPosition3(x, y, Z - 1), true) == null && CInGameController.Instance.world.GetBlock(new CPosition3(x, y, Z - 2), true) == null)
            {
                return -1;
            }

            // Any block in the Height levels from Z upward blocks the cell; with Z 5 and Height 2,
            // levels 5 and 6 are checked.
            for (int z = Z; z < Z + Height; z++)
            {
                if (CInGameController.Instance.world.GetBlock(new CPosition3(x, y, z), true) != null)
                {
                    return -1;
                }
            }

            return 1;
        }

		public static void PrintSolution(ArrayList ASolution)
		{
			for(int y = 0; y < 10; y++)
			{
				for(int x = 0; x < 10; x++)
				{
					bool isSolutionCell = false;
					
					foreach(AStarNode2D Node in ASolution)
					{
						// Builds a probe node for the current cell so that IsSameState can compare
						// it with each solution node.
						AStarNode2D SolNode = new AStarNode2D(null,null,0,x,y);
						isSolutionCell = Node.IsSameState(SolNode);
						if(isSolutionCell)
							break;
					}
					
					if(isSolutionCell){
						Console.Write("S ");
					}
					else if(GetMap(x,y) == -1){
						Console.Write("X ");
					}
					else{
						Console.Write(". ");
					}
				}
				Console.WriteLine(string.Empty);
			}
		}

		[STAThread]
		static void Main(string[] args)
		{
			Console.WriteLine("Starting...");
			AStar ASearch = new AStar();

			AStarNode2D GoalNode = new AStarNode2D(null ,null, 0.0, 9, 9);
			AStarNode2D StartNode = new AStarNode2D(null, GoalNode, 0.0, 0, 0);
			StartNode.GoalNode = GoalNode;

			ASearch.FindPath(StartNode, GoalNode);

			PrintSolution(ASearch.Solution);
			Console.ReadLine();
			
		}
	}
}
