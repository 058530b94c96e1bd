/*
 * Plays an explosion sprite animation and applies area damage. Show can spawn a boom prefab scaled
 * to the radius and, when splashDamage is set, calls MakeDamage. MakeDamage hits each live enemy
 * overlapping a circle, counts kills, grants an achievement and comic text at five or more kills,
 * and awards multi-kill points. Each Boom joins the static list all in Awake and leaves it in
 * OnDestroy. Each frame, the remaining time picks one of width*height atlas frames until the
 * object destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

 

public class Boom : MonoBehaviour {
	
	public float radius;
	public float maxTime = 0.75f;
	public int width = 4;
	public int height = 4;
	
	private float _time;
	private MeshFilter _meshFilter;
	
	public static List<Boom> all = new List<Boom>();
	
	public static void Add (Boom boom) {
		all.Add(boom);
	}
	
	public static void Remove (Boom boom) {
		all.Remove(boom);
	}
	
	public void Awake () {
		Boom.Add(this);
		this._meshFilter = this.GetComponent<MeshFilter>();
	}
	
	public void OnDestroy () {
		Boom.Remove(this);
	}
	
	public static int MakeDamage (Vector3 pos, float radius, float damage, bool burn) {

		// This overload drops the hit count.
		int unusedHitCount = 0;
		return MakeDamage(pos, radius, damage, burn, out unusedHitCount);
	}	

	/// <summary>
	/// Only enemies with health above zero are hit. A kill counts when health drops to zero or
	/// below.
	/// </summary>
	public static int MakeDamage (Vector3 pos, float radius, float damage, bool burn, out int hitCount) {
		
		int killCount = 0; 
		hitCount = 0;
		
		foreach (BaseEnemy enemy in BaseEnemy.all) { 
			// A new circle is built for each enemy. The collision test runs first, and enemies
			// whose health is already zero or below are then skipped.
			if (enemy.IsCollision(new TorreNor.Circle(pos, radius)).isExist && enemy.health > 0) { 
				enemy.ApplyDamage(damage, burn);
				if (enemy.health <= 0) { 
					killCount++;
				}
				hitCount++;
			}
		}

		if (killCount >= 5) { 
			APvDZ_Progress.IncParam(ACHIEVEMENT.GODLIKE);
			ComicsText.Appearance(pos, COMICS_TEXT.GODLIKE); 

		}

		// The points index is capped at 5, so 7 kills reads KILL_POINTS[5] while the label still
		// says 7. Points are also added when killCount is 0, using index 0.
		GameLogic.AddPoints(CONST.KILL_POINTS[Mathf.Min(killCount, 5)], "MULTI DEATH " + killCount);
		
		return killCount;
	}
	
	public static int Show (Vector3 pos, float radius, float damage, bool splashDamage, int boomId, bool burn) {

		// This overload drops the hit count from the full Show.
		int unusedHitCount = 0;
		return Show(pos, radius, damage, splashDamage, boomId, burn, out unusedHitCount);
	}

	public static int Show (Vector3 pos, float radius, float damage, bool splashDamage, int boomId, bool burn, out int hitCount) {
		
		// A negative boomId skips the visual, so only the damage is applied.
		if (boomId >= 0) { 
            Boom boom = Boom.Instantiate(Prefabs.boom[boomId]) as Boom;
			boom.transform.position = pos;
			boom.transform.parent = Enemies.GetTransform();
			boom.radius = radius;
			
			// The scale is 2.4 times the radius, which is 1.2 times the diameter.
			boom.transform.localScale = Vector3.one * radius * 2.4f;
		}

		int killCount = 0;
		hitCount = 0;

		if (splashDamage) { 
			killCount = MakeDamage(pos, radius, damage, burn, out hitCount);
		}
		
		return killCount;
	}
	
	public void Start () {
		this._time = this.maxTime;
		Vector3 pos = this.transform.position;
		// Depth is forced to -8 whatever position Show set.
		pos.z = -8;
		this.transform.position = pos;
		
		// The animation starts on the last frame, width*height - 1, which is 15 for a 4x4 sheet.
		this._SetUV(width*height - 1);
	}
	
	public void Update () {
	
		// While paused, both the animation and the lifetime countdown stop.
		if(GameLogic.isPause)
			return;
		
		this._time -= Time.deltaTime;
		
		// The frame counts down with the remaining time. With a 4x4 sheet and maxTime 0.75, at
		// _time 0.375 the phase is (int)(0.5 * 16) = 8.
		int phase = (int)(this._time / this.maxTime * width * height);
		this._SetUV(phase);
		
		if (this._time <= 0) {
			GameObject.Destroy(this.gameObject);
		}
		
	}
	
	private void _SetUV (int phase) {
		
		// The UV array is read from the mesh, edited, and assigned back. Four UV corners are
		// written, so the mesh needs at least four vertices.
		Vector2[] uvs = this._meshFilter.mesh.uv;
		
		// bottom
		Vector2 step = new Vector2(1.0f/width, 1.0f/height);
		// The column is mirrored from the right; the row is phase/width.
		Vector2 startPos = new Vector2(step.x*(width-phase%width-1), step.y*(phase/width));
		// For phase 5 on a 4x4 sheet, the column is 4 - 1 - 1 = 2 and the row is 1. The quad then
		// spans u 0.5 to 0.75 and v 0.25 to 0.5.
		uvs[0] = startPos + Vector2.right * step.x;
		uvs[1] = startPos + Vector2.right * step.x + Vector2.up * step.y;
		uvs[2] = startPos + Vector2.up * step.y;
		uvs[3] = startPos;
		
		this._meshFilter.mesh.uv = uvs;
	}
}
