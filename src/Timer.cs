/*
 * Runs an action after a delay on a coroutine host that DelayToDo creates on first use. A zero or
 * negative delay runs the action during the DelayToDo call, and a null action is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class Timer : MonoBehaviour {

    static Timer Instance = null;
    static IEnumerator delayToDo(Action todo, float t)
    {
        if (t > 0)
            yield return new WaitForSeconds(t);

        if (todo != null)
            todo();
    }

    public static void DelayToDo(Action todo, float t = 0f)
    {
        if (Instance == null)
            Instance = new GameObject("Timer").AddComponent< Timer>();

        Instance.StartCoroutine(delayToDo(todo, t));
    }

}
