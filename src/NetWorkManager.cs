/*
 * Lazily created singleton that reports whether the device has a network connection, based on
 * Unity's reachability state.
 */
using UnityEngine;

public class NetWorkManager
{
    private static NetWorkManager instance;

    public NetWorkManager()
    {

    }

    public static NetWorkManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NetWorkManager();
            }

            return instance;
        }
    }


    /// <summary>
    /// 判断是否连接到网络
    /// </summary>
    /// <returns></returns>
    public bool IsCanConnect(string url = null)
    {
        // Reachability only tells whether a carrier or local-area network is available, not
        // whether a given server responds.
        if (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }
        else if (UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            return true;

        }
        else if (UnityEngine.Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            return true;
        }
        // Any other reachability value falls through to false.
        return false;
    }
}
