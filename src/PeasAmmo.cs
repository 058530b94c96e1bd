/*
 * Pea projectile: it flies in a straight line and damages the first enemy it crosses. Below peas
 * upgrade level 2, one hit ends it; from level 2 the first hit sends it off again at a random
 * angle with less damage.
 */
using System;
using TorreNor;
using UnityEngine;

public class PeasAmmo : BaseAmmo
{
    BaseEnemy _enemy = null;
    bool _second;

    public void PeasAmmoInit()
    {
        Init();

        _enemy = null;
    }
    protected override void Init()
    {
        // Example: at level 1 or more with the extra-damage upgrade, damage is 0.81 + 0.21 = 1.02,
        // and after the bounce it becomes 0.765.
        _damage = (Upgrade.GetValue(UPGRADE_ENTITY.PEAS) < 1 ? 0.61F : 0.81F);
        if(Upgrade.IsAddDamage())
        {
            _damage += 0.21f;
        }
        // True below level 2 means no bounce is left.
        _second = Upgrade.GetValue(UPGRADE_ENTITY.PEAS) < 2;
    }

    protected override void CheckCollision(Vector3 oldPosition, Vector3 newPosition)
    {
        Segment segment = new Segment(new Vector2(oldPosition.x, oldPosition.y), new Vector2(newPosition.x, newPosition.y));
        // The enemy hit first is passed in, so the check can leave it out of the bounce flight.
        IsCollisionPointEnemy(segment,false,_enemy);
    }

    protected override void Impact(BaseEnemy enemy)
    {
        base.Impact(enemy);

        MakeDamage(enemy);
        Effect(transform.position);

        // Below level 2 every hit counts toward the shared hit counter; at level 2 or above only
        // the first hit counts.
        if (Upgrade.GetValue(UPGRADE_ENTITY.PEAS) < 2 || !_second)
        {
            if (++Peas.hitCount >= 5)
            {
                APvDZ_Progress.IncParam(ACHIEVEMENT.PEAS_AMMO);
            }
        }

        if(!_second)
        {

            _enemy = enemy;
            _second = true;
            _startPosition = transform.position;
            // Rotates the velocity about the z axis by a random angle from -45 to 45 degrees, then
            // restarts the flight clock from the hit point.
            _startVelocity = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(UnityEngine.Random.value*90-45, Vector3.forward), Vector3.one).MultiplyVector(_startVelocity);
            SetRotation(_startVelocity);
            _time = 0;
            _damage *= 0.75f;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// time is the time since _startPosition, not a frame step.
    /// </summary>
    protected override void UpdatePosition(float time)
    {
        _transform.position = PathClass.CalculatePositionLine(_startPosition, _startVelocity, time);
    }

    protected override void SetRotation(Vector3 velocity)
    {
    }

}
