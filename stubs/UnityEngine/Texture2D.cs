// Stand-in for UnityEngine.Texture2D (Unity engine API), written from the project's call sites.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// A pixel grid held in memory, row by row from the bottom-left corner. New textures are
	/// transparent black. Apply has nothing to upload.
	/// </summary>
	public sealed class Texture2D : Texture
	{
		private Color[] pixels;

		public Texture2D(int width, int height)
		{
			if (width < 0 || height < 0)
				throw new ArgumentException("Texture size must not be negative");

			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>
		/// This stub ignores the format and mipChain arguments and keeps every pixel as a Color
		/// value with no mipmaps, whereas Unity stores the texture in the given format and builds a
		/// mip chain when mipChain is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height)
		{
		}

		public void SetPixel(int x, int y, Color color)
		{
			// Outside the texture the call is ignored.
			if (x >= 0 && y >= 0 && x < width && y < height)
				pixels[y * width + x] = color;
		}

		/// <summary>Replaces every pixel; the array must hold width * height colours.</summary>
		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != pixels.Length)
				throw new ArgumentException("Array size must be at least width*height");

			Array.Copy(colors, pixels, pixels.Length);
		}

		/// <summary>The block [x, x + blockWidth) x [y, y + blockHeight), row by row from its bottom-left.</summary>
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
				throw new ArgumentException("Texture rectangle is out of bounds");

			Color[] lResult = new Color[blockWidth * blockHeight];
			for (int lRow = 0; lRow < blockHeight; lRow++)
				Array.Copy(pixels, (y + lRow) * width + x, lResult, lRow * blockWidth, blockWidth);

			return lResult;
		}

		public void Apply()
		{
		}

		#region Image decoding
		/// <summary>
		/// Replaces size and pixels with a decoded PNG (8 bits per channel, not interlaced). Other
		/// data (JPEG included) is refused with false and leaves the texture as it was.
		/// </summary>
		public bool LoadImage(byte[] data)
		{
			try
			{
				return DecodePng(data);
			}
			catch (Exception lException) when (lException is IOException || lException is InvalidDataException || lException is IndexOutOfRangeException || lException is ArgumentException || lException is OverflowException)
			{
				return false;
			}
		}

		private bool DecodePng(byte[] pData)
		{
			byte[] lSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if (pData == null || pData.Length < 8)
				return false;
			for (int i = 0; i < 8; i++)
			{
				if (pData[i] != lSignature[i])
					return false;
			}

			int lWidth = 0, lHeight = 0, lColorType = -1;
			byte[] lPalette = new byte[0], lPaletteAlpha = new byte[0];
			MemoryStream lCompressed = new MemoryStream();
			int lPosition = 8;
			while (lPosition + 8 <= pData.Length)
			{
				int lLength = ReadInt(pData, lPosition);
				string lType = System.Text.Encoding.ASCII.GetString(pData, lPosition + 4, 4);
				int lStart = lPosition + 8;
				if (lLength < 0 || lStart + lLength > pData.Length)
					return false;

				if (lType == "IHDR")
				{
					lWidth = ReadInt(pData, lStart);
					lHeight = ReadInt(pData, lStart + 4);
					lColorType = pData[lStart + 9];
					// 8-bit depth, standard compression and filtering, no interlace.
					if (pData[lStart + 8] != 8 || pData[lStart + 10] != 0 || pData[lStart + 11] != 0 || pData[lStart + 12] != 0)
						return false;
				}
				else if (lType == "PLTE")
					lPalette = Slice(pData, lStart, lLength);
				else if (lType == "tRNS")
					lPaletteAlpha = Slice(pData, lStart, lLength);
				else if (lType == "IDAT")
					lCompressed.Write(pData, lStart, lLength);
				else if (lType == "IEND")
					break;

				lPosition = lStart + lLength + 4;
			}

			Dictionary<int, int> lChannels = new Dictionary<int, int> { { 0, 1 }, { 2, 3 }, { 3, 1 }, { 4, 2 }, { 6, 4 } };
			if (lWidth <= 0 || lHeight <= 0 || !lChannels.TryGetValue(lColorType, out int lBytesPerPixel))
				return false;

			MemoryStream lRaw = new MemoryStream();
			lCompressed.Position = 0;
			using (ZLibStream lZlib = new ZLibStream(lCompressed, CompressionMode.Decompress))
				lZlib.CopyTo(lRaw);

			byte[] lBytes = lRaw.ToArray();
			int lStride = lWidth * lBytesPerPixel;
			if (lBytes.Length < (lStride + 1) * lHeight)
				return false;

			// Undo the per-row filters (none, sub, up, average, Paeth).
			byte[] lImage = new byte[lStride * lHeight];
			for (int lRow = 0; lRow < lHeight; lRow++)
			{
				int lFilter = lBytes[lRow * (lStride + 1)];
				for (int i = 0; i < lStride; i++)
				{
					int x = lBytes[lRow * (lStride + 1) + 1 + i];
					int a = i >= lBytesPerPixel ? lImage[lRow * lStride + i - lBytesPerPixel] : 0;
					int b = lRow > 0 ? lImage[(lRow - 1) * lStride + i] : 0;
					int c = i >= lBytesPerPixel && lRow > 0 ? lImage[(lRow - 1) * lStride + i - lBytesPerPixel] : 0;
					int lPredictor;
					switch (lFilter)
					{
						case 0: lPredictor = 0; break;
						case 1: lPredictor = a; break;
						case 2: lPredictor = b; break;
						case 3: lPredictor = (a + b) / 2; break;
						case 4: lPredictor = Paeth(a, b, c); break;
						default: return false;
					}

					lImage[lRow * lStride + i] = (byte)(x + lPredictor);
				}
			}

			// PNG rows run from the top; the texture's rows run from the bottom.
			Color[] lPixels = new Color[lWidth * lHeight];
			for (int lRow = 0; lRow < lHeight; lRow++)
			{
				for (int lColumn = 0; lColumn < lWidth; lColumn++)
				{
					int p = lRow * lStride + lColumn * lBytesPerPixel;
					float r, g, b, a = 1f;
					switch (lColorType)
					{
						case 0: r = g = b = lImage[p] / 255f; break;
						case 4: r = g = b = lImage[p] / 255f; a = lImage[p + 1] / 255f; break;
						case 2: r = lImage[p] / 255f; g = lImage[p + 1] / 255f; b = lImage[p + 2] / 255f; break;
						case 6: r = lImage[p] / 255f; g = lImage[p + 1] / 255f; b = lImage[p + 2] / 255f; a = lImage[p + 3] / 255f; break;
						default:
							int lIndex = lImage[p];
							if (lIndex * 3 + 2 >= lPalette.Length)
								return false;
							r = lPalette[lIndex * 3] / 255f;
							g = lPalette[lIndex * 3 + 1] / 255f;
							b = lPalette[lIndex * 3 + 2] / 255f;
							a = lIndex < lPaletteAlpha.Length ? lPaletteAlpha[lIndex] / 255f : 1f;
							break;
					}

					lPixels[(lHeight - 1 - lRow) * lWidth + lColumn] = new Color(r, g, b, a);
				}
			}

			width = lWidth;
			height = lHeight;
			pixels = lPixels;
			return true;
		}

		private static int ReadInt(byte[] pData, int pOffset)
		{
			return (pData[pOffset] << 24) | (pData[pOffset + 1] << 16) | (pData[pOffset + 2] << 8) | pData[pOffset + 3];
		}

		private static byte[] Slice(byte[] pData, int pStart, int pLength)
		{
			byte[] lResult = new byte[pLength];
			Array.Copy(pData, pStart, lResult, 0, pLength);
			return lResult;
		}

		private static int Paeth(int a, int b, int c)
		{
			int p = a + b - c;
			int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			if (pa <= pb && pa <= pc)
				return a;
			return pb <= pc ? b : c;
		}
		#endregion
	}
}
