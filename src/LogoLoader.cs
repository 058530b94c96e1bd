using UnityEngine;

public class LogoLoader : MonoBehaviour {

	public Texture[] logos;
	public float displayTime = 2;
	public float fadeTime = 1;
	public Color[] colors;
	public float minFadeTime = .5f;
	public Camera ortoCamera;
	public bool lastStop = true;
	public bool fadeInFirst = false;

	private float _time = 0;
	private int _curTexture = 0;
	private bool _clickFlag = false;

	public GameObject chamoline;

	public void Awake ()
	{
		#if UNITY_ANDROID
   		AndroidJavaClass crashlytics = new AndroidJavaClass("io.fabric.sdk.android.Fabric");
   		Application.RegisterLogCallback(delegate (string logString, string stackTrace, LogType type)
		{
   			if(type == LogType.Error || type == LogType.Exception || type == LogType.Warning)
   			{
        		crashlytics.CallStatic("logException", new AndroidJavaObject("java.lang.Throwable", logString + "\n" + stackTrace));
        	}
        	else
        	{
        		crashlytics.CallStatic("log", (int)type, logString, stackTrace);
        	}
      	});
    	#endif
	}

	public void Update ()
	{
		if (_clickFlag) Click ();
		InputUpdate ();

 		_time -= Time.deltaTime;

		if (_time > fadeTime + displayTime)
		{
			renderer.material.color = new Color (.5F, .5F, .5F, 1 * (fadeTime*2 + displayTime - _time) / fadeTime);
		}
		else if (_time > fadeTime)
		{
			if (_curTexture == logos.Length-1 && lastStop) Load (); // последнее лого останавливается до получения отклика
			renderer.material.color = new Color (.5F, .5F, .5F, 1);
		}
		else if (_time > 0)
		{
			renderer.material.color = new Color (.5F, .5F, .5F, 1 * _time / fadeTime);
		}
		else if (_curTexture == logos.Length-1)
		{
			Load ();
		}
		else
		{
			_curTexture++;
			renderer.material.mainTexture = logos [_curTexture];
			_time = fadeTime*2 + displayTime;
			ortoCamera.backgroundColor = colors [_curTexture];
			if (_curTexture == logos.Length-1)
			{
				renderer.material.mainTextureScale = new Vector2 (1, .75F);
				transform.position += Vector3.up*(3.84F - ortoCamera.orthographicSize);
			}
		}

		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			if ((int)Screen.orientation != (int)Input.deviceOrientation) Screen.orientation = (ScreenOrientation)Input.deviceOrientation;
	}

	private void Click ()
	{
        if (_curTexture == logos.Length-1 && lastStop) return;
		if (_time <= fadeTime*2 + displayTime - minFadeTime)
		{
			if (_time > fadeTime + displayTime)
			{
				_time = fadeTime*2 + displayTime - _time;
				_clickFlag = false;
			}
			else if (_time > fadeTime)
			{
				_time = fadeTime;
				_clickFlag = false;
			}
		}
	}

	private void InputUpdate ()
	{
		if (Input.GetMouseButtonDown (0))
			_clickFlag = true;
	}
	private void Load ()
	{
		chamoline.SetActive (true);
		enabled = false;
		Application.LoadLevelAsync (1);
	}
}
