using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Submits the match's score to the web page when the game is over.
/// </summary>
public class GameOver : MonoBehaviour
{
    public static GameOver instance;
    public float score;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Posts the match data and score as base64 JSON, to the championship address when iscup is
    /// "1", else to the match address, then clears the match data.
    /// </summary>
    public void SubmitScore()
    {
        SubmitData data = new SubmitData();
        data.type = FightMatchData.type;
        data.score = score;
        int.TryParse(FightMatchData.confId, out data.confId);
        int.TryParse(FightMatchData.round, out data.round);
        string base64Str = Convert.ToBase64String(Encoding.UTF8.GetBytes(JsonUtility.ToJson(data)));
        string url = FightMatchData.iscup == "1" ? NetworkPath.PostChampionshipsScore : NetworkPath.PostMatchScore;
        WebManager.instance.OpenWebViewByPost(url, base64Str);
        FightMatchData.Clear();
    }
}
