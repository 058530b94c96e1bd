/*
 * A helper frog that appears on a free node, idles, can be tapped while idling to catch an edible
 * enemy with its tongue, and in other phases spits a Bonus and leaves. LateUpdate advances _time
 * and, when the current phase's length runs out, NextPhase handles the ending phase and then steps
 * _phase by one, so the FROG_PHASE order sets the sequence and (int)_phase indexes animName and
 * animLength. Press and StartSpecial jump the machine to SPECIAL_START; pausing stops the clip and
 * resumes it from the same point.
 */
using UnityEngine;
using System.Collections.Generic;

public class Frog : InputElementBase {
	
	public Animation anim;
	public Bonus bonusPrefab;
	public Transform mouth;
	public Transform tongue;

	private float[] animLength;
	private float _time;
	
	private FROG_PHASE _phase=FROG_PHASE.NO;
	
	private string[] animName = new string[] {"jump_start",	"idle", "idle2",	"idle3",	"spc_start",	"spc_loop",	"spc_end",		"spc_loop2",	"spit",	"spit_end",	"jump_end",	"victory"};
	
	/// <summary>
	/// Number of live frogs, raised in Awake and lowered in OnDestroy.
	/// </summary>
	private static int _Count;
	public static int Count {
		get { return _Count; }
	}
	
	private int _visibleCount=5;
	private int _chewCount=1;

	private Node node;
	
	public AudioClip jumpSound;
	public AudioClip attackSound;
	public AudioClip chewSound;
	public AudioClip splitSound;
	
	public override void Awake () {
		base.Awake ();
		Init();
		_Count++;
		transform.localScale *= CONST.CHARACTER_SIZE_MULTIPLIER;
		PlayAnim((int)FROG_PHASE.IDLE_1, 0);
	}
	
	public override void OnDestroy () {
		base.OnDestroy ();
		_Count--;
	}
	
	public void Appearance () {
		NextPhase();
	}
	
	public void Init () {
		animLength = new float[(int)FROG_PHASE.ALL];
		for (int i=0;i<(int)FROG_PHASE.ALL;i++) 
			if (anim[animName[i]]) animLength[i] = anim[animName[i]].length; else animLength[i] = 0;
		AddAudio();
	}

    private ZeroZed _audio;
	
	protected float _curAnimTime;
	protected int _currentAnim = -1;
	protected float _currentAnimPos = -1;
	
	private BaseEnemy _targetEnemy;
	private Vector3 _targetEnemyScale;
	private Vector2 _target;
	
	public void LateUpdate () {
		if (GameLogic.isPause) {
			// On the first paused frame the clip time is saved once (the < 0 guard) and the clip
			// stopped; the first unpaused frame replays from that point.
			if (anim!=null && _currentAnimPos<0) {
				if (_currentAnim>=0) _currentAnimPos = anim[animName[_currentAnim]].time;
				else _currentAnimPos = 0;
				anim.Stop();
			}
			return;
		}
		if (anim!=null && _currentAnimPos>=0) {
			PlayAnim(_currentAnim, _currentAnimPos);
			_currentAnimPos = -1;
		}
		_time+=Time.deltaTime;

		// Overflow time carries into the next phase so phase timing does not drift with frame
		// rate.
		if (_time>=animLength[_currentAnim]) {
			_time-=animLength[_currentAnim];
			NextPhase();
		}
		
		if (_phase==FROG_PHASE.SPECIAL_LOOP) {
			var range = _target - (Vector2)mouth.position;
			// d runs from 0 to 1 over the loop; d·(1−d) makes the tongue grow to its peak at d =
			// 0.5 and then retract.
			var d = _time/animLength[_currentAnim];
			tongue.localScale = new Vector3(0.54f,1,d*(1-d)*range.magnitude*15)/CONST.CHARACTER_SIZE_MULTIPLIER;
			tongue.position = mouth.position;
			tongue.eulerAngles = new Vector3(Mathf.Atan2(range.y, range.x)*Mathf.Rad2Deg, 270, 90);
			
			if(d>0.5f) {
				// In the second half d becomes 4d(1−d), falling from 1 to 0; e.g. d = 0.75 gives
				// 0.75, placing the enemy three quarters of the way from the mouth to the catch
				// point at 0.75 of its scale.
				d = d*(1-d)*4;
				
				_targetEnemy.transform.position = ((Vector3)_target + 
					Vector3.up*(_targetEnemy.transform.position.y - _targetEnemy.GetCollider().center.y)
				)*d
				+ (1-d)*mouth.position;
				_targetEnemy.transform.localScale = _targetEnemyScale*d;
			}
			
		} else tongue.localScale = Vector3.zero;
	}
	
	private void NextPhase () {
		switch (_phase) {
		case FROG_PHASE.JUMP_START:
			GameLogic.ViewEnemy(GetType());
			break;
		case FROG_PHASE.IDLE_1:
			// _visibleCount starts at 5, so on the fifth idle end the phase is set to SPIT_END and
			// the step below moves past it.
			_visibleCount--;
			// Min(Random.value*6, 2) truncates to 0 or 1 with chance 1/6 each and to 2 with chance
			// 4/6, and the _phase++ below adds one.
			if (_visibleCount>0) _phase = (FROG_PHASE)(int)Mathf.Min(Random.value*6, 2)+1-1;
			else _phase = FROG_PHASE.SPIT_END;
			break;
		case FROG_PHASE.IDLE_2:
			_visibleCount--;
			if (_visibleCount>0) _phase = (FROG_PHASE)(int)Mathf.Min(Random.value*6, 2)+1-1;
			else _phase = FROG_PHASE.SPIT_END;
			break;
		case FROG_PHASE.IDLE_3:
			_visibleCount--;
			if (_visibleCount>0) _phase = (FROG_PHASE)(int)Mathf.Min(Random.value*6, 2)+1-1;
			else _phase = FROG_PHASE.SPIT_END;
			break;
		case FROG_PHASE.SPECIAL_START:
			_target = _targetEnemy.GetCollider().center;
			break;
		case FROG_PHASE.SPECIAL_LOOP:
			GameLogic.DeathEnemy(_targetEnemy.GetType(), _targetEnemy.pointsMul);
			Destroy(_targetEnemy.gameObject);
			_targetEnemy = null;
			break;
		case FROG_PHASE.SPECIAL_END:
			break;
		
		case FROG_PHASE.CHEW_LOOP:
			_chewCount--;
			// Stepping back one before _phase++ replays CHEW_LOOP; with _chewCount at 1 it plays
			// once and the count is reset for the next meal.
			if (_chewCount>0) _phase = (FROG_PHASE)((int)_phase-1);
			else _chewCount = 1;
			break;
			
		case FROG_PHASE.SPIT_START:
			Bonus b = (Bonus)Instantiate(bonusPrefab);
			Vector3 translation = mouth.position + 0.2f*Vector3.forward; translation.z = -7.3f;
			b.transform.position = translation;
			b.transform.parent = transform.parent;
			b.startSpeed = CONST.CELL_SIZE.y * 7.3f;
			break;
		case FROG_PHASE.SPIT_END:
			break;
				
		case FROG_PHASE.JUMP_END:
			Destroy(gameObject);
			// Returns before _phase++ because the frog is gone; the node is freed for later frogs.
			if (node!=null) node.isBusy = false;
			return;
			
		case FROG_PHASE.VICTORY:
			_phase = FROG_PHASE.JUMP_END;
			break;
		}
		_phase++;
		// Start nodes are free nodes with y 5 or 6 and x 3 to 10.
		if (_phase==FROG_PHASE.JUMP_START && Node.all!=null) {
			var startNodes = new List<Node>();
			foreach (var nd in Node.all) {
				if (nd.y==5 || nd.y==6) {
					if (nd.x>2 && nd.x<11 && !nd.isBusy) {
						startNodes.Add(nd);
					}
				}
			}
			
			if (startNodes.Count==0) {
				Debug.LogError("FROG: No position");
				Destroy (gameObject);
				return;
			}
			node = startNodes[(int)(Random.value*startNodes.Count)];
			
			node.isBusy = true;
			transform.position = PathClass.NodeToCellBottom(node) - Vector3.forward*6.5f;
		}
		PlayAnim((int)_phase, _time);
		if (_phase == FROG_PHASE.JUMP_START) {
			PlaySound(FROG_SOUND.JUMP);
		} else if (_phase == FROG_PHASE.CHEW_LOOP) {
			PlaySound(FROG_SOUND.CHEW);
		} else if (_phase == FROG_PHASE.SPIT_END) {
			PlaySound(FROG_SOUND.SPLIT);
		}
	}
	
	protected float PlayAnim (int anim, float time) {
		return PlayAnim (anim, time, false);
	}
	
	protected virtual float PlayAnim (int anim, float time, bool blend) {
		float leftTime = 0;
		if (animLength[anim]>0) {
			if (blend) {
			} else {
				this.anim.Play(animName[anim]);
				// time is in the phase's own units and is scaled to clip time, e.g. time 0.25 of a
				// 0.5 s phase on a 1 s clip starts at 0.5 s.
				this.anim[animName[anim]].time = time/animLength[anim]*this.anim[animName[anim]].length;
			}
			_currentAnim = anim;
			leftTime = animLength[anim]-time;
		} else {
			Debug.LogError("NO ANIMATION: "+animName[anim]);
			this.anim.Stop();
			_currentAnim = -1;
		}
		return leftTime;
	}
	
	
	
	
	
	
	
	private bool HitTest (Vector2 position) {
		// Taps count only during the idle phases, within squared distance 0.3 of a point half a
		// cell above the pivot.
		if (_phase<FROG_PHASE.IDLE_1 || _phase>FROG_PHASE.IDLE_3) return false;
		
		var dist = new Vector2 (transform.position.x, transform.position.y+0.5f*CONST.CELL_SIZE.y) - position;
		return dist.sqrMagnitude<=0.3f;
	}

	public override PRIORITY priority {
		get {
			return PRIORITY.BONUS;
		}
	}

	public override InputElementBase Press (Vector2 position) {
		if (base.Press(position)==null || GameLogic.isPause || GameLogic.isEnd) return null;
		if (HitTest(position)) {
			if (!StartSpecial()) {
				return null;
			}
			return this;
		}
		return null;
	}
	
	private bool StartSpecial () {
		var enemies = new List<BaseEnemy>();
		foreach (var enemy in BaseEnemy.all) {
			if (enemy.CanEat()) enemies.Add(enemy);
		}
		
		if (enemies.Count>0) {
			bool first = true;
			float max = 0;
			foreach (var enemy in enemies) {
				var rect = enemy.GetCollider();
				// Enemies are scanned in list order: until one farther than 2 cell radii from the
				// mouth is met, the farthest so far is kept; the first beyond that sets max, and
				// afterwards any closer enemy replaces the pick. E.g. distances 1, 3, 2.5, 0.5
				// radii end on the 0.5 one.
				var r = (rect.center - (Vector2)mouth.position).magnitude;
				if (first) {
					if (r>2*CONST.CELL_RADIUS) {
						first = false;
						max = r;
						_targetEnemy = enemy;
					} else if (r>max) {
						max = r;
						_targetEnemy = enemy;
					}
				} else {
					if (r<max) {
						max = r;
						_targetEnemy = enemy;
					}
				}
			}
			_targetEnemy.StartEat();
			_targetEnemyScale = _targetEnemy.transform.localScale;
		} else return false;
		
		_time = 0;
		_phase = FROG_PHASE.SPECIAL_START;
		PlayAnim((int)_phase, _time);
		PlaySound(FROG_SOUND.ATTACK);
		var range = _targetEnemy.GetCollider().center - (Vector2)mouth.position;
		// Loop length grows with distance, e.g. 3 cell radii gives 0.2 s, and the clip speed is
		// set to fit it.
		animLength[(int)FROG_PHASE.SPECIAL_LOOP] = range.magnitude/15/CONST.CELL_RADIUS;
		anim[animName[(int)FROG_PHASE.SPECIAL_LOOP]].speed = anim[animName[(int)FROG_PHASE.SPECIAL_LOOP]].length/animLength[(int)FROG_PHASE.SPECIAL_LOOP];
		GameLogic.AddPoints(0, "FROG EAT");
		return true;
	}
	
	private void AddAudio () {
		var dummy = new GameObject("Sound");
		// A child object holds the AudioSource, with linear rolloff up to 20 units; PlaySound
		// reaches it through _audio.audio.
		dummy.transform.parent = transform;
		dummy.transform.localPosition = Vector3.zero;
		_audio = dummy.AddComponent<ZeroZed>();
        var audio = dummy.AddComponent<AudioSource>();
        audio.maxDistance = 20;
        audio.rolloffMode = AudioRolloffMode.Linear;
    }

    private void PlaySound (FROG_SOUND sound) {
		switch (sound) {
		case FROG_SOUND.JUMP: 
			if (jumpSound) {
                _audio.audio.clip = jumpSound;
				_audio.audio.Play();
			}
			break;
		case FROG_SOUND.ATTACK: 
			if (attackSound) {
                _audio.audio.clip = attackSound;
				_audio.audio.Play();
			}
			break;
		case FROG_SOUND.CHEW: 
			if (chewSound) {
                _audio.audio.clip = chewSound;
				_audio.audio.Play();
			}
			break;
		case FROG_SOUND.SPLIT: 
			if (splitSound) {
                _audio.audio.clip = splitSound;
                _audio.audio.Play();
			}
			break;
		}
	}
}
