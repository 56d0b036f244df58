// Replacement for the third-party sprite/GUI library: the base sprite (SpriteRoot, SpriteBase),
// written from the game's calls. Art is a blank placeholder; hide/show, colour, offset and anchor
// are kept, and the host's screen dump lists the visible sprites (with their alpha and tint) and texts.
using System.Collections.Generic;
using UnityEngine;

public class SpriteRoot : MonoBehaviour
{
	public enum ANCHOR_METHOD
	{
		UPPER_LEFT,
		MIDDLE_CENTER,
		BOTTOM_LEFT,
		TEXTURE_OFFSET,
	}

	public ANCHOR_METHOD anchor = ANCHOR_METHOD.TEXTURE_OFFSET;

	public bool pixelPerfect;

	/// <summary>Size in world units.</summary>
	public float width;

	public float height;

	protected bool mHidden;

	protected Vector3 mOffset;

	protected Color mColor = Color.white;

	/// <summary>Resources path of the template this sprite was made from.</summary>
	internal string mTemplatePath;

	static SpriteRoot()
	{
		EngineLoop.ScreenParts.Add(ScreenDump);
	}

	public ANCHOR_METHOD Anchor
	{
		get { return anchor; }
		set { anchor = value; }
	}

	/// <summary>The camera the sprite's pixel size is measured through.</summary>
	public Camera CalcCamera { get; set; }

	public void SetCamera(Camera c)
	{
		CalcCamera = c;
	}

	public void SetAnchor(ANCHOR_METHOD a)
	{
		anchor = a;
	}

	public virtual void Hide(bool parts_hide_flg)
	{
		mHidden = parts_hide_flg;
	}

	public bool IsHidden()
	{
		return mHidden;
	}

	/// <summary>Moves the drawn quad away from the transform.</summary>
	public void SetOffset(Vector3 o)
	{
		mOffset = o;
	}

	public Vector3 offset
	{
		get { return mOffset; }
	}

	public void SetColor(Color c)
	{
		mColor = c;
	}

	public Color Color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public void Delete()
	{
		Object.Destroy(gameObject);
	}

	/// <summary>World units per screen pixel through the sprite's camera.</summary>
	internal float UnitsPerPixel
	{
		get
		{
			Camera cam = CalcCamera ?? Camera.main;
			return cam == null ? 1f : 2f * cam.orthographicSize / cam.pixelHeight;
		}
	}

	/// <summary>Drawn through the scene's main camera, in the game's top-down 960x640 screen pixels.</summary>
	internal Vector2 ScreenPosition
	{
		get
		{
			Camera cam = Camera.main ?? CalcCamera;
			Vector3 p = transform.position + mOffset;
			if (cam == null) return p;
			Vector3 s = cam.WorldToScreenPoint(p);
			return new Vector2(s.x, Screen.height - s.y);
		}
	}

	internal bool IsVisible
	{
		get { return !mHidden && mColor.a > 0f && gameObject.activeInHierarchy && !NearerThanCamera; }
	}

	/// <summary>The sprite lies in front of its camera's near plane, where it is not drawn.</summary>
	private bool NearerThanCamera
	{
		get
		{
			Camera cam = Camera.main ?? CalcCamera;
			return cam != null && cam.WorldToScreenPoint(transform.position + mOffset).z < cam.nearClipPlane;
		}
	}

	protected virtual string Describe()
	{
		return "sprite " + (mTemplatePath ?? name);
	}

	private static IEnumerable<string> ScreenDump()
	{
		foreach (GameObject go in EngineLoop.AllObjects())
		{
			foreach (SpriteRoot s in go.GetComponents<SpriteRoot>())
			{
				if (!s.IsVisible) continue;
				Vector2 p = s.ScreenPosition;
				if (p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) continue;
				Color c = s.mColor;
				string tint = c.r < 1f || c.g < 1f || c.b < 1f ? string.Format(" tint {0:F2} {1:F2} {2:F2}", c.r, c.g, c.b) : "";
				yield return string.Format("{0}{1} at ({2:F0}, {3:F0}){4}", s.Describe(), tint, p.x, p.y, c.a < 1f ? string.Format(" alpha {0:F2}", c.a) : "");
			}
		}
	}
}

public class SpriteBase : SpriteRoot
{
}
