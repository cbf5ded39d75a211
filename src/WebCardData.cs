/*
 * Plain data holder for one card: its type, number and whether it shows.
 */
using UnityEngine;

public class WebCardData
{
    public string type;

    public int number;

    public bool isShow;

    public WebCardData(string cardType, int num, bool isShowCard)
    {
        type = cardType;
        number = num;
        isShow = isShowCard;
    }
}
