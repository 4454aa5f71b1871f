/*
 * Drives the rocket's attributes, particle effects, control state and crash handling. Attributes
 * come from serialized values when hardValues is set, otherwise from GameMaster in Start. Other
 * components call the play and stop methods to show thrusters and boosters. stopPlayer hides the
 * rocket and freezes its body; startPlayer restores it. A hit by a MoveObstacle kills the player
 * unless a shield is active or the impact is weak.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

	// readData
	[SerializeField]
	private bool hardValues = false;

	// Attribute Controller
	PlayerAttributes attributes;

	// AudioManager
	private AudioManager audioManager;

	public Transform ExplosionEffect;

	// Thruster
	[SerializeField]
	private GameObject thrusterContainer = null;
	
	[SerializeField]
	private ParticleSystem[] thrusterParticles = null;

	// Booster
	[SerializeField]
	private GameObject boosterContainer = null;

	[SerializeField]
	private ParticleSystem[] boosterParticles = null;

	// Stop
	[SerializeField]
	private GameObject stopThrusterContainer = null;
	[SerializeField]
	private ParticleSystem[] stopThrusterParticle = null;

	// Side booster
	[SerializeField]
	private GameObject sideThrusterContainer = null;
	[SerializeField]
	private ParticleSystem[] sideThrusterParticle = null;

	RocketCharacter2D character;
	Rocket2DUserControl controller ;
	Rigidbody2D myrb;
	private bool schutzSchildAktiv;
	private int schutzSchildCount;

	
	// Hardcoded values
	[SerializeField]
	private float topSpeed = 100;

	[SerializeField]
	private float thrusterForce = 6500;

	[SerializeField]
	private float m_boostForce = 2000;

	[SerializeField]
	private float sideThrusterForce = 1000; 

	[SerializeField]
	private float itemPullRadius = 5;


	public string deathSoundName = "nosound";
	public string damageSoundName = "nosound";
	
	[SerializeField]
	private Image boosterButton;

	void Awake () {
		if (hardValues == true) {
			// Building attributes in Awake makes them readable before any Start runs; Start builds
			// them again in the same way.
			attributes = hardAttributes();
		}
	}

	 // Use this for initialization
    private void Start () {
		// Instantiate new Attributes
		if (hardValues == false) {
			attributes = GameMaster.gm.getActualPlayerAttributes();
		} else {
			attributes = hardAttributes();
		}
		// Init field values
		character = this.gameObject.GetComponent<RocketCharacter2D>();
		controller = this.gameObject.GetComponent<Rocket2DUserControl>();
		myrb = this.gameObject.GetComponent<Rigidbody2D>();
		audioManager = AudioManager.instance;
		// Error if no AudioManager 
		if (audioManager == null) {
			Debug.LogError("GM: No AudioManager found in Scene");
		}

		initParticleThrusterEffects();
	}

	private PlayerAttributes hardAttributes() {
		return new PlayerAttributes(topSpeed, thrusterForce, m_boostForce, sideThrusterForce, itemPullRadius);
	}

	/// <summary>
	/// Disables input and movement for sec seconds. Particles are stopped and are not restarted
	/// when control returns.
	/// </summary>
	public void StopControllerFor(float sec) {
		// deactivate
		stopAllParticles();
		controller.enabled = false;
		character.enabled = false;
		StartCoroutine(enableControllerIn(sec));
	}
	
	IEnumerator enableControllerIn(float sec) {
		yield return new WaitForSeconds(sec);
		controller.enabled = true;
		character.enabled = true;

	}

    private void OnCollisionEnter2D(Collision2D coll)
    {
		MoveObstacle obstacle = coll.gameObject.GetComponent<MoveObstacle>();

		// Custom Collider
		if (obstacle == null) {
			return;
		}

		// Schild Item
		if (schutzSchildAktiv) {
			return;
		}
		
		// Custom Tag, if LandingPad do not calculate collision
		int scrapForce = obstacle.obstacleMass * (int) coll.relativeVelocity.magnitude;
		if (coll.gameObject.tag.Equals("launchpad") && (scrapForce < 10) ) {
			return;
		}

		if (scrapForce >= 10) {
			// Damage And kill Player
			GameMaster.KillPlayer(this);
		}
	}

	public void addCoins(CoinItem item) {
		GameMaster.gm.addCoins(item.getCoinAmount());
	}

	public PlayerAttributes getPlayerAttributes() {
		return attributes;
	}

	private void initParticleThrusterEffects() {
		foreach (ParticleSystem ps in thrusterParticles) {
			if (ps.gameObject.activeSelf) {
				// Start size grows by 0.3/9 per level, so level 9 adds 0.3. Inactive systems are
				// skipped.
				ps.startSize= ps.startSize + ((0.3f *DataStorage.data.getLevelThruster()) /9);
			}
		}
		foreach (ParticleSystem ps in boosterParticles ) {
			if (ps.gameObject.activeSelf) {
				ps.startSize=ps.startSize + ((0.3f *DataStorage.data.getLevelBooster()) /9);
			}
		}
	}



	private void playParticles(ParticleSystem[] particles) {
		foreach (ParticleSystem ps in particles) {
			if (ps != null && ps.gameObject.activeSelf) {
				// Only systems that are not already playing get started, so calling this every
				// frame leaves running ones untouched.
				if (!ps.isPlaying) {
					ps.loop = true;
					ps.Play();
				}
			}
		}
	}

	private void stopParticles(ParticleSystem[] particles) {
		foreach (ParticleSystem ps in particles) {
			if (ps != null && ps.gameObject.activeSelf) {
				if (ps.isPlaying) {
					ps.loop = false;
					ps.Stop();
				}
			}
		}
	}

	public void stopAllParticles() {
		stopThrusters();
		stopBooster();
		stopStopBooster();
		StopLeftSideBooster();
		stopRightSideBooster();
	}

	public void stopAllSounds() {
		audioManager.StopSound("StopThruster");
		audioManager.StopSound("BoosterThruster");
		audioManager.StopSound("SideThruster");
		audioManager.StopSound("Thruster");
	}

	//Thruster Controll Methods
	// ---- Thruster -----
	public void playThrusters() {
		playParticles(thrusterParticles);
	}

	public void stopThrusters() {
		stopParticles(thrusterParticles);
	}

	// ---- Booster -----
	public void playBooster(){
		playParticles(boosterParticles);
	}

	public void stopBooster() {
		stopParticles(boosterParticles);
	}

	// ---- Stop Booster -----
	public void playStopBooster() {
		playParticles(stopThrusterParticle);
	}

	public void stopStopBooster() {
		stopParticles(stopThrusterParticle);
	}

	// ---- Side Booster -----
	public void playLeftSideBooster(){
		// Index 0 is the left thruster and index 1 the right, so the array needs at least two
		// entries.
		ParticleSystem[] particles = { sideThrusterParticle[0] };
		playParticles(particles);
	}

	public void StopLeftSideBooster(){
		ParticleSystem[] particles = { sideThrusterParticle[0] };
		stopParticles(particles);
	}

	public void playRightSideBooster() {
		ParticleSystem[] particles = { sideThrusterParticle[1] };
		playParticles(particles);
	}

	public void stopRightSideBooster() {
		ParticleSystem[] particles = { sideThrusterParticle[1] };
		stopParticles(particles);
	}

	public void acceleratorField(Vector2 direction) {
		StartCoroutine(startAccelerationByField(direction));
	}

	IEnumerator startAccelerationByField(Vector2 direction) {
		
		character.activateAcceleratorField(direction);

		yield return new WaitForSeconds(1.4f);
		character.deactivateAcceleratorField();
	}

	public void stopPlayer() {
		character.enabled = false;
		controller.enabled = false;
		stopAllSounds();
		stopAllParticles();
		GetComponent<SpriteRenderer>().enabled = false;
		SpriteRenderer[] components = GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < components.Length; i++) {
			components[i].enabled = false;
		}
		// A static body no longer moves or reacts to forces; startPlayer sets it back to dynamic.
		myrb.bodyType = RigidbodyType2D.Static;
		stopThrusters();
	}

	public void startPlayer() {
		playThrusters();
		character.enabled = true;
		controller.enabled = true;
		myrb.bodyType = RigidbodyType2D.Dynamic;
		GetComponent<SpriteRenderer>().enabled = true;
		SpriteRenderer[] components = GetComponentsInChildren<SpriteRenderer>();
		for (int i = 0; i < components.Length; i++) {
			components[i].enabled = true;
		}
	}

	/// <summary>
	/// The counter lets shields overlap: each lasts 3 s, and the flag clears only when the last one
	/// ends. With activations at t=0 and t=2, the flag stays on at t=3 because the count is still
	/// 2, and clears at t=5. Callers must run this with StartCoroutine.
	/// </summary>
	public IEnumerator enableSchutzSchild() {
		schutzSchildCount++;
		schutzSchildAktiv = true;
		yield return new WaitForSeconds(3f);
		if (schutzSchildCount <= 1) {
			schutzSchildAktiv = false;
		}
		schutzSchildCount--;
	}

	public void Booster() {
		// The boost hides its button and applies an upward accelerator field for 1.4 s.
		boosterButton.enabled = false;
		acceleratorField(Vector2.up);
	}
}

[System.Serializable]
public class PlayerAttributes : System.ICloneable
{
    public float topSpeed;
    public float thrusterForce;
    public float boosterForce;
 	public float sideBooster;
 	public float itemPullRadius;

    public PlayerAttributes(float topSpeed, float thrusterForce, float boosterForce, float sideBooster, float itemPullRadius) {
		this.topSpeed = topSpeed;
		this.thrusterForce = thrusterForce;
		this.boosterForce = boosterForce;
		this.sideBooster = sideBooster;
		this.itemPullRadius = itemPullRadius;
	}

	/// <summary>
	/// Every field is a float, so the memberwise copy is fully independent of the original.
	/// </summary>
	public System.Object Clone() {
		return this.MemberwiseClone();
	}
}
