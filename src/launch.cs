/*
 * Calls Partytrack.start once in Start; Update is empty.
 */
using UnityEngine;

public class launch : MonoBehaviour {
	
		private void Start() {
				// アプリケーション起動時の処理を呼び出す
				Partytrack.start(1, "sample");
		}

		private void Update () {
		}

}
