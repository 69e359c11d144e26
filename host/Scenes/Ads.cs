// The Player's ad mediation part of the init scene: the AdMediationController object, which keeps itself across scenes.
using UnityEngine;

public static class AdsScene {
	[Scene("init")]
	static void AdMediation() {
		Kit.Add<AdMediationController>("AdMediationController");
	}
}
