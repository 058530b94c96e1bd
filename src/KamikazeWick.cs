/*
 * Runs a kamikaze's wick timer and tap target. _time counts down from a random delay, and crossing
 * zero lights the wick. Negative _time then drives a pulse: size grows from 1 to 1.5 and alpha
 * from 0 to 1 by -0.75, holds until -1.75, then shrinks and fades until -2.5, where Start begins a
 * new countdown. A tap during the held stretch destroys the kamikaze.
 */
using UnityEngine;

public class KamikazeWick : InputElementBase
{
    public Kamikaze kamikaze;
	public Transform center;
	
	public Shader shader;
	public Renderer mr;

	public override PRIORITY priority { get { return PRIORITY.EMENY; } }

	bool HitTest(Vector2 position) 
	{
        if (GameLogic.isPause) return false;
		// Compares the squared distance from the wick center with 0.40 * CELL_RADIUS.
		return (new Vector2(center.position.x, center.position.y) - position).sqrMagnitude <= 0.40f * CONST.CELL_RADIUS;
	}

	public override InputElementBase Press(Vector2 position) 
	{
		// Only counts while fully lit (_time below -0.75) and while the kamikaze's wick is
		// enabled.
		if(HitTest(position) && _time < -0.75f && kamikaze.WickEnabled())
        {
            GameLogic.AddPoints(50, "KAMIKAZE CLICK");
            Boom.Show(transform.position, 2.0f * CONST.CELL_RADIUS, 4.1f, true, 0, true);
            Destroy(kamikaze.gameObject);
            GameLogic.DeathEnemy(typeof(Kamikaze), 1.0f);
            GameLogic.KamikazeHint(true);
            return this;
		}
		else
		{
			return null;
		}
	}

	float _time 		= 0;
	bool _neverStopFire = false;
	
    void Start()
	{
        // Countdown seconds default to 5 to 20, and a positive parameter value replaces either
        // bound.
        float a = 5, b = 20;
        if (GameLogic.kamikazeParameter.wickTimeMin > 0) a = GameLogic.kamikazeParameter.wickTimeMin;
        if (GameLogic.kamikazeParameter.wickTimeMax > 0) b = GameLogic.kamikazeParameter.wickTimeMax;

        _time = Random.value * (b-a) + a;
		
		mr.material.shader = shader;
		mr.enabled = false;
	}
	
	float _timeScale = 1;
	Vector3 _scale;

	public override void Awake()
	{
		base.Awake();
		_scale = transform.localScale;
	}

	void FireWick()
	{
		mr.material.shader = shader;
		mr.enabled = true;
        kamikaze.FireWick();
        GameLogic.KamikazeHint(false);
    }

	public void Disable(float time)
	{
		if(_time < 0)
		{
			if(_time > -0.75f)
			{
				// A still-growing wick mirrors into the fade at the same size, e.g. -0.3 becomes
				// -2.2, both at size 1.2; otherwise it fades from the start. _timeScale stretches
				// the 0.75 s fade to last time seconds, and an unlit wick stops counting.
				_time = -2.5f - _time;
			}
			else
			{
				_time = -1.75f;
			}
			_timeScale = 0.75f / time;
		}
		else
		{
			_timeScale = 0;
		}
	}
		
	public void MustFire()
	{
		// Shortens a running countdown to 1.5 s and keeps the wick lit until -3.25, after which it
		// fades.
		if(_time > 0) _time = 1.5f;
		_neverStopFire = true;
	}
	
	public void LateUpdate()
	{
        if (!GameLogic.isPause && kamikaze.WickEnabled())
        {
            float prevTime = _time;
            _time -= Time.deltaTime * _timeScale;
            // A sign change, or reaching exactly zero, lights the wick.
            if (prevTime * _time <= 0) FireWick();
            if (_time < 0)
            {
                float size = 1;
                Color color = Color.white;

                if (kamikaze.health > 0) color = mr.material.color;
                if (_time > -0.75f)
                {
                    size -= 0.50f * _time / 0.75f;
                    color.a = -_time / 0.75f;
                }
                else if (_time < -1.75f && !_neverStopFire)
                {
                    size += 0.50f * (2.5f + _time) / 0.75f;
                    color.a = (2.5f + _time) / 0.75f;
                }
                else
                {
                    size += 0.50f;
                    color.a = 1;
                    if (_neverStopFire)
                    {
                        if (prevTime > -0.75f) GameLogic.SetHint(5);
                        if (_time <= -3.25f)
                        {
                            _neverStopFire = false;
                            _time = -1.75f;
                        }
                    }
                }
                // The wick's own scale times size, set anew each frame.
                gameObject.transform.localScale = _scale * size;
                if (kamikaze.health > 0) mr.material.color = color;
            }
            if (_time <= -2.5f && !_neverStopFire) Start();
        }
	}
}
