using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for plain classes. Made on first use on its own object, kept across loads.
/// </summary>
public class CentralizedMonoBehaviour : MonoBehaviour
{
    static CentralizedMonoBehaviour instance;

    public static CentralizedMonoBehaviour Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("CentralizedMonoBehaviour").AddComponent<CentralizedMonoBehaviour>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public Coroutine StartCoroutineDelegate(Func<IEnumerator> routine)
    {
        return StartCoroutine(routine());
    }
}
