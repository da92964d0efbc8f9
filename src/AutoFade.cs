using UnityEngine;

/// <summary>
/// Fades the screen to a colour, loads a level, then fades back in and destroys itself. Only one
/// fade runs at a time: calls while it runs are ignored.
/// </summary>
public class AutoFade : MonoBehaviour
{
	private static AutoFade Instance;
	private int level;
	private float fadeOutTime;
	private float fadeInTime;
	private Color color;
	private float timer;
	private bool loaded;

	public static void LoadLevel(int level, float fadeOutTime, float fadeInTime, Color color)
	{
		if (Instance != null)
		{
			return;
		}
		GameObject fade = new GameObject("AutoFade");
		DontDestroyOnLoad(fade);
		Instance = fade.AddComponent<AutoFade>();
		Instance.level = level;
		Instance.fadeOutTime = fadeOutTime;
		Instance.fadeInTime = fadeInTime;
		Instance.color = color;
	}

	void Update()
	{
		timer += Time.deltaTime;
		if (!loaded && timer >= fadeOutTime)
		{
			loaded = true;
			timer = 0f;
			Application.LoadLevel(level);
		}
		else if (loaded && timer >= fadeInTime)
		{
			Instance = null;
			Destroy(gameObject);
		}
	}

	void OnGUI()
	{
		// Opaque at the load: rises over fadeOutTime, falls over fadeInTime.
		color.a = loaded ? 1f - timer / fadeInTime : timer / fadeOutTime;
		GUI.color = color;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}
}
