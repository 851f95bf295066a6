/*
 * Adds a Java-style add to the generic HashSet. It returns true even when the element was already
 * present.
 */
using System.Collections.Generic;

namespace java
{
    public class HashSet<T> : System.Collections.Generic.HashSet<T>
    {
        public HashSet()
        {
        }
        public bool add(T e)
        {
            base.Add(e);
            return true;
        }
    }
}
