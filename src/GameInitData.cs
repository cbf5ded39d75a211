/*
 * Holds serializable init data: three key strings, a list of FightGameTask entries, and five
 * reserve string fields; the task entries nest inside it when serialized.
 */
using System.Collections.Generic;
using UnityEngine;

//w网页文件对象
[System.Serializable]
public class GameInitData
{
   // 公钥
   [SerializeField] public string pubKey;
   //加密秘钥
   [SerializeField] public string encryptKey;
   //解密秘钥
   [SerializeField] public string decryptKey;
   //游戏任务列表
   [SerializeField] public List<FightGameTask> gameTaskList;
   //预留字段
   [SerializeField] public string reserve1;
   [SerializeField] public string reserve2;
   [SerializeField] public string reserve3;
   [SerializeField] public string reserve4;
   [SerializeField] public string reserve5;
}
