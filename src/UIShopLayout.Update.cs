/*
 * Runs the shop screen each frame: while the main flag is set it reads touch input and, unless an
 * animation or message window blocks it, runs the cart buttons, detail panel and sub-sequence.
 * Drawing and animation steps run every frame regardless. Raising the exit flag saves, fades out
 * music and screen, and clears both flags.
 */
using UnityEngine;

public partial class UIShopLayout : MonoBehaviour {
	void Update() {
		if(mMainFlg) {
			mUITouch.Update();
			if(!mOnAnimation) {
				if(!mIsMessageWin) {
					cartbuttonfuncanddraw();
					// The detail panel reacts only while the item list is neither dragged, offset
					// nor scrolling.
					if(!isItemListDragging && mItemListXOfs == 0.0f && mScrollDir == 0) {
						detailfunc();
					}
				}
				// The sub-sequence waits until the detail panel is idle.
				if(!mDetailDrugf && mDetailAnimDir == 0 && mDetailXofs == 0.0f) {
					SubSeq_Exec();
				}
			}
			if(Sh_Work.mode != Sh_Work.modeTrg) {
				Sh_Work.mode = Sh_Work.modeTrg;
			}
		}
		// 表示系は更新を回しておかないとタッチ処理にラグが発生するので常時処理
		itemdraw();
		detaildraw();
		touchiconanim();
		messagewindowdraw();
		cursoranim();
		regianim();

		if(mExitFlg) {
			Sh_Work.SH_SaveGlobalData();
			SoundManager.StopBGM(1.5f);
			Global.CameraFade.StartFade(
										new Color(1.0f,
												1.0f,
												1.0f, 1.0f),
										0.2f, FadeOutDelegate);
			// Clearing both flags makes the save and fade start only once and stops input
			// processing.
			mExitFlg = false;
			mMainFlg = false;
		}
	}

	void Awake() {
		Global.SetTargetFPS();
	}

	private void regianim() {
		if(regiflashenable) {
			float fR;
			float fG;
			float fB;
			float fA;
			// Brightness goes from 1 down to 0.2 at 0.4s and back to 1 at 0.8s; at 0.2s it is
			// sin(π/4)+0.2 ≈ 0.91.
			if(animcount > 0.4f) {
				float temp = (Mathf.Sin((1.0f - ((0.8f - animcount) / 0.4f)) * Mathf.PI / 2.0f)) + 0.2f; 
				if(temp >= 1f) { temp = 1f; }
				fR = 1.00f*temp;
				fG = 0.8470589f*temp;
				fB = 0.2274510f*temp;
				fA = 1f*temp;
			} else {
				float temp = (Mathf.Sin((1.0f - (animcount / 0.4f)) * Mathf.PI / 2.0f)) + 0.2f; 
				if(temp >= 1f) { temp = 1f; }
				fR = 1.00f*temp;
				fG = 0.8470589f*temp;
				fB = 0.2274510f*temp;
				fA = 1f*temp;
			}
			regi_flash_spr.SetColor(new Color(fR, fG, fB, fA));
			animcount += Time.deltaTime;
			if(animcount >= 0.8f) {
				// Subtracting keeps the leftover time, so the cycle stays in step.
				animcount -= 0.8f;
			}
		} else {
			regi_flash_spr.SetColor(new Color(1f, 0.8470589f, 0.2274510f, 1f));
		}
	}

	//!< カーソル用PackedSpriteの座標を変更
	private void setcursorpos(Vector3 ipos) {
		// The four corners sit 70 apart in x and 76 apart in y, all shifted 2 left.
		CursorSpr[0].transform.position = calcoffset(new Vector3(ipos.x - 2f, ipos.y, ipos.z));
		CursorSpr[1].transform.position = calcoffset(new Vector3(ipos.x + 70f - 2f, ipos.y, ipos.z));
		CursorSpr[2].transform.position = calcoffset(new Vector3(ipos.x - 2f, ipos.y + 76f, ipos.z));
		CursorSpr[3].transform.position = calcoffset(new Vector3(ipos.x + 70f - 2f, ipos.y + 76f, ipos.z));
		for(int i = 0; i < 4; i++) {
			CursorSpr[i].Hide(false);
		}
	}

	private SpriteText getInstantiate() {
		if(Global.LanguageType == Global.eLanguageType.JA) {
	   		return GameObject.Instantiate(textbase) as SpriteText;
		} else {
	   		return GameObject.Instantiate(textbaseE) as SpriteText;
		}
	}
}
