/*
 * Builds the obstacle field in rectangular areas around the player. Every 0.05 s a check makes
 * sure the area under the player and the area above it exist, computing obstacle positions into a
 * queue. A coroutine turns one queued entry per 0.01 s into an instance parented to this
 * generator. Every 0.1 s, areas out of range are removed and their objects destroyed gradually. An
 * area enters generatedAreas only after its positions are computed. A queued entry is skipped if
 * its area has since been removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectGenerator : MonoBehaviour {

	/// <summary>
	/// Each area is 100 units tall and spans 60 units either side of its snapped centre.
	/// </summary>
	const int defMaxY = 100;
	const int defMaxX = 60;

	[SerializeField]
	private bool randomMode = true;

	[SerializeField]
	private bool relativeCountToLevel;

	[SerializeField]
	private Transform[] gameObjects=null;
	private Transform player;
	private int actualIndexOfObjects = 0;
	private int[] rndArray;
	[SerializeField]
	private float levelNumber = 43812;

	[SerializeField]
	private float divisor = 239;

	[SerializeField]
	private int columnCount = 5;
	
	[SerializeField]
	private float minHeight = 20.0f;
	
	[SerializeField]
	private float maxHeight = 1000.0f;

	[SerializeField]
	private int maxObjectsPerArea = 50;

	[SerializeField]
	private float minOffsetX = 20.0f;
	[SerializeField]
	private float offsetX = 20.0f;

	List<Area> generatedAreas = new List<Area>();
	int ySteps = 10;

	Queue<QueueGameObject> gObjectQueue = new Queue<QueueGameObject>();

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
		randomMode = isRandomMode ();
		int maxPlayerLevelNum = maxPlayerLevel ();
		// A higher player level gives fewer columns, clamped to at least 1. ySteps is then 100 /
		// columnCount, so 5 columns means rows 20 units apart.
		columnCount = columnCount - maxPlayerLevelNum;
		minOffsetX = minOffsetX + maxPlayerLevelNum;
		if (columnCount <= 0) {
			columnCount = 1;
		}

		InvokeRepeating ("checkAreaGeneration", 0, 0.05f);
		StartCoroutine(generateQueingGameObject());
		InvokeRepeating("deleteFarAwayAreas", 0, 0.1f);
		ySteps = defMaxY / columnCount;
		// rndArray must be set before any area is generated, since both placement and getNextIndex
		// index into it.
		if (generatedAreas.Count < 7) {
			rndArray = Constants.randomsBetween0and6;
		} else {
			rndArray = Constants.randomsBetween0and30;
		}
	}

	bool isRandomMode () {
		return true;
	}

	int maxPlayerLevel() {
		return 0; 
	}

	bool acceptedRocketSpeed() {
		return true;
	}

	void checkAreaGeneration () {
		if (randomMode) {
			// In random mode the seed changes on every check, so each new area gets a different
			// layout.
			levelNumber = Random.Range(10121,99919);
		}

		if (player == null) return;
		// No generation happens above maxHeight, or while even the point 100 units above the
		// player is still below minHeight.
		if (player.transform.position.y >= maxHeight) return;
		if (player.transform.position.y + defMaxY <= minHeight) return;

		Vector3 playerPos = player.position;

		float maxY = playerPos.y + defMaxY;
		float minY = playerPos.y - defMaxY;
		float maxX = playerPos.x + defMaxX;
		float minX = playerPos.x - defMaxX;

		// searchActualArea also generates the player's own area when none covers the player yet.
		Area actualArea = searchActualArea(playerPos);
		if (actualArea == null) return;

		bool yMax = true;
		bool yMin = true;
		bool xMax = true;
		bool xMin = true;
		foreach (Area area in generatedAreas) {
			// If no area covers the point 100 units above the player, an area with the same x
			// range is stacked directly on top of the current one.
			if (area.containsPoint(playerPos.x, maxY)) {
				yMax = false;
			}
		}

		if (yMax) {
			Area newAreaMaxY = new Area(actualArea.minX, actualArea.maxX, actualArea.maxY, (actualArea.maxY+defMaxY));
			generateGameObjectsInArea(newAreaMaxY);
		}
	}
	
	/// <summary>
	/// Places objects row by row, starting at minY + ySteps. Each step is pseudo-random, derived
	/// from levelNumber and the area's edges modulo divisor. When a step would pass maxX - 10, the
	/// remainder is carried into the next row. Example with levelNumber 43812 and area x -60..60, y
	/// 0..100: the first step is 43972 % 239 = 235, then 44367 % 239 = 152. Since -50 + 152 passes
	/// 50, the step shrinks to 52 and the row advances, giving x = 2. That is closer than
	/// minOffsetX to the previous x, so it is pushed to 22 before the table offset.
	/// </summary>
	void generateGameObjectsInArea (Area area) {
		float prevX = 0;

		float startY = area.minY+ySteps;
		float offsetY = 10;
		float newX = area.minX+offsetY;

		float rnd = levelNumber+area.maxX+area.maxY;
		float step = rnd % divisor;
	
		int counter = 0;
		do {
			
			rnd += step;
			step =  (rnd + area.maxX+area.maxY) % divisor;
			bool xSet = false;
			do {
					if ((newX + step) <= (area.maxX-offsetY) ) {
						
						newX += step;
						if (Mathf.Abs(newX) - Mathf.Abs(prevX) < minOffsetX) {
							newX += minOffsetX;
						}

						newX += rndArray[actualIndexOfObjects];

						// Successive objects alternate between the row height and 5 units above
						// it.
						float currY = startY + 5 * (counter % 2);
						// The shift by offsetX can move a position out of the area;
						// AddGameObjectToQueue then drops it.
						Vector3 newPos = new Vector3(newX - offsetX, currY, transform.position.z);
						AddGameObjectToQueue(newPos,area);
						
						xSet = true;
						prevX = newX;
						counter++;
					} else {
						step -= ( (area.maxX - newX) - offsetY);
						newX = area.minX+offsetY;
						startY += ySteps;
					}
			}
			while (!xSet);
		}
		while (startY < area.maxY);

		generatedAreas.Add(area);
	}

	Area searchActualArea(Vector3 playerPos) {
		foreach (Area area in generatedAreas) {
			if (area.containsPoint(playerPos.x, playerPos.y)) return area;
		}

		int playerMinX = roundToDefX((int)playerPos.x) - defMaxX;
		int playerMaxX = roundToDefX((int)playerPos.x) + defMaxX;
		int playerMinY = roundToDefY((int)playerPos.y);
		int playerMaxY = roundToDefY((int)playerPos.y) + defMaxY;

		Area newArea = new Area(playerMinX, playerMaxX, playerMinY, playerMaxY);
		
		// An area with the same edges counts as already present and no new one is generated.
		foreach (Area area in generatedAreas) {
			if (area.minX == newArea.minX && area.maxX == newArea.maxX && area.minY == newArea.minY && area.maxY == newArea.maxY)
				return area;
		}

		generateGameObjectsInArea(newArea);
		return newArea;
	}

	int roundToDefX(int num) {
		// Snaps to multiples of 60, rounding at the halfway point: 95 gives floor(125 / 60) * 60 =
		// 120, so that area spans 60 to 180.
		return Mathf.FloorToInt((num + 30) / (float)defMaxX) * defMaxX;
	}

	int roundToDefY(int num) {
		// Integer division snaps to multiples of 100: 149 gives (199 / 100) * 100 = 100.
		return ((num + 50) / defMaxY) * defMaxY;
	}

	void AddGameObjectToQueue(Vector3 position, Area area) {
		if (position.y >= maxHeight) return;
		if (position.y <= minHeight) return;
		// objectsCount counts queued positions, not instantiated objects, so the cap holds even
		// before anything is spawned.
		if (maxObjectsPerArea <= area.objectsCount) return;
		if (!area.containsPoint(position.x, position.y)) return;
		
		// The prefab is only chosen after all checks pass, so the sequence in rndArray advances
		// only for accepted positions.
		int next = getNextIndex();

		area.objectsCount++;
		gObjectQueue.Enqueue(new QueueGameObject(position, gameObjects[next], area));
	}

	private IEnumerator generateQueingGameObject() {
		while (true) {
			if (gObjectQueue.Count != 0) {
				QueueGameObject qgObject = gObjectQueue.Dequeue();
				// The area is rechecked here because it may have left range or been removed while
				// the entry waited in the queue.
				if (qgObject.mArea != null && !isAreaOutOfBounds(qgObject.mArea) && generatedAreas.Contains(qgObject.mArea)) {
					Transform instantiateObj = Instantiate(qgObject.gObject, qgObject.position, transform.rotation);
					instantiateObj.parent = transform;
					qgObject.mArea.addGameObjectToArea(instantiateObj);
				}
			}
			yield return new WaitForSeconds(0.01f);
		}
	}

	int getNextIndex() {
		if (randomMode) {
			// The int overload of Random.Range excludes its upper bound, so every prefab can be
			// picked.
			return Random.Range(0,gameObjects.Length);
		} else {
			if (gameObjects.Length == 1) return 0;
			
			int newV = 0;
			do {
				// Precondition: rndArray must hold some value below gameObjects.Length, or this
				// loop never ends.
				if ( actualIndexOfObjects == rndArray.Length-1) {
					actualIndexOfObjects = 0;
				}
				newV = rndArray[actualIndexOfObjects];
				actualIndexOfObjects++;
			} while (newV >= gameObjects.Length);

			return newV;
		}
	}

	void deleteFarAwayAreas () {
		if (player == null) return;

		// Iterating backwards keeps RemoveAt from shifting entries not yet visited. The deletion
		// coroutine runs on this generator because Area is not a MonoBehaviour.
		for (int i=generatedAreas.Count-1; i >= 0; i-- ) {
			if ( isAreaOutOfBounds(generatedAreas[i]) ) {
				StartCoroutine(generatedAreas[i].deleteObjects());
				generatedAreas.RemoveAt(i);
			}
		}
	}

	bool isAreaOutOfBounds(Area area) {
		if (player == null) return false;

		float topBorder = player.position.y + 160;
		float bottomBorder = player.position.y - 160;
		float rightBorder = player.position.x + 120;
		float leftBorder = player.position.x - 120;

		// The margins are 160 units vertically and 120 horizontally, and maxY is offset by the
		// generator's own height. Example: with the player at y 500 and the generator at 0, an
		// area with maxY 300 gives 300 <= 340, so it is out.
		if (area.minY >= topBorder || (area.maxY+transform.position.y) <= bottomBorder || area.maxX <= leftBorder ||area.minX >= rightBorder) {
			return true;
		}
		return false;
	}

	private class Area : System.IComparable<Area> {

		public float minX, maxX, minY, maxY;
		List<Transform> gameObjects;

		public int objectsCount;

		public Area(float startX, float endX, float startY, float endY) {
			this.minX = startX;
			this.maxX = endX;
			this.minY = startY;
			this.maxY = endY;
			this.gameObjects = new List<Transform>();
		}

		public bool containsPoint(float x, float y) {
			if (x >= minX && x <= maxX && y >= minY && y <= maxY) {
				return true;
			}
			return false;
		}

		public int CompareTo(Area other) {
			if ( other == null) return 1;
			// Orders areas by maxY truncated to int.
			return (int)maxY - (int)other.maxY;
		}

		public string toString () {
			return minX + "/" + maxX + " " + minY + "/" + maxY ;
		}

		public void addGameObjectToArea(Transform obj) {
			gameObjects.Add(obj);
		}

		/// <summary>
		/// Destroys one object per 0.01 seconds to spread the cost over frames.
		/// </summary>
		public IEnumerator deleteObjects () {
			for (int i=gameObjects.Count-1; i >= 0; i-- ) {
				Transform delObj = gameObjects[i];
				gameObjects.RemoveAt(i);
				// Unity treats destroyed objects as null, so objects already gone are skipped
				// without waiting.
				if (delObj != null) {
					Destroy(delObj.gameObject);
					yield return new WaitForSeconds(0.01f);
				}
			}
			gameObjects.Clear();
		}

		public int getObjectCount () {
			// This counts instantiated objects, whereas objectsCount counts queued positions.
			return gameObjects.Count;
		}
	}

	private class QueueGameObject : System.IComparable<QueueGameObject> {
		public Vector3 position;
		public Transform gObject;
		public Area mArea;

		public QueueGameObject(Vector3 _position, Transform _gObject, Area _mArea) {
			this.position = _position;
			this.gObject = _gObject;
			this.mArea = _mArea;
		}

		public int CompareTo(QueueGameObject other) {
			if (other == null) return 1;

			// Orders by y truncated to int; Queue itself serves entries in insertion order.
			return (int) position.y - (int) other.position.y;
		}
	}
}
