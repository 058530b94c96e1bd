/*
 * Drives a bomber that enters at column -1, mirrored on x, and flies right. At one column chosen
 * in Init it drops a CarrotBox enemy; after the drop animation it escapes upward along a curve, or
 * it is removed past column 13. PhaseUpdate switches on _phase, with _time reset at each phase
 * start. Death follows a falling arc and ends below row 9. The bomber never collides, cannot be
 * eaten, and accepts slowdown and poison only before escaping.
 */
using UnityEngine;
using TorreNor;

public class CarrotBomber : BaseEnemy
{
    override protected string[] animName { get {
            return _animName;
        }
    }
    protected static readonly string[] _animName = new string[] { "mov", "at", "death", "death_loop"};
    
    protected float _speed;
    protected BOMBER_PHASE _phase = BOMBER_PHASE.NO;
    private int _descentCount;
    private int d_num = -1;
    private float[] _animSpeed;
    
    /// <summary>
    /// Marks which drop slots, from 0 to 5, release a box; Init marks exactly _descentCount of
    /// them.
    /// </summary>
    bool[] descentPosition = new bool[6];
    /// <summary>
    /// Start point and velocity of the escape curve, which is computed from _time.
    /// </summary>
    Vector3 _startEscapePosition = Vector3.zero, _startEscapeVelocity = Vector3.zero;
    Vector3 _startDeathPosition = Vector3.zero, _startDeathVelocity = Vector3.zero;
    private bool wasView;
    public CARROT_BOX_TYPE boxType;
    
    public override void Init() {
        base.Init();
        animLength = new float[4];
        for (int i = 0; i < 4; i++) {
            // A missing clip is stored with length 0.
            if(anim[_animName[i]]) {
                animLength[i] = anim[_animName[i]].length;
            } else {
                animLength[i] = 0f;
            }
        }
        _descentCount = 1;
        for(int i = 0; i < _descentCount; ) {
            // Mathf.Min keeps index 5 in range when Random.value is 1. Only 4 or 5 are accepted,
            // so the loop retries until it draws one of those.
            int num = Mathf.Min((int) (Random.value * 6), 5);
            if (!descentPosition[num] && num > 3) {
                descentPosition[num] = true;
                i++;
            }
        }
        // Health and speed are fixed here for every bomber.
        _healthMax = _health = 5;
        _speed = 1.75f;
    }
    
    public override void Appearance() {
        // Starts off screen to the left; the negative x scale mirrors the sprite to face its
        // rightward flight.
        transform.position = new Vector3(PathClass.XToCellCenterX(-1f), PathClass.YToCellBottomY(0f), 0.05f);
        transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER;
        Vector3 scale = transform.localScale;
        scale.x *= -1f;
        transform.localScale = scale;
        StartMove();
        EnemyDepthSort.AddFly(transform);
    }
    
    public override void OnDestroy() {
        base.OnDestroy();
        EnemyDepthSort.RemoveFly(transform);
    }
    
    
    protected override void PhaseUpdate() {
        switch(_phase) {
            case BOMBER_PHASE.MOVE:
            case BOMBER_PHASE.DESCENT:
                // After the drop clip ends, the bomber escapes if no drops remain; with one drop,
                // that always happens.
                if (_phase == BOMBER_PHASE.DESCENT && _time > animLength[1]) {
                    if (_descentCount <= 0) {
                        StartEscape();
                    } else {
                        StartMove();
                    }
                }
                transform.position += _speed * Time.deltaTime * CONST.CELL_SIZE.x * Vector3.right * GetCoef();
                if (transform.position.x > PathClass.XToCellCenterX(13)) {
                    Destroy(gameObject);
                }
                // d_num starts at -1. While x is between column centres d_num + 4.25 and d_num +
                // 5.25, it steps d_num forward and drops if that slot is marked. For example, slot
                // 4 is checked near column 7.25 and slot 5 near column 8.25.
                if (transform.position.x > PathClass.XToCellCenterX(d_num + 4 + 0.25f)) {
                    if (transform.position.x < PathClass.XToCellCenterX(d_num + 4 + 1.25f) && d_num < 5) {
                        if (descentPosition[++d_num]) {
                            StartDescent(d_num);
                        }
                    }
                }
                
                if (!wasView) {
                    // The bomber enters left of column 11 and moves right, so this fires on its
                    // first moving frame.
                    if (transform.position.x < PathClass.XToCellCenterX(11f)) {
                        wasView = true;
                        GameLogic.ViewEnemy(GetType());
                    }
                }
                break;
            case BOMBER_PHASE.ESCAPE:
                Vector3 last = transform.position;
                // The escape runs at 1.5 times the flying speed and leaves once y reaches the
                // centre of row -2, above the field.
                transform.position = _startEscapePosition + _startEscapeVelocity * _time - 0.05f * CONST.GRAVITY * _time * _time * CONST.CELL_SIZE.y;
                // The rotation follows the motion of the last frame.
                SetRotation(transform.position - last);
                if (transform.position.y >= PathClass.YToCellCenterY(-2)) {
                    Destroy(gameObject);
                }
                break;
            case BOMBER_PHASE.DEATH_START:
            case BOMBER_PHASE.DEATH_LOOP:
                if (_phase == BOMBER_PHASE.DEATH_START && _time > animLength[2]) {
                    _phase = BOMBER_PHASE.DEATH_LOOP;
                    PlayAnim(3, 0);
                }
                last = transform.position;
                // Starts moving left at _speed cells per second, and the 0.125 gravity term bends
                // the path down until the bomber is below row 9.
                transform.position = _startDeathPosition + _startDeathVelocity * _time + 0.125f * CONST.GRAVITY * _time * _time * CONST.CELL_SIZE.y;
                SetRotation(transform.position - last);
                
                if (transform.position.y <= PathClass.YToCellCenterY(9f)) {
                    Destroy(gameObject);
                }
                
                // IsCollisionCircleEnemy reports no hit in this class, so this explosion only runs
                // where an override reports one.
                if (IsCollisionCircleEnemy(new Circle(new Vector2(transform.position.x - 0.2f * CONST.CELL_RADIUS, transform.position.y), 0.4f * CONST.CELL_RADIUS)).isExist) {
                    Boom.Show(transform.position, 1.3f * CONST.CELL_RADIUS, 5.1f, true, 0, true);
                    CameraDebug.Shake();
                    Destroy(gameObject);
                }
                break;
        }
    }
    
    private void StartMove() {
        _phase = BOMBER_PHASE.MOVE;
        _time = 0;
        PlayAnim(0, _time);
    }
    
    private void StartDescent(int position) {
        // The spawned enemy is cast to both JumpEnemy and CarrotBox and gets this bomber's
        // boxType.
        JumpEnemy descentEnemy = (JumpEnemy) Enemies.DescentEnemy(ENEMY_TYPE.PILOT_GOOD);
        descentEnemy.Appearance(true, position);
        (descentEnemy as CarrotBox).boxType = boxType;
        _time = 0;
        PlayAnim(1, _time);
        _phase = BOMBER_PHASE.DESCENT;
        _descentCount--;
    }
    private void StartEscape() {
        _startEscapePosition = transform.position;
        // The escape velocity points right at 1.5 times _speed, in cells per second.
        _startEscapeVelocity = 1.5f * Vector3.right * _speed * CONST.CELL_SIZE.x;
        _time = 0;
        PlayAnim(0, _time);
        _phase = BOMBER_PHASE.ESCAPE;
    }
    
    protected override void StartDeath(bool burn) {
        base.StartDeath(burn);
        _startDeathPosition = transform.position;
        // The death arc starts moving left at the bomber's own speed.
        _startDeathVelocity = -Vector3.right * _speed * CONST.CELL_SIZE.x;
        _time = 0;
        _phase = BOMBER_PHASE.DEATH_START;
        PlayAnim(2, _time);
    }
    
    public override bool CanCollide() {
        return false;
    }
    
    public override Box _GetCollider() {
        // Phases before ESCAPE in enum order, which are flying and dropping, use a taller box.
        if (_phase < BOMBER_PHASE.ESCAPE) {
            return new Box(new Vector2(transform.position.x - 0.6f * CONST.CELL_RADIUS, transform.position.y - 0.2f * CONST.CELL_RADIUS),
                            new Vector2(transform.position.x + 0.6f * CONST.CELL_RADIUS, transform.position.y + 0.9f * CONST.CELL_RADIUS));
        }
        return new Box(new Vector2(transform.position.x - 0.6f * CONST.CELL_RADIUS, transform.position.y - 0.4f * CONST.CELL_RADIUS),
                        new Vector2(transform.position.x + 0.2f * CONST.CELL_RADIUS, transform.position.y + 0.7f * CONST.CELL_RADIUS));
    }
    
    virtual protected IntersectResult IsCollisionCircleEnemy(Circle collider) {
        return IntersectResult.noExist;
    }
    
    protected void SetRotation(Vector3 velocity) {
        // Skips any frame with positive x motion, so only leftward or vertical motion tilts the
        // sprite.
        if (velocity.x > 0) return;
        // Points the sprite along the reversed velocity, in degrees.
        transform.eulerAngles = new Vector3(0, 0, Mathf.Rad2Deg * Mathf.Atan2(-velocity.y, -velocity.x));
    }
    
    public override bool Slowdown(float time) {
        // Returns false from ESCAPE onward, without calling base.Slowdown.
        return _phase < BOMBER_PHASE.ESCAPE && base.Slowdown(time);
    }

    void SaveDefaultValues() {
        // Saves the speeds only once, so repeated slowdowns halve the original values rather than
        // compounding.
        if (_animSpeed == null) {
            _animSpeed = new float[2] {
                anim[animName[0]].speed,
                anim[animName[1]].speed
            };
        }
    }
    
    protected override void SetSlowdownEffect() {
        SaveDefaultValues();
        base.SetSlowdownEffect();
        anim[animName[0]].speed = _animSpeed[0] * 0.5f;
        anim[animName[1]].speed = _animSpeed[1] * 0.5f;
    }

    
    public override void Poison(float time) {
        if (_phase < BOMBER_PHASE.ESCAPE) {
            base.Poison(time);
        }
    }
    
    protected override void SetDefaultEffect() {
        base.SetDefaultEffect();
        if (_animSpeed != null) {
            anim[animName[0]].speed = _animSpeed[0];
            anim[animName[1]].speed = _animSpeed[1];
        }
    }
    
    protected override float GetCoef() {
        float coef = base.GetCoef();
        if (_slowdownTime > 0) {
            // While the bomber is flying or dropping and slowed, its speed is forced to half.
            if (_phase == BOMBER_PHASE.MOVE || _phase == BOMBER_PHASE.DESCENT) {
                coef = 0.5f;
            }
        }
        return coef;
    }
    
    public override bool CanEat() {
        return false;
    }
    
    public override void StartEat() {
        base.StartEat();
        // Freezes whichever clip is playing.
        anim[animName[_currentAnim]].speed = 0;
    }
    
    public override void ApplyDamage(float value, bool burn) {
        // Ignores dead or eaten bombers. At game end, only damage of at least DEATH_DAMAGE
        // applies.
        if (_health <= 0 || _isEating || GameLogic.isEnd && value < Enemies.DEATH_DAMAGE) return;
        
        // If this hit kills a bomber that was slowed before it, the PILOT_SLOW count goes up.
        bool special = _health > 0 && !_isEating && _slowdownTime > 0;
        
        base.ApplyDamage(value, burn);
        
        if (special && _health <= 0) {
            APvDZ_Progress.IncParam(ACHIEVEMENT.PILOT_SLOW);
        }
    }
}
