using UnityEngine;

/// <summary>
/// A cut-in of the special attack: the hero's and the partner's pictures over a background, by
/// partner and level; setup makes them, updateCutIn runs them a frame (false when it is over),
/// Destroy removes them.
/// </summary>
public class CutIn
{
	//-Member-----------------------------------------------------------------------------------
	protected SpecialBattleManager.ePartnerType mPartnerType;
	protected int mPartnerLv;
	protected float mTime;

	public CutIn(SpecialBattleManager.ePartnerType inPartnerType, int inPartnerLv)
	{
		mPartnerType = inPartnerType;
		mPartnerLv = inPartnerLv;
	}

	protected CutInChara NekuSprite { get; set; }
	protected CutInChara PartnerSprite { get; set; }
	protected CutInBackGround BGSprite { get; set; }

	//-Method-----------------------------------------------------------------------------------
	public virtual void setup()
	{
	}

	public virtual bool updateCutIn()
	{
		return false;
	}

	public virtual void Destroy()
	{
	}
}

/// <summary>
/// A character of a cut-in (the hero or the partner): its picture from its prefab.
/// </summary>
public class CutInChara
{
	//-Const------------------------------------------------------------------------------------
	protected const string cPrefabPath = "Prefabs/Battle/CutIn/";

	//-Member-----------------------------------------------------------------------------------
	protected AnimSprite mSprite;

	public CutInChara(string inName)
	{
		SpritePrefab.PrefabInfo info = BattleManager.GetBattleManager.BattlePrefab.AddSpritePrefab("CutIn" + inName, cPrefabPath + inName);
		mSprite = new AnimSprite(info.CreateSprite(Vector3.zero));
	}

	//-Method-----------------------------------------------------------------------------------
	public virtual void mainUpdate()
	{
	}

	public virtual void Destroy()
	{
		mSprite.DeleteSprite();
	}
}

/// <summary>
/// A level-3 cut-in character: it plays its table (its entrance animations, one after another, by
/// level), then, at the card game's set, its card animation.
/// </summary>
public class CutInCharaLv3 : CutInChara
{
	//-Const------------------------------------------------------------------------------------
	/// <summary>The table: animations 0..cTableLength-1; the card game's set is cCardAnim.</summary>
	private const int cTableLength = 2;
	private const int cCardAnim = 2;

	//-Member-----------------------------------------------------------------------------------
	private int mTableIndex;

	/// <summary>
	/// The hero (Neku) or the partner, of a partner and level.
	/// </summary>
	public CutInCharaLv3(SpecialBattleManager.ePartnerType inPartnerType, int inLv, bool inIsPartner)
		: base(inIsPartner ? inPartnerType.ToString() + "_Lv" + inLv : "NEKU_Lv" + inLv)
	{
		mSprite.PlayAnimation(0, true);
	}

	//-Method-----------------------------------------------------------------------------------
	public override void mainUpdate()
	{
		if (mTableIndex < cTableLength && !mSprite.IsAnimating())
		{
			mTableIndex++;
			if (mTableIndex < cTableLength)
			{
				mSprite.PlayAnimation(mTableIndex, true);
			}
		}
	}

	public bool isEndTable()
	{
		return mTableIndex >= cTableLength;
	}

	public void CardGameSet()
	{
		mSprite.PlayAnimation(cCardAnim, true);
	}
}

/// <summary>
/// The background of a cut-in, by partner and level.
/// </summary>
public class CutInBackGround : CutInChara
{
	public CutInBackGround(SpecialBattleManager.ePartnerType inPartnerType, int inLv)
		: base("BG_" + inPartnerType + "_Lv" + inLv)
	{
		mSprite.PlayAnimation(0, true);
	}

	//-Method-----------------------------------------------------------------------------------
	/// <summary>Its animation goes round.</summary>
	public void update()
	{
		if (!mSprite.IsAnimating())
		{
			mSprite.PlayAnimation(0, true);
		}
	}
}
