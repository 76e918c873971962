/*
 * Each frame plays the filled or empty animation depending on whether the bar's percent is above
 * or below transitionAfter, and at exactly that value the empty animation is played last.
 */
using UnityEngine;

public class PBFilled : MonoBehaviour
{
    public ProgressBar proggresBar;
    [Header("SETTINGS")]
    public Animator barAnimatior;
    [Range(0, 100)]
    public int transitionAfter = 50;
    string animText = "Radial PB Filled";
    string emptyAnimText = "Radial PB Empty";

    private void Update()
    {
        if (proggresBar.currentPercent >= transitionAfter)
        {
            barAnimatior.Play(animText);
        }

        if (proggresBar.currentPercent <= transitionAfter)
        {
            barAnimatior.Play(emptyAnimText);
        }
    }
}
