// Stand-in for UnityEngine's MonoBehaviour: the base of the scripts, with coroutines (engine stand-in).
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		// Runs the routine to its first yield at once; the host resumes it each frame (see Coroutine).
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			co.Run();
			if (!co.done) Host.routines.Add(co);
			return co;
		}
	}
}
