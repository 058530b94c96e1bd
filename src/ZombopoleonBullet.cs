/*
 * Moves a projectile. Shot aims it at fertilizer target 0 or 1 and flies it there over 0.5 s along
 * an arc, then damages the target and explodes. If only Fall is called, the target stays -1 and
 * the projectile drops for 1 s without doing damage.
 */
using UnityEngine;
using TorreNor;

public class ZombopoleonBullet : BaseEnemy
{
    Vector3 _startPosition = Vector3.zero;
    int _target = -1;
    
    public void Shot() {
        Fall();
        // If only one target can be attacked, that one is chosen; otherwise the choice is random,
        // 50/50.
        if (!Fertilizer.CanAttack(0)) {
            if (Fertilizer.CanAttack(1)) {
                _target = 1;
            }
        } else if(!Fertilizer.CanAttack(1) && Fertilizer.CanAttack(0)) {
            _target = 0;
        }
        if (_target < 0) {
            _target = Random.value < 0.5f ? 0 : 1;
        }
    }
    
    /// <summary>
    /// Fall sets the start point and _time; Shot calls it first and then picks a target.
    /// </summary>
    public void Fall() {
        _startPosition = transform.position;
        _startPosition.z = -7f;
        transform.position = _startPosition;
        _time = 0;
    }
    
    protected override void PhaseUpdate() {
        float t;
        if (_target >= 0) {
            t = _time / 0.5f;
            // Same arc as KingBullet: a straight blend plus a (1-t)·t bump of (1 + 2·target)
            // cells, reaching its peak at t = 0.5.
            transform.position = (1-t) * _startPosition + t * PathClass.XYToCellBottom(2, 4 + 2 * _target) + (1-t)*t * (1 + 2 * _target) * CONST.CELL_SIZE.y*Vector3.up;
        } else {
            t = _time / 1f;
            // With no target, the projectile drifts 1 cell per second left and falls 4·t² cells,
            // for example 4 cells by t = 1, when it is destroyed.
            transform.position = _startPosition - 4 * CONST.CELL_SIZE.y*Vector3.up*_time*_time -CONST.CELL_SIZE.x*Vector3.right*_time;
        }
        
        if (t >= 1) {
            Destroy(gameObject);
            if (_target >= 0) {
                Fertilizer.MakeDamage(_target);
                Boom.Show(transform.position, 2f * CONST.CELL_RADIUS, 4.1f, false, 0, false);
            }
        }
    }
    
    /// <summary>
    /// The collider is a single point at the projectile's position.
    /// </summary>
    public override Box _GetCollider ()
    {
        return new Box(new Vector2(transform.position.x, transform.position.y),
                        new Vector2(transform.position.x, transform.position.y));
    }
}
