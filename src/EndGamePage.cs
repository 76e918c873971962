using UnityEngine;
using UnityEngine.UI;

public class EndGamePage : Page
{
    public Text txtScore;

    public void SetEndGamePage(int score, int distance)
    {
        txtScore.text = Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("score", LanguageSetterManager.DefaultCenter.language) + ":" + score + "\n" + Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("distance", LanguageSetterManager.DefaultCenter.language) + ": " + distance + "\n";
        // The comparison uses the stored record, so this must run before the new score is saved. A
        // score equal to the record counts as not beating it.
        if (score > SaveManager.DefaultCenter.data.scoreRecord)
            txtScore.text += Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("old record", LanguageSetterManager.DefaultCenter.language) + ": " + SaveManager.DefaultCenter.data.scoreRecord + "\n" + Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("new record!", LanguageSetterManager.DefaultCenter.language);
        else
            txtScore.text += Singleton<AutoLocalization.LanguageManager>.instance.GetMeaning("record", LanguageSetterManager.DefaultCenter.language) + ":" + SaveManager.DefaultCenter.data.scoreRecord;
    }
}
