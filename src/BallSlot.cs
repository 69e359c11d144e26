/*
 * Holds the reward slot visuals and remembers the rewards they were last set with. SetSlots stores
 * one reward per slot sprite and names each non-Loss sprite. The two getters return only non-Loss
 * slots' sprites or transforms, in slot order, using the stored rewards unless a list is passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class BallSlot : MonoBehaviour {
	public UISprite[] spr_lights;
	public UISprite[] spr_slots;
	public Transform[] trans_slots;

	private List<BallGameReward> m_l_rewards = new List<BallGameReward>();


	public void Reset() {
		for(int i = 0; i < spr_lights.Length; i++) {
			spr_lights[i].gameObject.SetActive(false);
		}

		for(int i = 0; i < spr_slots.Length; i++) {
			spr_slots[i].gameObject.SetActive(false);
		}
	}

	public void SetSlots(List<BallGameReward> _l_rewards, List<string> _l_sprNames) {
		m_l_rewards.Clear();

		for(int i = 0; i < spr_slots.Length; i++) {
			// _l_rewards needs at least as many entries as spr_slots.
			m_l_rewards.Add(_l_rewards[i]);

			if(_l_rewards[i] != BallGameReward.Loss) {
				// Sprite names are indexed by the reward's enum value: Gain_1000 reads entry 1,
				// Gain_500 entry 2 and New entry 3, so entry 0 is never read. Loss slots keep
				// their previous sprite name.
				spr_slots[i].spriteName = _l_sprNames[(int)_l_rewards[i]];

				spr_slots[i].MakePixelPerfect();
			}
		}
	}

	public List<UISprite> GetActiveSlotsSprites(List<BallGameReward> _l_rewards = null) {
		if(_l_rewards == null) {
			_l_rewards = m_l_rewards;
		}

		List<UISprite> sprites = new List<UISprite>();

		for(int i = 0; i < spr_slots.Length; i++) {
			if(_l_rewards[i] != BallGameReward.Loss) {
				sprites.Add(spr_slots[i]);
			}
		}

		return sprites;
	}

	public List<Transform> GetActiveSlotTransforms(List<BallGameReward> _l_rewards = null) {
		if(_l_rewards == null) {
			_l_rewards = m_l_rewards;
		}

		List<Transform> transforms = new List<Transform>();

		// A passed list must cover every slot index, since it is read at each one.
		for(int i = 0; i < trans_slots.Length; i++) {
			if(_l_rewards[i] != BallGameReward.Loss) {
				transforms.Add(trans_slots[i]);
			}
		}

		return transforms;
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
