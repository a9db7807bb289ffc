using UnityEngine;

// What kills a worm: Kill puts the worm to death, Die ends the killer itself.
public interface DeathInterface {
	void Die(Transform cause);
	void Kill(Transform cause);
}
