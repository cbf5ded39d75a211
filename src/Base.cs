/*
 * Opens UI prefabs as views and files each open view in one of three static lists by its
 * queueType. Siblings under the UI root are ordered so Default views sit lowest, Permanent views
 * above them and Tip views on top. ViewBase<T>.Open loads the prefab through UILoader, registers
 * the instance, runs the callback and Setup, then closes any Default view it replaced. Close
 * unlists a view and destroys it.
 */
using GALBENO.Core.Base;
using UnityEngine;
using System;
using System.Collections.Generic;

public class Base : BaseView
{
    public ViewType queueType;
    public Type type;
    static Transform _uiRoot;
    protected static List<Base> defaultQueue;
    protected static List<Base> tipQueue;
    protected static List<Base> permanentQueue;
    /// <summary>
    /// old is looked up before the new view is added, and only Default views enter defaultQueue, so
    /// it is non-null just when a Default view is opened while another is queued.
    /// </summary>
    protected static Base AddToQueue(Base _new,Type type)
    {
        if (defaultQueue == null)
        {
            defaultQueue = new List<Base>();
        }
        if (tipQueue == null)
        {
            tipQueue = new List<Base>();
        }
        if (permanentQueue == null)
        {
            permanentQueue = new List<Base>();
        }
        var old = defaultQueue.Find(obj => obj.queueType == _new.queueType);
        _new.type = type;
        switch (_new.queueType)
        {
            case ViewType.Default:
                defaultQueue.Add(_new);
                break;
            case ViewType.Tip:
                tipQueue.Add(_new);
                break;
            case ViewType.Permanent:
                permanentQueue.Add(_new);
                break;
        }
        // Indices restart at 0 on every add: two Default views, one Permanent and one Tip get 0,
        // 1, 2 and 3, and higher indices draw on top.
        int depth = 0;
        defaultQueue.ForEach(delegate(Base obj)
        {
            obj.transform.SetSiblingIndex(depth++);
        });
        permanentQueue.ForEach(delegate(Base obj)
        {
            obj.transform.SetSiblingIndex(depth++);
        });
        tipQueue.ForEach(delegate(Base obj)
        {
            obj.transform.SetSiblingIndex(depth++);
        });
        return old;
    }
    protected static void RemoveFromQueue(Base old)
    {
        switch (old.queueType)
        {
            case ViewType.Default:
                defaultQueue.Remove(old);
                break;
            case ViewType.Tip:
                tipQueue.Remove(old);
                break;
            case ViewType.Permanent:
                permanentQueue.Remove(old);
                break;
        }
        GameObject.Destroy(old.gameObject);
    }
    protected static Transform uiRoot
    {
        get
        {
            return _uiRoot;
        }
    }



}

public class ViewBase<T> : Base where T : ViewBase<T>
{
    public static void Open(Action<T> onOpen = null, params object[] data)
    {
        Type type = typeof(T);

        Debug.Log("start open " + type.Name);
        UILoader.Load(type, delegate (GameObject go) {
            Debug.Log(go.name + " is loaded!");
            GameObject obj = GameObject.Instantiate(go, uiRoot);
            obj.name = go.name;
            T t = obj.GetComponent<T>();
            Base old = AddToQueue(t,typeof(T));
            if (onOpen != null)
            {
                onOpen(t);
            }
            t.Setup(data);

            // The replaced view is closed through reflection on its stored type, after the new one
            // is already set up.
            if (old)
            {
                var m = old.type.GetMethod("Close");
                m.Invoke(old, null);
            }
        });
    }

    public void Close()
    {
        RemoveFromQueue(this);
    }

    protected virtual void Setup(params object[] data)
    {
        Debug.Log(name + " setup");
    }
}
