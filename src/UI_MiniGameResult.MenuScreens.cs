/*
 * Builds the sprite sets for each menu screen: a background window, a set of buttons for that
 * screen and one centred message line. Each builder loads one or two prefab templates from
 * Resources and instantiates copies of them. It attaches every copy to the camera from
 * CalcCamera.GetCamera, places it through calcoffset using position tables for that screen, and
 * picks an animation frame from matching tables, often switched by isJP. The results go into the
 * shared static fields bg_spr, button_spr, buttonbase_spr and mestext, which each call reassigns.
 * The template references are then dropped and unused assets are unloaded.
 */
using UnityEngine;

public partial class UI_MiniGameResult : MonoBehaviour
{
	private partial class OtosuMenuObj
	{
		/// <summary>
		/// Rebuilds the shared sprite fields for the given screen kind; a kind without a case
		/// leaves every field as it was. Each case needs its position and animation tables to hold
		/// at least as many entries as its loop count (4, 2, 4, 1 and 9, plus 4 for the stage base
		/// sprites), or indexing throws.
		/// </summary>
		public static void SetMenuScreen(MENUSCRKIND ikind)
		{
			switch (ikind)
			{
			case MENUSCRKIND.SelRole:
			{
				// The button template is loaded once and cloned four times, while the background
				// prefab is instantiated directly, so no local reference to it is kept.
				PackedSprite original = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsTopMenu");
				bg_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("Prefabs/UI/UI_Mbs/TopMenuWindow"));
				bg_spr.CalcCamera = CalcCamera.GetCamera;
				// TEXTURE_OFFSET anchoring is set here and in the WaitStartC and WaitStartCS
				// cases, but not in WaitStartP or the stage-select cases, so the background anchor
				// differs between screens.
				bg_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
				// Backgrounds use z 16, buttons and text 15.8, and stage base sprites 15.7, which
				// keeps the layers at distinct depths; the background position is not passed
				// through calcoffset.
				bg_spr.transform.position = new Vector3(0.5f, 0.5f, 16f);
				bg_spr.PlayAnim(0);
				bg_spr.Hide(parts_hide_flg: false);
				button_spr = new PackedSprite[4];
				for (int j = 0; j < 4; j++)
				{
					button_spr[j] = PackedSprite.Instantiate(original);
					button_spr[j].CalcCamera = CalcCamera.GetCamera;
					button_spr[j].transform.position = calcoffset(new Vector3(SelRoleBtnX[j], SelRoleBtnY[j], 15.8f));
					// The frame comes from SelRoleBtnP in Japanese mode and from SelRoleBtnPE
					// otherwise, so both tables must stay in step with the four positions.
					button_spr[j].PlayAnim(isJP ? SelRoleBtnP[j] : SelRoleBtnPE[j]);
					button_spr[j].Hide(parts_hide_flg: false);
				}
				mestext = new SpriteText[1];
				mestext[0] = getInstantiate();
				mestext[0].CalcCamera = CalcCamera.GetCamera;
				mestext[0].SetCharacterSize(textsize);
				mestext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				mestext[0].SetAlignment(SpriteText.Alignment_Type.Center);
				mestext[0].transform.position = calcoffset(new Vector3(480f, 60f, 15.8f));
				// The colour tag prefix is part of the string handed to the SpriteText, and the
				// number picks which MENU_BAYBADGE_ message follows it.
				mestext[0].Text = "[#FFFFFA]" + MENU_BAYBADGE_.GetMessage(5);
				mestext[0].Hide(parts_hide_flg: false);
				// Clearing the local template reference before Resources.UnloadUnusedAssets lets
				// Unity treat the loaded prefab as unreferenced; the instantiated copies held in
				// the fields stay in the scene.
				original = null;
				Resources.UnloadUnusedAssets();
				break;
			}
			case MENUSCRKIND.WaitStartP:
			{
				PackedSprite original2 = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsInvite");
				bg_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsInviteWindow"));
				bg_spr.CalcCamera = CalcCamera.GetCamera;
				bg_spr.transform.position = new Vector3(0.5f, 0.5f, 16f);
				bg_spr.PlayAnim(0);
				bg_spr.Hide(parts_hide_flg: false);
				button_spr = new PackedSprite[2];
				for (int k = 0; k < 2; k++)
				{
					button_spr[k] = PackedSprite.Instantiate(original2);
					button_spr[k].CalcCamera = CalcCamera.GetCamera;
					button_spr[k].transform.position = calcoffset(new Vector3(WSPBtnX[k], WSPBtnY[k], 15.8f));
					// The second button ignores WSPBtnP and plays frame 2 in Japanese mode or
					// frame 7 otherwise; the first button still reads WSPBtnP[0].
					if (k == 1)
					{
						button_spr[k].PlayAnim(isJP ? 2 : 7);
					}
					else
					{
						button_spr[k].PlayAnim(WSPBtnP[k]);
					}
					button_spr[k].Hide(parts_hide_flg: false);
				}
				mestext = new SpriteText[1];
				mestext[0] = getInstantiate();
				mestext[0].CalcCamera = CalcCamera.GetCamera;
				mestext[0].SetCharacterSize(textsize);
				mestext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				mestext[0].SetAlignment(SpriteText.Alignment_Type.Center);
				mestext[0].transform.position = calcoffset(new Vector3(480f, 60f, 15.8f));
				mestext[0].Text = "[#FFFFFA]" + MENU_BAYBADGE_.GetMessage(11);
				mestext[0].Hide(parts_hide_flg: false);
				original2 = null;
				Resources.UnloadUnusedAssets();
				break;
			}
			case MENUSCRKIND.WaitStartC:
			{
				PackedSprite original3 = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsInvite");
				bg_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsJoinWindow"));
				bg_spr.CalcCamera = CalcCamera.GetCamera;
				bg_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
				bg_spr.transform.position = new Vector3(0.5f, 0.5f, 16f);
				bg_spr.PlayAnim(0);
				bg_spr.Hide(parts_hide_flg: false);
				button_spr = new PackedSprite[4];
				for (int j = 0; j < 4; j++)
				{
					button_spr[j] = PackedSprite.Instantiate(original3);
					button_spr[j].CalcCamera = CalcCamera.GetCamera;
					button_spr[j].transform.position = calcoffset(new Vector3(WSCBtnX[j], WSCBtnY[j], 15.8f));
					button_spr[j].PlayAnim(WSCBtnP[j]);
					// Only the first of the four buttons gets Hide(false); buttons 1 to 3 get
					// Hide(true), so they start in the opposite visibility state.
					if (j == 0)
					{
						button_spr[j].Hide(parts_hide_flg: false);
					}
					else
					{
						button_spr[j].Hide(parts_hide_flg: true);
					}
				}
				mestext = new SpriteText[1];
				mestext[0] = getInstantiate();
				mestext[0].CalcCamera = CalcCamera.GetCamera;
				mestext[0].SetCharacterSize(textsize);
				mestext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				mestext[0].SetAlignment(SpriteText.Alignment_Type.Center);
				mestext[0].transform.position = calcoffset(new Vector3(480f, 60f, 15.8f));
				mestext[0].Text = "[#FFFFFA]" + MENU_BAYBADGE_.GetMessage(9);
				mestext[0].Hide(parts_hide_flg: false);
				original3 = null;
				Resources.UnloadUnusedAssets();
				break;
			}
			case MENUSCRKIND.WaitStartCS:
			{
				PackedSprite original4 = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsInvite");
				bg_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsInviteWindow"));
				bg_spr.CalcCamera = CalcCamera.GetCamera;
				bg_spr.anchor = SpriteRoot.ANCHOR_METHOD.TEXTURE_OFFSET;
				bg_spr.transform.position = new Vector3(0.5f, 0.5f, 16f);
				bg_spr.PlayAnim(0);
				bg_spr.Hide(parts_hide_flg: false);
				button_spr = new PackedSprite[1];
				for (int m = 0; m < 1; m++)
				{
					button_spr[m] = PackedSprite.Instantiate(original4);
					button_spr[m].CalcCamera = CalcCamera.GetCamera;
					// This single button takes its position from the WaitStartP tables (WSPBtnX
					// and WSPBtnY) but its frame from WSCBtnP. It therefore shares its place with
					// the first WaitStartP button and its frame with the first WaitStartC button.
					button_spr[m].transform.position = calcoffset(new Vector3(WSPBtnX[m], WSPBtnY[m], 15.8f));
					button_spr[m].PlayAnim(WSCBtnP[m]);
					button_spr[m].Hide(parts_hide_flg: false);
				}
				mestext = new SpriteText[1];
				mestext[0] = getInstantiate();
				mestext[0].CalcCamera = CalcCamera.GetCamera;
				mestext[0].SetCharacterSize(textsize);
				mestext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				mestext[0].SetAlignment(SpriteText.Alignment_Type.Center);
				mestext[0].transform.position = calcoffset(new Vector3(480f, 60f, 15.8f));
				mestext[0].Text = "[#FFFFFA]" + MENU_BAYBADGE_.GetMessage(10);
				mestext[0].Hide(parts_hide_flg: false);
				original4 = null;
				Resources.UnloadUnusedAssets();
				break;
			}
			case MENUSCRKIND.SelStageP:
			{
				PackedSprite original5 = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsStageSel");
				// Two templates are used here: MbsStageSel for the nine buttons and for base
				// sprites 0, 2 and 3, and a language-specific prefab used only for base sprite 1.
				PackedSprite original6 = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/" + (isJP ? "MbsStgSel00" : "MbsStageSel00E"));
				bg_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/" + (isJP ? "MbsStageSelWindow" : "MbsStageSelWindowE")));
				bg_spr.CalcCamera = CalcCamera.GetCamera;
				bg_spr.transform.position = new Vector3(0.5f, 0.5f, 16f);
				bg_spr.PlayAnim(0);
				bg_spr.Hide(parts_hide_flg: false);
				button_spr = new PackedSprite[9];
				for (int n = 0; n < 9; n++)
				{
					button_spr[n] = PackedSprite.Instantiate(original5);
					button_spr[n].CalcCamera = CalcCamera.GetCamera;
					button_spr[n].transform.position = calcoffset(new Vector3(SSPBtnX[n], SSPBtnY[n], 15.8f));
					button_spr[n].PlayAnim(isJP ? SSPBtnP[n] : SSPBtnPE[n]);
					button_spr[n].Hide(parts_hide_flg: false);
				}
				// The four base sprites use the SSPSpr tables and sit at z 15.7, a different depth
				// from the buttons at 15.8.
				buttonbase_spr = new PackedSprite[4];
				for (int num = 0; num < 4; num++)
				{
					if (num == 1)
					{
						buttonbase_spr[num] = PackedSprite.Instantiate(original6);
					}
					else
					{
						buttonbase_spr[num] = PackedSprite.Instantiate(original5);
					}
					buttonbase_spr[num].CalcCamera = CalcCamera.GetCamera;
					buttonbase_spr[num].transform.position = calcoffset(new Vector3(SSPSprX[num], SSPSprY[num], 15.7f));
					// Base sprite 3 plays frame 17 outside Japanese mode and SSPSprP[3] otherwise;
					// in both cases it then gets Hide(true), unlike sprites 0 to 2.
					if (num == 3 && !isJP)
					{
						buttonbase_spr[num].PlayAnim(17);
					}
					else
					{
						buttonbase_spr[num].PlayAnim(SSPSprP[num]);
					}
					if (num == 3)
					{
						buttonbase_spr[num].Hide(parts_hide_flg: true);
					}
					else
					{
						buttonbase_spr[num].Hide(parts_hide_flg: false);
					}
				}
				mestext = new SpriteText[1];
				mestext[0] = getInstantiate();
				mestext[0].CalcCamera = CalcCamera.GetCamera;
				mestext[0].SetCharacterSize(textsize);
				mestext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				mestext[0].SetAlignment(SpriteText.Alignment_Type.Center);
				// This message is placed at y 70, rather than the 60 used on the other screens.
				mestext[0].transform.position = calcoffset(new Vector3(480f, 70f, 15.8f));
				mestext[0].Text = "[#FFFFFA]" + MENU_BAYBADGE_.GetMessage(14);
				mestext[0].Hide(parts_hide_flg: false);
				original5 = null;
				original6 = null;
				Resources.UnloadUnusedAssets();
				break;
			}
			// The steps match SelStageP except for base sprite 0's frame, the message number and
			// the message height.
			case MENUSCRKIND.SelStageC:
			{
				PackedSprite original = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsStageSel");
				PackedSprite original7 = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/" + (isJP ? "MbsStgSel00" : "MbsStageSel00E"));
				bg_spr = PackedSprite.Instantiate(PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/" + (isJP ? "MbsStageSelWindow" : "MbsStageSelWindowE")));
				bg_spr.CalcCamera = CalcCamera.GetCamera;
				bg_spr.transform.position = new Vector3(0.5f, 0.5f, 16f);
				bg_spr.PlayAnim(0);
				bg_spr.Hide(parts_hide_flg: false);
				button_spr = new PackedSprite[9];
				for (int l = 0; l < 9; l++)
				{
					button_spr[l] = PackedSprite.Instantiate(original);
					button_spr[l].CalcCamera = CalcCamera.GetCamera;
					button_spr[l].transform.position = calcoffset(new Vector3(SSPBtnX[l], SSPBtnY[l], 15.8f));
					button_spr[l].PlayAnim(isJP ? SSPBtnP[l] : SSPBtnPE[l]);
					button_spr[l].Hide(parts_hide_flg: false);
				}
				buttonbase_spr = new PackedSprite[4];
				for (int num2 = 0; num2 < 4; num2++)
				{
					if (num2 == 1)
					{
						buttonbase_spr[num2] = PackedSprite.Instantiate(original7);
					}
					else
					{
						buttonbase_spr[num2] = PackedSprite.Instantiate(original);
					}
					buttonbase_spr[num2].CalcCamera = CalcCamera.GetCamera;
					buttonbase_spr[num2].transform.position = calcoffset(new Vector3(SSPSprX[num2], SSPSprY[num2], 15.7f));
					if (num2 == 3 && !isJP)
					{
						buttonbase_spr[num2].PlayAnim(17);
					}
					else if (num2 == 0)
					{
						// Base sprite 0's frame is offset by GetSelfMemNum(): a result of 0 plays
						// frame 2 and a result of 1 plays frame 3. The non-Japanese check for
						// index 3 comes first, but it can never match index 0.
						buttonbase_spr[num2].PlayAnim(2 + GetSelfMemNum());
					}
					else
					{
						buttonbase_spr[num2].PlayAnim(SSPSprP[num2]);
					}
					if (num2 == 3)
					{
						buttonbase_spr[num2].Hide(parts_hide_flg: true);
					}
					else
					{
						buttonbase_spr[num2].Hide(parts_hide_flg: false);
					}
				}
				mestext = new SpriteText[1];
				mestext[0] = getInstantiate();
				mestext[0].CalcCamera = CalcCamera.GetCamera;
				mestext[0].SetCharacterSize(textsize);
				mestext[0].SetAnchor(SpriteText.Anchor_Pos.Upper_Center);
				mestext[0].SetAlignment(SpriteText.Alignment_Type.Center);
				mestext[0].transform.position = calcoffset(new Vector3(480f, 60f, 15.8f));
				// The message index here is the constant PROC_MAXDPTH, not a literal number as in
				// the other cases.
				mestext[0].Text = "[#FFFFFA]" + MENU_BAYBADGE_.GetMessage(PROC_MAXDPTH);
				mestext[0].Hide(parts_hide_flg: false);
				original = null;
				original7 = null;
				Resources.UnloadUnusedAssets();
				break;
			}
			}
		}

		/// <summary>
		/// Builds only the background, choosing the Japanese or E tutorial window; button_spr,
		/// buttonbase_spr and mestext are left as they were.
		/// </summary>
		public static void SetMenuScreenTutorial()
		{
			PackedSprite original = PackedSprite.LoadFromResource(isJP ? "prefabs/UI/UI_Mbs/MbsTutorialWindow" : "prefabs/UI/UI_Mbs/MbsTutorialWindowE");
			bg_spr = PackedSprite.Instantiate(original);
			bg_spr.CalcCamera = CalcCamera.GetCamera;
			bg_spr.transform.position = new Vector3(0.5f, 0.5f, 16f);
			bg_spr.PlayAnim(0);
			bg_spr.Hide(parts_hide_flg: false);
			original = null;
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Follows the same background-only pattern as the tutorial, but with one window prefab for
		/// every language, so isJP is not consulted.
		/// </summary>
		public static void SetMenuScreenTitle()
		{
			PackedSprite original = PackedSprite.LoadFromResource("prefabs/UI/UI_Mbs/MbsTitleBGWindow");
			bg_spr = PackedSprite.Instantiate(original);
			bg_spr.CalcCamera = CalcCamera.GetCamera;
			bg_spr.transform.position = new Vector3(0.5f, 0.5f, 16f);
			bg_spr.PlayAnim(0);
			bg_spr.Hide(parts_hide_flg: false);
			original = null;
			Resources.UnloadUnusedAssets();
		}

		public static void SetMenuScreenRankingWait(string iug_string_tbl)
		{
		}
	}
}
