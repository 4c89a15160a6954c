/*
 * Maps each key to a list of values, creating the list on the first Add for that key.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MultiDictioanary<T,K>
{
    Dictionary<T, List<K>> store = new Dictionary<T, List<K>>();

    public void Add(T key, K value)
    {
        if(!store.ContainsKey(key))
        {
            store.Add(key, new List<K>());
        }
        store[key].Add(value);
    }

    public List<K> getValues(T key)
    {
        // Reading a missing key inserts an empty list, so it raises getCount and shows in keys();
        // the stored list itself is returned.
        if (!store.ContainsKey(key))
            store.Add(key, new List<K>());
        return store[key];
    }

    public Dictionary<T,List<K>>.KeyCollection keys()
    {
        return store.Keys;
    }

    public bool containsKey(T key)
    {
        return store.ContainsKey(key);
    }

    public void AddRange(T key, IEnumerable<K> values)
    {
        // The key must already exist, otherwise the indexer throws KeyNotFoundException.
        store[key].AddRange(values);
    }

    public Dictionary<T, List<K>> getStore()
    {
        return store;
    }

    public int getCount()
    {
        return store.Count;
    }
}
