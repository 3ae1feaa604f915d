/*
 * Runs one full-screen dark overlay that is used in three ways: typed tutorial dialogue, yes/no
 * popups (quit, review, one-more reward, buy, hint, random card, material ad), and banner panels
 * with short random-box and compose animations. Callers open it through a public Show method,
 * usually after activating this object. The method fades the Image on this object, fills
 * tutorialText and rewires buttonY, buttonN and nextButton. Closing goes through HideExit,
 * HideExitNoSound or HideTutorial, which deactivate the object. Panels showing countdowns call
 * their own Show method again once a second with isRefresh true. The StringBuilder sb is shared
 * scratch space that each method clears before use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Text;

public class tutorialCtrl : MonoBehaviour
{
	/// <summary>
	/// Image on this same GameObject whose alpha is the overlay darkness; each Show method fetches
	/// it again before fading, because FadeIn and FadeOut only read this field.
	/// </summary>
	private Image darkPanel;
	/// <summary>
	/// Holds the ShowText enumerator that is currently typing, so SkipText can stop that exact
	/// instance; a new one is stored each time a line starts.
	/// </summary>
	private IEnumerator PlayText;
	/// <summary>
	/// True while ShowText is still typing: NextText ignores clicks while it is set, and SkipText
	/// only cuts typing short while it is set.
	/// </summary>
	private bool isPlayText;
	/// <summary>
	/// Shared scratch buffer: ShowText, NextText, ShowGetMaterial, ShowAdBanner and the popups
	/// reset Length to 0 and rebuild it, so its contents are only valid until the next such call.
	/// </summary>
	private StringBuilder sb = new StringBuilder();
	/// <summary>
	/// Full text of the current tutorial line, kept so SkipText can write the whole line at once.
	/// </summary>
	private string str=string.Empty;
	/// <summary>
	/// Text typed so far, after the bracket markers are turned into rich-text colour tags.
	/// </summary>
	private string tmp=string.Empty;
	/// <summary>
	/// Current tutorial step. It selects the localized key "tuto_&lt;n&gt;" and every branch in
	/// NextText and ShowNextButton; steps of 100 and above show the skip button while typing and
	/// get no delay before the next button.
	/// </summary>
	private int tutoNum;
	public Text tutorialText;
	public GameObject skipButton;
	public GameObject nextButton;
	/// <summary>
	/// Anchor whose position is the lower rest point of the bobbing next button; the upper point is
	/// 20 units above it.
	/// </summary>
	public GameObject nextButtonPos;

	public GameObject buttonY;
	public GameObject buttonN;
	
	public GameObject tutoMan;
	public GameObject textPanel;

	public GameObject autoFeedPanel;
	public GameObject composePanel;
	public GameObject randomboxPanel;
	public GameObject constructPanel;
	public GameObject superWormPanel;
	public GameObject materialPanel;
	public GameObject couponPanel;
	public InputField couponInputText;
	public Text couponInputError;

	/// <summary>
	/// The banner child panel that is currently shown, picked from the panels above by
	/// ShowAdBanner; SetAdBanner hides it and MoveAdPanel slides it in.
	/// </summary>
	public GameObject adPanel;
	/// <summary>
	/// adPanelPos1 is where the slide starts and adPanelPos2 is where it ends; only their anchored
	/// positions are read.
	/// </summary>
	public GameObject adPanelPos1;
	public GameObject adPanelPos2;
	
	//random box
	public List<DataType.MATERIAL_TYPE> _mTypes;
	/// <summary>
	/// Material used for a single random-box draw, for the compose ingredient icon and for the
	/// material-ad text; callers set it before ShowAdBanner.
	/// </summary>
	public DataType.MATERIAL_TYPE mType = DataType.MATERIAL_TYPE.FABRIC;
	public GameObject random_man;
	public GameObject random_box;
	/// <summary>
	/// Template chosen for each draw from the six random_res_* objects below; it is cloned for the
	/// animation and never moved itself.
	/// </summary>
	GameObject random_res;
	public GameObject random_res_wood;
	public GameObject random_res_stone;
	public GameObject random_res_metal;
	public GameObject random_res_fabric;
	public GameObject random_res_brick;
	public GameObject random_res_bolt;
	public Text random_txt;
	public Text random_txt2;
	public GameObject pos_box;
	public GameObject pos_box2;
	public GameObject pos_res;
	public GameObject pos_man;
	public GameObject pos_man2;

	//compose
	public bool isComposeOK;
	/// <summary>
	/// Result of a compose; isComposeOK decides whether this int is read as a MATERIAL_TYPE
	/// (success) or a TRASH_TYPE (failure).
	/// </summary>
	public int composeResult;
	public GameObject pos_compose_res;
	public GameObject pos_pot;
	public GameObject pos_start;
	public Text compose_txt;
	public GameObject compose_res;
	public GameObject compose_fire;
	public GameObject compose_m1;
	public GameObject compose_m2;
	public GameObject compose_m3;

	//50 banner
	public Image costImage;
	/// <summary>
	/// Price label next to costImage in the hint and random-card popups; it turns red when the
	/// player cannot pay.
	/// </summary>
	public Text costText;
	public GameObject tutoRandomCardBtn;
	public GameObject pointFinger;
	
	/// <summary>
	/// When non-empty, ShowText types this instead of the localized "tuto_&lt;n&gt;" line;
	/// HideTutorial clears it so the next tutorial falls back to the table.
	/// </summary>
	private string customText=string.Empty;
	
	/// <summary>
	/// Banner type last passed to ShowAdBanner; RefreshAdBanner reuses it to redraw the same
	/// banner, and dialog mode resets it to NONE.
	/// </summary>
	public DataType.BANNER_TYPE bType = DataType.BANNER_TYPE.NONE;
	public GameObject stopButton;
	private bool isStop;
	/// <summary>
	/// True while a popup, banner or draw animation owns the overlay and false during tutorial
	/// dialogue; HideExit, HideExitNoSound and the end of each animation set it back to false.
	/// </summary>
	public bool isShowExit;
	/// <summary>
	/// Kept so ShowComposeAction can stop the endless FireAni loop it started.
	/// </summary>
	IEnumerator fireAni;

	/// <summary>
	/// Switches the overlay between banner mode and dialog mode. Every banner panel is hidden
	/// first, so at most adPanel is visible afterwards. Banner mode hides the guide, the text box
	/// and every button, darkens to 0.9 alpha and brings adPanel in. Dialog mode shows the guide
	/// and text box again and hides the cost icon and stop button.
	/// </summary>
	void SetAdBanner (bool isAdBanner,bool isMove=true)
	{
		//close all child panel
		CloseAllPanel();

		if (isAdBanner)
		{
			skipButton.SetActive (false);
			nextButton.SetActive (false);
			buttonY.SetActive (false);
			buttonN.SetActive (false);
			tutoMan.SetActive (false);
			textPanel.SetActive (false);
			stopButton.SetActive(false);

			//close child panel
			if(adPanel!=null)
			{
				// adPanel is hidden here so that MoveAdPanel can reactivate it at the start of its
				// slide.
				adPanel.SetActive (false);
			}
			
			// Fetched here because a banner can be opened without any earlier Show method having
			// set darkPanel.
			darkPanel = this.gameObject.GetComponent<Image> ();
			if(!isMove)
			{
				// With isMove false the overlay jumps straight to 0.9 alpha, and MoveAdPanel
				// places the panel at its end point without a tween.
				darkPanel.color = new Color (0, 0, 0, 0.9f);
			}
			else
			{
				StartCoroutine (FadeIn (0.9f));
			}
			
			MoveAdPanel(isMove);
		}
		else
		{
			// Leaving banner mode forgets the banner type, and the cost icon is hidden because
			// only the hint and random-card popups turn it on again.
			bType = DataType.BANNER_TYPE.NONE;
			tutoMan.SetActive (true);
			textPanel.SetActive (true);
			stopButton.SetActive(false);
			costImage.gameObject.SetActive(false);
			//close child panel
			if(adPanel!=null)
			{
				adPanel.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Activates adPanel. When moving, it places the panel at adPanelPos1, then tweens a Vector2 to
	/// adPanelPos2 over 0.2 s with easeOutCirc. ValueTo moves nothing by itself: iTween calls
	/// MovePanel by name on this object each update with the interpolated value.
	/// </summary>
	void MoveAdPanel(bool isMove)
	{
		adPanel.SetActive(true);
		if(isMove)
		{
			adPanel.GetComponent<RectTransform> ().anchoredPosition = adPanelPos1.GetComponent<RectTransform> ().anchoredPosition;
			
			iTween.ValueTo (adPanel, iTween.Hash ("from", adPanelPos1.GetComponent<RectTransform> ().anchoredPosition, "to", adPanelPos2.GetComponent<RectTransform> ().anchoredPosition,
			                                      "time", 0.2f, "easetype", iTween.EaseType.easeOutCirc, "onupdatetarget", this.gameObject, "onupdate", "MovePanel"));
		}
		else
		{
			adPanel.GetComponent<RectTransform> ().anchoredPosition = adPanelPos2.GetComponent<RectTransform> ().anchoredPosition;
		}
	}

	/// <summary>
	/// Receives each interpolated position from the ValueTo in MoveAdPanel; it is found through the
	/// string "MovePanel", so renaming it breaks the slide.
	/// </summary>
	public void MovePanel(Vector2 position) {
		adPanel.GetComponent<RectTransform> ().anchoredPosition = position;
	}

	/// <summary>
	/// Each activation starts in dialog mode, so a banner left from the last use is hidden before
	/// any Show method runs.
	/// </summary>
	void OnEnable()
	{
		SetAdBanner (false);
	}
	
	/// <summary>
	/// Starts tutorial step num. A non-empty customText replaces the localized line; the coupon
	/// code uses this to show a formatted "tuto_102". The fade to 0.7 alpha and the typing run side
	/// by side, and isShowExit is cleared because this is dialogue, not a popup.
	/// </summary>
	public void ShowTutorial(int num, string customText="")
	{
		isShowExit = false;
		darkPanel = this.gameObject.GetComponent<Image> ();
		// The new enumerator is stored before it starts so SkipText can stop exactly this run.
		PlayText = ShowText ();

		tutoNum = num;
		this.customText = customText;

		StartCoroutine (FadeIn());
		StartCoroutine(PlayText);
	}

	/// <summary>
	/// Starts FadeOut, clears customText so it cannot leak into the next step, and deactivates the
	/// object.
	/// </summary>
	public void HideTutorial()
	{
		StartCoroutine (FadeOut());
		customText = string.Empty;
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Raises the overlay alpha from 0 by 0.1 each frame while it is still at or below max. With
	/// the default 0.7 this is about eight frames; the float sums decide whether the last step
	/// lands exactly on max.
	/// </summary>
	IEnumerator FadeIn(float max=0.7f)
	{
		float alpha = 0f;

		while(alpha <= max)
		{
			Color c = darkPanel.color;
			c.a = alpha;
			darkPanel.color = c;
			yield return null;
			alpha+=0.1f;
		}

	}

	/// <summary>
	/// Lowers alpha from its current value by 0.1 each frame while it stays non-negative. From 0.9
	/// this takes about ten frames, and float rounding decides whether the last value written is
	/// exactly zero.
	/// </summary>
	IEnumerator FadeOut()
	{
		float alpha = darkPanel.color.a;

		while(alpha >= 0f)
		{
			Color c = darkPanel.color;
			c.a = alpha;
			darkPanel.color = c;
			yield return null;
			alpha-=0.1f;
		}
	}

	/// <summary>
	/// Typewriter for one tutorial line. It resets the buttons, picks the text, then shows a
	/// growing prefix one character every 0.025 s, so 40 characters take about one second. When it
	/// finishes it starts ShowNextButton.
	/// </summary>
	IEnumerator ShowText()
	{
		isPlayText = true;
		//for close button
		if (tutoNum < 100)
		{
			// Steps below 100 hide skip while typing (ShowNextButton shows it later); steps 100
			// and above show it right away.
			skipButton.SetActive (false);
		}
		else
		{
			skipButton.SetActive (true);
		}
		nextButton.SetActive (false);
		buttonY.SetActive (false);
		buttonN.SetActive (false);

		if(customText.Length>0)
		{
			str = customText;
		}
		else
		{
			// Builds the table key from the step number, e.g. step 37 gives "tuto_37".
			sb.Length=0;
			sb.Append("tuto_");
			sb.Append(tutoNum);
			str = DataMgr.instance.GetLocalText(sb.ToString());
		}

		// sb is reused as the typing buffer, so the key built above is no longer held in it.
		sb.Length=0;
		for (int i=0; i<str.Length; i++)
		{
			sb.Append (str[i]);
			tmp=sb.ToString();
			// "[" and "]" mark red text. While an opening bracket is typed but its partner is not
			// yet, a "]" is added to the prefix so the colour tag stays closed. For example "Tap
			// [S" becomes "Tap [S]" and then "Tap <color=red>S</color>".
			if(tmp.Contains("[") && !tmp.Contains("]"))
			{
				tmp=tmp.Insert(tmp.Length,"]");
			}
			tmp=tmp.Replace("[","<color=red>");
			tmp=tmp.Replace("]","</color>");
			tutorialText.text = tmp;
			yield return new WaitForSeconds (0.025f);
		}


		// Cleared before ShowNextButton starts, because step 28 calls NextText from there at once
		// and NextText returns early while this flag is set.
		isPlayText = false;
		StartCoroutine (ShowNextButton());
	}

	/// <summary>
	/// Second click target of the text box. If the next button is already up it behaves as Next; if
	/// typing is still running it stops the stored enumerator, writes the whole line at once and
	/// shows the next button; otherwise it does nothing.
	/// </summary>
	public void SkipText()
	{
		if (nextButton.activeSelf)
		{
			NextText();
			return;
		}

		if (!isPlayText)
		{
			return;
		}

		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		StopCoroutine (PlayText);
		isPlayText = false;
		tutorialText.text = str;
		StartCoroutine (ShowNextButton());
	}

	/// <summary>
	/// Advances the tutorial when the line is done. There are four kinds of step: final steps that
	/// run a side effect and close the overlay; step 28, which asks yes/no; a few steps with a
	/// scene change before moving on; and all other steps, which just go to tutoNum + 1.
	/// </summary>
	public void NextText()
	{
		if (isPlayText)
		{
			return;
		}

		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);

		// Final steps: none of these advance tutoNum. Each closes the overlay except 103, which
		// opens an external page and leaves the overlay open.
		if (tutoNum == 29 || tutoNum == 6 || tutoNum == 7 || tutoNum == 9 || tutoNum == 12 || tutoNum == 100 || tutoNum == 101 || tutoNum == 102 || tutoNum == 103
		    || tutoNum == 37 || tutoNum == 43 || tutoNum == 47 || tutoNum == 53 || tutoNum == 66)
		{
			//firstAutoFeedPanel
			if(tutoNum==37)
			{
				GameMgr.instance.OpenBottomPanel(7);
			}
			//firstComposePanel
			if(tutoNum==43)
			{
				GameMgr.instance.OpenBottomPanel(1);
			}
			//firstRandomBoxPanel
			if(tutoNum==47)
			{
				GameMgr.instance.OpenBottomPanel((int)DataType.PANEL_TYPE.COLLECTION);
			}
			//firstAutoMaterialPanel
			if(tutoNum==53)
			{
				GameMgr.instance.OpenBottomPanel((int)DataType.PANEL_TYPE.PET);
			}

			//속성 튜토리얼 끝나고 메뉴버튼 튜토리얼로 넘어가기
			if(tutoNum==6 || tutoNum==7 || tutoNum==9 || tutoNum==12)
			{
				// For steps 6, 7, 9 and 12 the tutorial finger is moved on while the overlay
				// closes.
				GameMgr.instance.tutorialFinger.GetComponent<TutorialFingerCtrl>().Move();
			}
			
			if(tutoNum==29)
			{
				// Step 29 makes every GEMSIZE × GEMSIZE board sprite opaque white again. It then
				// shows the random card, starts its action, turns all menu buttons back on and
				// starts play.
				for(int i=0; i<GameMgr.GEMSIZE * GameMgr.GEMSIZE; i++)
				{
					sb.Length=0;
					sb.Append("Imgs_");
					sb.Append(i);
					GameMgr.instance._imgs[i].GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
				}
				GameMgr.instance.randomCard.SetActive(true);
				GameMgr.instance.RandomCardActionStart();
				
				for(int i=0; i<GameMgr.instance._menuBtn.Length; i++)
				{
					GameMgr.instance._menuBtn[i].interactable=true;
				}
				GameMgr.instance.ShowStart();
			}
			
			// These first-panel steps raise the saved tutorial progress by one and store it
			// through the user data, so the same panel tutorial is not shown again.
			if(tutoNum==37 || tutoNum==43 || tutoNum==47 || tutoNum==53 || tutoNum==66)
			{
				GameMgr.instance.tutorialStep++;
				DataMgr.instance.user.SetTutorialStep (GameMgr.instance.tutorialStep);

				if (tutoNum == 66)
				{
					GameMgr.instance.ShowStart();
				}
			}

			if (tutoNum == 103)
			{
				Application.OpenURL("http://onelink.to/ginsengking");
			}
			else
			{
				HideTutorial();
			}
		}
		else if (tutoNum == 28)
		{
			// Step 28 asks yes/no: yes restarts the tutorial, no goes on to step 29. Old listeners
			// are removed first so a repeat visit does not stack handlers.
			skipButton.SetActive (false);
			buttonY.SetActive (true);
			Button btnY = buttonY.GetComponent<Button> ();
			btnY.onClick.RemoveAllListeners ();
			btnY.onClick.AddListener (() =>
			                          {
												SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
												GameMgr.instance.RestartTutorial();
											});
			buttonY.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("yes");

			buttonN.SetActive (true);
			Button btnN = buttonN.GetComponent<Button> ();
			btnN.onClick.RemoveAllListeners ();
			btnN.onClick.AddListener (() =>
			                          {
												SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
												tutoNum++;
												PlayText = ShowText ();
												StartCoroutine (PlayText);
											});
			buttonN.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("no");
		}

		else if (tutoNum == 22 || tutoNum == 25)
		{
			//콤보 2x
			GameMgr.instance.comboBarText.transform.SetParent(GameObject.Find("ComboTextParent_2").transform);
			// Steps 22 and 25 put the combo text under ComboTextParent_2 and play its animation
			// before moving on; GameObject.Find only finds active objects by that exact name.
			StartCoroutine(GameMgr.instance.comboTextAction());
			tutoNum++;
			PlayText = ShowText ();
			StartCoroutine (PlayText);
		}
		else if (tutoNum == 23 || tutoNum == 26)
		{
			//콤보 1x
			GameMgr.instance.comboBarText.transform.SetParent(GameObject.Find("ComboTextParent_1").transform);
			// Steps 23 and 26 move the combo text back under ComboTextParent_1 without animating
			// it.
			tutoNum++;
			PlayText = ShowText ();
			StartCoroutine (PlayText);
		}
		else if (tutoNum == 60)
		{
			//드로우 카드, 닫을 때 내 뒤에 놓기
			GameMgr.instance.randomCard.GetComponent<SpriteRenderer>().sortingOrder = 22;
			// The card's sorting order of 22 set here is set back to 10 either by step 62's else
			// branch or by GetRandomCard.
			tutoNum++;
			PlayText = ShowText ();
			StartCoroutine (PlayText);
		}
		else if (tutoNum == 62)
		{
			// If the player holds no card in slot 3, the guide is hidden and the card button and
			// finger appear, and the step becomes 63. ShowNextButton shows no next button for 63,
			// so the tutorial waits for the card tap. Otherwise the sort order is restored and the
			// step jumps to 65, skipping 63 and 64.
			if (GameMgr.instance._card[3].Get() == 0)
			{
				tutoMan.SetActive(false);
				tutoRandomCardBtn.SetActive (true);
				StartCoroutine(ShowFinger());
				tutoNum++;
			}
			else
			{
				GameMgr.instance.randomCard.GetComponent<SpriteRenderer>().sortingOrder = 10;
				tutoNum = 65;
			}
			PlayText = ShowText ();
			StartCoroutine (PlayText);
		}
		else
		{
			// Default: go to the following step and type it.
			tutoNum++;
			PlayText = ShowText ();
			StartCoroutine (PlayText);
		}
	}

	/// <summary>
	/// Shows the button that advances or closes. Step 63 shows nothing so the tutorial waits for
	/// the card tap; step 28 goes straight to its yes/no. Otherwise, with isNext true it waits 0.5
	/// s (steps below 30) or 0.2 s (30–99), shows skip, and the click calls NextText. With isNext
	/// false, used by popups the player cannot pay for, the click closes the popup.
	/// </summary>
	IEnumerator ShowNextButton(bool isNext=true)
	{
		if (tutoNum == 63)
		{
			yield return null;
		}
		else if (tutoNum == 28)
		{
			NextText ();
		}
		else
		{
			if(isNext)
			{
				if (tutoNum < 30)
				{
					yield return new WaitForSeconds (0.5f);
				}
				else if (tutoNum < 100)
				{
					yield return new WaitForSeconds (0.2f);
				}

				skipButton.SetActive (true);
			}

			nextButton.SetActive (true);
			Button btn = nextButton.GetComponent<Button> ();
			btn.onClick.RemoveAllListeners ();
			btn.onClick.AddListener (() =>
			                         {
										if(isNext)
										{
											NextText();
										}
										else
										{
											HideExit ();
										}
									});

			RectTransform rt = nextButton.GetComponent<RectTransform> ();
			Vector2 pos1 = nextButtonPos.GetComponent<RectTransform>().anchoredPosition;
			Vector2 pos2 = pos1 + new Vector2 (0, 20f);

			// Bobs the button between its rest point and 20 units above every 0.5 s; the loop ends
			// once the button is deactivated, which ShowText does when the next line starts.
			while (nextButton.activeSelf)
			{
				rt.anchoredPosition = pos1;
				yield return new WaitForSeconds(0.5f);
				rt.anchoredPosition = pos2;
				yield return new WaitForSeconds(0.5f);
			}
		}
	}

	/// <summary>
	/// Bobs the finger 20 units down and back every 0.5 s from the position it had when called,
	/// until something deactivates it.
	/// </summary>
	IEnumerator ShowFinger()
	{
		pointFinger.SetActive (true);

		RectTransform rt = pointFinger.GetComponent<RectTransform> ();
		Vector2 startPos = rt.anchoredPosition;
		Vector2 pos2 = startPos + new Vector2 (0, -20f);
		
		while (pointFinger.activeSelf)
		{
			rt.anchoredPosition = pos2;
			yield return new WaitForSeconds(0.5f);
			rt.anchoredPosition = startPos;
			yield return new WaitForSeconds(0.5f);
		}
	}

	/// <summary>
	/// Position HideFinger writes back: the anchored origin, not the start point ShowFinger
	/// captured.
	/// </summary>
	Vector2 fingerOriPos = new Vector2(0,0);
	/// <summary>
	/// Puts the finger back at fingerOriPos before hiding it, so the next ShowFinger bobs around
	/// that point.
	/// </summary>
	void HideFinger()
	{
		pointFinger.GetComponent<RectTransform>().anchoredPosition = fingerOriPos;
		pointFinger.SetActive (false);
	}

	/// <summary>
	/// Quit confirmation at 0.7 darkness: yes plays the click and quits the application, no closes
	/// the popup.
	/// </summary>
	public void ShowExit()
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = true;
		darkPanel = this.gameObject.GetComponent<Image> ();
		StartCoroutine (FadeIn ());

		tutorialText.text = DataMgr.instance.GetLocalText ("exit");
		skipButton.SetActive (false);
		nextButton.SetActive (false);
		buttonY.SetActive (true);
		Button btnY = buttonY.GetComponent<Button> ();
		btnY.onClick.RemoveAllListeners ();
		btnY.onClick.AddListener (() =>
		                          {
										SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
										Application.Quit ();
									});
		buttonY.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("yes");
		
		buttonN.SetActive (true);
		Button btnN = buttonN.GetComponent<Button> ();
		btnN.onClick.RemoveAllListeners ();
		btnN.onClick.AddListener (() =>
		                          {
										HideExit ();
									});
		buttonN.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("no");
	}

	/// <summary>
	/// Closes any popup or banner at once with the click sound; it does not fade, it deactivates
	/// the object, which also stops coroutines still running on it.
	/// </summary>
	public void HideExit()
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = false;
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Same as HideExit without the click sound; used when another panel with its own sound opens
	/// right after.
	/// </summary>
	public void HideExitNoSound()
	{
		isShowExit = false;
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Handler for the tutorial card button at step 63. It fades out, hides the button, puts the
	/// card back at sort order 10 and asks GameMgr for a card from the card's world position.
	/// </summary>
	public void GetRandomCard()
	{
		StartCoroutine (FadeOut ());
		Vector3 cardPos = GameMgr.instance.randomCard.transform.position;
		tutoRandomCardBtn.SetActive (false);
		GameMgr.instance.randomCard.GetComponent<SpriteRenderer>().sortingOrder = 10;
		GameMgr.instance.GetCard (cardPos, true, true);
	}

	/// <summary>
	/// Continues the tutorial after the tutorial card is taken. It is not started anywhere in this
	/// class: it hides the finger, waits 2 s, shows the guide again, darkens the overlay and types
	/// the next step (63 becomes 64).
	/// </summary>
	public IEnumerator AfterGetRandomCard()
	{
		HideFinger ();
		yield return new WaitForSeconds (2f);

		tutoMan.SetActive (true);
		StartCoroutine (FadeIn ());
		tutoNum++;
		PlayText = ShowText ();
		StartCoroutine (PlayText);
	}

	/// <summary>
	/// Offers a reward video for one more harvest. If no video is loaded, the ginseng is granted
	/// right away and the popup closes. Otherwise the back key is blocked until a choice is made:
	/// yes plays the ONEMORE video, no grants the ginseng directly, and both unblock the back key
	/// before closing.
	/// </summary>
	public void ShowOneMore()
	{
		if (!AdMgr.instance.IsRewardVideoLoaded ())
		{
			GameMgr.instance.ObtainGinseng();
			HideExit();
			return;
		}

		GameMgr.instance.isNoBackKey = true;
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = true;
		darkPanel = this.gameObject.GetComponent<Image> ();
		StartCoroutine (FadeIn ());
		
		tutorialText.text = DataMgr.instance.GetLocalText ("q_oneMore");
		skipButton.SetActive (false);
		nextButton.SetActive (false);
		buttonY.SetActive (true);
		Button btnY = buttonY.GetComponent<Button> ();
		btnY.onClick.RemoveAllListeners ();
		btnY.onClick.AddListener (() =>
		                          {
										GameMgr.instance.isNoBackKey = false;
										HideExit ();
										AdMgr.instance.ShowRewardVideo (DataType.AD_TYPE.ONEMORE_VIDEO);

									});
		buttonY.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("yes");
		
		buttonN.SetActive (true);
		Button btnN = buttonN.GetComponent<Button> ();
		btnN.onClick.RemoveAllListeners ();
		btnN.onClick.AddListener (() =>
		                          {
										GameMgr.instance.isNoBackKey = false;
										GameMgr.instance.ObtainGinseng();
										HideExit ();
									});
		buttonN.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("no");
	}

	/// <summary>
	/// Review prompt. Yes stores isReview = 1 both in PlayerPrefs and on GameMgr, then opens the
	/// external page; the no button is labelled "nextTime" and only closes.
	/// </summary>
	public void ShowGoReview()
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = true;
		darkPanel = this.gameObject.GetComponent<Image> ();
		StartCoroutine (FadeIn ());
		
		tutorialText.text = DataMgr.instance.GetLocalText ("q_review");
		skipButton.SetActive (false);
		nextButton.SetActive (false);
		buttonY.SetActive (true);
		Button btnY = buttonY.GetComponent<Button> ();
		btnY.onClick.RemoveAllListeners ();
		btnY.onClick.AddListener (() =>
		                          {
										PlayerPrefs.SetInt("isReview",1);
										GameMgr.instance.isReview=1;

										Application.OpenURL("http://onelink.to/ginsengking");

										HideExit ();
										
									});
		buttonY.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("yes");
		
		buttonN.SetActive (true);
		Button btnN = buttonN.GetComponent<Button> ();
		btnN.onClick.RemoveAllListeners ();
		btnN.onClick.AddListener (() =>
		                          {
										HideExit ();
									});
		buttonN.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("nextTime");
	}

	/// <summary>
	/// Offers to finish something at once by watching a video of the given type; the number 20 goes
	/// into the first placeholder of "q_completeNow".
	/// </summary>
	public void ShowCompleteNow(DataType.AD_TYPE type)
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = true;
		darkPanel = this.gameObject.GetComponent<Image> ();
		StartCoroutine (FadeIn ());
		
		tutorialText.text = string.Format(DataMgr.instance.GetLocalText ("q_completeNow"),20);
		skipButton.SetActive (false);
		nextButton.SetActive (false);
		buttonY.SetActive (true);
		Button btnY = buttonY.GetComponent<Button> ();
		btnY.onClick.RemoveAllListeners ();
		btnY.onClick.AddListener (() =>
		                          {
										HideExit ();
										AdMgr.instance.ShowRewardVideo (type);
										
									});
		buttonY.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("yes");
		
		buttonN.SetActive (true);
		Button btnN = buttonN.GetComponent<Button> ();
		btnN.onClick.RemoveAllListeners ();
		btnN.onClick.AddListener (() =>
		                          {
										HideExit ();
									});
		buttonN.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("no");
	}

	/// <summary>
	/// Material-for-video prompt. The text is the material name phrase, then "q_getMaterial1" with
	/// the remaining count. When the count is 3 a ")" closes it; otherwise the time to the next ad
	/// or ")" follows. With no views left only a close button labelled "yes" remains. While it is
	/// open, RefreshTime calls this again every second with isRefresh true, which skips the sound
	/// and fade.
	/// </summary>
	public void ShowGetMaterial(DataType.MATERIAL_TYPE type, bool isRefresh = false)
	{
		if (!isRefresh)
		{
			SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
			isShowExit = true;
			darkPanel = this.gameObject.GetComponent<Image> ();
			StartCoroutine (FadeIn ());
		}

		sb.Length = 0;

		if (GameMgr.instance.adMaterialCount > 0)
		{
			// Material types that are not listed here, such as SUPERFOOD, add no name phrase.
			switch(type)
			{
			case DataType.MATERIAL_TYPE.WOOD:
				sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_wood")));
				break;
				
			case DataType.MATERIAL_TYPE.BOLT:
				sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_bolt")));
				break;
				
			case DataType.MATERIAL_TYPE.BRICK:
				sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_brick")));
				break;
				
			case DataType.MATERIAL_TYPE.FABRIC:
				sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_fabric")));
				break;
				
			case DataType.MATERIAL_TYPE.METAL:
				sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_metal")));
				break;
				
			case DataType.MATERIAL_TYPE.STONE:
				sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_stone")));
				break;
				
			case DataType.MATERIAL_TYPE.FOOD:
				sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_food")));
				break;
			}
			
			sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial1"),GameMgr.instance.adMaterialCount.ToString()));
			// Example: count 2 and adMaterialTime 125 give the "q_getMaterial2" text with "2<min>
			// 5<sec>" from GetRemainTime; a time under one second closes with ")" instead.
			if(GameMgr.instance.adMaterialCount==3)
			{
				sb.Append(")");
			}
			else
			{
				if(GameMgr.instance.adMaterialTime>=1d)
				{
					sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial2"),GetRemainTime(GameMgr.instance.adMaterialTime)));
				}
				else
				{
					sb.Append(")");
				}

				// The count-of-3 case starts no refresh, so that text stays fixed until the popup
				// is opened again.
				StartCoroutine(RefreshTime());
			}
			
			tutorialText.text = sb.ToString ();
			skipButton.SetActive (false);
			nextButton.SetActive (false);
			buttonY.SetActive (true);
			Button btnY = buttonY.GetComponent<Button> ();
			btnY.onClick.RemoveAllListeners ();
			btnY.onClick.AddListener (() =>
			                          {
											HideExit ();
											AdMgr.instance.ShowRewardVideo (DataType.AD_TYPE.MATERIAL_VIDEO);								
										});
			buttonY.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("yes");
			
			buttonN.SetActive (true);
			Button btnN = buttonN.GetComponent<Button> ();
			btnN.onClick.RemoveAllListeners ();
			btnN.onClick.AddListener (() =>
			                          {
										HideExit ();
									});
			buttonN.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("no");
		}
		else
		{
			// With no views left the text shows how long until views are available again, and the
			// only button closes.
			sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial_no"),GetRemainTime(GameMgr.instance.adMaterialTime)));

			tutorialText.text = sb.ToString ();
			skipButton.SetActive (false);
			nextButton.SetActive (false);

			buttonY.SetActive (false);

			buttonN.SetActive (true);
			Button btnN = buttonN.GetComponent<Button> ();
			btnN.onClick.RemoveAllListeners ();
			btnN.onClick.AddListener (() =>
			                          {
										HideExit ();
									});
			buttonN.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("yes");

			StartCoroutine(RefreshTime());
		}
	}

	/// <summary>
	/// Redraws the material prompt after one second using GameMgr.rewardMaterial rather than the
	/// type first passed in. Each redraw schedules the next, and the chain ends when the object is
	/// deactivated, because Unity stops coroutines on inactive objects.
	/// </summary>
	IEnumerator RefreshTime()
	{
		yield return new WaitForSeconds (1f);

		ShowGetMaterial (GameMgr.instance.rewardMaterial, true);
	}

	/// <summary>
	/// Formats seconds as localized hours, minutes and seconds, skipping zero parts and truncating
	/// fractions. Example: 3725 gives hour 1, then t = 125, min 2, sec 5, so
	/// "1&lt;hour&gt;2&lt;min&gt; 5&lt;sec&gt;". A space goes only before the seconds. If every
	/// part is zero, including values under one second, it returns "0&lt;sec&gt;".
	/// </summary>
	public string GetRemainTime (double t)
	{
		StringBuilder s= new StringBuilder();
		int hour = (int)(t / 3600);
		t -= hour * 3600;
		int min = (int)(t / 60);
		int sec = (int)(t % 60);
		
		if(hour>0)
		{
			s.Append(hour.ToString());
			s.Append(DataMgr.instance.GetLocalText("hour"));
		}
		
		if(min>0)
		{
			s.Append(min.ToString());
			s.Append(DataMgr.instance.GetLocalText("min"));
		}
		
		
		if(sec>0)
		{
			if(s.Length>0)
				s.Append(" ");
			
			s.Append(sec.ToString());
			s.Append(DataMgr.instance.GetLocalText("sec"));
		}
		if(s.Length==0)
		{
			s.Append("0");
			s.Append(DataMgr.instance.GetLocalText("sec"));
		}
		
		return s.ToString();
	}

	/// <summary>
	/// Hides all seven banner panels so only the one chosen next can be visible.
	/// </summary>
	public void CloseAllPanel()
	{
		autoFeedPanel.SetActive (false);
		composePanel.SetActive (false);
		randomboxPanel.SetActive (false);
		constructPanel.SetActive (false);
		superWormPanel.SetActive (false);
		materialPanel.SetActive (false);
		couponPanel.SetActive(false);
	}

	/// <summary>
	/// Shows or redraws a banner. The type chooses adPanel; types with no case keep the previous
	/// panel. On first show the panel slides in and the click plays, except for a continuous
	/// random-box draw. Random-box types start the draw animation, COMPOSE starts the compose
	/// animation, and every other type fills the panel's active Text children by object name. If
	/// any shown time is counting down, it asks for a redraw one second later.
	/// </summary>
	public void ShowAdBanner(DataType.BANNER_TYPE type, bool isRefresh = false)
	{
		isShowExit = true;
		switch(type)
		{
		case DataType.BANNER_TYPE.AUTO_FEED:
			adPanel = autoFeedPanel;
			break;

		case DataType.BANNER_TYPE.COMPOSE:
			adPanel = composePanel;
			break;

		case DataType.BANNER_TYPE.RANDOM_BOX_NORMAL:
		case DataType.BANNER_TYPE.RANDOM_BOX_HIGH:
		case DataType.BANNER_TYPE.RANDOM_BOX_HIGH_CONTINUE:
			adPanel = randomboxPanel;
			break;

		case DataType.BANNER_TYPE.FAST_CONSTRUCTION:
			adPanel = constructPanel;
			break;
			
		case DataType.BANNER_TYPE.SUPER_WORM:
			adPanel = superWormPanel;
			break;

		case DataType.BANNER_TYPE.MATERIAL_SELECT:
			adPanel = materialPanel;
			break;

		case DataType.BANNER_TYPE.COUPON:
			adPanel = couponPanel;
			break;
		}

		bType = type;

		if (!isRefresh)
		{
			SetAdBanner (true);
			if(type != DataType.BANNER_TYPE.RANDOM_BOX_HIGH_CONTINUE)
			{
				SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
			}
		}

		//Random Box
		if (type == DataType.BANNER_TYPE.RANDOM_BOX_NORMAL || 
		    type == DataType.BANNER_TYPE.RANDOM_BOX_HIGH ||
		    type == DataType.BANNER_TYPE.RANDOM_BOX_HIGH_CONTINUE)
		{
			sb.Length=0;
			if(type == DataType.BANNER_TYPE.RANDOM_BOX_NORMAL)
			{
				// A normal box uses the first box icon and both high types use the second; the
				// icons are loaded from Resources by path.
				sb.Append("001_UI/icon_randombox_1");
			}
			else
			{
				sb.Append("001_UI/icon_randombox_2");
			}
			Sprite s = Resources.Load<Sprite>(sb.ToString());
			random_box.GetComponent<Image>().sprite=s;

			// Man and box are reset to their rest points because the previous draw's bounce may
			// have left them elsewhere.
			random_man.GetComponent<RectTransform>().anchoredPosition = pos_man.GetComponent<RectTransform>().anchoredPosition;
			random_box.GetComponent<RectTransform>().anchoredPosition = pos_box.GetComponent<RectTransform>().anchoredPosition;

			random_txt.text = string.Empty;
			random_txt2.text = string.Empty;

			sb.Length=0;
			// Name key for the drawn material; FOOD and SUPERFOOD have no case, which leaves the
			// key empty.
			switch(mType)
			{
			case DataType.MATERIAL_TYPE.WOOD:
				sb.Append("m_wood");
				break;
				
			case DataType.MATERIAL_TYPE.STONE:
				sb.Append("m_stone");
				break;
				
			case DataType.MATERIAL_TYPE.METAL:
				sb.Append("m_metal");
				break;
			case DataType.MATERIAL_TYPE.FABRIC:
				sb.Append("m_fabric");
				break;
				
			case DataType.MATERIAL_TYPE.BRICK:
				sb.Append("m_brick");
				break;
			case DataType.MATERIAL_TYPE.BOLT:
				sb.Append("m_bolt");
				break;
				
			}
			// The result line is "randomBoxResult" formatted with the material name; a continuous
			// draw animates every entry of _mTypes instead of the single mType.
			StartCoroutine (ShowRandomBoxAction (string.Format(DataMgr.instance.GetLocalText ("randomBoxResult"),DataMgr.instance.GetLocalText (sb.ToString())),(type == DataType.BANNER_TYPE.RANDOM_BOX_HIGH_CONTINUE)));
		}
		//Compose
		else if (type == DataType.BANNER_TYPE.COMPOSE)
		{
			//compose image
			sb.Length = 0;
			// The compose ingredient icon path is "001_UI/icon_" plus the material name, e.g.
			// "001_UI/icon_wood".
			sb.Append ("001_UI/icon_");
			
			switch (mType)
			{
			case DataType.MATERIAL_TYPE.WOOD:
				sb.Append ("wood");
				break;
			case DataType.MATERIAL_TYPE.STONE:
				sb.Append ("stone");
				break;
			case DataType.MATERIAL_TYPE.METAL:
				sb.Append ("metal");
				break;
			case DataType.MATERIAL_TYPE.FABRIC:
				sb.Append ("fabric");
				break;
			case DataType.MATERIAL_TYPE.BRICK:
				sb.Append ("brick");
				break;
			case DataType.MATERIAL_TYPE.BOLT:
				sb.Append ("bolt");
				break;
			case DataType.MATERIAL_TYPE.FOOD:
				sb.Append ("food");
				break;
			case DataType.MATERIAL_TYPE.SUPERFOOD:
				sb.Append ("superfood");
				break;
			}
			// All three ingredient slots get the same icon, start at zero scale at pos_start, and
			// stay invisible until ShowComposeAction scales them up.
			for (int i=0; i<3; i++)
			{
				GameObject g = null;
				switch (i)
				{
				case 0:
					g = compose_m1;
					break;
				case 1:
					g = compose_m2;
					break;
				case 2:
					g = compose_m3;
					break;
				}
				Sprite s = Resources.Load<Sprite> (sb.ToString ());
				g.GetComponent<Image>().sprite = s;
				RectTransform rt = g.GetComponent<RectTransform> ();
				rt.localScale = new Vector3 (0, 0, 1f);
				rt.anchoredPosition = pos_start.GetComponent<RectTransform>().anchoredPosition;
			}
			
			sb.Length = 0;
			sb.Append ("001_UI/icon_");
			// The same int is read as a material on success and as a trash item on failure, so
			// both switches must match what the caller stored in composeResult.
			if (isComposeOK)
			{
				switch ((DataType.MATERIAL_TYPE)composeResult)
				{
				case DataType.MATERIAL_TYPE.WOOD:
					sb.Append ("wood");
					break;
				case DataType.MATERIAL_TYPE.STONE:
					sb.Append ("stone");
					break;
				case DataType.MATERIAL_TYPE.METAL:
					sb.Append ("metal");
					break;
				case DataType.MATERIAL_TYPE.FABRIC:
					sb.Append ("fabric");
					break;
				case DataType.MATERIAL_TYPE.BRICK:
					sb.Append ("brick");
					break;
				case DataType.MATERIAL_TYPE.BOLT:
					sb.Append ("bolt");
					break;
				case DataType.MATERIAL_TYPE.FOOD:
					sb.Append ("food");
					break;
				case DataType.MATERIAL_TYPE.SUPERFOOD:
					sb.Append ("superfood");
					break;
				}
			}
			else
			{
				switch ((DataType.TRASH_TYPE)composeResult)
				{
				case DataType.TRASH_TYPE.POO:
					sb.Append ("poo");
					break;
				case DataType.TRASH_TYPE.BOOTS:
					sb.Append ("boots");
					break;
				case DataType.TRASH_TYPE.CAN:
					sb.Append ("can");
					break;
				case DataType.TRASH_TYPE.SKULL:
					sb.Append ("skull");
					break;
				case DataType.TRASH_TYPE.BOTTLE:
					sb.Append ("bottle");
					break;
				case DataType.TRASH_TYPE.TRASHBAG:
					sb.Append ("trashbag");
					break;
				}
			}

			Sprite s2 = Resources.Load<Sprite> (sb.ToString ());
			compose_res.GetComponent<Image>().sprite = s2;
			RectTransform rt2 = compose_res.GetComponent<RectTransform> ();
			// The result icon waits small at the pot until ShowComposeAction moves it out and
			// grows it to 0.5.
			rt2.localScale = new Vector3 (0.3f, 0.3f, 1f);
			rt2.anchoredPosition = pos_pot.GetComponent<RectTransform>().anchoredPosition;
			
			compose_txt.text = string.Empty;
			
			sb.Length = 0;
			
			// Name keys carry an "m_" prefix, e.g. "m_bolt" on success or "m_can" on failure, and
			// are inserted into "composeSuccess" or "composeFail".
			if (isComposeOK)
			{
				switch ((DataType.MATERIAL_TYPE)composeResult)
				{
				case DataType.MATERIAL_TYPE.WOOD:
					sb.Append ("m_wood");
					break;
				case DataType.MATERIAL_TYPE.STONE:
					sb.Append ("m_stone");
					break;
				case DataType.MATERIAL_TYPE.METAL:
					sb.Append ("m_metal");
					break;
				case DataType.MATERIAL_TYPE.FABRIC:
					sb.Append ("m_fabric");
					break;
				case DataType.MATERIAL_TYPE.BRICK:
					sb.Append ("m_brick");
					break;
				case DataType.MATERIAL_TYPE.BOLT:
					sb.Append ("m_bolt");
					break;
				case DataType.MATERIAL_TYPE.FOOD:
					sb.Append ("m_food");
					break;
				case DataType.MATERIAL_TYPE.SUPERFOOD:
					sb.Append ("m_superfood");
					break;
				}
				
				StartCoroutine (ShowComposeAction (string.Format (DataMgr.instance.GetLocalText ("composeSuccess"), DataMgr.instance.GetLocalText (sb.ToString ())), true));
			}
			else
			{
				switch ((DataType.TRASH_TYPE)composeResult)
				{
				case DataType.TRASH_TYPE.POO:
					sb.Append ("m_poo");
					break;
				case DataType.TRASH_TYPE.BOOTS:
					sb.Append ("m_boots");
					break;
				case DataType.TRASH_TYPE.CAN:
					sb.Append ("m_can");
					break;
				case DataType.TRASH_TYPE.SKULL:
					sb.Append ("m_skull");
					break;
				case DataType.TRASH_TYPE.BOTTLE:
					sb.Append ("m_bottle");
					break;
				case DataType.TRASH_TYPE.TRASHBAG:
					sb.Append ("m_trashbag");
					break;
				}

				StartCoroutine (ShowComposeAction (string.Format (DataMgr.instance.GetLocalText ("composeFail"), DataMgr.instance.GetLocalText (sb.ToString ())), false));
			}

		}
		else
		{
			// buyButton and canBuyGoldWorm are filled while the texts are scanned and used only
			// after the loop; isRefreshTime gathers whether any shown time is counting down.
			Button buyButton = null;
			bool canBuyGoldWorm = true;

			bool isRefreshTime = false;

			// GetComponentsInChildren without an argument skips inactive children, so only the
			// texts active in the chosen panel are filled.
			Text[] text = adPanel.GetComponentsInChildren<Text>();
			
			for(int i=0; i<text.Length; i++)
			{
				// Auto-feed video button has three states. While auto-feed runs it is disabled and
				// shows the time left, super or normal. During the ad cooldown it is disabled and
				// shown in red. Otherwise it is enabled with 5 in the "autoFeedAd" text. The first
				// two start their own redraw instead of setting isRefreshTime.
				if(text[i].name=="Text_autoFeedMovie")
				{
					Button btn = text[i].transform.parent.gameObject.GetComponent<Button>();

					//자동먹이기 타임이 아직 있을시
					if(GameMgr.instance.autoFeedTime>0)
					{
						btn.interactable = false;
						
						if(GameMgr.instance.isSuperAutoFeed)
						{
							text[i].text = string.Format(DataMgr.instance.GetLocalText("autoSuperFeedIng"),GetRemainTime(GameMgr.instance.autoFeedTime));
						}
						else
						{
							text[i].text = string.Format(DataMgr.instance.GetLocalText("autoFeedIng"),GetRemainTime(GameMgr.instance.autoFeedTime));
						}

						StartCoroutine(RefreshAdBanner());
					}
					//최대 5분전부터 제한 걸림.
					else if (GameMgr.instance.adAutoFeedTime>0)
					{
						// The 5 goes into the text's first placeholder and the remaining cooldown
						// into its second.
						btn.interactable=false;
						
						text[i].text = string.Format(DataMgr.instance.GetLocalText("autoFeedAdNo"),5,GetRemainTime(GameMgr.instance.adAutoFeedTime));
						text[i].color = new Color(1f,0f,0f,1f);
						
						StartCoroutine(RefreshAdBanner());
					}
					else
					{
						text[i].text = string.Format(DataMgr.instance.GetLocalText("autoFeedAd"),5);
						text[i].color = new Color(0f,0f,0f,1f);

						btn.interactable = true;
					}
				}
				// Construction-by-video button. Under 600 s (10 minutes) left it finishes for
				// free. Otherwise it plays a video, unless the video cooldown is running, in which
				// case it is disabled with the time shown in red.
				if(text[i].name=="Text_Construct_ad")
				{
					Button btn = text[i].transform.parent.gameObject.GetComponent<Button>();
					
					if(GameMgr.instance.houseConstructTime<600)
					{
						btn.interactable=true;
						
						text[i].text = DataMgr.instance.GetLocalText("construct_free");
						text[i].color = new Color(0f,0f,0f,1f);
					}
					else
					{
						if(GameMgr.instance.adCutConstructionTime>0)
						{
							btn.interactable=false;
							
							text[i].text = string.Format(DataMgr.instance.GetLocalText("construct_adNo"),GetRemainTime(GameMgr.instance.adCutConstructionTime));
							text[i].color = new Color(1f,0f,0f,1f);
							
							isRefreshTime = true;
						}
						else
						{
							btn.interactable=true;
							
							text[i].text = DataMgr.instance.GetLocalText("construct_ad");
							text[i].color = new Color(0f,0f,0f,1f);
						}
					}
					
					btn.onClick.RemoveAllListeners ();
					// The click checks the time again, so if the construction dropped below 600 s
					// while the banner was open, it finishes for free instead of playing a video.
					btn.onClick.AddListener (() =>
					                          {
											HideExit ();
											
											if(GameMgr.instance.houseConstructTime<600)
											{
												// The free finish counts one FAST_CONSTRUCT quest
												// step, completes the construction and saves the
												// user data.
												DataMgr.instance.CheckQuestComplete(DataType.QUEST_TYPE.FAST_CONSTRUCT, new DataType.IVal(1));
												DataMgr.instance.user.ConstructCompleteNow();
												DataMgr.instance.SaveUserData();
											}
											else
											{
												AdMgr.instance.ShowRewardVideo (DataType.AD_TYPE.CONSTRUCT_VIDEO);
											}
										});
				}

				if(text[i].name=="Text_Construct_gold")
				{
					// The gold button only finishes the construction through the user data;
					// whether it can be pressed is set by the price text handled next.
					text[i].text = DataMgr.instance.GetLocalText("construct_now");
					
					Button btn = text[i].transform.parent.gameObject.GetComponent<Button>();
					btn.onClick.RemoveAllListeners ();
					btn.onClick.AddListener (() =>
					                         {
						HideExit ();
						DataMgr.instance.user.ConstructCompleteGold();
					});
				}

				if(text[i].name=="Text_Construct_price")
				{
					DataType.IVal cost = new DataType.IVal (0);
					bool isCostOk = false;
					// The gold price is 100 per whole minute left. For example 725 s gives 12
					// minutes and 1200 gold. Under 600 s the price is 0. The button is enabled
					// only if the price is not bigger than the player's gold.
					if (GameMgr.instance.houseConstructTime >= 600)
					{
						cost.Set ((int)(GameMgr.instance.houseConstructTime / 60) * 100);
						if (!cost.BiggerThan (DataMgr.instance.user.GetGold ()))
						{
							isCostOk = true;
						}
					}
					else
					{
						cost.Set(0);
						isCostOk = true;
					}

					text[i].text = cost.ToString ();

					Button btn = text[i].transform.parent.gameObject.GetComponent<Button>();

					if (isCostOk)
					{
						btn.interactable = true;
						text[i].color = new Color (0f, 0f, 0f, 1f);
					}
					else
					{
						btn.interactable = false;
						text[i].color = new Color (1f, 0f, 0f, 1f);
					}

					// Lays out the price text and pay icon as a pair. The text goes right by half
					// the icon width plus 10. The icon moves left from its current x by half the
					// text width plus half its own width plus 20. For example, icon 40 and text 60
					// put the text at x 30 and move the icon 70 left.
					Image[] image = btn.GetComponentsInChildren<Image>();
					
					for(int j=0; j<image.Length; j++)
					{
						if(image[j].name=="Image_pay")
						{
							float imgWidth = image[j].preferredWidth;
							float textWidth = text[i].preferredWidth;
							
							RectTransform r = text[i].GetComponent<RectTransform>();
							r.anchoredPosition = new Vector2((imgWidth+20f)/2f,r.anchoredPosition.y);
							
							r = image[j].GetComponent<RectTransform>();
							r.anchoredPosition = new Vector2(r.anchoredPosition.x - textWidth/2f - imgWidth/2f - 20f,r.anchoredPosition.y);
						}
					}

					// The price follows the remaining construction time, so it is always redrawn
					// once a second.
					isRefreshTime = true;
				}

				if(text[i].name=="Text_SuperWorm_ad")
				{
					Button btn = text[i].transform.parent.gameObject.GetComponent<Button>();

					// Super worm video button: disabled when already used, during the time
					// cooldown, or while reuse turns remain ("<n><turn>"); when enabled it shows 3
					// in "superWormAd".
					if(GameMgr.instance.isUseAdSuperWorm)
					{
						btn.interactable=false;
						text[i].text = DataMgr.instance.GetLocalText("superWormAdAlready");
						text[i].color = new Color(1f,0f,0f,1f);
						text[i].fontSize=45;
					}
					else if(GameMgr.instance.adSuperWormTime>0)
					{
						btn.interactable=false;

						text[i].text = string.Format(DataMgr.instance.GetLocalText("superWormAdNo"),GetRemainTime(GameMgr.instance.adSuperWormTime));
						text[i].color = new Color(1f,0f,0f,1f);

						isRefreshTime = true;
					}
					else if(GameMgr.instance.adSuperWormReuseTurn.Get() > 0)
					{
						sb.Length=0;
						sb.Append(GameMgr.instance.adSuperWormReuseTurn.Get());
						sb.Append(DataMgr.instance.GetLocalText("turn"));

						btn.interactable=false;
						text[i].text = string.Format(DataMgr.instance.GetLocalText("superWormAdNo"),sb.ToString());
						text[i].color = new Color(1f,0f,0f,1f);
					}
					else
					{
						btn.interactable=true;
						text[i].text = string.Format(DataMgr.instance.GetLocalText("superWormAd"),3);
						text[i].color = new Color(0f,0f,0f,1f);
					}

					btn.onClick.RemoveAllListeners ();
					btn.onClick.AddListener (() =>
					                         {
												HideExit ();
												AdMgr.instance.ShowRewardVideo (DataType.AD_TYPE.SUPER_WORM_VIDEO);
											});
				}
				if(text[i].name=="Text_SuperWorm_gold")
				{
					// Gold super worm status text. It has the same four states as the video
					// button, and each blocked state stops the purchase through canBuyGoldWorm.
					// Font size 45 is used for the blocked notes and 59 for the normal offer.
					if(GameMgr.instance.isUseGoldSuperWorm)
					{
						canBuyGoldWorm=false;
						text[i].text = DataMgr.instance.GetLocalText("superWormGoldAlready");
						text[i].color = new Color(1f,0f,0f,1f);
						text[i].fontSize=45;
					}
					//이전에 획득한 것인데 아직 슈퍼웜 사용중일 때
					else if(GameMgr.instance.goldSuperWormTime>0)
					{
						canBuyGoldWorm=false;
						text[i].text = string.Format(DataMgr.instance.GetLocalText("superWormGoldNo"),GetRemainTime(GameMgr.instance.goldSuperWormTime));
						text[i].color = new Color(1f,0f,0f,1f);
						text[i].fontSize=45;
						
						isRefreshTime=true;
					}
					//광고로 획득한 슈퍼웜을 쓰고 있을 때..
					else if(GameMgr.instance.goldSuperWormReuseTurn.Get() > 0)
					{
						sb.Length=0;
						sb.Append(GameMgr.instance.goldSuperWormReuseTurn.Get());
						sb.Append(DataMgr.instance.GetLocalText("turn"));
						
						canBuyGoldWorm=false;
						text[i].text = string.Format(DataMgr.instance.GetLocalText("superWormGoldNo"),sb.ToString());
						text[i].color = new Color(1f,0f,0f,1f);
						text[i].fontSize=45;
					}
					else
					{
						text[i].text = string.Format(DataMgr.instance.GetLocalText("superWormGold"),5);
						text[i].color = new Color(0f,0f,0f,1f);
						text[i].fontSize=59;
					}
				}
				if(text[i].name=="Text_SuperWorm_price")
				{
					// Fixed price of 1000 gold, captured by the click handler below.
					DataType.IVal cost = new DataType.IVal(1000);
					bool isCostOk = true;
					if (cost.BiggerThan (DataMgr.instance.user.GetGold()))
					{
						isCostOk = false;
					}

					text[i].text = cost.ToString();

					buyButton = text[i].transform.parent.gameObject.GetComponent<Button>();
					buyButton.onClick.RemoveAllListeners ();
					buyButton.onClick.AddListener (() =>
			                              {
												HideExit();
												
												// Gold is checked again at click time, so a purchase
												// still fails silently if gold dropped after the
												// banner was drawn.
												if(cost.BiggerThan (DataMgr.instance.user.GetGold()))
												{
													return;
												}
												
												// A purchase sets 10 reuse turns, starts the super
												// worm with 5, marks it used both on GameMgr and in
												// saved data, takes the gold and starts the super
												// worm timer.
												DataMgr.instance.user.SetGoldSuperWormReuseTurn(10);
												GameMgr.instance.SetSuperWorm(5);	
												GameMgr.instance.isUseGoldSuperWorm=true;
												DataMgr.instance.user.SetDict("isUseGoldSuperWorm",1);
												
												DataMgr.instance.user.SubGold(cost);
												
												//슈퍼웜 사용 시간
												DataMgr.instance.user.SetGoldSuperWormTime();

												// The purchase count is kept in PlayerPrefs under
												// "buy_item_superworm". Counts 1, 3, 5, 10 and 15
												// send a retention event named with the count, e.g.
												// "buy_item_superworm 3", and count 20 sends
												// "buy_item_superworm 20over".
												StringBuilder key = new StringBuilder();
												key.Append("buy_item_superworm");
												int buyCount = PlayerPrefs.GetInt(key.ToString());
												buyCount++;		//구입 횟수
												PlayerPrefs.SetInt(key.ToString(),buyCount);
												if(buyCount==1 || buyCount==3 || buyCount==5 || buyCount==10 || buyCount==15)
												{
													key.Append(" ");
													key.Append(buyCount.ToString());
													AdbrixMgr.instance.Adbrix_retention(key.ToString());
												}
												else if(buyCount==20)
												{
													key.Append(" 20over");
													AdbrixMgr.instance.Adbrix_retention(key.ToString());
												}
												
											});
					
					// Not enough gold turns the price red and blocks the purchase through
					// canBuyGoldWorm.
					if(isCostOk)
					{
						text[i].color = new Color (0f, 0f, 0f, 1f);
					}
					else
					{
						canBuyGoldWorm=false;
						text[i].color = new Color (1f, 0f, 0f, 1f);
					}
					
					Image[] image = buyButton.GetComponentsInChildren<Image>();
					
					for(int j=0; j<image.Length; j++)
					{
						if(image[j].name=="Image_pay")
						{
							float imgWidth = image[j].preferredWidth;
							float textWidth = text[i].preferredWidth;
							
							RectTransform r = text[i].GetComponent<RectTransform>();
							r.anchoredPosition = new Vector2((imgWidth+20f)/2f,r.anchoredPosition.y);
							
							r = image[j].GetComponent<RectTransform>();
							r.anchoredPosition = new Vector2(r.anchoredPosition.x - textWidth/2f - imgWidth/2f - 20f,r.anchoredPosition.y);
						}
					}
				}
				// Material video button built like ShowGetMaterial's text, but it uses mType and
				// sets isRefreshTime instead of starting its own redraw; it is disabled and red
				// when no views are left.
				if(text[i].name=="Text_Material_ad")
				{
					Button btn = text[i].transform.parent.gameObject.GetComponent<Button>();

					sb.Length = 0;
					
					if (GameMgr.instance.adMaterialCount > 0)
					{
						switch(mType)
						{
						case DataType.MATERIAL_TYPE.WOOD:
							sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_wood")));
							break;
							
						case DataType.MATERIAL_TYPE.BOLT:
							sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_bolt")));
							break;
							
						case DataType.MATERIAL_TYPE.BRICK:
							sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_brick")));
							break;
							
						case DataType.MATERIAL_TYPE.FABRIC:
							sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_fabric")));
							break;
							
						case DataType.MATERIAL_TYPE.METAL:
							sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_metal")));
							break;
							
						case DataType.MATERIAL_TYPE.STONE:
							sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_stone")));
							break;
							
						case DataType.MATERIAL_TYPE.FOOD:
							sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial"),DataMgr.instance.GetLocalText ("m_food")));
							break;
						}
						
						sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial1"),GameMgr.instance.adMaterialCount.ToString()));
						if(GameMgr.instance.adMaterialCount==3)
						{
							sb.Append(")");
						}
						else
						{
							if(GameMgr.instance.adMaterialTime>=1d)
							{
								sb.Append(string.Format(DataMgr.instance.GetLocalText ("q_getMaterial2"),GetRemainTime(GameMgr.instance.adMaterialTime)));
							}
							else
							{
								sb.Append(")");
							}
							
							isRefreshTime=true;
						}
						
						btn.interactable=true;
						text[i].text = sb.ToString ();
						text[i].color = new Color(0f,0f,0f,1f);
					}
					//광고 다 본 횟수만큼 시청했을 경우
					else
					{
						btn.interactable=false;
						text[i].text = string.Format(DataMgr.instance.GetLocalText ("q_getMaterial_no"),GetRemainTime(GameMgr.instance.adMaterialTime));
						text[i].color = new Color(1f,0f,0f,1f);
						
						isRefreshTime=true;
					}
					
					
					btn.onClick.RemoveAllListeners ();
					btn.onClick.AddListener (() =>
					                         {
												HideExit ();
												AdMgr.instance.ShowRewardVideo (DataType.AD_TYPE.MATERIAL_VIDEO);								
											});
				}

				if(text[i].name=="Text_Material_store")
				{
					// The store label's text key is the object's own name.
					text[i].text=DataMgr.instance.GetLocalText(text[i].name);
					
					Button btn = text[i].transform.parent.gameObject.GetComponent<Button>();
					btn.onClick.RemoveAllListeners ();
					btn.onClick.AddListener (() =>
					                          {
												// Closes without the click sound and opens store
												// panel 2.
												HideExitNoSound();
												GameMgr.instance.OpenStorePanel(2);
											});
				}

				// Fixed labels: each of these texts is filled from the localization table using
				// its own object name as the key.
				if(text[i].name=="Text_food_day" ||
				   text[i].name=="Text_food_week" ||
				   text[i].name=="Text_food_month" ||
					
				   text[i].name=="Text_food_day_s" ||
				   text[i].name=="Text_food_week_s" ||
				   text[i].name=="Text_food_month_s" ||
					
				   text[i].name=="Text_autoFeedDesc" ||
				   text[i].name=="Text_SuperWorm_desc" ||

				   text[i].name=="Text_CouponInput" ||
				   text[i].name=="Text_Placeholder" ||
				   
				   text[i].name=="Text_InputError"
				   )
				{
					text[i].text=DataMgr.instance.GetLocalText(text[i].name);
				}
			}

			if(buyButton!=null)
			{
				// Set after the loop because the status text and the price text can come in either
				// order, and either one can block the purchase.
				buyButton.interactable=canBuyGoldWorm;	
			}

			if(isRefreshTime)
			{
				// The redraw schedules at most this one refresh; the auto-feed states above start
				// their own separately.
				StartCoroutine(RefreshAdBanner());
			}
		}
	}

	/// <summary>
	/// Redraws the current banner after one second with isRefresh true, so it does not slide in
	/// again or replay the sound.
	/// </summary>
	IEnumerator RefreshAdBanner()
	{
		yield return new WaitForSeconds (1f);
		ShowAdBanner (bType, true);
	}

	/// <summary>
	/// Handles the auto-feed banner buttons by banner type value. The video option plays the
	/// auto-feed video. The day, week and month options open store panel 4, or panel 5 for the
	/// super versions.
	/// </summary>
	public void SetBannerReward(int type)
	{
		HideExit ();
		switch(type)
		{
		case (int)DataType.BANNER_TYPE.AUTO_FEED_AD:
			AdMgr.instance.ShowRewardVideo (DataType.AD_TYPE.AUTO_FEED_VIDEO);
			break;
		case (int)DataType.BANNER_TYPE.AUTO_FEED_DAY:
			GameMgr.instance.OpenStorePanel(4);
			HideExitNoSound();
			break;
		case (int)DataType.BANNER_TYPE.AUTO_FEED_WEEK:
			GameMgr.instance.OpenStorePanel(4);
			HideExitNoSound();
			break;
		case (int)DataType.BANNER_TYPE.AUTO_FEED_MONTH:
			GameMgr.instance.OpenStorePanel(4);
			HideExitNoSound();
			break;
		case (int)DataType.BANNER_TYPE.AUTO_FEED_DAY_SUPER:
			GameMgr.instance.OpenStorePanel(5);
			HideExitNoSound();
			break;
		case (int)DataType.BANNER_TYPE.AUTO_FEED_WEEK_SUPER:
			GameMgr.instance.OpenStorePanel(5);
			HideExitNoSound();
			break;
		case (int)DataType.BANNER_TYPE.AUTO_FEED_MONTH_SUPER:
			GameMgr.instance.OpenStorePanel(5);
			HideExitNoSound();
			break;
		}
	}

	/// <summary>
	/// Purchase confirmation. The text key is "goods_&lt;goodsType as int&gt;", formatted with the
	/// quantity: info.count times count when count is above 1. For example, 10 per item bought 3
	/// times shows 30. Yes buys; for auto-feed and set goods bought while auto-feed still runs, it
	/// asks again through GameMgr instead.
	/// </summary>
	public void ShowBuyPop(DataType.StoreInfo info, int count)
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = true;
		darkPanel = this.gameObject.GetComponent<Image> ();
		StartCoroutine (FadeIn ());
		
		sb.Length = 0;
		sb.Append ("goods_");
		sb.Append ((int)info.goodsType);
		DataType.IVal c = (count > 1) ? info.count.Mul (new DataType.IVal (count)) : info.count;
		tutorialText.text = string.Format(DataMgr.instance.GetLocalText ("q_buy"),string.Format(DataMgr.instance.GetLocalText (sb.ToString ()),c));
		skipButton.SetActive (false);
		nextButton.SetActive (false);
		buttonY.SetActive (true);
		Button btnY = buttonY.GetComponent<Button> ();
		btnY.onClick.RemoveAllListeners ();
		btnY.onClick.AddListener (() =>
		{
			HideExit ();

			if (info.goodsType == DataType.GOODS_TYPE.AUTO_FOOD_DAY ||
				info.goodsType == DataType.GOODS_TYPE.AUTO_FOOD_WEEK ||
				info.goodsType == DataType.GOODS_TYPE.AUTO_FOOD_MONTH ||
				info.goodsType == DataType.GOODS_TYPE.AUTO_SUPERFOOD_DAY ||
				info.goodsType == DataType.GOODS_TYPE.AUTO_SUPERFOOD_WEEK ||
				info.goodsType == DataType.GOODS_TYPE.AUTO_SUPERFOOD_MONTH ||
				info.goodsType == DataType.GOODS_TYPE.SET_1 ||
				info.goodsType == DataType.GOODS_TYPE.SET_2 ||
				info.goodsType == DataType.GOODS_TYPE.SET_3)
			{
				if (GameMgr.instance.autoFeedTime > 0)
				{
					//트리거 상품 구입시 팝업창 다시 띄우기
					GameMgr.instance.ShowBuyReallyPop (info);
					return;
				}
			}

			GameMgr.instance.BuyGoods (info, count, false);
		});
		buttonY.GetComponentInChildren<Text> ().text = DataMgr.instance.GetLocalText ("yes");
		buttonN.SetActive (true);
		Button btnN = buttonN.GetComponent<Button> ();
		btnN.onClick.RemoveAllListeners ();
		btnN.onClick.AddListener (() =>
		{
			HideExit ();
		});
		buttonN.GetComponentInChildren<Text> ().text = DataMgr.instance.GetLocalText ("no");
	}

	/// <summary>
	/// Second confirmation for auto-feed and set goods only; other goods types leave the key empty.
	/// Yes always buys a quantity of 1.
	/// </summary>
	public void ShowBuyReallyPop(DataType.StoreInfo info)
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = true;
		darkPanel = this.gameObject.GetComponent<Image> ();
		StartCoroutine (FadeIn ());
		
		sb.Length = 0;
		
		if (info.goodsType == DataType.GOODS_TYPE.AUTO_FOOD_DAY ||
			info.goodsType == DataType.GOODS_TYPE.AUTO_FOOD_WEEK ||
			info.goodsType == DataType.GOODS_TYPE.AUTO_FOOD_MONTH ||
			info.goodsType == DataType.GOODS_TYPE.AUTO_SUPERFOOD_DAY ||
			info.goodsType == DataType.GOODS_TYPE.AUTO_SUPERFOOD_WEEK ||
			info.goodsType == DataType.GOODS_TYPE.AUTO_SUPERFOOD_MONTH ||
			info.goodsType == DataType.GOODS_TYPE.SET_1 ||
			info.goodsType == DataType.GOODS_TYPE.SET_2 ||
			info.goodsType == DataType.GOODS_TYPE.SET_3)
		{
			sb.Append ("q_really_autoFeed");
		}
		
		tutorialText.text = DataMgr.instance.GetLocalText (sb.ToString ());
		skipButton.SetActive (false);
		nextButton.SetActive (false);
		buttonY.SetActive (true);
		Button btnY = buttonY.GetComponent<Button> ();
		btnY.onClick.RemoveAllListeners ();
		btnY.onClick.AddListener (() =>
		{
			HideExit ();
			GameMgr.instance.BuyGoods (info, 1, false);
		});
		buttonY.GetComponentInChildren<Text> ().text = DataMgr.instance.GetLocalText ("yes");
		buttonN.SetActive (true);
		Button btnN = buttonN.GetComponent<Button> ();
		btnN.onClick.RemoveAllListeners ();
		btnN.onClick.AddListener (() =>
		{
			HideExit ();
		});
		buttonN.GetComponentInChildren<Text> ().text = DataMgr.instance.GetLocalText ("no");
	}

	/// <summary>
	/// Hint unlock prompt. idx 1 is free with a video; 2 costs one tenth of info.or in money, e.g.
	/// 5000 gives 500; 3 costs 10000 gold; 4 costs 5000 gold. When the player cannot pay, yes/no
	/// are hidden and a next button closes the popup. A paid unlock stores the hint for info.id and
	/// refreshes an open bottom panel.
	/// </summary>
	public void ShowAskHint(DataType.GinsengInfo info, int idx)
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = true;
		darkPanel = this.gameObject.GetComponent<Image> ();
		StartCoroutine (FadeIn ());

		bool isCostOK = false;
		DataType.IVal cost = null;
		
		sb.Length = 0;
		if (idx == 1)
		{
			isCostOK = true;
			sb.Append ("askHintAds");
		}
		else
		{
			costImage.gameObject.SetActive(true);
			
			if (idx == 2)
			{
				cost = info.or.Div (new DataType.IVal (10));
				isCostOK = !cost.BiggerThan (DataMgr.instance.user.money);
				sb.Append ("001_UI/money");
			}
			else if (idx == 3)
			{
				cost = new DataType.IVal (10000);
				isCostOK = !cost.BiggerThan (DataMgr.instance.user.GetGold ());
				sb.Append ("001_UI/icon_gold");
			}
			else if (idx == 4)
			{
				cost = new DataType.IVal (5000);
				isCostOK = !cost.BiggerThan (DataMgr.instance.user.GetGold ());
				sb.Append ("001_UI/icon_gold");
			}
			
			Sprite s = Resources.Load<Sprite> (sb.ToString ());
			costImage.sprite = s;
			costText.text = cost.ToString ();
			
			sb.Length = 0;
			if (isCostOK)
			{
				sb.Append ("askHint");
				costText.color = new Color (0f, 0f, 0f, 1f);
			}
			else
			{
				sb.Append ("askHintNoCost");
				costText.color = new Color (1f, 0f, 0f, 1f);
			}
		}
		
		tutorialText.text = DataMgr.instance.GetLocalText (sb.ToString ());
		skipButton.SetActive (false);
		nextButton.SetActive (false);
		if (!isCostOK)
		{
			buttonY.SetActive (false);
			buttonN.SetActive (false);
			StartCoroutine(ShowNextButton(false));
		}
		else
		{
			buttonY.SetActive (true);
			buttonN.SetActive (true);
		}
		Button btnY = buttonY.GetComponent<Button> ();
		btnY.onClick.RemoveAllListeners ();
		btnY.onClick.AddListener (() =>
		{
			HideExit ();
			if (isCostOK)
			{
				switch (idx)
				{
				case 1:
					// The ginseng ID is stored before the video plays so that it is known when the
					// video reward arrives.
					GameMgr.instance.openHintGinsengID=info.id;
					AdMgr.instance.ShowRewardVideo (DataType.AD_TYPE.HINT_VIDEO);
					break;
				case 2:
					DataMgr.instance.user.SubMoney (cost);
					DataMgr.instance.user.SetOpenHint (info.id, idx);
					if (GameMgr.instance.isBottomPanelShow)
					{
						GameMgr.instance.bottomPanelCtrl.RefreshPanel ();
					}
					break;
				case 3:
					DataMgr.instance.user.SubGold (cost);
					DataMgr.instance.user.SetOpenHint (info.id, idx);
					if (GameMgr.instance.isBottomPanelShow)
					{
						GameMgr.instance.bottomPanelCtrl.RefreshPanel ();
					}
					break;
				case 4:
					DataMgr.instance.user.SubGold (cost);
					DataMgr.instance.user.SetOpenHint (info.id, idx);
					if (GameMgr.instance.isBottomPanelShow)
					{
						GameMgr.instance.bottomPanelCtrl.RefreshPanel ();
					}
					break;
				}
			}
			
		});
		// Passing true includes inactive children, since the yes/no buttons may have just been
		// hidden for players who cannot pay.
		buttonY.GetComponentInChildren<Text> (true).text = DataMgr.instance.GetLocalText ("yes");
		Button btnN = buttonN.GetComponent<Button> ();
		btnN.onClick.RemoveAllListeners ();
		btnN.onClick.AddListener (() =>
		{
			HideExit ();
		});
		buttonN.GetComponentInChildren<Text> (true).text = DataMgr.instance.GetLocalText ("no");
	}

	/// <summary>
	/// Draw-a-card prompt costing 200 gold. When the player can pay, yes takes the gold, asks
	/// GameMgr for a card at the random card's position and refreshes an open bottom panel. The
	/// first paid draw sets the PlayerPrefs flag "isFirstRandomCard" and unlocks achievement 5 at
	/// 100. A player who cannot pay gets only a next button that closes.
	/// </summary>
	public void ShowAskRandomCard()
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);
		isShowExit = true;
		darkPanel = this.gameObject.GetComponent<Image> ();
		StartCoroutine (FadeIn ());
		
		costImage.gameObject.SetActive(true);
		DataType.IVal cost = new DataType.IVal (200);
		bool isCostOK = !cost.BiggerThan (DataMgr.instance.user.GetGold ());
		sb.Length = 0;
		sb.Append ("001_UI/icon_gold");
		Sprite s = Resources.Load<Sprite> (sb.ToString ());
		costImage.sprite = s;
		costText.text = cost.ToString ();
		
		sb.Length = 0;
		if (isCostOK)
		{
			sb.Append ("askRandom");
			costText.color = new Color (0f, 0f, 0f, 1f);
		}
		else
		{
			sb.Append ("askRandomNoCost");
			costText.color = new Color (1f, 0f, 0f, 1f);
		}
		
		tutorialText.text = DataMgr.instance.GetLocalText (sb.ToString ());
		skipButton.SetActive (false);
		nextButton.SetActive (false);
		if (!isCostOK)
		{
			buttonY.SetActive (false);
			buttonN.SetActive (false);
			StartCoroutine(ShowNextButton(false));
		}
		else
		{
			buttonY.SetActive (true);
			buttonN.SetActive (true);
		}
		Button btnY = buttonY.GetComponent<Button> ();
		btnY.onClick.RemoveAllListeners ();
		btnY.onClick.AddListener (() =>
		{
			HideExit ();
			if (isCostOK)
			{
				DataMgr.instance.user.SubGold (cost);
				GameMgr.instance.GetCard (GameMgr.instance.randomCard.transform.position, true, false);
				
				if (GameMgr.instance.isBottomPanelShow)
				{
					GameMgr.instance.bottomPanelCtrl.RefreshPanel ();
				}
				
				if(PlayerPrefs.GetInt("isFirstRandomCard")==0)
				{
					PlayerPrefs.SetInt("isFirstRandomCard",1);
					PlatformMgr.instance.UnlockAchievement(5,100f);
				}
			}
		});
		buttonY.GetComponentInChildren<Text> (true).text = DataMgr.instance.GetLocalText ("yes");
		Button btnN = buttonN.GetComponent<Button> ();
		btnN.onClick.RemoveAllListeners ();
		btnN.onClick.AddListener (() =>
		{
			HideExit ();
		});
		buttonN.GetComponentInChildren<Text> (true).text = DataMgr.instance.GetLocalText ("no");
	}

	//RandomBox 획득 출력 부분
	IEnumerator ShowRandomBoxAction(string txt, bool isContinue=false)
	{
		// Random-box animation. It blocks the back key, waits one second, then makes the man and
		// then the box hop. Each drawn material icon flies to pos_res, and a result text follows.
		// After 1.5 s the back key is unblocked, an open LAB panel is refreshed or the material
		// notice is shown, and the overlay closes.
		GameMgr.instance.isNoBackKey = true;
		stopButton.SetActive(false);
		if(stopButton.activeSelf)
			stopButton.GetComponentInChildren<Text>().text = DataMgr.instance.GetLocalText("drawStop");
		yield return new WaitForSeconds (1f);
		
		// One item unless this is a continuous draw, which animates every entry of _mTypes.
		int cnt=1;
		
		if(isContinue)
		{
			cnt = _mTypes.Count;
		}
		
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_jump2);
		
		//상
		Hashtable t1 = new Hashtable();
		// Two-stage hop: Move tweens to the raised point, and its "Move" callback gets t1_1, which
		// tweens back to the rest point. The empty callback there ends the chain.
		t1.Add("obj", random_man);
		t1.Add("time", 0.1f);
		t1.Add("position", pos_man2.transform.position);
		t1.Add("callback", "Move");
		
		Hashtable t1_1 = new Hashtable();
		t1_1.Add("obj", random_man);
		t1_1.Add("time", 0.1f);
		t1_1.Add("position", pos_man.transform.position);
		t1_1.Add("callback","");
		
		t1.Add ("callbackParams", t1_1);
		
		Move (t1);
		yield return new WaitForSeconds (0.1f);
		
		//상
		Hashtable t2 = new Hashtable();
		// The box hops the same way 0.1 s after the man.
		t2.Add("obj", random_box);
		t2.Add("time", 0.1f);
		t2.Add("position", pos_box2.transform.position);
		t2.Add("callback", "Move");
		Hashtable t2_1 = new Hashtable();
		t2_1.Add("obj", random_box);
		t2_1.Add("time", 0.1f);
		t2_1.Add("position", pos_box.transform.position);
		t2_1.Add("callback","");
		
		t2.Add ("callbackParams", t2_1);
		
		Move (t2);
		
		if(cnt>1)
		{
			yield return new WaitForSeconds (0.2f);
			
			// Only metal, fabric, brick and bolt are counted for the summary text; wood and stone
			// draws still fly but are not listed.
			int cnt_metal=0;
			int cnt_fabric=0;
			int cnt_brick=0;
			int cnt_bolt=0;
			for (int i=0; i<cnt; i++)
			{
				SoundMgr.instance.PlaySound (SoundMgr.instance.s_pickup);
				
				switch (_mTypes[i])
				{
				case DataType.MATERIAL_TYPE.WOOD:
					random_res = random_res_wood;
					break;
					
				case DataType.MATERIAL_TYPE.STONE:
					random_res = random_res_stone;
					break;
					
				case DataType.MATERIAL_TYPE.METAL:
					random_res = random_res_metal;
					cnt_metal++;
					break;
					
				case DataType.MATERIAL_TYPE.FABRIC:
					random_res = random_res_fabric;
					cnt_fabric++;
					break;
					
				case DataType.MATERIAL_TYPE.BRICK:
					random_res = random_res_brick;
					cnt_brick++;
					break;
					
				case DataType.MATERIAL_TYPE.BOLT:
					random_res = random_res_bolt;
					cnt_bolt++;
					break;
				}
				
				// Each item is a clone placed and parented like its template with the same scale,
				// and forced fully opaque. The template itself stays where it is.
				GameObject obj = Instantiate (random_res, random_res.transform.position, random_res.transform.rotation);
				obj.transform.SetParent (random_res.transform.parent);
				obj.GetComponent<RectTransform> ().localScale = random_res.GetComponent<RectTransform> ().localScale;
				obj.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
				
				Hashtable t3 = new Hashtable ();
				t3.Add ("obj", obj);
				t3.Add ("time", 0.3f);
				t3.Add ("position", pos_res.transform.position);
				// After the 0.3 s flight the "Remove" callback destroys the clone 0.5 s later.
				t3.Add ("callback", "Remove");
				
				Hashtable t3_1 = new Hashtable ();
				t3_1.Add ("obj", obj);
				t3_1.Add ("t", 0.5f);
				
				t3.Add ("callbackParams", t3_1);
				
				Move (t3);
				
				//text
				StringBuilder s = new StringBuilder ();
				
				// The summary is rebuilt after every item with the running counts; for example
				// metal, bolt, metal ends as metal 2 and bolt 1, followed by the "obtain" line.
				if (cnt_metal > 0)
				{
					s.Append (string.Format (DataMgr.instance.GetLocalText ("randomBoxResult2"), DataMgr.instance.GetLocalText ("m_metal"), cnt_metal.ToString ()));
					s.Append ("\n");
				}
				if (cnt_fabric > 0)
				{
					s.Append (string.Format (DataMgr.instance.GetLocalText ("randomBoxResult2"), DataMgr.instance.GetLocalText ("m_fabric"), cnt_fabric.ToString ()));
					s.Append ("\n");
				}
				if (cnt_brick > 0)
				{
					s.Append (string.Format (DataMgr.instance.GetLocalText ("randomBoxResult2"), DataMgr.instance.GetLocalText ("m_brick"), cnt_brick.ToString ()));
					s.Append ("\n");
				}
				if (cnt_bolt > 0)
				{
					s.Append (string.Format (DataMgr.instance.GetLocalText ("randomBoxResult2"), DataMgr.instance.GetLocalText ("m_bolt"), cnt_bolt.ToString ()));
					s.Append ("\n");
				}
				
				s.Append (DataMgr.instance.GetLocalText ("obtain"));
				random_txt2.text = s.ToString ();
				
				yield return new WaitForSeconds (0.1f);
			}
			
			yield return new WaitForSeconds (0.5f);
		}
		else
		{
			// A single draw flies one clone that is destroyed 1.5 s after landing, then the result
			// text pops in from zero scale with an elastic ease.
			SoundMgr.instance.PlaySound (SoundMgr.instance.s_pickup);
			
			switch (mType)
			{
			case DataType.MATERIAL_TYPE.WOOD:
				random_res = random_res_wood;
				break;
				
			case DataType.MATERIAL_TYPE.STONE:
				random_res = random_res_stone;
				break;
				
			case DataType.MATERIAL_TYPE.METAL:
				random_res = random_res_metal;
				break;
				
			case DataType.MATERIAL_TYPE.FABRIC:
				random_res = random_res_fabric;
				break;
				
			case DataType.MATERIAL_TYPE.BRICK:
				random_res = random_res_brick;
				break;
				
			case DataType.MATERIAL_TYPE.BOLT:
				random_res = random_res_bolt;
				break;
			}
			
			GameObject obj = Instantiate (random_res, random_res.transform.position, random_res.transform.rotation);
			obj.transform.SetParent (random_res.transform.parent);
			obj.GetComponent<RectTransform> ().localScale = random_res.GetComponent<RectTransform> ().localScale;
			obj.GetComponent<Image> ().color = new Color (1f, 1f, 1f, 1f);
			
			Hashtable t3 = new Hashtable ();
			t3.Add ("obj", obj);
			t3.Add ("time", 0.3f);
			t3.Add ("position", pos_res.transform.position);
			t3.Add ("callback", "Remove");
			
			Hashtable t3_1 = new Hashtable ();
			t3_1.Add ("obj", obj);
			t3_1.Add ("t", 1.5f);
			
			t3.Add ("callbackParams", t3_1);
			
			Move (t3);
			
			yield return new WaitForSeconds (0.3f);
			
			//text
			random_txt.text = txt;
			random_txt.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);
			
			Hashtable t4 = new Hashtable ();
			t4.Add ("scale", new Vector3 (1f, 1f, 0f));
			t4.Add ("time", 0.5f);
			t4.Add ("easetype", iTween.EaseType.easeOutElastic);
			iTween.ScaleTo (random_txt.gameObject, t4);
		}
		
		yield return new WaitForSeconds (1.5f);
		
		GameMgr.instance.isNoBackKey = false;
		isShowExit = false;
		// An open LAB panel is refreshed in place; otherwise the material notice is shown.
		if(GameMgr.instance.isBottomPanelShow && GameMgr.instance.bottomPanelCtrl.type==(int)DataType.PANEL_TYPE.LAB)
		{
			GameMgr.instance.bottomPanelCtrl.RefreshPanel();
		}
		else
		{
			GameMgr.instance.notice_material.SetActive (true);
		}
		this.gameObject.SetActive (false);
		isStop = false;
	}

	/// <summary>
	/// Hides the stop button and sets isStop.
	/// </summary>
	public void StopRandomAction()
	{
		stopButton.SetActive (false);
		isStop = true;
	}
	
	//compose action
	IEnumerator ShowComposeAction(string txt, bool isSuccess)
	{
		// Compose animation. The fire flickers while the three ingredients fly into the pot 0.15 s
		// apart, each shrinking from 0.5 to 0.3. After one second the success or failure sound
		// plays and the result rises from the pot, growing to 0.5. The text pops in, and after 1.5
		// s the overlay closes and the LAB panel opens.
		GameMgr.instance.isNoBackKey = true;
		
		fireAni = FireAni();
		StartCoroutine (fireAni);
		
		yield return new WaitForSeconds (1f);
		
		for (int i=0; i<3; i++)
		{
			SoundMgr.instance.PlaySound (SoundMgr.instance.s_jump2);
			
			GameObject g = null;
			
			switch (i)
			{
			case 0:
				g = compose_m1;
				break;
			case 1:
				g = compose_m2;
				break;
			case 2:
				g = compose_m3;
				break;
			}
			
			RectTransform rt = g.GetComponent<RectTransform> ();
			rt.localScale = new Vector3 (0.5f, 0.5f, 1f);
			
			Hashtable moveArgs = new Hashtable ();
			moveArgs.Add ("obj", g);
			moveArgs.Add ("time", 0.5f);
			moveArgs.Add ("position", pos_pot.transform.position);
			moveArgs.Add ("callback", string.Empty);
			
			Move (moveArgs);
			
			iTween.ScaleTo (g, new Vector3 (0.3f, 0.3f, 1), 0.5f);

			yield return new WaitForSeconds (0.15f);
		}
		
		yield return new WaitForSeconds (1f);
		
		if (isSuccess)
		{
			SoundMgr.instance.PlaySound (SoundMgr.instance.s_obtain);
		}
		else
		{
			SoundMgr.instance.PlaySound (SoundMgr.instance.s_end);
		}

		Hashtable t = new Hashtable();
		t.Add("obj", compose_res);
		t.Add("time", 0.5f);
		t.Add("position", pos_compose_res.transform.position);
		t.Add("callback", string.Empty);
		Move (t);

		iTween.ScaleTo (compose_res, new Vector3 (0.5f, 0.5f, 1), 0.5f);
		yield return new WaitForSeconds (0.5f);
		
		//text
		compose_txt.text = txt;
		// The text starts at zero scale so the elastic ScaleTo makes it pop in.
		compose_txt.gameObject.GetComponent<RectTransform> ().localScale = new Vector3 (0, 0, 0);
		
		Hashtable t1 = new Hashtable ();
		t1.Add ("scale", new Vector3 (1f, 1f, 0f));
		t1.Add ("time", 0.5f);
		t1.Add ("easetype", iTween.EaseType.easeOutElastic);
		iTween.ScaleTo (compose_txt.gameObject, t1);
		
		yield return new WaitForSeconds (1.5f);
		
		// FireAni never ends by itself, so it is stopped here before the object is deactivated.
		StopCoroutine (fireAni);
		
		GameMgr.instance.isNoBackKey = false;
		isShowExit = false;
		this.gameObject.SetActive (false);
		GameMgr.instance.OpenBottomPanel ((int)DataType.PANEL_TYPE.LAB);
	}

	//불 이미지 흔들림 작업
	IEnumerator FireAni()
	{ 
		// Switches the fire scale between (1.5, 0.8) and (1.5, 1.5) every 0.2 s until stopped.
		RectTransform rt = compose_fire.GetComponent <RectTransform>();
 		Vector3 s = new Vector3(1.5f, 0.8f,1);
 		Vector3 s2 = new Vector3(1.5f, 1.5f,1);
		
		while(true)
		{   
			yield return new WaitForSeconds(0.2f);
			rt.localScale = s;
			
			yield return new WaitForSeconds(0.2f);
			rt.localScale = s2;  
		}
	}

	/// <summary>
	/// Takes object because iTween passes onCompleteParams as one object when it calls a callback
	/// by name. It expects "obj", a world "position", a float "time" and a "callback" name. A
	/// non-empty name adds that callback on this object with "callbackParams" as its argument, so
	/// hops and fly-then-remove steps can chain.
	/// </summary>
	void Move(object o)
	{
		Hashtable ht = (Hashtable)o;
		Hashtable htto = new Hashtable ();
		
		GameObject obj = (GameObject)ht ["obj"];
		
		htto.Add ("position", (Vector3)ht ["position"]);
		htto.Add ("time", (float)ht ["time"]);
		htto.Add ("easetype", iTween.EaseType.easeOutSine);
		
		string callback = (string)ht ["callback"];
		
		if (callback.Length > 0)
		{
			htto.Add ("onComplete", callback);
			
			Hashtable htCp = (Hashtable)ht ["callbackParams"];
			htto.Add ("onCompleteParams", htCp);
			htto.Add ("onCompleteTarget", this.gameObject);
		}

		iTween.MoveTo (obj, htto);
	}

	/// <summary>
	/// Callback target named "Remove": it destroys "obj" after "t" seconds; "t" must be a boxed
	/// float or the cast fails.
	/// </summary>
	void Remove(object o)
	{
		Hashtable ht = (Hashtable)o;

		GameObject obj = (GameObject)ht["obj"]; 
		float t = (float)ht["t"];

		Destroy (obj, t);
	}

	/// <summary>
	/// Redeems the coupon typed into couponInputText. A match with the day's active code pays 1000
	/// gold and 10 food, once per code. Any other input is checked as a four-group event code,
	/// where each event type can be used once. Success closes the input, shows tutorial step 102
	/// with the coupon name, saves, and reports a retention event; failures only set
	/// couponInputError.
	/// </summary>
	public void CouponVerification()
	{
		SoundMgr.instance.PlaySound (SoundMgr.instance.s_move);

		string code = DataMgr.instance.getActiveCoupon();
		//일일 등록 쿠폰
		if(code != string.Empty && couponInputText.text == code)
		{
			//전에 사용했던 쿠폰이다
			if(DataMgr.instance.user.GetString("usedCouponCode") == couponInputText.text)
			{
				// Only the last redeemed daily code is stored, so entering the same daily code
				// again is refused.
				couponInputError.text = DataMgr.instance.GetLocalText("Text_InputError3");
			}
			else
			{
				// The code is recorded before the reward is given.
				DataMgr.instance.user.SetString("usedCouponCode", couponInputText.text);
				
				DataMgr.instance.user.AddGold(new DataType.IVal(1000));
				DataMgr.instance.user.AddFood(10,true);
				
				HideExit();
				GameMgr.instance.ShowTutorial(102, string.Format(DataMgr.instance.GetLocalText("tuto_102"),DataMgr.instance.GetLocalText("coupon_daily")));
				DataMgr.instance.SaveUserData();
				// The new-coupon flag is cleared and the menu notices checked again so the coupon
				// marker goes away.
				GameMgr.instance.isNewCoupon = false;
				
				if(GameMgr.instance.isBottomPanelShow)
				{
					GameMgr.instance.bottomPanelCtrl.RefreshPanel();
				}
				
				GameMgr.instance.CheckMenuNotice();

				AdbrixMgr.instance.Adbrix_retention("use_coupon_daily");
			}
		}
		else
		{
			StringBuilder s = new StringBuilder();
			// 0 means the code was not recognized, -1 means that event type was already used, and
			// 1 to 6 mean it was redeemed.
			int useCouponIdx=0;
			// An event code is exactly 19 characters that split on "-" into four non-empty groups,
			// such as four groups of four characters.
			if(couponInputText.text.Length == 19)
			{
				string[] a = new string[]{"-"};
				string[] b = couponInputText.text.Split(a, StringSplitOptions.None);
				if(b.Length==4 && b[0].Length>0 && b[1].Length>0 && b[2].Length>0 && b[3].Length>0)
				{
					// The key is the last character of each group, upper-cased:
					// "AAAA-BBBB-CCCC-DDDD" gives "ABCD". Only that key decides the event.
					s.Append(b[0][b[0].Length-1].ToString().ToUpper());
					s.Append(b[1][b[1].Length-1].ToString().ToUpper());
					s.Append(b[2][b[2].Length-1].ToString().ToUpper());
					s.Append(b[3][b[3].Length-1].ToString().ToUpper());

					//이벤트 쿠폰 코드 확인
					if(s.ToString()=="GSKN" || s.ToString()=="GSKL" || s.ToString()=="GSKD")	//GSKL:트위터, GSKD:디스코드
					{
						// Three keys share event index 1, so using any one of them blocks the
						// other two.
						useCouponIdx=1;
						if(DataMgr.instance.user.IsUsedEventCouponType(useCouponIdx))
						{
							useCouponIdx=-1;
						}
						else
						{
							DataMgr.instance.user.SetUsedEventCouponType(useCouponIdx);
							DataMgr.instance.user.AddGold(new DataType.IVal(30000));
							DataMgr.instance.user.AddMoney(new DataType.IVal("1,000,000,000"));
						}
					}
					else if(s.ToString()=="GSKA")
					{
						useCouponIdx=2;
						if(DataMgr.instance.user.IsUsedEventCouponType(useCouponIdx))
						{
							useCouponIdx=-1;
						}
						else
						{
							DataMgr.instance.user.SetUsedEventCouponType(useCouponIdx);
							DataMgr.instance.user.AddFood(50,true);
						}
					}
					else if(s.ToString()=="GSKH")
					{
						useCouponIdx=3;
						if(DataMgr.instance.user.IsUsedEventCouponType(useCouponIdx))
						{
							useCouponIdx=-1;
						}
						else
						{
							DataMgr.instance.user.SetUsedEventCouponType(useCouponIdx);
							DataMgr.instance.user.AddSuperFood(50,true);
						}
					}
					else if(s.ToString()=="GSKR")
					{
						useCouponIdx=4;
						if(DataMgr.instance.user.IsUsedEventCouponType(useCouponIdx))
						{
							useCouponIdx=-1;
						}
						else
						{
							DataMgr.instance.user.SetUsedEventCouponType(useCouponIdx);
							DataMgr.instance.user.AddGold(new DataType.IVal(20000));
							DataMgr.instance.user.AddMoney(new DataType.IVal("1,000,000,000"));
						}
					}
					else if(s.ToString()=="GSKG")
					{
						useCouponIdx=5;
						if(DataMgr.instance.user.IsUsedEventCouponType(useCouponIdx))
						{
							useCouponIdx=-1;
						}
						else
						{
							DataMgr.instance.user.SetUsedEventCouponType(useCouponIdx);
							DataMgr.instance.user.AddGold(new DataType.IVal(40000));
							DataMgr.instance.user.AddMoney(new DataType.IVal("1,500,000,000"));
						}
					}
					else if(s.ToString()=="GSKS")
					{
						useCouponIdx=6;
						if(DataMgr.instance.user.IsUsedEventCouponType(useCouponIdx))
						{
							useCouponIdx=-1;
						}
						else
						{
							DataMgr.instance.user.SetUsedEventCouponType(useCouponIdx);
							DataMgr.instance.user.AddSuperFood(100,true);
						}
					}


				}
			}

			// Index -1 shows the already-used error and index 0 shows the invalid-code error; both
			// leave the input open so the player can try again.
			if(useCouponIdx==-1)
			{
				couponInputError.text = DataMgr.instance.GetLocalText("Text_InputError4");
			}
			else if(useCouponIdx==0)
			{
				couponInputError.text = DataMgr.instance.GetLocalText("Text_InputError2");
			}
			else
			{
				HideExit();
				s.Length=0;
				// The coupon name key is "coupon_<index>", and the retention event below is named
				// "use_coupon_<index>".
				s.Append("coupon_");
				s.Append(useCouponIdx.ToString());
				
				GameMgr.instance.ShowTutorial(102, string.Format(DataMgr.instance.GetLocalText("tuto_102"),DataMgr.instance.GetLocalText(s.ToString())));
				DataMgr.instance.SaveUserData();

				s.Length=0;
				s.Append("use_coupon_");
				s.Append(useCouponIdx.ToString());
				AdbrixMgr.instance.Adbrix_retention(s.ToString());
			}
		}
	}
}
