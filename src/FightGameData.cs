/*
 * Keeps one lazily created, shared record of game progress, saved as JSON through
 * CookieSDKManager. Reads fall back to the local "token" PlayerPrefs entry when the SDK returns
 * nothing. Writes move the given pass to the end of the pass list before saving.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据类（cookie）
/// </summary>
public class FightGameData
{
    private static FightGameData instance;
    private Token m_Token = new Token();
    public GameInitData mGameData = new GameInitData();

    public FightGameData()
    {

    }
    public static FightGameData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new FightGameData();
            }
            return instance;
        }
    }

    public Token MToken
    {
        get
        {
            // Each read reloads from storage, so the result reflects what was last saved, not
            // unsaved in-memory edits.
            m_Token = GetCookie();
            return m_Token;
        }
    }

    public static string gameId
    {
        get
        {
            // Dots are removed from the identifier, so "com.a.b" becomes "comab_Android".
            string package = Application.identifier.Replace(".", string.Empty);
            return package+"_Android";
        }
    }



    public void SetCookie(string lastPass)
    {
        m_Token = GetCookie();
        m_Token.lastPass = lastPass;

        // Removing and then adding keeps each pass once and puts the latest one last.
        if (m_Token.passList.Contains(lastPass))
        {
            m_Token.passList.Remove(lastPass);
        }

        m_Token.passList.Add(lastPass);

        CookieSDKManager.Instance.SetToken(JsonUtility.ToJson(m_Token));
    }



    public Token GetCookie()
    {
        m_Token.passList.Clear();

        string result = CookieSDKManager.Instance.GetToken() ;

        // An empty SDK result falls back to the PlayerPrefs copy that SetToken also writes.
        if (string.IsNullOrEmpty(result))
        {
            result = PlayerPrefs.GetString("token");
        }
            

        try
        {
            m_Token=  JsonUtility.FromJson<Token>(result);
        }
        catch (Exception)
        {
            m_Token = new Token();
            Debug.LogError("用json转Token失败");
        }

        // Either way a non-null Token is returned, an empty one when nothing usable was stored.
        if (m_Token == null)
        {
            m_Token = new Token();
        }

        Debug.LogError(m_Token.lastPass);

        return m_Token;
    }

}
