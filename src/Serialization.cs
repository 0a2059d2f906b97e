/*
 * Wrappers that let Unity serialize a list or a dictionary by holding them in serialized fields.
 * The dictionary form copies its contents to parallel key and value lists before serializing and
 * rebuilds from them afterwards.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Serialization<T>
{
	[SerializeField]
	private List<T> target;

	public Serialization(List<T> target)
	{
		this.target = target;
	}

	public List<T> ToList()
	{
		return target;
	}
}
//前に作ってた方式で、中で保存するデータが直列化可能であれば、Dictionaryそのものをシリアライズできる。
[System.Serializable]
public class Serialization<TKey,TValue> : ISerializationCallbackReceiver
{
	[SerializeField]
	private List<TKey> keys;

	[SerializeField]
	private List<TValue> values;

	private Dictionary<TKey, TValue> target;

	public Serialization(Dictionary<TKey, TValue> target)
	{
		this.target = target;
	}

	public Dictionary<TKey, TValue> ToDictionary()
	{
		return target;
	}

	public void OnBeforeSerialize()
	{
		keys = new List<TKey>(target.Keys);
		values = new List<TValue>(target.Values);
	}

	public void OnAfterDeserialize()
	{
		// Only index pairs present in both lists are used, so any surplus keys or values are
		// dropped. A duplicate key makes Add throw.
		var count = Math.Min(keys.Count, values.Count);
		target = new Dictionary<TKey, TValue>(count);
		for (var i = 0; i < count; ++i)
		{
			target.Add(keys[i], values[i]);
		}
	}
}
