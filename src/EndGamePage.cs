/*
 * Fills the end-of-game score text with localized labels for score and distance, then adds a
 * record line that depends on how the given score compares with the saved record.
 */
using UnityEngine;
using UnityEngine.UI;
using AutoLocalization;

public class EndGamePage : Page
{
    public Text txtScore;

    public void SetEndGamePage(int score, int distance)
    {
        txtScore.text = LanguageManager.instance.GetMeaning("score", LanguageSetterManager.DefaultCenter.language) + ":" + score + "\n" + LanguageManager.instance.GetMeaning("distance", LanguageSetterManager.DefaultCenter.language) + ": " + distance + "\n";
        // Only a strictly higher score counts as a new record, so a tie shows the plain record
        // line; the saved record is only read here.
        if (score > SaveManager.DefaultCenter.data.scoreRecord)
            txtScore.text += LanguageManager.instance.GetMeaning("old record", LanguageSetterManager.DefaultCenter.language) + ": " + SaveManager.DefaultCenter.data.scoreRecord + "\n" + LanguageManager.instance.GetMeaning("new record!", LanguageSetterManager.DefaultCenter.language);
        else
            txtScore.text += LanguageManager.instance.GetMeaning("record", LanguageSetterManager.DefaultCenter.language) + ":" + SaveManager.DefaultCenter.data.scoreRecord;
    }
}
