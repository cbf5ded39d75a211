/*
 * Serializable holder for the latest pass and a pass list.
 */
using System.Collections.Generic;
using UnityEngine;

//令牌
[System.Serializable]
public class Token
{
    //proxy去wen应用还没有返回的最后一个tocken
    [SerializeField] public string lastPass;

    /// <summary>
    /// Starts as an empty list, so reading it before loading gives no entries rather than null.
    /// </summary>
    [SerializeField] public List<string> passList = new List<string>();
}
