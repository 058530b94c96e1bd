/*
 * Flying enemy that enters at column 12 and moves left, dropping infantry or dogs over columns
 * chosen at random in Init. It then escapes, or leaves through the left edge. PhaseUpdate runs a
 * state machine: MOVE and DESCENT alternate, ESCAPE flies off, and DEATH_START turns into
 * DEATH_LOOP while the wreck falls. Each Start* method sets _phase, resets _time and plays the
 * matching animation. Dying or retiring scores any drops not yet made. The slowdown overrides
 * halve the movement and animation speeds while the pilot is alive.
 */
using UnityEngine;
using TorreNor;

public class PilotBase : BaseEnemy
{
    #region ANIMATIONS
    protected override string[] animName { get { return _animName; } }
    protected new static readonly string[] _animName = { "mov", "at", "death", "death_loop" };
    #endregion

    protected PILOT_PHASE _phase = PILOT_PHASE.NO;
    protected float _speed = 0;
    private int _descentCount;
    private bool[] descentPosition = new bool[6];

    public override void Init()
    {
        base.Init();
        animLength = new float[4];
        for (int i = 0; i < 4; ++i)
        {
            animLength[i] = anim[_animName[i]] ? anim[_animName[i]].length : 0;
        }

        // The drop count comes from Pilot settings only when the exact type is Pilot; every other
        // type uses the baron settings.
        _descentCount = this.GetType() == typeof(Pilot) ? GameLogic.descentParameter.countPilot : GameLogic.descentParameter.countBaron;
        // Chooses _descentCount distinct columns from 0 to 5 by retrying random picks. The count
        // must be at most 6, otherwise no free column remains and the loop never ends.
        for (int i = 0; i < _descentCount; ++i)
        {
            do
            {
                // Mathf.Min keeps the index at 5 when Random.value is exactly 1.
                int j = Mathf.Min((int)(Random.value * 6), 5);
                if (!descentPosition[j])
                {
                    descentPosition[j] = true;
                    break;
                }
            } while (true);
        }
    }

    public void Start()
    {
        _speed *= speedScale;
    }

    public override void Appearance()
    {
        transform.position = new Vector3(PathClass.XToCellCenterX(12), PathClass.YToCellBottomY(0), 0.05f);
        StartMove();
        transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;

        EnemyDepthSort.AddFly(transform);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        EnemyDepthSort.RemoveFly(transform);
    }

    #region PHASE

    /// <summary>
    /// d_num is the next column to check for a drop, counting down from 6. wasView makes sure
    /// ViewEnemy is reported only once.
    /// </summary>
    int d_num = 6;
    bool wasView = false;
    protected override void PhaseUpdate()
    {
        switch (_phase)
        {
            case PILOT_PHASE.MOVE:
                // Moves left by _speed cells per second, scaled by GetCoef.
                transform.position -= _speed * Time.deltaTime * CONST.CELL_SIZE.x * Vector3.right * GetCoef();

                if (transform.position.x < PathClass.XToCellCenterX(-2))
                {
                    Destroy(gameObject);
                }

                // Each column is checked inside a one-cell window ahead of it. With d_num 6, the
                // window lies between the centers of columns 8.25 and 9.25. Once inside, d_num
                // becomes 5 and column 5 is checked. The window then moves one cell left, so each
                // column is checked once. A retiring pilot escapes instead and leaves d_num
                // unchanged.
                if (transform.position.x < PathClass.XToCellCenterX(d_num + 3.25f))
                {
                    if (transform.position.x > PathClass.XToCellCenterX(d_num + 2.25f) && d_num > 0)
                    {
                        if (_retireStarted)
                        {
                            StartEscape();
                        }
                        else if (descentPosition[--d_num])
                        {
                            StartDescent(d_num);
                        }
                    }
                }

                if (!wasView)
                {
                    if (transform.position.x < PathClass.XToCellCenterX(11f))
                    {
                        wasView = true;
                        GameLogic.ViewEnemy(this.GetType());
                    }
                }
                break;
            case PILOT_PHASE.ESCAPE:
                {
                    Vector3 oldPosition = transform.position;
                    // Escape path: start position plus velocity·t, minus 0.05·GRAVITY·t²·cell
                    // height. The sign is the opposite of the death fall's, so this arc curves the
                    // other way. The pilot is destroyed on reaching the center height of row -2.
                    transform.position = _startEscapePosition + _startEscapeVelocity * _time - 0.05f * CONST.GRAVITY * _time * _time * CONST.CELL_SIZE.y;
                    SetRotation(transform.position - oldPosition);

                    if (transform.position.y >= PathClass.YToCellCenterY(-2))
                    {
                        Destroy(gameObject);
                    }
                }
                break;
            case PILOT_PHASE.DESCENT:
                // After the drop animation (animLength[1]) the pilot moves on, or escapes if no
                // drops remain. The goto makes it keep flying during the drop.
                if (_time > animLength[1])
                {
                    if (_descentCount <= 0)
                    {
                        StartEscape();
                    }
                    else
                    {
                        StartMove();
                    }
                }
                goto case PILOT_PHASE.MOVE;
            case PILOT_PHASE.DEATH_START:
            case PILOT_PHASE.DEATH_LOOP:
                if (_phase == PILOT_PHASE.DEATH_START && _time > animLength[2])
                {
                    _phase = PILOT_PHASE.DEATH_LOOP;
                    PlayAnim((int)BAD_PILOT_ANIM.DEATH_LOOP, 0);
                }

                {
                    Vector3 oldPosition = transform.position;
                    // The wreck falls with a 0.125 gravity term and is removed at or below the
                    // center of row 9. If it touches a ground enemy first, it explodes and shakes
                    // the camera.
                    transform.position = _startDeathPosition + _startDeathVelocity * _time + 0.125f * CONST.GRAVITY * _time * _time * CONST.CELL_SIZE.y;
                    SetRotation(transform.position - oldPosition);

                    if (transform.position.y <= PathClass.YToCellCenterY(9))
                    {
                        Destroy(gameObject);
                    }
                    var checkCollider = IsCollisionCircleEnemy(new Circle(new Vector2(transform.position.x - CONST.CELL_RADIUS * 0.2f, transform.position.y), CONST.CELL_RADIUS * 0.4f));
                    if (checkCollider.isExist == true)
                    {
                        Boom.Show(transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true, 0, true);
                        CameraDebug.Shake();
                        Destroy(gameObject);
                    }
                }
                break;
        }
    }

    void StartMove()
    {
        _phase = PILOT_PHASE.MOVE;
        _time = 0;
        PlayAnim((int)BAD_PILOT_ANIM.MODE, 0);
    }

    void StartDescent(int position)
    {
        // Drops infantry with the type-specific chance, otherwise a dog, at the given column.
        var element = (JumpEnemy)Enemies.DescentEnemy(Random.value < (this.GetType() == typeof(Pilot) ? GameLogic.descentParameter.infantryChansePilot : GameLogic.descentParameter.infantryChanseBaron) ? ENEMY_TYPE.INFANTRY : ENEMY_TYPE.DOG);
        element.Appearance(true, position);

        _time = 0;
        PlayAnim((int)BAD_PILOT_ANIM.DESCENT, 0);
        _phase = PILOT_PHASE.DESCENT;
        --_descentCount;
    }

    Vector3 _startEscapePosition = Vector3.zero;
    Vector3 _startEscapeVelocity = Vector3.zero;
    void StartEscape()
    {
        _startEscapePosition = transform.position;
        // Escapes leftward at 1.5 times the move speed.
        _startEscapeVelocity = -1.5f * Vector3.right * _speed * CONST.CELL_SIZE.x;

        _time = 0;
        PlayAnim((int)BAD_PILOT_ANIM.MODE, 0);
        _phase = PILOT_PHASE.ESCAPE;
    }

    Vector3 _startDeathPosition = Vector3.zero;
    Vector3 _startDeathVelocity = Vector3.zero;
    protected override void StartDeath(bool burn)
    {
        base.StartDeath(burn);

        _startDeathPosition = transform.position;
        // The fall starts with the forward speed the pilot had while moving.
        _startDeathVelocity = -Vector3.right * _speed * CONST.CELL_SIZE.x;

        _time = 0;
        _phase = PILOT_PHASE.DEATH_START;
        PlayAnim((int)BAD_PILOT_ANIM.DEATH, 0);

        // Drops not yet made are scored at 80 points each, once: when the pilot is killed, or
        // when it retires if that came first.
        if (!_retireStarted) GameLogic.AddPoints(_descentCount * 80, "KILL DESCENT");
        _descentCount = 0;
    }

    public override void StartRetire()
    {
        base.StartRetire();
        GameLogic.AddPoints(_descentCount * 80, "KILL DESCENT");
    }

    public override  bool CanCollide()
    {
        // Relies on the enum order: phases below DEATH_START count as alive, and ESCAPE is allowed
        // explicitly.
        return base.CanCollide() && (_phase < PILOT_PHASE.DEATH_START || _phase == PILOT_PHASE.ESCAPE);
    }

    public override Box _GetCollider()
    {
        // Alive box: 1.2 radii wide and from -0.2 to 0.9 radii in height. Falling box: narrower,
        // reaching only 0.2 radii ahead of the pilot and set 0.2 radii lower.
        return _phase < PILOT_PHASE.DEATH_START
            ? new Box(new Vector2(transform.position.x - CONST.CELL_RADIUS * 0.6f, transform.position.y - CONST.CELL_RADIUS * 0.2f), new Vector2(transform.position.x + CONST.CELL_RADIUS * 0.6f, transform.position.y + CONST.CELL_RADIUS * 0.9f))
            : new Box(new Vector2(transform.position.x - CONST.CELL_RADIUS * 0.6f, transform.position.y - CONST.CELL_RADIUS * 0.4f), new Vector2(transform.position.x + CONST.CELL_RADIUS * 0.2f, transform.position.y + CONST.CELL_RADIUS * 0.7f));
    }

    protected virtual IntersectResult IsCollisionCircleEnemy(Circle collider)
    {
        IntersectResult result = IntersectResult.noExist;

        // Returns the first hit, checking jump enemies that are not dropping and then plate
        // enemies that can collide.
        foreach (var element in JumpEnemy.all)
        {
            result = element.IsCollision(collider);
            if (element.IsDescent() == false && result.isExist == true)
            {
                return result;
            }
        }
        foreach (var element in PlateEnemy.all)
        {
            result = element.IsCollision(collider);
            if (element.CanCollide() && result.isExist == true)
            {
                return result;
            }
        }

        return IntersectResult.noExist;
    }

    protected void SetRotation(Vector3 velocity)
    {
        // Only leftward motion changes the rotation. The angle is that of the reversed velocity:
        // straight left gives 0°, and (-1,-1) gives atan2(1,1) = 45°.
        if (velocity.x > 0)
        {
            return;
        }
        transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(-velocity.y, -velocity.x) * Mathf.Rad2Deg);
    }
#endregion

    #region SLOWDOWN
    private float[] _animSpeed = null;
    public override bool Slowdown(float time)
    {
        return _phase < PILOT_PHASE.DEATH_START && base.Slowdown(time);
    }

    void SaveDefaultValues()
    {
        // Saves the original animation speeds only once, before the first halving, so repeated
        // slowdowns do not compound and the restore returns the true defaults.
        if (_animSpeed == null)
        {
            _animSpeed = new float[] { anim[animName[(int)BAD_PILOT_ANIM.MODE]].speed, anim[animName[(int)BAD_PILOT_ANIM.DESCENT]].speed };
        }
    }

    protected override void SetSlowdownEffect()
    {
        SaveDefaultValues();
        base.SetSlowdownEffect();
        anim[animName[(int)BAD_PILOT_ANIM.MODE]].speed = _animSpeed[(int)BAD_PILOT_ANIM.MODE] * 0.5f;
        anim[animName[(int)BAD_PILOT_ANIM.DESCENT]].speed = _animSpeed[(int)BAD_PILOT_ANIM.DESCENT] * 0.5f;
    }

    public override void Poison(float time)
    {
        if (_phase < PILOT_PHASE.DEATH_START)
        {
            base.Poison(time);
        }
    }

    protected override void SetDefaultEffect()
    {
        base.SetDefaultEffect();
        if (_animSpeed != null)
        {
            anim[animName[(int)BAD_PILOT_ANIM.MODE]].speed = _animSpeed[(int)BAD_PILOT_ANIM.MODE];
            anim[animName[(int)BAD_PILOT_ANIM.DESCENT]].speed = _animSpeed[(int)BAD_PILOT_ANIM.DESCENT];
        }
    }
    protected override float GetCoef()
    {
        float coef = base.GetCoef();
        if ( _slowdownTime > 0 )
        {
            if ( _phase == PILOT_PHASE.MOVE || _phase == PILOT_PHASE.DESCENT )
            {
                // While slowed, movement in MOVE or DESCENT uses a fixed 0.5 coefficient instead
                // of the base value.
                coef = 0.5f;
            }
        }
        return coef;
    }
    #endregion

    #region LEAF
    public override bool CanEat()
    {
        return base.CanEat() && _phase < PILOT_PHASE.DEATH_START;
    }

    public override void StartEat()
    {
        base.StartEat();
        // Freezes the current animation while the pilot is being eaten.
        anim[animName[_currentAnim]].speed = 0;
    }

    public override void ApplyDamage(float value, bool burn)
    {
        // Damage is ignored when the pilot is dead or being eaten, or when the level has ended and
        // the damage is below DEATH_DAMAGE.
        if( _health <= 0 || _isEating || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE) )
        {
            return;
        }

        // The slowdown state is read before damage so the achievement counts only kills made while
        // the pilot was slowed.
        bool isSlowdown = _health > 0 && !_isEating && _slowdownTime > 0;

        base.ApplyDamage(value, burn);
        if (isSlowdown && _health <= 0)
        {
            APvDZ_Progress.IncParam(ACHIEVEMENT.PILOT_SLOW);
        }
    }
    #endregion
}
