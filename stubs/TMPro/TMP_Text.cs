// Stand-in for TextMeshPro (TMPro): TMP_Text with its text info, TextMeshProUGUI (UI) and TextMeshPro (world space), and
// the font asset. Every character counts as one visible character, and one page holds them all.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public struct TMP_PageInfo
	{
		public int firstCharacterIndex;
		public int lastCharacterIndex;
	}

	public class TMP_TextInfo
	{
		public int characterCount;
		public int pageCount;
		public TMP_PageInfo[] pageInfo;

		internal TMP_TextInfo(string text)
		{
			characterCount = text.Length;
			pageCount = 1;
			pageInfo = new[] { new TMP_PageInfo { firstCharacterIndex = 0, lastCharacterIndex = text.Length - 1 } };
		}
	}

	// The placeholder font has a glyph for every character.
	public class TMP_FontAsset : ScriptableObject
	{
		public bool HasCharacters(string text, out List<char> missingCharacters)
		{
			missingCharacters = new List<char>();
			return true;
		}
	}

	public abstract class TMP_Text : Graphic
	{
		string m_Text = "";
		int m_MaxVisibleCharacters = 99999;
		TMP_FontAsset m_FontAsset;
		Material m_SharedMaterial;
		[NonSerialized] TMP_TextInfo m_TextInfo;

		public virtual string text
		{
			get { return m_Text; }
			set
			{
				m_Text = value ?? "";
				m_TextInfo = null;
			}
		}

		public float alpha
		{
			get { return color.a; }
			set
			{
				var c = color;
				c.a = value;
				color = c;
			}
		}

		public int maxVisibleCharacters
		{
			get { return m_MaxVisibleCharacters; }
			set { m_MaxVisibleCharacters = value; }
		}

		public TMP_FontAsset font
		{
			get
			{
				if (m_FontAsset == null)
				{
					m_FontAsset = ScriptableObject.CreateInstance<TMP_FontAsset>();
					m_FontAsset.name = "Default Font";
				}
				return m_FontAsset;
			}
			set { m_FontAsset = value; }
		}

		public Material fontSharedMaterial
		{
			get { return m_SharedMaterial; }
			set { m_SharedMaterial = value; }
		}

		// The layout of the current text, as of the last mesh update (the text is laid out again once it has changed).
		public TMP_TextInfo textInfo
		{
			get { return m_TextInfo ??= new TMP_TextInfo(m_Text); }
		}

		// Lays out the given string without showing it; textInfo holds that layout until the text is rebuilt.
		public TMP_TextInfo GetTextInfo(string text)
		{
			return m_TextInfo = new TMP_TextInfo(text ?? "");
		}

		public void ForceMeshUpdate()
		{
			m_TextInfo = new TMP_TextInfo(m_Text);
		}
	}

	public class TextMeshProUGUI : TMP_Text
	{
	}

	public class TextMeshPro : TMP_Text
	{
		internal override bool isScreenSpace
		{
			get { return false; }
		}
	}
}
