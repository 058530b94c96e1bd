/*
 * Two flying enemies: a parachute that falls from a random column with a sine sway of up to 30°
 * until it drops under row 9, and a bird whose flap clip is timed to its jittered speed.
 */
using UnityEngine;

	public class Parachute : AeroBase {
		
		protected const float SIZE = 0.91f;
		
		private float _speed = 1.8f;
		
		private float _time;
		
		private Vector3 _startPosition;
		
		public void Start () {
			// Random.value*6 truncates to 0..5, so the start column is 4 to 9 at row -2, shifted
			// 7.6 to 7.8 units along -forward.
			_startPosition = PathClass.XYToCellCenter((int)(Random.value*6)+4, -2) - (7.6f + 0.2f*Random.value)*Vector3.forward;
			_speed*=Random.value*0.2f+0.9f;
			transform.localScale = Vector3.one*CONST.CHARACTER_SIZE_MULTIPLIER*SIZE;
		}
		
		private bool wasView;
		
		public void Update () {
			if (GameLogic.isPause) return;
			_time+=Time.deltaTime;
			transform.position = _startPosition-Vector3.up*_time*_speed*CONST.CELL_SIZE.y;
			transform.rotation = Quaternion.Euler(0, 0, Mathf.Sin(_time)*30);
			if(transform.position.y < PathClass.YToCellCenterY(9)) {
				Destroy(gameObject);
			}
			if(!wasView) {
				if(transform.position.y < PathClass.YToCellCenterY(0)) {
					wasView = true;
					GameLogic.ViewEnemy(GetType());
				}
			}

		}
	}
	
public class SturdyFellow : BirdEnemy {

	public override void Init(){
		base.Init();
		_healthMax=_health=10f;
		_speed = 0.6f * (1f+(Random.value*2f-1f)*0.2f) * CONST.FLY_SPEED_MUL[APvDZ_Progress.complexity+2];
		// One flap cycle lasts as long as crossing half a cell, and the clip speed stretches the
		// clip to exactly that length.
		animLength[0] = 0.5f*CONST.CELL_SIZE.x / _speed;
		anim[animName[0]].speed = anim[animName[0]].length/animLength[0];	
	}
	
	public override void OnDestroy () {
		base.OnDestroy ();
		
		if(_slowdownTime>0 && _isEating) {
			APvDZ_Progress.IncParam(ACHIEVEMENT.SLOW_QUICK);
		}
		
	}
}
