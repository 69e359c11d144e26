/*
 * Runs one round of the ball mini game as a state machine. Rewards are dealt and the ball price is
 * charged (Ready). The launcher is started (MovingLauncher), and a tap after a delay launches the
 * ball (LaunchedBall). The slot the ball reaches picks the reward (End), and the reward is applied
 * (GotReward). When GameController.GetInstance() returns null at Awake, test mode skips every coin
 * and cachapon call. FinishGameAndGetReward must come before ExecuteRewardAndEnd, because the
 * latter reads the reward and character the former stores.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public enum BallGameReward {
	Loss = 0,
	Gain_1000,
	Gain_500,
	New
}

public class BallGameController : MonoBehaviour {
	public enum State {
		Begin,
		Ready,
		MovingLauncher, // when launcher shake, allow player to click to launch ball
		LaunchedBall,
		End,
		GotReward
	}

    static public System.Action OnActivateLauncher;
    static public System.Action OnDeactivateLauncher;
    static public System.Action OnLaunchBall;

	/// <summary>
	/// Raised when a round ends, with the slot index the ball reached and the reward stored at that
	/// index.
	/// </summary>
	static public System.Action<int, BallGameReward> OnEndGameWithReward;

	private State m_state;
	public State state { get { return m_state; } }

	/// <summary>
	/// Both generators refill this same list object in place, so a caller holding a returned list
	/// sees later rounds' rewards.
	/// </summary>
	private List<BallGameReward> m_l_rewards = new List<BallGameReward>();
	public List<BallGameReward> l_rewards { get { return m_l_rewards; } }

	/// <summary>
	/// Seconds the launcher must swing before a tap can launch; Update compares it against the
	/// private counter of the same name.
	/// </summary>
	public float f_waitTimeBeforeAllowLaunchBall = 0;
	private float m_f_waitTimeBeforeAllowLaunchBall;

	private string m_s_betChar;
	public string s_betChar { get { return m_s_betChar; } }

	private string m_s_rewardChar;
	public string s_rewardChar { get { return m_s_rewardChar; } }

	private BallGameReward m_currentReward;
	public BallGameReward currentReward { get { return m_currentReward; } }

	private bool m_b_testMode = false;

	/// <summary>
	/// The normal set needs at least seven entries, because the generator reads indices 0 to 6; any
	/// further entries are never read.
	/// </summary>
	[Space(50)]
	public List<BallGameReward> l_normalRewardSet = new List<BallGameReward>();
	public List<BallGameReward> l_extraRewardSet1 = new List<BallGameReward>();
	public List<BallGameReward> l_extraRewardSet2 = new List<BallGameReward>();
	public List<BallGameReward> l_extraRewardSet3 = new List<BallGameReward>();
	public List<BallGameReward> l_extraRewardSet4 = new List<BallGameReward>();

	/// <summary>
	/// Filled with the four extra sets in Awake; m_i_currentExtraRewardSet is the index of the last
	/// set dealt, which a repeated draw avoids.
	/// </summary>
	private List<List<BallGameReward>> m_l_extraRewardSets = new List<List<BallGameReward>>();
	private int m_i_currentExtraRewardSet = 0;

	/// <summary>
	/// When set, every normal round gets seven copies of d_testReward instead of l_normalRewardSet.
	/// </summary>
	public bool d_b_testReward = false;
	public BallGameReward d_testReward;

	// Generate a list of rewards
	private void _GenerateNormalRewardsAndReady(string _s_betCharID) {
		// The bet character stored here is the one whose cachapon every outcome removes in
		// _EndGameWithCurrentReward.
		m_state = State.Ready;
		m_s_betChar = _s_betCharID;

		List<BallGameReward> rewardPool = new List<BallGameReward>();

		for(int i = 0; i < 7; i++) {
			if(!d_b_testReward) {
				rewardPool.Add(l_normalRewardSet[i]);
			} else {
				rewardPool.Add(d_testReward);
			}
		}

		GenericUtils.Shuffle<BallGameReward>(rewardPool);

		// Copies into the existing m_l_rewards rather than replacing it, so references callers
		// already hold stay current.
		m_l_rewards.Clear();
		for(int i = 0; i < rewardPool.Count; i++) {
			m_l_rewards.Add(rewardPool[i]);
		}

		// Charges eachBallPrice as soon as rewards are dealt, before the launcher starts; test
		// mode plays for free.
		if(!m_b_testMode) {
			GameController.GetInstance().usedCoin(GameController.GetInstance().eachBallPrice);
		}
	}

	public List<BallGameReward> GenerateNormalRewardsAndReadyStart(string _s_betCharID) {
		_GenerateNormalRewardsAndReady(_s_betCharID);
		return m_l_rewards;
	}

	private void _GenerateExtraRewards(bool _b_repeated) {
		int selectedSetIndex = 0;

		// A repeated draw never picks the same set twice in a row. Integer Range excludes its
		// maximum, so with four sets it yields 0 to 2, and any value at or above the current index
		// is bumped by one: with current 1, results 0, 1 and 2 become 0, 2 and 3.
		if(_b_repeated) {
			selectedSetIndex = UnityEngine.Random.Range(0, m_l_extraRewardSets.Count - 1);

			if(selectedSetIndex >= m_i_currentExtraRewardSet) {
				selectedSetIndex++;
			}
		} else {
			// A first draw may pick any set, 0 to Count - 1.
			selectedSetIndex = UnityEngine.Random.Range(0, m_l_extraRewardSets.Count);
		}

		m_i_currentExtraRewardSet = selectedSetIndex;

		m_l_rewards.Clear();
		for(int i = 0; i < m_l_extraRewardSets[m_i_currentExtraRewardSet].Count; i++) {
			m_l_rewards.Add(m_l_extraRewardSets[m_i_currentExtraRewardSet][i]);
		}

		// Unlike the normal path, no coin is charged here and the state is left unchanged.
		GenericUtils.Shuffle<BallGameReward>(m_l_rewards);


	}

	public List<BallGameReward> GenerateExtraRewards(bool _b_repeated) {
		_GenerateExtraRewards(_b_repeated);
		return m_l_rewards;
	}

	// Start the game
	private void _StartGame() {
		// Resetting the counter restarts the launch delay for each round.
		m_state = State.MovingLauncher;
		m_f_waitTimeBeforeAllowLaunchBall = 0;

		if(OnActivateLauncher != null) {
			OnActivateLauncher();
		}
	}

	public void StartGame() {
		_StartGame();
	}

	// STEP 2: When player clicked the launcher, launch the ball and wait for ball to hit the outter triggers to obtain the rewards

	private void _ClickedLauncher() {
		// Leaving MovingLauncher first stops Update from launching again on later taps.
		m_state = State.LaunchedBall;

		if(OnDeactivateLauncher != null) {
			OnDeactivateLauncher();
		}

		if(OnLaunchBall != null) {
			OnLaunchBall();
		}
	}

	/// <summary>
	/// _i is the slot index reported by the trigger and must be within m_l_rewards. Only a New
	/// reward picks a reward character, outside test mode; otherwise m_s_rewardChar keeps its previous value.
	/// </summary>
	private BallGameReward _FinishGameAndGetReward(int _i) {
		m_state = State.End;
		BallGameReward r = m_l_rewards[_i];
		m_currentReward = r;

		if(r == BallGameReward.New && !m_b_testMode) {
			m_s_rewardChar = _GetRandomChar();
		}

		if(OnEndGameWithReward != null) {
			OnEndGameWithReward(_i, r);
		}

		return r;
	}

	public BallGameReward FinishGameAndGetReward(int _i) {
		return _FinishGameAndGetReward(_i);
	}

	public void ExecuteRewardAndEnd() {
		_EndGameWithCurrentReward();
	}

	private void _EndGameWithCurrentReward() {
		m_state = State.GotReward;

		// Every outcome, Loss included, removes the bet character's cachapon; Gain_1000 and
		// Gain_500 add that many coins, and New grants the character picked in
		// _FinishGameAndGetReward.
		if(currentReward == BallGameReward.Gain_1000) {
			if(!m_b_testMode) {
				GameController.GetInstance().removeCachapon(m_s_betChar);
				GameController.GetInstance().addCoin(1000, true, false);
			}
		} else if(currentReward == BallGameReward.Gain_500) {
			if(!m_b_testMode) {
				GameController.GetInstance().removeCachapon(m_s_betChar);
				GameController.GetInstance().addCoin(500, true, false);
			}
		} else if(currentReward == BallGameReward.New) {
			if(!m_b_testMode) {
				GameController.GetInstance().removeCachapon(m_s_betChar);
				GameController.GetInstance().getCachapon(m_s_rewardChar);
			}
		} else if(currentReward == BallGameReward.Loss) {
			if(!m_b_testMode) {
				GameController.GetInstance().removeCachapon(m_s_betChar);
			}
		}
	}

	/// <summary>
	/// Back in Begin, Update ignores input until the next StartGame; the dealt rewards and current
	/// reward are kept.
	/// </summary>
	public void _Reset() {
		m_state = State.Begin;
		m_f_waitTimeBeforeAllowLaunchBall = 0;
	}

	public void addListeners() {
		
	}
	public void removeListeners() {
		
	}

	void Awake() { 
		Instance = this;

		// Test mode is decided once here; a GameController appearing later does not change it.
		m_b_testMode = GameController.GetInstance() == null;

		m_state = State.Begin;

		// The extra sets are added by reference, so later changes to the inspector lists show
		// through to the draw.
		m_l_extraRewardSets.Clear();
		m_l_extraRewardSets.Add(l_extraRewardSet1);
		m_l_extraRewardSets.Add(l_extraRewardSet2);
		m_l_extraRewardSets.Add(l_extraRewardSet3);
		m_l_extraRewardSets.Add(l_extraRewardSet4);
	}

	void Start () {
		addListeners();
	}

	void OnDestroy() {
		removeListeners();
		Instance = null;
	}

	private string _GetRandomChar() {
		return GameController.GetInstance().checkMiniGameGetChar();
	}

	/// <summary>
	/// A launch needs MovingLauncher and the counter past the delay; with a delay of 0.5, a tap in
	/// the first half second is ignored, not queued.
	/// </summary>
	void Update () {
		if(m_state == State.MovingLauncher) {
			m_f_waitTimeBeforeAllowLaunchBall += Time.deltaTime;

			// While any touch is present, only the first touch's Began phase counts and the mouse
			// is not checked.
			if(Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began && m_f_waitTimeBeforeAllowLaunchBall >= f_waitTimeBeforeAllowLaunchBall) {
					_ClickedLauncher();
				}
			} else if(Input.GetMouseButtonDown(0) && m_f_waitTimeBeforeAllowLaunchBall >= f_waitTimeBeforeAllowLaunchBall) {
				_ClickedLauncher();
			}
		}

	}

	[ContextMenu("Debug")]
	void d_debug() {
		
	}

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; the last instance to wake is the one published.
	/// </summary>
	static public BallGameController Instance { get; private set; }

}
