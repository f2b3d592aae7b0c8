using UnityEngine;

public static partial class Scenes
{
	// Scene 6: the intro cutscene. Zombies hit the fences, break them and run; the babe panics and runs.
	static void BuildIntro()
	{
		// The camera behind the babe, looking at the fences and the zombies beyond.
		GameObject cam = Kit.Obj("Main Camera", null, 0, 1.5f, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		// Zombies first: their Animators start before the cutscene's Awake sets "Attackspeed".
		GameObject zombies = Kit.Obj("Zombies");
		Animator[] zombieAnimators = new Animator[3];
		for (int i = 0; i < zombieAnimators.Length; i++)
		{
			GameObject z = Kit.Obj("CutsceneZombie" + (i + 1), zombies.transform, -2 + i * 2, 0, 3 + i * 0.5f);
			z.transform.rotation = Quaternion.Euler(0, 180, 0);
			Kit.Model(z, 0.6f, 1.8f, 0.4f);
			Animator a = z.AddComponent<Animator>();
			a.defaultState = "attack";
			a.AddState("attack", Kit.Clip("zombie_attack_fence", 1.2f, true));
			AnimationClip run = Kit.Clip("zombie_run", 0.8f, true);
			run.averageSpeed = new Vector3(0, 0, 1.5f);
			a.AddState("run", run);
			a.AddTransition("run", "run", fromAnyState: true);
			zombieAnimators[i] = a;
			Kit.Audio(z);
			Kit.Add<Cutscene_ZombieController>(z).shoutClips = Kit.Sounds("zombie_shout", 3, 0.6f);
		}

		// Fences between the babe and the zombies, each with its hit and break motions and a sound source.
		AnimationClip[] hitClips = { Kit.Clip("fence_hit_0", 0.5f), Kit.Clip("fence_hit_1", 0.5f) };
		AnimationClip killClip = Kit.Clip("fence_break", 2f);
		GameObject fences = Kit.Obj("Fences");
		Animation[] fenceAnimators = new Animation[3];
		AudioSource[] fenceAudio = new AudioSource[3];
		for (int i = 0; i < fenceAnimators.Length; i++)
		{
			GameObject f = Kit.Obj("CutsceneFence" + (i + 1), fences.transform, -2 + i * 2, 0, 0);
			Kit.Model(f, 2f, 1.2f, 0.2f);
			Animation anim = f.AddComponent<Animation>();
			anim.playAutomatically = false;
			foreach (AnimationClip c in hitClips) anim.AddClip(c, c.name);
			anim.AddClip(killClip, killClip.name);
			fenceAnimators[i] = anim;
			fenceAudio[i] = Kit.Audio(f);
		}

		// The babe: a root that holds her place, the model under it with her Animator and her feet.
		GameObject babe = Kit.Obj("Babe", null, 0, 0, -6);
		AudioSource babeAudio = Kit.Audio(babe);
		GameObject model = Kit.Obj("CutsceneBabe", babe.transform);
		Kit.Model(model, 0.5f, 1.7f, 0.3f);
		Animator babeAnimator = model.AddComponent<Animator>();
		babeAnimator.defaultState = "idle";
		babeAnimator.AddState("idle", Kit.Clip("babe_idle", 2f, true));
		babeAnimator.AddState("panic", Kit.Clip("babe_panic", 1.5f, true));
		babeAnimator.AddState("run", Kit.Clip("babe_run", 0.7f, true, (0.1f, "PlayFeetAudio", 0), (0.45f, "PlayFeetAudio", 0)));
		babeAnimator.AddTransition("panic", "panic", fromAnyState: true);
		babeAnimator.AddTransition("run", "run", fromAnyState: true);
		Cutscene_BabeController feet = Kit.Add<Cutscene_BabeController>(model);
		feet.feetAudio = Kit.Audio(model);
		feet.feetClips = Kit.Sounds("babe_step", 4, 0.2f);

		// The cutscene and its timeline: a 10 s clip whose events call the story's steps.
		GameObject cutscene = Kit.Obj("Cutscene");
		Cutscene_Animator ca = Kit.Add<Cutscene_Animator>(cutscene);
		ca.babeAnimator = babeAnimator;
		ca.babeAudio = babeAudio;
		ca.babePanicClip = Kit.Sound("babe_panic_scream", 1.5f);
		ca.babeRunClips = Kit.Sounds("babe_run_voice", 2, 1f);
		ca.zombieAnimators = zombieAnimators;
		ca.fenceAnimators = fenceAnimators;
		ca.hitClips = hitClips;
		ca.killClip = killClip;
		ca.fenceAudio = fenceAudio;
		ca.hitAudioClips = Kit.Sounds("fence_hit", 3, 0.4f);
		ca.killAudioClip = Kit.Sound("fence_break", 1.2f);
		ca.nextLevelID = Tutorial;
		Animation timeline = cutscene.AddComponent<Animation>();
		timeline.playAutomatically = true;
		timeline.clip = Kit.Clip("intro_timeline", 10f, false,
			(1f, "PlayPanicAudio", 0), (1f, "SetPanic", 0), (3.5f, "KillFence", 0), (5f, "SetZombieRun", 0),
			(5.5f, "SetRun", 0), (5.5f, "PlayRunAudio", 0), (10f, "LoadLevel", 0));
		timeline.AddClip(timeline.clip, timeline.clip.name);
	}
}
