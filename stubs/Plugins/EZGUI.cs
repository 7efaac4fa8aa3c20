// Stand-in for the EZ GUI plug-in (UIButton, PackedSprite, SpriteText, UISlider): no sprites are
// drawn; buttons are pressed by the host, animations run in game time for the lengths the host sets.
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public AudioSource soundOnClick;

	/// <summary>Host: a press. While enabled it plays soundOnClick and invokes methodToInvoke (private too).</summary>
	public void Press()
	{
		if (!controlIsEnabled) return;
		if (null != soundOnClick) soundOnClick.Play();
		if (null != scriptWithMethodToInvoke && !string.IsNullOrEmpty(methodToInvoke))
			Engine.Call(scriptWithMethodToInvoke, methodToInvoke, null, false);
	}
}

public class PackedSprite : MonoBehaviour
{
	[Serializable]
	public class Animation
	{
		public string name;
		public float length;
		public bool loops;
	}

	public float width;
	public float height;
	/// <summary>Host: the sprite's animations by index (a name, a length in seconds, looping or not).</summary>
	public Animation[] animations = new Animation[0];

	int current = -1;
	bool playing;
	float endsAt;

	public void SetAnimation(int index, string animName, float length, bool loops)
	{
		if (animations.Length <= index) Array.Resize(ref animations, index + 1);
		animations[index] = new Animation { name = animName, length = length, loops = loops };
	}

	public int CurAnimIndex { get { return current; } set { current = value; } }

	// Starts that animation unless it is the one playing.
	public void DoAnim(int index)
	{
		if (playing && current == index) return;
		PlayAnim(index);
	}

	public void DoAnim(string animName)
	{
		for (int i = 0; i < animations.Length; i++)
			if (null != animations[i] && animations[i].name == animName) DoAnim(i);
	}

	public void PlayAnim(int index)
	{
		current = index;
		playing = true;
		Animation anim = index >= 0 && index < animations.Length ? animations[index] : null;
		endsAt = Time.time + (null == anim ? 0f : anim.length);
	}

	public void StopAnim() { playing = false; }

	public bool IsAnimating()
	{
		if (!playing) return false;
		Animation anim = current >= 0 && current < animations.Length ? animations[current] : null;
		return (null != anim && anim.loops) || Time.time < endsAt;
	}
}

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color color = new Color(1f, 1f, 1f, 1f);
	public float characterSize = 1f;
}

public class UISlider : MonoBehaviour
{
	public float Value;
	public float defaultValue;
}
