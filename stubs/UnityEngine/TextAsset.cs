// Stand-in for UnityEngine.TextAsset (Unity engine API), written from the project's call sites.
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>A text or binary file loaded from Resources.</summary>
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset(string text)
		{
			data = Encoding.UTF8.GetBytes(text);
		}

		internal TextAsset(byte[] pData)
		{
			data = pData;
		}

		/// <summary>The content decoded as UTF-8 (a byte order mark is honoured and dropped).</summary>
		public string text
		{
			get
			{
				using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
				{
					return reader.ReadToEnd();
				}
			}
		}

		public byte[] bytes
		{
			get { return data; }
		}
	}
}
