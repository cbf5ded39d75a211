/*
 * Shows either how many draws remain or a fixed points label on two Text fields, with a static
 * handle set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnCardManager : MonoBehaviour
{
    public static TurnCardManager instance;
    public Text subValue;
    public Text subType;

    private void Awake()
    {
        instance = this;
    }

    public void TurnCard(int max, int round)
    {
        // With max 5 and round 3 it shows 2 draws; once round reaches max it shows 20 points.
        if (max > round)
        {
            subValue.text = (max - round).ToString();
            subType.text = "draws";
        }
        else
        {
            subValue.text = "20";
            subType.text = "points";
        }
    }
}
