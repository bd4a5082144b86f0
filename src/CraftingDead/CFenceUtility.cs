namespace CraftingDead
{
	/// <summary>
	/// Picks the fence model from the fences on the four horizontal sides and turns it to match.
	/// Return values (read by CBlock.SetFenceDirection): 0 no side, 1 one side, 2 straight, 3
	/// three sides, 4 four sides, 5 corner. The models are built for yaw 0 (Front) with their arms
	/// toward +z (one side), +z and -z (straight), +z and +x (corner), all but -z (three sides);
	/// Right turns +z to +x, Back to -z, Left to -x.
	/// </summary>
	public static class CFenceUtility
	{
		/// <summary>
		/// While the neighbours of a placed or removed fence are refreshed, this is that fence's
		/// position; a placed fence is not yet in its cell, so it is counted from here.
		/// </summary>
		private static bool refreshing;
		private static bool refreshingPlaced;
		private static CPosition3 refreshingPosition;

		/// <summary>
		/// Also refreshes the neighbouring fences, which gain or lose a side. When removing, the
		/// fence at pPos is already gone and the result is not used.
		/// </summary>
		public static int ComputeFenceDirection(CWorld pWorld, CPosition3 pPos, ref SDirectionInfo pDirection, bool pIsRemoving)
		{
			if (!refreshing)
			{
				refreshing = true;
				refreshingPlaced = !pIsRemoving;
				refreshingPosition = pPos;
				try
				{
					RefreshFence(pWorld, pPos + CPosition3.forward);
					RefreshFence(pWorld, pPos + CPosition3.right);
					RefreshFence(pWorld, pPos + CPosition3.back);
					RefreshFence(pWorld, pPos + CPosition3.left);
				}
				finally
				{
					refreshing = false;
				}
			}

			if (pIsRemoving)
			{
				return 0;
			}

			bool forward = IsFence(pWorld, pPos + CPosition3.forward);
			bool right = IsFence(pWorld, pPos + CPosition3.right);
			bool back = IsFence(pWorld, pPos + CPosition3.back);
			bool left = IsFence(pWorld, pPos + CPosition3.left);
			int count = (forward ? 1 : 0) + (right ? 1 : 0) + (back ? 1 : 0) + (left ? 1 : 0);

			int model;
			EDirection yaw = EDirection.Front;
			switch (count)
			{
				case 1:
					model = 1;
					yaw = forward ? EDirection.Front : right ? EDirection.Right : back ? EDirection.Back : EDirection.Left;
					break;
				case 2:
					if (forward && back)
					{
						model = 2;
					}
					else if (left && right)
					{
						model = 2;
						yaw = EDirection.Right;
					}
					else
					{
						model = 5;
						yaw = forward && right ? EDirection.Front : right && back ? EDirection.Right : back && left ? EDirection.Back : EDirection.Left;
					}
					break;
				case 3:
					model = 3;
					yaw = !back ? EDirection.Front : !left ? EDirection.Right : !forward ? EDirection.Back : EDirection.Left;
					break;
				case 4:
					model = 4;
					break;
				default:
					model = 0;
					break;
			}

			pDirection.blockDirection = yaw;
			pDirection.textureDirection = EDirection.Front;
			pDirection.blockRotationX = ERotation.R0;
			pDirection.blockRotationZ = ERotation.R0;
			return model;
		}

		private static bool IsFence(CWorld pWorld, CPosition3 pPos)
		{
			if (refreshing && pPos == refreshingPosition)
			{
				return refreshingPlaced;
			}

			CBlock block = pWorld.GetBlock(pPos, true);
			return block != null && block.type == EBlockType.FenceWood;
		}

		/// <summary>
		/// Sets the fence at pPos again, which recomputes its model, and remeshes its chunk.
		/// </summary>
		private static void RefreshFence(CWorld pWorld, CPosition3 pPos)
		{
			CBlock block = pWorld.GetBlock(pPos, true);
			if (block != null && block.type == EBlockType.FenceWood)
			{
				// Only a damaged fence passes its health on; 0 keeps full health.
				short health = block.health;
				block.SetBlock(block.blockData, block.directions, ESource.PlayerOrNPC, health < block.blockData.maxHealth ? health : (short)0);
				block.chunk.UpdateNext();
			}
		}
	}
}
