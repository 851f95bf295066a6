/*
 * Declares a string-keyed object store with lookup, get with a default, set, remove and clear.
 */
using UnityEngine;

public interface ISafeModule
{
    bool ContainsKey(string iKey);
    object Get(string iKey, object iDefaultValue = null);
    void Set(string iKey, object iObject);
    void Remove(string iKey);
    void Clear();
}
