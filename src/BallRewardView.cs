/*
 * Shows the result panel for a finished round. SetReward makes visible one of three groups
 * according to the reward. DOFadeInAndWaitForEnableBtn fades the panel in while locking the
 * confirm button for f_waitForResultTime seconds. Update counts that lock down and unlocks the
 * button, and CanBack reports when the lock has run out.
 */
using UnityEngine;
using DG.Tweening;

public class BallRewardView : MonoBehaviour {
	public GameObject parent;

	public UISprite spr_reward;

	public UIPlayTween twn_fadeIn;

	public UIButton btn_confirm;

	[Space(20)]
	public GameObject go_loss;

	[Space(20)]
	public GameObject go_gain;
	public UILabel lbl_gainValue;

	[Space(20)]
	public GameObject go_new;
	public UISprite spr_new;
	public UILabel lbl_new;

	public float f_waitForResultTime = 1;
	private float m_f_waitForResultTimer;

	public void Reset() {
		parent.SetActive(false);

		Utils.ResetPlayTween(twn_fadeIn);

		spr_reward.gameObject.SetActive(false);
	}

	public void SetReward(BallGameReward _reward, string _s_charID = null) {
		// All groups are hidden first, so only the group matching the reward stays visible.
		go_loss.SetActive(false);
		go_gain.SetActive(false);
		go_new.SetActive(false);

		if(_reward == BallGameReward.Loss) {
			go_loss.SetActive(true);
		} else if(_reward == BallGameReward.Gain_1000) {
			go_gain.SetActive(true);
			lbl_gainValue.text = "1000";
		} else if(_reward == BallGameReward.Gain_500) {
			go_gain.SetActive(true);
			lbl_gainValue.text = "500";
		} else if(_reward == BallGameReward.New) {
			go_new.SetActive(true);

			// _s_charID is read only for New; without a GameController, the name label keeps its
			// previous text.
			spr_new.spriteName = "icon_unlocked_" + _s_charID;

			if(GameController.GetInstance() != null) {
				lbl_new.text = Localization.Get(GameController.GetInstance().getCachaponName(_s_charID)) + "!";
			}
		}
	}

	public Sequence DOFadeInAndWaitForEnableBtn() {
		Sequence s = DOTween.Sequence();

		// The lock is armed at the start of the sequence, so its countdown runs alongside the
		// fade; with f_waitForResultTime 1, the button unlocks about a second after the sequence
		// starts.
		s.AppendCallback(() => {
			btn_confirm.SetState(UIButtonColor.State.Disabled, true);
			btn_confirm.collider.enabled = false;
			m_f_waitForResultTimer = f_waitForResultTime;
		});

		s.Append(twn_fadeIn.DOPlayTween(true));

		return s;
	}


	

	public void addListeners() {
		
	}
	public void removeListeners() {
		
	}

	void Awake() { 
	}

	void Start () {
		addListeners();
	}

	void OnDestroy() {
		removeListeners();
	}

	void Update () {
		if(m_f_waitForResultTimer > 0) {
			m_f_waitForResultTimer -= Time.deltaTime;

			if(m_f_waitForResultTimer <= 0) {
				btn_confirm.SetState(UIButtonColor.State.Normal, false);
				btn_confirm.collider.enabled = true;
			}
		}
	}

	/// <summary>
	/// Also true before any fade has run, since the timer starts at zero.
	/// </summary>
	public bool CanBack() {
		return m_f_waitForResultTimer <= 0;
	}

	[ContextMenu("Debug")]
	void d_debug() {
		
	}
}
