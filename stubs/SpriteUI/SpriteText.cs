// Replacement for the third-party sprite/GUI library: text sprites. Text carries inline
// [#RRGGBB] colour tags; it is laid out by character size, line spacing and maxWidth, with
// half-width ASCII, and the screen dump shows it with the tags stripped.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class SpriteText : SpriteRoot
{
	public enum Anchor_Pos
	{
		Upper_Left,
		Upper_Center,
		Upper_Right,
		Middle_Center,
		Lower_Left,
		MiddleCenter = Middle_Center,
		UpLeft = Upper_Left,
	}

	public enum Alignment_Type
	{
		Left,
		Center,
		Right,
	}

	private static readonly Regex sColourTag = new Regex(@"\[#[0-9A-Fa-f]{6}\]");

	private string mText = "";

	private float mCharacterSize = 32f;

	private float mLineSpacing = 1.1f;

	/// <summary>Word-wrap width in world units; 0 does not wrap.</summary>
	public float maxWidth;

	internal Anchor_Pos anchorPos = Anchor_Pos.Upper_Left;

	internal Alignment_Type alignment = Alignment_Type.Left;

	public string Text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public void SetCharacterSize(float size)
	{
		mCharacterSize = size;
	}

	public void SetLineSpacing(float spacing)
	{
		mLineSpacing = spacing;
	}

	public void SetAnchor(Anchor_Pos a)
	{
		anchorPos = a;
	}

	public void SetAlignment(Alignment_Type a)
	{
		alignment = a;
	}

	/// <summary>The text as shown: colour tags removed, wrapped at maxWidth.</summary>
	internal string DisplayText
	{
		get { return string.Join("\n", Lines()); }
	}

	/// <summary>Width of the widest line in world units.</summary>
	internal float TotalWidth
	{
		get
		{
			float w = 0f;
			foreach (string line in Lines()) w = Mathf.Max(w, LineWidth(line));
			return w;
		}
	}

	/// <summary>Width of the widest line in screen pixels.</summary>
	public float TotalScreenWidth
	{
		get
		{
			return TotalWidth / UnitsPerPixel;
		}
	}

	private float CharWidth(char c)
	{
		return c < 0x80 ? mCharacterSize * 0.5f : mCharacterSize;
	}

	private float LineWidth(string line)
	{
		float w = 0f;
		foreach (char c in line) w += CharWidth(c);
		return w;
	}

	private List<string> Lines()
	{
		List<string> lines = new List<string>();
		foreach (string raw in sColourTag.Replace(mText, "").Split('\n'))
		{
			if (maxWidth <= 0f)
			{
				lines.Add(raw);
				continue;
			}
			StringBuilder line = new StringBuilder();
			float w = 0f;
			foreach (string word in Regex.Split(raw, @"(?<= )"))
			{
				float ww = LineWidth(word);
				if (line.Length > 0 && w + ww > maxWidth)
				{
					lines.Add(line.ToString().TrimEnd());
					line.Clear();
					w = 0f;
				}
				line.Append(word);
				w += ww;
			}
			lines.Add(line.ToString());
		}
		return lines;
	}

	protected override string Describe()
	{
		return "text \"" + DisplayText.Replace("\n", "\\n") + "\"";
	}
}
