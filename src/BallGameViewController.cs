using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Joins one round of the mini-game: the bet character comes from the collection book in selection
/// mode, OK pays and fills the slots, a tap fires the ball, the slot it lands in shows its reward,
/// and the confirm button applies it and opens the next round.
/// </summary>
public class BallGameViewController : MonoBehaviour {
	public BallGameController ballGameController;
	public BallLauncher ballLauncher;
	public BallSlot ballSlot;
	public BallAnimations ballAnimations;
	public BallStartView ballStartView;
	public BallRewardView ballRewardView;
	public BallTutorialView ballTutorialView;
	public BallTrigger[] ballTriggers;

	/// <summary>
	/// Holds the collection book; shown only while a character is being chosen.
	/// </summary>
	public GameObject go_book;

	/// <summary>
	/// Inactive template of the ball; each launch fires a copy.
	/// </summary>
	public GameObject go_ball;

	// The bet character and the ball of the opening animation.
	public UITexture tex_char;
	public UISprite spr_ball;
	public string path = "Collection/ui_item_";

	/// <summary>
	/// Slot sprite per BallGameReward value (Loss first, unused).
	/// </summary>
	public List<string> l_rewardSprNames = new List<string>();

	private string m_s_selectedChar;
	private GameObject m_go_launchedBall;

	/// <summary>
	/// The book reports a chosen character only in selection mode; it closes once one is chosen.
	/// </summary>
	public void ClickedChar() {
		if(ballGameController.state != BallGameController.State.Begin) {
			return;
		}

		AudioSet.PlayOneShot("click");

		go_book.SetActive(true);
		CollectionViewController.GetInstance().b_selectionMode = true;
		CollectionViewController.GetInstance().enableCollectionView(true);
	}

	private void _OnSelectedChar(string _s_charID) {
		m_s_selectedChar = _s_charID;
		ballStartView.SetCharAndElements(_s_charID);

		CollectionViewController.GetInstance().enableCollectionView(false);
		go_book.SetActive(false);
	}

	public void ClickedOk() {
		if(ballGameController.state != BallGameController.State.Begin) {
			return;
		}

		AudioSet.PlayOneShot("click");

		List<BallGameReward> rewards = ballGameController.GenerateNormalRewardsAndReadyStart(m_s_selectedChar);
		ballSlot.SetSlots(rewards, l_rewardSprNames);
		tex_char.mainTexture = Resources.Load(path + m_s_selectedChar) as Texture2D;

		Sequence s = DOTween.Sequence();
		s.Append(ballStartView.DOClose());

		List<UISprite> sprs = ballSlot.GetActiveSlotsSprites();
		if(sprs.Count > 0) {
			s.Append(ballAnimations.DOGenerateIcons(sprs, ballSlot.GetActiveSlotTransforms()));
		}

		s.Append(ballAnimations.DOStart(tex_char, spr_ball));
		s.Append(ballTutorialView.DOOpen());
		s.AppendCallback(ballGameController.StartGame);
	}

	private void _OnLaunchBall() {
		ballTutorialView.DOClose();

		m_go_launchedBall = Instantiate(go_ball) as GameObject;
		m_go_launchedBall.transform.parent = go_ball.transform.parent;
		m_go_launchedBall.transform.position = ballLauncher.trans_genBall.position;
		m_go_launchedBall.SetActive(true);

		ballLauncher.AddImpulseToBall(m_go_launchedBall.GetComponent<Rigidbody2D>());
	}

	/// <summary>
	/// Only the first slot the ball enters counts.
	/// </summary>
	private void _OnBallTrigger(int _i_slot) {
		if(ballGameController.state == BallGameController.State.LaunchedBall) {
			ballGameController.FinishGameAndGetReward(_i_slot);
		}
	}

	private void _OnEndGameWithReward(int _i_slot, BallGameReward _reward) {
		Debug.Log("- BALL - slot " + _i_slot + ": " + _reward);

		ballRewardView.SetReward(_reward, ballGameController.s_rewardChar);

		Sequence s = DOTween.Sequence();
		s.Append(ballAnimations.DOLight(ballSlot.spr_lights[_i_slot]));
		s.AppendCallback(() => {
			ballRewardView.parent.SetActive(true);

			if(_reward != BallGameReward.Loss) {
				ballAnimations.DOReward(ballSlot.spr_slots[_i_slot], ballRewardView.spr_reward);
			}
		});
		s.Append(ballRewardView.DOFadeInAndWaitForEnableBtn());
	}

	/// <summary>
	/// Applies the reward once the result has been shown long enough, then opens the next round.
	/// </summary>
	public void ClickedConfirm() {
		if(ballGameController.state != BallGameController.State.End || !ballRewardView.CanBack()) {
			return;
		}

		AudioSet.PlayOneShot("click");

		ballGameController.ExecuteRewardAndEnd();

		Sequence s = DOTween.Sequence();

		List<UISprite> sprs = ballSlot.GetActiveSlotsSprites();
		if(sprs.Count > 0) {
			s.Append(ballAnimations.DOUngenerateIcons(sprs, ballSlot.GetActiveSlotTransforms()));
		}

		s.AppendCallback(_ResetRound);
		s.Append(ballStartView.DOOpen());
	}

	/// <summary>
	/// The bet character stays chosen only while the player still owns one.
	/// </summary>
	private void _ResetRound() {
		if(m_go_launchedBall != null) {
			Destroy(m_go_launchedBall);
		}

		ballSlot.Reset();
		ballRewardView.Reset();
		ballStartView.Reset();
		ballLauncher.Reset();
		ballGameController._Reset();

		if(GameController.GetInstance() != null && !string.IsNullOrEmpty(m_s_selectedChar) && GameController.GetInstance().checkOwnedCachpon(m_s_selectedChar) <= 0) {
			m_s_selectedChar = null;
		}
		ballStartView.SetCharAndElements(m_s_selectedChar);
	}

	public void addListeners() {
		BallGameController.OnLaunchBall += _OnLaunchBall;
		BallGameController.OnEndGameWithReward += _OnEndGameWithReward;
		CollectionViewController.OnSelectedChar += _OnSelectedChar;
	}
	public void removeListeners() {
		BallGameController.OnLaunchBall -= _OnLaunchBall;
		BallGameController.OnEndGameWithReward -= _OnEndGameWithReward;
		CollectionViewController.OnSelectedChar -= _OnSelectedChar;
	}

	void Awake() { 
		Instance = this;
	}

	void Start () {
		addListeners();
		go_book.SetActive(false);

		for(int i = 0; i < ballTriggers.Length; i++) {
			ballTriggers[i].OnTrigger = _OnBallTrigger;
		}

		_ResetRound();
		ballStartView.DOOpen();
	}

	void OnDestroy() {
		removeListeners();
		Instance = null;
	}

	static public BallGameViewController Instance { get; private set; }

}
