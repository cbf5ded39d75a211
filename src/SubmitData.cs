/*
 * Holds one score submission, tagged with its type, level id and round.
 */
using UnityEngine;

public class SubmitData {
    [SerializeField] public string type; //类型
    [SerializeField] public float score;   //分数
    [SerializeField] public int confId;  //关卡
    [SerializeField] public int round;//回合
}
