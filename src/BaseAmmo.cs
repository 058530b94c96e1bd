/*
 * Moves a projectile every frame and resolves what it hits. Awake caches the transform, scales it
 * and calls the Init hook. Throw resets the flight clock and records the start position and
 * velocity. Update then lets a subclass place the projectile for the elapsed time, removes it once
 * it leaves the play area, and passes the frame's old and new positions to CheckCollision. The
 * collision helpers test against BaseEnemy.all and Shelf.all and call Impact on a hit, which
 * credits the owning plant for the shot's wave.
 */
using UnityEngine;
using TorreNor;

public class BaseAmmo : MonoBehaviour {
	/// <summary>
	/// Shared by every projectile: Impact overwrites it with the ammoId of whichever projectile hit
	/// most recently.
	/// </summary>
	public static int ammo = -1;

	protected Transform _transform;

	public float _damage;
	/// <summary>
	/// Measured in cells; the splash helpers multiply it by CONST.CELL_RADIUS to get world units.
	/// </summary>
	protected float _damageRadius;
	protected float _radius;
	
	protected float _time;
	protected Vector3 _startPosition;
	protected Vector3 _startVelocity;
	
	public ParticleEmitter effect;
	public int ammoId = -1;

	public BasePlant plant;
	public int wave = -1;
	
	public void Awake(){
		_transform = transform;
		transform.localScale *= CONST.CHARACTER_SIZE_MULTIPLIER;

		// Called after the transform is cached and scaled, so subclass setup can rely on both.
		Init();
	}

	protected virtual void Init(){}
	
	protected virtual void SetRotation(Vector3 velocity){
		// Atan2 gives the heading in radians and 57.29578 converts it to degrees, so a velocity of
		// (1, 1) gives a z rotation of 45.
		_transform.eulerAngles = new Vector3(0, 0, 57.29578f*Mathf.Atan2(velocity.y, velocity.x));	
	}
	
	public virtual void Throw(Vector2 velocity){
		_time = 0;
	
		_startPosition = _transform.position;
		// The trajectory starts from the current x and y but always at depth -7, whatever the
		// spawn z was.
		_startPosition.z = -7f;
	
		_startVelocity = new Vector3( velocity.x, velocity.y, 0 );
		SetRotation(_startVelocity);
	}
	
	public virtual void Update() {
		if(GameLogic.isPause)
			return;
			
		_time += Time.deltaTime;
	
		// Capturing both ends of this frame's movement lets CheckCollision test the whole step,
		// not just where the projectile landed.
		Vector3 oldPosition = _transform.position;
		UpdatePosition(_time);
		Vector3 newPosition = _transform.position;
	
		// Only sideways exits and falling below the row 9 centre are checked; nothing removes a
		// projectile above the field.
		if(newPosition.x < PathClass.XToCellCenterX(-1) ||
			newPosition.x > PathClass.XToCellCenterX(13) ||
			newPosition.y < PathClass.YToCellCenterY(9)){
            // PeasAmmo is only deactivated here, while every other projectile type is destroyed.
            if(this is PeasAmmo)
                gameObject.SetActive(false);
            else
			    Destroy(gameObject);
			return;
		}
	
		CheckCollision(oldPosition, newPosition, _time);
	}
	
	protected virtual void UpdatePosition(float time){}
	
	protected virtual void CheckCollision(Vector3 oldPosition, Vector3 newPosition){}
	
	/// <summary>
	/// The default forwards to the two-argument form, so a subclass can override whichever overload
	/// it needs.
	/// </summary>
	protected virtual void CheckCollision(Vector3 oldPosition, Vector3 newPosition, float time){ CheckCollision(oldPosition, newPosition); }
	
	protected IntersectResult IsCollisionPointEnemy(Segment collider){
		return IsCollisionPointEnemy(collider, false, null);
	}
	
	/// <summary>
	/// With allEnemies, every intersecting enemy except excludeEnemy gets Impact. The returned
	/// result is always that of the last enemy tested, so it can be noExist even when earlier
	/// enemies were hit.
	/// </summary>
	protected IntersectResult IsCollisionPointEnemy(Segment collider, bool allEnemies, BaseEnemy excludeEnemy){
		IntersectResult intr = IntersectResult.noExist;
		
		foreach(BaseEnemy enemy in BaseEnemy.all){
			if(enemy == excludeEnemy){
			    continue;
            }
			intr = enemy.IsCollision( collider );
			if(intr.isExist){
				Impact(enemy);
				if(!allEnemies){
					break;
                }
			}
		}
		
		return intr;
	}
	
	protected IntersectResult IsCollisionPointShelf(Segment collider){
		IntersectResult intr = IntersectResult.noExist;
		
		foreach(Shelf shelf in Shelf.all){
			intr = shelf.IsCollision( collider );
			if(intr.isExist){
				// Shelf hits pass null, so Impact records the ammo id but credits no plant.
				Impact(null);
				break;
			}
		}
		
		return intr;
	}
	
	protected IntersectResult IsCollisionCircleEnemy(Circle collider){
		IntersectResult intr = IntersectResult.noExist;
		
		foreach(BaseEnemy enemy in BaseEnemy.all){
			intr = enemy.IsCollision( collider );
			if(intr.isExist){
				Impact(enemy);
				// Unlike the segment test, this stops at the first enemy hit.
				return intr;
			}
		}
		
		return intr;
	}
	
	protected IntersectResult IsCollisionCircleShelf(Circle collider){
		IntersectResult intr = IntersectResult.noExist;
		
		foreach(Shelf shelf in Shelf.all){
			intr = shelf.IsCollision( collider );
			if(intr.isExist){
				Impact(null);
				break;
			}
		}
		
		return intr;
	}
	
	protected virtual void Impact(BaseEnemy enemy){
		ammo = this.ammoId;
        // Only enemy hits pay the owning plant; BasePlant.ImpactAmmo ignores repeated hits from
        // the same wave.
        if(enemy != null && plant != null)
			plant.ImpactAmmo(wave);
	}
	
	protected void MakeDamage(BaseEnemy enemy){
		enemy.ApplyDamage(_damage);
	}

	protected int MakeSplashDamage(bool burn){
		return MakeSplashDamage(0, burn);
	}

	protected int MakeSplashDamage(int boomId, bool burn){
		// Uses the current position and _damage, and returns whatever Boom.Show reports.
		return Boom.Show(_transform.position, _damageRadius*CONST.CELL_RADIUS, _damage, true, boomId, burn);
	}
	
	protected void MakeSplashSlowdown(){
		foreach(BaseEnemy enemy in BaseEnemy.all){
			// Each enemy whose collider intersects the splash circle around the current position
			// is slowed; the poison and freeze helpers below use the same test.
			if(TorreNor.CollisionClass.GetIntersect(new Circle(_transform.position, _damageRadius*CONST.CELL_RADIUS), enemy.GetCollider() ).isExist)
			    enemy.Slowdown(4);
		}
	}
    
    protected void MakeSplashPoison(){ MakeSplashPoison(1);}
    
    protected void MakeSplashPoison(float mul){
        foreach(BaseEnemy enemy in BaseEnemy.all){
            if(TorreNor.CollisionClass.GetIntersect(new Circle(_transform.position, _damageRadius*CONST.CELL_RADIUS), enemy.GetCollider() ).isExist)
                enemy.Poison(mul);
        }
    }
    
    protected void MakeSplashFreeze(){
        foreach(BaseEnemy enemy in BaseEnemy.all){
            if(TorreNor.CollisionClass.GetIntersect(new Circle(_transform.position, _damageRadius*CONST.CELL_RADIUS), enemy.GetCollider() ).isExist)
                enemy.Freeze(3);
        }
    }

    protected void Effect(Vector3 position){
        // With no prefab assigned nothing spawns. The copy becomes a sibling rather than a child,
        // so destroying the projectile does not remove it.
        if(effect){
            var e = (ParticleEmitter)Instantiate(effect);
            e.transform.parent = transform.parent;
            e.transform.position = position;
        }
    }
}
