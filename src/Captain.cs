/*
 * Captain boss that reacts to damage with a hurt animation and sound, and shifts its mesh UVs at
 * three health thresholds. A static reference to the live instance lets AirHelp start a reaction
 * from outside. PhaseUpdate counts down _animTimeLeft, returns to idle when a reaction ends, and
 * plays an idle variant after 15 seconds of idling. Once health reaches zero, it waits out the
 * death or retire animation and then calls GameOver(true). New reactions start only while
 * _animTimeLeft is zero or below.
 */
using UnityEngine;

public class Captain : DefaultBoss
{
	/// <summary>
	/// Width of the health bands, as a fraction of max health, that trigger the hurt reaction.
	/// </summary>
	const float step = 0.1f;
	
	protected static readonly string[] _animName = new string[]{"idle", "idle4", "idle2", "idle3", "death", "retire"};
	
	protected override string[] animName
	{
		get
		{
			return _animName;
		}
	}
	
	public AudioClip[] sounds;
	int _dmg = 0;

	float _animTimeLeft;
	float _timeIdle = 0f;

	/// <summary>
	/// Points at the most recently awakened Captain so the static AirHelp can reach it.
	/// </summary>
	static Captain _this = null;

	/// <summary>
	/// Health fractions at which the UVs shift; _dmg counts how many have been passed.
	/// </summary>
	float[] _percent = {0.75f, 0.5f, 0.25f};

	public override void Init ()
	{
		base.Init ();
		
		animLength = new float[animName.Length];
		// The bound 6 matches the length of _animName.
		for(int i=0; i<6; i++)
		{
			if(anim[animName[i]])
				animLength[i] = anim[animName[i]].length;
			else
				animLength[i] = 0;
		}
	}
	
	public override void Awake ()
	{
		base.Awake();
		_this = this;
		PlayAnim(0, 0);
	}

	public override void OnDestroy ()
	{
		// Clears the static only if it still refers to this instance.
		if(_this == this) _this = null;
		base.OnDestroy ();
	}

	public override void ApplyDamage (float value, bool burn)
	{
		// Band index before the hit: health at 0.47 of max gives floor(4.7) = 4, and a hit down to
		// 0.38 gives 3, so the bands differ.
		int h0 = Mathf.FloorToInt(_health/healthMax/step);

		base.ApplyDamage (value, false);

		if(_health <= 0f || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;

		int h1 = Mathf.FloorToInt(_health/healthMax/step);

		if(h0 != h1 && _animTimeLeft <= 0)
		{
			_audio.clip = sounds[2];
			_audio.Play();
			_animTimeLeft = PlayAnim((int)CAPTAIN_STATE.ENVY, 0);
		}

		// Only one threshold is checked per hit, so a hit from 0.8 to 0.2 advances _dmg once, and
		// the next threshold waits for a later hit.
		if(_dmg < _percent.Length && (_health/_healthMax) < _percent[_dmg])
		{
			_dmg++;

			if(smr == null) return;

			// Instantiate copies the mesh, so only this renderer changes. Each copy starts from
			// the already shifted mesh, giving cumulative offsets of (0.5,0), (0,0.5) and
			// (0.5,0.5).
			Mesh m =(Mesh)Instantiate(smr.sharedMesh);
			Vector2[] v = m.uv;
			for(int i=0; i<v.Length; i++)
			{
				switch(_dmg){
				case 1:
					v[i] += Vector2.right*0.5f;
					break;
				case 2:
					v[i] += new Vector2(-0.5f, 0.5f);
					break;
				case 3:
					v[i] += Vector2.right*0.5f;
					break;
				}
			}
			m.uv = v;
			smr.sharedMesh = m;
		}
	}

	

	protected override void ChangeState()
	{}

	protected override void Death()
	{
		CameraDebug.Shake();
		// The chosen animation's length goes into _animTimeLeft, so PhaseUpdate delays GameOver
		// until it ends.
		if(CONST.MUST_BOSS_DIE(BOSS_TYPE.DEFAULT, GameLogic.locationNumber, GameLogic.levelNumber))
			_animTimeLeft = PlayAnim((int)CAPTAIN_STATE.DEATH, 0);
		else 
			_animTimeLeft = PlayAnim((int)CAPTAIN_STATE.RETIRE, 0);
	}
	
	protected override void PhaseUpdate()
	{
		base.PhaseUpdate();
		
		if(_health <= 0)
		{
			_animTimeLeft -= Time.deltaTime;
			if(_animTimeLeft <= 0)
			{
				GameLogic.GameOver(true);
			}
		}
		else
		{
			if (_animTimeLeft > 0)
			{
				_animTimeLeft -= Time.deltaTime;
				if(_animTimeLeft <= 0)
				{
					PlayAnim(0, 0);
				}
			}
			else
			{
				_timeIdle += Time.deltaTime;
				if(_timeIdle >= 15f)
				{
					// Index 3 is "idle3"; AirHelp uses index 2, "idle2".
					_animTimeLeft = PlayAnim(3, 0);
					_timeIdle = 0f;
					_audio.clip = sounds[1];
					_audio.Play();
				}
			}
		}
	}

	public static void AirHelp()
	{
		if(_this != null && _this._animTimeLeft <= 0f)
		{
			_this._animTimeLeft = _this.PlayAnim(2, 0);
			_this._audio.clip = _this.sounds[0];
			_this._audio.Play();
		}
	}
}
