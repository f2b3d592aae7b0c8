/*
 * Shows an amount by writing it straight into a slider's value.
 */
using UnityEngine;
using UnityEngine.UI;
public class HUD_BulletTime : MonoBehaviour
{
    public Slider progress;

    public void SetProgress(float amount)
    {
        progress.value = amount;
    }

}
