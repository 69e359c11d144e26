/*
 * Drives the pre-game panel that shows the chosen character and the ball price, enabling OK only
 * when it may be pressed. _SetElements performs the whole refresh. It reruns with the stored
 * character whenever GameController raises OnCoinGened, so the button follows coin changes. DOOpen
 * and DOClose show and hide the panel as tween sequences.
 */
using UnityEngine;
using DG.Tweening;

public class BallStartView : MonoBehaviour {
	public GameObject parent;

	public UISprite spr_char;
	public UILabel lbl_coins;
	public UISprite spr_coins;

	public UIButtonColor btn_ok;
	public Collider col_ok;

	public UIPlayTween twn_open;

	public UITweener twn_charSelectPrompt;

	public string s_defaultCharSprName;

	private string m_s_currentChar;

	private bool m_b_testMode;

	private void _SetElements(string _s_char) {
		// Test mode is rechecked on every refresh.
		m_b_testMode = GameController.GetInstance() == null;

		m_s_currentChar = _s_char;

		// A null or empty character shows the default sprite and keeps the selection prompt
		// animating.
		if(!string.IsNullOrEmpty(_s_char)) {
			spr_char.spriteName = "icon_unlocked_" + _s_char;
			Utils.ResetTween(twn_charSelectPrompt);
			twn_charSelectPrompt.enabled = false;
		} else {
			spr_char.spriteName = s_defaultCharSprName;
			twn_charSelectPrompt.enabled = true;
		}


		// In test mode the price reads 0 and coins always count as enough.
		int price = m_b_testMode ? 0 : GameController.GetInstance().eachBallPrice;

		bool enoughCoins = m_b_testMode ? true : GameController.GetInstance().enoughCoin(price);

		lbl_coins.text = price.ToString();
		if(enoughCoins) {
			spr_coins.color = Color.white;
		} else {
			spr_coins.color = Color.gray;
		}

		// OK needs enough coins and, outside test mode, a selected character; the collider is
		// toggled with the state so a disabled button takes no clicks.
		if(enoughCoins && (m_b_testMode || !string.IsNullOrEmpty(m_s_currentChar))) {
			btn_ok.SetState(UIButtonColor.State.Normal, false);
			col_ok.enabled = true;
		} else {
			btn_ok.SetState(UIButtonColor.State.Disabled, false);
			col_ok.enabled = false;
		}
	}

	private void _SetCanClickFromCoins() {
		_SetElements(m_s_currentChar);
	}

	public void Reset() {
		parent.SetActive(false);
		Utils.ResetPlayTween(twn_open);

		twn_charSelectPrompt.enabled = true;
	}

	public Sequence DOOpen() {
		Sequence s = DOTween.Sequence();

		s.AppendCallback(() => {
			parent.SetActive(true);
			twn_open.Play(true);
		});

		return s;
	}

	public Sequence DOClose() {
		Sequence s = DOTween.Sequence();

		// The panel is hidden only after the reverse tween finishes.
		s.Append(twn_open.DOPlayTween(false));
		s.AppendCallback(() => {
			parent.SetActive(false);
		});

		return s;
	}

	public void addListeners() {
		GameController.OnCoinGened += _SetCanClickFromCoins;
	}
	public void removeListeners() {
		GameController.OnCoinGened -= _SetCanClickFromCoins;
	}

	void Awake() { 
		m_b_testMode = GameController.GetInstance() == null;
	}

	void Start () {
		addListeners();
	}

	void OnDestroy() {
		removeListeners();
	}

	void Update () {
	}

	public void SetCharAndElements(string _s_charSprName) {
		_SetElements(_s_charSprName);
	}

	[ContextMenu("Debug")]
	void d_debug() {
		
	}
}
