// Stand-in for UnityEngine.UI.Text (Unity engine API), written from the project's call sites.
using System;

namespace UnityEngine.UI
{
	/// <summary>
	/// A UI label: holds its string. The preferred size is an estimate for a 14-point font, as no
	/// font is rendered.
	/// </summary>
	public class Text : MaskableGraphic
	{
		private const float C_CHAR_WIDTH = 7f;
		private const float C_LINE_HEIGHT = 16f;

		private string current = string.Empty;

		public virtual string text
		{
			get { return current; }
			set { current = value ?? string.Empty; }
		}

		public virtual float preferredWidth
		{
			get
			{
				int lLongest = 0;
				foreach (string lLine in current.Split('\n'))
					lLongest = Math.Max(lLongest, lLine.Length);

				return lLongest * C_CHAR_WIDTH;
			}
		}

		public virtual float preferredHeight => current.Split('\n').Length * C_LINE_HEIGHT;
	}
}
