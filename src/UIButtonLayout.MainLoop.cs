using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif

public partial class UIButtonLayout :MonoBehaviour{
	private void setcursorpos( Vector3 ipos ){
		CursorSpr[0].transform.position = calcoffset( new Vector3( ipos.x + 2.0f, ipos.y + 2.0f, ipos.z ) );
		CursorSpr[1].transform.position = calcoffset( new Vector3( ipos.x + 70.0f + 2.0f, ipos.y + 2.0f, ipos.z ) );
		if(!isSetUseCursor){
			CursorSpr[2].transform.position = calcoffset( new Vector3( ipos.x + 2.0f, ipos.y + 76.0f + 2.0f, ipos.z ) );
			CursorSpr[3].transform.position = calcoffset( new Vector3( ipos.x + 70.0f + 2.0f, ipos.y + 76.0f + 2.0f, ipos.z ) );
		}else{
			CursorSpr[2].transform.position = calcoffset( new Vector3( ipos.x + 2.0f, ipos.y + 70.0f + 2.0f, ipos.z ) );
			CursorSpr[3].transform.position = calcoffset( new Vector3( ipos.x + 70.0f + 2.0f, ipos.y + 70.0f + 2.0f, ipos.z ) );
		}
		for(int ii = 0; ii < 4; ii++){
			CursorSpr[ii].Hide(false);
		}
	}

	///
	/// 更新処理
	///
	void Update(){
		if(mMainFlag){
			mUITouch.Update();
			
			if(Me_Work.bgmrequest){
				if(!SoundManager.IsPlayBGM()){
					Me_Work.bgmrequest = false;
					SoundManager.PlayBGM(((SoundManager.eBGMLabel)(MiscParam.GetMiscParam.menuBGM)));
				}
			}
			if(!mOnAnimation){
				if(!mIsHelpWinOpen && !mIsErrWinopn){
					if(!mItemOnDrugging && !mSetBoxOnDrugging && mSortSelected == -1 && !mItemListDrugf){
						PlayerIconFunc();
						PartnerSelFunc();
					}
					if(mSortSelected == -1 && !mSetBoxOnDrugging && mDetailXofs == 0.0f){
						itemlistfunc();
					}
					if(!mItemOnDrugging && !mSetBoxOnDrugging && !mItemListDrugf && mDetailXofs == 0.0f && (mItemListTop % 102.0f) < 1.0f){
						sortbtnfunc();
					}
					if(mSortSelected == -1 && !mItemOnDrugging && !mItemListDrugf && mDetailXofs == 0.0f){
						setboxfunc();
					}
					if(mSortSelected == -1 && !mItemOnDrugging && !mSetBoxOnDrugging && !mItemListDrugf && (mItemListTop % 102.0f) < 1.0f){
						detailfunc();
					}
				}else{
					if(mIsHelpWinOpen){
						helpwindowfunc();
					}else if(mIsErrWinopn){
						errwindowfunc();
					}
				}
			}
			
		}
		backbuttonfuncanddraw();
		PlayerIconAnimation();
		itemdraw();
		sortbtndraw();
		detaildraw();
		arrowdraw();
		touchiconanim();
		helpwindowdraw();
		cursoranim();
		if(isSetUseCursor){
			for(int ii = 0; ii < 4;ii++){
				if(mIsPartner){
					if( SetCursorBank == (int)param.Neku.Partner ){
						CursorSpr[ii].Hide(false);
					}else{
						CursorSpr[ii].Hide(true);
					}
				}else{
					if( SetCursorBank == 0 ){
						CursorSpr[ii].Hide(false);
					}else{
						CursorSpr[ii].Hide(true);
					}
				}
			}
		}
		if(mExitFlag){
			Global.CameraFade.StartFade( new Color( 1.0f , 1.0f , 1.0f , 1.0f ) , 0.2f , new CameraFade.FadeEndDelegate( FadeOutDelegate ) );
			mExitFlag = false;
			mMainFlag = false;
		}
	}

	///
	/// 開始実行
	///
	void Awake()
	{
		Global.SetTargetFPS();
	}

	/// <summary>
	/// Get the instantiate text.
	/// 言語切替用。
	/// </summary>
	/// <returns>
	/// The instantiate.
	/// </returns>
	private SpriteText getInstantiate()
	{
		if (Global.LanguageType == Global.eLanguageType.JA) return Instantiate(texttexturebase) as SpriteText;
		else return Instantiate(texttexturebaseE) as SpriteText;
	}

	/// <summary>
	/// Changes the text material.
	/// もう使わない。
	/// </summary>
	/// <returns>
	/// The text material.
	/// </returns>
	/// <param name='inspr'>
	/// The sprite, returned unchanged.
	/// </param>
	private PackedSprite ChangeMat( PackedSprite inspr ){
		return inspr;
	}
}
