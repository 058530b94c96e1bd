/*
 * Moves a projectile that Shot aims at one of two fertilizer targets, at rows 4 and 6 of column 2.
 * PhaseUpdate then flies it there over 0.4 s along a curve, spinning it. When it arrives it
 * damages the target, shows an explosion and is destroyed.
 */
using UnityEngine;
using TorreNor;

public class KingBullet : BaseEnemy {
    private Vector3 _startPosition = Vector3.zero;
    private int _target = -1;
    
    /// <summary>
    /// Shot must run before updates start, because it sets the start point and resets _time.
    /// </summary>
    public void Shot() {
        _startPosition = transform.position;
        _startPosition.z = -7f;
        transform.position = _startPosition;
        _time = 0;
        // If only one target can be attacked, that one is chosen; otherwise the choice is random,
        // 50/50.
        if (!Fertilizer.CanAttack(0)) {
            if (Fertilizer.CanAttack(1)) {
                _target = 1;
            }
        } else if (!Fertilizer.CanAttack(1) && Fertilizer.CanAttack(0)) {
            _target = 0;
        }
        if (_target < 0) {
            _target = Random.value < 0.5f ? 0 : 1;
        }
    }

    protected override void PhaseUpdate() {
        // t goes from 0 to 1 over 0.4 s.
        float t = _time / 0.4f;
        
        // Blends in a straight line from the start to the target, with a (1-t)·t bump added. At t
        // = 0.5 the bump is 0.25 cells for target 0 and 0.75 cells for target 1.
        transform.position = (1 - t) * _startPosition 
                            + t * PathClass.XYToCellBottom(2, 4 + 2 * _target) 
                            + (1 - t) * t * (1 + 2 * _target)*CONST.CELL_SIZE.y * Vector3.up;
        
        transform.Rotate(Vector3.up * Time.deltaTime * 1000f);
        
        if (t >= 1) {
            Destroy(gameObject);
            if (_target >= 0) {
                Fertilizer.MakeDamage(_target);
                Boom.Show(transform.position, 2f * CONST.CELL_RADIUS, 4.1f, false, 0, false);
            }
        }
    }

    /// <summary>
    /// The collider is a single point at the bullet's position.
    /// </summary>
    public override Box _GetCollider() {
        return new Box(new Vector2(transform.position.x, transform.position.y),
                        new Vector2(transform.position.x, transform.position.y));
    }
}
