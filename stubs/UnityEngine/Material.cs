// Stand-in for UnityEngine.Material (Unity engine API), written from the project's call sites.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Holds the colour, texture, float and texture-offset properties set on it, by property name.</summary>
	public class Material : Object
	{
		private const string C_COLOR = "_Color";
		private const string C_MAIN_TEX = "_MainTex";

		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material(Shader shader)
		{
		}

		/// <summary>A copy of all the source's properties.</summary>
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		/// <summary>"_Color"; white until set.</summary>
		public Color color
		{
			get { return colors.TryGetValue(C_COLOR, out Color lColor) ? lColor : Color.white; }
			set { colors[C_COLOR] = value; }
		}

		/// <summary>"_MainTex".</summary>
		public Texture mainTexture
		{
			get { return textures.TryGetValue(C_MAIN_TEX, out Texture lTexture) ? lTexture : null; }
			set { textures[C_MAIN_TEX] = value; }
		}

		/// <summary>The offset of "_MainTex".</summary>
		public Vector2 mainTextureOffset
		{
			get { return offsets.TryGetValue(C_MAIN_TEX, out Vector2 lOffset) ? lOffset : Vector2.zero; }
			set { offsets[C_MAIN_TEX] = value; }
		}

		public void SetFloat(string name, float value)
		{
			floats[name] = value;
		}

		public void SetTexture(string name, Texture value)
		{
			textures[name] = value;
		}

		public void SetTextureOffset(string name, Vector2 value)
		{
			offsets[name] = value;
		}
	}
}
