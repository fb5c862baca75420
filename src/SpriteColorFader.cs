using UnityEngine;

/// <summary>
/// Flashes a highlight sprite: its alpha fades from full to minAlpha and back, fadingSpeed
/// seconds each way, in real time so it also flashes while the game is paused.
/// </summary>
public class SpriteColorFader : MonoBehaviour {
	public float fadingSpeed = 0.5f;
	public float minAlpha = 0.3f;
	tk2dBaseSprite sprite;
	float fadeTime;

	void OnEnable(){
		sprite = GetComponent<tk2dBaseSprite>();
		fadeTime = 0;
	}

	void Update(){
		if(sprite == null || fadingSpeed <= 0){
			return;
		}
		fadeTime += Time.unscaledDeltaTime;
		// 0 to 2 over one full flash: 0 to 1 fades out, 1 to 2 fades back in.
		float phase = (fadeTime / fadingSpeed) % 2f;
		float fade = phase < 1f ? phase : 2f - phase;
		Color color = sprite.color;
		color.a = Mathf.Lerp(1f, minAlpha, fade);
		sprite.color = color;
	}
}
