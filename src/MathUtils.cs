using System.Collections.Generic;

namespace Ixnonia {
	public static class MathUtils {
		/// <summary>
		/// Returns an index drawn in proportion to its weight: with weights 3 and 1 the first index comes
		/// about three times in four. A weight of 0 or less is never drawn; -1 when no weight is above 0.
		/// </summary>
		public static int RandomSelectWithWeight(List<int> weights) {
			int total = 0;
			foreach(int weight in weights) {
				if(weight > 0) {
					total += weight;
				}
			}
			if(total <= 0) {
				return -1;
			}

			int pick = UnityEngine.Random.Range(0, total);
			for(int i = 0; i < weights.Count; i++) {
				if(weights[i] <= 0) {
					continue;
				}
				if(pick < weights[i]) {
					return i;
				}
				pick -= weights[i];
			}
			return -1;
		}
	}
}
