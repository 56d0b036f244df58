using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A table of sprite prefabs by key: each key names one PackedSprite prefab under Resources, from
/// which any number of sprites is made. A key already entered gives its first entry again.
/// </summary>
public class SpritePrefab
{
	/// <summary>
	/// One prefab of the table.
	/// </summary>
	public class PrefabInfo
	{
		//-Member-----------------------------------------------------------------------------------
		private PackedSprite mTemplate;

		public PrefabInfo(string inResourcePath)
		{
			mTemplate = PackedSprite.LoadFromResource(inResourcePath);
		}

		//-Method-----------------------------------------------------------------------------------
		/// <summary>
		/// A new sprite of the prefab at a world position, drawn through the game's camera.
		/// </summary>
		public PackedSprite CreateSprite(Vector3 inPosition)
		{
			PackedSprite sprite = PackedSprite.Instantiate(mTemplate, inPosition, Quaternion.identity);
			sprite.CalcCamera = CalcCamera.GetCamera;
			return sprite;
		}
	}

	//-Member-----------------------------------------------------------------------------------
	private Dictionary<string, PrefabInfo> mPrefabTable = new Dictionary<string, PrefabInfo>();

	//-Method-----------------------------------------------------------------------------------
	public PrefabInfo AddSpritePrefab(string inKey, string inResourcePath)
	{
		PrefabInfo info = FindSpritePrefab(inKey);
		if (info == null)
		{
			info = new PrefabInfo(inResourcePath);
			mPrefabTable.Add(inKey, info);
		}
		return info;
	}

	public PrefabInfo FindSpritePrefab(string inKey)
	{
		PrefabInfo info;
		return mPrefabTable.TryGetValue(inKey, out info) ? info : null;
	}
}
