using UnityEngine;

public class ParticaleAnimator : MonoBehaviour {
	private ParticleSystem particle;
	private double lastTime;

	// Use this for initialization
	void Awake() {
		particle = GetComponent<ParticleSystem>();
	}

	void Start() {
		lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update() {
		var dt = Time.realtimeSinceStartup - (float) lastTime;
		particle.Simulate(dt, true, false);

		lastTime = Time.realtimeSinceStartup;
	}
}
