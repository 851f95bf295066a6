using UnityEngine;

public class launch : MonoBehaviour {

	/// <summary>
	/// Starts Partytrack with fixed arguments when this component starts.
	/// </summary>
	void Start () {
		Partytrack.start(1, "sample");
	}

	void Update () {
	}
}
