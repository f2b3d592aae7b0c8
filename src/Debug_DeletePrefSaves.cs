/*
 * Holds only a tutorialDoneOverride flag, true by default; it has no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Debug_DeletePrefSaves : MonoBehaviour {
	public bool tutorialDoneOverride = true;

}
