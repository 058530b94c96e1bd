/*
 * Base behaviour for enemies: it keeps a shared registry of live instances, a per-frame update,
 * health and damage, and the timed slowdown, freeze and poison effects. Awake registers the
 * instance, lets the subclass run Init, adds an audio child and resets all effects; OnDestroy
 * takes it out of the registry. Each LateUpdate handles pausing, advances the scaled clock, ticks
 * the effects, runs the subclass phase logic unless the enemy is eating, and then caches the
 * collider that collision queries read. Damage can change the enemy's look once at half health and
 * starts death at zero. Subclasses supply animation names and lengths, phase logic and the clock
 * coefficient.
 */
using UnityEngine;
using System.Collections.Generic;
using TorreNor;

public class BaseEnemy : MonoBehaviour
{
    protected const float SIZE = 0.91f;
    /// <summary>
    /// Registry of every live enemy; SlowdownAll, FreezeAll and PoisonAll walk it, so all enemies
    /// get area effects.
    /// </summary>
    public static List<BaseEnemy> all = new List<BaseEnemy>();
    /// <summary>
    /// Set to the registry size at the moment Add runs, and -1 until then.
    /// </summary>
    protected int _index = -1;
    protected float _health = 0;
    protected float _healthMax = 0;
    protected bool _retireStarted = false;
    protected float[] animLength;
    public Animation anim;
    protected float _curAnimTime = 0.0F;
    protected float _time = 0;
    public SkinnedMeshRenderer smr;
    public SkinnedMeshRenderer[] smrAdd;
    public GameObject slowdownObject;
    public GameObject freezeObject;
    public GameObject freezeDestroyObject;
    public GameObject poisonObject;
    /// <summary>
    /// Looked up from poisonObject on the first UnsetPoisonEffect call, which Awake makes.
    /// </summary>
    ParticleEmitter poisonEmitter = null;
    protected float _slowdownTime = 0;
    protected float _freezeTime = 0;
    protected float _poisonTime = 0;
    public float pointsMul = 1;
    public float speedScale = 1;
    public AudioClip deathSound;
    public AudioClip attackSound;

    protected ZeroZed _audio;

    protected bool _isEating = false;

    public int GetIndex() { return _index; }

    public static void Add(BaseEnemy enemy)
    {
        enemy._index = all.Count;
        all.Add(enemy);
    }

    public static void Remove(BaseEnemy enemy)
    {
        all.Remove(enemy);
    }

    public virtual void Init() { }

    public virtual void Awake()
    {
        // Registration comes first; the effect resets run after Init and AddAudio so both status
        // effects start inactive.
        Add(this);
        Init();
        AddAudio();
        SetDefaultEffect();
        UnsetPoisonEffect();

        // Stops and clears the freeze-end burst so it does not play when the enemy spawns.
        if(freezeDestroyObject != null)
        {
            freezeDestroyObject.transform.particleSystem.Stop();
            freezeDestroyObject.transform.particleSystem.Clear();
        }
    }

    public virtual void OnDestroy()
    {
        Remove(this);
    }

    public virtual void Appearance()
    {
    }

    protected int _currentAnim = -1;
    protected float _currentAnimPos = -1;
    /// <summary>
    /// Box.zero until the first unpaused LateUpdate, and frozen while paused, because only
    /// LateUpdate refreshes it.
    /// </summary>
    protected TorreNor.Box _collider = TorreNor.Box.zero;

    public float health { get { return _health; } }
    public float healthMax { get { return _healthMax; } }

    public TorreNor.Box GetCollider() { return _collider; }
    /// <summary>
    /// Box one CELL_RADIUS wide, centred on x, running from the transform's y up to y +
    /// CELL_RADIUS.
    /// </summary>
    public virtual TorreNor.Box _GetCollider()
    {
        return new TorreNor.Box(new Vector2(transform.position.x - 0.5f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.5f * CONST.CELL_RADIUS, transform.position.y + 1.0f * CONST.CELL_RADIUS));
    }
    public virtual TorreNor.IntersectResult IsCollision(TorreNor.Circle circle)
    { 
        TorreNor.IntersectResult res = TorreNor.IntersectResult.noExist;
        // Eating enemies never report a hit; noExist is returned instead.
        if (CanCollide()) res = TorreNor.CollisionClass.GetIntersect(circle, GetCollider());
        return res;
    }
    public virtual TorreNor.IntersectResult IsCollision(TorreNor.Segment segment)
    { 
        TorreNor.IntersectResult res = TorreNor.IntersectResult.noExist;
        if (CanCollide()) res = TorreNor.CollisionClass.GetIntersect(segment, GetCollider());
        return res;
    }
    public virtual bool CanCollide() { return !_isEating; }

    public virtual bool PumpkinCollide(Node node)
    {
        return false;
    }

    /// <summary>
    /// Death clears all effects, and DeathEnemy reports the enemy's type and points multiplier.
    /// </summary>
    protected virtual void StartDeath(bool burn)
    {
        PlaySound(ENEMY_SOUND.DEATH);
        SetDefaultEffect();
        UnsetPoisonEffect();
        // poisonAch is true only during a poison tick, so any other kind of death resets the
        // poison achievement progress unless the game has ended.
        if(!poisonAch && !GameLogic.isEnd)
        {
            APvDZ_Progress.ResetParam(ACHIEVEMENT.POISON);
        }

        GameLogic.DeathEnemy(GetType(), pointsMul);
    }

    protected virtual void StartAttack()
    {
        PlaySound(ENEMY_SOUND.ATTACK);
    }

    /// <summary>
    /// Counts as a death for GameLogic with the same multiplier, but plays no sound and leaves the
    /// effects as they are.
    /// </summary>
    public virtual void StartRetire()
    {
        _retireStarted = true;
        GameLogic.DeathEnemy(GetType(), pointsMul);
    }

    /// <summary>
    /// PlayAnim and LateUpdate index this array, so subclasses that play animations override it.
    /// </summary>
    protected virtual string[] animName { get { return null; } }

    protected float PlayAnim(int anim, float time)
    {
        return PlayAnim(anim, time, false);
    }
    /// <summary>
    /// Returns the time still left in the clip. With blend set, the clip is not restarted, but the
    /// index is still recorded. Example: a clip of length 2.0 played at time 0.5 returns 1.5.
    /// </summary>
    protected virtual float PlayAnim(int anim, float time, bool blend)
    {
        float timeLeft = 0;
        // A length of zero or less means the clip is missing; the animation is stopped and
        // _currentAnim becomes -1, so the resume after a pause skips it.
        if (animLength[anim] > 0)
        {
            if (!blend)
            {
                this.anim.Play(animName[anim]);
                this.anim[animName[anim]].time = time;
            }

            _currentAnim = anim;
            timeLeft = animLength[anim] - time;
        }
        else
        {
            Debug.LogError("NO ANIMATION: " + animName[anim]);
            this.anim.Stop();
            _currentAnim = -1;
        }
        return timeLeft;
    }

    public virtual void LateUpdate()
    {
        // While paused the enemy clock, effects, phase logic and collider all stay as they were.
        if (GameLogic.isPause)
        {
            // A negative _currentAnimPos means the position is not saved yet, so the save and stop
            // run only once per pause.
            if (anim != null && _currentAnimPos < 0)
            {
                if (_currentAnim >= 0)
                {
                    _currentAnimPos = anim[animName[_currentAnim]].time;
                }
                else
                {
                    _currentAnimPos = 0;
                }
                anim.Stop();
                if (freezeObject && freezeObject.transform.particleSystem.isPlaying)
                {
                    freezeObject.transform.particleSystem.Pause();
                }
            }
            return;
        }
        else
        {
            // On resume the saved clip restarts from its stored time, and the -1 marks that
            // nothing is saved.
            if (anim != null && _currentAnimPos >= 0)
            {
                if (_currentAnim >= 0) PlayAnim(_currentAnim, _currentAnimPos);
                _currentAnimPos = -1;
            }
            // Restarts freeze particles that the pause stopped, but only while the freeze is still
            // running.
            if (freezeObject && _freezeTime > 0 && !freezeObject.transform.particleSystem.isPlaying)
            {
                freezeObject.transform.particleSystem.Play();
            }
        }

        // GetCoef lets a subclass speed up or slow down its own clock; the base gives real time.
        _time += Time.deltaTime * GetCoef();
        UpdateEffect(Time.deltaTime);
        if (!_isEating) PhaseUpdate();

        _collider = _GetCollider();
    }

    protected virtual void PhaseUpdate()
    {

    }

    protected virtual float GetCoef() { return 1.0f; }

    public void ApplyDamage(float value)
    {
        ApplyDamage(value, false);
    }

    public virtual void ApplyDamage(float value, bool burn)
    {
        // Because && binds tighter than ||, once the game ends only hits of at least
        // Enemies.DEATH_DAMAGE still count; dead or eating enemies ignore damage.
        if (_health <= 0 || _isEating || GameLogic.isEnd && value < Enemies.DEATH_DAMAGE) return;

        float preHealth = _health;
        _health -= value;
        // The half-health change fires only on the hit that crosses the line. Example: with
        // healthMax 10, going from 6 to 4 triggers it, but a later hit from 4 to 3 does not. A hit
        // that drops health from above half straight to zero or below only starts death.
        if (_health <= 0)
            StartDeath(burn);
        else if (preHealth > 0.5f * _healthMax && _health <= 0.5f * _healthMax)
            ChangeState();
    }

    protected virtual void ChangeState()
    {
        if (smr != null)
        {
            // Each renderer's mesh is copied before its UVs move, so the shared mesh asset stays
            // untouched. Every UV is shifted right by 0.25 of the texture width.
            Mesh mesh = (Mesh)Instantiate(smr.sharedMesh);
            var uvs = mesh.uv;
            for (int i = 0; i < uvs.Length; i++)
                uvs[i] += Vector2.right * 0.25f;
            mesh.uv = uvs;
            smr.sharedMesh = mesh;
        }

        foreach (var smrA in smrAdd)
        {
            Mesh mesh = (Mesh)Instantiate(smrA.sharedMesh);
            var uvs = mesh.uv;
            for (int i = 0; i < uvs.Length; i++)
                uvs[i] += Vector2.right * 0.25f;
            mesh.uv = uvs;
            smrA.sharedMesh = mesh;
        }
    }

    /// <summary>
    /// Returns how many enemies accepted the effect; frozen enemies and enemies without a slowdown
    /// object refuse it.
    /// </summary>
    public static int SlowdownAll()
    {
        int count = 0;
        foreach (var obj in all)
        {
            if (obj.Slowdown(6.0f))
            {
                ++count;
            }
        }
        return count;
    }

    public static int FreezeAll()
    {
        int count = 0;
        foreach (var obj in all)
        {
            if (obj.Freeze(8.0f))
            {
                ++count;
            }
        }
        return count;
    }

    public static void PoisonAll()
    {
        foreach (var obj in all)
        {
            obj.Poison(10.0f);
        }
    }

    /// <summary>
    /// Freeze only counts down while no slowdown is active, and slowdown or freeze ending calls
    /// SetDefaultEffect, which clears both.
    /// </summary>
    protected virtual void UpdateEffect(float deltaTime)
    {
        if (_slowdownTime > 0)
        {
            _slowdownTime -= deltaTime;
            if (_slowdownTime <= 0)
            {
                SetDefaultEffect();
            }
        }
        else
        {
            if (_freezeTime > 0)
            {
                _freezeTime -= deltaTime;
                if (_freezeTime <= 0)
                {
                    if(freezeDestroyObject != null)
                    {
                        // A burst plays when the freeze ends on its own.
                        freezeDestroyObject.transform.particleSystem.Play();
                    }
                    SetDefaultEffect();
                }
            }
        }
        // Poison runs independently of slowdown and freeze, and the frame on which it runs out
        // still deals damage.
        if (_poisonTime > 0)
        {
            _poisonTime -= deltaTime;
            if (_poisonTime <= 0)
            {
                UnsetPoisonEffect();
            }
            // Sets the static flag only around this tick, so StartDeath can tell a poison kill;
            // the achievement counts only if this tick caused the death. At 0.51 damage per
            // second, a 10-second poison deals about 5.1.
            poisonAch = _health > 0;
            ApplyDamage(0.51f*deltaTime);
            if (poisonAch && _health <= 0)
            {
                APvDZ_Progress.IncParam(ACHIEVEMENT.POISON);
            }
            poisonAch = false;
        }
    }
    private static bool poisonAch = false;
    public virtual bool Slowdown(float time)
    {
        // A new slowdown is refused while frozen. Repeat calls keep the longer of the two times;
        // they do not add up.
        if (time <= 0 || slowdownObject == null || _freezeTime > 0)
            return false;
        if (_slowdownTime <= 0)
        {
            _slowdownTime = time;
            SetSlowdownEffect();
        }
        else
        {
            _slowdownTime = Mathf.Max(_slowdownTime, time);
        }
        return true;
    }

    protected virtual void SetSlowdownEffect()
    {
        slowdownObject.SetActive(true);
    }

    public virtual bool Freeze(float time)
    {
        if (time <= 0 || freezeObject == null)
            return false;
        // The old time is read first because SetDefaultEffect zeroes _freezeTime. Freezing clears
        // any slowdown and restarts the freeze particles, keeping the longer time.
        var prevFreeze = _freezeTime;

        SetDefaultEffect();

        if (prevFreeze <= 0)
        {
            _freezeTime = time;
        }
        else
        {
            _freezeTime = Mathf.Max(prevFreeze, time);
        }
        SetFreezeEffect();
        return true;
    }

    protected virtual void SetFreezeEffect()
    {
        freezeObject.transform.particleSystem.Play();
    }

    public virtual void Poison(float time)
    {
        if (time <= 0 || poisonObject == null)
            return;
        // The emitter is switched on only when poison starts; a repeat call only extends to the
        // longer time.
        if (_poisonTime <= 0)
        {
            _poisonTime = time;
            SetPoisonEffect();
        }
        else
        {
            _poisonTime = Mathf.Max(_poisonTime, time);
        }
    }

    public virtual void SetPoisonEffect()
    {
        poisonEmitter.emit = true;
    }

    public virtual void UnsetPoisonEffect()
    {
        if (poisonObject != null)
        {
            if (poisonEmitter == null)
            {
                poisonEmitter = poisonObject.GetComponent<ParticleEmitter>();
            }
            poisonEmitter.emit = false;
        }
        _poisonTime = 0.0f;
    }

    /// <summary>
    /// Resets slowdown and freeze together, hiding the slowdown object and stopping and clearing
    /// the freeze particles; poison is handled apart.
    /// </summary>
    protected virtual void SetDefaultEffect()
    {
        _slowdownTime = 0;
        if (slowdownObject) slowdownObject.SetActive(false);

        _freezeTime = 0;
        if (freezeObject)
        {
            freezeObject.transform.particleSystem.Stop();
            freezeObject.transform.particleSystem.Clear();
        }
    }

    public virtual int GetY()
    {
        return 0;
    }

    void AddAudio()
    {
        // Sound comes from a child object at the enemy's origin with a linear falloff out to 20
        // units; PlaySound drives it through the ZeroZed component's audio.
        var newObj = new GameObject("Sound");
        newObj.transform.parent = transform;
        newObj.transform.localPosition = Vector3.zero;

        _audio = newObj.AddComponent<ZeroZed>();
        var audioSource = newObj.AddComponent<AudioSource>();

        audioSource.maxDistance = 20.0f;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
    }

    protected void PlaySound(ENEMY_SOUND sound)
    {
        switch (sound)
        {
            case ENEMY_SOUND.DEATH:
                PlaySound(deathSound);
                break;
            case ENEMY_SOUND.ATTACK:
                PlaySound(attackSound);
                break;
        }
    }

    protected void PlaySound(AudioClip clip)
    {
        if (_audio != null && clip != null)
        {
            _audio.audio.clip = clip;
            _audio.audio.Play();
        }
    }

    public virtual bool CanEat()
    {
        return !_isEating && _health >= 0;
    }

    public virtual void StartEat()
    {
        _isEating = true;
    }

}
