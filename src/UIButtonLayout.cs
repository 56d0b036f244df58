/*
 * Drives the arrow markers that show where the selected card can be placed, and handles touch
 * input on a three-page detail panel. arrowdraw sets markers for slots 0 to 3 and slot 4, each
 * slot pairing arrowcursorspr[i] with arrowcursorspr[i+5] and arrowiconspr[i], then advances a
 * pulsing alpha that it uses on the next call. detailfunc turns tab taps, previous/next buttons,
 * flicks and drags into a page direction in mDetailAnimDir and sets mOnAnimation. Because
 * detailfunc ignores input while mDetailAnimDir is non-zero, the code that runs the page animation
 * must set it back to 0.
 */
using UnityEngine;

public partial class UIButtonLayout : MonoBehaviour {
//-------------------------------

	private void arrowdraw()
	{
		// Picks the row of setLst and status to use; without a partner the None value becomes the
		// index.
		int nowPartner=(int)(mIsPartner==true? param.Neku.Partner : PlayerParam.ePartnerType.None);
		if(Me_Work.selItem.id!=9999){
			if(isSetUseCursor==false || mSetBoxOnDrugging==true){
				// セットカードの場合
				if(Me_Work.selItem.type == (int)MEWORK.LstCard.SET){
				    // bsame is true when any of the four slots already holds a card of the
				    // selected card's part; dragging the set box turns this off so every slot can
				    // be targeted.
				    bool bsame = false;
				    for (int i=0; i< 4; ++i) {
				        if (Me_Work.selItem.part == Me_Work.setLst[nowPartner, i].part) {
				            bsame = true;
				        }
				    }
				    if (mSetBoxOnDrugging == true) {
				        bsame = false;
				    }
					// Branch order matters: a slot holding the selected card itself is always
					// marked, even if its brave is above braveMax. Example: the card's part
					// matches only slot 2, and its brave is within braveMax. Slot 2 gets a cursor,
					// and slots 0, 1 and 3 are hidden because bsame is true. If no slot matched,
					// all four would get cursors, with icons on slots whose id is 9999.
					for(int i=0;i< 4;++i){
						if(Me_Work.selItem.id==Me_Work.setLst[nowPartner,i].id){
							arrowcursorspr[i].gameObject.active = true;
							arrowcursorspr[i].Hide(false);
							arrowcursorspr[i+5].gameObject.active = true;
							arrowcursorspr[i+5].Hide(false);
							arrowcursorspr[i+5].SetColor(new Color(1f,1f,1f,animalpha));
							arrowiconspr[i].Hide(true);
							arrowiconspr[i].gameObject.active = false;
						}else if(Me_Work.selItem.part == Me_Work.setLst[nowPartner,i].part && Me_Work.selItem.brave<=Me_Work.status[nowPartner].braveMax){
							arrowcursorspr[i].gameObject.active = true;
							arrowcursorspr[i].Hide(false);
							arrowcursorspr[i+5].gameObject.active = true;
							arrowcursorspr[i+5].Hide(false);
							arrowcursorspr[i+5].SetColor(new Color(1f,1f,1f,animalpha));
							arrowiconspr[i].Hide(true);
							arrowiconspr[i].gameObject.active = false;
						}else if(bsame || Me_Work.selItem.brave>Me_Work.status[nowPartner].braveMax){
							arrowcursorspr[i].gameObject.active = false;
							arrowcursorspr[i].Hide(true);
							arrowcursorspr[i+5].gameObject.active = false;
							arrowiconspr[i].gameObject.active = false;
							arrowiconspr[i].Hide(true);
						}else{
							arrowcursorspr[i].gameObject.active = true;
							arrowcursorspr[i].Hide(false);
							arrowcursorspr[i+5].gameObject.active = true;
							arrowcursorspr[i+5].Hide(false);
							arrowcursorspr[i+5].SetColor(new Color(1f,1f,1f,animalpha));
							if(Me_Work.setLst[nowPartner,i].id== 9999){
								arrowiconspr[i].gameObject.active = true;
								arrowiconspr[i].Hide(false);
								arrowiconspr[i].SetColor(new Color(1f,1f,1f,animalpha));
							}else{
								arrowiconspr[i].Hide(true);
								arrowiconspr[i].gameObject.active = false;
							}
						}
					}
					// Set cards never target slot 4, so its markers are hidden.
					arrowcursorspr[4].Hide(true);
					arrowcursorspr[4].gameObject.active = false;
					arrowcursorspr[9].gameObject.active = false;
						arrowiconspr[4].Hide(true);
						arrowiconspr[4].gameObject.active = false;
				}else{
					for(int i=0;i< 4;++i){
						arrowcursorspr[i].Hide(true);
						arrowcursorspr[i].gameObject.active = false;
						arrowcursorspr[i+5].gameObject.active = false;
						arrowiconspr[i].Hide(true);
						arrowiconspr[i].gameObject.active = false;
					}
					// Only a power card can point at slot 4, and only while the POW slot's id is
					// 9999.
					if( Me_Work.selItem.type == (int)MEWORK.LstCard.POWER && Me_Work.setLst[nowPartner,(int)PartCard.ePartType.POW].id == 9999){
						arrowcursorspr[4].gameObject.active = true;
						arrowcursorspr[4].Hide(false);
						arrowcursorspr[9].gameObject.active = true;
						arrowcursorspr[9].Hide(false);
						arrowcursorspr[9].SetColor(new Color(1f,1f,1f,animalpha));
						arrowiconspr[4].gameObject.active = true;
						arrowiconspr[4].Hide(false);
						arrowiconspr[4].SetColor(new Color(1f,1f,1f,animalpha));
					}else{
						arrowcursorspr[4].Hide(true);
						arrowcursorspr[4].gameObject.active = false;
						arrowcursorspr[9].gameObject.active = false;
						arrowiconspr[4].Hide(true);
						arrowiconspr[4].gameObject.active = false;
					}
				}
			}else{
					// With the use cursor set and no drag in progress, all five slots lose their
					// markers.
					for(int i=0;i< 5;++i){
						arrowcursorspr[i].Hide(true);
						arrowcursorspr[i].gameObject.active = false;
						arrowcursorspr[i+5].gameObject.active = false;
						
					arrowiconspr[i].Hide(true);
					arrowiconspr[i].gameObject.active = false;
					}
			}
		}else{
			for(int i=0;i< 5;++i){
				arrowcursorspr[i].Hide(true);
				arrowcursorspr[i].gameObject.active = false;
				arrowcursorspr[i+5].gameObject.active = false;
				arrowiconspr[i].Hide(true);
				arrowiconspr[i].gameObject.active = false;
			}
		}
	    // animcount wraps to 0 after one second, dropping any remainder, so alpha follows half a
	    // sine wave each second. It goes from 0 to alphamax at 0.5 s and back to 0; at 0.25 s it
	    // is about 0.707 times alphamax.
	    animcount+=Time.deltaTime;
        if (animcount >= 1f) animcount = 0f;
        animalpha = alphamax * Mathf.Sin(Mathf.PI * (animcount / 1f));
	}

	private void detailfunc()
	{
		// Input is taken only for a selected card and only while no page change is pending.
		if(Me_Work.selItem.id!=9999 && mDetailAnimDir==0){

	        // タッチ→移動！
	        if (mUITouch.isClickRect(calctouchoffset(new Rect(192f,600f,43f,32f)))==true &&
				mUITouch.isActiveRect(calctouchoffset(new Rect(192f,600f,43f,32f)))==false){
	            if (mDetailActivePage == 1) {
	                mDetailAnimDir = -1;
	            } else if (mDetailActivePage == 2) {
	                mDetailAnimDir = 1;
	            }
                if (mDetailAnimDir != 0)
                {
                    mOnAnimation = true;
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }
	            // The touch state is reset even when the tab tapped is the current page.
	            mUITouch.ResetState();   
	        }
	        if (mUITouch.isClickRect(calctouchoffset(new Rect(235f,600f,43f,32f)))==true &&
				mUITouch.isActiveRect(calctouchoffset(new Rect(235f,600f,43f,32f)))==false){
	            if (mDetailActivePage == 0) {
	                mDetailAnimDir = 1;
	            } else if (mDetailActivePage == 2) {
	                mDetailAnimDir = -1;
	            }
                if (mDetailAnimDir != 0)
                {
                    mOnAnimation = true;
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }
	            mUITouch.ResetState();   
	        }
	        if (mUITouch.isClickRect(calctouchoffset(new Rect(278f,600f,43f,32f)))==true &&
				mUITouch.isActiveRect(calctouchoffset(new Rect(278f,600f,43f,32f)))==false){
	            if (mDetailActivePage == 0) {
	                mDetailAnimDir = -1;
	            } else if (mDetailActivePage == 1) {
	                mDetailAnimDir = 1;
	            }
                if (mDetailAnimDir != 0)
                {
                    mOnAnimation = true;
                    SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
                }
	            mUITouch.ResetState();   
	        }
	        // While held, the previous button shows animation 18; on release it starts a backward
	        // page change and goes back to 17.
	        if(mUITouch.isClickRect(calctouchoffset(new Rect(0f,592f,92f,48f)))==true){
				if(mUITouch.isActiveRect(calctouchoffset(new Rect(0f,592f,92f,48f)))==false){
	            	mDetailAnimDir = -1;
	           	 	mOnAnimation = true;
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);		
					mUITouch.ResetState();   
	          		detailbuttonsspr[1].PlayAnim(17);
				}
				else{
						detailbuttonsspr[1].PlayAnim(18);	
				}
			}else{
	        	detailbuttonsspr[1].PlayAnim(17);	
			}

	        // The next button mirrors the previous button, with animations 20 while held and 19
	        // otherwise, and direction 1.
	        if (mUITouch.isClickRect(calctouchoffset(new Rect(420f,592f,92f,48f)))==true){
				if(mUITouch.isActiveRect(calctouchoffset(new Rect(420f,592f,92f,48f)))==false){
	       	    	mDetailAnimDir = 1;
	       	    	mOnAnimation = true;
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_pagechange);
					mUITouch.ResetState();   
	          		detailbuttonsspr[2].PlayAnim(19);
				}
				else{
						detailbuttonsspr[2].PlayAnim(20);
				}
			}else{
	        		detailbuttonsspr[2].PlayAnim(19);
			}
	        
	        //フリック判定 
			if(mUITouch.isFlickLeft()==true && 
				mUITouch.OPosition.x < 512f &&
				mUITouch.StartPosition.x < 512f && 
	        	mUITouch.OPosition.x > 0f && 
				mUITouch.StartPosition.x > 0f){
					// A left flick moves forward. The return skips the drag handling below so the
					// same gesture is not also read as a drag.
					mDetailAnimDir = 1;
					mOnAnimation = true;
					SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
					isflicked=true;
					mUITouch.ResetFlick();
					return;
			}
	        if (mUITouch.isFlickRight() == true && 
				mUITouch.OPosition.x < 512f &&
				mUITouch.StartPosition.x < 512f && 
	        	mUITouch.OPosition.x > 0f && 
				mUITouch.StartPosition.x > 0f) {
				mDetailAnimDir = -1;
				mOnAnimation = true;
				SoundManager.PlaySE(SoundManager.eSELabel.SE_UI_flick);
				isflicked=true;
				mUITouch.ResetFlick();
				return;
	        }

	        if (this.mDetailDrugf == true) {
	            // While the finger stays in the drag area, the panel offset follows it relative to
	            // where the drag began.
	            if (mUITouch.isInSideRect(calctouchoffset(new Rect(0f, 360f, 512f, 230f)))) {
	                this.mDetailXofs = mUITouch.OPosition.x - this.mDetailDrugOfs;
	            } else {
	                if (this.mDetailXofs > 0f) {
	                    // Leaving the area commits a page change only past 256, half the 512-wide
	                    // area. Example: a drag from x 300 to x 20 gives an offset of -280, which
	                    // sets direction 1. An offset of -100 sets 0, which snaps back.
	                    if (this.mDetailXofs > 256f) {
	                        this.mDetailAnimDir = -1;
	                    } else {
	                        this.mDetailAnimDir = 0;
	                    }
	                } else if (this.mDetailXofs < 0f) {
				if (this.mDetailXofs < -256f) {
	                        this.mDetailAnimDir = 1;
	                    } else {
	                        this.mDetailAnimDir = 0;
	                    }
	                }
	                // mOnAnimation is set for any non-zero offset, so a snap-back also animates.
	                if(mDetailXofs!=0f){
		                mOnAnimation = true;
						isflicked=true;
					}
	                mUITouch.ResetState();
	                this.mDetailDrugf = false;
	            }
	        } else {
	            // A press inside the area records the start x and zeroes the offset before
	            // dragging begins.
	            if (mUITouch.isActiveRect(calctouchoffset(new Rect(0f, 360f, 512f, 230f)))) {
	                this.mDetailDrugOfs = mUITouch.OPosition.x;
	                this.mDetailXofs = 0f;
	                this.mDetailDrugf = true;
	            }
	        }

		
		}
	}
//-------------------------------
}
