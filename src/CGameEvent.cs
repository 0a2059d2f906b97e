/*
 * Serializable UnityEvent subclasses taking zero to four arguments, so the inspector can show and
 * store events with these signatures.
 */
using UnityEngine;
using UnityEngine.Events;

/*****************************************************************
 * @brief   ゲームイベント
 *****************************************************************/

[System.Serializable]
public class CGameEvent : UnityEvent
{
}

[System.Serializable]
public class CGameEvent<T> : UnityEvent<T>
{
}

[System.Serializable]
public class CGameEvent<T0,T1> : UnityEvent<T0,T1>
{
}

[System.Serializable]
public class CGameEvent<T0,T1,T2> : UnityEvent<T0,T1,T2>
{
}

[System.Serializable]
public class CGameEvent<T0,T1,T2,T3> : UnityEvent<T0,T1,T2,T3>
{
}
