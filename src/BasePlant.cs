/*
 * Runs a plant's shooting cycle as a phase state machine timed by its animation clips. Awake calls
 * Init, which sets each phase length and starts the cycle. Every LateUpdate advances _time, and
 * NextPhase runs once a phase's length has passed. NextPhase fires shots as attack phases end,
 * counts down ammo and reload loops, and plays the next clip. Aim and Shot move the machine
 * forward from input. Each spending shot charges points under a new wave number, and ImpactAmmo
 * refunds them once per wave when that wave's ammo hits an enemy. TakeGadget raises ammo, damage
 * and reload speed up to three levels.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasePlant : MonoBehaviour {
	public Transform[] upgrade;
    public const float SIZE = 0.8f;

	public PlantParameter param;
	public Animation anim;
	
	/// <summary>
	/// (int)_phase indexes both param.phaseLength and _animName, so every phase the machine reaches
	/// needs a matching entry.
	/// </summary>
	protected PLANT_PHASE _phase = PLANT_PHASE.NO;
	protected int _attackLoopCount;
	private int _reloadLoopCount;
    
    public UPGRADE_ENTITY upgradeEntity = UPGRADE_ENTITY.FERTILIZER;
	
	protected bool _mustShot;
	/// <summary>
	/// Relative to the plant position: x spans -1.5 to 0.75 cell radii and y spans -0.75 to 1.25.
	/// </summary>
	protected Rect _hitRect = new Rect(-CONST.CELL_RADIUS*1.5f, -CONST.CELL_RADIUS*0.75f, CONST.CELL_RADIUS*2.25f, CONST.CELL_RADIUS*2);
    protected Vector2 _aimPosition = Vector2.zero;
    protected BubleText _buble;

	protected int _wave;
	protected float _time;
	
	protected int _upgradeValue;

    public AudioClip relSound;
    
    public GameObject glow;
    int _gadgetLevel;

    protected bool _canBuble = true;
    
    public BaseAmmo ammo;
    public AmmoInfo ammoInfo;
    public Transform mouth;
    public Transform head_;
    protected float _chargeTime;
    protected float _maxChargeTime;
    protected int _ammoCount;
    protected int _maxAmmoCount;
    
    protected Material mat;
    
    public AudioClip deathSound;
    public AudioClip attackSound;
    protected ZeroZed _audio;
    public GameObject[] gadgets;

    public PLANT_PHASE phase{ get{ return _phase; } }
    
    protected static readonly string[] _animName = {
        "idle", "at_start", "aim_loop", "at", "at_loop", 
        "at_end", "rel_start", "rel_loop", "rel_end", "victory" };
        
    /// <summary>
    /// Waves that have already earned hit points; ImpactAmmo pays at most once per wave number.
    /// </summary>
    List<int> _waves = new List<int>();
    /// <summary>
    /// Clip time saved when the game pauses; -1 means nothing is saved.
    /// </summary>
    float _currentAnimPos = -1;
	
	public virtual void Init(){
		// Attack phases take attackLoopPeriod as their length and speed the clip up to fit: a 0.5
		// s clip with a 0.25 period plays at speed 2. Other phases use their clip length, and
		// phases without a clip keep their configured length.
		for(int i=0; i<10; ++i){
			if(anim[_animName[i]]){
				if(i == (int)PLANT_PHASE.ATTACK_LOOP || i == (int)PLANT_PHASE.ATTACK){
					param.phaseLength[i] = param.attackLoopPeriod;
                    anim[_animName[i]].speed = anim[_animName[i]].length/param.phaseLength[i];
                }else{
					param.phaseLength[i] = anim[_animName[i]].length;
                }
			}
		}

        _ammoCount = param.ammoCount;
		
		AfterUpgrade();
		// Starts the cycle from the initial NO phase.
		NextPhase();
	}

    public void Start(){
        // The damage upgrade cuts reload loops by a per-type amount but never below 1: a Tomato
        // with 3 loops gets max(1, -1) = 1. Types not listed keep their count.
        if(Upgrade.IsAddDamage()){
            int a = 0;
            if(GetType() == typeof(SunflowerAG))
                a = 2;
            else if(GetType() == typeof(Tomato))
                a = 4;
            else if(GetType() == typeof(Corn))
                a = 4;
            else if(GetType() == typeof(Peas))
                a = 2;
            else if(GetType() == typeof(Cucumber))
                a = 4;
            else if(GetType() == typeof(Pumpkin))
                a = 4;
            else if(GetType() == typeof(Pepper))
                a = 4;
            param.reloadLoopCount = Mathf.Max(1, param.reloadLoopCount - a);
        }
    }
	
	public virtual void AfterUpgrade(){
		_upgradeValue = Upgrade.GetValue(upgradeEntity);
	}
	
	public virtual bool HitTest(Vector2 position){
		if(_phase == PLANT_PHASE.VICTORY)
			return false;
		
		// The offset from the plant is tested against _hitRect; a plant in victory never reports a
		// hit.
		Vector2 vector = new Vector2(position.x - transform.position.x, position.y - transform.position.y);
		
		return _hitRect.Contains(vector);
	}
	
	public virtual void Aim(Vector2 position){
		if(_phase == PLANT_PHASE.VICTORY)
			return;
	
		// Aiming works only from idle through the aim phases. Aiming while idle restarts the phase
		// clock and blends into the next phase.
		if(_phase >= PLANT_PHASE.IDLE && _phase <= PLANT_PHASE.AIM_LOOP){
			if(_phase == PLANT_PHASE.IDLE){
				_time = 0;
				NextPhase(true);
			}
		
			Vector2 vector;
			Vector3 pos = transform.position;
			// Aim is measured from one cell radius above the plant.
			vector = new Vector2(pos.x, transform.position.y+CONST.CELL_RADIUS);
			
			// A target counts only if it is at least 1.2 radii to the right and at least 2 radii
			// away (the squared distance is compared with 4R²). Otherwise the previous
			// _aimPosition stays.
			if(position.x - vector.x >= CONST.CELL_RADIUS*1.2f){
				if((position-vector).sqrMagnitude >= 4*CONST.CELL_RADIUS*CONST.CELL_RADIUS){
					_aimPosition = position;
				}
			}
		}
	}

	public virtual void Shot(){
        if(_phase == PLANT_PHASE.VICTORY)
            return;

		// In AIM_LOOP the shot fires at once. In an earlier aim phase it is queued in _mustShot,
		// which NextPhase and UpdatePhase act on when AIM_LOOP is reached or ends.
		if(_phase >= PLANT_PHASE.AIM_START && _phase <= PLANT_PHASE.AIM_LOOP){
			if(_phase == PLANT_PHASE.AIM_LOOP){
				_time = 0;
				NextPhase(true);
			}else{
				_mustShot = true;
			}
		}
        
        // Pressing during a reload shows a short bubble once per cycle, since _canBuble is reset
        // only when the cycle wraps to idle.
        if(_phase >= PLANT_PHASE.RELOAD_START && _phase < PLANT_PHASE.RELOAD_END){
            if(_canBuble){
            _buble = BubleText.Create(transform.position+new Vector3(0.3f, 0.6f), 4, 2.5f);
                _canBuble = false;
            }
            GameLogic.IntroTutorial();
        }
    }
	
	public virtual void Shot(bool quake){
	    Shot();
	}
	
	public BaseAmmo MakeShot(bool spendPoints){
        if(spendPoints){
            // Each spending shot gets a new wave number and is charged per type; Pumpkin is not
            // charged. ImpactAmmo refunds the same amounts. Loop shots from MakeShot() keep this
            // wave.
            _wave += 1;
            if(GetType() == typeof(SunflowerAG))
                GameLogic.AddPoints(-15, "SUNFLOWER SHOT");		
            else if(GetType() == typeof(Tomato))
                GameLogic.AddPoints(-65, "TOMATO SHOT");		
            else if(GetType() == typeof(Corn))
                GameLogic.AddPoints(-200, "CORN SHOT");		
            else if(GetType() == typeof(Peas))
                GameLogic.AddPoints(-20, "PEAS SHOT");		
            else if(GetType() == typeof(Cucumber))
                GameLogic.AddPoints(-65, "CUCUMBER SHOT");		
            else if(GetType() == typeof(Pepper))
                GameLogic.AddPoints(-100, "PEPPER SHOT");		
        }
        return MakeShot();
    }
	
	public virtual BaseAmmo MakeShot(){
        // The projectile spawns at the mouth as a sibling of the plant.
        BaseAmmo ammoObject = (BaseAmmo)Instantiate (ammo);
        ammoObject.transform.position = mouth.position;
        ammoObject.transform.parent = transform.parent;

        if(!(this is Peas)) APvDZ_Progress.ResetParam(ACHIEVEMENT.PEAS_AMMO);
		
		// Gadget bonuses are indexed by level minus one, so levels 1 to 3 read entries 0 to 2.
		if(_gadgetLevel > 0){
		if(GetType() == typeof(SunflowerAG)) ammoObject._damage += CONST.SUNFLOWER_SECRET_ADD_DAMAGE[_gadgetLevel-1];
		else if(GetType() == typeof(Tomato)) ammoObject._damage += CONST.TOMATO_SECRET_ADD_DAMAGE[_gadgetLevel-1];
		else if(GetType() == typeof(Corn)) ammoObject._damage += CONST.CORN_SECRET_ADD_DAMAGE[_gadgetLevel-1];
		else if(GetType() == typeof(Peas)) ammoObject._damage += CONST.PEAS_SECRET_ADD_DAMAGE[_gadgetLevel-1];
		else if(GetType() == typeof(Cucumber)) ammoObject._damage += CONST.CUCUMBER_SECRET_ADD_DAMAGE[_gadgetLevel-1];
		else if(GetType() == typeof(Pumpkin)) ammoObject._damage += CONST.PUMPKIN_SECRET_ADD_DAMAGE[_gadgetLevel-1];
		else if(GetType() == typeof(Pepper)) ammoObject._damage += CONST.PEPPER_SECRET_ADD_DAMAGE[_gadgetLevel-1];
		}

		// Wave and owner let BaseAmmo.Impact call back into ImpactAmmo.
		ammoObject.wave = _wave;
		ammoObject.plant = this;
        
		return ammoObject;
	}
	
	public void ImpactAmmo(int wave){
        // Hits from the same wave, such as loop shots or one projectile striking several enemies,
        // pay only once.
        if(_waves.Contains(wave)){
            return;
        }
    
        _waves.Add(wave);

        if(GetType() == typeof(SunflowerAG))
            GameLogic.AddPoints(15, "SUNFLOWER HIT");
        else if(GetType() == typeof(Tomato))
            GameLogic.AddPoints(65, "TOMATO HIT");
        else if(GetType() == typeof(Corn))
            GameLogic.AddPoints(200, "CORN HIT");
        else if(GetType() == typeof(Peas))
            GameLogic.AddPoints(20, "PEAS HIT");
        else if(GetType() == typeof(Cucumber))
            GameLogic.AddPoints(65, "CUCUMBER HIT");
        else if(GetType() == typeof(Pepper))
            GameLogic.AddPoints(100, "PEPPER HIT");
	}
	
	protected virtual void RotateHead(){ }
	
	public virtual void LateUpdate(){
		// Upgrade visuals are hidden by zero scale until the upgrade value reaches 1 and 2. This
		// runs even during victory.
		if(upgrade != null && upgrade.Length > 0){
			if(_upgradeValue < 1){ 
				if(upgrade[0] != null) upgrade[0].localScale = Vector3.zero;
            }
			if(_upgradeValue < 2){ 
                if(upgrade[1] != null) 
                    upgrade[1].localScale = Vector3.zero;
            }
		}

		if(_phase == PLANT_PHASE.VICTORY)
			return;

        // On pause the clip time is saved once and playback stops. After the pause, the code below
        // replays from the saved time. While the level is starting, pause does not stop animation.
        if(GameLogic.isPause && !GameLogic.isStartingLevel){
            if(_currentAnimPos < 0){
                _currentAnimPos = anim[_animName[(int)_phase]].time;
                anim.Stop();
            }
            return;
        }
        
		RotateHead();
		if(_currentAnimPos >= 0){
            anim.Play( _animName[(int)_phase] );
            anim[_animName[(int)_phase]].time = _currentAnimPos;
            _currentAnimPos = -1;
        }
        
		UpdatePhase();
	}
	
	protected virtual void UpdatePhase(){
		_time += Time.deltaTime;
		// Subtracting rather than zeroing carries the overshoot into the next phase.
		if(_time >= param.phaseLength[(int)_phase]){
			_time -= param.phaseLength[(int)_phase];

			// Leaving idle resets to NO before NextPhase's increment. An AIM_LOOP with no queued
			// shot steps back to AIM_START, so the increment stays in aiming instead of attacking.
			if(_phase == PLANT_PHASE.IDLE){
				_phase = PLANT_PHASE.NO;
			}
		
			if(_phase == PLANT_PHASE.AIM_LOOP){
				if(!_mustShot)
					_phase = PLANT_PHASE.AIM_START;
			}

			NextPhase();
		}
		
		UpdateReload();
	}
	
	protected void UpdateReload(){
		// Total reload time is start + loop length × loop count + end.
		float fullReloadTime = param.phaseLength[(int)PLANT_PHASE.RELOAD_START];
		fullReloadTime += param.phaseLength[(int)PLANT_PHASE.RELOAD_LOOP]*param.reloadLoopCount;
		fullReloadTime += param.phaseLength[(int)PLANT_PHASE.RELOAD_END];
		
		// t is the fraction of the current phase still remaining: 1 when it begins, 0 when it
		// ends.
		float t = (param.phaseLength[(int)_phase]-_time)/param.phaseLength[(int)_phase];
		switch(_phase){
			case PLANT_PHASE.RELOAD_START:
				if(ammoInfo != null)
					ammoInfo.Reload(1f - (1-t)*(param.phaseLength[(int)PLANT_PHASE.RELOAD_START]/fullReloadTime));
			break;
			
			case PLANT_PHASE.RELOAD_LOOP:
				if(ammoInfo != null)
					ammoInfo.Reload((param.phaseLength[(int)PLANT_PHASE.RELOAD_END]+(_reloadLoopCount+t-1)*param.phaseLength[(int)PLANT_PHASE.RELOAD_LOOP])/fullReloadTime);
			break;
			
			case PLANT_PHASE.RELOAD_END:
				if(ammoInfo != null)
					ammoInfo.Reload(t*param.phaseLength[(int)PLANT_PHASE.RELOAD_END]/fullReloadTime);
			break;
		}
	}
	
	private void NextPhase(){ NextPhase(false); }
	
	protected virtual void NextPhase(bool blend){
		switch(_phase){
			//после атаки
			case PLANT_PHASE.ATTACK:
				// With loops configured the counter is set. Without loops the phase jumps to
				// ATTACK_LOOP, so the increment skips the loop. Each attack spends one ammo and
				// charges points.
				if(param.attackLoopCount > 0)
					_attackLoopCount = param.attackLoopCount;
				else
					_phase = PLANT_PHASE.ATTACK_LOOP;
                //dec ammo count
                _ammoCount--;
                if(ammoInfo != null)
                    ammoInfo.SetInfo(_ammoCount, param.ammoCount);
			
				_mustShot = false;
				MakeShot(true);
			break;
	
			//цикл атаки
			case PLANT_PHASE.ATTACK_LOOP:
				// Remaining loops return to ATTACK so the increment re-enters the loop. Loop shots
				// cost no points and share the attack's wave.
				if(--_attackLoopCount > 0)
					_phase = PLANT_PHASE.ATTACK;
				MakeShot();
			break;
	
			//начало перезарядки	
			case PLANT_PHASE.RELOAD_START:
                // With no loops, or while the reload bonus is active, the phase jumps to
                // RELOAD_LOOP so the increment passes the loop.
                if(param.reloadLoopCount > 0 && !Bonuses.isReload)
                    _reloadLoopCount = param.reloadLoopCount;
                else {
					_phase = PLANT_PHASE.RELOAD_LOOP;
                }
			break;

			//цикл перезарядки
			case PLANT_PHASE.RELOAD_LOOP:
                // The reload bonus also cuts off remaining loops, and the bubble is hidden once
                // looping ends.
                if(--_reloadLoopCount > 0 && !Bonuses.isReload)
                    _phase = PLANT_PHASE.RELOAD_START;
                else if(_buble != null){
                    _buble.Hide();
                }
			break;

			//конец перезарядки
			case PLANT_PHASE.RELOAD_END:
                if(ammoInfo != null)
                    ammoInfo.SetInfo(param.ammoCount, param.ammoCount);
				//перезарядка
                break;
		}
		
		// Every path advances one phase. Wrapping at VICTORY returns to idle with full ammo and
		// allows the bubble again.
		_phase += 1;
		if(_phase == PLANT_PHASE.VICTORY){
			_phase = PLANT_PHASE.IDLE;
            _ammoCount = param.ammoCount;
            _canBuble = true;
        }
				
		// Arriving at reload with ammo left skips back to idle. Only an empty plant reloads, with
		// sound, a long bubble on locations below 5, and a full bar.
		if(_phase == PLANT_PHASE.RELOAD_START){
			if(_ammoCount > 0){
				_phase = PLANT_PHASE.IDLE;
			}else{
				PlaySound(relSound);
				if(GameLogic.levelLocationNumber < 5){
				    _buble = BubleText.Create(transform.position+new Vector3(0.3f, 0.6f), 4, 15f);
                    _canBuble = false;
                }
				if(ammoInfo != null)
					ammoInfo.Reload(1);
			}
		}
		
		// A queued shot passes through AIM_LOOP straight into the attack without playing its clip.
		if(_phase == PLANT_PHASE.AIM_LOOP && _mustShot){
			_mustShot = false;
			NextPhase();
			return;
		}

		// Zero-length phases are skipped recursively, keeping the blend flag.
		if(param.phaseLength[(int)_phase] <= 0){
			NextPhase(blend);
		}else{
				
		if(blend){
			// The crossfade lasts an eighth of the clip length scaled by its speed.
			anim.CrossFade(_animName[(int)_phase], anim[_animName[(int)_phase]].speed*anim[_animName[(int)_phase]].length*0.125f);
		}else{
			anim.Play( _animName[(int)_phase] );
        }
        
		// Leftover _time seeks into the clip so the animation matches the carried-over phase time.
		anim[_animName[(int)_phase]].time = _time*anim[_animName[(int)_phase]].speed;
		}
	}

	/// <summary>
	/// Forces RELOAD_START directly, bypassing the ammo check and the bar update done in NextPhase.
	/// </summary>
	public virtual void StartReload(){
		_phase = PLANT_PHASE.RELOAD_START;
		_time = 0;
		anim.Play( _animName[(int)_phase] );
		PlaySound(relSound);
	}
	
	public virtual void ShowAim(){
		if(_phase != PLANT_PHASE.AIM_LOOP)
			return;
	}
	
	public virtual void SetInfo(){
        if(ammoInfo != null)
		    ammoInfo.SetInfo(param.ammoCount, param.ammoCount);
    }
	
	public virtual void Awake(){
        transform.localScale = Vector3.one*CONST.CHARACTER_SIZE_MULTIPLIER*SIZE;
        // Hooked to post-render and removed in OnDestroy; the two must stay paired.
        CameraDebug.onPostRenderCallback += ShowAim;
        Init();
        
        if(ammoInfo != null)
            ammoInfo.SetInfo(0, 0);
	}

    public void TakeGadget(){
		// Three levels at most, matching the gadgets prefabs and CONST arrays read at level minus
		// one.
		if(_gadgetLevel >= 3)
		    return;
		
		++_gadgetLevel;

		Destroy(glow);
		glow = null;

		if( glow == null ){
			// The old glow is replaced by the prefab for the new level, parented to the plant;
			// Pumpkin sits higher and at 1.25 scale.
			glow = (GameObject)Instantiate( gadgets[_gadgetLevel-1] );
			glow.transform.parent = transform;
			glow.transform.localPosition = new Vector3(0, -0.2f, 0.2f);
			if(GetType() == typeof(Pumpkin)){
			    glow.transform.localPosition = new Vector3(0, 0.2f, 0.2f);
			    glow.transform.localScale = Vector3.one*1.25f;
            }
		}

		// Per type, a gadget adds ammo and removes reload loops; Pumpkin only loses loops.
		if(GetType() == typeof(SunflowerAG)){
			param.ammoCount += CONST.SUNFLOWER_SECRET_ADD_AMMO[_gadgetLevel-1];
			param.reloadLoopCount -= CONST.SUNFLOWER_SECRET_SAVING_CHARGE_COUNT[_gadgetLevel-1];
		}else if(GetType() == typeof(Tomato)){
			param.ammoCount += CONST.TOMATO_SECRET_ADD_AMMO[_gadgetLevel-1];
			param.reloadLoopCount -= CONST.TOMATO_SECRET_SAVING_CHARGE_COUNT[_gadgetLevel-1];
		}else if(GetType() == typeof(Corn)){
			param.ammoCount += CONST.CORN_SECRET_ADD_AMMO[_gadgetLevel-1];
			param.reloadLoopCount -= CONST.CORN_SECRET_SAVING_CHARGE_COUNT[_gadgetLevel-1];
		}else if(GetType() == typeof(Peas)){
			param.ammoCount += CONST.PEAS_SECRET_ADD_AMMO[_gadgetLevel-1];
			param.reloadLoopCount -= CONST.PEAS_SECRET_SAVING_CHARGE_COUNT[_gadgetLevel-1];
		}else if(GetType() == typeof(Cucumber)){
			param.ammoCount += CONST.CUCUMBER_SECRET_ADD_AMMO[_gadgetLevel-1];
			param.reloadLoopCount -= CONST.CUCUMBER_SECRET_SAVING_CHARGE_COUNT[_gadgetLevel-1];
		}else if(GetType() == typeof(Pumpkin)){
			param.reloadLoopCount -= CONST.PUMPKIN_SECRET_SAVING_CHARGE_COUNT[_gadgetLevel-1];
		}else if(GetType() == typeof(Pepper)){
			param.ammoCount += CONST.PEPPER_SECRET_ADD_AMMO[_gadgetLevel-1];
			param.reloadLoopCount -= CONST.PEPPER_SECRET_SAVING_CHARGE_COUNT[_gadgetLevel-1];
		}
		// The magazine refills to the new capacity at once.
		_ammoCount = param.ammoCount;
		
		// A count above 128 or exactly 0 is reset to 1.
		if(param.reloadLoopCount > 128 || param.reloadLoopCount == 0) param.reloadLoopCount = 1;
		_reloadLoopCount = param.reloadLoopCount;

        // The bar is refreshed only outside reload, so it does not overwrite the reload progress
        // shown there.
        if(_phase < PLANT_PHASE.RELOAD_START || _phase > PLANT_PHASE.RELOAD_END)
            if(ammoInfo != null)
            	ammoInfo.SetInfo(_ammoCount, param.ammoCount);		
	}
	
	public int GetGadgetLevel(){
		return _gadgetLevel;
	}
	
	public virtual void OnDestroy(){
		CameraDebug.onPostRenderCallback -= ShowAim;
	}
	
	protected virtual void InitParameters(){
		// Narrower area: x spans -1 to 0.5 cell radii and y spans -0.5 to 1.
		_hitRect = new Rect(-CONST.CELL_RADIUS*1f, -CONST.CELL_RADIUS*0.5f, CONST.CELL_RADIUS*1.5f, CONST.CELL_RADIUS*1.5f);
	}
	
	public virtual void ShowTraectory(){
	}
	
	public virtual void Victory(){
	    // Victory halts the cycle: LateUpdate returns before updating phases, and HitTest, Aim and
	    // Shot ignore input.
	    _phase = PLANT_PHASE.VICTORY;
		anim.Play(_animName[(int)PLANT_PHASE.VICTORY]);
		if(_buble != null){
            _buble.Hide();
		}
		if(ammoInfo != null)
			ammoInfo.SetInfo(0, 0);
	}

    void AddAudio(){
        // Audio is added lazily as a child object with linear rolloff out to distance 20.
        GameObject temp = new GameObject("Sound");
        temp.transform.parent = transform;
        temp.transform.localPosition = Vector3.zero;
        _audio = temp.AddComponent<ZeroZed>();
        AudioSource audioSource = temp.AddComponent<AudioSource>();
        audioSource.maxDistance = 20;
        audioSource.rolloffMode = AudioRolloffMode.Linear;
    }
    
    protected void PlaySound(AudioClip clip){
        if(_audio == null)
            AddAudio();
        // A null clip plays nothing, but the audio child is still created.
        if(clip != null){
            _audio.audio.clip = clip;
            _audio.audio.Play();
        }
    }
}
