// What the Unity editor would hold for the host's scenes: small helpers that make objects,
// placeholder art and sounds, UI elements and buttons wired to the game's methods.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Kit
{
	// The project's layers and tags.
	public const int Default = 0, IgnoreRaycast = 2, UI = 5, Enemy = 8, EnemyHead = 9, Ragdoll = 10, Zone = 11;

	public static void DefineLayers()
	{
		Engine.layerNames[Default] = "Default";
		Engine.layerNames[IgnoreRaycast] = "Ignore Raycast";
		Engine.layerNames[UI] = "UI";
		Engine.layerNames[Enemy] = "Enemy";
		Engine.layerNames[EnemyHead] = "EnemyHead";
		Engine.layerNames[Ragdoll] = "Ragdoll";
		Engine.layerNames[Zone] = "Zone";
		// Zones count a zombie once, by its body.
		Physics.IgnoreLayerCollision(EnemyHead, Zone);
		Physics.IgnoreLayerCollision(Ragdoll, Zone);
		Physics.IgnoreLayerCollision(Zone, Zone);
	}

	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Prefab(string name) { return Engine.NewPrefab(name); }

	public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	public static AudioClip Sound(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

	public static AudioClip[] Sounds(string name, int count, float length = 1f)
	{
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips[i] = Sound(name + "_" + i, length);
		return clips;
	}

	public static Sprite Art(string name) { return new Sprite { name = name }; }

	// An animation clip; events are (time, function, int argument).
	public static AnimationClip Clip(string name, float length, bool loop = false, params (float time, string function, int arg)[] events)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
		foreach (var e in events) clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function, intParameter = e.arg });
		return clip;
	}

	// A legacy Animation playing one clip of that length (a UI tween or a prop's motion).
	public static Animation Tween(GameObject go, string name, float length, bool loop = false, bool playAutomatically = false)
	{
		Animation anim = go.AddComponent<Animation>();
		anim.playAutomatically = playAutomatically;
		anim.clip = Clip(name, length, loop);
		anim.AddClip(anim.clip, name);
		return anim;
	}

	public static AudioSource Audio(GameObject go, AudioClip clip = null, bool loop = false)
	{
		AudioSource source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
		source.playOnAwake = false;
		source.clip = clip;
		source.loop = loop;
		return source;
	}

	// A placeholder model part that a camera can see.
	public static Renderer Model(GameObject go, float width = 1, float height = 1, float depth = 1)
	{
		Renderer r = go.AddComponent<Renderer>();
		r.localBounds = new Bounds(new Vector3(0, height / 2, 0), new Vector3(width, height, depth));
		return r;
	}

	public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
	{
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.center = center;
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}

	public static SphereCollider Sphere(GameObject go, Vector3 center, float radius, bool trigger = false)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.center = center;
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	// A UI panel: an object with a RectTransform that groups others.
	public static GameObject Panel(string name, Transform parent = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<RectTransform>();
		return go;
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Picture(string name, Transform parent, Sprite sprite = null)
	{
		Image i = Obj(name, parent).AddComponent<Image>();
		i.sprite = sprite ?? Art(name);
		return i;
	}

	// A button at a screen position (x, y, its centre in pixels) calling the given methods.
	public static Button Btn(string name, Transform parent, float x, float y, params UnityAction[] onClick)
	{
		Image img = Picture(name, parent);
		img.rectTransform.anchoredPosition = new Vector2(x, y);
		img.rectTransform.sizeDelta = new Vector2(120, 60);
		Button b = img.gameObject.AddComponent<Button>();
		b.targetGraphic = img;
		foreach (UnityAction a in onClick) b.onClick.AddListener(a);
		return b;
	}

	// Adds a caption under a button, as a child Text the host's click can also find it by.
	public static Text Caption(Button b, string text) { return Label(b.name + "Label", b.transform, text); }
}
