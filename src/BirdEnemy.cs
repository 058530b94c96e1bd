/*
 * Drives a flying enemy that appears at column 13 and flies left, one movement animation cycle at
 * a time. At the end of a cycle it either starts a dive, if it is past column 4.5, or may play a
 * special hover that a Click can cut short, which sends the bird into a fall. PhaseUpdate is a
 * state machine over _phase, and _time is measured against the lengths cached in animLength. A
 * diving bird strikes a fertilizer target at row 4 or row 6. A falling bird dies on the first
 * JumpEnemy or PlateEnemy it touches and triggers an explosion.
 */
using UnityEngine;
using TorreNor;

public class BirdEnemy : BaseEnemy
{
    override protected string[] animName {
        get {
            return _animName;
        }
    }
    /// <summary>
    /// Order matters: several phases index this array, and animLength, by casting _phase to int,
    /// while the fall and death code uses fixed indices 4, 5, 6 and 7.
    /// </summary>
    protected static readonly string[] _animName = new string[8] {"mov", "mov2", "spc_start", "spc_loop", "spc_end", "at", "at_loop", "death"};
    
    /// <summary>
    /// Used as cells per second, since PhaseUpdate multiplies it by CELL_SIZE and Time.deltaTime;
    /// Start scales it by speedScale.
    /// </summary>
    protected float _speed;
    protected BIRD_ENEMY_PHASE _phase = BIRD_ENEMY_PHASE.NO;
    /// <summary>
    /// Counts finished movement cycles, starting at 0; the special hover starts on the cycle whose
    /// count equals _specialNumber.
    /// </summary>
    private int _number;
    public AudioClip specSound;
    /// <summary>
    /// Anchor for the dive and fall curves, which are computed from it and _time rather than by
    /// stepping from the last frame.
    /// </summary>
    Vector3 _startAttackPosition = Vector3.zero;
    /// <summary>
    /// Makes the view check run only once, on the first frame the bird is left of column 11.
    /// </summary>
    private bool wasView;
    /// <summary>
    /// -1 means no special hover, because _number starts at 0 and only grows.
    /// </summary>
    private int _specialNumber = -1;
    /// <summary>
    /// Number of special loop cycles to play before the special end animation.
    /// </summary>
    private int _specialCount = 3;
    /// <summary>
    /// Normal speeds of the movement clips, saved once before slowdown halves them; it stays null
    /// until the first slowdown.
    /// </summary>
    private float[] _animSpeed;
    
    public override void Init() {
        base.Init();
        // A missing clip gets length 0, and later code checks animLength[1] and animLength[2] to
        // skip optional clips.
        animLength = new float[animName.Length];
        for (int i = 0; i < animName.Length; i++) {
            if (anim[animName[i]]) {
                animLength[i] = anim[animName[i]].length;
            } else {
                animLength[i] = 0;
            }
        }
        
        // There is a coin flip between no special hover and a cycle from 4 upward; for example, a
        // second draw of 0.5 gives (int)8.5 + 4 = 12.
        _specialNumber = Random.value >= 0.5f ? -1 : ((int)(Random.value * 17) + 4);
    }
    
    public void Start() {
        _speed *= speedScale;
    }
    
    public override void Appearance() {
        // The random z is overwritten at once, because AddFly re-sorts the list and rewrites z
        // from each transform's place in it.
        transform.position = new Vector3(PathClass.XToCellCenterX(13f), PathClass.YToCellBottomY(0f), -0.5f * Random.value);
        StartMove();
        EnemyDepthSort.AddFly(transform);
    }
    
    public override void OnDestroy() {
        base.OnDestroy();
        // Takes the bird out of the depth list so later sorts no longer move a destroyed
        // transform.
        EnemyDepthSort.RemoveFly(transform);
    }
    
    private void StartMove() {
        _phase = BIRD_ENEMY_PHASE.MOVE;
        _time = 0;
        PlayAnim(0, _time);
    }
    
    /// <summary>
    /// Records the dive's start point and clears the slowdown and poison visuals, since those
    /// effects only apply before the dive.
    /// </summary>
    protected override void StartAttack() {
        base.StartAttack();
        _phase = BIRD_ENEMY_PHASE.ATTACK_START;
        PlayAnim((int)_phase, _time);
        _startAttackPosition = transform.position;
        SetDefaultEffect();
        UnsetPoisonEffect();
    }
    
    /// <summary>
    /// Ignores burn and always passes false; it also resets the tilt left over from the dive or
    /// fall.
    /// </summary>
    protected override void StartDeath(bool burn) {
        base.StartDeath(false);
        _time = 0;
        _phase = BIRD_ENEMY_PHASE.DEATH;
        PlayAnim(7, _time);
        transform.rotation = Quaternion.Euler(Vector3.zero);
        SetDefaultEffect();
        UnsetPoisonEffect();
    }
    
    protected override void PhaseUpdate() {
        // Retiring only interrupts the bird while _phase is MOVE; in every other phase
        // the retire flag waits.
        if (_retireStarted && _phase == BIRD_ENEMY_PHASE.MOVE) {
            StartRetire();
            return;
        }
        
        switch(_phase) {
            case BIRD_ENEMY_PHASE.MOVE:
                // Subtracting the clip length instead of zeroing _time carries the extra time into
                // the next cycle, which keeps the timing smooth.
                if (_time >= animLength[(int)_phase]) {
                    _time -= animLength[(int)_phase];
                    // The attack check only happens at cycle boundaries, so the bird can drift
                    // past column 4.5 before it dives.
                    if (transform.position.x < PathClass.XToCellCenterX(4.5f)) {
                        StartAttack();
                        return;
                    } else {
                        bool special = false;
                        if (animLength[2] > 0) {
                            // The check comes before the increment, so the first cycle is number
                            // 0.
                            special = _number == _specialNumber;
                        }
                        _number++;
                        
                        if (!special) {
                            int anim = 0;
                            // There is a 20% chance per cycle to use the second movement clip, but
                            // only if that clip exists.
                            if (animLength[1] > 0 && Random.value <= 0.2f) {
                                anim = 1;
                            }
                            PlayAnim(anim, _time);
                        } else {
                            _phase = BIRD_ENEMY_PHASE.SPECIAL_START;
                            PlayAnim((int)_phase, _time);
                            PlaySound(specSound);
                        }
                    }
                }
                // Moves the bird left by _speed cells per second times GetCoef. For example, speed
                // 1 at 60 fps gives 1/60 cell per frame, or half that while slowed.
                transform.position -= _speed * Time.deltaTime * CONST.CELL_SIZE.x * Vector3.right * GetCoef();
                
                if (!wasView) {
                    if (transform.position.x < PathClass.XToCellCenterX(11f)) {
                        wasView = true;
                        // If ViewEnemy returns true, the random choice from Init is replaced by
                        // cycle 7; if seven cycles have already passed, the special never happens.
                        if (GameLogic.ViewEnemy(GetType())) {
                            _specialNumber = 7;
                        }
                    }
                }
                break;
            case BIRD_ENEMY_PHASE.SPECIAL_START:
                if (_time >= animLength[(int)_phase]) {
                    _time -= animLength[(int)_phase];
                    _phase = BIRD_ENEMY_PHASE.SPECIAL_LOOP;
                    PlayAnim((int)_phase, _time);
                }
                break;
            case BIRD_ENEMY_PHASE.SPECIAL_LOOP:
                if (_time >= animLength[(int)_phase]) {
                    _time -= animLength[(int)_phase];
                    // With _specialCount starting at 3, the loop plays three times. PlayAnim then
                    // either restarts the loop or starts the end clip.
                    if (--_specialCount <= 0) _phase = BIRD_ENEMY_PHASE.SPECIAL_END;
                    PlayAnim((int)_phase, _time);
                }
                break;
            case BIRD_ENEMY_PHASE.SPECIAL_END:
                if (_time >= animLength[(int)_phase]) {
                    _time -= animLength[(int)_phase];
                    _phase = BIRD_ENEMY_PHASE.MOVE;
                    PlayAnim((int)_phase, _time);
                }
                break;
            case BIRD_ENEMY_PHASE.DEATH:
                // The death animation sinks at half of _speed and removes the bird when the clip
                // ends.
                transform.position -= 0.5f * _speed * Time.deltaTime * CONST.CELL_SIZE.y * Vector3.up;
                if (_time >= animLength[(int)_phase]) {
                    Destroy(gameObject);
                }
                break;
            case BIRD_ENEMY_PHASE.ATTACK_START:
            case BIRD_ENEMY_PHASE.ATTACK_LOOP:
                if (_phase == BIRD_ENEMY_PHASE.ATTACK_START && _time >= animLength[(int)_phase]) {
                    _phase = BIRD_ENEMY_PHASE.ATTACK_LOOP;
                    // The loop clip starts at the time that ran past the end of the start clip.
                    PlayAnim((int)_phase, _time - animLength[(int)BIRD_ENEMY_PHASE.ATTACK_START]);
                }
                float lastY = transform.position.y;
                // Dive curve: x moves 2·t cells left and y drops 4·t³ cells. For example, at t =
                // 0.5 that is 1 cell left and 0.5 cell down; at t = 1 it is 2 left and 4 down.
                transform.position = _startAttackPosition - 2f * (_time * CONST.CELL_SIZE.x * Vector3.right + 2 * _time * _time * _time * CONST.CELL_SIZE.y * Vector3.up);
                Vector3 angles = transform.rotation.eulerAngles;
                angles.z = 60 * _time;
                transform.rotation = Quaternion.Euler(angles);
                
                // Each target fires on the frame the bird crosses the centre of its row going
                // down: row 4 for target 0 and row 6 for target 1. Comparing against the last y
                // means each crossing fires only once.
                if (lastY > PathClass.YToCellCenterY(4f) && transform.position.y <= PathClass.YToCellCenterY(4f)) {
                    if (Fertilizer.CanAttack(0)) Attack(0);
                } else if (lastY > PathClass.YToCellCenterY(6f) && transform.position.y <= PathClass.YToCellCenterY(6f)) {
                    if (Fertilizer.CanAttack(1)) Attack(1);
                }
                
                // A bird that strikes nothing is removed below the centre of row 9.
                if (transform.position.y <= PathClass.YToCellCenterY(9f)) {
                    Destroy(gameObject);
                }
                break;
            case BIRD_ENEMY_PHASE.PREPEAR_FALL:
                // PREPEAR_FALL waits for the length of spc_end, then plays the at clip and the
                // attack sound.
                if (_time >= animLength[4]) {
                    _phase = BIRD_ENEMY_PHASE.START_FALL;
                    _time = 0;
                    PlayAnim(5, 0);
                    PlaySound(ENEMY_SOUND.ATTACK);
                }
                break;
            case BIRD_ENEMY_PHASE.START_FALL:
            case BIRD_ENEMY_PHASE.FALL:
                if (_phase == BIRD_ENEMY_PHASE.START_FALL && _time >= animLength[5]) {
                    _phase = BIRD_ENEMY_PHASE.FALL;
                    PlayAnim(6, 0);
                }
                // Follows the same curve as the dive, starting from where the bird was clicked.
                transform.position = _startAttackPosition - 2f * (_time * CONST.CELL_SIZE.x * Vector3.right + 2 * _time * _time * _time * CONST.CELL_SIZE.y * Vector3.up);
                angles = transform.rotation.eulerAngles;
                angles.z = 60 * _time;
                transform.rotation = Quaternion.Euler(angles);
                if (transform.position.y <= PathClass.YToCellCenterY(9f)) {
                    Destroy(gameObject);
                }
                CheckFallCollision();
                break;
        }
    }
    
    private void Attack(int target) {
        // && binds before ||. At row 4 the bird strikes target 0 if target 1 can't be attacked, or
        // on a coin flip; otherwise it flies on to row 6, where it always strikes. When it
        // strikes, the death animation starts at 0.26 s.
        if (target == 0 && !Fertilizer.CanAttack(1) || target == 1 || Random.value > 0.5f) {
            _time = 0.26f;
            _phase = BIRD_ENEMY_PHASE.DEATH;
            PlayAnim(7, _time);
            transform.rotation = Quaternion.Euler(Vector3.zero);
            Fertilizer.MakeDamage(target);
            PlaySound(ENEMY_SOUND.DEATH);
        }
    }
    
    /// <summary>
    /// Relies on enum order: the fall phases get a small box, the special start and loop get a
    /// larger box that is easier to click, and all other phases get the default box.
    /// </summary>
    public override Box _GetCollider() {
        if (_phase >= BIRD_ENEMY_PHASE.PREPEAR_FALL && _phase <= BIRD_ENEMY_PHASE.FALL) {
            return new Box(new Vector2(transform.position.x - 0.4f * CONST.CELL_RADIUS, transform.position.y - 0.4f * CONST.CELL_RADIUS),
                            new Vector2(transform.position.x + 0.3f * CONST.CELL_RADIUS, transform.position.y + 0.4f * CONST.CELL_RADIUS));
        }
        if (_phase >= BIRD_ENEMY_PHASE.SPECIAL_START && _phase < BIRD_ENEMY_PHASE.SPECIAL_END) {
            return new Box(new Vector2(transform.position.x - 0.8f * CONST.CELL_RADIUS, transform.position.y - 0.4f * CONST.CELL_RADIUS),
                            new Vector2(transform.position.x + 0.8f * CONST.CELL_RADIUS, transform.position.y + 0.8f * CONST.CELL_RADIUS));
        }
        return new Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y - 0.2f * CONST.CELL_RADIUS),
                        new Vector2(transform.position.x + 0.5f * CONST.CELL_RADIUS, transform.position.y + 0.4f * CONST.CELL_RADIUS));
    }
    
    /// <summary>
    /// Returns false from ATTACK_START onward, without calling base.Slowdown.
    /// </summary>
    public override bool Slowdown(float time) {
        // Slowdown is accepted only while the bird flies on, before its dive.
        return _phase < BIRD_ENEMY_PHASE.ATTACK_START && base.Slowdown(time);
    }
    
    public override void Poison(float time) {
        if (_phase < BIRD_ENEMY_PHASE.ATTACK_START) {
            Debug.Log("Poison");
            base.Poison(time);
        }
    }
    
    /// <summary>
    /// Saves the speeds only once, so repeated slowdowns always halve the original speeds and do
    /// not compound.
    /// </summary>
    void SaveDefaultValues() {
        if (_animSpeed == null) {
            if (animLength[1] > 0) {
                _animSpeed = new float[2] {
                    anim[animName[0]].speed,
                    anim[animName[1]].speed
                };
            } else {
                _animSpeed = new float[1] {anim[animName[0]].speed};
            }
        }
    }
    
    protected override void SetSlowdownEffect() {
        SaveDefaultValues();
        base.SetSlowdownEffect();
        anim[animName[0]].speed = _animSpeed[0] * 0.5f;
        if (animLength[1] > 0) {
            anim[animName[1]].speed = _animSpeed[1] * 0.5f;
        }
    }
    protected override void SetDefaultEffect() {
        base.SetDefaultEffect();
        // Nothing is restored if no slowdown ever saved the speeds.
        if (_animSpeed != null) {
            anim[animName[0]].speed = _animSpeed[0];
            if (animLength[1] > 0) {
                anim[animName[1]].speed = _animSpeed[1];
            }
        }
    }
    protected override float GetCoef() {
        float coef = base.GetCoef();
        // While the bird is moving and slowed, the coefficient is forced to 0.5, whatever
        // base.GetCoef returned.
        if (_slowdownTime > 0 && _phase == BIRD_ENEMY_PHASE.MOVE) {
            coef = 0.5f;
        }
        return coef;
    }
    public override bool CanCollide() {
        // Turns off collision from DEATH onward, in enum order.
        return base.CanCollide() && _phase < BIRD_ENEMY_PHASE.DEATH;
    }

    /// <summary>
    /// Returns true only when the click lands inside the bird during the special loop. It then
    /// counts the kill, adds 50 points and starts the fall.
    /// </summary>
    public bool Click(Vector2 position) {
        if (_phase == BIRD_ENEMY_PHASE.SPECIAL_LOOP) {
            if (GetCollider().IsIn(position)) {
                GameLogic.DeathEnemy(GetType(), pointsMul);
                GameLogic.AddPoints(50, "BIRD CLICK");
                StartFall();
                return true;
            }
        }
        
        return false;
    }
    
    void StartFall() {
        _phase = BIRD_ENEMY_PHASE.PREPEAR_FALL;
        _time = 0;
        // Saves the fall curve's start point before the phase begins to use it.
        _startAttackPosition = transform.position;
        PlayAnim(4, 0);
        SetDefaultEffect();
        UnsetPoisonEffect();
    }
    
    /// <summary>
    /// Skips the PREPEAR_FALL wait and starts falling at once from the current position.
    /// </summary>
    public override void StartRetire() {
        Debug.Log("StartRetire");
        _phase = BIRD_ENEMY_PHASE.START_FALL;
        _time = 0;
        PlayAnim(5, 0);
        PlaySound(ENEMY_SOUND.ATTACK);

        _startAttackPosition = transform.position;
        SetDefaultEffect();
        UnsetPoisonEffect();
    }
    
    void CheckFallCollision() {
        // Only the first JumpEnemy that is not descending, or PlateEnemy that can collide, and
        // that touches the bird counts. The bird dies, then every unit returned by Boom.MakeDamage
        // adds one to PRIDE, and the method returns so only one explosion happens.
        foreach (JumpEnemy enemy in JumpEnemy.all) {
            if (!enemy.IsDescent() && CollisionClass.GetIntersect(GetCollider(), enemy.GetCollider()).isExist) {
                _time = 0.26f;
                _phase = BIRD_ENEMY_PHASE.DEATH;
                PlayAnim(7, _time);
                transform.rotation = Quaternion.Euler(Vector3.zero);
                PlaySound(ENEMY_SOUND.DEATH);
                for (int i = Boom.MakeDamage(transform.position, 1f * CONST.CELL_RADIUS, 5.1f, false); i > 0; --i) {
                    APvDZ_Progress.IncParam(ACHIEVEMENT.PRIDE);
                }
                return;
            }
        }
        
        foreach (PlateEnemy enemy in PlateEnemy.all) {
            if (enemy.CanCollide() && CollisionClass.GetIntersect(GetCollider(), enemy.GetCollider()).isExist) {
                _time = 0.26f;
                _phase = BIRD_ENEMY_PHASE.DEATH;
                PlayAnim(7, _time);
                transform.rotation = Quaternion.Euler(Vector3.zero);
                PlaySound(ENEMY_SOUND.DEATH);
                for (int i = Boom.MakeDamage(transform.position, 1f * CONST.CELL_RADIUS, 5.1f, false); i > 0; --i) {
                    APvDZ_Progress.IncParam(ACHIEVEMENT.PRIDE);
                }
                return;
            }
        }
    }
    
    /// <summary>
    /// The bird can be eaten only before its dive.
    /// </summary>
    public override bool CanEat() {
        return base.CanEat() && _phase < BIRD_ENEMY_PHASE.ATTACK_START;
    }
    
    public override void StartEat() {
        base.StartEat();
        // Freezes whichever clip is playing while the bird is being eaten.
        anim[animName[_currentAnim]].speed = 0;
    }
    
    public override void ApplyDamage(float value, bool burn) {
        // Ignores dead or eaten birds. At game end, only damage of at least DEATH_DAMAGE applies.
        if (_health <= 0 || _isEating || GameLogic.isEnd && value < Enemies.DEATH_DAMAGE) return;
        
        // Records whether the bird was diving before the damage, because base.ApplyDamage may
        // change its state.
        bool special = _health > 0 && !_isEating && _phase >= BIRD_ENEMY_PHASE.ATTACK_START && _phase <= BIRD_ENEMY_PHASE.ATTACK_LOOP;
        
        base.ApplyDamage(value, burn);
        
        if (special && _health <= 0) {
            APvDZ_Progress.IncParam(ACHIEVEMENT.NOSEDIVE);
        }
    }
}
