// Stand-in for the Unity engine's camera, renderer, texture and immediate-mode GUI types: plain
// holders (there is no renderer); GUI draws are recorded for the host's screen dump.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// An orthographic camera over the fixed 960x640 screen.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;

		public static Camera main
		{
			get
			{
				// The scene's own main camera (the latest one tagged MainCamera) wins over the boot one.
				Camera found = null;
				foreach (GameObject go in EngineLoop.AllObjects())
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && go.tag == "MainCamera" && go.activeInHierarchy) found = c;
				}
				return found;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Rect pixelRect { get { return new Rect(0, 0, pixelWidth, pixelHeight); } }

		private float UnitsPerPixel { get { return 2f * orthographicSize / pixelHeight; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }

		public Color backgroundColor;
		/// <summary>What lies nearer than this along the view (z) is not drawn.</summary>
		public float nearClipPlane = 0.3f;
		public RenderTexture targetTexture;
		/// <summary>Width over height of the screen.</summary>
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }
		public int cullingMask = -1;

		// There is no renderer: a render draws nothing.
		public void Render() { }
	}

	public class GUILayer : Behaviour { }

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];

		/// <summary>No lighting: the normals are not kept.</summary>
		public void RecalculateNormals() { }

		public void Clear()
		{
			vertices = new Vector3[0];
			colors = new Color[0];
			uv = new Vector2[0];
			triangles = new int[0];
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public Material() { }

		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; name = source.name; }

		private readonly System.Collections.Generic.Dictionary<string, float> mFloats = new System.Collections.Generic.Dictionary<string, float>();

		public void SetFloat(string propertyName, float value) { mFloats[propertyName] = value; }

		public float GetFloat(string propertyName) { float v; return mFloats.TryGetValue(propertyName, out v) ? v : 0f; }

		private readonly System.Collections.Generic.Dictionary<string, Vector4> mVectors = new System.Collections.Generic.Dictionary<string, Vector4>();

		public void SetVector(string propertyName, Vector4 value) { mVectors[propertyName] = value; }

		public Vector4 GetVector(string propertyName) { Vector4 v; return mVectors.TryGetValue(propertyName, out v) ? v : new Vector4(0, 0, 0, 0); }

		private readonly System.Collections.Generic.Dictionary<string, Texture> mTextures = new System.Collections.Generic.Dictionary<string, Texture>();

		public void SetTexture(string propertyName, Texture value) { mTextures[propertyName] = value; }

		public Texture GetTexture(string propertyName) { Texture t; return mTextures.TryGetValue(propertyName, out t) ? t : null; }

		/// <summary>Its vector and float values, as the screen dump shows them.</summary>
		internal string Values()
		{
			System.Text.StringBuilder b = new System.Text.StringBuilder();
			foreach (KeyValuePair<string, Vector4> v in mVectors) b.AppendFormat(" {0} ({1:F3}, {2:F3}, {3:F3}, {4:F3})", v.Key, v.Value.x, v.Value.y, v.Value.z, v.Value.w);
			foreach (KeyValuePair<string, float> f in mFloats) b.AppendFormat(" {0} {1:F3}", f.Key, f.Value);
			return b.ToString();
		}
	}

	/// <summary>
	/// Draws a texture into another through a material: there are no pixels; the destination
	/// takes the source's size and the material it was drawn with.
	/// </summary>
	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest, Material mat)
		{
			if (dest == null) return;
			dest.width = source != null ? source.width : Screen.width;
			dest.height = source != null ? source.height : Screen.height;
			dest.BlitMaterial = mat;
		}
	}

	public class Shader : Object
	{
	}

	public class Texture : Object
	{
		private static int sNextNativeID;
		private readonly int mNativeID = sNextNativeID++;

		public int width;
		public int height;

		public int GetNativeTextureID() { return mNativeID; }
	}

	public class RenderTexture : Texture
	{
		/// <summary>The material the last Graphics.Blit into it drew with.</summary>
		public Material BlitMaterial;
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture
	{
		private readonly Color[] mPixels;

		// A blank placeholder for missing art.
		internal Texture2D() { mPixels = new Color[0]; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			mPixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { mPixels[y * width + x] = color; }

		public Color GetPixel(int x, int y) { return mPixels[y * width + x]; }

		public void Apply() { }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public enum FontStyle { Normal, Bold }

	/// <summary>A font asset (no glyphs: nothing is rendered).</summary>
	public class Font : Object { }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public Font font;
	}

	/// <summary>The styles of the immediate-mode GUI controls.</summary>
	public class GUISkin
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle toggle = new GUIStyle();
		public GUIStyle textArea = new GUIStyle();
	}

	/// <summary>
	/// Immediate-mode GUI: each call made in OnGUI is recorded as one line of the frame's screen.
	/// </summary>
	public static class GUI
	{
		internal static readonly List<string> sDraws = new List<string>();

		public static int depth;

		public static void Label(Rect position, Texture image, GUIStyle style)
		{
			Texture2D t = image as Texture2D;
			string what = t != null && t.width == 1 && t.height == 1 ? "colour " + t.GetPixel(0, 0) : "texture " + image?.name;
			sDraws.Add("GUI.Label " + Place(position) + " " + what);
		}

		public static void Label(Rect position, Texture image) { Label(position, image, null); }

		public static void Label(Rect position, string text, GUIStyle style) { sDraws.Add("GUI.Label " + Place(position) + " \"" + text + "\""); }

		public static void Label(Rect position, string text) { Label(position, text, null); }

		internal static readonly GUISkin sDefaultSkin = new GUISkin();

		public static GUISkin skin = sDefaultSkin;

		/// <summary>
		/// The GUI's transform of its 960x640 layout to the screen (scale and translation are used).
		/// </summary>
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>
		/// True on the frame a touch is released inside the control (screen pixels through the GUI
		/// matrix, origin top left), as a tap on a phone gives a button.
		/// </summary>
		/// <summary>
		/// The origin of the current GUILayout area: controls inside an area are placed relative
		/// to it.
		/// </summary>
		internal static Vector2 sOrigin;

		private static Rect Place(Rect position)
		{
			return new Rect(position.x + sOrigin.x, position.y + sOrigin.y, position.width, position.height);
		}

		internal static bool Clicked(Rect position)
		{
			if (!Input.GetButtonUp("Fire1")) return false;
			Vector3 m = Input.mousePosition;
			Vector2 p = new Vector2((m.x - matrix.m03) / matrix.m00, (Screen.height - m.y - matrix.m13) / matrix.m11);
			return position.Contains(p);
		}

		public static bool Button(Rect position, string text)
		{
			position = Place(position);
			sDraws.Add("GUI.Button " + position + " \"" + text + "\"");
			return Clicked(position);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			position = Place(position);
			sDraws.Add("GUI.Toggle " + position + " " + (value ? "[x]" : "[ ]") + " \"" + text + "\"");
			return Clicked(position) ? !value : value;
		}

		public static bool Button(Rect position, Texture image)
		{
			position = Place(position);
			sDraws.Add("GUI.Button " + position + " texture " + image?.name);
			return Clicked(position);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend = true)
		{
			sDraws.Add("GUI.DrawTexture " + Place(position) + " texture " + image?.name);
		}
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	/// <summary>
	/// Automatic layout of the immediate-mode GUI: areas (their controls, GUI's too, are placed
	/// relative to the area), horizontal rows, buttons and labels placed one after another (a
	/// control is 12 pixels a character plus 20 wide and 30 high).
	/// </summary>
	public static class GUILayout
	{
		private class Group { public Rect area; public float x; public float y; public bool horizontal; public float rowHeight; public float top; public float width; }

		private static readonly Stack<Group> sGroups = new Stack<Group>();
		private const float cHeight = 30f;

		public static void BeginArea(Rect screenRect)
		{
			sGroups.Push(new Group { area = screenRect });
			GUI.sOrigin = new Vector2(screenRect.x, screenRect.y);
		}

		public static void EndArea()
		{
			sGroups.Pop();
			GUI.sOrigin = Vector2.zero;
		}

		public static void BeginHorizontal(string style)
		{
			Group g = sGroups.Peek();
			sGroups.Push(new Group { area = g.area, x = g.x, y = g.y, horizontal = true });
		}

		public static void EndHorizontal()
		{
			Group row = sGroups.Pop();
			Group g = sGroups.Peek();
			g.y = row.y + row.rowHeight;
		}

		public static void BeginHorizontal() { BeginHorizontal(null); }

		public static void BeginVertical()
		{
			Group g = sGroups.Peek();
			sGroups.Push(new Group { area = g.area, x = g.x, y = g.y, top = g.y });
		}

		/// <summary>A column inside a row moves the row on by its widest control.</summary>
		public static void EndVertical()
		{
			Group column = sGroups.Pop();
			Group g = sGroups.Peek();
			if (g.horizontal) { g.x += column.width; g.rowHeight = Mathf.Max(g.rowHeight, column.y - column.top); } else g.y = column.y;
		}

		public static void Space(float pixels)
		{
			Group g = sGroups.Peek();
			if (g.horizontal) g.x += pixels; else g.y += pixels;
		}

		private static Rect Next(string text)
		{
			Group g = sGroups.Peek();
			Rect r = new Rect(g.x, g.y, g.horizontal ? text.Length * 12f + 20f : g.area.width, cHeight);
			if (g.horizontal) { g.x += r.width; g.rowHeight = cHeight; } else g.y += cHeight;
			return r;
		}

		/// <summary>An image control is the image's size.</summary>
		private static Rect Next(Texture image)
		{
			Group g = sGroups.Peek();
			Rect r = new Rect(g.x, g.y, image.width, image.height);
			if (g.horizontal) { g.x += r.width; g.rowHeight = Mathf.Max(g.rowHeight, r.height); } else { g.y += r.height; g.width = Mathf.Max(g.width, r.width); }
			return r;
		}

		public static bool Button(string text) { return GUI.Button(Next(text), text); }

		public static bool Button(Texture image) { return GUI.Button(Next(image), image); }

		public static void Label(Texture image) { GUI.Label(Next(image), image); }

		public static void Label(string text) { GUI.Label(Next(text), text); }
	}
}
