/*
 * Pure data with no logic; [Serializable] lets Unity save and edit it inside components.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationProperties {
	public bool runByDefault;
	public AnimationClip[] hitAnims;
	public string hitAnimLayer = "Base Layer";
}
