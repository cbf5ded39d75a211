/*
 * Holds one game task's data, its name, state, icon, content text, jump address and package name,
 * as serializable public fields.
 */
using UnityEngine;

//游戏任务
[System.Serializable]
public class FightGameTask
{
    //游戏名称
    [SerializeField] public string gameName;

    //状态
    [SerializeField] public string state;

    //游戏图标
    [SerializeField] public string gameIcon;

    //内容
    [SerializeField] public string custom;
    //点击按钮跳转的地址
    [SerializeField] public string downloadUrl;
    //QQ包名
    [SerializeField] public string packageName;

    [SerializeField] public long serialVersionUID = 2167797769849735322L;
}
