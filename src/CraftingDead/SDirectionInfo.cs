namespace CraftingDead
{
	/// <summary>
	/// Placement of a block: blockDirection is the yaw (Right 90, Back 180, Left 270, else 0),
	/// blockRotationX/Z are tilts in degrees. textureDirection is the face being drawn during
	/// meshing and an extra model yaw for object blocks. Saved as SBlockInfo f, y, x, z.
	/// </summary>
	public struct SDirectionInfo
	{
		/// <summary>
		/// Not rotated.
		/// </summary>
		public static readonly SDirectionInfo defaultDirection = new SDirectionInfo(EDirection.Front, EDirection.Front, ERotation.R0, ERotation.R0);

		public EDirection blockDirection;
		public EDirection textureDirection;
		public ERotation blockRotationX;
		public ERotation blockRotationZ;

		public SDirectionInfo(EDirection pBlockDirection, EDirection pTextureDirection, ERotation pRotationX, ERotation pRotationZ)
		{
			blockDirection = pBlockDirection;
			textureDirection = pTextureDirection;
			blockRotationX = pRotationX;
			blockRotationZ = pRotationZ;
		}

		/// <summary>
		/// The texture direction is the block direction.
		/// </summary>
		public SDirectionInfo(EDirection pDirection, ERotation pRotationX, ERotation pRotationZ)
			: this(pDirection, pDirection, pRotationX, pRotationZ)
		{
		}
	}
}
