/*
 * Moves an obstacle's Rigidbody2D each physics step at speeds drawn once in Start from the min/max
 * ranges. Positive speeds move it left and down. On its first qualifying collision an explosive
 * obstacle spawns its effect, destroys itself and pushes the other body away. A non-explosive
 * obstacle with horizontal speed stops its own driven motion, gets half gravity and fades out
 * before being destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Script to move objects horizontally/vertically in a random range
public class MoveObstacle : MonoBehaviour {
	public bool moving = true;

	public float minMovementSpeedY;
	public float maxMovementSpeedY;

	[SerializeField]
	public bool explosive = false;
	public Transform ExplosionEffect;

	private Rigidbody2D rb;

	public bool hadCollision = false;
	public float minMovementSpeedX = 1.0f;
	public float maxMovementSpeedX = 1.0f;

	public int obstacleMass = 10;

	private float movementSpeedX;
	private float movementSpeedY;

	public MovingDirection objectMovingDirection;

	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody2D>();
		movementSpeedX = Random.Range(minMovementSpeedX,maxMovementSpeedX);
		movementSpeedY = Random.Range(minMovementSpeedY,maxMovementSpeedY);
	}
	
	void FixedUpdate () {
		// Once hadCollision is set, driven motion stops for good and only gravity moves the body.
		if (hadCollision || (movementSpeedX == 0 && movementSpeedY == 0)) return;
		if (!moving) return;
		
		Vector2 newPos = rb.position;
		// Speeds are subtracted, so with speed 2 and a fixed step of 0.02 the body moves 0.04
		// units left per step.
		newPos.x += -1 * movementSpeedX * Time.fixedDeltaTime;
		newPos.y += -1 * movementSpeedY * Time.fixedDeltaTime;
		rb.MovePosition(newPos);
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if (explosive)
		{
			executeExplosiveEffect(coll);
			return;
		}
		
		// Obstacles without horizontal speed ignore non-explosive collisions entirely.
		if (movementSpeedX == 0) return;

		Item item = coll.gameObject.GetComponent<Item>();
		if (item != null) return;

		MoveObstacle moveObstacle = coll.gameObject.GetComponent<MoveObstacle>();
		if (moveObstacle != null) return;
		
		rb.gravityScale = 0.5f;
		hadCollision = true;
		StartCoroutine(startDestroy());
	}

	IEnumerator startDestroy() {
		yield return new WaitForSeconds(1f);
		// The two-second fade matches the destroy delay, so the object vanishes just as it becomes
		// fully transparent.
		iTween.FadeTo(gameObject, 0f, 2);
		Destroy(gameObject, 2);
	}

	private void executeExplosiveEffect(Collision2D coll) {
		Transform expltrans = Instantiate(ExplosionEffect, transform.position, Quaternion.identity);
		Destroy(gameObject);
		Destroy(expltrans.gameObject, 2);
		// Destroy takes effect at the end of the frame, so transform.position is still readable
		// here.
		addExplosiveForce(coll);
	}

	private void addExplosiveForce(Collision2D coll) {
		float rad = 60;
		float pwr = 8000;
		Vector3 pos = transform.position;
		Rigidbody2D rb = coll.rigidbody;
		if (rb != null)
			rb.AddExplosionForce(pwr, pos, rad);
	}
}
