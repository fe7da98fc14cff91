using UnityEngine;

[System.Serializable]
public class AnimatedTextureUV : MonoBehaviour {

	// The sheet of tiles in the texture, and how fast it steps through them
	public int uvAnimationTileX = 4;
	public int uvAnimationTileY = 2;
	public float framesPerSecond = 10.0f;

	public void Update () {
		var index = (int)(Time.time * framesPerSecond) % (uvAnimationTileX * uvAnimationTileY);
		var size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		var offset = new Vector2((index % uvAnimationTileX) * size.x, 1.0f - size.y - (index / uvAnimationTileX) * size.y);
		renderer.material.SetTextureOffset("_MainTex", offset);
	}
}
