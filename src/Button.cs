using UnityEngine;

/// <summary>
/// A SimpleTap whose sprite is faded to alpha while it is disabled.
/// </summary>
public class Button : SimpleTap {

	public override void Disable(bool value, float alpha = 0.3f) {
		base.Disable(value, alpha);

		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(sprite != null) {
			sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, value ? alpha : 1);
		}
	}
}
