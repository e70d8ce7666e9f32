/*
 * Keeps one scene instance that routes named events to EventCallBack handlers and runs queued
 * Actions on the main thread. Awake stores the instance, and every static method returns silently
 * while none exists, so calls made before Awake are dropped. FireEvent calls handlers at once, in
 * registration order. AddActionToMainThread queues an Action under a lock, and Update drains that
 * queue once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class EventMgr : MonoBehaviour
{
    static EventMgr mInstance = null;
    /// <summary>
    /// Maps an event name to its handlers. A handler is stored at most once per name, and the entry
    /// is removed once its last handler goes.
    /// </summary>
    Dictionary<string, ArrayList> eventMap = new Dictionary<string, ArrayList>();

    List<Action> mainThreadActionList = new List<Action>();

    void Awake()
    {
        mInstance = this;
    }

    void OnDestroy()
    {
    }
	// Update is called once per frame
	void Update () {
        // The count check is a cheap skip outside the lock. A thread that adds while the list is
        // running waits on the lock, and its action runs next frame.
        if(mInstance.mainThreadActionList.Count > 0)
        {
            lock (mainThreadActionList)
            {
                foreach (Action action in mainThreadActionList)
                {
                    action.Invoke();
                }

                // Clearing after the loop makes each queued action run once.
                mainThreadActionList.Clear();
            }
        }
	}

    public static void AddEventHandler(string eventName, EventCallBack handler)
    {
        if (mInstance == null)
        {
            return;
        }

        if (mInstance.eventMap.ContainsKey(eventName) == false)
        {
            mInstance.eventMap[eventName] = new ArrayList();
        }

        if (mInstance.eventMap[eventName].Contains(handler) == false)
        {
            mInstance.eventMap[eventName].Add(handler);
        }
    }

    public static void RemoveEventHandler(string eventName, EventCallBack handler)
    {
        if (mInstance == null)
        {
            return;
        }

        ArrayList handlers;
        if (mInstance.eventMap.ContainsKey(eventName))
        {
            handlers = mInstance.eventMap[eventName];
            if (handlers.Contains(handler))
            {
                handlers.Remove(handler);
            }

            if (handlers.Count == 0)
            {
                mInstance.eventMap.Remove(eventName);
            }
        }
    }

    public static void FireEvent(string eventName, object mParam = null)
    {
        if(mInstance == null)
        {
            return;
        }

        if (mInstance.eventMap.ContainsKey(eventName))
        {
            ArrayList handlers = mInstance.eventMap[eventName];
            // Count is read on every pass, so a handler added during dispatch is also called in
            // the same FireEvent.
            for (int i = 0; i < handlers.Count; i++)
            {
                EventCallBack handler = handlers[i] as EventCallBack;
                if (handler != null)
                {
                    handler(mParam);
                }
            }
        }
    }

    public static void AddActionToMainThread(Action action)
    {
        if(mInstance == null)
        {
            return;
        }

        lock(mInstance.mainThreadActionList)
        {
            mInstance.mainThreadActionList.Add(action);
        }
    }
}
