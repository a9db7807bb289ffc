using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's shared state, on the scene object named "Scripts". Worms are keyed by the instance ID
/// of their Worm component.
/// </summary>
public class Scripts : MonoBehaviour {
	public Statistics statistics = new Statistics();

	public class Statistics {
		public IDictionary<int, Worm> wormsDictionary = new Dictionary<int, Worm>();
		public IDictionary<int, Worm> wormsReachedExitDictionary = new Dictionary<int, Worm>();
	}
}
