using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows the reward in each slot; a Loss slot gets no sprite and is left out of the active lists.
/// </summary>
public class BallSlot : MonoBehaviour {
	public UISprite[] spr_lights;
	public UISprite[] spr_slots;
	public Transform[] trans_slots;

	private List<BallGameReward> m_l_rewards = new List<BallGameReward>();


	public void Reset() {
		for(int lightCount = 0; lightCount < spr_lights.Length; lightCount++) {
			spr_lights[lightCount].gameObject.SetActive(false);
		}

		for(int slotCount = 0; slotCount < spr_slots.Length; slotCount++) {
			spr_slots[slotCount].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// _l_rewards must hold at least spr_slots.Length entries. _l_sprNames is indexed by enum
	/// value, so it needs entries up to New.
	/// </summary>
	public void SetSlots(List<BallGameReward> _l_rewards, List<string> _l_sprNames) {
		m_l_rewards.Clear();

		for(int slotCount = 0; slotCount < spr_slots.Length; slotCount++) {
			m_l_rewards.Add(_l_rewards[slotCount]);

			if(_l_rewards[slotCount] != BallGameReward.Loss) {
				spr_slots[slotCount].spriteName = _l_sprNames[(int)_l_rewards[slotCount]];

				spr_slots[slotCount].MakePixelPerfect();
			}
		}
	}

	/// <summary>
	/// When no list is given, the rewards from the last SetSlots call are used.
	/// </summary>
	public List<UISprite> GetActiveSlotsSprites(List<BallGameReward> _l_rewards = null) {
		if(_l_rewards == null) {
			_l_rewards = m_l_rewards;
		}

		List<UISprite> sprites = new List<UISprite>();

		for(int slotCount = 0; slotCount < spr_slots.Length; slotCount++) {
			if(_l_rewards[slotCount] != BallGameReward.Loss) {
				sprites.Add(spr_slots[slotCount]);
			}
		}

		return sprites;
	}

	public List<Transform> GetActiveSlotTransforms(List<BallGameReward> _l_rewards = null) {
		if(_l_rewards == null) {
			_l_rewards = m_l_rewards;
		}

		List<Transform> sprites = new List<Transform>();

		// Iterates trans_slots but indexes rewards, so the reward list must be at least that long.
		for(int slotCount = 0; slotCount < trans_slots.Length; slotCount++) {
			if(_l_rewards[slotCount] != BallGameReward.Loss) {
				sprites.Add(trans_slots[slotCount]);
			}
		}

		return sprites;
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
	}

	[ContextMenu("Debug")]
	void d_debug() {
		
	}
}
