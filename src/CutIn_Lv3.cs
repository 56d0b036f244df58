/*
 * Drives a level-3 cut-in made of two CutInCharaLv3 sprites and a background, updating all three
 * each frame and reporting when its time window ends.
 */
using UnityEngine;

public class CutIn_Lv3 : CutIn
{
	public CutIn_Lv3(SpecialBattleManager.ePartnerType inPartnerType, int inPartnerLv) : base(inPartnerType, inPartnerLv)
	{
	}

	public override void setup()
	{
		NekuSprite = new CutInCharaLv3(mPartnerType, mPartnerLv, false);
		PartnerSprite = new CutInCharaLv3(mPartnerType, mPartnerLv, true);
		BGSprite = new CutInBackGround(mPartnerType, mPartnerLv);
		mTime = 0f;
	}

	public override bool updateCutIn()
	{
		mTime += Time.deltaTime;
		NekuSprite.mainUpdate();
		PartnerSprite.mainUpdate();
		BGSprite.update();
		CutInCharaLv3 cutInCharaLv = NekuSprite as CutInCharaLv3;
		// Fires once: the game flag stops CardGameSet from being called again after the Neku
		// sprite first reports its table finished.
		if (cutInCharaLv.isEndTable() && !game)
		{
			(NekuSprite as CutInCharaLv3).CardGameSet();
			(PartnerSprite as CutInCharaLv3).CardGameSet();
			game = true;
		}
		mCheckTime += Time.deltaTime;
		// Once mCheckTime passes 1.4 s (about 85 frames at 60 fps), this returns false to signal
		// that the cut-in is over.
		if (mCheckTime > CutIn_Lv3.cTime)
		{
			return false;
		}
		return true;
	}

	public override void Destroy()
	{
		NekuSprite.Destroy();
		PartnerSprite.Destroy();
		BGSprite.Destroy();
	}

	private const float cEndLv3Time = 105f;

	private const float cTime = 1.4f;

	private float mCheckTime;

	private bool game;
}
